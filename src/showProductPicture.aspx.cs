/*
 * Sends the stored picture of the product whose id is in the query string. WritePicture is shared
 * with the shop-logo page: it takes any reader whose first column holds image bytes, picks the
 * content type from the data and ends the response, which stays empty when there is no row or the
 * value is NULL.
 */
namespace B2Bsite
{
	using System;
	using System.Data.SqlClient;
	using System.Web;

	/// <summary>
	/// showProductPicture 的摘要说明。输出商品图片；没有图片时输出为空。
	/// </summary>
	public class showProductPicture : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			DBConnection db=new DBConnection();
			SqlDataReader dr=db.ExecuteReader("select ProductPicture from Products where ProductId=@id",new SqlParameter("@id",Request.QueryString["id"]));
			WritePicture(Response,dr);
		}

		//输出读到的第一列图片数据(gif 或 jpg)，并关闭 dr
		public static void WritePicture(HttpResponse response,SqlDataReader dr)
		{
			response.Clear();
			if(dr.Read() && dr[0]!=DBNull.Value)
			{
				byte[] data=(byte[])dr[0];
				response.ContentType=data.Length>2 && data[0]=='G' && data[1]=='I' ? "image/gif" : "image/jpeg";
				response.BinaryWrite(data);
			}
			dr.Close();
			response.End();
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
