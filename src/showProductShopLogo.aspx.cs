namespace B2Bsite
{
	using System;
	using System.Data.SqlClient;
	using System.Web;

	/// <summary>
	/// showProductShopLogo 的摘要说明。输出店铺的 logo 图片；没有 logo 时输出为空。
	/// </summary>
	public class showProductShopLogo : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			DBConnection db=new DBConnection();
			SqlDataReader dr=db.ExecuteReader("select DianPuLogo from DianPuDetail where DianPuId=@id",new SqlParameter("@id",Request.QueryString["id"]));
			showProductPicture.WritePicture(Response,dr);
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
