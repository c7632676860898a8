<%@ Page language="c#" Codebehind="Order_info.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.Order_info" %>
<%@ Register TagPrefix="uc1" TagName="page_header" Src="page_header.ascx" %>
<%@ Register TagPrefix="uc1" TagName="page_footer" Src="page_footer.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<HTML>
	<HEAD>
		<title>填写订单</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:page_header id="Page_header1" runat="server"></uc1:page_header>
			<H3>填写订单</H3>
			<TABLE border="0" cellpadding="3">
				<TR><TD rowspan="5"><asp:Image id="productImg" runat="server" Width="120"></asp:Image></TD><TD>商品名称：</TD><TD><asp:TextBox id="store" runat="server" ReadOnly="True"></asp:TextBox></TD></TR>
				<TR><TD>单　　价：</TD><TD><asp:TextBox id="unitprice" runat="server" ReadOnly="True"></asp:TextBox> 元</TD></TR>
				<TR><TD>库　　存：</TD><TD><asp:TextBox id="context" runat="server" ReadOnly="True"></asp:TextBox></TD></TR>
				<TR><TD>卖　　家：</TD><TD><asp:TextBox id="salesid" runat="server" ReadOnly="True"></asp:TextBox></TD></TR>
				<TR><TD>购买数量：</TD><TD><asp:TextBox id="buyquantity" runat="server">1</asp:TextBox></TD></TR>
				<TR><TD></TD><TD>运送方式：</TD><TD>平邮 <asp:RadioButton id="RadioButton1" runat="server" GroupName="post" Checked="True"></asp:RadioButton> 元　快递 <asp:RadioButton id="RadioButton2" runat="server" GroupName="post"></asp:RadioButton> 元</TD></TR>
				<TR><TD></TD><TD>收货人：</TD><TD><asp:TextBox id="buyername" runat="server"></asp:TextBox></TD></TR>
				<TR><TD></TD><TD>手　　机：</TD><TD><asp:TextBox id="mobileTele" runat="server"></asp:TextBox><asp:RegularExpressionValidator id="RegularExpressionValidator3" runat="server" ControlToValidate="mobileTele" ValidationExpression="\d{11}" ErrorMessage="手机号码为11位数字"></asp:RegularExpressionValidator></TD></TR>
				<TR><TD></TD><TD>电　　话：</TD><TD><asp:TextBox id="telephone" runat="server"></asp:TextBox><asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="telephone" ValidationExpression="(\d{3,4}-)?\d{7,8}" ErrorMessage="电话号码格式不正确"></asp:RegularExpressionValidator></TD></TR>
				<TR><TD></TD><TD>收货地址：</TD><TD><asp:TextBox id="address" runat="server" Width="300"></asp:TextBox></TD></TR>
				<TR><TD></TD><TD>邮　　编：</TD><TD><asp:TextBox id="postalcode" runat="server"></asp:TextBox><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="postalcode" ValidationExpression="\d{6}" ErrorMessage="邮编为6位数字"></asp:RegularExpressionValidator></TD></TR>
				<TR><TD></TD><TD>验 证 码：</TD><TD><asp:TextBox id="vaidatecode" runat="server" Width="60"></asp:TextBox> <img src="CheckCode.aspx" alt="验证码"></TD></TR>
				<TR><TD></TD><TD></TD><TD><input id="Button1" type="submit" value="确认购买" runat="server"></TD></TR>
			</TABLE>
			<asp:Label id="Label1" runat="server"></asp:Label><asp:Label id="Label2" runat="server"></asp:Label>
			<uc1:page_footer id="Page_footer1" runat="server"></uc1:page_footer>
		</form>
	</body>
</HTML>
