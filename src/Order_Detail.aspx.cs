/*
 * Shows the most recent order placed by the signed-in user. On the first request Page_Load reads
 * the buyer's Orders row with the highest OrderId, copies its columns into public string fields,
 * and then writes those fields into the labels. Order_info redirects here right after inserting an
 * order, so this row is normally the one just placed.
 */
namespace B2Bsite 
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	public class Order_Detail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblStore;
		/// <summary>
		/// These public strings hold the order's columns after Page_Load; each stays null when the
		/// buyer has no order.
		/// </summary>
		public string store;
		protected System.Web.UI.WebControls.Label lblSalesId;
		public string salesid;
		public string buyerid;
		protected System.Web.UI.WebControls.Label lblConsigneeAdress;
		protected System.Web.UI.WebControls.Label lblMobilePhone;
		protected System.Web.UI.WebControls.Label lblTelephone;
		protected System.Web.UI.WebControls.Label lblConsigneeName;
		protected System.Web.UI.WebControls.Label lblOrderTime;
		protected System.Web.UI.WebControls.Label lblConsigneePost;
		protected System.Web.UI.WebControls.Label lblProductPrice;
		protected System.Web.UI.WebControls.Label lblProductTotal;
		protected System.Web.UI.WebControls.Label lblPostPrice;
		protected System.Web.UI.WebControls.Label lblPayment;
		protected System.Web.UI.WebControls.Label lblQuantity;
		/// <summary>
		/// The reader is kept in a field but is closed before Page_Load returns.
		/// </summary>
		public SqlDataReader dr;
		public string ordertime;
		public string productid;
		public string quantity;
		public string posttype;
		public string postprice;
		public string producttotal;
		public string payment;
		public string consigneename;
		public string consigneepost;
		public string consigneeadress;
		public string telephone;
		public string mobilePhone;
		public string productprice;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				

				// The redirect carries this page's name in msg, URL-encoded. Redirect ends the
				// request, so the query below always has a session user.
				if(Session["username"]==null)
					Response.Redirect("User_login.aspx?msg="+Server.UrlEncode("Order_Detail.aspx"));
				SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
				// top 1 with order by OrderId desc picks the buyer's newest order; for example,
				// with orders 101, 108 and 115, only 115 is shown.
				string sql="SELECT top 1 * FROM Orders where BuyerId=@BuyerId order by OrderId desc";
				SqlCommand command=new SqlCommand(sql,conn);
				command.Parameters.Add(new SqlParameter("@BuyerId",Session["username"].ToString()));
				conn.Open();
				dr=command.ExecuteReader();
				
				// With no row, every field stays null and the labels below are given null, which
				// renders them empty.
				if(dr.Read())
				{
					
					store=dr["Store"].ToString();
					salesid=dr["SalesId"].ToString();
					buyerid=dr["BuyerId"].ToString();
					ordertime=dr["OrderTime"].ToString();
					productid=dr["ProductId"].ToString();
					quantity=dr["Quantity"].ToString();
					posttype=dr["PostType"].ToString();
					postprice=dr["PostPrice"].ToString();
					producttotal=dr["ProductTotal"].ToString();
					payment=dr["Payment"].ToString();
					consigneename=dr["ConsigneeName"].ToString();
					telephone=dr["Telephone"].ToString();
					mobilePhone=dr["MobilePhone"].ToString();
					productprice=dr["ProductPrice"].ToString();
					consigneepost=dr["ConsigneePost"].ToString();
					consigneeadress=dr["ConsigneeAdress"].ToString();
						
				}
				dr.Close();
				conn.Close();

				// Store goes through Server.HtmlEncode, so any markup characters in the shop name
				// display as plain text.
				lblStore.Text=Server.HtmlEncode(store);
				lblSalesId.Text=salesid;
				lblConsigneeAdress.Text=consigneeadress;
				lblOrderTime.Text=ordertime;
				lblProductPrice.Text=productprice;
				lblConsigneePost.Text=consigneepost;
				lblPostPrice.Text=postprice;
				lblPayment.Text=payment;
				lblConsigneeName.Text=consigneename;
				lblTelephone.Text=telephone;
				lblMobilePhone.Text=mobilePhone;
				lblProductTotal.Text=producttotal;
				lblQuantity.Text=quantity;


				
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	}
}
