<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvoMex.Web.Controls.PageTitle" %>
<div class="PageTitleBar"><img src="<%: ImageSourceText %>" alt="<%: ImageAltText %>" /> <span class="PageTitle"><%: PageTitleText %></span></div>
