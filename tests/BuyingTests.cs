/*
 * Drives the storefront through Browser sessions, as anonymous visitors and as signed-in buyers,
 * and checks the category list, the product page and orders. Results are checked against the
 * returned HTML and against the database, read through SiteFixture.Scalar. Each order first reads
 * the session's captcha with the tesseract OCR tool, then posts the order form from that product's
 * Order_info page. Balances and stock are read before and after each order, to prove that an order
 * moves money and stock exactly once, or not at all when it is refused.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class BuyingTests
{
	/// <summary>
	/// Reads a user's virtual balance straight from the database as a double, so tests can compare
	/// it with sums such as before − 212.
	/// </summary>
	static double Money(string user) => Convert.ToDouble(SiteFixture.Scalar("select VMoney from Users where UserName=@u", ("@u", user)));

	/// <summary>Reads the captcha of the browser's session as a person would, with tesseract.</summary>
	static string Captcha(Browser browser)
	{
		for (int attempt = 0; ; attempt++)
		{
			// Each pass fetches a new captcha image for this browser's session and passes it to
			// tesseract through a temporary file, which is deleted afterwards.
			browser.Get("/CheckCode.aspx");
			string file = Path.GetTempFileName();
			File.WriteAllBytes(file, browser.Body);
			// --psm 7 reads the image as a single line of text, and the whitelist limits the
			// output to digits.
			ProcessStartInfo start = new ProcessStartInfo("tesseract", file + " stdout --psm 7 -c tessedit_char_whitelist=0123456789") { RedirectStandardOutput = true, RedirectStandardError = true };
			using Process ocr = Process.Start(start);
			string code = ocr.StandardOutput.ReadToEnd().Trim();
			ocr.WaitForExit();
			File.Delete(file);
			// Up to four reads are made until one gives exactly four digits. The fourth read is
			// returned as it is, even when it does not match.
			if (Regex.IsMatch(code, "^\\d{4}$") || attempt == 3) return code;
		}
	}

	static void Order(Browser buyer, string product, string quantity, string code, bool express = false)
	{
		// Opening the product's order page first makes its form the one that Post submits. express
		// picks RadioButton2, which the order list later shows as 快递; otherwise RadioButton1 (平邮)
		// is used.
		buyer.Get("/Order_info.aspx?id=" + product);
		buyer.Post("Button1", ("buyquantity", quantity), ("vaidatecode", code), ("post", express ? "RadioButton2" : "RadioButton1"),
			("buyername", "李四"), ("mobileTele", "13800000000"), ("telephone", "020-12345678"), ("address", "广州市天河路1号"), ("postalcode", "510000"));
	}

	[Fact]
	public void CategoryListsProductsFromBelowItFiveAPage()
	{
		Browser seller = Seller.SignIn();
		string first = Catalogue.OnSale(seller, "台式电脑", "5");
		// One product goes on sale in category 5 and six in its child category 16, as the
		// breadcrumb shows, and one more is only added. The category therefore shows 1 + 6 = 7
		// records: five on page 1, the remaining 2 on page 2, and the warehouse-only product on
		// neither.
		for (int i = 1; i <= 6; i++) Catalogue.OnSale(seller, "笔记本" + i, "16");
		Catalogue.Add(seller, "仓库笔记本", "16");

		Browser visitor = new Browser();
		string html = visitor.Get("productList.aspx?categoryid=5");
		Assert.Contains(" &gt;&gt; <a href ='productList.aspx?categoryid=1'>数码产品</a> &gt;&gt; <a href ='productList.aspx?categoryid=5'>电脑</a>", html);
		Assert.Contains("<a href='productList.aspx?categoryid=16'>笔记本</a>", html);
		Assert.Contains("第 1 / 2 页", html);
		Assert.Contains("共: 7 条记录", html);
		// The newest product is on page 1, and the first one added is pushed to page 2.
		Assert.Contains(">笔记本6</a>", html);
		Assert.DoesNotContain(">台式电脑</a>", html);
		Assert.Contains("href=\"/productList.aspx?categoryid=5&amp;Page=2\"", html);
		visitor.Post("btnPage", ("txtPage", "2"));
		Assert.Contains("每页有: 2 条记录", visitor.Html);
		Assert.Contains("<a href='productbrowse.aspx?id=" + first + "'>台式电脑</a>", visitor.Html);
		Assert.DoesNotContain("仓库笔记本", visitor.Html);
	}

	[Fact]
	public void ProductPageShowsTheProductAndItsShop()
	{
		Browser seller = Seller.SignIn();
		// The '<' in the name checks that the name is HTML-encoded. Postage 5 and 12 and the place
		// come from Catalogue.Add's fixed form values.
		string id = Catalogue.OnSale(seller, "展示手机<5寸", "15", "99");
		string html = new Browser().Get("productbrowse.aspx?id=" + id);
		Assert.Contains("<span id=\"Label6\">展示手机&lt;5寸</span>", html);
		Assert.Contains("<span id=\"Label1\">99</span>", html);
		Assert.Contains("平邮：5元　　快递：12元", html);
		Assert.Contains("<span id=\"Label4\">广东省广州</span>", html);
		Assert.Contains("src=\"showProductPicture.aspx?id=" + id + "\"", html);
		Assert.Contains("<a href='shop_display.aspx?id=" + Seller.ShopId + "'>", html);
		Assert.Contains("<a href='Order_info.aspx?id=" + id + "'>", html);
		Assert.Contains("<a href ='productList.aspx?categoryid=4'>手机</a> &gt;&gt; <a href ='productList.aspx?categoryid=15'>老人手机</a>", html);
		// The remaining-time label may be negative, so each part of the pattern allows a minus
		// sign.
		Assert.Matches("<span id=\"Label3\">-?\\d+天-?\\d+小时-?\\d+分-?\\d+秒</span>", html);

		string shop = new Browser().Get("shop_display.aspx?id=" + Seller.ShopId);
		Assert.Contains("<a href='productbrowse.aspx?id=" + id + "'>", shop);
		// A product that another test only added to the warehouse must not appear on the shop
		// page.
		Assert.DoesNotContain("带图手机", shop);
	}

	[Fact]
	public void OrderMovesMoneyLowersStockAndIsStored()
	{
		string product = Catalogue.OnSale(Seller.SignIn(), "订购手机", "15", "100", "10");
		double buyerBefore = Money("lisi"), sellerBefore = Money("zhangsan");
		Browser buyer = new Browser();
		buyer.Get("Order_info.aspx?id=" + product);
		// An anonymous visit to the order page redirects to sign-in, and signing in returns to the
		// same order page.
		Assert.EndsWith("/User_login.aspx", buyer.Url.AbsolutePath);
		buyer.Post("btnLogin", ("txtUserName", "lisi"), ("txtPassword", "123456"));
		Assert.EndsWith("/Order_info.aspx", buyer.Url.AbsolutePath);
		Assert.Contains("value=\"订购手机\"", buyer.Html);
		Assert.Contains("src=\"CheckCode.aspx\"", buyer.Html);

		// Two items at price 100 with express postage of 12 cost 2 × 100 + 12 = 212. That sum
		// leaves the buyer and reaches the seller, and stock drops from 10 to 8.
		Order(buyer, product, "2", Captcha(buyer), express: true);
		Assert.EndsWith("/Order_Detail.aspx", buyer.Url.AbsolutePath);
		Assert.Contains("<span id=\"lblStore\">订购手机</span>", buyer.Html);
		Assert.Contains("<span id=\"lblPayment\">212</span>", buyer.Html);
		Assert.Contains("<span id=\"lblConsigneeAdress\">广州市天河路1号</span>", buyer.Html);
		Assert.Equal(buyerBefore - 212, Money("lisi"));
		Assert.Equal(sellerBefore + 212, Money("zhangsan"));
		Assert.Equal(8L, SiteFixture.Scalar("select ProductQuantity from Products where ProductId=@id", ("@id", product)));

		buyer.Get("product_buy.aspx");
		Assert.Contains(">订购手机</a></TD><TD>zhangsan</TD><TD>2</TD><TD>212</TD><TD>快递</TD>", buyer.Html);
	}

	[Fact]
	public void BadQuantityWrongCodeAndLowBalanceAreRefused()
	{
		string product = Catalogue.OnSale(Seller.SignIn(), "拒绝手机", "15", "100", "3");
		Browser buyer = Browser.SignedIn("wangwu");
		string code = Captcha(buyer);
		// Zero, more than the stock of 3, and an empty quantity are all refused with the same
		// alert.
		foreach (string quantity in new[] { "0", "4", "" })
		{
			Order(buyer, product, quantity, code);
			Assert.Contains("alert('不正确数值或库存量不足!!')", buyer.Html);
		}
		// Always sends a code that differs from the one that was read.
		Order(buyer, product, "1", code == "0000" ? "1111" : "0000");
		Assert.Contains("alert('输入的验证码有误！请重新输入！')", buyer.Html);
		// With a correct code, one item costs 100 + 5 postage, which is more than the balance of
		// 50. The refusal must leave the balance, the stock and the order table untouched.
		Order(buyer, product, "1", code);
		Assert.Contains("alert('您的虚拟币不足!!！')", buyer.Html);
		Assert.Equal(50.0, Money("wangwu"));
		Assert.Equal(3L, SiteFixture.Scalar("select ProductQuantity from Products where ProductId=@id", ("@id", product)));
		Assert.Equal(0L, SiteFixture.Scalar("select count(*) from Orders where BuyerId='wangwu'"));
	}

	[Fact]
	public void MyOrdersAreTenAPage()
	{
		// Anonymous visitors get the sign-in form instead of the order list.
		Assert.Contains("btnLogin", new Browser().Get("product_buy.aspx"));
		string product = Catalogue.OnSale(Seller.SignIn(), "便宜手机", "15", "1", "20");
		Browser buyer = Browser.SignedIn("zhaoliu");
		string code = Captcha(buyer);
		// The captcha read once is reused for every order. Eleven orders of one item, each costing
		// price 1 plus postage 5 = 6, fill page 1 with ten and page 2 with one.
		for (int i = 0; i < 11; i++) Order(buyer, product, "1", code);
		buyer.Get("product_buy.aspx");
		Assert.Contains("第 1 / 2 页", buyer.Html);
		Assert.Contains("每页有: 10 条记录", buyer.Html);
		buyer.Post("btnPage", ("txtPage", "2"));
		Assert.Contains("每页有: 1 条记录", buyer.Html);
		Assert.Contains(">便宜手机</a></TD><TD>zhangsan</TD><TD>1</TD><TD>6</TD><TD>平邮</TD>", buyer.Html);
	}

	[Fact]
	public void OrdersPlacedAtTheSameTimeAllCount()
	{
		// lisi keeps fewer than ten orders in all, so that his first order stays on page 1 of his list.
		string product = Catalogue.OnSale(Seller.SignIn("zhaoliu"), "抢购手机", "15", "1", "100");
		double sellerBefore = Money("zhaoliu");
		Browser[] buyers = { Browser.SignedIn("zhangsan"), Browser.SignedIn("lisi") };
		string[] codes = buyers.Select(Captcha).ToArray();
		// Two sessions order one item eight times each, at the same time. Stock must fall from 100
		// to 84 and the seller must gain 16 × 6, so no concurrent order may be lost.
		Parallel.For(0, 2, i => { for (int k = 0; k < 8; k++) Order(buyers[i], product, "1", codes[i]); });
		Assert.Equal(84L, SiteFixture.Scalar("select ProductQuantity from Products where ProductId=@id", ("@id", product)));
		Assert.Equal(sellerBefore + 16 * 6, Money("zhaoliu"));
	}
}
