using System;
using System.Globalization;
using System.Threading;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using WelvoMex.Web.WebLibrary;
using WelvoMex.SharedLibrary;
using WelvoMex.SharedLibrary.Enumerations;
using WelvoMex.SharedLibrary.ValidationFramework;
using WelvoMex.Web.BusinessLayer;
using WelvoMex.Web.Models;

namespace WelvoMex.Web.News
{
    /// <summary>
    /// This class is called by VIEW when user is editing news articles.
    /// </summary>
    /// <remarks>
    /// class dependency:
    /// Session variable "TableId1" where TableId1 is NewsID
    /// Session variable "FromPage1" where FromPage1 is ViewNews.aspx
    /// </remarks>
    public class NewsAddEdit : System.Web.UI.Page
    {
        /* server controls on this page */
        protected Literal RequiredFieldMessage;
        protected Literal NewsIdLabel;
        protected Literal NewsIdText;
        protected Label TitleLabel;
        protected RadTextBox TitleText;
        protected Label DateLabel;
        protected RadDateInput DateInput;
        protected RadButton GetDateButton;
        protected Label LinkLabel;
        protected RadTextBox LinkText;
        protected Label SecuredLabel;
        protected RadComboBox SecuredDropDown;
        protected Label ActiveLabel;
        protected RadComboBox ActiveDropDown;
        protected Label CategoryLabel;
        protected RadComboBox CategoryDropDown;
        protected Label FeedLabel;
        protected RadTextBox FeedText;
        protected Label AlertLabel;
        protected RadEditor AlertText;
        protected RadButton UpdateButton;
        protected RadButton CancelButton;
        protected WelvoMex.Web.Controls.ValidationSummary PageValidation;

        /// <summary>
        /// Member variables
        /// </summary>
        /// <remarks>
        /// None
        /// </remarks>
        private string newsId = String.Empty;

        /// <summary>
        /// Methods used to do all page setup.  
        /// </summary>
        /// <remarks>
        /// This method is called by Page_Load.
        /// </remarks>
        private void DoPageSetupChores()
        {
            /* set the page title and image */
            ((Main100Height)Master).SetPageTitleAndImage(WebResources.NewsAddEdit_PageTitle, "News/NewsAddEdit/PageTitle.png");
            ((Main100Height)Master).SetPageOptions(true, true);

            /* get the newsId passed in if there was one */
            if (Session["TableId1"] != null && !String.IsNullOrEmpty(Session["TableId1"].ToString()))
            {
                // An empty or missing value leaves newsId empty, which makes the page work in add
                // mode rather than edit mode.
                newsId = Session["TableId1"].ToString();
            }

            /* make sure we are getting to the page in an orderly manner */
            bool requestCameFromExpectedPage = false;
            // Any value other than "ViewNews.aspx", including the "NewsAddEdit.aspx" value set
            // after a save, sends the user back to ViewNews.aspx.
            if (Session["FromPage1"] != null && !String.IsNullOrEmpty(Session["FromPage1"].ToString()) && Session["FromPage1"].ToString() == "ViewNews.aspx")
            {
                // Only this flag decides whether the rest of setup runs without a redirect first.
                requestCameFromExpectedPage = true;
            }

            // Response.Redirect ends the request by throwing ThreadAbortException. The catch below
            // only stops it from being treated as an error, and the abort is raised again once the
            // catch block exits.
            if (!requestCameFromExpectedPage)
            {
                try
                {
                    /* clear session variables */
                    Session["TableId1"] = String.Empty;
                    // Both keys are cleared before redirecting, so a later direct visit starts in
                    // add mode and is redirected again.
                    Session["FromPage1"] = String.Empty;
                    /* redirect to the ViewNews page */
                    Response.Redirect("ViewNews.aspx");
                }
                catch (ThreadAbortException exception) { }
            }

            /* change display styles of the server controls on this page */
            ChangePageStyle();
            /* change tab orders of the server controls on this page */
            ChangePageTabIndex();
        }

