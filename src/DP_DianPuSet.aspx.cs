/*
 * Lets a signed-in user edit the DianPuDetail row tied to their session user name and optionally
 * replace its logo. On the first request Page_Load fills Select1 with top-level PType categories,
 * then prefills the form from the user's shop row. On submit Submit2_ServerClick checks the fields
 * and the file extension, updates the text columns, and then writes the uploaded bytes to
 * DianPuLogo. Every query is keyed on Session["username"]. The categories must be bound before
 * Select1.Value is set so that the stored class can match an option.
 */
namespace B2Bsite 
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.IO;
	public class DP_DianPuSet : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.HtmlControls.HtmlSelect Select1;
		protected System.Web.UI.HtmlControls.HtmlTextArea DJieshao;
		protected System.Web.UI.HtmlControls.HtmlInputButton Reset1;
		protected System.Web.UI.HtmlControls.HtmlImage img1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit2;
		protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
		/// <summary>
		/// Work happens only on the first request; postbacks reload nothing, so the form keeps what
		/// the user typed.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		
			if(!IsPostBack)
			{
			
				if(Session["username"]==null)
				{

					Response.Write("<script language='JavaScript'>");
					Response.Write("alert('请先登录！')");
					Response.Write("</script>");
					// Response.End stops the request right after the alert, so a guest never
					// reaches the queries below.
					Response.End();
				}
				else
				{
					string  name=Session["username"].ToString();
					SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
					// parentId=0 limits the list to top-level categories; category_ID becomes each
					// option's value, which is what gets saved as DianPuClass.
					string sql="SELECT * FROM PType where parentId=0";

					SqlCommand cmd=new SqlCommand(sql,conn);
					conn.Open();
					SqlDataReader reader;

					reader=cmd.ExecuteReader(); 
					Select1.DataSource=reader;
					Select1.DataTextField="category_name";
					Select1.DataValueField="category_ID";
					Select1.DataBind();


					// The reader is closed before the connection so that the same conn object can
					// be reopened for the shop query below.
					reader.Close();
					conn.Close();


			

					string strSql = "select * from DianPuDetail where DianPuUser=@DianPuUser";
					SqlCommand myCommand1 = new SqlCommand(strSql,conn);
					myCommand1.Parameters.Add(new SqlParameter("@DianPuUser",name));
					conn.Open();

					SqlDataReader dr;
					dr = myCommand1.ExecuteReader();
					// Only the first matching row is read; if the user has no shop, the controls
					// stay empty and img1 is left unchanged.
					if (dr.Read())
					{
						string dianpuid=dr["DianPuId"].ToString();
						string dianpuname=dr["DianPuName"].ToString();
						string dianpuclass=dr["DianPuClass"].ToString();
						string dianpuitem=dr["DianPuItem"].ToString();
						string dianpujieshao=dr["DianPuJieshao"].ToString();
						// The logo is shown through a separate page addressed by the shop id, not
						// from this query's columns.
						img1.Src="showProductShopLogo.aspx?id="+dianpuid;	
						TextBox1.Text=dianpuname;
						// Setting Value selects the option whose value equals the stored category
						// id, which relies on the DataBind above having already run.
						Select1.Value=dianpuclass;
						TextBox3.Text=dianpuitem;
						DJieshao.Value=dianpujieshao;

						
					}
					dr.Close();
					conn.Close();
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
			this.Submit2.ServerClick += new System.EventHandler(this.Submit2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Submit2_ServerClick(object sender, System.EventArgs e)
		{
			
			string dianpuname=TextBox1.Text.ToString();			
			string dianpuclass=Select1.Value.ToString();
			string dianpuitem=TextBox3.Text.ToString();
			string dianpujieshao=DJieshao.Value.ToString();
			string name="";
			// Response.Redirect with one argument ends the request, so the code below only runs
			// with a real user name.
			if(Session["username"]==null)			
				Response.Redirect("User_login.aspx");			
			else			
				name=Session["username"].ToString();		

			System.Drawing.Image img=null;
			try
			{
				img=System.Drawing.Image.FromStream(uploadFile.PostedFile.InputStream);
				img.Dispose();
			}
			catch
			{
				
			}
			// The position is reset to 0 because the decode attempt above may have moved it; the
			// later Read copies the logo from the current position.
			uploadFile.PostedFile.InputStream.Position=0;





			// All four fields are required; a blank one only produces an alert, and nothing is
			// written.
			if(dianpuname==""||dianpuclass==""||dianpuitem==""||dianpujieshao=="")
			{
				Response.Write("<script language='JavaScript'>");
				Response.Write("alert('请填写完整！！！')");
				Response.Write("</script>");
			}
			else

			{
				


				// The extension is checked only when a file was chosen, and it is lower-cased
				// first: "LOGO.JPG" passes, but ".jpeg" or ".png" is rejected.
				if (this.uploadFile.PostedFile.FileName!=""&&System.IO.Path.GetExtension(this.uploadFile.PostedFile.FileName).ToLower()!=".gif"&&System.IO.Path.GetExtension(this.uploadFile.PostedFile.FileName).ToLower()!=".jpg")

				{

				Response.Write("<Script>alert('上传的图片格式必须为gif或jpg!!')</Script>");
				}



			else
			{




			// Text columns are updated on their own, before and apart from the logo. Rows are
			// matched by DianPuUser, so every row this user owns gets the same values.
			string strSql = "update DianPuDetail set DianPuName=@DianPuName,DianPuClass=@DianPuClass,DianPuItem=@DianPuItem,DianPuJieshao=@DianPuJieshao where DianPuUser=@DianPuUser";	

			SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
			SqlCommand myCommand = new SqlCommand(strSql,conn);
			myCommand.Parameters.Add(new SqlParameter("@DianPuName",dianpuname));
			myCommand.Parameters.Add(new SqlParameter("@DianPuClass",dianpuclass));
			myCommand.Parameters.Add(new SqlParameter("@DianPuItem",dianpuitem));
			myCommand.Parameters.Add(new SqlParameter("@DianPuJieshao",dianpujieshao));
			myCommand.Parameters.Add(new SqlParameter("@DianPuUser",name));
			conn.Open();
			myCommand.ExecuteNonQuery();
			conn.Close();				
		// An empty FileName means no file was selected, and the stored DianPuLogo is left
		// untouched.
		if (this.uploadFile.PostedFile.FileName!="")
		{
			
			SqlConnection conn1=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
			
			//langth为获取字符流的长度， byte是存储图片的Byte[]
			
			System.IO.Stream StreamObject= Request.Files["uploadFile"].InputStream;
			int langth=Request.Files["uploadFile"].ContentLength ;
			byte[] byte1=new byte[langth];
			// The buffer is sized to ContentLength and one Read fills it from position 0; for
			// example, a 20480-byte jpg gives a 20480-byte array.
			StreamObject.Read(byte1,0,langth); 
			//更新DianPuDetail数据库的图片信息
			string sql = "update [DianPuDetail] set [DianPuLogo]=@imgdata where DianPuUser=@DianPuUser";

			SqlCommand cmd = new SqlCommand(sql,conn1); 
 
			// Typing the parameter as SqlDbType.Image sends the byte array to DianPuLogo as binary
			// data.
			SqlParameter  myparm= new SqlParameter("@imgdata",SqlDbType.Image) ;

			myparm.Value=byte1;
 
			cmd.Parameters.Add(myparm);
			cmd.Parameters.Add(new SqlParameter("@DianPuUser",name));
 
			conn1.Open();
 
			cmd.ExecuteReader();

			conn1.Close();

		}
		

			// The success alert follows both updates, so it appears whether or not a logo was
			// uploaded.
			Response.Write("<script language='javaScript'>");
			Response.Write("alert('成功修改！！！')");
			Response.Write("</script>");

			
			}
			}

		}





	}
}
