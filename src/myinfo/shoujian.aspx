<%@ Page language="c#" Codebehind="shoujian.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.myinfo.shoujian" %>
<HTML>
	<HEAD>
		<title>未读信件</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<TABLE border="0" cellpadding="3">
				<asp:Repeater id="Repeater1" runat="server">
					<HeaderTemplate><TR><TD>主题</TD><TD>发信人</TD><TD></TD></TR></HeaderTemplate>
					<ItemTemplate>
						<TR><TD><a href='islook.aspx?id=<%# DataBinder.Eval(Container.DataItem,"id") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"topic").ToString()) %></a></TD><TD><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"sender").ToString()) %></TD><TD><a href='del.aspx?id=<%# DataBinder.Eval(Container.DataItem,"id") %>'>删除</a></TD></TR>
					</ItemTemplate>
				</asp:Repeater>
			</TABLE>
			<asp:Label id="lblCurPage" runat="server"></asp:Label> <asp:Label id="lblTnum" runat="server"></asp:Label> <asp:Label id="lblEachPage" runat="server"></asp:Label>
			<asp:HyperLink id="lnkFirst" runat="server">首页</asp:HyperLink> <asp:HyperLink id="lnkPrev" runat="server">上一页</asp:HyperLink> <asp:HyperLink id="lnkNext" runat="server">下一页</asp:HyperLink> <asp:HyperLink id="lnkLast" runat="server">尾页</asp:HyperLink>
			转到第 <asp:TextBox id="txtPage" runat="server" Width="30"></asp:TextBox> 页 <asp:Button id="btnPage" runat="server" Text="GO"></asp:Button>
		</form>
	</body>
</HTML>
