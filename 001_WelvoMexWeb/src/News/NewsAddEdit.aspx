<%@ Page Language="C#" MasterPageFile="~/Main100Height.Master" AutoEventWireup="true" Inherits="WelvoMex.Web.News.NewsAddEdit" %>
<%@ Register Src="~/Controls/ValidationSummary.ascx" TagPrefix="welvomex" TagName="ValidationSummary" %>
<asp:Content ContentPlaceHolderID="MainTopContent" runat="server">
    <welvomex:ValidationSummary ID="PageValidation" runat="server" />
    <p><asp:Literal ID="RequiredFieldMessage" runat="server" /></p>
    <table class="NewsForm">
        <tr><td colspan="2"><asp:Literal ID="NewsIdLabel" runat="server" /><asp:Literal ID="NewsIdText" runat="server" /></td></tr>
        <tr>
            <td><asp:Label ID="TitleLabel" runat="server" AssociatedControlID="TitleText" /><br /><telerik:RadTextBox ID="TitleText" runat="server" /></td>
            <td><asp:Label ID="DateLabel" runat="server" AssociatedControlID="DateInput" /><br /><telerik:RadDateInput ID="DateInput" runat="server" />
                <telerik:RadButton ID="GetDateButton" runat="server" OnClick="GetDateButton_Click" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="LinkLabel" runat="server" AssociatedControlID="LinkText" /><br /><telerik:RadTextBox ID="LinkText" runat="server" /></td>
            <td><asp:Label ID="SecuredLabel" runat="server" AssociatedControlID="SecuredDropDown" /><br />
                <telerik:RadComboBox ID="SecuredDropDown" runat="server">
                    <Items>
                        <telerik:RadComboBoxItem Text="Yes" Value="true" />
                        <telerik:RadComboBoxItem Text="No" Value="false" />
                    </Items>
                </telerik:RadComboBox></td>
        </tr>
        <tr>
            <td><asp:Label ID="ActiveLabel" runat="server" AssociatedControlID="ActiveDropDown" /><br />
                <telerik:RadComboBox ID="ActiveDropDown" runat="server">
                    <Items>
                        <telerik:RadComboBoxItem Text="Yes" Value="true" />
                        <telerik:RadComboBoxItem Text="No" Value="false" />
                    </Items>
                </telerik:RadComboBox></td>
            <td><asp:Label ID="CategoryLabel" runat="server" AssociatedControlID="CategoryDropDown" /><br />
                <telerik:RadComboBox ID="CategoryDropDown" runat="server">
                    <Items>
                        <telerik:RadComboBoxItem Text="Corporate News" Value="1" />
                        <telerik:RadComboBoxItem Text="Event" Value="2" />
                        <telerik:RadComboBoxItem Text="Network News" Value="3" />
                        <telerik:RadComboBoxItem Text="Network Outage" Value="4" />
                    </Items>
                </telerik:RadComboBox></td>
        </tr>
        <tr><td colspan="2"><asp:Label ID="FeedLabel" runat="server" AssociatedControlID="FeedText" /><br /><telerik:RadTextBox ID="FeedText" runat="server" /></td></tr>
        <tr><td colspan="2"><asp:Label ID="AlertLabel" runat="server" /><br /><telerik:RadEditor ID="AlertText" runat="server" /></td></tr>
    </table>
    <telerik:RadButton ID="UpdateButton" runat="server" OnClick="UpdateButton_Click" />
    <telerik:RadButton ID="CancelButton" runat="server" OnClick="CancelButton_Click" />
</asp:Content>
