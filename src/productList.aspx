<%@ Page language="c#" Codebehind="productList.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.productList" %>
<%@ Register TagPrefix="uc1" TagName="page_header" Src="page_header.ascx" %>
<%@ Register TagPrefix="uc1" TagName="page_footer" Src="page_footer.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<HTML>
	<HEAD>
		<title>商品列表</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:page_header id="Page_header1" runat="server"></uc1:page_header>
			<P><a href="default.aspx">首页</a><asp:Label id="daohang" runat="server"></asp:Label></P>
			<P>子类别：
				<asp:Repeater id="Repeater1" runat="server">
					<ItemTemplate>
						<a href='productList.aspx?categoryid=<%# DataBinder.Eval(Container.DataItem,"category_ID") %>'><%# DataBinder.Eval(Container.DataItem,"category_name") %></a>
					</ItemTemplate>
				</asp:Repeater>
			</P>
			<TABLE border="0" cellpadding="4">
				<asp:Repeater id="Repeater2" runat="server">
					<ItemTemplate>
						<TR>
							<TD><a href='productbrowse.aspx?id=<%# DataBinder.Eval(Container.DataItem,"ProductId") %>'><img src='showProductPicture.aspx?id=<%# DataBinder.Eval(Container.DataItem,"ProductId") %>' width="80" height="80" border="0"></a></TD>
							<TD><a href='productbrowse.aspx?id=<%# DataBinder.Eval(Container.DataItem,"ProductId") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"ProductName").ToString()) %></a></TD>
							<TD>价格：<%# DataBinder.Eval(Container.DataItem,"ProductPrice") %> 元</TD>
							<TD>所在地：<%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"ProductAddress").ToString()) %></TD>
						</TR>
					</ItemTemplate>
				</asp:Repeater>
			</TABLE>
			<asp:Label id="lblCurPage" runat="server"></asp:Label> <asp:Label id="lblTnum" runat="server"></asp:Label> <asp:Label id="lblEachPage" runat="server"></asp:Label>
			<asp:HyperLink id="lnkFirst" runat="server">首页</asp:HyperLink> <asp:HyperLink id="lnkPrev" runat="server">上一页</asp:HyperLink> <asp:HyperLink id="lnkNext" runat="server">下一页</asp:HyperLink> <asp:HyperLink id="lnkLast" runat="server">尾页</asp:HyperLink>
			转到第 <asp:TextBox id="txtPage" runat="server" Width="30"></asp:TextBox> 页 <asp:Button id="btnPage" runat="server" Text="GO"></asp:Button>
			<uc1:page_footer id="Page_footer1" runat="server"></uc1:page_footer>
		</form>
	</body>
</HTML>
