/*
 * Edits one node of the PType category tree. The first, non-postback load takes the category id
 * from the query string, shows that category's name, and keeps two session values: its id in
 * Session["strID"] and its parent id in Session["strPID"]. On later postbacks the button handlers
 * read those session values, not the query string, to rename the category, add a sibling under the
 * same parent, add a child under it, or delete it when it has no children. Entered names pass
 * through InputText before being stored. Every handler opens and closes the shared connection
 * around its commands.
 */
using System; 
using System.Data.SqlClient; 

namespace B2Bsite.admin
{ 
 public class PType_alter : System.Web.UI.Page 
 { 
  /// <summary>
  /// One connection per page instance, built from the ConnStr app setting. Each handler opens it
  /// just before executing and closes it afterwards.
  /// </summary>
  protected System.Data.SqlClient.SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]); 
  protected System.Web.UI.WebControls.TextBox className; 
  protected System.Web.UI.WebControls.Button updata; 
  protected System.Web.UI.WebControls.Button delete; 
  protected System.Web.UI.WebControls.TextBox addTName; 
  protected System.Web.UI.WebControls.Button addT; 
  protected System.Web.UI.WebControls.TextBox addXName; 
  protected System.Web.UI.WebControls.Button addX; 
  protected System.Web.UI.WebControls.Label lblClassName; 

  private void Page_Load(object sender, System.EventArgs e) 
  { 
   if (!IsPostBack) 
   { 
    if(Request.QueryString["categoryid"]!=null) 
    { 
     Session["strID"]=Request.QueryString["categoryid"].ToString(); 
     if (Session["strID"]==null) Session["strID"]="0"; 
     string strSQL="SELECT * FROM PType where category_ID=@categoryId"; 
     SqlCommand mycom=new SqlCommand(strSQL,conn); 
     mycom.Parameters.AddWithValue("@categoryId",Session["strID"].ToString()); 
     conn.Open(); 
     try 
     { 
     SqlDataReader reader=mycom.ExecuteReader(); 
     // Only the first matching row is read. When the id matches no row, the label stays as it was
     // and Session["strPID"] keeps any earlier value, so a later sibling add uses that value or
     // falls back to "0".
     if(reader.Read()) 
     { 
      lblClassName.Text=reader["category_name"].ToString(); 
      Session["strPID"]=reader["parentId"].ToString(); 
     } 
     reader.Close(); 
     } 
     finally 
     { 
     conn.Close(); 
     } 
    } 
   } 
  } 

  /// <summary>
  /// Trims, then HTML-encodes apostrophes, angle brackets and spaces, so stored names hold
  /// entities: " a b " becomes "a&amp;nbsp;b". Null or empty input returns "", which every caller
  /// treats as a blank entry and rejects with an alert.
  /// </summary>
  public static string InputText( string inputString)      //过滤无效字符 
  { 
   if((inputString != null)&&(inputString != string.Empty)) 
   { 
    inputString = inputString.Trim(); 
    inputString=inputString.Replace("'","&quot;"); 
    inputString=inputString.Replace("<","&lt;"); 
    inputString=inputString.Replace(">","&gt;"); 
    inputString=inputString.Replace(" ","&nbsp;"); 
    return inputString.ToString(); 
   } 
   return ""; 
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
   this.delete.Click += new System.EventHandler(this.delete_Click); 
   this.updata.Click += new System.EventHandler(this.updata_Click); 
   this.addT.Click += new System.EventHandler(this.addT_Click); 
   this.addX.Click += new System.EventHandler(this.addX_Click); 
   this.Load += new System.EventHandler(this.Page_Load); 

  } 
  #endregion 

  private void updata_Click(object sender, System.EventArgs e) 
  { 
   string  strClass =InputText(className.Text.Trim()); 
   if (strClass==string.Empty) 
    Response.Write("<script>alert('不能为空!!!');</script>"); 
   else 
   { 
    // If no first load with categoryid has run in this session, strID is absent and the rename
    // targets category_ID "0".
    if (Session["strID"]==null) Session["strID"]="0"; 
    string strSQL="UPDATE PType SET category_name=@categoryName where category_ID=@categoryId"; 
    SqlCommand mycom=new SqlCommand(strSQL,conn); 
    mycom.Parameters.AddWithValue("@categoryName",strClass); 
    mycom.Parameters.AddWithValue("@categoryId",Session["strID"].ToString()); 
    conn.Open(); 
    try 
    { 
    mycom.ExecuteReader(); 
    } 
    finally 
    { 
    conn.Close(); 
    } 
   } 
  } 

  private void addT_Click(object sender, System.EventArgs e) 
  { 
   string  straddTName =InputText(addTName.Text.Trim()); 
   if (straddTName==string.Empty) 
    Response.Write("<script>alert('不能为空!!!');</script>"); 
   else 
   { 
    // A sibling shares the edited category's parent. With no stored parent it gets parentId "0",
    // the level PType_tree starts its tree from.
    if (Session["strPID"]==null) Session["strPID"]="0"; 
    string strSQL="INSERT INTO PType(parentId,category_name) VALUES(@parentId,@categoryName)"; 

    SqlCommand mycom=new SqlCommand(strSQL,conn); 
    mycom.Parameters.AddWithValue("@parentId",Session["strPID"].ToString()); 
    mycom.Parameters.AddWithValue("@categoryName",straddTName); 
    conn.Open(); 
    try 
    { 
    mycom.ExecuteReader(); 
    } 
    finally 
    { 
    conn.Close(); 
    } 
    addTName.Text=""; 
   } 
  } 

  private void addX_Click(object sender, System.EventArgs e) 
  { 
   string straddXName=InputText(addXName.Text.Trim()); 
   if (straddXName==string.Empty) 
    Response.Write("<script>alert('不能为空!!!');</script>"); 
   else 
   { 
    // A child takes the edited category's own id as its parentId, so it appears under this node in
    // the tree.
    if (Session["strID"]==null) Session["strID"]="0"; 
    string strSQL="INSERT INTO PType(parentId,category_name) VALUES(@parentId,@categoryName)"; 

    SqlCommand mycom=new SqlCommand(strSQL,conn); 
    mycom.Parameters.AddWithValue("@parentId",Session["strID"].ToString()); 
    mycom.Parameters.AddWithValue("@categoryName",straddXName); 
    conn.Open(); 
    try 
    { 
    mycom.ExecuteReader(); 
    } 
    finally 
    { 
    conn.Close(); 
    } 
    addXName.Text=""; 
   } 
  } 

  private void delete_Click(object sender, System.EventArgs e) 
  { 
   if (Session["strID"]==null) Session["strID"]="0"; 
   // Any row whose parentId equals this category's id counts as a child and blocks the delete, so
   // only leaf categories are removed.
   string strSQL="SELECT * FROM PType where parentId=@parentId"; 
   
   SqlCommand mycom=new SqlCommand(strSQL,conn); 
   mycom.Parameters.AddWithValue("@parentId",Session["strID"].ToString()); 
   conn.Open(); 
   SqlDataReader reader=mycom.ExecuteReader(); 
   if(reader.Read()) 
   { 
    Response.Write("<script>alert('该分类有子类!!不能删除!!!');</script>"); 
    reader.Close(); 
    conn.Close(); 
   } 
   else 
   { 
    // The reader and the connection are both closed before the delete, because the same connection
    // is reopened for the second command.
    reader.Close(); 
    conn.Close(); 
    string strSQL2="delete PType where category_ID=@categoryId"; 
    SqlCommand tempcom=new SqlCommand(strSQL2,conn); 
    tempcom.Parameters.AddWithValue("@categoryId",Session["strID"].ToString()); 
    conn.Open(); 
    try 
    { 
    tempcom.ExecuteReader(); 
    } 
    finally 
    { 
    conn.Close(); 
    } 
       
    // Session["strID"] still holds the deleted id afterwards, so a further rename or child add on
    // this page uses that id.
    className.Text=""; 
   } 
  } 
 } 
} 
