<%@ Page language="c#" Codebehind="PType_frame.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.admin.PType_frame" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Frameset//EN">
<HTML>
	<HEAD>
		<title>分类管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<frameset cols="240,*">
		<frame name="tree" src="PType_tree.aspx">
		<frame name="main" src="PType_alter.aspx">
	</frameset>
</HTML>
