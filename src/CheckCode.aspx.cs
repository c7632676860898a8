/*
 * Serves a verification image: each load picks a random number, stores it in the session under
 * CheckCode, draws it in black on a white 90×36 bitmap and writes that bitmap as a GIF before
 * ending the response.
 */
namespace B2Bsite
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Web;

	/// <summary>
	/// CheckCode 的摘要说明。生成四位数字的验证码图片，验证码存入 Session["CheckCode"]。
	/// </summary>
	public class CheckCode : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Next excludes its upper bound, so the code runs from 1000 to 9999 and always has
			// four digits.
			string checkCode=new Random().Next(1000,10000).ToString();
			Session["CheckCode"]=checkCode;

			Bitmap image=new Bitmap(90,36);
			Graphics g=Graphics.FromImage(image);
			g.Clear(Color.White);
			g.DrawString(checkCode,new Font(FontFamily.GenericSansSerif,18,FontStyle.Bold),Brushes.Black,6,4);
			MemoryStream ms=new MemoryStream();
			image.Save(ms,ImageFormat.Gif);
			g.Dispose();
			image.Dispose();

			Response.ClearContent();
			Response.ContentType="image/gif";
			Response.BinaryWrite(ms.ToArray());
			Response.End();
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
