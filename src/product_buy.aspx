<%@ Page language="c#" Codebehind="product_buy.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.Product_buy" %>
<HTML>
	<HEAD>
		<title>我买到的商品</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<H3>我买到的商品</H3>
			<TABLE border="1" cellpadding="3" style="border-collapse:collapse">
				<TR><TD>订单号</TD><TD>商品名称</TD><TD>卖家</TD><TD>数量</TD><TD>实付金额</TD><TD>运送方式</TD><TD>下单时间</TD></TR>
				<asp:Repeater id="Repeater1" runat="server">
					<ItemTemplate>
						<TR><TD><%# DataBinder.Eval(Container.DataItem,"OrderId") %></TD><TD><a href='productbrowse.aspx?id=<%# DataBinder.Eval(Container.DataItem,"ProductId") %>' target="_blank"><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"Store").ToString()) %></a></TD><TD><%# DataBinder.Eval(Container.DataItem,"SalesId") %></TD><TD><%# DataBinder.Eval(Container.DataItem,"Quantity") %></TD><TD><%# DataBinder.Eval(Container.DataItem,"Payment") %></TD><TD><%# DataBinder.Eval(Container.DataItem,"PostType") %></TD><TD><%# DataBinder.Eval(Container.DataItem,"OrderTime") %></TD></TR>
					</ItemTemplate>
				</asp:Repeater>
			</TABLE>
			<asp:Label id="lblCurPage" runat="server"></asp:Label> <asp:Label id="lblTnum" runat="server"></asp:Label> <asp:Label id="lblEachPage" runat="server"></asp:Label>
			<asp:HyperLink id="lnkFirst" runat="server">首页</asp:HyperLink> <asp:HyperLink id="lnkPrev" runat="server">上一页</asp:HyperLink> <asp:HyperLink id="lnkNext" runat="server">下一页</asp:HyperLink> <asp:HyperLink id="lnkLast" runat="server">尾页</asp:HyperLink>
			转到第 <asp:TextBox id="txtPage" runat="server" Width="30"></asp:TextBox> 页 <asp:Button id="btnPage" runat="server" Text="GO"></asp:Button>
		</form>
	</body>
</HTML>
