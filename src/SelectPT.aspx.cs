/*
 * Lets a signed-in user pick a product category from a five-level PType hierarchy and then opens
 * product_add.aspx with it. Each list box holds the children of the selected value in the box
 * above it, and the top box holds the children of parent "0". Changing a box rebinds every box
 * below it through ListBoxDataBind. SelectName then rebuilds the path text and the deepest
 * selected id. The button click recomputes both values and redirects with them in the query
 * string.
 */
namespace B2Bsite
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		SelectPT 的摘要说明。
	/// </summary>
	public class SelectPT : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ListBox ListBox1;
		protected System.Web.UI.WebControls.ListBox ListBox2;
		protected System.Web.UI.WebControls.ListBox ListBox3;
		protected System.Web.UI.WebControls.ListBox ListBox4;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.ListBox ListBox5;
		public string strName;
		public string strID;
		/// <summary>
		/// A single connection serves every ListBoxDataBind call on this page instance. Each call
		/// opens and closes it, so the calls run one after another.
		/// </summary>
		public SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnStr"]);
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.IsPostBack)
			{
				//如果没有登录 跳转到登录页面
				if(Session["username"]==null)
					Response.Redirect("User_login.aspx?msg="+Server.UrlEncode("SelectPT.aspx"));

				//给下拉菜单添加数据源
				if(this.ListBoxDataBind(ListBox1,"0"))
				{
					// A level is bound only if the level above bound without throwing. The first
					// item of the level above (SelectedIndex 0) is used as the parent, so a first
					// visit shows the chain of first children.
					if(this.ListBoxDataBind(ListBox2,ListBox1.SelectedValue))
					{
						if(this.ListBoxDataBind(ListBox3,ListBox2.SelectedValue))
						{
							if(this.ListBoxDataBind(ListBox4,ListBox3.SelectedValue))
							{
								this.ListBoxDataBind(ListBox5,ListBox4.SelectedValue);				
							}
						}
					}
				}

				SelectName();

			}
		}

		//下拉菜单数据绑定
		private bool ListBoxDataBind(ListBox ListBox,string strID)
		{
			// Fills the given list with the children of strID and selects the first of them. It
			// returns false if the query or the binding throws, which stops the caller's cascade,
			// so the lower lists are not rebound. An empty strID, such as the SelectedValue of an
			// empty list, is sent as NULL, and in SQL parentId = NULL matches no row.
			string _strSql="SELECT * FROM PType where parentId=@parentId";
			SqlCommand myCommand=new SqlCommand(_strSql,conn);
			myCommand.Parameters.Add("@parentId",SqlDbType.Int).Value=strID==""?(object)DBNull.Value:strID;
			try
			{
				conn.Open();
				SqlDataReader mydr = myCommand.ExecuteReader();
				ListBox.DataSource=mydr;
				ListBox.DataValueField="category_ID";
				ListBox.DataTextField="category_name";
				ListBox.DataBind();
				ListBox.SelectedIndex=0;
				mydr.Close();
			}
			catch
			{
				return false;
			}
			finally
			{
				// This runs on both paths, including after the return in the catch, so the shared
				// connection is closed again before the next call.
				conn.Close();
			}

			return true;
		}

		//获得类型的名称
		private void SelectName() 
		{
			//获取产品名称类型
			if(ListBox1.SelectedIndex>-1)
			{
				//选择的ListBox1
				strName=ListBox1.SelectedItem.Text+"&gt;&gt;";
				strID=ListBox1.SelectedValue;
			}

			// Each later box appends its text and overwrites strID, so strID ends as the value of
			// the deepest box with a selection. For example, with A (id 1) and B (id 5) selected
			// and boxes 3 to 5 empty, strName is "A&gt;&gt;B&gt;&gt;" and strID is "5".
			if(ListBox2.SelectedIndex>-1)
			{
				strName+=ListBox2.SelectedItem.Text+"&gt;&gt;";
				strID=ListBox2.SelectedValue;
			}
		
			if(ListBox3.SelectedIndex>-1)
			{
				strName+=ListBox3.SelectedItem.Text+"&gt;&gt;";
				strID=ListBox3.SelectedValue;
			}
		
			if(ListBox4.SelectedIndex>-1)
			{
				strName+=ListBox4.SelectedItem.Text+"&gt;&gt;";
				strID=ListBox4.SelectedValue;
			}
		
			if(ListBox5.SelectedIndex>-1)
			{
				strName+=ListBox5.SelectedItem.Text;
				strID=ListBox5.SelectedValue;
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
			this.ListBox1.SelectedIndexChanged += new System.EventHandler(this.ListBox1_SelectedIndexChanged);
			this.ListBox2.SelectedIndexChanged += new System.EventHandler(this.ListBox2_SelectedIndexChanged);
			this.ListBox3.SelectedIndexChanged += new System.EventHandler(this.ListBox3_SelectedIndexChanged);
			this.ListBox4.SelectedIndexChanged += new System.EventHandler(this.ListBox4_SelectedIndexChanged);
			this.ListBox5.SelectedIndexChanged += new System.EventHandler(this.ListBox5_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//ListBox1.SelectedIndexChanged事件
		private void ListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.ListBoxDataBind(ListBox2,ListBox1.SelectedValue))
			{
				if(this.ListBoxDataBind(ListBox3,ListBox2.SelectedValue))
				{
					if(this.ListBoxDataBind(ListBox4,ListBox3.SelectedValue))
					{
						this.ListBoxDataBind(ListBox5,ListBox4.SelectedValue);				
					}
				}
			}
			SelectName();
		}
		//ListBox2.SelectedIndexChanged
		private void ListBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.ListBoxDataBind(ListBox3,ListBox2.SelectedValue))
			{
				if(this.ListBoxDataBind(ListBox4,ListBox3.SelectedValue))
				{
					this.ListBoxDataBind(ListBox5,ListBox4.SelectedValue);				
				}
			}
			SelectName();
		}
		//ListBox3.SelectedIndexChanged
		private void ListBox3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.ListBoxDataBind(ListBox4,ListBox3.SelectedValue))
			{
				this.ListBoxDataBind(ListBox5,ListBox4.SelectedValue);				
			}
			SelectName();
		}

		//ListBox4.SelectedIndexChanged
		private void ListBox4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ListBoxDataBind(ListBox5,ListBox4.SelectedValue);							
			SelectName();
		}

		//Button1 Click事件处理程序
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// The fields start empty on each postback, so they are recomputed here. strName is
			// URL-encoded because "&gt;" contains '&'.
			SelectName();
			Response.Redirect("product_add.aspx?categoryid="+strID+"&categoryname="+Server.UrlEncode(strName));
		}

		//ListBox5.SelectedIndexChanged
		private void ListBox5_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SelectName();
		}
	}
}
