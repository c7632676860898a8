/*
 * Fills the welcome text and, when the signed-in user owns a DianPuDetail row, the links to that
 * user's shop page. Without a shop, the three shop fields stay empty strings.
 */
namespace B2Bsite
{
	using System;
	using System.Web;

	/// <summary>
	///		shop_manageShow 的摘要说明。
	/// </summary>
	public class shop_manageShow : System.Web.UI.Page
	{
		public string strWelName="";
		public string strMyDianPu="";
		public string strdianpuID="";
		public string strdianpu="";
		public System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
		private void Page_Load(object sender, System.EventArgs e)
		{
			//如果没登陆　不能访问此页面
			if(Session["username"]==null)
			{
				Response.Write("你还没登陆!!!<br>");
				// End stops the page here, so Session["username"] is non-null in the code below.
				Response.End();
			}
			
			if(!IsPostBack)
			{
				//欢迎名
				strWelName="欢迎您, "+Session["username"].ToString();

				//用户店铺信息
				string s="SELECT * FROM DianPuDetail where DianPuUser=@userName";
				System.Data.SqlClient.SqlCommand mycommand=new System.Data.SqlClient.SqlCommand(s,conn);
				mycommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userName",Session["username"].ToString()));
				conn.Open();
				System.Data.SqlClient.SqlDataReader mydr = mycommand.ExecuteReader();
				if(mydr.Read()) 
				{
					strdianpuID=mydr["DianPuId"].ToString();
					// The link text spells out the full shop address with a fixed localhost base,
					// while the href stays relative to the current folder.
					strMyDianPu="<a href='shop_display.aspx?id="+strdianpuID+"' target=_blank>http://localhost/B2Bsite/shop_display.aspx?id="+strdianpuID+"</a>";
					strdianpu="<a href='shop_display.aspx?id="+strdianpuID+"' target=_blank>查看我的店铺</a>";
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
