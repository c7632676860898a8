<%@ Page language="c#" Codebehind="PType_alter.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.admin.PType_alter" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<HTML>
	<HEAD>
		<title>分类编辑</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<TABLE border="0">
				<TR><TD>当前分类：</TD><TD><asp:Label id="lblClassName" runat="server"></asp:Label></TD></TR>
				<TR><TD>修改名称：</TD><TD><asp:TextBox id="className" runat="server"></asp:TextBox> <asp:Button id="updata" runat="server" Text="修改"></asp:Button> <asp:Button id="delete" runat="server" Text="删除"></asp:Button></TD></TR>
				<TR><TD>添加同级分类：</TD><TD><asp:TextBox id="addTName" runat="server"></asp:TextBox> <asp:Button id="addT" runat="server" Text="添加"></asp:Button></TD></TR>
				<TR><TD>添加子分类：</TD><TD><asp:TextBox id="addXName" runat="server"></asp:TextBox> <asp:Button id="addX" runat="server" Text="添加"></asp:Button></TD></TR>
			</TABLE>
		</form>
	</body>
</HTML>
