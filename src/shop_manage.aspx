<%@ Page language="c#" Codebehind="shop_manage.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.shop_manage" %>
<%@ Register TagPrefix="uc1" TagName="page_header" Src="page_header.ascx" %>
<%@ Register TagPrefix="uc1" TagName="page_footer" Src="page_footer.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<HTML>
	<HEAD>
		<title>我的商城</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="form1" method="post" runat="server">
			<uc1:page_header id="Page_header1" runat="server"></uc1:page_header>
			<TABLE width="100%" border="0">
				<TR>
					<TD vAlign="top" width="200">
						<TABLE border="0">
							<TR><TD><FONT color=#cccccc>★</FONT></TD><TD><%=mydianpu%></TD></TR>
							<TR><TD><FONT color=#cccccc>★</FONT></TD><TD><%=kaidian%></TD></TR>
							<%=shopinfo%>
							<TR><TD><FONT color=#cccccc>★</FONT></TD><TD><a href="SelectPT.aspx" target=myshop_list>[商品]发布商品</a></TD></TR>
							<TR><TD><FONT color=#cccccc>★</FONT></TD><TD><a href="DP_Check1.aspx" target=myshop_list>[商品]仓库中的商品</a></TD></TR>
							<TR><TD><FONT color=#cccccc>★</FONT></TD><TD><a href="DP_Check2.aspx" target=myshop_list>[商品]出售中的商品</a></TD></TR>
							<TR><TD><FONT color=#cccccc>★</FONT></TD><TD><a href="product_buy.aspx" target=myshop_list>[订单]我买到的商品</a></TD></TR>
						</TABLE>
					</TD>
					<TD vAlign="top"><iframe name="myshop_list" src="shop_manageShow.aspx" width="100%" height="600" frameborder="0"></iframe></TD>
				</TR>
			</TABLE>
			<uc1:page_footer id="Page_footer1" runat="server"></uc1:page_footer>
		</form>
	</body>
</HTML>
