<%@ Control Language="c#" AutoEventWireup="false" Codebehind="page_footer.ascx.cs" Inherits="B2Bsite.page_footer" %>
<HR>
<P align="center"><FONT size="2">版权所有 &copy; B2B 网上商城</FONT></P>
