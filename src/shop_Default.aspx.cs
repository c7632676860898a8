/*
 * On the first request, binds the top-level categories (parentId 0) to Repeater1 and the 15 newest
 * DianPuDetail rows, ordered by DianPuTime, to Repeater2.
 */
namespace B2Bsite
{
	using System;

	/// <summary>
	///		shop_Default 的摘要说明。
	/// </summary>
	public class shop_Default : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.Repeater Repeater2;
		public System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				string strSql="SELECT * FROM PType where parentId=0";
				System.Data.SqlClient.SqlCommand mycommand=new System.Data.SqlClient.SqlCommand(strSql,conn);
				conn.Open();
				System.Data.SqlClient.SqlDataReader mydr = mycommand.ExecuteReader();
				Repeater1.DataSource=mydr;
				Repeater1.DataBind();
				// The first reader and the connection are closed before the second query reuses
				// the same connection, which by default serves only one open reader at a time.
				mydr.Close();
				conn.Close();

				//店铺广告
				string strSql2="SELECT top 15 * FROM DianPuDetail order by DianPuTime desc";
				System.Data.SqlClient.SqlCommand mycommand2=new System.Data.SqlClient.SqlCommand(strSql2,conn);
				conn.Open();
				System.Data.SqlClient.SqlDataReader mydr2 = mycommand2.ExecuteReader();
				Repeater2.DataSource=mydr2;
				Repeater2.DataBind();
				mydr2.Close();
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
