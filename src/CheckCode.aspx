<%@ Page language="c#" Codebehind="CheckCode.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.CheckCode" %>
