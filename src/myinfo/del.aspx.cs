/*
 * Deletes one message, given by the id query value, then redirects to the read-messages list.
 * Matching incepter against the session user limits the delete to messages addressed to that user.
 */
using System; 
using System.Data.SqlClient; 

namespace B2Bsite.myinfo
{ 
 public class del : System.Web.UI.Page 
 { 
  SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]); 
  public string sid; 

  private void Page_Load(object sender, System.EventArgs e) 
  { 
   // A request without an id makes ToString throw before any delete runs.
   sid=Request.QueryString["id"].ToString(); 
   string strSQL_1="delete from tells where id=@id and incepter=@incepter"; 

   SqlCommand mycom=new SqlCommand(strSQL_1, conn); 
   mycom.Parameters.AddWithValue("@id",sid); 
   mycom.Parameters.AddWithValue("@incepter",Convert.ToString(Session["username"])); 
   conn.Open(); 
   mycom.ExecuteNonQuery(); 

   conn.Close(); 
   Response.Redirect("yidu.aspx"); 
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