        /// <summary>
        /// Method used to change the style of server controls on this page.
        /// </summary>
        /// <remarks>
        /// This method is called by DoPageSetupChores.
        /// </remarks>
        private void ChangePageStyle()
        {
            // Setup runs on every request, including postbacks, so these settings are applied
            // again each time rather than relying on view state.
            RequiredFieldMessage.Text = PageUtility.GetRequiredFieldInstructions();

            /* change the label text and tooltip for news title */
            CustomControlStyles.ChangeLabelStyle(TitleLabel, WebResources.NewsDetail_NewsTitleLabelText, WebResources.NewsDetail_NewsTitleLabelToolTip, true);
            CustomControlStyles.ChangeTextBoxStyle(TitleText, WebResources.NewsDetail_NewsTitleLabelToolTip, true);
            TitleText.Width = new Unit(275, UnitType.Pixel);
            // 50 is the client-side limit only. The business layer validates the title again on
            // save.
            TitleText.MaxLength = 50;

            /* change the label text and tooltip for link */
            CustomControlStyles.ChangeLabelStyle(LinkLabel, WebResources.NewsDetail_NewsLinkLabelText, WebResources.NewsDetail_NewsLinkLabelToolTip, false);
            CustomControlStyles.ChangeTextBoxStyle(LinkText, WebResources.NewsDetail_NewsLinkLabelToolTip, false);
            LinkText.Width = new Unit(275, UnitType.Pixel);
            LinkText.MaxLength = 200;

            /* change the label text and tooltip for feed text */
            CustomControlStyles.ChangeLabelStyle(FeedLabel, WebResources.NewsDetail_FeedTextLabelText, WebResources.NewsDetail_FeedTextLabelToolTip, true);
            CustomControlStyles.ChangeTextBoxStyle(FeedText, WebResources.NewsDetail_FeedTextLabelToolTip, true);
            FeedText.Width = new Unit(275, UnitType.Pixel);
            // 800 matches the MaxHtmlLength given to the alert editor below.
            FeedText.MaxLength = 800;
            FeedText.TextMode = InputMode.MultiLine;
            FeedText.Rows = 5;
            // This later assignment overrides the 275 pixel width set above, so the feed box
            // renders 500 pixels wide.
            FeedText.Width = new Unit(500, UnitType.Pixel);

            /* change the label text and tooltip for secured dropdown */
            CustomControlStyles.ChangeLabelStyle(SecuredLabel, WebResources.NewsDetail_NewsSecuredLabelText, WebResources.NewsDetail_NewsSecuredLabelToolTip, true);
            CustomControlStyles.ChangeDropDownStyle(SecuredDropDown, WebResources.NewsDetail_NewsSecuredLabelToolTip, true);
            SecuredDropDown.Width = new Unit(200, UnitType.Pixel);

            /* change the label text and tooltip for active dropdown */
            CustomControlStyles.ChangeLabelStyle(ActiveLabel, WebResources.NewsDetail_NewsActiveLabelText, WebResources.NewsDetail_NewsActiveLabelToolTip, true);
            CustomControlStyles.ChangeDropDownStyle(ActiveDropDown, WebResources.NewsDetail_NewsActiveLabelToolTip, true);
            ActiveDropDown.Width = new Unit(200, UnitType.Pixel);

            /* change the label text and tooltip for category dropdown */
            CustomControlStyles.ChangeLabelStyle(CategoryLabel, WebResources.NewsDetail_NewsCategoryLabelText, WebResources.NewsDetail_NewsCategoryLabelToolTip, true);
            CustomControlStyles.ChangeDropDownStyle(CategoryDropDown, WebResources.NewsDetail_NewsCategoryLabelToolTip, true);
            CategoryDropDown.Width = new Unit(200, UnitType.Pixel);

            /* change the label text and tooltip for alert text */
            CustomControlStyles.ChangeLabelStyle(AlertLabel, WebResources.NewsDetail_AlertTextLabelText, WebResources.NewsDetail_AlertTextLabelToolTip, true);
            CustomControlStyles.ChangeEditorStyle(AlertText, WebResources.NewsDetail_AlertTextLabelToolTip, true);
            // The limit counts HTML markup as well as visible text.
            AlertText.MaxHtmlLength = 800;
            AlertText.CssClass = SecureBase.GetSecureBase() + "/EditorContentArea.css";

            /* change the label text and tooltip for news date picker */
            CustomControlStyles.ChangeLabelStyle(DateLabel, WebResources.NewsDetail_NewsDateLabelText, WebResources.NewsDetail_NewsDateLabelToolTip, true);
            CustomControlStyles.ChangeDateInputStyle(DateInput, WebResources.NewsDetail_NewsDateLabelToolTip, true);

            /* change the look of the Update button */
            if (String.IsNullOrEmpty(newsId))
            {
                // An empty newsId means a new item, so the button is labelled Add. Otherwise it is
                // labelled Update.
                CustomControlStyles.ChangeSubmitButtonStyle(UpdateButton, WebResources.NewsAddEdit_AddButtonText, WebResources.NewsAddEdit_AddButtonToolTip, "~/Images/CommonImages/ButtonImages/OkButton.png", Convert.ToBoolean(Session["ConvertImageFileName"], CultureInfo.InvariantCulture));
            }
            else
            {
                CustomControlStyles.ChangeSubmitButtonStyle(UpdateButton, WebResources.NewsAddEdit_UpdateButtonText, WebResources.NewsAddEdit_UpdateButtonToolTip, "~/Images/CommonImages/ButtonImages/OkButton.png", Convert.ToBoolean(Session["ConvertImageFileName"], CultureInfo.InvariantCulture));
            }

            /* change the look of the Cancel button */
            CustomControlStyles.ChangeSubmitButtonStyle(CancelButton, WebResources.NewsAddEdit_CancelButtonText, WebResources.NewsAddEdit_CancelButtonToolTip, "~/Images/CommonImages/ButtonImages/CancelButton.png", Convert.ToBoolean(Session["ConvertImageFileName"], CultureInfo.InvariantCulture));
            // Cancel skips validation so the user can leave a form that still has invalid or empty
            // required fields.
            CancelButton.CausesValidation = false;

            /* change the look of the Get Date Time button */
            CustomControlStyles.ChangeSubmitButtonStyle(GetDateButton, WebResources.NewsAddEdit_GetDateButtonText, WebResources.NewsAddEdit_GetDateButtonToolTip, "~/Images/CommonImages/ButtonImages/GetDateButton.png", Convert.ToBoolean(Session["ConvertImageFileName"], CultureInfo.InvariantCulture));
            // The date button only refills the date picker and must work while other fields are
            // still invalid.
            GetDateButton.CausesValidation = false;

            /* change the validation field length */
            PageValidation.ValidationWidth = 600;
        }

