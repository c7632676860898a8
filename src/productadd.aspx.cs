/*
 * Lets a logged-in seller list a new product under the category named in the query string.
 * Page_Load reads categoryname and categoryid on every request and, on the first request only,
 * fills the start-time dropdowns for the current month. Button1_ServerClick checks that the user
 * has a row in DianPuDetail, validates the form, inserts the Products row and, when a picture was
 * uploaded, stores it in a second update. The two statements are linked only by the user name: the
 * picture goes to that user's row with the highest ProductId.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Drawing.Imaging; 

namespace B2Bsite
{
	/// <summary>
	/// productadd 的摘要说明。
	/// </summary>
	public class product_add : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox5;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.RadioButton RadioButton1;
		protected System.Web.UI.WebControls.RadioButton RadioButton2;
		protected System.Web.UI.WebControls.RadioButton Radiobutton7;
		protected System.Web.UI.WebControls.RadioButton Radiobutton8;
		protected System.Web.UI.WebControls.RadioButton Radiobutton5;
		protected System.Web.UI.WebControls.RadioButton Radiobutton6;
		protected System.Web.UI.HtmlControls.HtmlTextArea TEXTAREA1;
		protected System.Web.UI.HtmlControls.HtmlSelect Select1;
		protected System.Web.UI.HtmlControls.HtmlSelect Select2;
		protected System.Web.UI.HtmlControls.HtmlSelect Select3;
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
		protected System.Web.UI.WebControls.DropDownList DropDownList2;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.DropDownList DropDownList3;
		protected System.Web.UI.WebControls.RadioButton RadioButton3;

		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist4;
		protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;

		public string productname;
		public string describe;
		public int quantity;
		public string validity;
		public string province;
		public string city;
		public float post;
		public float fax;
		public int payment;
		public int invoice;
		public int repair;
		public string address;
		public float price;
		public string name;
		public string aa;
		public string date; 
		public string hour; 
		public string minute; 
		public string second;
		public string time;

		public int year;
		public int month;
		
		public string img;

		DateTime beginTime;

		public string strID;

		public string strUserName; 
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["username"]==null)
				Response.Redirect("User_login.aspx"); 

			// ToString on a missing query value throws, so categoryname and categoryid must both
			// be present on every request, postbacks included.
			name = Request.QueryString["categoryname"].ToString();

			// URL escapes and HTML entities are undone first, then HtmlEncode turns any markup
			// back into entities, so the name is shown as text.
			this.Label1.Text = Server.HtmlEncode(Server.HtmlDecode(Server.UrlDecode(name)));

			strID = Request.QueryString["categoryid"].ToString();

			// Today's date at midnight, later stored as ProductBegin. year and month are refreshed
			// on every request, so the click handler builds the start time from the month current
			// at the click, not at the time the dropdown was filled.
			beginTime = DateTime.Now.Date;

			year=System.DateTime.Now.Year;
			month = System.DateTime.Now.Month;

			if(!IsPostBack)
			{
			// Day items stop at 30 or at the month's length, whichever is smaller: a 28-day month
			// gives 28 entries and a 31-day month gives 30. Each value is the bare day number.
			for(int i=1;i<=30&&i<=DateTime.DaysInMonth(year,month);i++)
			{
				DropDownList1.Items.Add(new ListItem(year.ToString()+"-"+month.ToString()+"-"+i.ToString() ,i.ToString()));
			}

			// Hours run 0 to 23, and the minute and second lists below run 0 to 59, with item text
			// equal to item value.
			for(int i=0;i<24;i++)
			{
				DropDownList2.Items.Add(new ListItem(i.ToString() ,i.ToString()));
			}

			for(int i=0;i<60;i++)
			{
				DropDownList3.Items.Add(new ListItem(i.ToString() ,i.ToString()));
			}

			for(int i=0;i<60;i++)
			{
				Dropdownlist4.Items.Add(new ListItem(i.ToString() ,i.ToString()));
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.ServerClick += new System.EventHandler(this.Button1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_ServerClick(object sender, System.EventArgs e)
		{
			// Response.Redirect ends the response, so strUserName is set whenever the code below
			// runs.
			if(Session["username"]==null)
				Response.Redirect("User_login.aspx"); 
			else
				strUserName = Session["username"].ToString();

			SqlConnection myConn1 = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
			string mySql1 ="select * from DianPuDetail where DianPuUser=@DianPuUser"; 
			SqlCommand myCmd1 = new SqlCommand(mySql1,myConn1);
			myCmd1.Parameters.AddWithValue("@DianPuUser", strUserName);
			myConn1.Open();
			// A DianPuDetail row for this user means a shop exists; without one, only the alert in
			// the else branch is sent.
			SqlDataReader myReader1=myCmd1.ExecuteReader();
			if(myReader1.Read())
			{
				myReader1.Close();
				myConn1.Close();

				System.Drawing.Image image=null;
				try
				{
					// The decode probe reads the stream and swallows failures; the Position reset
					// below lets the picture bytes be read again from the start.
					image=System.Drawing.Image.FromStream(uploadFile.PostedFile.InputStream);
					image.Dispose();
				}
				catch
				{
				}
				uploadFile.PostedFile.InputStream.Position=0;

				// The checks run in order and only the first one that fails alerts: empty boxes or
				// the province placeholder, then a non-gif/jpg extension, then numbers that do not
				// parse. For example, a quantity of 3.5 fails int.TryParse and shows the numeric
				// alert.
				if(TextBox1.Text.Equals("") || TextBox2.Text.Equals("") || TextBox3.Text.Equals("") || TextBox4.Text.Equals("") || TextBox5.Text.Equals("") || Select2.Value.Equals("--请选择所在省份--"))
					Response.Write("<Script>alert('内容不能为空!')</Script>");
				else if(uploadFile.PostedFile.FileName != "" && System.IO.Path.GetExtension(uploadFile.PostedFile.FileName).ToLower() != ".gif" && System.IO.Path.GetExtension(uploadFile.PostedFile.FileName).ToLower() != ".jpg")
					Response.Write("<Script>alert('上传的图片格式必须为gif或jpg!!')</Script>");
				else if(!int.TryParse(TextBox2.Text,out quantity) || !float.TryParse(TextBox5.Text,out price) || !float.TryParse(TextBox3.Text,out post) || !float.TryParse(TextBox4.Text,out fax))
					Response.Write("<Script>alert('数量、价格和运费必须为数字!')</Script>");
				else
				{
					productname = TextBox1.Text;
					describe = TEXTAREA1.Value;
					quantity = int.Parse(TextBox2.Text);
					validity = Select1.Value;
					province = Select2.Value;
					city = Select3.Value;

					date=DropDownList1.SelectedValue;
					hour=DropDownList2.SelectedValue;
					minute=DropDownList3.SelectedValue;
					second=Dropdownlist4.SelectedValue;
					// Built without zero padding: with day 5, hour 14, minute 7 and second 0, the
					// text ends in -5 14:7:0. It is stored as ProductStart.
					this.time=year+"-"+month+"-"+date+" "+hour+":"+minute+":"+second;
	

		
					// These parses repeat TryParse calls that already succeeded, so they cannot
					// throw here; price comes from TextBox5, post from TextBox3 and fax from
					// TextBox4.
					price = float.Parse(TextBox5.Text);
					post = float.Parse(TextBox3.Text);
					fax = float.Parse(TextBox4.Text);
					// The stored address is the province, then the province suffix character, then
					// the city.
					address = province+"省"+city;
					// Payment code: RadioButton1 gives 1, RadioButton2 gives 0, and neither gives
					// 2. Repair and invoice below are 1 only when Radiobutton5 or Radiobutton7 is
					// checked.
					if(RadioButton1.Checked==true)
						payment = 1;
					else if(RadioButton2.Checked==true)
						payment = 0;
					else
						payment = 2;

					if(this.Radiobutton5.Checked==true)
					{
						repair = 1;
					}
					else
					{
						repair = 0;
					}
					if(this.Radiobutton7.Checked==true)
					{
						invoice =1;
					}
					else
					{
						invoice = 0;
					}

					
					//insert into Products
					SqlConnection myConn = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
					
					// ProductState is always inserted as '1'; ProductType takes categoryid from
					// the query string, and ProductLeft takes the validity choice from Select1.
					string mySql = "insert into Products(ProductName,ProductPrice,ProductType,ProductQuantity,ProductAddress,ProductPost,ProductFax,ProductBegin,ProductDetail,ProductState,ProductStart,ProductLeft,ProductInvoice,ProductRepair,ProductPayment,UserName)" +
						"values(@ProductName,@ProductPrice,@ProductType,@ProductQuantity,@ProductAddress,@ProductPost,@ProductFax,@ProductBegin,@ProductDetail,'1',@ProductStart,@ProductLeft,@ProductInvoice,@ProductRepair,@ProductPayment,@UserName)";
					
					
					
					SqlCommand MyCommand = new SqlCommand(mySql,myConn);
					MyCommand.Parameters.AddWithValue("@ProductName", productname);
					MyCommand.Parameters.AddWithValue("@ProductPrice", price);
					MyCommand.Parameters.AddWithValue("@ProductType", strID);
					MyCommand.Parameters.AddWithValue("@ProductQuantity", quantity);
					MyCommand.Parameters.AddWithValue("@ProductAddress", address);
					MyCommand.Parameters.AddWithValue("@ProductPost", post);
					MyCommand.Parameters.AddWithValue("@ProductFax", fax);
					// beginTime.ToString() formats the date with the server's current culture.
					MyCommand.Parameters.AddWithValue("@ProductBegin", beginTime.ToString());
					MyCommand.Parameters.AddWithValue("@ProductDetail", describe);
					MyCommand.Parameters.AddWithValue("@ProductStart", time);
					MyCommand.Parameters.AddWithValue("@ProductLeft", validity);
					MyCommand.Parameters.AddWithValue("@ProductInvoice", invoice);
					MyCommand.Parameters.AddWithValue("@ProductRepair", repair);
					MyCommand.Parameters.AddWithValue("@ProductPayment", payment);
					MyCommand.Parameters.AddWithValue("@UserName", strUserName);

					myConn.Open();

					try
					{
					MyCommand.ExecuteNonQuery();
					}
					finally
					{
					myConn.Close();
					}


					//insert into Products ProductPicture
					if(uploadFile.PostedFile.FileName!="")
					{
						SqlConnection myConnection = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
				
				
						//获取输入流
						System.IO.Stream stream=Request.Files["uploadFile"].InputStream;  
				
						//获取文件长度  
						int imgLength=Request.Files["uploadFile"].ContentLength;  
				
						//创建缓冲区  
						byte[] imgBytes=new byte[imgLength];  
						//把流中图像数据加载到缓冲区  
						stream.Read(imgBytes,0,imgLength);  
				
						// The target row is this user's highest ProductId, which is the row just
						// inserted only if the user has no row with a larger id when this runs.
						string imgSql="update [Products] set [ProductPicture]=@imgdata where ProductId=(select top 1 ProductId from [Products] where UserName=@UserName order by ProductId desc)";  
						SqlCommand imgCommand=new SqlCommand(imgSql,myConnection);  
				
						SqlParameter imgParameter=new SqlParameter("@imgdata", SqlDbType.Image);  
						imgParameter.Value =imgBytes;  
				
						imgCommand.Parameters.Add(imgParameter);  
						imgCommand.Parameters.AddWithValue("@UserName", this.strUserName);
				
						myConnection.Open();
						imgCommand.ExecuteReader();
						myConnection.Close();
	
					}
					Response.Write("<Script>alert('添加成功，确定请返回!')</Script>");
				}
			}
			else
			{
				Response.Write("<script language='JavaScript'>");
				Response.Write("alert('你还没开店!');");
				Response.Write("</script>");
				// This branch closes the reader and connection itself, because the close at the
				// top of the if branch did not run.
				myReader1.Close();
				myConn1.Close();
			}
		}
	}
}
