<%@ Page language="c#" Codebehind="default.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite._Default" %>
<%@ Register TagPrefix="uc1" TagName="page_header" Src="page_header.ascx" %>
<%@ Register TagPrefix="uc1" TagName="page_footer" Src="page_footer.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<HTML>
	<HEAD>
		<title>B2B 网上商城</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:page_header id="Page_header1" runat="server"></uc1:page_header>
			<H3>商品分类</H3>
			<asp:DataList id="DataList1" runat="server" RepeatColumns="3" CellPadding="6">
				<ItemTemplate>
					<B><a href='productList.aspx?categoryid=<%# DataBinder.Eval(Container.DataItem,"category_ID") %>'><%# DataBinder.Eval(Container.DataItem,"category_name") %></a></B><br>
					<asp:Repeater id="Repeater1" runat="server">
						<ItemTemplate>
							<a href='productList.aspx?categoryid=<%# DataBinder.Eval(Container.DataItem,"category_ID") %>'><%# DataBinder.Eval(Container.DataItem,"category_name") %></a>
						</ItemTemplate>
					</asp:Repeater>
				</ItemTemplate>
			</asp:DataList>
			<a href="fullType.aspx">全部分类&gt;&gt;</a>
			<uc1:page_footer id="Page_footer1" runat="server"></uc1:page_footer>
		</form>
	</body>
</HTML>