        /// <summary>
        /// Method used to change the tab order of server controls on this page.
        /// </summary>
        /// <remarks>
        /// This method is called by DoPageSetupChores.
        /// </remarks>
        private void ChangePageTabIndex()
        {
            // Tab order follows the visual form layout, from 1 for the title to 10 for Cancel.
            // Keep the numbers contiguous when adding a control.
            TitleText.TabIndex = 1;
            DateInput.TabIndex = 2;
            LinkText.TabIndex = 3;
            SecuredDropDown.TabIndex = 4;
            ActiveDropDown.TabIndex = 5;
            CategoryDropDown.TabIndex = 6;
            FeedText.TabIndex = 7;
            AlertText.TabIndex = 8;
            UpdateButton.TabIndex = 9;
            CancelButton.TabIndex = 10;
        }

        /// <summary>
        /// Method used to load news.
        /// </summary>
        /// <remarks>
        /// Depends on member variable newsId.  Method can throw an exception.
        /// Calls method GetNewsArticle in class NewsBusiness class.
        /// This method is called by Page_Load.
        /// </remarks>
        private void LoadNews()
        {
            NewsArticle news = null;

            try
            {
                /* get the info for the requested news article */
                news = NewsBusiness.GetNewsArticle(Convert.ToInt64(newsId, CultureInfo.InvariantCulture));

                // A null article means no record has this id. The form is left empty, and an
                // Update would then fail in the business layer with a not-found error.
                if (news == null)
                {
                    /* display message that the requested news article is not valid */
                    PageValidation.ClearValidationMessages();
                    PageValidation.AddValidationMessage(WebResources.News_NewsArticleNotFound, ValidationTypeOption.Error);
                    PageValidation.DisplayValidationMessage();
                }
                else
                {
                    /* display the info on the form */
                    NewsIdLabel.Text = PageUtility.GetGeneralPageText(WebResources.NewsDetail_NewsIdLabelText, WebResources.NewsDetail_NewsIdLabelToolTip, GeneralPageTextTypes.LabelForText);
                    NewsIdText.Text = "<br />" + news.NewsId.ToString(CultureInfo.InvariantCulture) + "<br /><br />";
                    TitleText.Text = news.NewsTitle;
                    DateInput.SelectedDate = news.NewsDate;
                    // The indexes assume CategoryDropDown lists CorporateNews, Event, NetworkNews
                    // and NetworkOutage in that order. Any other category keeps the current selection.
                    if (news.NewsCategory == NewsCategory.CorporateNews)
                    {
                        CategoryDropDown.SelectedIndex = 0;
                    }
                    else if (news.NewsCategory == NewsCategory.Event)
                    {
                        CategoryDropDown.SelectedIndex = 1;
                    }
                    else if (news.NewsCategory == NewsCategory.NetworkNews)
                    {
                        CategoryDropDown.SelectedIndex = 2;
                    }
                    else if (news.NewsCategory == NewsCategory.NetworkOutage)
                    {
                        CategoryDropDown.SelectedIndex = 3;
                    }
                    LinkText.Text = news.NewsLink;
                    // Index 0 is assumed to be the true item and index 1 the false item. The same
                    // layout applies to the Active dropdown.
                    if (news.Secured)
                    {
                        SecuredDropDown.SelectedIndex = 0;
                    }
                    else if (!news.Secured)
                    {
                        SecuredDropDown.SelectedIndex = 1;
                    }
                    if (news.Active)
                    {
                        ActiveDropDown.SelectedIndex = 0;
                    }
                    else if (!news.Active)
                    {
                        ActiveDropDown.SelectedIndex = 1;
                    }
                    FeedText.Text = news.NewsRSSText;
                    AlertText.Content = news.NewsText;
                }
            }
            catch (ValidationException exception)
            {
                PageValidation.ClearValidationMessages();
                PageValidation.AddValidationErrorMessages(exception.Message);
                PageValidation.DisplayValidationMessage();
            }
        }

