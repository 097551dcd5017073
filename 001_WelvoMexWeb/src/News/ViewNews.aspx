<%@ Page Language="C#" MasterPageFile="~/Main100Height.Master" AutoEventWireup="true" Inherits="WelvoMex.Web.News.ViewNews" %>
<%@ Register Src="~/Controls/ValidationSummary.ascx" TagPrefix="welvomex" TagName="ValidationSummary" %>
<asp:Content ContentPlaceHolderID="ToolBarContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <asp:Literal ID="Expand100Control" runat="server" />
    <asp:Literal ID="SelectedNewsIdHidden" runat="server" />
    <asp:Literal ID="NewsModifiedHidden" runat="server" />
    <telerik:RadButton ID="AddButton" runat="server" OnClick="AddButton_Click" />
    <telerik:RadButton ID="EditButton" runat="server" />
    <telerik:RadButton ID="DeleteButton" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="MainTopContent" runat="server">
    <welvomex:ValidationSummary ID="PageValidation" runat="server" />
    <div><asp:Literal ID="NewsGridLabel" runat="server" /></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="MainBottomContent" runat="server">
    <telerik:RadGrid ID="NewsGrid" runat="server" OnNeedDataSource="NewsGrid_NeedDataSource"
        OnItemDataBound="NewsGrid_ItemDataBound" OnPageSizeChanged="NewsGrid_PageSizeChanged" />
</asp:Content>
