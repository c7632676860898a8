/*
 * Builds the seller menu for the signed-in user as public strings that the markup prints. If a
 * DianPuDetail row names the user in DianPuUser, it provides a link to the shop page and extra
 * rows for basic and notice settings. Otherwise it provides a link to open a shop.
 */
namespace B2Bsite
{
	using System;

	/// <summary>
	///		shop_manage 的摘要说明。
	/// </summary>
	public class shop_manage : System.Web.UI.Page
	{
		public System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		public string shopinfo="";
		public string mydianpu;
		public string kaidian;
		public string dianpuID="";
		private void Page_Load(object sender, System.EventArgs e)
		{
			//如果没有登录 跳转到登录页面
			if(Session["username"]==null)
				Response.Redirect("User_login.aspx");

			// Response.Redirect ends the response by default, so the query below, which reads
			// Session["username"], runs only for a signed-in user.
			if(!IsPostBack)
			{
				//用户店铺信息
				string s="SELECT * FROM DianPuDetail where DianPuUser=@userName";
				System.Data.SqlClient.SqlCommand mycommand=new System.Data.SqlClient.SqlCommand(s,conn);
				mycommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userName",Session["username"].ToString()));
				conn.Open();
				System.Data.SqlClient.SqlDataReader mydr = mycommand.ExecuteReader();
				if(mydr.Read()) 
				{
					dianpuID=mydr["DianPuId"].ToString();
					mydianpu="<a href='shop_display.aspx?id="+dianpuID+"' target=_blank>[店铺]查看我的店铺</a>";
					// Once a shop exists, the sign-up entry is plain text instead of a link.
					// shopinfo gets table rows whose links open in the myshop_list target.
					kaidian="免费注册卖家！";
					shopinfo="<TR><TD><FONT color=#cccccc>★</FONT></TD>\n";
					shopinfo+="<TD><A href=\"DP_DianPuSet.aspx\" target=myshop_list >[店铺]基本设置</A></TD></TR>\n";
					shopinfo+="<TR><TD><FONT color=#cccccc>★</FONT></TD>\n";
					shopinfo+="<TD><a href=\"DP_DianPuGongGao.aspx\" target=myshop_list>[店铺]公告设置</a></TD>\n";
					shopinfo+="</TR>\n";
				}
				else
				{
					mydianpu="[店铺]查看我的店铺";
					kaidian="<A href='DP_kaidian.aspx' target=myshop_list >免费注册卖家！</A>";
				}
				mydr.Close();
				conn.Close();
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
