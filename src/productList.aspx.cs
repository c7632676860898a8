/*
 * Lists the products of a category and of all its descendant categories, five per page. It also
 * shows a breadcrumb and child-category links built from the PType tree. Whenever categoryid is
 * present, Page_Load binds the direct children to Repeater1 and builds the breadcrumb with
 * InitDaohang. It then fills myTable with the category and, through ClassList, every descendant,
 * and productsList turns myTable into the product query and the pager. The page number travels in
 * the Page query value.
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
	/// productList 的摘要说明。
	/// </summary>
	public class productList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label daohang;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.Repeater Repeater2;
		protected System.Web.UI.WebControls.Label lblCurPage;
		protected System.Web.UI.WebControls.Label lblEachPage;
		protected System.Web.UI.WebControls.Label lblTnum;
		protected System.Web.UI.WebControls.HyperLink lnkFirst;
		protected System.Web.UI.WebControls.HyperLink lnkPrev;
		protected System.Web.UI.WebControls.HyperLink lnkNext;
		protected System.Web.UI.WebControls.HyperLink lnkLast;
		protected System.Web.UI.WebControls.TextBox txtPage;
		protected System.Web.UI.WebControls.Button btnPage;
		public int TotalPage;
		public int CurPage;
		public int Tnum;
		public int EachPage;
	
		public SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
		public string strDaohang="";//strDaohang为自定义的导航条字符串
		public string str1="";
		/// <summary>
		/// Holds category_ID and category_name for the requested category and every descendant.
		/// productsList reads this table to build its filter.
		/// </summary>
		public System.Data.DataTable myTable=new System.Data.DataTable("myTable"); //树型表
		public System.Data.DataTable myTable2=new System.Data.DataTable("myTable2"); //列表
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			
		    // There is no IsPostBack check, so the whole load repeats on postbacks. This is what
		    // gives btnPage_Click a TotalPage value, because Load runs before click handlers.
		    if(Request.QueryString["categoryid"]!=null)
			{
		        //判断此类型是否有下一级类别
			   	string id=Request.QueryString["categoryid"].ToString();
				string cs="SELECT * FROM PType where parentId=@parentId";
				SqlCommand mycommand=new SqlCommand(cs,conn);
				mycommand.Parameters.Add("@parentId",SqlDbType.Int).Value=id;
				conn.Open();
				try
				{
				SqlDataReader mydr = mycommand.ExecuteReader();
				Repeater1.DataSource=mydr;
				Repeater1.DataBind();
				mydr.Close();
				}
				finally
				{
				conn.Close();
				}
				//显示导航信息
				InitDaohang(strDaohang,id);
				// InitDaohang fills strDaohang directly rather than through its argument, so
				// strDaohang is read only after the call returns.
				daohang.Text=strDaohang;

				//设置树型表
				myTable.Columns.Add("category_ID");
				myTable.Columns.Add("category_name");

				string css="SELECT * FROM PType where category_ID=@categoryId";
				SqlCommand mycommand1=new SqlCommand(css,conn);
				mycommand1.Parameters.Add("@categoryId",SqlDbType.Int).Value=id;
				conn.Open();
				SqlDataReader mydr1 = mycommand1.ExecuteReader();
				
				// The requested category is added here, before ClassList adds its descendants, so
				// it becomes the first row of myTable. If the id has no PType row, only its
				// descendants are listed.
				if (mydr1.Read())
				{
					DataRow mytyperow = myTable.NewRow();

					mytyperow["category_ID"]=mydr1["category_ID"].ToString();
					mytyperow["category_name"]=mydr1["category_name"].ToString();
					myTable.Rows.Add(mytyperow);
				}
				mydr1.Close();
				conn.Close();
				ClassList(id);
				
				//设置
				myTable2.Columns.Add("id");
				myTable2.Columns.Add("CId");
				myTable2.Columns.Add("name");
				productsList();

			}
		}
		 //返回导航条
		private void InitDaohang(string strTmp,string parentId)
		{
			// Recurses up the parent chain before appending, so the breadcrumb reads from the top
			// ancestor down to this category. Each level keeps its reader open while the parent
			// lookup runs, which is why every call opens its own connection. strTmp is always
			// empty here, so each level appends only its own " &gt;&gt; " link to strDaohang.
			// Recursion ends at an id with no row. For example, id 7 under 3, where 3 has no
			// parent row, yields the link for 3 and then the link for 7.
			SqlConnection myConn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
			string strSql="SELECT * FROM PType where category_ID=@categoryId";
			SqlCommand mycommand=new SqlCommand(strSql,myConn);
			mycommand.Parameters.Add("@categoryId",SqlDbType.Int).Value=parentId;
			myConn.Open();
			SqlDataReader mydr = mycommand.ExecuteReader();
			if (mydr.Read())
			{
				InitDaohang(strTmp,mydr["parentId"].ToString());
				//返回信息
				strTmp+=" &gt;&gt; ";
				strTmp+="<a href ='productList.aspx?categoryid=";
				strTmp+=mydr["category_ID"].ToString();
				strTmp+="'>";
				strTmp+=mydr["category_name"].ToString();//标记类型的名字
				strTmp+="</a>";
				strDaohang+=strTmp;//返回信息
			}    

			mydr.Close();
			myConn.Close();
			return;
		}
		//设置树型表
		private void ClassList(string CId)
		{
			// Walks the subtree below CId depth first, opening a new connection per call because
			// the readers stay open across the recursion. Each child's subtree is added to myTable
			// before the child itself. Each level's links are appended to str1 only after its loop
			// ends, so deeper levels come before their parents in str1.
			SqlConnection myConn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
			string strSql="SELECT * FROM PType where parentId=@parentId";
			SqlCommand mycommand=new SqlCommand(strSql,myConn);
			mycommand.Parameters.Add("@parentId",SqlDbType.Int).Value=CId;
			myConn.Open();
			SqlDataReader mydr = mycommand.ExecuteReader();
			string tempStr="";
			while (mydr.Read())
			{
				tempStr+=" : ";//分割不同的类型
				tempStr+="<a href ='productList.aspx?categoryid=";
				tempStr+=mydr["category_ID"].ToString();
				tempStr+="'>";
				tempStr+=mydr["category_name"].ToString();//标记类型的名字
				tempStr+="</a>";
				ClassList(mydr["category_ID"].ToString());
				//向myTable中添加纪录
				DataRow mytyperow = myTable.NewRow();

				mytyperow["category_ID"]=mydr["category_ID"].ToString();
				mytyperow["category_name"]=mydr["category_name"].ToString();
				myTable.Rows.Add(mytyperow);

			} 
			str1+=tempStr;
			mydr.Close();
			myConn.Close();
			return;
		}

		//列出此类型的所有产品
		private void productsList()
		{
			SqlConnection myConn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
			// The seed term keeps the parenthesised OR list valid even when myTable is empty. With
			// rows 7 and 9 the query becomes "(ProductType=0 or ProductType=7 or ProductType=9)
			// and ProductState=0 order by ProductId desc".
			string strSql="Select * from Products where (ProductType=0";
			//列出此信息类下所有相关信息
			foreach(DataRow myDr in myTable.Rows)
			{
				strSql=strSql+" or ProductType="+myDr["category_ID"].ToString()+"";
			}
			strSql+=") and ProductState=0 order by ProductId desc";

			SqlDataAdapter myadap=new SqlDataAdapter(strSql,myConn);
			DataSet ds=new DataSet();
			// Fill opens the closed connection itself and closes it again, so myConn is never
			// opened here.
			myadap.Fill(ds,"Table");
			PagedDataSource objPds = new PagedDataSource();
			objPds.DataSource=ds.Tables["Table"].DefaultView;
			objPds.AllowPaging = true;
			objPds.PageSize =5;
			if(Request.QueryString["Page"] != null)
			{
				CurPage = Convert.ToInt32(Request.QueryString["Page"]);
				// Clamps the page to the range 1 to PageCount. Min runs first, so when there are
				// no rows (PageCount 0), Max still lifts the page to 1. For example, Page=9 with 3
				// pages gives 3.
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
			// Count is the number of rows on the current page, not the page size. With 12 rows at
			// 5 per page, the three pages give 5, 5 and 2.
			EachPage=objPds.Count;

			lblCurPage.Text="第 "+CurPage.ToString()+" / "+TotalPage.ToString()+" 页";
			lblTnum.Text="共: "+Tnum+" 条记录";
			lblEachPage.Text="每页有: "+EachPage.ToString()+" 条记录";
			//首页 
			if(objPds.CurrentPageIndex!=0)
			{
				// A pager link gets a URL only when it leads away from the current page; otherwise
				// its NavigateUrl stays unset.
				lnkFirst.NavigateUrl=Request.CurrentExecutionFilePath+
					"?categoryid="+Request.QueryString["categoryid"].ToString()+"&Page="+Convert.ToString(1);
			}
			//尾页 
			if(objPds.CurrentPageIndex!= TotalPage-1)
			{
				lnkLast.NavigateUrl=Request.CurrentExecutionFilePath+
					"?categoryid="+Request.QueryString["categoryid"].ToString()+"&Page="+Convert.ToString(TotalPage);
			}
			//上一页 
			if(!objPds.IsFirstPage)
			{
				lnkPrev.NavigateUrl=Request.CurrentExecutionFilePath+
					"?categoryid="+Request.QueryString["categoryid"].ToString()+"&Page="+Convert.ToString(CurPage-1);
			}
			//下一页
			if(!objPds.IsLastPage)
			{
				lnkNext.NavigateUrl=Request.CurrentExecutionFilePath+
					"?categoryid="+Request.QueryString["categoryid"].ToString()+"&Page="+Convert.ToString(CurPage+1);
			}
			Repeater2.DataSource=objPds;
			Repeater2.DataBind();
			myConn.Close();
			return;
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
			
			// A blank, non-numeric or out-of-range entry leaves index outside 1 to TotalPage,
			// which sends the user to page 1.
			if(index<=0 || index>TotalPage)
				Response.Redirect(Request.CurrentExecutionFilePath+
					"?categoryid="+Request.QueryString["categoryid"].ToString()+"&Page="+Convert.ToString(1));
			else
				Response.Redirect(Request.CurrentExecutionFilePath+
					"?categoryid="+Request.QueryString["categoryid"].ToString()+"&Page="+Convert.ToString(index));
		}
	}
}
