<%@ Page language="c#" Codebehind="shop_Default.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.shop_Default" %>
<%@ Register TagPrefix="uc1" TagName="page_header" Src="page_header.ascx" %>
<%@ Register TagPrefix="uc1" TagName="page_footer" Src="page_footer.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<HTML>
	<HEAD>
		<title>商铺街</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:page_header id="Page_header1" runat="server"></uc1:page_header>
			<TABLE width="100%" border="0">
				<TR>
					<TD vAlign="top" width="160">
						<B>商品分类</B><br>
						<asp:Repeater id="Repeater1" runat="server">
							<ItemTemplate>
								<a href='productList.aspx?categoryid=<%# DataBinder.Eval(Container.DataItem,"category_ID") %>'><%# DataBinder.Eval(Container.DataItem,"category_name") %></a><br>
							</ItemTemplate>
						</asp:Repeater>
					</TD>
					<TD vAlign="top">
						<B>最新店铺</B>
						<TABLE border="0">
							<asp:Repeater id="Repeater2" runat="server">
								<ItemTemplate>
									<TR><TD><a href='shop_display.aspx?id=<%# DataBinder.Eval(Container.DataItem,"DianPuId") %>'><%# DataBinder.Eval(Container.DataItem,"DianPuName") %></a></TD><TD>主营：<%# DataBinder.Eval(Container.DataItem,"DianPuItem") %></TD><TD>店主：<%# DataBinder.Eval(Container.DataItem,"DianPuUser") %></TD></TR>
								</ItemTemplate>
							</asp:Repeater>
						</TABLE>
					</TD>
				</TR>
			</TABLE>
			<uc1:page_footer id="Page_footer1" runat="server"></uc1:page_footer>
		</form>
	</body>
</HTML>
