/*
 * Pages the session user's read messages (islook '是', set by islook.aspx) three at a time, in the
 * same way as the unread list. Page_Load redirects visitors without a session user, then runs
 * ListBind on every request, so btnPage_Click sees the TotalPage computed by the load that came
 * just before it. When there are no read messages, ListBind writes a notice and ends the response,
 * so no paging labels are filled and nothing else renders.
 */
using System; 
using System.Collections; 
using System.Data; 
using System.Data.SqlClient; 
using System.Web.UI.WebControls; 

namespace B2Bsite.myinfo
{ 
 public class yidu : System.Web.UI.Page 
 { 
  protected System.Web.UI.WebControls.Repeater Repeater1;
  protected System.Web.UI.WebControls.Label lblCurPage;  //当前页面标签 
  protected System.Web.UI.WebControls.Label lblEachPage;  //每页记录数 
  protected System.Web.UI.WebControls.Label lblTnum;   //总记录数 
  protected System.Web.UI.WebControls.HyperLink lnkFirst;  //首页超链接 
  protected System.Web.UI.WebControls.HyperLink lnkPrev;  //上页超链接 
  protected System.Web.UI.WebControls.HyperLink lnkNext;  //下页超链接 
  protected System.Web.UI.WebControls.HyperLink lnkLast;  //尾页超链接 
  protected System.Web.UI.WebControls.TextBox txtPage;  //页面转到文本框 
  protected System.Web.UI.WebControls.Button btnPage;  //页面转到按钮 
  /// <summary>
  /// Filled by ListBind on each request and read by btnPage_Click. They are not carried from one
  /// request to the next.
  /// </summary>
  public int TotalPage;      //总页面数 
  public int CurPage;       //当前页数 
  public int Tnum;        //总记录数 
  public int EachPage;       //每页记录数
  public string sid;
  SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]); 

  private void Page_Load(object sender, System.EventArgs e) 
  { 
   if(Session["username"]==null) 
    Response.Redirect("../User_login.aspx?msg="+Server.UrlEncode("myinfo/yidu.aspx")); 
   ListBind(); 
  } 


  private ICollection CreateSource() 
  { 
   //用于创建查询时返回的数据集合，例如返回DataView 
   string username=Session["username"].ToString(); 
   
   string strSQL_2="select * from tells where incepter=@incepter and islook='是'"; 
   DataSet ds=new DataSet(); 
   SqlDataAdapter mycom=new SqlDataAdapter(strSQL_2,conn); 
   mycom.SelectCommand.Parameters.AddWithValue("@incepter",username); 
   conn.Open(); 
   mycom.Fill(ds,"mytable"); 
   conn.Close(); 
   // Returning null rather than an empty view tells ListBind that there is nothing to page.
   if(ds.Tables["mytable"].DefaultView.Count==0) 
   { 
    //当不存在记录集时候，对repeater控件进行隐藏。 
    Repeater1.Visible=false; 
    return null; 
   } 
   return ds.Tables["mytable"].DefaultView; 
  } 

  public void ListBind() 
  { 
   //数据绑定 
   PagedDataSource objPds=new PagedDataSource(); //.NET中特有的—PagedDataSource对象，用于处理默认分页功能 
   objPds.DataSource=CreateSource(); 
   if(objPds.DataSource==null) 
   { 
    Response.Write("<br/><br/><br/><br/>收件箱没有任何信件!!"); 
    // Response.End stops the request here, so the paging code below never runs on a null source. A
    // delete in del.aspx that removes the last read message redirects to this notice.
    Response.End(); 
   } 

   objPds.AllowPaging=true; 
   objPds.PageSize=3; 
   if(Request.QueryString["Page"]!=null) 
   { 
    // Clamped into 1..PageCount. With 4 messages PageCount is 2, so Page=5 shows page 2 and Page=0
    // shows page 1. Non-numeric text throws in Convert.ToInt32.
    CurPage=Convert.ToInt32(Request.QueryString["Page"]);  //接收当前页面 
    CurPage=Math.Min(CurPage,objPds.PageCount);    //此页面小于总页面时 
    CurPage=Math.Max(CurPage,1); 
   } 
   else CurPage=1; 
   objPds.CurrentPageIndex=CurPage-1; 
   TotalPage=objPds.PageCount; 
   Tnum=objPds.DataSourceCount; 
   // Rows on this page: with 4 messages it is 3 on page 1 and 1 on page 2.
   EachPage=objPds.Count; 
   lblCurPage.Text="第 "+CurPage.ToString()+" / "+TotalPage.ToString()+" 页"; 
   lblTnum.Text="共: "+Tnum+" 条记录"; 
   lblEachPage.Text="每页有: "+EachPage.ToString()+" 条记录"; 
   // Links get targets only when they lead somewhere else, so on a single page this code sets none
   // of them.
   if(objPds.CurrentPageIndex!=0 ) 
    lnkFirst.NavigateUrl=Request.CurrentExecutionFilePath+"?Page="+Convert.ToString(1); 
   if(objPds.CurrentPageIndex!=(TotalPage-1)) 
    lnkLast.NavigateUrl=Request.CurrentExecutionFilePath+"?Page="+Convert.ToString(TotalPage); 
   if(!objPds.IsFirstPage) 
    lnkPrev.NavigateUrl=Request.CurrentExecutionFilePath+"?Page="+Convert.ToString(CurPage-1); 
   if(!objPds.IsLastPage) 
    lnkNext.NavigateUrl=Request.CurrentExecutionFilePath+"?Page="+Convert.ToString(CurPage+1); 
   //将经过分页的数据源绑定到repeater中显示 
   Repeater1.DataSource=objPds; 
   Repeater1.DataBind(); 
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
   this.btnPage.Click += new System.EventHandler(this.btnPage_Click); 
   this.Load += new System.EventHandler(this.Page_Load); 

  } 
  #endregion 
  private void btnPage_Click(object sender, System.EventArgs e) 
  { 
   // An empty or non-numeric box leaves Index at 0, and any number outside 1..TotalPage also goes
   // to page 1. A valid number travels through the query string, so ListBind clamps it again on
   // the next load.
   int Index=0; 
   if(!(Request.Form["txtPage"].Equals(""))) 
    int.TryParse(Request.Form["txtPage"],out Index); 
   if(Index>0 && TotalPage>=Index) 
    Response.Redirect(Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(Index));  
   else 
    Response.Redirect(Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(1));  
  } 
 } 
} 
