/*
 * Checks the admin frame's two sources, the home page's top categories with at most six
 * subcategories each, and the full type page that lists every subcategory.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class CatalogueTests
{
	[Fact]
	public void AdminFrameIsServed()
	{
		string html = new Browser().Get("admin/PType_frame.aspx");
		Assert.Contains("src=\"PType_tree.aspx\"", html);
		Assert.Contains("src=\"PType_alter.aspx\"", html);
	}

	[Fact]
	public void HomeListsTopCategoriesWithAtMostSixSubcategories()
	{
		string html = new Browser().Get("default.aspx");
		Assert.Contains("<a href='productList.aspx?categoryid=1'>数码产品</a>", html);
		Assert.Contains("<a href='productList.aspx?categoryid=2'>服装鞋帽</a>", html);
		// 数码产品 has seven subcategories: the first six are shown.
		Assert.Contains("<a href='productList.aspx?categoryid=9'>手表</a>", html);
		Assert.DoesNotContain("音箱", html);
		Assert.Contains("<a href='productList.aspx?categoryid=12'>女装</a>", html);
		Assert.Contains("User_login.aspx", html);
		Assert.Contains("版权所有", html);
	}

	[Fact]
	public void FullTypeListsEverySubcategory()
	{
		string html = new Browser().Get("fullType.aspx");
		// 音箱, cut from the home page by the six-item cap, must appear on this page.
		Assert.Contains("<a href='productList.aspx?categoryid=10'>音箱</a>", html);
		Assert.Contains("<a href='productList.aspx?categoryid=13'>小说</a>", html);
		Assert.Contains("版权所有", html);
	}
}
