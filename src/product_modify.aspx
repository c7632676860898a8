<%@ Page language="c#" Codebehind="product_modify.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.product_modify" %>
<HTML>
	<HEAD>
		<title>修改商品</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
			<H3><asp:Label id="Label1" runat="server"></asp:Label>：修改商品</H3>
			<TABLE border="0">
				<TR><TD>商品名称：</TD><TD><asp:Label id="Label2" runat="server"></asp:Label></TD></TR>
				<TR><TD>商品图片：</TD><TD><img id="myimg" runat="server" width="120"><br><input id="uploadFile" type="file" runat="server">（gif 或 jpg）</TD></TR>
				<TR><TD>商品描述：</TD><TD><asp:TextBox id="TextBox2" runat="server" TextMode="MultiLine" Rows="5" Columns="40"></asp:TextBox></TD></TR>
				<TR><TD>价　　格：</TD><TD><asp:TextBox id="TextBox3" runat="server"></asp:TextBox><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="TextBox3" ValidationExpression="\d+(\.\d+)?" ErrorMessage="请输入数字"></asp:RegularExpressionValidator></TD></TR>
				<TR><TD>数　　量：</TD><TD><asp:TextBox id="TextBox4" runat="server"></asp:TextBox><asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="TextBox4" ValidationExpression="\d+" ErrorMessage="请输入整数"></asp:RegularExpressionValidator></TD></TR>
				<TR><TD>运　　费：</TD><TD>平邮 <asp:TextBox id="TextBox5" runat="server" Width="50"></asp:TextBox><asp:RegularExpressionValidator id="RegularExpressionValidator3" runat="server" ControlToValidate="TextBox5" ValidationExpression="\d+(\.\d+)?" ErrorMessage="请输入数字"></asp:RegularExpressionValidator>
					快递 <asp:TextBox id="TextBox6" runat="server" Width="50"></asp:TextBox><asp:RegularExpressionValidator id="RegularExpressionValidator4" runat="server" ControlToValidate="TextBox6" ValidationExpression="\d+(\.\d+)?" ErrorMessage="请输入数字"></asp:RegularExpressionValidator></TD></TR>
				<TR><TD>商品状态：</TD><TD><asp:RadioButton id="RadioButton17" runat="server" GroupName="state" Text="出售中"></asp:RadioButton><asp:RadioButton id="RadioButton18" runat="server" GroupName="state" Text="仓库中"></asp:RadioButton></TD></TR>
				<TR><TD>保　　修：</TD><TD><asp:RadioButton id="RadioButton16" runat="server" GroupName="repair" Text="是"></asp:RadioButton><asp:RadioButton id="RadioButton15" runat="server" GroupName="repair" Text="否"></asp:RadioButton></TD></TR>
				<TR><TD>发　　票：</TD><TD><asp:RadioButton id="RadioButton14" runat="server" GroupName="invoice" Text="有"></asp:RadioButton><asp:RadioButton id="RadioButton13" runat="server" GroupName="invoice" Text="无"></asp:RadioButton></TD></TR>
				<TR><TD>付款方式：</TD><TD><asp:RadioButton id="RadioButton12" runat="server" GroupName="payment" Text="银行汇款"></asp:RadioButton><asp:RadioButton id="RadioButton11" runat="server" GroupName="payment" Text="支付宝"></asp:RadioButton><asp:RadioButton id="RadioButton10" runat="server" GroupName="payment" Text="货到付款"></asp:RadioButton></TD></TR>
				<TR><TD></TD><TD><asp:Button id="Button1" runat="server" Text="保存"></asp:Button> <input id="Reset1" type="reset" value="重置" runat="server"> <%=back%></TD></TR>
			</TABLE>
		</form>
	</body>
</HTML>
