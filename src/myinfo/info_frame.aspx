<%@ Page language="c#" Codebehind="info_frame.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.myinfo.info_frame" %>
<%@ Register TagPrefix="uc1" TagName="page_header" Src="page_header.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<HTML>
	<HEAD>
		<title>站内信</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="form1" method="post" runat="server">
			<uc1:page_header id="Page_header1" runat="server"></uc1:page_header>
			<TABLE width="100%" border="0">
				<TR>
					<TD vAlign="top" width="180">
						<TABLE border="0">
							<TR><TD><FONT color='#cccccc'>★</FONT></TD><TD><a href="sendto.aspx" target="info_main">写信</a></TD></TR>
							<TR><TD><FONT color='#cccccc'>★</FONT></TD><TD><a href="shoujian.aspx" target="info_main">未读信件</a></TD></TR>
							<TR><TD><FONT color='#cccccc'>★</FONT></TD><TD><a href="yidu.aspx" target="info_main">已读信件</a></TD></TR>
							<TR><TD><FONT color='#cccccc'>★</FONT></TD><TD><a href="fajian.aspx" target="info_main">已发信件</a></TD></TR>
						</TABLE>
						<B>最近联系人</B>
						<TABLE border="0">
							<% lx(); %>
						</TABLE>
					</TD>
					<TD vAlign="top"><iframe name="info_main" src="shoujian.aspx" width="100%" height="500" frameborder="0"></iframe></TD>
				</TR>
			</TABLE>
		</form>
	</body>
</HTML>
