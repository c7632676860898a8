<%@ Page language="c#" Codebehind="shop_manageShow.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.shop_manageShow" %>
<HTML>
	<HEAD>
		<title>我的商城</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<P><%=strWelName%></P>
		<P>我的店铺地址：<%=strMyDianPu%></P>
		<P><%=strdianpu%></P>
	</body>
</HTML>
