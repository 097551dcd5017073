<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvoMex.Web.PrivateRSSFeed" %>
