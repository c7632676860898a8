/*
 * Opens a new shop by inserting a DianPuDetail row for the signed-in user and optionally storing a
 * logo for it. Page_Load fills the category dropdown from top-level PType rows on the first
 * request. Submit2_ServerClick then checks the required fields, whether the shop name is taken,
 * and the logo extension, inserts the row, and writes the uploaded bytes into DianPuLogo of that
 * user's newest row. The reader from the name lookup stays open across all of these checks and is
 * closed at the end.
 */
using System;
using System.Data;
using System.Data.SqlClient; 
using System.Configuration; 
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Drawing;
namespace B2Bsite 
{
	public class DP_kaidian : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.HtmlControls.HtmlSelect Select1;
		protected System.Web.UI.HtmlControls.HtmlTextArea DJieshao;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit2;
	

		protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
		/// <summary>
		/// Only Page_Load uses this page-level connection; the click handler declares a local conn
		/// that hides it.
		/// </summary>
		public SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);		
		private void Page_Load(object sender, System.EventArgs e)
		{

			if(!IsPostBack)
			{
			
				if(Session["username"]==null)
				{

					Response.Write("<script language='JavaScript'>");
					Response.Write("alert('请先登录！')");
					Response.Write("</script>");
					// Response.End stops the request after the alert, so a guest never gets the
					// category list.
					Response.End();
				}
				else
				{
					// parentId=0 limits the dropdown to top-level categories; category_ID is the
					// option value later stored as DianPuClass.
					string sql="SELECT * FROM PType where parentId=0";

					SqlCommand cmd=new SqlCommand(sql,conn);
					conn.Open();
					SqlDataReader reader;

					reader=cmd.ExecuteReader(); 
					Select1.DataSource=reader;
					Select1.DataTextField="category_name";
					Select1.DataValueField="category_ID";
					Select1.DataBind();


					reader.Close();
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

			
			string dianpuname=TextBox1.Text;			
			string dianpuclass=Select1.Value;
			string dianpuitem=TextBox3.Text;
			string dianpujieshao=DJieshao.Value;


			// Null text becomes an empty string so that the completeness check treats a missing
			// value like a blank one; dianpuclass is not normalized here.
			if(dianpuname==null)dianpuname="";
			if(dianpuitem==null)dianpuitem="";
			if(dianpujieshao==null)dianpujieshao="";

			
			//查询数据库是否已有了此店名
			SqlConnection conn = new
				SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
			// Names must be unique across all shops: any existing row with exactly this DianPuName
			// counts as taken, whoever owns it.
			string sql = "select * from DianPuDetail where DianPuName=@DianPuName";



			SqlCommand myCommand = new SqlCommand(sql,conn);
			myCommand.Parameters.Add(new SqlParameter("@DianPuName",dianpuname));
			conn.Open();

			SqlDataReader dr;

			// This reader stays open on conn through the checks below, is only advanced if all
			// fields are filled in, and is closed at the end of the method.
			dr = myCommand.ExecuteReader();

			
			
			
			System.Drawing.Image img=null;
			try
			{
				img=System.Drawing.Image.FromStream(uploadFile.PostedFile.InputStream);
				img.Dispose();
			}
			catch
			{
				
			}
			// The stream is rewound because the decode attempt above may have moved it, and the
			// later Read copies the logo from the current position.
			uploadFile.PostedFile.InputStream.Position=0;







			// Checks run in a fixed order: missing fields, then a taken name, then a bad
			// extension. Only the first one that fails shows its alert, and nothing is inserted.
			if(dianpuname==""||dianpuclass==""||dianpuitem==""||dianpujieshao=="")
			{
				Response.Write("<script language='javaScript'>");
				Response.Write("alert('请填写完整！！！')");
				Response.Write("</script>");
			}
			else

			if (dr.Read()==true)
			{

			Response.Write("<script language='javaScript'>");
			Response.Write("alert('抱歉，此店名已被人注册！！！')");
			Response.Write("</script>");
			}
			else


				if (this.uploadFile.PostedFile.FileName!=""&&System.IO.Path.GetExtension(this.uploadFile.PostedFile.FileName).ToLower()!=".gif"&&System.IO.Path.GetExtension(this.uploadFile.PostedFile.FileName).ToLower()!=".jpg")

				{

				Response.Write("<Script>alert('上传的图片格式必须为gif或jpg!!')</Script>");
				}



			else
			{





			// Redirect ends the request, so the still-open reader and connection are closed first.
			if(Session["username"]==null)
			{
				dr.Close();
				conn.Close();
				Response.Redirect("User_login.aspx");
			}
			string name=Session["username"].ToString();
			

			
			// DianPuId is not supplied, and DianPuLogo is filled by a separate update afterwards.
			string strSql = "insert into DianPuDetail(DianPuName,DianPuUser,DianPuClass,DianPuItem,DianPuJieshao) " +
				"values(@DianPuName,@DianPuUser,@DianPuClass,@DianPuItem,@DianPuJieshao)";


				// A second connection is needed because conn is still busy with the open
				// name-lookup reader.
				SqlConnection conn1 = new
					SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
				SqlCommand myCommand1 = new SqlCommand(strSql,conn1);
				myCommand1.Parameters.Add(new SqlParameter("@DianPuName",dianpuname));
				myCommand1.Parameters.Add(new SqlParameter("@DianPuUser",name));
				myCommand1.Parameters.Add(new SqlParameter("@DianPuClass",dianpuclass));
				myCommand1.Parameters.Add(new SqlParameter("@DianPuItem",dianpuitem));
				myCommand1.Parameters.Add(new SqlParameter("@DianPuJieshao",dianpujieshao));
				conn1.Open();
				
				myCommand1.ExecuteNonQuery();
				conn1.Close();

				// An empty FileName means no logo was chosen, and the logo update is skipped.
				if (this.uploadFile.PostedFile.FileName!="")
				{
					SqlConnection conn2=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
			
					//langth为获取字符流的长度， byte是存储图片的Byte[]
			
					System.IO.Stream StreamObject= Request.Files["uploadFile"].InputStream;
					int langth=Request.Files["uploadFile"].ContentLength ;
					byte[] byte1=new byte[langth];
					// The buffer is sized to ContentLength and filled by one Read from position 0.
					StreamObject.Read(byte1,0,langth); 
					//更新DianPuDetail数据库的图片信息 ,查询2个语句执行最后添加的数据,如果用插入操作中的唯一ID,
					//则要注意数据库属性中的自动编号类型必须为int and max(long) , 直接用@@identity则长度有个加整数长度
					string sql1 = "update [DianPuDetail] set [DianPuLogo]=@imgdata " +
						"where DianPuId=(select top 1 DianPuId from [DianPuDetail] where DianPuUser=@DianPuUser" +
						" order by DianPuId desc)";
					
			
					// The subquery takes the user's row with the highest DianPuId as the one just
					// inserted. For example, if the user already owns rows 7 and 12 and the insert
					// created 15, only row 15 receives the logo.
					SqlCommand cmd = new SqlCommand(sql1,conn2); 

					SqlParameter  myparm= new SqlParameter("@imgdata",SqlDbType.Image) ;

					myparm.Value=byte1;
 
					cmd.Parameters.Add(myparm);
					cmd.Parameters.Add(new SqlParameter("@DianPuUser",name));
 
					conn2.Open();
 
					cmd.ExecuteReader();

					conn2.Close();

				}

				// The success alert appears whether or not a logo was uploaded.
				Response.Write("<script language='javaScript'>");
				Response.Write("alert('恭喜！！！注册成功！！！')");
				Response.Write("</script>");
			}
			// This closes the reader and connection on every path through the chain above except
			// the redirect, which closes them itself.
			dr.Close();
			conn.Close();

		}
	}
}