        /// <summary>
        /// Called when the page is loaded.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            /* do all page setup chores */
            DoPageSetupChores();

            
            // Values are loaded only on the first request. On a postback the user's edits are
            // posted back and must not be overwritten.
            if (!Page.IsPostBack)
            {
                if (!String.IsNullOrEmpty(newsId))
                {
                    /* load news */
                    LoadNews();
                }
                else
                {
                    /* set the date picker to the current time */
                    TimeZone zone = TimeZone.CurrentTimeZone;
                    TimeSpan utcOffset = new TimeSpan();
                    DateTime dateTime = new DateTime();

                    // The offset is subtracted from local time to give UTC. For example, 10:00 local
                    // at UTC-5 becomes 15:00.
                    utcOffset = zone.GetUtcOffset(DateTime.Now);
                    dateTime = DateTime.Now;
                    dateTime = dateTime.Subtract(utcOffset);
                    DateInput.SelectedDate = dateTime;
                }
            }
        }

        /// <summary>
        /// Called when the update button is clicked.
        /// </summary>
        protected void UpdateButton_Click(object sender, EventArgs e)
        {
            string newsTitle = TitleText.Text.Trim();
            string newsLink = LinkText.Text.Trim();
            string newsRSSText = FeedText.Text.Trim();
            // The editor content is HTML and is validated and stored as it is, so entities such
            // as &amp; and &lt; stay encoded.
            string newsText = AlertText.Content.Trim();
            DateTime? newsDate = DateInput.SelectedDate;
            // The dropdown values must be a parseable integer and parseable booleans. Otherwise
            // Convert throws before any validation runs.
            long category = Convert.ToInt64(CategoryDropDown.SelectedItem.Value, CultureInfo.InvariantCulture);
            bool secured = Convert.ToBoolean(SecuredDropDown.SelectedItem.Value, CultureInfo.InvariantCulture);
            bool active = Convert.ToBoolean(ActiveDropDown.SelectedItem.Value, CultureInfo.InvariantCulture);

            if (String.IsNullOrEmpty(newsId))
            {
                try
                {
                    /* set up flag to determine if we have success */
                    bool success = false;
                    // A false result covers both zero rows inserted and an aborted transaction.
                    // Both show the same generic error message.
                    success = NewsBusiness.InsertNews(newsTitle, newsText, newsRSSText, newsDate, newsLink, active, secured, (NewsCategory)category);
                    if (success)
                    {
                        /* redirect to the ViewNews page */
                        try
                        {
                            /* set up session variables */
                            Session["PageMessage"] = WebResources.NewsAddEdit_AddSuccessful;
                            // FromPage1 is set to this page, so ViewNews.aspx can tell that it is
                            // being reached after a save.
                            Session["FromPage1"] = "NewsAddEdit.aspx";
                            /* redirect to the ViewNews page */
                            Response.Redirect("ViewNews.aspx");
                        }
                        catch (ThreadAbortException exception) { }
                    }
                    else
                    {
                        /* display message that an error occurred while updating the record */
                        PageValidation.ClearValidationMessages();
                        PageValidation.AddValidationMessage(WebResources.NewsAddEdit_ErrorUpdatingNews, ValidationTypeOption.Error);
                        PageValidation.DisplayValidationMessage();
                    }
                }
                catch (ValidationException exception)
                {
                    PageValidation.ClearValidationMessages();
                    PageValidation.AddValidationErrorMessages(exception.Message);
                    PageValidation.DisplayValidationMessage();
                }
            }
            else
            {
                try
                {
                    /* set up flag to determine if we have success */
                    bool success = false;
                    // The id is taken from session, not from the form, so it cannot be changed by
                    // editing the posted fields.
                    success = NewsBusiness.UpdateNews(Convert.ToInt64(newsId, CultureInfo.InvariantCulture), newsTitle, newsText, newsRSSText, newsDate, newsLink, active, secured, (NewsCategory)category);
                    if (success)
                    {
                        /* redirect to the ViewNews page */
                        try
                        {
                            /* set up session variables */
                            Session["PageMessage"] = WebResources.NewsAddEdit_UpdateSuccessful;
                            Session["FromPage1"] = "NewsAddEdit.aspx";
                            /* redirect to the ViewNews page */
                            Response.Redirect("ViewNews.aspx");
                        }
                        catch (ThreadAbortException exception) { }
                    }
                    else
                    {
                        /* display message that an error occurred while updating the record */
                        PageValidation.ClearValidationMessages();
                        PageValidation.AddValidationMessage(WebResources.NewsAddEdit_ErrorUpdatingNews, ValidationTypeOption.Error);
                        PageValidation.DisplayValidationMessage();
                    }
                }
                catch (ValidationException exception)
                {
                    PageValidation.ClearValidationMessages();
                    PageValidation.AddValidationErrorMessages(exception.Message);
                    PageValidation.DisplayValidationMessage();
                }
            }
        }

        /// <summary>
        /// Called when the cancel button is clicked.
        /// </summary>
        protected void CancelButton_Click(object sender, EventArgs e)
        {
            // The session keys are cleared so that the next entry to this page does not reopen the
            // same item.
            try
            {
                /* clear session variables */
                Session["TableId1"] = String.Empty;
                Session["FromPage1"] = String.Empty;
                /* redirect to the ViewNews page */
                Response.Redirect("ViewNews.aspx");
            }
            catch (ThreadAbortException exception) { }
        }

        /// <summary>
        /// Called when the GetDateButton is clicked.
        /// </summary>
        protected void GetDateButton_Click(object sender, EventArgs e)
        {
            /* set the date picker to the current time */
            TimeZone zone = TimeZone.CurrentTimeZone;
            TimeSpan utcOffset = new TimeSpan();
            DateTime dateTime = new DateTime();

            // This uses the same offset calculation as the first page load so both produce the
            // same value.
            utcOffset = zone.GetUtcOffset(DateTime.Now);
            dateTime = DateTime.Now;
            dateTime = dateTime.Subtract(utcOffset);
            DateInput.SelectedDate = dateTime;
        }
    }
}
