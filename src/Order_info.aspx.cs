/*
 * Places an order for one product and pays for it in virtual currency. On the first request
 * Page_Load loads the product named by the query-string id and fills the form with its name,
 * price, stock, seller and two postage prices. On submit Button1_ServerClick works under a
 * process-wide lock. It re-reads the product, checks the quantity and the captcha in
 * Session["CheckCode"], and computes the cost. It then debits the buyer's VMoney, credits the
 * seller's, lowers ProductQuantity, inserts an Orders row, and redirects to Order_Detail.aspx.
 */
namespace B2Bsite 
{
	using System;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	public class Order_info : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image productImg;
		protected System.Web.UI.WebControls.TextBox unitprice;
		/// <summary>
		/// These public strings are refilled on each request; the click handler re-reads them from
		/// the database instead of keeping values from the first load.
		/// </summary>
		public string ProductID;
		public string  ProductName;
		public string  ProductPicture;
		public string  ProductPrice;
		public string ProductQuantity;
		public string Quantity;
		public string ProductPost;
		public string ProductFax;
		public string PostPrice;
		public string PostType;
		public string UserName;
		public string way;
		public string ProductTotal;
		public string Payment;
		public string VMoney1;
		public string VMoney2;
		protected System.Web.UI.WebControls.TextBox buyquantity;
		public string Qnum;
		protected System.Web.UI.WebControls.TextBox context;
		protected System.Web.UI.WebControls.TextBox salesid;
		protected System.Web.UI.WebControls.TextBox honour;
		protected System.Web.UI.WebControls.TextBox salesway;
		protected System.Web.UI.WebControls.TextBox store;
		protected System.Web.UI.WebControls.TextBox buyername;
		public SqlCommand command;
		protected System.Web.UI.WebControls.TextBox mobileTele;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.TextBox telephone;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.TextBox address;
		protected System.Web.UI.WebControls.TextBox postalcode;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox vaidatecode;
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
		protected System.Web.UI.WebControls.RadioButton RadioButton1;
		protected System.Web.UI.WebControls.RadioButton RadioButton2;
		public string checkcode;
		public SqlConnection conn;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		/// <summary>
		/// Static, so it is shared by every request in the application process, and only one
		/// purchase at a time runs the handler body.
		/// </summary>
		private static object buying=new object();


		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// Without an id in the query string, the page renders with nothing filled in.
				if(Request.QueryString["id"]==null)
					return ;
				//取得商品ID
				ProductID=Request.QueryString["id"].ToString();		
				//取得用户姓名
				if(Session["username"]==null)
					Response.Redirect("User_login.aspx?msg="+Server.UrlEncode("Order_info.aspx?id="+ProductID));				

