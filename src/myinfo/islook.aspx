<%@ Page language="c#" Codebehind="islook.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.myinfo.islook" %>
<HTML>
	<HEAD>
		<title>阅读信件</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<P><a href="yidu.aspx">返回已读信件</a> <a href="del.aspx?id=<%=Server.HtmlEncode(sid)%>">删除</a></P>
	</body>
</HTML>
