<%@ Control Language="c#" AutoEventWireup="false" Codebehind="page_header.ascx.cs" Inherits="B2Bsite.myinfo.page_header" %>
<TABLE width="100%" border="0" bgcolor="#336699">
	<TR>
		<TD><FONT color="#ffffff" size="4"><B>站内信</B></FONT></TD>
		<TD align="right"><FONT color="#ffffff"><%=strHello%></FONT> <%=strState%> <a href="../default.aspx">返回首页</a></TD>
	</TR>
</TABLE>
