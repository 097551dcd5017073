<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvoMex.Web.Controls.Banner" %>
<div class="Banner"><asp:Literal ID="LoggedInAsText" runat="server" /></div>
