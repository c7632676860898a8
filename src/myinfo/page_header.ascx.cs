/*
 * Builds the header's greeting and link markup from the session. A signed-in user gets an
 * HTML-encoded welcome plus sign-out and message links; anyone else gets only a login link.
 */
using System;
using System.Web;
using System.Web.UI;
using Microsoft.Web.UI.WebControls;
namespace B2Bsite.myinfo
{
	/// <summary>
	///		page_header 的摘要说明。
	/// </summary>
	public class page_header : System.Web.UI.UserControl
	{
		public string strHello;
		public string strState;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// With no user name in the session, strHello is left unset.
			if (Session["username"]!=null)
			{
				strHello="欢迎您，"+HttpUtility.HtmlEncode(Session["username"].ToString())+"！";
				strState="<a href=\"../User_Exit.aspx\">退出</a>";
				strState+=" <a href=\"../myinfo/info_frame.aspx\" target=_blank>站内信</a>";
			}
			else
				strState="<a href=\"../User_login.aspx\">登录</a>";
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
