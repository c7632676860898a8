/*
 * Lets a seller edit one product named by the id query string. On the first request Page_Load
 * reads the Products row into public fields and fills the text boxes and radio buttons from them.
 * Button1_Click reads the controls back, turns the radio choices into the same integer codes and
 * updates the row; when a file was chosen it stores the picture in a second update. Both updates
 * match ProductId and the session user name together, so a user changes only rows listed under
 * their own UserName. The back field holds a return link built from the msg query value, for the
 * markup to print.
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
	/// product_modify 的摘要说明。
	/// </summary>
	public class product_modify : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.RadioButton RadioButton18;
		protected System.Web.UI.WebControls.RadioButton RadioButton16;
		protected System.Web.UI.WebControls.RadioButton RadioButton15;
		protected System.Web.UI.WebControls.RadioButton RadioButton14;
		protected System.Web.UI.WebControls.RadioButton RadioButton13;
		protected System.Web.UI.WebControls.RadioButton RadioButton12;
		protected System.Web.UI.WebControls.RadioButton RadioButton10;
		protected System.Web.UI.WebControls.RadioButton RadioButton11;
		protected System.Web.UI.WebControls.RadioButton RadioButton17;
		
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox5;
		protected System.Web.UI.WebControls.TextBox TextBox6;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
		protected System.Web.UI.HtmlControls.HtmlInputButton Reset1;

		protected System.Web.UI.HtmlControls.HtmlImage myimg;


		public int isubb=1;
		public int isscript=0;
		public int isflash=1;
		public int isimg=1;

		public int payment;

		public string Payment;

		public SqlDataReader dr;
		public string strID;
		public string Store;
		public string Name;
		public string Type;
		public string Price;
		public string Quantity;
		public string Post;
		public string Fax;
		public string Picture;
		public string Detail;
		public string State;
		public int state;
		public string Repair;
		public int repair;
		public string Invoice;
		protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
		public int invoice;

		public string back;



		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.QueryString["msg"]==null)
				back = "";
			else
			{
				// back stays empty when msg is absent; otherwise it is an anchor to the
				// URL-decoded msg value.
				back = "<a href='";
				back += Server.UrlDecode(Request.QueryString["msg"].ToString());
				back += "'>返回</a>";
			}

			if(!IsPostBack)
			{
				if(Session["username"]==null)
				{
					// Without a session user the page only emits an alert script, and Response.End
					// stops the response, so none of the form is filled.
					Response.Write("<script language='JavaScript'>");
					Response.Write("alert('请先登录！')");
					Response.Write("</script>");
					Response.End();
                    
				}
				else
				{
					if(Request.QueryString["id"] != null)
					{
						SqlConnection myConn=new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
					
						string productId = Request.QueryString["id"].ToString(); 

						string mySql = "SELECT * FROM Products where ProductId=@ProductId"; 
					
						SqlCommand MyCommand = new SqlCommand(mySql,myConn);		
						MyCommand.Parameters.AddWithValue("@ProductId", productId);
		
						myConn.Open();
					
						dr = MyCommand.ExecuteReader();				

						// When no row matches, the string fields stay null and the codes stay 0,
						// so the form shows empty boxes and the radio buttons for code 0 below.
						if(dr.Read())
						{

							strID = dr["ProductId"].ToString(); 
							Store = dr["UserName"].ToString(); 
							Name = dr["ProductName"].ToString(); 
							Type = dr["ProductType"].ToString(); 
							Price = dr["ProductPrice"].ToString(); 
							Quantity = dr["ProductQuantity"].ToString(); 
							Post = dr["ProductPost"].ToString(); 
							Fax = dr["ProductFax"].ToString(); 
							Picture = dr["ProductPicture"].ToString(); 
							Detail = dr["ProductDetail"].ToString();
							State = dr["ProductState"].ToString();
							// int.Parse throws FormatException on a non-numeric value, so these
							// four columns must hold integer codes.
							state = int.Parse(State);
							Repair = dr["ProductRepair"].ToString();
							repair = int.Parse(Repair);
							Invoice = dr["ProductInvoice"].ToString();
							invoice = int.Parse(Invoice);
                            					Payment = dr["ProductPayment"].ToString();
							payment = int.Parse(Payment);
						
						}
						// The reader and connection are closed before the controls are filled,
						// because every value needed has already been copied into fields.
						dr.Close();
						myConn.Close();
						this.myimg.Src = "showProductPicture.aspx?id="+strID;
						Label1.Text = Store+" 的店铺";
						Label2.Text = Name;
						TextBox2.Text = Detail;
						TextBox3.Text = Price;
						TextBox4.Text = Quantity;
						TextBox5.Text = Post;
						TextBox6.Text = Fax;
						// This mapping must mirror Button1_Click: state 1 checks RadioButton18,
						// repair 1 checks RadioButton16, invoice 1 checks RadioButton14, and
						// payment 0, 1 or any other value checks RadioButton12, 11 or 10. Changing
						// one side without the other rewrites the stored codes on the next save.
						if(state==1)
							RadioButton18.Checked = true;
						else
							RadioButton17.Checked = true;
						if(repair==1)
							RadioButton16.Checked = true;
						else
							RadioButton15.Checked = true;
						if(invoice==1)
							RadioButton14.Checked = true;
						else
							RadioButton13.Checked = true;
						if(payment==0)
							RadioButton12.Checked = true;
						else if(payment==1)
							RadioButton11.Checked = true;
						else
							RadioButton10.Checked = true;
					}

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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Reset1.ServerClick += new System.EventHandler(this.Reset1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Runs on postback, so the boxes hold the user's edits, and the id still comes from the
		/// query string the form posted back to.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			if(Request.QueryString["id"] != null)
			{
				string productPrice = TextBox3.Text;
				string productQuantity = TextBox4.Text;
				string productPost = TextBox5.Text;
				string productFax = TextBox6.Text;
				string productDetail = TextBox2.Text;

				int productPayment,productRepair,productInvoice,productState;
				
				System.Drawing.Image image=null;
				try
				{
					// The decode probe reads the upload stream and swallows any exception, so a
					// file that does not decode still goes on to the checks below. The Position
					// reset that follows lets the later Read copy the bytes from the start.
					image=System.Drawing.Image.FromStream(uploadFile.PostedFile.InputStream);
					image.Dispose();
				}
				catch
				{
				}
				uploadFile.PostedFile.InputStream.Position=0;

				if(this.RadioButton12.Checked==true)
					productPayment = 0;
				else if(this.RadioButton11.Checked==true)
					productPayment = 1;
				else
					productPayment = 2;
				
				if(RadioButton16.Checked==true)
					productRepair = 1;
				else
					productRepair = 0;
				
				if(RadioButton14.Checked==true)
					productInvoice = 1;
				else
					productInvoice = 0;

				if(this.RadioButton18.Checked==true)
					productState = 1;
				else
					productState = 0;
				
				// The extension is lowercased before the test, so a.JPG passes; a.png shows the
				// alert and skips both updates, so the text edits are not saved either.
				if(uploadFile.PostedFile.FileName != "" && System.IO.Path.GetExtension(uploadFile.PostedFile.FileName).ToLower() != ".gif" && System.IO.Path.GetExtension(uploadFile.PostedFile.FileName).ToLower() != ".jpg")
					Response.Write("<Script>alert('上传的图片格式必须为gif或jpg!!')</Script>");
				else
				{

					SqlConnection myConn=new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);

					string productId = Request.QueryString["id"].ToString(); 

					// Because UserName is matched as well as ProductId, a product owned by someone
					// else updates zero rows, and the success alert below is written either way.
					string mySql = "UPDATE Products set ProductPrice=@ProductPrice,ProductQuantity=@ProductQuantity,ProductPost=@ProductPost,ProductFax=@ProductFax,ProductDetail=@ProductDetail,ProductState=@ProductState,ProductRepair=@ProductRepair,ProductInvoice=@ProductInvoice,ProductPayment=@ProductPayment where ProductId=@ProductId and UserName=@UserName"; 

				
					SqlCommand MyCommand = new SqlCommand(mySql,myConn);		
					MyCommand.Parameters.AddWithValue("@ProductPrice", productPrice);
					MyCommand.Parameters.AddWithValue("@ProductQuantity", productQuantity);
					MyCommand.Parameters.AddWithValue("@ProductPost", productPost);
					MyCommand.Parameters.AddWithValue("@ProductFax", productFax);
					MyCommand.Parameters.AddWithValue("@ProductDetail", productDetail);
					MyCommand.Parameters.AddWithValue("@ProductState", productState);
					MyCommand.Parameters.AddWithValue("@ProductRepair", productRepair);
					MyCommand.Parameters.AddWithValue("@ProductInvoice", productInvoice);
					MyCommand.Parameters.AddWithValue("@ProductPayment", productPayment);
					MyCommand.Parameters.AddWithValue("@ProductId", productId);
					MyCommand.Parameters.AddWithValue("@UserName", Convert.ToString(Session["username"]));

					myConn.Open();

					try
					{
					// ExecuteReader runs the UPDATE; the returned reader is not kept, and the
					// finally block closes the connection even if the statement throws.
					MyCommand.ExecuteReader();
					}
					finally
					{
					myConn.Close();
					}

				
					// The picture goes in a separate update on its own connection, and only when a
					// file was chosen, so an edit without a file leaves the stored picture
					// unchanged.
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

						string imgSql="update [Products] set [ProductPicture]=@imgdata where ProductId=@ProductId and UserName=@UserName";  
						SqlCommand imgCommand=new SqlCommand(imgSql,myConnection);  

						// The bytes go in as an Image-typed parameter; a single Read call is made
						// for ContentLength bytes, starting at the position reset earlier.
						SqlParameter imgParameter=new SqlParameter("@imgdata", SqlDbType.Image);  
						imgParameter.Value =imgBytes;  

						imgCommand.Parameters.Add(imgParameter);  
						imgCommand.Parameters.AddWithValue("@ProductId", Request.QueryString["id"].ToString());
						imgCommand.Parameters.AddWithValue("@UserName", Convert.ToString(Session["username"]));

						myConnection.Open();
						try
						{
						imgCommand.ExecuteReader();
						}
						finally
						{
						myConnection.Close();
						}

					}//end if
					
					Response.Write("<script language=javascript>window.alert('保存成功！')</script>");
				}
			}		
		}

		private void Reset1_ServerClick(object sender, System.EventArgs e)
		{
		}
	}
}
