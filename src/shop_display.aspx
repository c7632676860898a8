<%@ Page language="c#" Codebehind="shop_display.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.shop_display" %>
<%@ Register TagPrefix="uc1" TagName="page_header" Src="page_header.ascx" %>
<%@ Register TagPrefix="uc1" TagName="page_footer" Src="page_footer.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<HTML>
	<HEAD>
		<title>店铺</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:page_header id="Page_header1" runat="server"></uc1:page_header>
			<TABLE width="100%" border="0">
				<TR>
					<TD vAlign="top" width="200">
						<img id="shopLogo" runat="server" width="150"><br>
						<B><%=dianpuname%></B><br>
						店主：<%=dianpuuser%><br>
						开店时间：<%=dianputime%><br>
						主营：<%=dianpuitem%><br>
						介绍：<%=dianpujieshao%><br>
						公告：<%=dianpugonggao%>
					</TD>
					<TD vAlign="top">
						<asp:DataList id="DataList1" runat="server" RepeatColumns="4" CellPadding="6">
							<ItemTemplate>
								<a href='productbrowse.aspx?id=<%# DataBinder.Eval(Container.DataItem,"ProductId") %>'><img src='showProductPicture.aspx?id=<%# DataBinder.Eval(Container.DataItem,"ProductId") %>' width="100" height="100" border="0"><br><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"ProductName").ToString()) %></a><br>
								价格：<%# DataBinder.Eval(Container.DataItem,"ProductPrice") %>
							</ItemTemplate>
						</asp:DataList>
						<asp:Label id="lblCurPage" runat="server"></asp:Label> <asp:Label id="lblTnum" runat="server"></asp:Label> <asp:Label id="lblEachPage" runat="server"></asp:Label>
						<asp:HyperLink id="lnkFirst" runat="server">首页</asp:HyperLink> <asp:HyperLink id="lnkPrev" runat="server">上一页</asp:HyperLink> <asp:HyperLink id="lnkNext" runat="server">下一页</asp:HyperLink> <asp:HyperLink id="lnkLast" runat="server">尾页</asp:HyperLink>
						转到第 <asp:TextBox id="txtPage" runat="server" Width="30"></asp:TextBox> 页 <asp:Button id="btnPage" runat="server" Text="GO"></asp:Button>
					</TD>
				</TR>
			</TABLE>
			<uc1:page_footer id="Page_footer1" runat="server"></uc1:page_footer>
		</form>
	</body>
</HTML>
