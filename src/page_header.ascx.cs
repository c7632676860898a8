/*
 * Builds the header's greeting and login-state links from the "username" session value. The
 * control exposes the results through two public string fields for its markup to render.
 */
namespace B2Bsite 
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class page_header : System.Web.UI.UserControl
	{
		/// <summary>
		/// strHello stays null when no user is in session. strState always receives some HTML.
		/// </summary>
		public string strHello;
		public string strState;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A signed-in user gets a greeting plus links to log out and to site messages. Anyone
			// else gets only a login link.
			if(Session["username"]!=null)
			{
				strHello="欢迎您，"+Session["username"].ToString()+"！";
				strState="<a href=\"User_Exit.aspx\">退出</a>";
				strState+=" <a href=\"myinfo/info_frame.aspx\" target=_blank>站内信</a>";
			}
			else
				strState="<a href=\"User_login.aspx\">登录</a>";
				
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
