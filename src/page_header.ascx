<%@ Control Language="c#" AutoEventWireup="false" Codebehind="page_header.ascx.cs" Inherits="B2Bsite.page_header" %>
<TABLE width="100%" border="0" bgcolor="#336699">
	<TR>
		<TD><FONT color="#ffffff" size="5"><B>B2B 网上商城</B></FONT></TD>
		<TD align="right"><FONT color="#ffffff"><%=strHello%></FONT> <%=strState%></TD>
	</TR>
</TABLE>
<TABLE width="100%" border="0" bgcolor="#e6eef7">
	<TR>
		<TD><a href="default.aspx">首页</a> | <a href="fullType.aspx">全部分类</a> | <a href="shop_Default.aspx">商铺街</a> | <a href="shop_manage.aspx">我的商城</a></TD>
	</TR>
</TABLE>
