<%@ Page language="c#" Codebehind="DP_DianPuGongGao.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.DP_DianPuGongGao" %>
<HTML>
	<HEAD>
		<title>店铺公告设置</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<H3>店铺公告设置</H3>
			<textarea id="TEXTAREA1" runat="server" rows="8" cols="50"></textarea><br>
			<input id="Submit1" type="submit" value="保存" runat="server">
		</form>
	</body>
</HTML>
