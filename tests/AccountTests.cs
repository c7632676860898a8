/*
 * Checks signing in and out through the site's pages. A login with msg returns to that page and
 * shows the welcome text and the exit link. A login without msg lands on the home page. A wrong or
 * empty password brings up the matching alert.
 */
using Xunit;

[Collection("site")]
public class AccountTests
{
	[Fact]
	public void SignInReturnsToMsgAndSignOutEndsIt()
	{
		Browser browser = new Browser();
		browser.Get("User_login.aspx?msg=fullType.aspx");
		browser.Post("btnLogin", ("txtUserName", "lisi"), ("txtPassword", "123456"));
		Assert.EndsWith("/fullType.aspx", browser.Url.AbsolutePath);
		Assert.Contains("欢迎您，lisi！", browser.Html);
		Assert.Contains("<a href=\"User_Exit.aspx\">退出</a>", browser.Html);
		browser.Get("User_Exit.aspx");
		Assert.EndsWith("/default.aspx", browser.Url.AbsolutePath);
		Assert.DoesNotContain("欢迎您", browser.Html);
		Assert.Contains("<a href=\"User_login.aspx\">登录</a>", browser.Html);
	}

	[Fact]
	public void SignInWithoutMsgGoesHome()
	{
		Browser browser = Browser.SignedIn("wangwu");
		Assert.EndsWith("/default.aspx", browser.Url.AbsolutePath);
	}

	[Fact]
	public void WrongPasswordAndEmptyFieldsAreRefused()
	{
		Browser browser = new Browser();
		browser.Get("User_login.aspx");
		browser.Post("btnLogin", ("txtUserName", "lisi"), ("txtPassword", "654321"));
		Assert.Contains("alert('用户名或密码错误!!')", browser.Html);
		Assert.DoesNotContain("欢迎您", browser.Html);
		// This post reuses the page holding the failed login, so the empty-password check runs on
		// a postback of that page.
		browser.Post("btnLogin", ("txtUserName", "lisi"), ("txtPassword", ""));
		Assert.Contains("alert('用户名和密码不能为空!!')", browser.Html);
	}
}
