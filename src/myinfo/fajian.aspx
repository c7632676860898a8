<%@ Page language="c#" Codebehind="fajian.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.myinfo.fajian" %>
<HTML>
	<HEAD>
		<title>已发信件</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<TABLE border="0" cellpadding="3">
			<TR><TD>主题</TD><TD>收信人</TD><TD>已读</TD></TR>
			<asp:Repeater id="Repeater1" runat="server">
				<ItemTemplate>
					<TR><TD><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"topic").ToString()) %></TD><TD><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"incepter").ToString()) %></TD><TD><%# DataBinder.Eval(Container.DataItem,"islook") %></TD></TR>
				</ItemTemplate>
			</asp:Repeater>
		</TABLE>
	</body>
</HTML>
