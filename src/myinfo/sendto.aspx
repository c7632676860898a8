<%@ Page language="c#" Codebehind="sendto.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.myinfo.sendto" %>
<HTML>
	<HEAD>
		<title>写信</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<TABLE border="0">
				<TR><TD>收信人：</TD><TD><asp:TextBox id="incept" runat="server"></asp:TextBox></TD></TR>
				<TR><TD>主　题：</TD><TD><asp:TextBox id="topic" runat="server" Width="300"></asp:TextBox></TD></TR>
				<TR><TD>内　容：</TD><TD><asp:TextBox id="content" runat="server" TextMode="MultiLine" Rows="8" Columns="50"></asp:TextBox></TD></TR>
				<TR><TD></TD><TD><asp:Button id="Button1" runat="server" Text="发送"></asp:Button></TD></TR>
			</TABLE>
		</form>
	</body>
</HTML>
