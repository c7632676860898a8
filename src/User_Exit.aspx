<%@ Page language="c#" Codebehind="User_Exit.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.User_Exit" %>
