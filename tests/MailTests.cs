/*
 * Exercises the mailbox under /myinfo: sending, the unread, read and sent lists, and opening and
 * deleting messages. Send posts a message, then signs in as the recipient and finds the new
 * message's id by its topic link. Later steps use that id to open or delete the message from
 * different accounts.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class MailTests
{
	static string Send(Browser sender, string to, string topic)
	{
		sender.Get("/myinfo/sendto.aspx");
		sender.Post("Button1", ("incept", to), ("topic", topic), ("content", topic + "的内容<1"));
		Assert.Contains("alert('发送成功!!')", sender.Html);
		// Returns the id of the first link whose text is the topic, or an empty string when no
		// such link is shown, so each message needs a distinct topic.
		return Regex.Match(Browser.SignedIn(to).Get("/myinfo/shoujian.aspx?Page=99"), "islook.aspx\\?id=(\\d+)'>" + topic + "<").Groups[1].Value;
	}

	[Fact]
	public void SendRefusesEmptyFields()
	{
		Browser sender = Browser.SignedIn("wangwu");
		sender.Get("myinfo/sendto.aspx");
		sender.Post("Button1", ("incept", "lisi"), ("topic", "没有内容"), ("content", ""));
		Assert.Contains("alert('必填部分不能为空!!')", sender.Html);
		Assert.DoesNotContain("没有内容", Browser.SignedIn("lisi").Get("myinfo/shoujian.aspx"));
	}

	[Fact]
	public void UnreadListIsThreeAPage()
	{
		Browser sender = Browser.SignedIn("zhaoliu");
		for (int i = 1; i <= 4; i++) Send(sender, "wangwu", "通知" + i);
		Browser receiver = Browser.SignedIn("wangwu");
		receiver.Get("myinfo/shoujian.aspx");
		// Mail left by other tests changes the page count, so the total is matched loosely; four
		// messages alone already make at least two pages of three.
		Assert.Matches("第 1 / \\d+ 页", receiver.Html);
		Assert.Contains("每页有: 3 条记录", receiver.Html);
		Assert.Contains("<TD>zhaoliu</TD>", receiver.Html);
		receiver.Post("btnPage", ("txtPage", "2"));
		Assert.Contains("第 2 / ", receiver.Html);
	}

	[Fact]
	public void OpeningMovesTheMessageToReadAndDeleteRemovesIt()
	{
		string id = Send(Browser.SignedIn("wangwu"), "lisi", "问候");
		Browser other = Browser.SignedIn("zhangsan");
		// A user who is not the recipient can neither read the message by its id nor delete it, so
		// it must still be in the recipient's unread list.
		Assert.DoesNotContain("问候", other.Get("/myinfo/islook.aspx?id=" + id));
		other.Get("/myinfo/del.aspx?id=" + id);
		Browser receiver = Browser.SignedIn("lisi");
		Assert.Contains(">问候<", receiver.Get("/myinfo/shoujian.aspx?Page=99"));
		string html = receiver.Get("/myinfo/islook.aspx?id=" + id);
		Assert.Contains("主 题:问候<br/>来 自:wangwu<br/>内 容:问候的内容&lt;1", html);
		// Opening the message moved it from the unread list to the read list.
		Assert.DoesNotContain(">问候<", receiver.Get("shoujian.aspx"));
		Assert.Contains("islook.aspx?id=" + id + "'>问候<", receiver.Get("yidu.aspx"));
		receiver.Get("del.aspx?id=" + id);
		Assert.EndsWith("/myinfo/yidu.aspx", receiver.Url.AbsolutePath);
		Assert.DoesNotContain(">问候<", receiver.Html);
	}

	[Fact]
	public void SentListAndFrameShowTheMail()
	{
		Browser sender = Browser.SignedIn("zhangsan");
		Send(sender, "zhaoliu", "报价");
		string sent = sender.Get("/myinfo/fajian.aspx");
		// The sent row shows 否 because the recipient has not opened the message yet.
		Assert.Contains("<TD>报价</TD><TD>zhaoliu</TD><TD>否</TD>", sent);
		string frame = Browser.SignedIn("zhaoliu").Get("/myinfo/info_frame.aspx");
		Assert.Contains("<TD>zhangsan</TD></tr>", frame);
		Assert.Contains("src=\"shoujian.aspx\"", frame);
		Assert.Contains("欢迎您，zhaoliu！", frame);
		Assert.Contains("<a href=\"../User_Exit.aspx\">退出</a>", frame);
	}
}
