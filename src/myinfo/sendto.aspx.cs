/*
 * Composes a message. Page_Load sends visitors without a session user to the login page.
 * Button1_Click checks that topic, content and recipient are filled, then inserts a tells row sent
 * by the session user. Finally it shows an alert and reloads info_frame.aspx in the top window.
 */
using System; 
using System.Data.SqlClient; 

namespace B2Bsite.myinfo
{ 
 public class sendto : System.Web.UI.Page 
 { 
  SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]); 
  protected System.Web.UI.WebControls.TextBox incept; 
  protected System.Web.UI.WebControls.TextBox content; 
  protected System.Web.UI.WebControls.Button Button1; 
  protected System.Web.UI.WebControls.TextBox topic;
  public string to; 


  private void Page_Load(object sender, System.EventArgs e) 
  { 
   if(Session["username"]==null) 
    Response.Redirect("../User_login.aspx?msg="+Server.UrlEncode("myinfo/sendto.aspx")); 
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
   this.Button1.Click += new System.EventHandler(this.Button1_Click); 
   this.Load += new System.EventHandler(this.Page_Load); 

  } 
  #endregion 

  private void Button1_Click(object sender, System.EventArgs e) 
  { 
   // Only exact empty strings are rejected; text made of spaces alone passes this check.
   if(this.topic.Text==""|| this.content.Text==""|| this.incept.Text=="") 
   { 
    Response.Write("<script language='JavaScript'>"); 
    Response.Write("alert('必填部分不能为空!!');");    
    Response.Write("</script>"); 
         
   } 
   else 
   { 
    string strSender=Session["username"].ToString(); 
    // The recipient is stored exactly as typed, without trimming or any lookup.
    string receiver=this.incept.Text; 
    string strContent=this.content.Text; 
    string strTopic=this.topic.Text; 
    // New rows start with islook '否', the value shoujian lists as unread, until islook.aspx
    // changes it.
    string strSQL_4="insert into tells(content,sender,incepter,topic,islook) values(@content,@sender,@incepter,@topic,'否')"; 
    SqlCommand mycom1=new SqlCommand(strSQL_4,conn); 
    mycom1.Parameters.AddWithValue("@content",strContent); 
    mycom1.Parameters.AddWithValue("@sender",strSender); 
    mycom1.Parameters.AddWithValue("@incepter",receiver); 
    mycom1.Parameters.AddWithValue("@topic",strTopic); 
    conn.Open(); 
    mycom1.ExecuteNonQuery(); 
    conn.Close(); 
    Response.Write("<script language='JavaScript'>"); 
    Response.Write("alert('发送成功!!');");    
    Response.Write("</script>"); 
    // The '_top' target replaces the whole frameset rather than only this frame.
    Response.Write("<script>window.open('info_frame.aspx','_top')</script>"); 
   } 


  } 

 } 
} 
