/*
 * Shows one message and marks it read. amend sets sid from the id query value and updates islook
 * to '是', the value yidu lists. Page_Load then selects the same row and writes its topic, sender
 * and content, HTML-encoded. Both statements also match incepter against the session user, so
 * other users' messages are neither changed nor shown.
 */
using System; 
using System.Data.SqlClient; 


namespace B2Bsite.myinfo
{ 
 public class islook : System.Web.UI.Page 
 { 
  SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]); 
  public string sid; 

  private void Page_Load(object sender, System.EventArgs e) 
  { 
   // amend must run first because it is what assigns sid, and the select below uses that value.
   amend();                   //调用amend方法把此信件标为已读 

   string strSQL_2="select * from tells where id=@id and incepter=@incepter"; 

   SqlCommand mycom=new SqlCommand(strSQL_2,conn); 
   mycom.Parameters.AddWithValue("@id",sid); 
   mycom.Parameters.AddWithValue("@incepter",Convert.ToString(Session["username"])); 
   conn.Open(); 
   SqlDataReader reader=mycom.ExecuteReader(); 
   while(reader.Read()) 
    Response.Write("主 题:"+Server.HtmlEncode(reader["topic"].ToString())+"<br/>来 自:"+Server.HtmlEncode(reader["sender"].ToString())+"<br/>内 容:"+Server.HtmlEncode(reader["content"].ToString())+""); 
   conn.Close(); 
  } 

  public void amend() 
  { 
   sid=Request.QueryString["id"].ToString(); 
   string str="update tells set islook='是'where id=@id and incepter=@incepter"; 
   SqlCommand mycom=new SqlCommand(str,conn); 
   mycom.Parameters.AddWithValue("@id",sid); 
   mycom.Parameters.AddWithValue("@incepter",Convert.ToString(Session["username"])); 
   conn.Open(); 
   mycom.ExecuteNonQuery(); 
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
