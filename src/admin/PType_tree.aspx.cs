/*
 * Renders the whole PType table as a tree. The first load fills one DataSet table with every row.
 * InitTree then adds nodes recursively, starting from rows whose parentId is 0, and each node
 * links to PType_alter.aspx for its category.
 */
using System; 
using System.Data; 
using System.Data.SqlClient; 


namespace B2Bsite.admin
{ 
 public class PType_tree : System.Web.UI.Page 
 { 

  public System.Data.SqlClient.SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]); 
  protected Microsoft.Web.UI.WebControls.TreeView TreeView1; 

  private void Page_Load(object sender, System.EventArgs e) 
  { 

   if (!IsPostBack) 
   { 
    String strSQL="SELECT * FROM PType"; 
    SqlDataAdapter mycom=new SqlDataAdapter(strSQL,conn); 
    DataSet ds=new DataSet(); 
    mycom.Fill(ds,"Category"); 
    InitTree(ds,this.TreeView1.Nodes,"0"); 
   } 
  } 

  /// <summary>
  /// Works depth-first: for each row under parentId it adds a node to Nds, then recurses with that
  /// row's category_ID into the new node's children. A row whose chain of parents never reaches 0
  /// is never shown.
  /// </summary>
  private void InitTree(DataSet ds,Microsoft.Web.UI.WebControls.TreeNodeCollection Nds,string parentId) 
  { 
   DataRow[] rows=ds.Tables[0].Select("parentId="+parentId);             //取出父节点是PARENTID的行.  
   foreach(DataRow row in rows) 
   { 
    Microsoft.Web.UI.WebControls.TreeNode trNode=new Microsoft.Web.UI.WebControls.TreeNode();  //遍历数据集 DataRow 
    trNode.ID=row["category_ID"].ToString();        //分类编号 
    trNode.Text=row["category_name"].ToString();       //分类名称  
    trNode.NavigateUrl="PType_alter.aspx?categoryid="+row["category_ID"].ToString();     //路径 

    Nds.Add(trNode); 
    InitTree(ds,trNode.Nodes,row["category_ID"].ToString());  //递归 DataRow 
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
   this.Load += new System.EventHandler(this.Page_Load); 
  } 
  #endregion 
 } 
} 
