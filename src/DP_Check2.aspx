<%@ Page language="c#" Codebehind="DP_Check2.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.DP_Check2" %>
<HTML>
	<HEAD>
		<title>出售中的商品</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form2" method="post" runat="server">
			<H3>出售中的商品</H3>
			商品名称：<asp:TextBox id="TextBox1" runat="server"></asp:TextBox> <asp:Button id="Button1" runat="server" Text="搜索"></asp:Button> <asp:Label id="Label1" runat="server"></asp:Label>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" CellPadding="4">
				<Columns>
					<asp:BoundColumn DataField="ProductId" HeaderText="编号" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="ProductName" HeaderText="商品名称" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="ProductPrice" HeaderText="价格" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="ProductQuantity" HeaderText="数量" ReadOnly="True"></asp:BoundColumn>
					<asp:EditCommandColumn ButtonType="PushButton" EditText="编辑" UpdateText="修改" CancelText="删除" HeaderText="操作"></asp:EditCommandColumn>
					<asp:ButtonColumn ButtonType="PushButton" CommandName="Delete" Text="下架"></asp:ButtonColumn>
				</Columns>
			</asp:DataGrid>
			<asp:Label id="lblCurPage" runat="server"></asp:Label> <asp:Label id="lblTnum" runat="server"></asp:Label> <asp:Label id="lblEachPage" runat="server"></asp:Label>
			<asp:HyperLink id="lnkFirst" runat="server">首页</asp:HyperLink> <asp:HyperLink id="lnkPrev" runat="server">上一页</asp:HyperLink> <asp:HyperLink id="lnkNext" runat="server">下一页</asp:HyperLink> <asp:HyperLink id="lnkLast" runat="server">尾页</asp:HyperLink>
			转到第 <asp:TextBox id="txtPage" runat="server" Width="30"></asp:TextBox> 页 <asp:Button id="btnPage" runat="server" Text="GO"></asp:Button>
		</form>
	</body>
</HTML>
