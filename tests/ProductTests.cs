/*
 * Covers the seller's product work: choosing a category, adding products to the warehouse list
 * DP_Check1, putting them on sale into DP_Check2, paging and searching both lists, editing and
 * deleting. Catalogue holds the shared steps that the buying and shop tests also use. Add posts
 * product_add and finds the new id by searching the warehouse. Find searches a list page by name.
 * OnSale adds a product, then presses its row's 上架 button while the warehouse search result is
 * still the current page.
 */
using System.Text.RegularExpressions;
using Xunit;

public static class Catalogue
{
	/// <summary>Adds a product to the seller's warehouse through product_add and returns its id.</summary>
	public static string Add(Browser seller, string name, string category, string price = "100", string quantity = "10", byte[] picture = null)
	{
		// Postage is fixed at 5 and 12 and the place at 广东/广州; the product page test relies on
		// these values.
		seller.Get("/product_add.aspx?categoryid=" + category + "&categoryname=" + Uri.EscapeDataString("类别"));
		// When there is no picture, a null entry is passed in place of the file field.
		seller.Post("Button1", picture == null ? null : ("uploadFile", "p.jpg", picture), ("TextBox1", name), ("TextBox2", quantity), ("TextBox5", price),
			("TextBox3", "5"), ("TextBox4", "12"), ("Select2", "广东"), ("Select3", "广州"), ("TEXTAREA1", name + "的介绍"));
		Assert.Contains("alert('添加成功，确定请返回!')", seller.Html);
		return Find(seller, "/DP_Check1.aspx", name);
	}

	/// <summary>Searches a list page for the product and returns its id ("" when it is not there).</summary>
	public static string Find(Browser seller, string page, string name)
	{
		seller.Get(page);
		seller.Post("Button1", ("TextBox1", name));
		// Takes the first row whose name cell equals the name, so names must be unique for each
		// seller. When nothing matches, the group is empty and the result is "".
		return Regex.Match(seller.Html, "<td>(\\d+)</td><td>" + name + "</td>").Groups[1].Value;
	}

	/// <summary>Adds a product and puts it on sale.</summary>
	public static string OnSale(Browser seller, string name, string category, string price = "100", string quantity = "10")
	{
		string id = Add(seller, name, category, price, quantity);
		// Find left the warehouse search result as the current page, so the row's button is there
		// to press.
		seller.Post(seller.RowButton(id, "上架"));
		return id;
	}
}

[Collection("site")]
public class ProductTests
{
	[Fact]
	public void CategoryIsPickedThroughTheLists()
	{
		Browser anonymous = new Browser();
		anonymous.Get("SelectPT.aspx");
		// Without a session, the page redirects to sign-in with msg naming the page to return to.
		Assert.EndsWith("/User_login.aspx", anonymous.Url.AbsolutePath);
		Assert.Equal("?msg=SelectPT.aspx", anonymous.Url.Query);

		Browser browser = Seller.SignIn();
		browser.Get("SelectPT.aspx");
		Assert.Contains("数码产品&gt;&gt;手机&gt;&gt;智能手机", browser.Html);
		// Posting __EVENTTARGET imitates the list's auto-postback. Choosing 5 in the middle list
		// changes the path to 电脑, with 笔记本 below it.
		browser.Post(null, ("__EVENTTARGET", "ListBox2"), ("ListBox2", "5"));
		Assert.Contains("数码产品&gt;&gt;电脑&gt;&gt;笔记本", browser.Html);
		browser.Post("Button1");
		Assert.EndsWith("/product_add.aspx", browser.Url.AbsolutePath);
		// Button1 carries the chosen lowest category, 16, to product_add.
		Assert.StartsWith("?categoryid=16&", browser.Url.Query);
		Assert.Contains("<span id=\"Label1\">数码产品&gt;&gt;电脑&gt;&gt;笔记本", browser.Html);

		// A category without subcategories leaves no lower list behind.
		Browser admin = new Browser();
		// Adds a new category 家电 and reads its id from the category tree. It has no subcategories,
		// so choosing it leaves the path ending in >>.
		admin.Get("/admin/PType_alter.aspx?categoryid=1");
		admin.Post("addT", ("addTName", "家电"));
		string top = Regex.Match(admin.Get("/admin/PType_tree.aspx"), "categoryid=(\\d+)\" target=\"main\">家电<").Groups[1].Value;
		browser.Get("/SelectPT.aspx");
		browser.Post(null, ("__EVENTTARGET", "ListBox1"), ("ListBox1", top));
		Assert.Contains("您选择的类别：家电&gt;&gt;<br>", browser.Html);
	}

