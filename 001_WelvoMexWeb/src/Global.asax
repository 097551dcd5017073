<%@ Application Language="C#" Inherits="WelvoMex.Web.Global" %>
