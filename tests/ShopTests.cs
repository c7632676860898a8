/*
 * Checks opening a shop, the shop's settings and notice, the shop street and shop page, paging on
 * the shop page, and the seller's centre menu. Seller signs users in and opens each seller's shop
 * the first time it is needed in the run. It keeps the shop ids in a dictionary, so later tests
 * and the other test classes reuse the same shop. ShopId always goes through SignIn, so asking for
 * it also opens the default shop.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Sellers (zhangsan's shop 张三数码, zhaoliu's 赵六百货): the first test that needs a shop opens it.</summary>
public static class Seller
{
	/// <summary>
	/// These bytes serve both as the shop logo and as product pictures, and are compared with what
	/// the site serves back.
	/// </summary>
	public static readonly byte[] Jpeg = { 0xFF, 0xD8, 0xFF, 0xE0, 0, 0x10, (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 1, 2, 3, 0xFF, 0xD9 };
	/// <summary>
	/// Maps each user name to a shop id. It is filled once per user under a lock, so concurrent
	/// callers open a shop only once.
	/// </summary>
	static readonly Dictionary<string, string> shops = new Dictionary<string, string>();

	public static Browser SignIn(string user = "zhangsan")
	{
		Browser browser = Browser.SignedIn(user);
		lock (shops)
		{
			if (!shops.ContainsKey(user))
			{
				browser.Get("DP_kaidian.aspx");
				// The default seller's shop is named 张三数码, and every other user's shop is named
				// 赵六百货.
				browser.Post("Submit2", ("uploadFile", "shop.jpg", Jpeg),
					("TextBox1", user == "zhangsan" ? "张三数码" : "赵六百货"), ("TextBox3", "手机"), ("DJieshao", "好店"));
				Assert.Contains("alert('恭喜！！！注册成功！！！')", browser.Html);
				shops[user] = ShopIdOf(browser);
			}
		}
		return browser;
	}

	public static string ShopId { get { SignIn(); return shops["zhangsan"]; } }

	public static string ShopIdOf(Browser browser)
	{
		// Reads the id from the shop link on the management page; the result is "" when the user
		// has no shop.
		return Regex.Match(browser.Get("shop_manageShow.aspx"), "shop_display.aspx\\?id=(\\d+)").Groups[1].Value;
	}
}

[Collection("site")]
public class ShopTests
{
	[Fact]
	public void OpenShopRefusesBadFormsAndStoresTheLogo()
	{
		// Reading ShopId first makes sure 张三数码 exists, so reusing that name is refused.
		string taken = Seller.ShopId;
		Browser browser = Browser.SignedIn("lisi");
		browser.Get("DP_kaidian.aspx");
		browser.Post("Submit2", ("TextBox1", "李四书店"), ("TextBox3", ""), ("DJieshao", "好书"));
		Assert.Contains("alert('请填写完整！！！')", browser.Html);
		browser.Post("Submit2", ("TextBox1", "张三数码"), ("TextBox3", "图书"), ("DJieshao", "好书"));
		Assert.Contains("alert('抱歉，此店名已被人注册！！！')", browser.Html);
		// A file named .png is refused even though it has the same bytes as the .jpg accepted
		// later, so the check goes by the file name. None of the refused forms opens a shop.
		browser.Post("Submit2", ("uploadFile", "logo.png", Seller.Jpeg), ("TextBox1", "李四书店"), ("TextBox3", "图书"), ("DJieshao", "好书"));
		Assert.Contains("alert('上传的图片格式必须为gif或jpg!!')", browser.Html);
		Assert.Equal("", Seller.ShopIdOf(browser));

		browser.Get("DP_kaidian.aspx");
		browser.Post("Submit2", ("uploadFile", "logo.jpg", Seller.Jpeg), ("TextBox1", "李四书店"), ("TextBox3", "图书"), ("DJieshao", "好书"));
		Assert.Contains("alert('恭喜！！！注册成功！！！')", browser.Html);
		string id = Seller.ShopIdOf(browser);
		Assert.NotEqual(taken, id);
		browser.Get("showProductShopLogo.aspx?id=" + id);
		Assert.Equal(Seller.Jpeg, browser.Body);
		// An id with a digit appended is expected to name no shop and to return an empty body.
		browser.Get("showProductShopLogo.aspx?id=" + taken + "0");
		Assert.Empty(browser.Body);
	}

	[Fact]
	public void SettingsAreSaved()
	{
		Browser browser = Seller.SignIn();
		browser.Get("DP_DianPuSet.aspx");
		Assert.Contains("value=\"张三数码\"", browser.Html);
		Assert.Contains("showProductShopLogo.aspx?id=" + Seller.ShopId, browser.Html);
		browser.Post("Submit2", ("TextBox3", ""));
		Assert.Contains("alert('请填写完整！！！')", browser.Html);
		// The form is reloaded so the next post is sent from a fresh page.
		browser.Get("DP_DianPuSet.aspx");
		browser.Post("Submit2", ("TextBox3", "手机配件"), ("Select1", "2"));
		Assert.Contains("alert('成功修改！！！')", browser.Html);
		browser.Get("DP_DianPuSet.aspx");
		Assert.Contains("value=\"手机配件\"", browser.Html);
		Assert.Contains("<option selected=\"selected\" value=\"2\">", browser.Html);
	}

	[Fact]
	public void NoticeIsSavedAndEmptyOneRefused()
	{
		Browser browser = Seller.SignIn();
		browser.Get("DP_DianPuGongGao.aspx");
		browser.Post("Submit1", ("TEXTAREA1", ""));
		Assert.Contains("alert('公告内容为空！！！')", browser.Html);
		browser.Post("Submit1", ("TEXTAREA1", "全场包邮"));
		browser.Get("DP_DianPuGongGao.aspx");
		Assert.Contains("全场包邮</textarea>", browser.Html);
		Assert.Contains("公告：全场包邮", browser.Get("shop_display.aspx?id=" + Seller.ShopId));
	}

	[Fact]
	public void StreetAndShopPageShowTheShop()
	{
		string id = Seller.ShopId;
		string street = new Browser().Get("shop_Default.aspx");
		Assert.Contains("<a href='shop_display.aspx?id=" + id + "'>张三数码</a>", street);
		Assert.Contains("<a href='productList.aspx?categoryid=1'>数码产品</a>", street);
		string page = new Browser().Get("shop_display.aspx?id=" + id);
		Assert.Contains("<B>张三数码</B>", page);
		Assert.Contains("店主：zhangsan", page);
		Assert.Contains("src=\"showProductShopLogo.aspx?id=" + id + "\"", page);
		// Id 999 is expected to name no shop.
		Assert.Contains("alert('没有这个店铺！')", new Browser().Get("shop_display.aspx?id=999"));
	}

	[Fact]
	public void ShopPageJumpsToTheTypedPage()
	{
		Browser seller = Seller.SignIn("zhaoliu");
		// Thirteen products on sale give this shop page two pages.
		for (int i = 0; i < 13; i++) Catalogue.OnSale(seller, "百货" + i, "12");
		Browser visitor = new Browser();
		visitor.Get("shop_display.aspx?id=" + Seller.ShopIdOf(seller));
		Assert.Contains("第 1 / 2 页", visitor.Html);
		// Viewing another shop from a different session in between checks that the page jump still
		// uses the visitor's own shop.
		new Browser().Get("shop_display.aspx?id=" + Seller.ShopId);
		visitor.Post("btnPage", ("txtPage", "2"));
		Assert.Contains("第 2 / 2 页", visitor.Html);
		// A non-numeric page number falls back to page 1.
		visitor.Post("btnPage", ("txtPage", "二"));
		Assert.Contains("第 1 / 2 页", visitor.Html);
	}

	[Fact]
	public void OpeningAShopAfterSigningOutAsksToSignIn()
	{
		Browser browser = Browser.SignedIn("wangwu");
		string form = browser.Get("DP_kaidian.aspx");
		Uri page = browser.Url;
		// The form page and URL are restored after signing out, so the next post comes from a
		// stale form. That post must lead to sign-in rather than open a shop.
		browser.Get("User_Exit.aspx");
		(browser.Html, browser.Url) = (form, page);
		browser.Post("Submit2", ("TextBox1", "王五小店"), ("TextBox3", "杂货"), ("DJieshao", "小店"));
		Assert.EndsWith("/User_login.aspx", browser.Url.AbsolutePath);
	}

	[Fact]
	public void CentreMenuDiffersWithAndWithoutShop()
	{
		string without = Browser.SignedIn("wangwu").Get("shop_manage.aspx");
		// Without a shop, the menu offers registration and no settings link.
		Assert.Contains("<A href='DP_kaidian.aspx' target=myshop_list >免费注册卖家！</A>", without);
		Assert.DoesNotContain("DP_DianPuSet.aspx", without);
		Assert.Contains("src=\"shop_manageShow.aspx\"", without);
		string with = Seller.SignIn().Get("shop_manage.aspx");
		Assert.Contains("<a href='shop_display.aspx?id=" + Seller.ShopId + "' target=_blank>[店铺]查看我的店铺</a>", with);
		Assert.Contains("<a href=\"DP_DianPuGongGao.aspx\" target=myshop_list>", with);
		Assert.Contains("DP_Check1.aspx", with);
		Assert.Contains("product_buy.aspx", with);
	}
}
