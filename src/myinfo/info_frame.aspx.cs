/*
 * Frame page of the message area. Page_Load only sends visitors without a session user to the
 * login page. lx writes up to ten distinct senders who have written to that user straight into the
 * response at the point where it is called.
 */
using System; 
using System.Data.SqlClient; 


namespace B2Bsite.myinfo
{ 
 public class info_frame : System.Web.UI.Page 
 { 
  protected System.Web.UI.HtmlControls.HtmlForm form1;
  SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]); 

  private void Page_Load(object sender, System.EventArgs e) 
  { 
   if(Session["username"]==null) 
    Response.Redirect("../User_login.aspx?msg="+Server.UrlEncode("myinfo/info_frame.aspx")); 

  } 
  /// <summary>
  /// Each sender becomes one HTML table row, with the name passed through HtmlEncode. The query has
  /// no ORDER BY, so which ten senders appear is up to the database.
  /// </summary>
  public void lx() 
  { 
   string username=Session["username"].ToString(); 
   string strSQL_2="select  DISTINCT top 10 sender from tells where incepter=@incepter"; 
   SqlCommand mycom=new SqlCommand(strSQL_2,conn); 
   mycom.Parameters.AddWithValue("@incepter",username); 
   conn.Open(); 
   SqlDataReader reader=mycom.ExecuteReader(); 
   while(reader.Read())           
    Response.Write("<tr><TD><FONT color='#cccccc'>★</FONT></TD><TD>"+Server.HtmlEncode(reader["sender"].ToString())+"</TD></tr>"); 
   reader.Close(); 
   conn.Close(); 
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
