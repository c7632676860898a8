<%@ Page language="c#" Codebehind="SelectPT.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.SelectPT" %>
<HTML>
	<HEAD>
		<title>选择商品类别</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<H3>发布商品：选择类别</H3>
			<TABLE border="0">
				<TR>
					<TD><asp:ListBox id="ListBox1" runat="server" AutoPostBack="True" Rows="10" Width="120"></asp:ListBox></TD>
					<TD><asp:ListBox id="ListBox2" runat="server" AutoPostBack="True" Rows="10" Width="120"></asp:ListBox></TD>
					<TD><asp:ListBox id="ListBox3" runat="server" AutoPostBack="True" Rows="10" Width="120"></asp:ListBox></TD>
					<TD><asp:ListBox id="ListBox4" runat="server" AutoPostBack="True" Rows="10" Width="120"></asp:ListBox></TD>
					<TD><asp:ListBox id="ListBox5" runat="server" AutoPostBack="True" Rows="10" Width="120"></asp:ListBox></TD>
				</TR>
			</TABLE>
			您选择的类别：<%=strName%><br>
			<asp:Button id="Button1" runat="server" Text="下一步"></asp:Button>
		</form>
	</body>
</HTML>
