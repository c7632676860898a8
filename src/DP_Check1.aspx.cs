/*
 * Shows the logged-in user's products whose ProductState is 1 in a grid, ten rows per page, with
 * first, previous, next and last links, a go-to-page box, a name search and per-row actions.
 * Page_Load runs first on every request. If the session has no username it ends the request with a
 * login alert. Otherwise it sets state to "1" and, only on a GET, fills the grid and paging
 * controls from the Page query value. The click handlers then run on postbacks with their own SQL
 * and rebind the grid. The page-number button and the update action redirect instead. Every row
 * action reads the product id from the first cell of the clicked row.
 */
namespace B2Bsite
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class DP_Check1 : Page
    {
        protected HtmlForm Form2;
        protected DataGrid DataGrid1;
        protected TextBox TextBox1;
        protected Button Button1;
        protected Label Label1;
        protected Label lblCurPage;
        protected Label lblEachPage;
        protected Label lblTnum;
        protected HyperLink lnkFirst;
        protected HyperLink lnkPrev;
        protected HyperLink lnkNext;
        protected HyperLink lnkLast;
        protected TextBox txtPage;
        protected Button btnPage;
        /// <summary>
        /// Kept in view state, so the page count Page_Load stores on a GET can still be read by
        /// btnPage_Click on a later postback of the same page.
        /// </summary>
        public int TotalPage { get { return Convert.ToInt32(ViewState["TotalPage"]); } set { ViewState["TotalPage"] = value; } }
        /// <summary>
        /// Set only by Page_Load on a GET. It is the 1-based page shown, after the Page query value
        /// is clamped to the page count and then raised to at least 1.
        /// </summary>
        public int CurPage;
        /// <summary>
        /// Total rows in the user's state-1 list on a GET, taken from the paged source's
        /// DataSourceCount.
        /// </summary>
        public int Tnum;
        /// <summary>
        /// The number of rows on the current page, not the page size. With 23 rows, the third page
        /// holds 3.
        /// </summary>
        public int EachPage;
        public string keyword;
        public string fangshi;
        /// <summary>
        /// Page_Load sets this to "1" on every request that passes the login check, before any
        /// click handler reads it. It is the ProductState value that the list, search and reload
        /// queries filter on.
        /// </summary>
        public string state;
        /// <summary>
        /// Holds the session username. Each handler that queries by user assigns it again, because
        /// Page_Load sets it only on a GET.
        /// </summary>
        public string productstore;

        private void btnPage_Click(object sender, EventArgs e)
        {
            int val = 0;
            if (!Request.Form["txtPage"].Equals(""))
            {
                int.TryParse(Request.Form["txtPage"], out val);
            }
            // An empty box, or one that holds no number, leaves val at 0, which lands here along
            // with anything outside 1..TotalPage. With TotalPage 3, typing 5 goes to page 1, not page 3.
            if ((val <= 0) || (val > TotalPage))
            {
                Response.Redirect(Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(1));
            }
            else
            {
                // Redirecting lets Page_Load's GET path rebuild the grid, labels and links for the
                // chosen page, clamping again against the current row count.
                Response.Redirect(Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(val));
            }
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            // An empty box only writes an alert script into the response and leaves the grid as it
            // was.
            this.keyword = this.TextBox1.Text;
            if (this.keyword.Equals(""))
            {
                base.Response.Write("<script\tlanguage='JavaScript'>");
                base.Response.Write("alert('请输入关键字')");
                base.Response.Write("</script>");
            }
            else
            {
                // The username is not null-checked here because Page_Load ends the response before
                // any handler runs when it is missing.
                this.productstore = base.Session["username"].ToString();
                SqlConnection selectConnection = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
                // This query filters on ProductStore, while the list, delete and edit queries
                // filter on UserName. The LIKE pattern wraps the keyword in % on the server, so
                // "pen" matches any name containing it, and % or _ typed into the box act as
                // wildcards.
                string cmdText = "Select * From Products Where ProductName Like '%' + @keyword + '%' And ProductState=@state And ProductStore=@store";
                SqlCommand selectCommand = new SqlCommand(cmdText, selectConnection);
                selectCommand.Parameters.Add(new SqlParameter("@keyword", this.keyword));
                selectCommand.Parameters.Add(new SqlParameter("@state", this.state));
                selectCommand.Parameters.Add(new SqlParameter("@store", this.productstore));
                selectConnection.Open();
                SqlDataReader sdr = selectCommand.ExecuteReader();
                // Read() both tests for a first match and consumes it. That is why a match is
                // followed by running the same query again rather than binding this reader.
                if (!sdr.Read())
                {
                    base.Response.Write("<script\tlanguage='JavaScript'>");
                    base.Response.Write("alert('！！该记录不存在！！')");
                    base.Response.Write("</script>");
                    sdr.Close();
                    selectConnection.Close();
                }
                else
                {
                    sdr.Close();
                    cmdText = "Select * From Products Where ProductName Like '%' + @keyword + '%' And ProductState=@state And ProductStore=@store";
                    selectCommand = new SqlCommand(cmdText, selectConnection);
                    selectCommand.Parameters.Add(new SqlParameter("@keyword", this.keyword));
                    selectCommand.Parameters.Add(new SqlParameter("@state", this.state));
                    selectCommand.Parameters.Add(new SqlParameter("@store", this.productstore));
                    // The fresh reader starts before the first row, so every match is bound at
                    // once. This handler leaves the paging labels and links unchanged.
                    sdr = selectCommand.ExecuteReader();
                    this.DataGrid1.DataSource = sdr;
                    this.DataGrid1.DataBind();
                    sdr.Close();
                    selectConnection.Close();
                }
            }
        }

        /// <summary>
        /// Removes the product row from Products outright, but only where UserName is the session
        /// user. It then rebinds the grid with the user's full state-1 list from a reader.
        /// </summary>
        public void DataGrid1_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            // The id is the plain text of cell 0, so the first grid column must render ProductId.
            string productid = e.Item.Cells[0].Text;
            this.productstore = base.Session["username"].ToString();
            // Because of the UserName condition, an id that belongs to another user deletes
            // nothing.
            string cmdText = "delete from Products where ProductId=@id And UserName=@user";
            SqlConnection updateConnection1 = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
            SqlCommand updateCommand1 = new SqlCommand(cmdText, updateConnection1);
            updateCommand1.Parameters.Add(new SqlParameter("@id", productid));
            updateCommand1.Parameters.Add(new SqlParameter("@user", this.productstore));
            updateConnection1.Open();
            updateCommand1.ExecuteNonQuery();
            // The reload runs after the delete on the same open connection, so the removed row is
            // already absent from the list bound below.
            cmdText = "select * from Products where ProductState=@state And UserName=@user";
            updateCommand1 = new SqlCommand(cmdText, updateConnection1);
            updateCommand1.Parameters.Add(new SqlParameter("@state", this.state));
            updateCommand1.Parameters.Add(new SqlParameter("@user", this.productstore));
            SqlDataReader ModyDataReader = updateCommand1.ExecuteReader();
            this.DataGrid1.DataSource = ModyDataReader;
            this.DataGrid1.DataBind();
            ModyDataReader.Close();
            updateConnection1.Close();
        }

        /// <summary>
        /// Sets ProductState to 0 instead of deleting. The product therefore drops out of this
        /// page's state-1 list, which is reloaded just as after a removal.
        /// </summary>
        public void DataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            string productid = e.Item.Cells[0].Text;
            this.productstore = base.Session["username"].ToString();
            string cmdText = "update Products set ProductState=0 where ProductId=@id And UserName=@user";
            SqlConnection updateConnection1 = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
            SqlCommand updateCommand1 = new SqlCommand(cmdText, updateConnection1);
            updateCommand1.Parameters.Add(new SqlParameter("@id", productid));
            updateCommand1.Parameters.Add(new SqlParameter("@user", this.productstore));
            updateConnection1.Open();
            updateCommand1.ExecuteNonQuery();
            cmdText = "select * from Products where ProductState=@state And UserName=@user";
            updateCommand1 = new SqlCommand(cmdText, updateConnection1);
            updateCommand1.Parameters.Add(new SqlParameter("@state", this.state));
            updateCommand1.Parameters.Add(new SqlParameter("@user", this.productstore));
            SqlDataReader ModyDataReader = updateCommand1.ExecuteReader();
            this.DataGrid1.DataSource = ModyDataReader;
            this.DataGrid1.DataBind();
            ModyDataReader.Close();
            updateConnection1.Close();
        }

        /// <summary>
        /// Puts the clicked product into edit mode. It loads the user's whole state-1 list into a
        /// DataTable and sets EditItemIndex to that product's position in it.
        /// </summary>
        public void DataGrid1_EditCommand(object source, DataGridCommandEventArgs e)
        {
            string productid = e.Item.Cells[0].Text;
            this.productstore = base.Session["username"].ToString();
            string cmdText = "select * from Products where ProductId=@id";
            SqlConnection updateConnection1 = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
            SqlCommand updateCommand1 = new SqlCommand(cmdText, updateConnection1);
            updateCommand1.Parameters.Add(new SqlParameter("@id", productid));
            updateConnection1.Open();
            // This is the fallback. If no row in the reloaded list carries the id, the grid edits
            // whichever row sits at the clicked index.
            this.DataGrid1.EditItemIndex = e.Item.ItemIndex;
            cmdText = "select * from Products where ProductState=@state And UserName=@user";
            updateCommand1 = new SqlCommand(cmdText, updateConnection1);
            updateCommand1.Parameters.Add(new SqlParameter("@state", this.state));
            updateCommand1.Parameters.Add(new SqlParameter("@user", this.productstore));
            SqlDataReader ModyDataReader = updateCommand1.ExecuteReader();
            // The clicked row's index counts within the page or search results shown, so the
            // product is looked up again in the whole list bound here.
            DataTable rows = new DataTable();
            // Load drains the reader into memory, so the loop can walk the rows and the same rows
            // can then be bound.
            rows.Load(ModyDataReader);
            for (int i = 0; i < rows.Rows.Count; i++)
            {
                // Ids are compared as text: cell 0 against the column's ToString form. If an id
                // appeared twice, the later row would win, because the loop does not stop at the
                // first match.
                if (rows.Rows[i]["ProductId"].ToString() == productid)
                {
                    this.DataGrid1.EditItemIndex = i;
                }
            }
            this.DataGrid1.DataSource = rows;
            this.DataGrid1.DataBind();
            ModyDataReader.Close();
            updateConnection1.Close();
        }

        /// <summary>
        /// Attaches the button, grid and Load handlers. OnInit calls this so they are in place
        /// before postback events are raised.
        /// </summary>
        private void InitializeComponent()
        {
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.DataGrid1.CancelCommand += new DataGridCommandEventHandler(this.DataGrid1_CancelCommand);
            this.DataGrid1.DeleteCommand += new DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
            this.DataGrid1.EditCommand += new DataGridCommandEventHandler(this.DataGrid1_EditCommand);
            this.DataGrid1.UpdateCommand += new DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);
            this.DataGrid1.SelectedIndexChanged += new EventHandler(this.DataGrid1_SelectedIndexChanged);
            this.btnPage.Click += new System.EventHandler(this.btnPage_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        public void DataGrid1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Looks the product up by id alone. If it exists, the browser goes to product_modify.aspx
        /// with the id and this page's name, URL-encoded, as msg. Otherwise the handler ends
        /// without touching the grid.
        /// </summary>
        public void DataGrid1_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            string productid = e.Item.Cells[0].Text;
            string cmdText = "select * from Products where ProductId=@id";
            SqlConnection conn = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
            SqlCommand cmd = new SqlCommand(cmdText, conn);
            cmd.Parameters.Add(new SqlParameter("@id", productid));
            conn.Open();
            SqlDataReader sdr = cmd.ExecuteReader();
            if (sdr.Read())
            {
                sdr.Close();
                conn.Close();
                // Redirect ends the response here, so the reader and connection are closed first.
                // The Close calls below run only when no product matched.
                base.Response.Redirect("product_modify.aspx?id=" + productid + "&msg=" + base.Server.UrlEncode("DP_Check1.aspx"));
            }
            sdr.Close();
            conn.Close();
        }

        /// <summary>
        /// Load fires before postback event handlers, so state is already set when they run.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // A missing username writes a login alert, and Response.End stops the request, so
            // neither the grid nor any click handler runs.
            if (base.Session["username"] == null)
            {
                base.Response.Write("<script language='JavaScript'>");
                base.Response.Write("alert('请先登录！')");
                base.Response.Write("</script>");
                base.Response.End();
            }
            else
            {
                // This is set on postbacks too, since the handlers filter on it and nothing
                // carries it between requests.
                this.state = "1";
                // On a postback the grid and paging controls are not rebuilt here. They keep their
                // view-state contents unless a handler rebinds them.
                if (!base.Page.IsPostBack)
                {
                    this.productstore = base.Session["username"].ToString();
                    SqlConnection myConnection = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
                    string SQLString = "select * from Products where ProductState=@state And UserName=@user";
                    SqlDataAdapter sqlAdapter = new SqlDataAdapter(SQLString, myConnection);
                    sqlAdapter.SelectCommand.Parameters.Add(new SqlParameter("@state", this.state));
                    sqlAdapter.SelectCommand.Parameters.Add(new SqlParameter("@user", this.productstore));
                    DataSet MyDataSet = new DataSet();
                    // The whole filtered list is read into memory, and PagedDataSource then
                    // exposes ten rows of it at a time.
                    sqlAdapter.Fill(MyDataSet, "Table");
                    PagedDataSource objPds = new PagedDataSource();
                    objPds.DataSource = MyDataSet.Tables["Table"].DefaultView;
                    objPds.AllowPaging = true;
                    objPds.PageSize = 10;
                    if (base.Request.QueryString["Page"] != null)
                    {
                        // Take 23 rows, which make 3 pages. ?Page=7 becomes 3, and ?Page=-2
                        // becomes 1. Max runs last, so even an empty list yields page 1.
                        this.CurPage = Convert.ToInt32(base.Request.QueryString["Page"]);
                        this.CurPage = Math.Min(this.CurPage, objPds.PageCount);
                        this.CurPage = Math.Max(this.CurPage, 1);
                    }
                    else
                    {
                        this.CurPage = 1;
                    }
                    // PagedDataSource counts pages from 0, while CurPage counts from 1.
                    objPds.CurrentPageIndex = this.CurPage - 1;
                    // Stored in view state for btnPage_Click to read on the next postback.
                    TotalPage = objPds.PageCount;
                    this.Tnum = objPds.DataSourceCount;
                    this.EachPage = objPds.Count;
                    this.lblCurPage.Text = "第 " + this.CurPage.ToString() + " / " + TotalPage.ToString() + " 页";
                    this.lblTnum.Text = "共: " + this.Tnum + " 条记录";
                    this.lblEachPage.Text = "每页有: " + this.EachPage.ToString() + " 条记录";
                    // Each link gets a target only when it leads elsewhere. On page 1 of 3, First
                    // and Prev keep no NavigateUrl, Next points to ?Page=2 and Last to ?Page=3.
                    if (objPds.CurrentPageIndex != 0)
                    {
                        this.lnkFirst.NavigateUrl = base.Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(1);
                    }
                    if (objPds.CurrentPageIndex != (TotalPage - 1))
                    {
                        this.lnkLast.NavigateUrl = base.Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(TotalPage);
                    }
                    if (!objPds.IsFirstPage)
                    {
                        this.lnkPrev.NavigateUrl = base.Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(this.CurPage - 1);
                    }
                    if (!objPds.IsLastPage)
                    {
                        this.lnkNext.NavigateUrl = base.Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(this.CurPage + 1);
                    }
                    // The paged source is bound, so the grid renders only the current page's rows.
                    this.DataGrid1.DataSource = objPds;
                    this.DataGrid1.DataBind();
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // Handlers are attached before base.OnInit so that Load and the postback events raised
            // later in the lifecycle reach them.
            this.InitializeComponent();
            base.OnInit(e);
        }
    }
}
