<%@ Page language="c#" Codebehind="DP_DianPuSet.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.DP_DianPuSet" %>
<HTML>
	<HEAD>
		<title>店铺基本设置</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="form1" method="post" enctype="multipart/form-data" runat="server">
			<H3>店铺基本设置</H3>
			<TABLE border="0">
				<TR><TD>店铺名称：</TD><TD><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></TD></TR>
				<TR><TD>店铺类别：</TD><TD><select id="Select1" runat="server"></select></TD></TR>
				<TR><TD>主营项目：</TD><TD><asp:TextBox id="TextBox3" runat="server"></asp:TextBox></TD></TR>
				<TR><TD>店铺介绍：</TD><TD><textarea id="DJieshao" runat="server" rows="5" cols="40"></textarea></TD></TR>
				<TR><TD>店铺 logo：</TD><TD><img id="img1" runat="server" width="100"><br><input id="uploadFile" type="file" runat="server">（gif 或 jpg）</TD></TR>
				<TR><TD></TD><TD><input id="Submit2" type="submit" value="修改" runat="server"> <input id="Reset1" type="reset" value="重置" runat="server"></TD></TR>
			</TABLE>
		</form>
	</body>
</HTML>
