<%@ Page language="c#" Codebehind="Order_Detail.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.Order_Detail" %>
<%@ Register TagPrefix="uc1" TagName="page_header" Src="page_header.ascx" %>
<%@ Register TagPrefix="uc1" TagName="page_footer" Src="page_footer.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<HTML>
	<HEAD>
		<title>订单详情</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:page_header id="Page_header1" runat="server"></uc1:page_header>
			<H3>购买成功，订单详情</H3>
			<TABLE border="0" cellpadding="3">
				<TR><TD>商品名称：</TD><TD><asp:Label id="lblStore" runat="server"></asp:Label></TD></TR>
				<TR><TD>卖　　家：</TD><TD><asp:Label id="lblSalesId" runat="server"></asp:Label></TD></TR>
				<TR><TD>单　　价：</TD><TD><asp:Label id="lblProductPrice" runat="server"></asp:Label></TD></TR>
				<TR><TD>数　　量：</TD><TD><asp:Label id="lblQuantity" runat="server"></asp:Label></TD></TR>
				<TR><TD>商品总价：</TD><TD><asp:Label id="lblProductTotal" runat="server"></asp:Label></TD></TR>
				<TR><TD>邮　　费：</TD><TD><asp:Label id="lblPostPrice" runat="server"></asp:Label></TD></TR>
				<TR><TD>实付金额：</TD><TD><asp:Label id="lblPayment" runat="server"></asp:Label></TD></TR>
				<TR><TD>收 货 人：</TD><TD><asp:Label id="lblConsigneeName" runat="server"></asp:Label></TD></TR>
				<TR><TD>手　　机：</TD><TD><asp:Label id="lblMobilePhone" runat="server"></asp:Label></TD></TR>
				<TR><TD>电　　话：</TD><TD><asp:Label id="lblTelephone" runat="server"></asp:Label></TD></TR>
				<TR><TD>收货地址：</TD><TD><asp:Label id="lblConsigneeAdress" runat="server"></asp:Label></TD></TR>
				<TR><TD>邮　　编：</TD><TD><asp:Label id="lblConsigneePost" runat="server"></asp:Label></TD></TR>
				<TR><TD>下单时间：</TD><TD><asp:Label id="lblOrderTime" runat="server"></asp:Label></TD></TR>
			</TABLE>
			<uc1:page_footer id="Page_footer1" runat="server"></uc1:page_footer>
		</form>
	</body>
</HTML>
