/*
 * Lists the logged-in user's products whose ProductState is 0, ten to a page, with paging links, a
 * go-to-page box, a name search and per-row actions. Page_Load ends the request with a login alert
 * when the session has no username. Otherwise it sets state to "0" on every request and, only on a
 * GET, fills the grid and paging controls from the Page query value. Click handlers run on
 * postbacks with their own connections and rebind the grid from unpaged queries. The page button
 * and the update action redirect instead. Each row action takes the product id from the first cell
 * of the clicked row.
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

    public class DP_Check2 : Page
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
        /// The 1-based page shown, set only on a GET. It comes from the Page query value, clamped
        /// to the page count and then raised to at least 1.
        /// </summary>
        public int CurPage;
        /// <summary>
        /// Number of rows in the user's state-0 list, from DataSourceCount.
        /// </summary>
        public int Tnum;
        /// <summary>
        /// Rows on the current page rather than the page size. With 14 rows, page 2 holds 4.
        /// </summary>
        public int EachPage;
        /// <summary>
        /// The session username. Each handler that filters by user reads it from the session
        /// itself, because Page_Load fills it only on a GET.
        /// </summary>
        public string productstore;
        public string keyword;
        public string fangshi;
        public string state;

        private void btnPage_Click(object sender, EventArgs e)
        {
            int val = 0;
            if (!Request.Form["txtPage"].Equals(""))
            {
                int.TryParse(Request.Form["txtPage"], out val);
            }
            // An empty box, or one that holds no number, leaves val at 0, which lands here along
            // with anything outside 1..TotalPage. With TotalPage 4, typing 9 goes to page 1.
            if ((val <= 0) || (val > TotalPage))
            {
                Response.Redirect(Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(1));
            }
            else
            {
                // The redirect is a plain GET, so Page_Load rebuilds the grid for this page and
                // clamps it again against the current row count.
                Response.Redirect(Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(val));
            }
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            // With no keyword, only an alert script is written, and the grid keeps whatever it
            // showed before.
            this.keyword = this.TextBox1.Text;
            if (this.keyword == "")
            {
                base.Response.Write("<script\tlanguage='JavaScript'>");
                base.Response.Write("alert('请输入关键字')");
                base.Response.Write("</script>");
            }
            else
            {
                // Safe to read without a null check only because Page_Load has already ended any
                // request without a username.
                this.productstore = base.Session["username"].ToString();
                SqlConnection selectConnection = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
                // Matches names containing the keyword anywhere, since the % signs are joined
                // around it in SQL. The search is limited to this user's state-0 products.
                string cmdText = "Select * From Products Where ProductName Like '%' + @keyword + '%' And ProductState=@state And UserName=@user";
                SqlCommand selectCommand = new SqlCommand(cmdText, selectConnection);
                selectCommand.Parameters.Add(new SqlParameter("@keyword", this.keyword));
                selectCommand.Parameters.Add(new SqlParameter("@state", this.state));
                selectCommand.Parameters.Add(new SqlParameter("@user", this.productstore));
                selectConnection.Open();
                SqlDataReader sdr = selectCommand.ExecuteReader();
                // Read() consumes the first match. Both branches reach the Close calls after the
                // if, which close whichever reader is open.
                if (!sdr.Read())
                {
                    base.Response.Write("<script\tlanguage='JavaScript'>");
                    base.Response.Write("alert('！！该记录不存在！！')");
                    base.Response.Write("</script>");
                }
                else
                {
                    sdr.Close();
                    cmdText = "Select * From Products Where ProductName Like '%' + @keyword + '%' And ProductState=@state And UserName=@user";
                    selectCommand = new SqlCommand(cmdText, selectConnection);
                    selectCommand.Parameters.Add(new SqlParameter("@keyword", this.keyword));
                    selectCommand.Parameters.Add(new SqlParameter("@state", this.state));
                    selectCommand.Parameters.Add(new SqlParameter("@user", this.productstore));
                    // The query is run again so the bound reader starts before the first match and
                    // no row is lost. The paging labels and links are left as they were.
                    sdr = selectCommand.ExecuteReader();
                    this.DataGrid1.DataSource = sdr;
                    this.DataGrid1.DataBind();
                }
                sdr.Close();
                selectConnection.Close();
            }
        }

        /// <summary>
        /// Deletes the product for good, restricted to rows whose UserName is the session user,
        /// then reloads the user's full state-0 list into the grid.
        /// </summary>
        public void DataGrid1_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            // Every row action uses this cell, so the grid's first column must show ProductId as
            // plain text.
            string productid = e.Item.Cells[0].Text;
            this.productstore = base.Session["username"].ToString();
            string cmdText = "delete from Products where ProductId=@id And UserName=@user";
            SqlConnection updateConnection1 = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
            SqlCommand updateCommand1 = new SqlCommand(cmdText, updateConnection1);
            updateCommand1.Parameters.Add(new SqlParameter("@id", productid));
            updateCommand1.Parameters.Add(new SqlParameter("@user", this.productstore));
            updateConnection1.Open();
            updateCommand1.ExecuteNonQuery();
            // The reload follows the delete on the same connection, so the grid no longer shows
            // the removed product.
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
        /// Sets ProductState to 1 rather than deleting. The product leaves this state-0 list and
        /// shows up on a list filtering ProductState 1, such as DP_Check1.
        /// </summary>
        public void DataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            string productid = e.Item.Cells[0].Text;
            this.productstore = base.Session["username"].ToString();
            string cmdText = "update Products set ProductState=1 where ProductId=@id And UserName=@user";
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
        /// Enters edit mode for the clicked product by finding its position in the user's full
        /// state-0 list, not in the current page or search results.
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
            // Left in place when the loop below finds no row with that id.
            this.DataGrid1.EditItemIndex = e.Item.ItemIndex;
            cmdText = "select * from Products where ProductState=@state And UserName=@user";
            updateCommand1 = new SqlCommand(cmdText, updateConnection1);
            updateCommand1.Parameters.Add(new SqlParameter("@state", this.state));
            updateCommand1.Parameters.Add(new SqlParameter("@user", this.productstore));
            SqlDataReader ModyDataReader = updateCommand1.ExecuteReader();
            // The clicked row's index counts within the page or search results shown, so the
            // product is looked up again in the whole list bound here.
            DataTable rows = new DataTable();
            // Reading the reader into a DataTable lets the same rows be both searched and bound.
            rows.Load(ModyDataReader);
            for (int i = 0; i < rows.Rows.Count; i++)
            {
                // A string comparison of the cell text with the column value. If the id occurred
                // more than once, the last occurrence would set EditItemIndex.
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
        /// Wires the controls' events and the Load handler. It must run during Init, as OnInit
        /// does, so postback events find their handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextBox1.TextChanged += new System.EventHandler(this.TextBox1_TextChanged);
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
        /// Redirects to product_modify.aspx with the id and this page's URL-encoded name as msg,
        /// but only when a product with that id exists. Otherwise nothing changes.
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
                // The id is put into the URL just as it appears in the cell. The redirect ends the
                // response, so the closes below run only in the no-match case.
                base.Response.Redirect("product_modify.aspx?id=" + productid + "&msg=" + base.Server.UrlEncode("DP_Check2.aspx"));
            }
            sdr.Close();
            conn.Close();
        }

        /// <summary>
        /// Load runs before the postback handlers, so they always see state set.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // Without a username, the login alert is written and Response.End stops the request,
            // so no handler runs.
            if (base.Session["username"] == null)
            {
                base.Response.Write("<script language='JavaScript'>");
                base.Response.Write("alert('请先登录！')");
                base.Response.Write("</script>");
                base.Response.End();
            }
            else
            {
                // Assigned before the postback check because the handlers depend on it and it is
                // not kept between requests.
                this.state = "0";
                // Postbacks skip the rebuild, and the grid and labels come back from view state
                // unless a handler rebinds.
                if (!base.Page.IsPostBack)
                {
                    this.productstore = base.Session["username"].ToString();
                    SqlConnection myConnection = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
                    string SQLString = "select * from Products where ProductState=@state And UserName=@user";
                    SqlDataAdapter sqlAdapter = new SqlDataAdapter(SQLString, myConnection);
                    sqlAdapter.SelectCommand.Parameters.Add(new SqlParameter("@state", this.state));
                    sqlAdapter.SelectCommand.Parameters.Add(new SqlParameter("@user", this.productstore));
                    DataSet MyDataSet = new DataSet();
                    // The full filtered list is loaded, and paging happens in memory through
                    // PagedDataSource.
                    sqlAdapter.Fill(MyDataSet, "Table");
                    PagedDataSource objPds = new PagedDataSource();
                    objPds.DataSource = MyDataSet.Tables["Table"].DefaultView;
                    objPds.AllowPaging = true;
                    objPds.PageSize = 10;
                    if (base.Request.QueryString["Page"] != null)
                    {
                        // With 14 rows there are 2 pages: ?Page=5 becomes 2 and ?Page=0 becomes 1.
                        // Math.Max goes last, so the result is never below 1.
                        this.CurPage = Convert.ToInt32(base.Request.QueryString["Page"]);
                        this.CurPage = Math.Min(this.CurPage, objPds.PageCount);
                        this.CurPage = Math.Max(this.CurPage, 1);
                    }
                    else
                    {
                        this.CurPage = 1;
                    }
                    // Turns the 1-based page number into PagedDataSource's 0-based index.
                    objPds.CurrentPageIndex = this.CurPage - 1;
                    TotalPage = objPds.PageCount;
                    this.Tnum = objPds.DataSourceCount;
                    this.EachPage = objPds.Count;
                    this.lblCurPage.Text = "第 " + this.CurPage.ToString() + " / " + TotalPage.ToString() + " 页";
                    this.lblTnum.Text = "共: " + this.Tnum + " 条记录";
                    this.lblEachPage.Text = "每页有: " + this.EachPage.ToString() + " 条记录";
                    // Links pointing at the current edge are left without a target. On the last of
                    // 2 pages, Next and Last get no NavigateUrl, while First and Prev point to
                    // ?Page=1.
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
                    // Binding the paged source shows only the current page of rows.
                    this.DataGrid1.DataSource = objPds;
                    this.DataGrid1.DataBind();
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // Handlers are attached before base.OnInit so they are registered when the later
            // lifecycle events fire.
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void TextBox1_TextChanged(object sender, EventArgs e)
        {
        }
    }
}
