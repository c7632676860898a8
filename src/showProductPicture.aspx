<%@ Page language="c#" Codebehind="showProductPicture.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.showProductPicture" %>
