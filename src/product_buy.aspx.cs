/*
 * Shows the logged-in buyer's rows from the Orders table ten per page in a Repeater, with first,
 * previous, next and last links and a jump box. Page_Load does all the work, and only on the first
 * request: it reads the Page query value, clamps it, binds that page and builds links back to this
 * same page with a new Page value. The page total is kept in ViewState, so btnPage_Click can still
 * range-check the typed number on a postback, where Page_Load skips its body. The click never
 * binds data itself; it redirects to a plain request carrying the chosen Page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;

namespace B2Bsite
{
	/// <summary>
	/// product_buy 的摘要说明。
	/// </summary>
	public class Product_buy : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblCurPage;
		protected System.Web.UI.WebControls.Label lblEachPage;
		protected System.Web.UI.WebControls.Label lblTnum;
		protected System.Web.UI.WebControls.HyperLink lnkFirst; 
		protected System.Web.UI.WebControls.HyperLink lnkPrev;  
		protected System.Web.UI.WebControls.HyperLink lnkNext;  
		protected System.Web.UI.WebControls.HyperLink lnkLast;  
		protected System.Web.UI.WebControls.TextBox txtPage;
		protected System.Web.UI.WebControls.Button btnPage;

		protected System.Web.UI.WebControls.Repeater Repeater1;
		
		/// <summary>
		/// Backed by ViewState, so the count written on the first request is still there in the
		/// postback that raises btnPage_Click; Convert.ToInt32 gives 0 when the entry is absent.
		/// </summary>
		public int TotalPage { get { return Convert.ToInt32(ViewState["TotalPage"]); } set { ViewState["TotalPage"]=value; } }// 总页数
		public int CurPage;         // 当前页
		public int Tnum;            // 总记录数
		public int EachPage;        // 页面记录数
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				if(Session["username"]==null)
					Response.Redirect("User_login.aspx?msg="+Server.UrlEncode("product_buy.aspx"));
				SqlConnection myConn = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
				string mySql = "SELECT * FROM Orders where BuyerId=@BuyerId";
				SqlDataAdapter myadap = new SqlDataAdapter(mySql,myConn);
				myadap.SelectCommand.Parameters.AddWithValue("@BuyerId", Session["username"].ToString());
				DataSet mydataset = new DataSet();
				myadap.Fill(mydataset,"Table");
				PagedDataSource pgds = new PagedDataSource();
				pgds.DataSource = mydataset.Tables["Table"].DefaultView;
				pgds.AllowPaging = true ; //允许分页
				pgds.PageSize =10; // 每页显示10条记录
				if (Request.QueryString["Page"] != null)
				{
					CurPage = Convert.ToInt32(Request.QueryString["Page"]);
					// Min runs first and Max second, so with 3 pages Page=7 becomes 3 and Page=0
					// or -2 becomes 1, and the index set below is never negative.
					CurPage = Math.Min(CurPage, pgds.PageCount);	// 取出来的值大于最后一页的话就取最后一页
					CurPage = Math.Max(CurPage, 1); 				// 取出来的值小于第一页就取第一页
				}
				else
					CurPage = 1; // 如果Page值为空（分页中的文字链接值就为空）设置为第一页
				
				pgds.CurrentPageIndex = CurPage-1;
				TotalPage = pgds.PageCount;	// 总页数
				Tnum = pgds.DataSourceCount;// 总记录数
				EachPage = pgds.Count;		// 页面记录数
				
				lblCurPage.Text = "第 " + CurPage.ToString() +" / "+ TotalPage.ToString() +" 页";
				lblTnum.Text = "共: " + Tnum + " 条记录";
				lblEachPage.Text = "每页有: " + EachPage.ToString() + " 条记录";
				
				// A link gets a URL only when it leads somewhere else: on the first page First and
				// Prev keep no NavigateUrl, and on the last page Last and Next keep none.
				if(pgds.CurrentPageIndex != 0)
					lnkFirst.NavigateUrl = Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(1);
				
				if(pgds.CurrentPageIndex != TotalPage-1)
					lnkLast.NavigateUrl = Request.CurrentExecutionFilePath + "?Page=" +	Convert.ToString(TotalPage);
				
				if(pgds.IsFirstPage != true)
					lnkPrev.NavigateUrl = Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(CurPage-1);
				
				if(pgds.IsLastPage != true)
					lnkNext.NavigateUrl = Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(CurPage + 1);
				
				Repeater1.DataSource = pgds;
				Repeater1.DataBind();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnPage.Click += new System.EventHandler(this.btnPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnPage_Click(object sender, System.EventArgs e)
		{
			// A blank or non-numeric entry leaves page at 0, and any value outside 1..TotalPage
			// also goes to page 1; with TotalPage 5, typing 9 lands on page 1, not page 5.
			int page = 0;
			if(!Request.Form["txtPage"].Equals(""))
				int.TryParse(Request.Form["txtPage"],out page);

			if(page <= 0 || page > TotalPage)
				Response.Redirect(Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(1));
			else
				Response.Redirect(Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(page));
		}

		
	}
}
