<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvoMex.Web.Controls.ValidationSummary" %>
<asp:Literal ID="PageValidationSummary" runat="server" />
