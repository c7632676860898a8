<%@ Page language="c#" Codebehind="PType_tree.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.admin.PType_tree" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<HTML>
	<HEAD>
		<title>分类树</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<a href="PType_frame.aspx" target="_top">分类管理</a>
			<iewc:TreeView id="TreeView1" runat="server" Target="main"></iewc:TreeView>
		</form>
	</body>
</HTML>
