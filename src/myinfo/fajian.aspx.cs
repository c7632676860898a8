/*
 * Lists the messages the logged-in user has sent. Page_Load redirects visitors without a session
 * user to the login page. Otherwise ListBind binds Repeater1 to the rows from CreateSource on
 * every request, postbacks included.
 */
using System; 
using System.Collections; 
using System.Data; 
using System.Data.SqlClient; 

namespace B2Bsite.myinfo
{ 
 public class fajian : System.Web.UI.Page 
 { 
  protected System.Web.UI.WebControls.Repeater Repeater1; 
  SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]); 

  private void Page_Load(object sender, System.EventArgs e) 
  {
   if(Session["username"]==null) 
    Response.Redirect("../User_login.aspx?msg="+Server.UrlEncode("myinfo/fajian.aspx")); 
   ListBind(); 
  } 

  /// <summary>
  /// Fills a fresh DataSet with every tells row whose sender is the session user and returns its
  /// default view. An empty result still returns a view, so the repeater just shows no items.
  /// </summary>
  private ICollection CreateSource() 
  { 
   //用于创建查询时返回的数据集合，例如返回DataView 
   string username=Session["username"].ToString(); 
   
   string strSQL_2="select * from tells where sender=@sender"; 
   DataSet ds=new DataSet(); 
   SqlDataAdapter mycom=new SqlDataAdapter(strSQL_2,conn); 
   mycom.SelectCommand.Parameters.AddWithValue("@sender",username); 
   conn.Open(); 
   mycom.Fill(ds,"mytable"); 
   conn.Close(); 
  
   return ds.Tables["mytable"].DefaultView; 
  } 
  
  public void ListBind() 
  { 
   Repeater1.DataSource=CreateSource(); 
   Repeater1.DataBind(); 
  } 
  public void haha() 
  { 
   Response.Write("sdfsdfd"); 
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
