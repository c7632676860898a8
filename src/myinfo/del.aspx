<%@ Page language="c#" Codebehind="del.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.myinfo.del" %>
