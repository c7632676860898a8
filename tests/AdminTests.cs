/*
 * Drives the category admin pages and reads the rendered tree. It checks the tree's nesting,
 * additions, renames and removals, and the refusals for a category with children or a blank name.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class AdminTests
{
	static string Tree(Browser browser) => browser.Get("/admin/PType_tree.aspx");

	/// <summary>
	/// Finds a category's id by matching its link text in the tree; the result is an empty string
	/// when no link has that name.
	/// </summary>
	static string IdOf(string tree, string name) => Regex.Match(tree, "categoryid=(\\d+)\" target=\"main\">" + name + "<").Groups[1].Value;

	[Fact]
	public void TreeShowsCategoriesNested()
	{
		string tree = Tree(new Browser());
		Assert.Matches("数码产品</a><ul><li id=\"node4\"><a href=\"PType_alter.aspx\\?categoryid=4\" target=\"main\">手机</a><ul><li id=\"node14\">", tree);
	}

	[Fact]
	public void EditsShowInTheTree()
	{
		Browser browser = new Browser();
		browser.Get("/admin/PType_alter.aspx?categoryid=3");
		Assert.Contains("图书音像", browser.Html);
		browser.Post("addX", ("addXName", "杂志"));
		string tree = Tree(browser);
		string child = IdOf(tree, "杂志");
		// Looks only at the tree from 图书音像 onward, which is where the new child is expected to
		// appear.
		Assert.Contains("<li id=\"node" + child + "\">", tree.Substring(tree.IndexOf("图书音像")));

		browser.Get("/admin/PType_alter.aspx?categoryid=" + child);
		browser.Post("updata", ("className", "期刊"));
		// Run on the page of the renamed child, addT adds 漫画 beside it; the pattern below then
		// expects both in 图书音像's list.
		browser.Post("addT", ("addTName", "漫画"));
		tree = Tree(browser);
		Assert.Contains(">期刊<", tree);
		string sibling = IdOf(tree, "漫画");
		Assert.Matches("图书音像</a><ul>.*期刊.*漫画</a></li></ul>", tree);

		browser.Get("/admin/PType_alter.aspx?categoryid=" + sibling);
		browser.Post("delete");
		Assert.DoesNotContain(">漫画<", Tree(browser));
	}

	[Fact]
	public void DeleteWithChildrenAndEmptyNameAreRefused()
	{
		Browser browser = new Browser();
		browser.Get("/admin/PType_alter.aspx?categoryid=1");
		browser.Post("delete");
		Assert.Contains("alert('该分类有子类!!不能删除!!!')", browser.Html);
		browser.Post("updata", ("className", " "));
		Assert.Contains("alert('不能为空!!!')", browser.Html);
		Assert.Contains(">数码产品<", Tree(browser));
	}
}
