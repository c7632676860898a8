<%@ Page language="c#" Codebehind="productbrowse.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.product_display" %>
<%@ Register TagPrefix="uc1" TagName="page_header" Src="page_header.ascx" %>
<%@ Register TagPrefix="uc1" TagName="page_footer" Src="page_footer.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<HTML>
	<HEAD>
		<title>商品信息</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:page_header id="Page_header1" runat="server"></uc1:page_header>
			<P><a href="default.aspx">首页</a><asp:Label id="daohang" runat="server"></asp:Label></P>
			<TABLE border="0" cellpadding="4">
				<TR>
					<TD vAlign="top"><img id="IMG1" runat="server" width="200" height="200"></TD>
					<TD vAlign="top">
						<H3><asp:Label id="Label6" runat="server"></asp:Label></H3>
						价　　格：<asp:Label id="Label1" runat="server"></asp:Label> 元<br>
						数　　量：<asp:Label id="Label2" runat="server"></asp:Label><br>
						开始时间：<%=ProudctBegin%><br>
						剩余时间：<asp:Label id="Label3" runat="server"></asp:Label><br>
						所 在 地：<asp:Label id="Label4" runat="server"></asp:Label><br>
						运　　费：<asp:Label id="Label5" runat="server"></asp:Label><br>
						卖　　家：<asp:Label id="Label8" runat="server"></asp:Label> <a href='shop_display.aspx?id=<%=shopID%>'>进入店铺</a><br>
						<a href='Order_info.aspx?id=<%=ProductID%>'>立即购买</a>
					</TD>
				</TR>
			</TABLE>
			<P><B>商品描述</B><br><%=Server.HtmlEncode(ProductDetail)%></P>
			<uc1:page_footer id="Page_footer1" runat="server"></uc1:page_footer>
		</form>
	</body>
</HTML>
