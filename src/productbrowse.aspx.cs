/*
 * Shows one product's details for the id query value, but only when its ProductState is 0,
 * together with the seller's shop id and a category trail. Page_Load copies the Products row into
 * public fields and labels, works out the time left in a 14-day window starting at ProductStart,
 * then looks up the seller's DianPuId. InitDaohang walks the PType parent chain upward from the
 * product's category and appends one link per level to strDaohang, which Page_Load then puts into
 * the daohang label.
 */
using System;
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
	/// productbrowse 的摘要说明。
	/// </summary>
	public class product_display : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.HtmlControls.HtmlImage IMG1;
		
		public string strUserName = "";
		public string ProductID;
		public string ProductName;
		public string ProductPicture;
		public string ProductPrice;
		public string ProductQuantity;
		public string ProudctBegin;
		public string ProductEnd;
		TimeSpan ProductSpare;
		public string ProductAddress;
		public string ProductPost;
		public string ProductFax;
		public string productfax;
		public string ProductDetail;
		public string apper;
		public string shopID="";

		public string strDaohang = "";
		public string strTypeID = "";

		DateTime dt1;
		DateTime dt2;

		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label8;
		private System.DateTime dt;
		protected System.Web.UI.WebControls.Label daohang;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				// A missing id throws here, before any query runs.
				ProductID = Request.QueryString["id"].ToString();
				
				dt=DateTime.Now.Date;

				
					SqlConnection myConn0 = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
					
					// With no matching row the labels stay unset, and strUserName and strTypeID
					// keep their initial values for the lookups below.
					string mySql0 = "select * from Products where ProductState=0 and ProductId=@ProductId";
				
					SqlCommand mycmd0 = new SqlCommand(mySql0,myConn0);
					mycmd0.Parameters.AddWithValue("@ProductId", ProductID);
				
					myConn0.Open();
				
					SqlDataReader myReader0 = mycmd0.ExecuteReader();
				
					if(myReader0.Read())
					{

						//被浏览的产品所属产品类别的ID编号
						this.IMG1.Src = "showProductPicture.aspx?id="+myReader0["ProductId"].ToString(); 
						strTypeID = myReader0["ProductType"].ToString(); 

						ProductName = myReader0["ProductName"].ToString();
						ProductPicture = myReader0["ProductPicture"].ToString();
						ProductPrice = myReader0["ProductPrice"].ToString();
						ProductQuantity = myReader0["ProductQuantity"].ToString();
						ProudctBegin = myReader0["ProductStart"].ToString();
						ProductEnd = myReader0["ProductLeft"].ToString();
						dt1 = Convert.ToDateTime(ProudctBegin);
						// ProudctBegin is overwritten with only the time of day, after the full
						// value has been parsed into dt1.
						ProudctBegin = dt1.ToLongTimeString();
						// The window ends 14 days after ProductStart. A start at 10:00 viewed 3
						// days and 2 hours later gives 10 days 22 hours 0 minutes 0 seconds; once
						// the window has passed, every part is negative.
						dt2 = dt1.AddDays(14);
						DateTime dt3 = System.DateTime.Now;
						ProductSpare = dt2-dt3;
						apper = ProductSpare.Days.ToString()+"天"+ProductSpare.Hours.ToString()+"小时"+ProductSpare.Minutes.ToString()+"分"+ProductSpare.Seconds.ToString()+"秒";
						ProductAddress = myReader0["ProductAddress"].ToString();
						ProductPost = myReader0["ProductPost"].ToString();
						ProductFax = myReader0["ProductFax"].ToString();
						ProductDetail = myReader0["ProductDetail"].ToString();
						strUserName = myReader0["UserName"].ToString();
					

						Label1.Text = ProductPrice;
						Label2.Text = ProductQuantity;
						Label3.Text = apper;
						// Address, name and seller are HTML-encoded; price, quantity and the
						// postage figures are written as read.
						Label4.Text = Server.HtmlEncode(ProductAddress);
						Label5.Text = "平邮："+ProductPost+"元　　快递："+ProductFax+"元";
                    		Label6.Text = Server.HtmlEncode(ProductName);
						this.Label8.Text = Server.HtmlEncode(strUserName); 

					}

					myReader0.Close();
					myConn0.Close();
		

				SqlConnection myConn = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
				
				string mySql ="select * from DianPuDetail where DianPuUser=@DianPuUser"; 

				SqlCommand myCmd = new SqlCommand(mySql,myConn);
				myCmd.Parameters.AddWithValue("@DianPuUser", strUserName);
				
				myConn.Open();

				SqlDataReader myReader=myCmd.ExecuteReader();
				
      				// Only the first matching shop row is read; shopID keeps its initial value if
      				// the seller has no shop.
      				if(myReader.Read())
					shopID = myReader["DianPuId"].ToString();
				
				myReader.Close();
				myConn.Close();

				//产品的类型导航
				InitDaohang(strDaohang,strTypeID);
				this.daohang.Text = strDaohang; 
				
			}
		}
		/// <summary>
		/// Recurses on parentId before appending, so the top category's link is added first and the
		/// product's own category last. Every level receives the same strTmp, so each call appends
		/// only the separator and its own link to strDaohang. Recursion ends when no PType row has
		/// the given id, and each level keeps its connection open while the deeper calls run.
		/// </summary>
		private void InitDaohang(string strTmp,string parentId)
		{
			SqlConnection myConn0 = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
			//根据传入的类别ID，查询该类别的ID，名称及上级类别ID
			string mySql0 = "SELECT * FROM PType where category_ID=@category_ID";
			SqlCommand mycmd0 = new SqlCommand(mySql0,myConn0);
			mycmd0.Parameters.AddWithValue("@category_ID", parentId);
			myConn0.Open();
			SqlDataReader myReader0 = mycmd0.ExecuteReader();			

            			if(myReader0.Read())
			{
				InitDaohang(strTmp,myReader0["parentId"].ToString());

				strTmp+= " &gt;&gt; ";
				strTmp+= "<a href ='productList.aspx?categoryid=";
				strTmp+= myReader0["category_ID"].ToString();
                    				strTmp+= "'>";
				strTmp+= myReader0["category_name"].ToString();
				strTmp+= "</a>";
				strDaohang += strTmp;
			}

			myReader0.Close();
			myConn0.Close();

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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
