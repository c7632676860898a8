<%@ Page language="c#" Codebehind="productadd.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.product_add" %>
<HTML>
	<HEAD>
		<title>发布商品</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
			<H3>发布商品</H3>
			<TABLE border="0">
				<TR><TD>商品类别：</TD><TD><asp:Label id="Label1" runat="server"></asp:Label></TD></TR>
				<TR><TD>商品名称：</TD><TD><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></TD></TR>
				<TR><TD>商品图片：</TD><TD><input id="uploadFile" type="file" runat="server">（gif 或 jpg）</TD></TR>
				<TR><TD>商品描述：</TD><TD><textarea id="TEXTAREA1" runat="server" rows="5" cols="40"></textarea></TD></TR>
				<TR><TD>数　　量：</TD><TD><asp:TextBox id="TextBox2" runat="server"></asp:TextBox></TD></TR>
				<TR><TD>价　　格：</TD><TD><asp:TextBox id="TextBox5" runat="server"></asp:TextBox> 元</TD></TR>
				<TR><TD>有 效 期：</TD><TD><select id="Select1" runat="server"><option value="7" selected>7天</option><option value="14">14天</option></select></TD></TR>
				<TR><TD>所 在 地：</TD><TD><select id="Select2" runat="server"><option value="--请选择所在省份--" selected>--请选择所在省份--</option><option value="北京">北京</option><option value="上海">上海</option><option value="广东">广东</option><option value="浙江">浙江</option></select>
					<select id="Select3" runat="server"><option value="北京">北京</option><option value="上海">上海</option><option value="广州">广州</option><option value="深圳">深圳</option><option value="杭州">杭州</option></select></TD></TR>
				<TR><TD>运　　费：</TD><TD>平邮 <asp:TextBox id="TextBox3" runat="server" Width="50"></asp:TextBox> 元　快递 <asp:TextBox id="TextBox4" runat="server" Width="50"></asp:TextBox> 元</TD></TR>
				<TR><TD>付款方式：</TD><TD><asp:RadioButton id="RadioButton1" runat="server" GroupName="payment" Text="支付宝" Checked="True"></asp:RadioButton><asp:RadioButton id="RadioButton2" runat="server" GroupName="payment" Text="银行汇款"></asp:RadioButton><asp:RadioButton id="RadioButton3" runat="server" GroupName="payment" Text="货到付款"></asp:RadioButton></TD></TR>
				<TR><TD>保　　修：</TD><TD><asp:RadioButton id="Radiobutton5" runat="server" GroupName="repair" Text="是"></asp:RadioButton><asp:RadioButton id="Radiobutton6" runat="server" GroupName="repair" Text="否" Checked="True"></asp:RadioButton></TD></TR>
				<TR><TD>发　　票：</TD><TD><asp:RadioButton id="Radiobutton7" runat="server" GroupName="invoice" Text="有"></asp:RadioButton><asp:RadioButton id="Radiobutton8" runat="server" GroupName="invoice" Text="无" Checked="True"></asp:RadioButton></TD></TR>
				<TR><TD>开始时间：</TD><TD><asp:DropDownList id="DropDownList1" runat="server"></asp:DropDownList> <asp:DropDownList id="DropDownList2" runat="server"></asp:DropDownList>时 <asp:DropDownList id="DropDownList3" runat="server"></asp:DropDownList>分 <asp:DropDownList id="Dropdownlist4" runat="server"></asp:DropDownList>秒</TD></TR>
				<TR><TD></TD><TD><input id="Button1" type="submit" value="发布" runat="server"></TD></TR>
			</TABLE>
		</form>
	</body>
</HTML>
