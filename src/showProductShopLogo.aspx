<%@ Page language="c#" Codebehind="showProductShopLogo.aspx.cs" AutoEventWireup="false" Inherits="B2Bsite.showProductShopLogo" %>