	[Fact]
	public void AddingNeedsEveryFieldAndAShop()
	{
		Browser browser = Seller.SignIn();
		browser.Get("product_add.aspx?categoryid=14&categoryname=x");
		// The first form sends no price, the next keeps the placeholder province, and the third
		// gives a non-numeric quantity. Each is refused and nothing is stored.
		browser.Post("Button1", ("TextBox1", "缺价格"), ("TextBox2", "1"), ("TextBox3", "5"), ("TextBox4", "12"), ("Select2", "广东"));
		Assert.Contains("alert('内容不能为空!')", browser.Html);
		browser.Post("Button1", ("TextBox1", "缺省份"), ("TextBox2", "1"), ("TextBox3", "5"), ("TextBox4", "12"), ("TextBox5", "9"), ("Select2", "--请选择所在省份--"));
		Assert.Contains("alert('内容不能为空!')", browser.Html);
		browser.Post("Button1", ("TextBox1", "数量不对"), ("TextBox2", "十"), ("TextBox3", "5"), ("TextBox4", "12"), ("TextBox5", "9"), ("Select2", "广东"));
		Assert.Contains("alert('数量、价格和运费必须为数字!')", browser.Html);
		Assert.Equal("", Catalogue.Find(browser, "DP_Check1.aspx", "缺省份"));
		// The category name from the query string must come back HTML-encoded.
		browser.Get("product_add.aspx?categoryid=14&categoryname=" + Uri.EscapeDataString("尺寸<6寸"));
		Assert.Contains("<span id=\"Label1\">尺寸&lt;6寸</span>", browser.Html);

		// A signed-in user who has no shop cannot add products.
		Browser noShop = Browser.SignedIn("wangwu");
		noShop.Get("product_add.aspx?categoryid=14&categoryname=x");
		noShop.Post("Button1", ("TextBox1", "无店商品"), ("TextBox2", "1"), ("TextBox3", "5"), ("TextBox4", "12"), ("TextBox5", "9"), ("Select2", "广东"));
		Assert.Contains("alert('你还没开店!')", noShop.Html);
	}

	[Fact]
	public void AddedProductGoesToTheWarehouseWithItsPicture()
	{
		Browser browser = Seller.SignIn();
		string id = Catalogue.Add(browser, "带图手机", "14", picture: Seller.Jpeg);
		Assert.NotEqual("", id);
		// An added product stays in the warehouse and is absent from the on-sale list until it is
		// put on sale.
		Assert.Equal("", Catalogue.Find(browser, "DP_Check2.aspx", "带图手机"));
		browser.Get("showProductPicture.aspx?id=" + id);
		// The stored picture is served back byte for byte.
		Assert.Equal(Seller.Jpeg, browser.Body);
	}

	[Fact]
	public void TheLastStartTimeOfferedCanBeBrowsed()
	{
		Browser browser = Seller.SignIn();
		browser.Get("product_add.aspx?categoryid=14&categoryname=x");
		// The tempered pattern stays inside one select, and because it is greedy it captures the
		// value of that select's last option; for options 0 to 23 it returns 23.
		string Last(string list) => Regex.Match(browser.Html, "<select name=\"" + list + "\"(?:(?!</select>).)*value=\"(\\d+)\"", RegexOptions.Singleline).Groups[1].Value;
		browser.Post("Button1", ("TextBox1", "末时手机"), ("TextBox2", "1"), ("TextBox3", "5"), ("TextBox4", "12"), ("TextBox5", "9"), ("Select2", "广东"),
			("DropDownList1", Last("DropDownList1")), ("DropDownList2", Last("DropDownList2")), ("DropDownList3", Last("DropDownList3")), ("Dropdownlist4", Last("Dropdownlist4")));
		string id = Catalogue.Find(browser, "DP_Check1.aspx", "末时手机");
		browser.Post(browser.RowButton(id, "上架"));
		// Choosing the last offered start time must still leave the product viewable once it is on
		// sale.
		Assert.Contains("末时手机", new Browser().Get("productbrowse.aspx?id=" + id));
	}

	[Fact]
	public void WarehouseIsPagedTenAPage()
	{
		Browser browser = Seller.SignIn("zhaoliu");
		browser.Get("DP_Check1.aspx");
		// Tops up this seller's warehouse to at least 11 products so that there are two pages.
		// pages is total / 10 rounded up: for example, 11 gives 2 pages, with 11 − 10 × 1 = 1
		// record on the last.
		int total = int.Parse(Regex.Match(browser.Html, "共: (\\d+) 条记录").Groups[1].Value);
		for (; total < 11; total++) Catalogue.Add(browser, "库存" + total, "15");
		int pages = (total + 9) / 10;
		browser.Get("DP_Check1.aspx");
		Assert.Contains("第 1 / " + pages + " 页", browser.Html);
		Assert.Contains("每页有: 10 条记录", browser.Html);
		Assert.Contains("href=\"/DP_Check1.aspx?Page=2\"", browser.Html);
		browser.Post("btnPage", ("txtPage", pages.ToString()));
		Assert.Contains("第 " + pages + " / " + pages + " 页", browser.Html);
		Assert.Contains("每页有: " + (total - 10 * (pages - 1)) + " 条记录", browser.Html);
		// A page number past the end falls back to page 1.
		browser.Post("btnPage", ("txtPage", "99"));
		Assert.Contains("第 1 / " + pages + " 页", browser.Html);
	}

