<%@ Application Codebehind="Global.asax.cs" Inherits="B2Bsite.Global" %>