				//取得要订购的商品信息
				SqlConnection conn=new SqlConnection (System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
				// Only rows with ProductState=0 are loaded; for any other state the fields stay
				// null and the controls below show empty.
				string sql="select * from Products where ProductState=0 and ProductId=@ProductId";
	
				SqlCommand command=new SqlCommand (sql,conn);
				command.Parameters.Add(new SqlParameter("@ProductId",ProductID));
				conn.Open();
				SqlDataReader dr;
				dr=command.ExecuteReader();
				if(dr.Read())
				{	
					// The picture is fetched through showProductPicture.aspx by product id, not
					// from this row's ProductPicture value.
					productImg.ImageUrl="showProductPicture.aspx?id="+dr["ProductId"].ToString();
					ProductName=dr["ProductName"].ToString();
					ProductPicture=dr["ProductPicture"].ToString();
					ProductPrice=dr["ProductPrice"].ToString();
					ProductQuantity=dr["ProductQuantity"].ToString();
					UserName=dr["UserName"].ToString();
					ProductPost=dr["ProductPost"].ToString();
					ProductFax=dr["ProductFax"].ToString();

				}
				dr.Close();
				conn.Close();

				// store.Text and salesid.Text set here carry through the postback and are what the
				// order row later records as Store and SalesId.
				store.Text=ProductName;
				unitprice.Text=ProductPrice;

				context.Text=ProductQuantity;
				
				salesid.Text=UserName;

				//取得订购快递和平邮的邮费
				RadioButton1.Text=ProductPost;
				// RadioButton1 shows ProductPost and RadioButton2 shows ProductFax; the handler
				// maps each choice back to the same column.
				RadioButton2.Text=ProductFax;
	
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
			this.Button1.ServerClick += new System.EventHandler(this.Button1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_ServerClick(object sender, System.EventArgs e)
		{
			//订单逐个处理：库存和虚拟币都是先读后写
			lock(buying)
			{
			//首先检验用户输入的商品订购量是否正确
			ProductID=Request.QueryString["id"].ToString();		
			SqlConnection conn=new SqlConnection (System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
			// The product is re-read inside the lock so that stock, price and postage come from
			// the database rather than from the editable text boxes.
			string sql="select * from Products where ProductState=0 and ProductId=@ProductId";
	
			SqlCommand command=new SqlCommand (sql,conn);
			command.Parameters.Add(new SqlParameter("@ProductId",ProductID));
			conn.Open();
			SqlDataReader dr;
			dr=command.ExecuteReader();
			if(dr.Read())
			{
				ProductQuantity=dr["ProductQuantity"].ToString();
				ProductPrice=dr["ProductPrice"].ToString();
				ProductPost=dr["ProductPost"].ToString();
				ProductFax=dr["ProductFax"].ToString();
			}

			int buy;
			// Quantity must parse as an integer from 1 to the current ProductQuantity; with 5 in
			// stock, "3" passes, while "0", "6" or "2.5" show the alert and return.
			if (int.TryParse(buyquantity.Text,out buy)&&buy>0&&buy<=Convert.ToInt32(ProductQuantity))
				Quantity=buyquantity.Text;			
			else
			{
				Response.Write("<script language='JavaScript'>");
				Response.Write("alert('不正确数值或库存量不足!!')");
				Response.Write("</script>");
				dr.Close();
				conn.Close();
				return;
			}
			
			//验证码
			checkcode=vaidatecode.Text;
			// The code must match the session value exactly, and a missing session value also
			// fails. On a mismatch the method falls through to its end without saving anything.
			if(Session["CheckCode"]==null||Session["CheckCode"].ToString()!=checkcode)
			{
				Response.Write("<script language='JavaScript'>");
				Response.Write("alert('输入的验证码有误！请重新输入！')");
				Response.Write("</script>");
				dr.Close();
				conn.Close();
			}
			else
			{
			//接下来就是计算商品的总价和费用以及该用户的虚拟币，邮费的选择
			if(RadioButton1.Checked)
			{
				// The first button pays the ProductPost price and the other the ProductFax price;
				// PostType records which one was chosen.
				PostPrice=ProductPost;
				PostType="平邮";
			}
			else
			{
				PostPrice=ProductFax;
				PostType="快递";
			}
			
		
			// Amounts are computed as doubles and stored as strings; for example, price 12.5,
			// quantity 3 and postage 8 give ProductTotal "37.5" and Payment "45.5".
			ProductTotal=Convert.ToString(Convert.ToDouble(ProductPrice)*Convert.ToDouble(Quantity));
			Payment=Convert.ToString(Convert.ToDouble(ProductTotal)+Convert.ToDouble(PostPrice));

			//查询该用户的虚拟币并和实际消费的货币进行比较
			dr.Close();
			conn.Close();
			SqlConnection conn1=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
			string sql1="select * from Users where UserName=@UserName";
			SqlCommand command1=new SqlCommand(sql1,conn1);
			command1.Parameters.Add(new SqlParameter("@UserName",Session["username"].ToString()));
			conn1.Open();
			SqlDataReader dr1=command1.ExecuteReader(); 
			if(dr1.Read())
				VMoney1=dr1["VMoney"].ToString();
			// The buyer's balance must cover Payment. VMoney 50 against 45.5 leaves 4.5, while a
			// balance of 40 shows the alert and returns before anything is written.
			if(Convert.ToDouble(VMoney1)>=Convert.ToDouble(Payment))
				VMoney1=Convert.ToString(Convert.ToDouble(VMoney1)-Convert.ToDouble(Payment));
			else
			{
				Response.Write("<script language='JavaScript'>");
				Response.Write("alert('您的虚拟币不足!!！')");
				Response.Write("</script>");
				dr1.Close();
				conn1.Close();
				return;
			}



			// The reader is closed first because conn1 is reused for the update, and a connection
			// cannot run a command while its reader is open.
			dr1.Close();
			string sql2="update Users set VMoney=@VMoney where UserName=@UserName";
			command1=new SqlCommand (sql2,conn1);
			command1.Parameters.Add(new SqlParameter("@VMoney",VMoney1));
			command1.Parameters.Add(new SqlParameter("@UserName",Session["username"].ToString()));
			command1.ExecuteNonQuery();
			conn1.Close();

			//临时借用商品编号,先查询商品编号所对应的用户的虚拟币并计算和卖的虚拟币
			SqlConnection conn2=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
			// The seller is found through the product's UserName, so the credit goes to whoever
			// owns the product row at this moment.
			string sql3="select * from Users where UserName=(select UserName from Products where ProductId=@ProductId)";
			SqlCommand command2=new SqlCommand(sql3,conn2);
			command2.Parameters.Add(new SqlParameter("@ProductId",ProductID));
			conn2.Open();
			SqlDataReader dr2=command2.ExecuteReader(); 
			if(dr2.Read())
				VMoney2=dr2["VMoney"].ToString();

			dr2.Close();

			// The seller gains exactly what the buyer paid, postage included.
			VMoney2=Convert.ToString(Convert.ToDouble(VMoney2)+Convert.ToDouble(Payment));

			string sql4="update Users set VMoney=@VMoney where UserName=(select UserName from Products where ProductId=@ProductId)";
		
			command2=new SqlCommand(sql4,conn2);
			command2.Parameters.Add(new SqlParameter("@VMoney",VMoney2));
			command2.Parameters.Add(new SqlParameter("@ProductId",ProductID));
			command2.ExecuteNonQuery();
		

			//计算现在的库存量并存到数据库
			Qnum=Convert.ToString(Convert.ToInt32(ProductQuantity)-Convert.ToInt32(Quantity));
			// New stock is the re-read ProductQuantity minus Quantity; for example, 5 - 3 stores
			// 2.
			string sql5="update Products set ProductQuantity=@ProductQuantity where ProductId=@ProductId";
		
			command=new SqlCommand(sql5,conn2);
			command.Parameters.Add(new SqlParameter("@ProductQuantity",Qnum));
			command.Parameters.Add(new SqlParameter("@ProductId",ProductID));
			command.ExecuteNonQuery();
		
		
			conn2.Close();


			SqlConnection conn3=new SqlConnection (System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
			// The order stores the store and seller from the text boxes, the consignee details as
			// entered, and the computed strings. OrderId is not supplied, and Order_Detail finds
			// this row as the buyer's highest OrderId.
			string sql6="INSERT INTO Orders(Store,SalesId,BuyerId,ProductId,Quantity,PostType,PostPrice,ConsigneeName,MobilePhone,Telephone,ConsigneeAdress,ConsigneePost,ProductPrice,ProductTotal,Payment) values(@Store,@SalesId,@BuyerId,@ProductId,@Quantity,@PostType,@PostPrice,@ConsigneeName,@MobilePhone,@Telephone,@ConsigneeAdress,@ConsigneePost,@ProductPrice,@ProductTotal,@Payment)";
		
			command=new SqlCommand (sql6,conn3);
			command.Parameters.Add(new SqlParameter("@Store",store.Text));
			command.Parameters.Add(new SqlParameter("@SalesId",salesid.Text));
			command.Parameters.Add(new SqlParameter("@BuyerId",Session["username"].ToString()));
			command.Parameters.Add(new SqlParameter("@ProductId",ProductID));
			command.Parameters.Add(new SqlParameter("@Quantity",Quantity));
			command.Parameters.Add(new SqlParameter("@PostType",PostType));
			command.Parameters.Add(new SqlParameter("@PostPrice",PostPrice));
			command.Parameters.Add(new SqlParameter("@ConsigneeName",buyername.Text));
			command.Parameters.Add(new SqlParameter("@MobilePhone",mobileTele.Text));
			command.Parameters.Add(new SqlParameter("@Telephone",telephone.Text));
			command.Parameters.Add(new SqlParameter("@ConsigneeAdress",address.Text));
			command.Parameters.Add(new SqlParameter("@ConsigneePost",postalcode.Text));
			command.Parameters.Add(new SqlParameter("@ProductPrice",ProductPrice));
			command.Parameters.Add(new SqlParameter("@ProductTotal",ProductTotal));
			command.Parameters.Add(new SqlParameter("@Payment",Payment));
			conn3.Open();
			command.ExecuteNonQuery();
			conn3.Close();
			// Redirect ends the request by aborting the thread, and the lock is released as that
			// exception leaves the lock block.
			Response.Redirect("Order_Detail.aspx");
			}
			}
		}







	}
}
