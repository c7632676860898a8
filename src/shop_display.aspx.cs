/*
 * Shows the shop chosen by the id query value. Its details go into public string fields for the
 * markup, its logo image points at showProductShopLogo.aspx, and the owner's active products are
 * paged twelve at a time into DataList1. All loading happens on the first request only. On
 * postbacks, btnPage_Click reads the page count kept in view state and redirects with a new Page
 * value. A missing id, or one with no DianPuDetail row, writes an alert script instead.
 */
namespace B2Bsite
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Data;
	/// <summary>
	///		shop_display 的摘要说明。
	/// </summary>
	public class shop_display : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlImage shopLogo;
		protected System.Web.UI.WebControls.DataList DataList1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		public string dianpuname;
		public string dianpuuser;
		public string dianpulogo;
		public string dianputime;
		public string dianpugonggao;
		public string dianpuclass;
		public string dianpuitem;

		protected System.Web.UI.WebControls.Label lblCurPage;
		protected System.Web.UI.WebControls.Label lblEachPage;
		protected System.Web.UI.WebControls.Label lblTnum;
		protected System.Web.UI.WebControls.HyperLink lnkFirst;
		protected System.Web.UI.WebControls.HyperLink lnkPrev;
		protected System.Web.UI.WebControls.HyperLink lnkNext;
		protected System.Web.UI.WebControls.HyperLink lnkLast;
		protected System.Web.UI.WebControls.TextBox txtPage;
		protected System.Web.UI.WebControls.Button btnPage;
		/// <summary>
		/// The count is kept in view state because Page_Load skips loading on postbacks, so
		/// btnPage_Click could not see it otherwise. Convert.ToInt32 turns a missing entry into 0.
		/// </summary>
		public int TotalPage { get { return Convert.ToInt32(ViewState["TotalPage"]); } set { ViewState["TotalPage"]=value; } }
		public int CurPage;
		public int Tnum;
		public int EachPage;
		/// <summary>
		/// Stays "0" when the query has no id.
		/// </summary>
		public string dianpuid="0";
		public string dianpujieshao;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.QueryString["id"]==null || Request.QueryString["id"].ToString()==string.Empty)
			{
				Response.Write("<script language='JavaScript'>");
				Response.Write("alert('没有这个店铺！');");
				Response.Write("</script>");
			}
			else
			{
				if (!Page.IsPostBack)
				{				
					//店铺的ID
					dianpuid=Request.QueryString["id"].ToString();
			
					//店铺的logo
					shopLogo.Src="showProductShopLogo.aspx?id="+dianpuid;

					//店铺的信息
					SqlConnection myConn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
					string strSql="select * from DianPuDetail where DianPuId=@dianpuId";
					SqlCommand mycommand=new SqlCommand(strSql,myConn);
					mycommand.Parameters.Add("@dianpuId",SqlDbType.Int).Value=dianpuid;
					myConn.Open();
					SqlDataReader mydr=mycommand.ExecuteReader();
					if(mydr.Read())
					{
						dianpuname=mydr["DianPuName"].ToString();
						dianpuuser=mydr["DianPuUser"].ToString();
						dianputime=Convert.ToDateTime(mydr["DianPuTime"]).ToShortDateString();
						dianpugonggao=mydr["DianPuGongGao"].ToString();
						dianpuclass=mydr["DianPuClass"].ToString();
						dianpuitem=mydr["DianPuItem"].ToString();
						dianpujieshao=mydr["DianPuJieshao"].ToString();
					}
					else
					{
						// Returns before the products query when no shop matches, so the detail
						// fields stay null and no pager is set.
						Response.Write("<script language='JavaScript'>");
						Response.Write("alert('没有这个店铺！');");
						Response.Write("</script>");
						mydr.Close();
						myConn.Close();
						return;
					}
					mydr.Close();
					myConn.Close();
					//店铺的产品
					string strSql1="SELECT * FROM Products where UserName=@userName and ProductState=0 order by ProductId desc";

					// Products are linked to the shop through the owner name read from DianPuUser.
					// Fill opens the closed myConn by itself and closes it again.
					SqlDataAdapter myadap=new SqlDataAdapter(strSql1,myConn);
					myadap.SelectCommand.Parameters.Add(new SqlParameter("@userName",dianpuuser));
					DataSet ds1=new DataSet();
					myadap.Fill(ds1,"Table");
					PagedDataSource objPds = new PagedDataSource();
					objPds.DataSource=ds1.Tables["Table"].DefaultView;
					objPds.AllowPaging = true;
					objPds.PageSize =12;
					if(Request.QueryString["Page"] != null)
					{
						CurPage = Convert.ToInt32(Request.QueryString["Page"]);
						// Clamps the page to the range 1 to PageCount, with Min first so an owner
						// with no products still lands on page 1. For example, Page=5 with 2 pages
						// gives 2.
						CurPage = Math.Min(CurPage,objPds.PageCount);
						CurPage=Math.Max(CurPage,1);
					}
					else
					{
						CurPage = 1;
					}
					objPds.CurrentPageIndex= CurPage - 1;
					TotalPage = objPds.PageCount;
					Tnum=objPds.DataSourceCount;
					// Count is the number of rows on the current page. With 30 products at 12 per
					// page, the three pages give 12, 12 and 6.
					EachPage=objPds.Count;

					lblCurPage.Text="第 "+CurPage.ToString()+" / "+TotalPage.ToString()+" 页";
					lblTnum.Text="共: "+Tnum+" 条记录";
					lblEachPage.Text="每页有: "+EachPage.ToString()+" 条记录";
					//首页 
					if(objPds.CurrentPageIndex!=0)
					{
						// The links carry dianpuid. A link gets a URL only when it leads away from
						// the current page.
						lnkFirst.NavigateUrl=Request.CurrentExecutionFilePath+
							"?id="+dianpuid+"&Page="+Convert.ToString(1);
					}
					//尾页 
					if(objPds.CurrentPageIndex!= TotalPage-1)
					{
						lnkLast.NavigateUrl=Request.CurrentExecutionFilePath+
							"?id="+dianpuid+"&Page="+Convert.ToString(TotalPage);
					}
					//上一页 
					if(!objPds.IsFirstPage)
					{
						lnkPrev.NavigateUrl=Request.CurrentExecutionFilePath+
							"?id="+dianpuid+"&Page="+Convert.ToString(CurPage-1);
					}
					//下一页
					if(!objPds.IsLastPage)
					{
						lnkNext.NavigateUrl=Request.CurrentExecutionFilePath+
							"?id="+dianpuid+"&Page="+Convert.ToString(CurPage+1);
					}
					DataList1.DataSource=objPds;
					DataList1.DataBind();
					mydr.Close();
					myConn.Close();
				}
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnPage.Click += new System.EventHandler(this.btnPage_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//Button点击事件 btnPage_Click
		private void btnPage_Click(object sender, System.EventArgs e) 
		{
			int index=0;
			if(!Request.Form["txtPage"].Equals(""))
				int.TryParse(Request.Form["txtPage"],out index); 
			
			// Blank, non-numeric or out-of-range input leaves index outside 1 to TotalPage, and
			// the user goes to page 1.
			if(index<=0 || index>TotalPage)
				Response.Redirect(Request.CurrentExecutionFilePath+
					"?id="+Request.QueryString["id"].ToString()+"&Page="+Convert.ToString(1));
			else
				Response.Redirect(Request.CurrentExecutionFilePath+
					"?id="+Request.QueryString["id"]+"&Page="+Convert.ToString(index));
		}
	}
}
