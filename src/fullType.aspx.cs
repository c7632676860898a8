/*
 * Renders a two-level category listing from the PType table. Page_Load binds the DataList to the
 * rows whose parentId is 0. As each item is bound, DataList1_ItemDataBound fills that item's
 * nested Repeater with the rows whose parentId matches the item's category_ID. Each of the two
 * queries uses its own connection.
 */
namespace B2Bsite 
{
	using System;
	using System.Data.SqlClient; 
	using System.Configuration; 
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	public class fullType : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataList DataList1;
		/// <summary>
		/// This page-level connection is used only by Page_Load. The item handler opens a separate
		/// connection of its own.
		/// </summary>
		public SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);

		private void Page_Load(object sender, System.EventArgs e)
		{
	
			// The data is bound only on the first request and not again on postback.
			if(!IsPostBack)
			{
				string sql="SELECT * FROM PType where parentId=0";

				SqlCommand cmd=new SqlCommand(sql,conn);

				conn.Open();

				SqlDataReader reader;

				reader=cmd.ExecuteReader(); 

				DataList1.DataSource=reader;
				// Each top-level row's category_ID is stored in DataKeys. The item handler reads
				// it from there by ItemIndex.
				DataList1.DataKeyField="category_ID";
				// DataBind raises ItemDataBound for each item while this reader is still open on
				// conn. That is why the handler needs its own connection for the child query.
				DataList1.DataBind();
				

				reader.Close();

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
		
		
		private void InitializeComponent()
		{    
			this.DataList1.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.DataList1_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
	
		private void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
		{    

			
			// The handler only runs the child query when the item contains a Repeater1;
			// FindControl returns null otherwise.
			Repeater rep=(Repeater)e.Item.FindControl("Repeater1");
			
			if(rep!=null)
			{

				SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
				
				string sql="select * from PType where parentId=@parentId";
				SqlCommand cmd=new SqlCommand(sql,conn); 
				// For example, an item whose category_ID is 5 lists the PType rows whose parentId
				// is 5.
				cmd.Parameters.Add(new SqlParameter("@parentId",DataList1.DataKeys[e.Item.ItemIndex].ToString()));
				conn.Open(); 
				SqlDataReader dr=cmd.ExecuteReader();
				rep.DataSource=dr;
				rep.DataBind();

				dr.Close();
				conn.Close();


			}
		}		
		#endregion

	}
}
