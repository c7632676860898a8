/*
 * Signs a user in. The button handler refuses blank input, then looks the name and password up in
 * Users with a parameterised query. On a match it stores the name in the session and redirects to
 * the msg query value, or to default.aspx when msg is absent. A failure writes an alert script
 * into the page instead of redirecting.
 */
namespace B2Bsite
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// User_login 的摘要说明。用户登录，成功后回到 msg 指定的页面。
	/// </summary>
	public class User_login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.Button btnLogin;

		private void Page_Load(object sender, System.EventArgs e)
		{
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
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			// Only the user name is trimmed; the password is compared exactly as typed, so a
			// password made of spaces passes this check.
			if(txtUserName.Text.Trim()=="" || txtPassword.Text=="")
			{
				Response.Write("<script language='JavaScript'>");
				Response.Write("alert('用户名和密码不能为空!!');");
				Response.Write("</script>");
				return;
			}
			SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
			string sql="select * from Users where UserName=@UserName and UserPassword=@UserPassword";
			SqlCommand command=new SqlCommand(sql,conn);
			command.Parameters.Add(new SqlParameter("@UserName",txtUserName.Text.Trim()));
			command.Parameters.Add(new SqlParameter("@UserPassword",txtPassword.Text));
			conn.Open();
			SqlDataReader dr=command.ExecuteReader();
			bool found=dr.Read();
			// The session gets the name as read back from the row, not the text that was typed.
			if(found)
				Session["username"]=dr["UserName"].ToString();
			// Reader and connection are closed before any redirect, since Response.Redirect ends
			// the request and later lines would not run.
			dr.Close();
			conn.Close();
			if(!found)
			{
				Response.Write("<script language='JavaScript'>");
				Response.Write("alert('用户名或密码错误!!');");
				Response.Write("</script>");
			}
			else if(Request.QueryString["msg"]!=null)
				Response.Redirect(Request.QueryString["msg"].ToString());
			else
				Response.Redirect("default.aspx");
		}
	}
}
