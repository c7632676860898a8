/*
 * Lists top-level PType categories (parentId 0) in DataList1 and, as each item is bound, fills
 * that item's Repeater1 with up to six rows whose parentId is that item's category_ID. The outer
 * reader on conn stays open through the whole DataBind, so each nested query opens its own
 * connection.
 */
using System; 
using System.Data.SqlClient; 
using System.Web; 
using System.Web.SessionState; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 

namespace B2Bsite 
{ 
 public class _Default : System.Web.UI.Page 
 { 
  protected System.Web.UI.WebControls.DataList DataList1; 
  public SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]); 

  private void Page_Load(object sender, System.EventArgs e) 
  { 
   // Queries only on the first request; postbacks do not rebind.
   if (!IsPostBack) 
   { 
    string strSQL="SELECT * FROM PType where parentId=0"; 
    SqlCommand mycom=new SqlCommand(strSQL,conn); 
    conn.Open(); 
    SqlDataReader reader=mycom.ExecuteReader(); 
    DataList1.DataSource=reader; 
    // The category_ID values collected in DataKeys supply the child query's parentId.
    DataList1.DataKeyField="category_ID"; 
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
   
  /// <summary> 
  /// 设计器支持所需的方法 - 不要使用代码编辑器修改 
  /// 此方法的内容。 
  /// </summary> 
  private void InitializeComponent() 
  {    
   this.DataList1.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.DataList1_ItemDataBound); 
   this.Load += new System.EventHandler(this.Page_Load); 

  } 
  private void DataList1_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e) 
  { 
   // Items whose template has no Repeater1 get null and run no query.
   Repeater rp=(Repeater)e.Item.FindControl("Repeater1"); 
   if (rp !=null) 
   { 
    SqlConnection myConn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]); 
    string strSQL="select top 6 * from PType where parentId=@parentId"; 
    SqlCommand mycom=new SqlCommand(strSQL,myConn); 
    mycom.Parameters.AddWithValue("@parentId",DataList1.DataKeys[e.Item.ItemIndex].ToString()); 
    myConn.Open(); 
    SqlDataReader reader=mycom.ExecuteReader(); 
    rp.DataSource=reader; 
    rp.DataBind(); 
    reader.Close(); 
    myConn.Close(); 
   } 
  } 
  #endregion 
 } 
} 
