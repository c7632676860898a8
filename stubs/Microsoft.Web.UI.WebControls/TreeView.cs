// Stand-in for the TreeView of the old IE Web Controls (Microsoft.Web.UI.WebControls), which no
// registry serves. It holds only what admin/PType_tree.aspx.cs calls and renders the nodes as
// nested lists of links.
using System.Collections;
using System.Web;
using System.Web.UI;

namespace Microsoft.Web.UI.WebControls
{
	public class TreeNode
	{
		public string ID;
		public string Text;
		public string NavigateUrl;
		public TreeNodeCollection Nodes = new TreeNodeCollection();
	}

	public class TreeNodeCollection : CollectionBase
	{
		public int Add(TreeNode node)
		{
			return List.Add(node);
		}

		internal void Render(HtmlTextWriter writer, string target)
		{
			if (Count == 0) return;
			writer.Write("<ul>");
			foreach (TreeNode node in List)
			{
				writer.Write("<li id=\"node" + HttpUtility.HtmlAttributeEncode(node.ID) + "\"><a href=\"" + HttpUtility.HtmlAttributeEncode(node.NavigateUrl) + "\"");
				if (!string.IsNullOrEmpty(target)) writer.Write(" target=\"" + HttpUtility.HtmlAttributeEncode(target) + "\"");
				writer.Write(">" + HttpUtility.HtmlEncode(node.Text) + "</a>");
				node.Nodes.Render(writer, target);
				writer.Write("</li>");
			}
			writer.Write("</ul>");
		}
	}

	public class TreeView : Control
	{
		private TreeNodeCollection nodes = new TreeNodeCollection();

		public TreeNodeCollection Nodes
		{
			get { return nodes; }
		}

		/// <summary>The frame that the links open in.</summary>
		public string Target { get; set; }

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<div id=\"" + ClientID + "\">");
			nodes.Render(writer, Target);
			writer.Write("</div>");
		}
	}
}
