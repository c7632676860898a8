/*
 * Lets a logged-in user view and replace the DianPuGongGao text in their own DianPuDetail row.
 * Page_Load loads the text into TEXTAREA1, and Submit1_ServerClick writes the posted text back
 * with an UPDATE keyed on DianPuUser.
 */
namespace B2Bsite
{
    using System;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class DP_DianPuGongGao : Page
    {
        protected HtmlTextArea TEXTAREA1;
        protected HtmlInputButton Submit1;

        private void InitializeComponent()
        {
            this.Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET loads the text, so on a postback the textarea keeps what the
            // browser sent and the save handler stores that.
            if (!base.IsPostBack)
            {
                if (base.Session["username"] == null)
                {
                    base.Response.Write("<script language='JavaScript'>");
                    base.Response.Write("alert('请先登录！')");
                    base.Response.Write("</script>");
                    base.Response.End();
                }
                else
                {
                    string username = base.Session["username"].ToString();
                    string cmdText = "select DianPuGongGao from DianPuDetail where DianPuUser=@user";
                    SqlConnection displayConnection = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
                    SqlCommand displayCommand = new SqlCommand(cmdText, displayConnection);
                    displayCommand.Parameters.Add(new SqlParameter("@user", username));
                    displayConnection.Open();
                    SqlDataReader sdr = displayCommand.ExecuteReader();
                    // If the user has no DianPuDetail row, the box stays empty.
                    if (sdr.Read())
                    {
                        this.TEXTAREA1.Value = sdr["DianPuGongGao"].ToString();
                    }
                    sdr.Close();
                    displayConnection.Close();
                }
            }
        }

        private void Submit1_ServerClick(object sender, EventArgs e)
        {
            string dianpugonggao = this.TEXTAREA1.Value.ToString();
            // Checked again here because Page_Load checks the session only on a GET. A missing
            // username becomes the guest name and is refused below, as is a username equal to that
            // name.
            string productstore = base.Session["username"] == null ? null : base.Session["username"].ToString();
            if (productstore == null)
            {
                productstore = "游客";
            }
            if (productstore == "游客")
            {
                base.Response.Write("<script\tlanguage='JavaScript'>");
                base.Response.Write("alert('请登陆')");
                base.Response.Write("</script>");
            }
            else if (dianpugonggao == "")
            {
                base.Response.Write("<script language='javaScript'>");
                base.Response.Write("alert('公告内容为空！！！')");
                base.Response.Write("</script>");
            }
            else
            {
                // This is an UPDATE only. If the user has no DianPuDetail row, nothing is stored
                // and no message is shown.
                string cmdText = "update DianPuDetail set DianPuGongGao=@notice where DianPuUser=@user";
                SqlConnection updateConnection1 = new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
                SqlCommand updateCommand1 = new SqlCommand(cmdText, updateConnection1);
                updateCommand1.Parameters.Add(new SqlParameter("@notice", dianpugonggao));
                updateCommand1.Parameters.Add(new SqlParameter("@user", productstore));
                updateConnection1.Open();
                updateCommand1.ExecuteNonQuery();
                updateConnection1.Close();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }
    }
}
