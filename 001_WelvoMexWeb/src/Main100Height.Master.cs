using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Web.UI;

using WelvoMex.Web.WebLibrary;
using WelvoMex.SharedLibrary;

namespace WelvoMex.Web
{
    /// <summary>
    /// Main100Height Class
    /// </summary>
    public class Main100Height : MasterPage
    {
        protected HtmlHead Head1;
        protected RadStyleSheetManager RadStyleSheetManager1;
        protected Literal WelvoMexStyle;
        protected Literal MainJavaScript;
        protected Literal Main100HeightJavaScript;
        protected ContentPlaceHolder HeadContent;
        protected HtmlForm WelvoMexForm;
        protected RadScriptManager RadScriptManager1;
        protected RadAjaxManager RadAjaxManager1;
        protected Literal JQueryUIJavaScript;
        protected RadFormDecorator RadFormDecorator1;
        protected ContentPlaceHolder ToolBarContent;
        protected ContentPlaceHolder MainTopContent;
        protected ContentPlaceHolder MainBottomContent;
        protected WelvoMex.Web.Controls.Banner Banner1;
        protected WelvoMex.Web.Controls.PageTitle PageTitle1;

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Inline rendering makes AJAX-updated panels render as spans instead of divs.
            RadAjaxManager1.UpdatePanelsRenderMode = UpdatePanelRenderMode.Inline;

            string script = string.Empty;

            // This adds the JavaScript for Main.master
            script = WebResources.JavaScriptLink;
            script = script.Replace("[JavaScriptSource]", SecureBase.GetSecureBase() + WebResources.Main_MainJavaScriptLink);
            MainJavaScript.Text = script;

            // This adds the JavaScript for Main100Height.master
            script = WebResources.JavaScriptLink;
            script = script.Replace("[JavaScriptSource]", SecureBase.GetSecureBase() + WebResources.Main100Height_MainJavaScript);
            Main100HeightJavaScript.Text = script;

            string jQueryUIscript = string.Empty;
            jQueryUIscript = WebResources.JavaScriptLink;
            jQueryUIscript = jQueryUIscript.Replace("[JavaScriptSource]", SecureBase.GetSecureBase() + WebResources.Main_JQueryUIJavaScript);
            JQueryUIJavaScript.Text = jQueryUIscript;
            
            // The session flag selects the IE6 stylesheet instead of the normal one; a missing
            // flag converts to false.
            if (Convert.ToBoolean(Session["ConvertImageFileName"], CultureInfo.InvariantCulture))
            {
                ScriptFileManager.AddStyleFile(Page.Header.Controls, Page.AppRelativeVirtualPath, SecureBase.GetSecureBase() + WebResources.WelvoMexIE6Style);
            }
            else
            {
                ScriptFileManager.AddStyleFile(Page.Header.Controls, Page.AppRelativeVirtualPath, SecureBase.GetSecureBase() + WebResources.WelvoMexStyle);
            }
        }

        /// <summary>
        /// This sets the page and page title icon
        /// </summary>
        /// <param name="pageAndIconTitle"></param>
        /// <param name="pageIcon"></param>
        public void SetPageTitleAndImage(string pageAndIconTitle, string pageIcon)
        {
            // One string serves as the title text, the browser title and the image alt text.
            PageTitle1.PageTitleText = pageAndIconTitle; 
            Page.Title = pageAndIconTitle;
            // The same session flag as in Page_Load decides whether the icon file name is
            // converted.
            if (Convert.ToBoolean(Session["ConvertImageFileName"], CultureInfo.InvariantCulture))
            {
                pageIcon = PageUtility.ConvertImageFileName(pageIcon, "ico");
            }
            PageTitle1.ImageAltText = pageAndIconTitle;
            PageTitle1.ImageSourceText = "/" + pageIcon; // starting directory of the IMG Element is the root. So setting the location to "Images/badge32x32.png" will not render the image since Images/badge32x32.png is not under that folder
        }

        /// <summary>
        /// This sets the options for the entire page
        /// </summary>
        /// <param name="showLoggedInAs"></param>
        /// <param name="showPageTitle"></param>
        public void SetPageOptions(bool showLoggedInAs, bool showPageTitle)
        {
            // These only set visibility; HideAllControls hides the banner and page title together.
            Banner1.ShowLoggedInAs = showLoggedInAs;
            PageTitle1.Visible = showPageTitle;
        }

        /// <summary>
        /// This hides all the Main Content in <strong>Main.master</strong>
        /// </summary>
        public void HideAllControls()
        {
            Banner1.Visible = false;
            PageTitle1.Visible = false;
        }
    }
}
