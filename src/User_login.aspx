<%@ Page language="c#" Codebehind="User_login.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.User_login" %>
<%@ Register TagPrefix="uc1" TagName="page_header" Src="page_header.ascx" %>
<%@ Register TagPrefix="uc1" TagName="page_footer" Src="page_footer.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<HTML>
	<HEAD>
		<title>用户登录</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:page_header id="Page_header1" runat="server"></uc1:page_header>
			<TABLE align="center" border="0">
				<TR><TD colspan="2"><H3>用户登录</H3></TD></TR>
				<TR><TD>用户名：</TD><TD><asp:TextBox id="txtUserName" runat="server"></asp:TextBox></TD></TR>
				<TR><TD>密　码：</TD><TD><asp:TextBox id="txtPassword" runat="server" TextMode="Password"></asp:TextBox></TD></TR>
				<TR><TD></TD><TD><asp:Button id="btnLogin" runat="server" Text="登录"></asp:Button></TD></TR>
			</TABLE>
			<uc1:page_footer id="Page_footer1" runat="server"></uc1:page_footer>
		</form>
	</body>
</HTML>