	[Fact]
	public void SearchAlertsOnEmptyKeywordAndNoMatch()
	{
		Browser browser = Seller.SignIn();
		browser.Get("DP_Check2.aspx");
		browser.Post("Button1", ("TextBox1", ""));
		Assert.Contains("alert('请输入关键字')", browser.Html);
		browser.Post("Button1", ("TextBox1", "没有这种商品"));
		Assert.Contains("alert('！！该记录不存在！！')", browser.Html);
		// A non-numeric page number also falls back to page 1.
		browser.Post("btnPage", ("txtPage", "二"));
		Assert.Contains("第 1 / ", browser.Html);
	}

	[Fact]
	public void ProductsMoveBetweenTheListsAndAreDeleted()
	{
		Browser browser = Seller.SignIn();
		// Two other products, one on sale and one in the warehouse, make each list hold more than
		// the product under test.
		Catalogue.OnSale(browser, "先上架", "14");
		Catalogue.Add(browser, "先入库", "14");
		string id = Catalogue.OnSale(browser, "上架手机", "14");
		Assert.Equal(id, Catalogue.Find(browser, "DP_Check2.aspx", "上架手机"));
		// Edit, clicked in the search results, opens that product's row in the whole list.
		browser.Post(browser.RowButton(id, "编辑"));
		browser.RowButton(id, "修改");
		// Once on sale, the product is no longer in the warehouse list.
		Assert.Equal("", Catalogue.Find(browser, "DP_Check1.aspx", "上架手机"));
		// Searching the on-sale list puts the product's row on the page so that 下架 can be pressed,
		// which moves it back to the warehouse.
		Catalogue.Find(browser, "DP_Check2.aspx", "上架手机");
		browser.Post(browser.RowButton(id, "下架"));
		Assert.Equal(id, Catalogue.Find(browser, "DP_Check1.aspx", "上架手机"));
		browser.Post(browser.RowButton(id, "编辑"));
		// Deleting from the edit row removes the product from the warehouse.
		browser.Post(browser.RowButton(id, "删除"));
		Assert.Equal("", Catalogue.Find(browser, "DP_Check1.aspx", "上架手机"));
	}

	[Fact]
	public void EditingSavesTheProduct()
	{
		Browser browser = Seller.SignIn();
		string id = Catalogue.Add(browser, "待改手机", "14");
		browser.Get("DP_Check1.aspx");
		browser.Post(browser.RowButton(id, "编辑"));
		browser.Post(browser.RowButton(id, "修改"));
		Assert.EndsWith("/product_modify.aspx", browser.Url.AbsolutePath);
		// The msg parameter names the list the page returns to, which is shown as its back link.
		Assert.Equal("?id=" + id + "&msg=DP_Check1.aspx", browser.Url.Query);
		Assert.Contains("<a href='DP_Check1.aspx'>返回</a>", browser.Html);
		Assert.Contains("zhangsan 的店铺", browser.Html);
		Assert.Contains("value=\"100\"", browser.Html);

		byte[] gif = { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a', 1, 0, 1, 0 };
		// Saves 88 and 3, state RadioButton17 and a new picture. Afterwards the product appears in
		// the on-sale list, and its picture is served with the image/gif type.
		browser.Post("Button1", ("uploadFile", "new.gif", gif), ("TextBox3", "88"), ("TextBox4", "3"), ("state", "RadioButton17"));
		Assert.Contains("保存成功", browser.Html);
		browser.Get("product_modify.aspx?id=" + id);
		Assert.Contains("value=\"88\"", browser.Html);
		Assert.Contains("value=\"3\"", browser.Html);
		Assert.Equal(id, Catalogue.Find(browser, "DP_Check2.aspx", "待改手机"));
		browser.Get("showProductPicture.aspx?id=" + id);
		Assert.Equal(gif, browser.Body);
		Assert.Equal("image/gif", browser.ContentType);

		Browser other = Browser.SignedIn("lisi");
		other.Get("product_modify.aspx?id=" + id);
		// Another user posting the modify form for the same id changes nothing: the owner still
		// sees 88.
		other.Post("Button1", ("TextBox3", "1"));
		Assert.Contains("value=\"88\"", browser.Get("product_modify.aspx?id=" + id));
	}
}
