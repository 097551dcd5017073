/*
 * Lists all news articles in a Telerik RadGrid and sends the user to NewsAddEdit.aspx to add or
 * edit one, or deletes one in place. Page_Init builds the grid columns in code on every request.
 * Page_Load runs the shared setup, and then either loads the list on a first visit or, on a
 * postback, reads the hidden form fields to decide whether to edit or delete. Session keys carry
 * state between pages: TableId1 holds the selected id (empty means add), FromPage1 holds the page
 * that launched the edit page, and PageMessage holds a success message shown after returning. View
 * state is also kept in session.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;
using Telerik.Web.UI;
using WelvoMex.SharedLibrary;
using WelvoMex.SharedLibrary.Enumerations;
using WelvoMex.Web.Models;
using WelvoMex.Web.BusinessLayer;
using WelvoMex.Web.WebLibrary;
using WelvoMex.Web.Controls;
using WelvoMex.SharedLibrary.ValidationFramework;

#endregion

namespace WelvoMex.Web.News
{
    public partial class ViewNews : Page
    {
        #region Local Constants

        /// <summary>
        /// These are form field names. DoPageSetupChores renders hidden inputs under these names,
        /// and Page_Load, EditNews and DeleteNews read Request.Form by the same names, so any
        /// rename must be made in both places.
        /// </summary>
        public const string FormExpand100Grid = "Expand100GridHidden";
        public const string FormNewsModifiedHidden = "NewsModifiedHidden";
        public const string FormSelectedNewsIdHidden = "SelectedNewsIdHidden";

        #endregion


        #region Local EventHandlers

        /// <summary>
        /// An empty TableId1 tells the edit page to add a new article rather than edit an existing
        /// one.
        /// </summary>
        protected void AddButton_Click(object sender, EventArgs e)
        {
            try
            {
                //save session value used to keep track of add vs. update
                Session["TableId1"] = string.Empty;
                //save session value used to keep track of launching page
                Session["FromPage1"] = "ViewNews.aspx";
                // Response.Redirect with one argument ends the response by throwing
                // ThreadAbortException; the catch below absorbs it.
                Response.Redirect("NewsAddEdit.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
                //do nothing, this is thrown when the transfer occurs and is normal operation
            }
        }

        #endregion


        #region Page EventHandlers

        /// <summary>
        /// The setup runs before the postback branch because it rebuilds the hidden inputs, styles
        /// and script on every request.
        /// </summary>
        protected void Page_Load(Object sender, EventArgs e)
        {
            //do common page setup functions
            DoPageSetupChores();

            // On a first visit, nothing is selected and the grid stays hidden until LoadNews finds
            // rows.
            if (!IsPostBack)
            {
                //Session used to keep track of add vs. update
                Session["TableId1"] = string.Empty;
                NewsGrid.Visible = false;
                NewsGridLabel.Text = string.Empty;
                LoadNews(false);

                // When the user comes back from the edit page, the message that page stored in
                // PageMessage is shown as a success and then cleared, so it appears only once.
                if (Session["FromPage1"] != null)
                {
                    if (Session["FromPage1"].ToString() != string.Empty)
                    {
                        if (Session["FromPage1"].ToString() == "NewsAddEdit.aspx")
                        {
                            PageValidation.AddValidationMessage(Session["PageMessage"].ToString(), ValidationTypeOption.Success);
                            Session["PageMessage"] = string.Empty;
                            PageValidation.DisplayValidationMessage();
                        }
                    }
                }
            }
            else
            {
                // On a postback the grid is shown again only when it already holds rows.
                if (NewsGrid.Items.Count > 0)
                {
                    NewsGrid.Visible = true;
                }

                // The value "edit" or "delete" starts the matching action. A missing field, an
                // empty value or any other text leaves doWhat alone, so no action runs.
                string doWhat = string.Empty;
                if (Request.Form[FormNewsModifiedHidden] != null)
                {
                    if (!string.IsNullOrEmpty(Request.Form[FormNewsModifiedHidden].ToString()))
                    {
                        doWhat = Request.Form[FormNewsModifiedHidden].ToString();
                    }
                }
                if (doWhat == "edit")
                {
                    EditNews();
                }
                else if (doWhat == "delete")
                {
                    DeleteNews();
                }
            }
        }

        /// <summary>
        /// All columns are cleared and rebuilt on every request, so they never pile up. The order
        /// of the Add calls sets the column order. The hidden Active, Secured and NewsCategory
        /// columns exist only so that ItemDataBound can read their values.
        /// </summary>
        protected void Page_Init(Object sender, EventArgs e)
        {
            //clear existing grid columns
            NewsGrid.Columns.Clear();
            //clear master table view columns
            NewsGrid.MasterTableView.Columns.Clear();

            //create news id column
            GridBoundColumn gridBoundColumn = new GridBoundColumn();
            NewsGrid.MasterTableView.Columns.Add(gridBoundColumn);
            // The DataField values must match NewsArticle property names, because the grid binds
            // to a list of NewsArticle.
            gridBoundColumn.DataField = "NewsId";
            gridBoundColumn.HeaderText = PageUtility.GetGridHeaderText(WebResources.ViewNews_NewsIdColumnText, WebResources.ViewNews_NewsIdColumnToolTip);
            gridBoundColumn.Resizable = true;

            //create news title column
            gridBoundColumn = new GridBoundColumn();
            NewsGrid.MasterTableView.Columns.Add(gridBoundColumn);
            gridBoundColumn.DataField = "NewsTitle";
            gridBoundColumn.HeaderText = PageUtility.GetGridHeaderText(WebResources.ViewNews_NewsTitleColumnText, WebResources.ViewNews_NewsTitleColumnToolTip);
            gridBoundColumn.Resizable = true;

            //create news date column
            GridCheckBoxColumn gridCheckBoxColumn; //will be used later
            GridDateTimeColumn gridDateTimeColumn = new GridDateTimeColumn();
            NewsGrid.MasterTableView.Columns.Add(gridDateTimeColumn);
            gridDateTimeColumn.DataField = "NewsDate";
            // Wraps the shared date-time pattern in a composite format; for example, a pattern P
            // becomes "{0:P}".
            gridDateTimeColumn.DataFormatString = "{0:" + DateFormat.GetStandardDateTimeFormat() + "}";
            gridDateTimeColumn.HeaderText = PageUtility.GetGridHeaderText(WebResources.ViewNews_NewsDateColumnText, WebResources.ViewNews_NewsDateColumnToolTip);
            gridDateTimeColumn.Resizable = true;

            //create news category text column
            GridColumn gridColumn = new GridBoundColumn();
            // This column has no DataField. ItemDataBound fills its text from the hidden
            // NewsCategory column, and looks it up by this UniqueName.
            gridColumn.UniqueName = "NewsCategoryText";
            NewsGrid.MasterTableView.Columns.Add(gridColumn);
            gridColumn.Resizable = true;
            gridColumn.HeaderText = PageUtility.GetGridHeaderText(WebResources.ViewNews_NewsCategoryColumnText, WebResources.ViewNews_NewsCategoryColumnToolTip);

            //create news category column
            gridBoundColumn = new GridBoundColumn();
            NewsGrid.MasterTableView.Columns.Add(gridBoundColumn);
            gridBoundColumn.DataField = "NewsCategory";
            gridBoundColumn.HeaderText = PageUtility.GetGridHeaderText(WebResources.ViewNews_NewsCategoryColumnText, WebResources.ViewNews_NewsCategoryColumnToolTip);
            // This hidden column holds the enum name as text, for example "Event", which
            // ItemDataBound compares against.
            gridBoundColumn.Visible = false;

            //create news link column
            gridBoundColumn = new GridBoundColumn();
            NewsGrid.MasterTableView.Columns.Add(gridBoundColumn);
            gridBoundColumn.DataField = "NewsLink";
            gridBoundColumn.HeaderText = PageUtility.GetGridHeaderText(WebResources.ViewNews_NewsLinkColumnText, WebResources.ViewNews_NewsLinkColumnToolTip);
            gridBoundColumn.Resizable = true;

            //create "secured" image column
            GridImageColumn gridImageColumn = new GridImageColumn();
            // This column is looked up by its UniqueName in ItemDataBound, which sets the Yes or
            // No image from the hidden Secured check box.
            gridImageColumn.UniqueName = "SecuredImage";
            NewsGrid.MasterTableView.Columns.Add(gridImageColumn);
            gridImageColumn.Resizable = true;
            gridImageColumn.HeaderText = PageUtility.GetGridHeaderText(WebResources.ViewNews_SecuredColumnText, WebResources.ViewNews_SecuredColumnToolTip);
            gridImageColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;

            //create secured flag column
            gridCheckBoxColumn = new GridCheckBoxColumn();
            NewsGrid.MasterTableView.Columns.Add(gridCheckBoxColumn);
            gridCheckBoxColumn.DataField = "Secured";
            gridCheckBoxColumn.HeaderText = PageUtility.GetGridHeaderText(WebResources.ViewNews_SecuredColumnText, WebResources.ViewNews_SecuredColumnToolTip);
            // Hidden, but still bound, so its check box state is readable for each row.
            gridCheckBoxColumn.Visible = false;

            //create "active" image column
            gridImageColumn = new GridImageColumn();
            gridImageColumn.UniqueName = "ActiveImage";
            NewsGrid.MasterTableView.Columns.Add(gridImageColumn);
            gridImageColumn.Resizable = true;
            gridImageColumn.HeaderText = PageUtility.GetGridHeaderText(WebResources.ViewNews_ActiveColumnText, WebResources.ViewNews_ActiveColumnToolTip);
            gridImageColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;

            //create active flag column
            gridCheckBoxColumn = new GridCheckBoxColumn();
            NewsGrid.MasterTableView.Columns.Add(gridCheckBoxColumn);
            gridCheckBoxColumn.DataField = "Active";
            gridCheckBoxColumn.HeaderText = PageUtility.GetGridHeaderText(WebResources.ViewNews_ActiveColumnText, WebResources.ViewNews_ActiveColumnToolTip);
            gridCheckBoxColumn.Visible = false;

            //create news details template column
            GridTemplateColumn gridTemplateColumn = new GridTemplateColumn();
            // Each cell's content comes from NewsDetailColumnTemplate. The UniqueName stays as
            // written.
            gridTemplateColumn.UniqueName = "ErrorDetails";
            gridTemplateColumn.HeaderText = PageUtility.GetGridHeaderText(WebResources.ViewNews_NewsDetailsColumnText, WebResources.ViewNews_NewsDetailsColumnToolTip);
            gridTemplateColumn.Resizable = true;
            gridTemplateColumn.ItemTemplate = new NewsDetailColumnTemplate();
            NewsGrid.MasterTableView.Columns.Add(gridTemplateColumn);
        }

        /// <summary>
        /// A new SessionPageStatePersister is returned on each access, so view state is kept in the
        /// user's session rather than sent to the browser.
        /// </summary>
        protected override PageStatePersister PageStatePersister
        {
            get
            {
                //force view state information to be stored in session state
                return new SessionPageStatePersister(this);
            }
        }

        #endregion


        #region NewsGrid EventHandlers

        /// <summary>
        /// Called by the grid whenever it needs data, for example on paging. Only the data source
        /// is set, and the grid does its own binding, so visibility and messages are not touched
        /// here.
        /// </summary>
        protected void NewsGrid_NeedDataSource(object sender, GridNeedDataSourceEventArgs e)
        {
            LoadNews(true);
        }

        protected void NewsGrid_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e)
        {
            // Going back to the first page avoids an out-of-range page index once the rows per
            // page change.
            NewsGrid.CurrentPageIndex = 0;
        }

        protected void NewsGrid_ItemDataBound(object sender, GridItemEventArgs e)
        {
            if (e.Item is GridDataItem)
            {
                // Runs once for each row as it binds. It turns the hidden flag and category cells
                // into the visible image and text cells.
                GridDataItem item = e.Item as GridDataItem;

                //use hidden "Active" check box to display image in "Active" image column
                CheckBox active = item["Active"].Controls[0] as CheckBox;
                if (active.Checked)
                {
                    (item["ActiveImage"].Controls[0] as System.Web.UI.WebControls.Image).ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/Yes.png";
                    // The image path is built on the secure base, so images load from the same
                    // base as the page script.
                    item["ActiveImage"].ToolTip = WebResources.ViewNews_ActiveToolTip;
                }
                else
                {
                    (item["ActiveImage"].Controls[0] as System.Web.UI.WebControls.Image).ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/No.png";
                    item["ActiveImage"].ToolTip = WebResources.ViewNews_NotActiveToolTip;
                }

                //use hidden "Secured" check box to display image in "Secured" image column
                CheckBox secured = item["Secured"].Controls[0] as CheckBox;
                // Same pattern as the Active column, but the tooltip texts describe private versus
                // public.
                if (secured.Checked)
                {
                    (item["SecuredImage"].Controls[0] as System.Web.UI.WebControls.Image).ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/Yes.png";
                    item["SecuredImage"].ToolTip = WebResources.ViewNews_PrivateAlertToolTip;
                }
                else
                {
                    (item["SecuredImage"].Controls[0] as System.Web.UI.WebControls.Image).ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/No.png";
                    item["SecuredImage"].ToolTip = WebResources.ViewNews_PublicAlertToolTip;
                }

                // Only four enum names are mapped. For any other category, the NewsCategoryText
                // cell keeps whatever the grid put there.
                if (item["NewsCategory"].Text == "CorporateNews")
                {
                    item["NewsCategoryText"].Text = WebResources.ViewNews_CorporateNewsText;
                    item["NewsCategoryText"].ToolTip = WebResources.ViewNews_CorporateNewsToolTip;
                }
                else if (item["NewsCategory"].Text == "Event")
                {
                    item["NewsCategoryText"].Text = WebResources.ViewNews_EventText;
                    item["NewsCategoryText"].ToolTip = WebResources.ViewNews_EventToolTip;
                }
                else if (item["NewsCategory"].Text == "NetworkNews")
                {
                    item["NewsCategoryText"].Text = WebResources.ViewNews_NetworkNewsText;
                    item["NewsCategoryText"].ToolTip = WebResources.ViewNews_NetworkNewsToolTip;
                }
                else if (item["NewsCategory"].Text == "NetworkOutage")
                {
                    item["NewsCategoryText"].Text = WebResources.ViewNews_NetworkOutageText;
                    item["NewsCategoryText"].ToolTip = WebResources.ViewNews_NetworkOutageToolTip;
                }
            }
            else if (e.Item is GridPagerItem)
            {
                //Change paging element height based on selected option
                RadComboBox pageSizeComboBox = (RadComboBox)e.Item.FindControl("PageSizeComboBox");
                // The page size is passed as invariant text; for example, a size of 50 gives "50"
                // in any culture.
                CustomControlStyles.ChangeGridPagerSize(pageSizeComboBox, NewsGrid.MasterTableView.ClientID, e.Item.OwnerTableView.PageSize.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion


        #region Local Procedures

        /// <summary>
        /// Reads the selected id from the posted hidden field; a missing or empty field leaves it
        /// at 0. An id of 0 or less shows a selection-required error. For example, a posted "42"
        /// becomes 42, and TableId1 is set to "42" before the redirect.
        /// </summary>
        protected void EditNews()
        {
            try
            {
                long newsId = 0;
                if (Request.Form[FormSelectedNewsIdHidden] != null)
                {
                    if (!string.IsNullOrEmpty(Request.Form[FormSelectedNewsIdHidden].ToString()))
                    {
                        newsId = System.Convert.ToInt64(Request.Form[FormSelectedNewsIdHidden], System.Globalization.CultureInfo.InvariantCulture);
                    }
                }

                if (newsId > 0)
                {
                    //save session value used to keep track of selected record
                    Session["TableId1"] = newsId.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    //save session value used to keep track of launching page
                    Session["FromPage1"] = "ViewNews.aspx";
                    // The catch below absorbs the ThreadAbortException that this redirect raises.
                    Response.Redirect("NewsAddEdit.aspx");
                }
                else
                {
                    PageValidation.ClearValidationMessages();
                    PageValidation.AddValidationMessage(WebResources.ViewNews_EditNewsSelectedRequired, ValidationTypeOption.Error);
                    PageValidation.DisplayValidationMessage();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                //do nothing, this is thrown when the transfer occurs and is normal operation
            }
        }

        /// <summary>
        /// Parses the selected id the same way EditNews does, and only calls
        /// NewsBusiness.DeleteNews when the id is greater than 0. A false result and a
        /// ValidationException each produce an error message.
        /// </summary>
        private void DeleteNews()
        {
            long newsId = 0;
            if (Request.Form[FormSelectedNewsIdHidden] != null)
            {
                if (!string.IsNullOrEmpty(Request.Form[FormSelectedNewsIdHidden].ToString()))
                {
                    newsId = System.Convert.ToInt64(Request.Form[FormSelectedNewsIdHidden], System.Globalization.CultureInfo.InvariantCulture);
                }
            }

            if (newsId > 0)
            {
                try
                {
                    bool validatedOk = false;
                    validatedOk = NewsBusiness.DeleteNews(newsId);

                    //need to reload data table
                    LoadNews(false);

                    if (validatedOk)
                    {
                        PageValidation.ClearValidationMessages();
                        PageValidation.AddValidationMessage(WebResources.ViewNews_NewsDeleteSuccessful, ValidationTypeOption.Success);
                        PageValidation.DisplayValidationMessage();
                    }
                    else
                    {
                        PageValidation.ClearValidationMessages();
                        PageValidation.AddValidationMessage(WebResources.ViewNews_ErrorDeletingNews, ValidationTypeOption.Error);
                        PageValidation.DisplayValidationMessage();
                    }
                }
                catch (ValidationException ex)
                {
                    PageValidation.ClearValidationMessages();
                    // The exception's message is passed on as it is, for the summary control to
                    // display.
                    PageValidation.AddValidationErrorMessages(ex.Message);
                    PageValidation.DisplayValidationMessage();
                }
            }
            else
            {
                PageValidation.ClearValidationMessages();
                PageValidation.AddValidationMessage(WebResources.ViewNews_DeleteNewsSelectedRequired, ValidationTypeOption.Error);
                PageValidation.DisplayValidationMessage();
            }
        }

        /// <summary>
        /// A missing ConvertImageFileName session value converts to false through
        /// Convert.ToBoolean. Edit and Delete are styled as non-submit buttons that run the named
        /// client-side functions. Add is styled as a submit button, so it posts back to the server.
        /// </summary>
        private void ChangePageStyle()
        {
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(PageLoadingPanel);

            NewsGridLabel.Text = PageUtility.GetGeneralPageText(WebResources.ViewNews_NewsLabelTitle, WebResources.ViewNews_NewsLabelToolTip, GeneralPageTextTypes.LabelLarge);

            CustomControlStyles.ChangeGridStyle(NewsGrid);

            CustomControlStyles.ChangeSubmitButtonStyle(AddButton, WebResources.ViewNews_AddButtonText, WebResources.ViewNews_AddButtonToolTip, "~/Images/CommonImages/ButtonImages/AddButton.png", System.Convert.ToBoolean(Session["ConvertImageFileName"], System.Globalization.CultureInfo.InvariantCulture));
            CustomControlStyles.ChangeNonSubmitButtonStyle(EditButton, WebResources.ViewNews_EditButtonText, WebResources.ViewNews_EditButtonToolTip, "~/Images/CommonImages/ButtonImages/EditButton.png", System.Convert.ToBoolean(Session["ConvertImageFileName"], System.Globalization.CultureInfo.InvariantCulture));
            // These function names must exist in the page script loaded in DoPageSetupChores.
            EditButton.OnClientClicked = "EditButton_Click";
            CustomControlStyles.ChangeNonSubmitButtonStyle(DeleteButton, WebResources.ViewNews_DeleteButtonText, WebResources.ViewNews_DeleteButtonToolTip, "~/Images/CommonImages/ButtonImages/DeleteButton.png", System.Convert.ToBoolean(Session["ConvertImageFileName"], System.Globalization.CultureInfo.InvariantCulture));
            DeleteButton.OnClientClicked = "DeleteButton_Click";

            PageValidation.ValidationWidth = 600;
        }

        /// <summary>
        /// The tab order runs from the buttons to the grid.
        /// </summary>
        private void ChangePageTabIndex()
        {
            AddButton.TabIndex = 1;
            EditButton.TabIndex = 2;
            DeleteButton.TabIndex = 3;
            NewsGrid.TabIndex = 4;
        }

        /// <summary>
        /// Runs on every request. The hidden inputs are re-rendered with empty values each time,
        /// which clears any earlier selection or action. Posted values are read from Request.Form,
        /// not from these literals.
        /// </summary>
        private void DoPageSetupChores()
        {
            //build hidden fields
            Expand100Control.Text = PageUtility.GetHiddenInput(ViewNews.FormExpand100Grid, NewsGrid.ClientID);
            SelectedNewsIdHidden.Text = PageUtility.GetHiddenInput(ViewNews.FormSelectedNewsIdHidden, string.Empty);
            NewsModifiedHidden.Text = PageUtility.GetHiddenInput(ViewNews.FormNewsModifiedHidden, string.Empty);

            ChangePageStyle();
            ChangePageTabIndex();

            //set page header style
            ((Main100Height)Master).SetPageTitleAndImage(WebResources.ViewNews_PageTitle, "News/ViewNews/PageTitle.png");

            //show page specific help and navigation buttons
            ((Main100Height)Master).SetPageOptions(true, true);

            //set up and add page specific client-side JavaScript methods to the page
            string newsJavaScript = string.Empty;
            newsJavaScript = WebResources.ViewNews_NewsJavaScript;
            // The script path from the resources is prefixed with the secure base before the
            // script file is added to the page header.
            newsJavaScript = SecureBase.GetSecureBase() + newsJavaScript;
            ScriptFileManager.AddScriptFile(Page.Header.Controls, Page.AppRelativeVirtualPath, newsJavaScript);

            //Change AJAX client-side events
            RadAjaxManager ajaxManager = RadAjaxManager.GetCurrent(Page);
            // These client handler names must be defined in the script added above.
            ajaxManager.ClientEvents.OnRequestStart = "ViewNewsOnAjaxRequestStart";
            ajaxManager.ClientEvents.OnResponseEnd = "ViewNewsOnAjaxResponseEnd";
        }

        /// <summary>
        /// Always clears TableId1 and fetches every article. When dataSourceOnly is true, as from
        /// NeedDataSource, it only sets DataSource and leaves binding to the grid. Otherwise it
        /// sets the label, the button and grid visibility, and any message, and then rebinds. A
        /// null list and an empty list are handled the same way.
        /// </summary>
        private void LoadNews(bool dataSourceOnly)
        {
            //Session used to keep track of selected record
            Session["TableId1"] = string.Empty;

            IList<NewsArticle> newsArticleList = null;

            newsArticleList = NewsBusiness.GetAllNews();

            if (dataSourceOnly)
            {
                NewsGrid.DataSource = newsArticleList;
            }
            else
            {
                NewsGridLabel.Text = PageUtility.GetGeneralPageText(WebResources.ViewNews_NewsLabelTitle, WebResources.ViewNews_NewsLabelToolTip, GeneralPageTextTypes.LabelLarge);

                // A null result hides the Edit and Delete buttons and the grid, and shows the
                // not-found error.
                if (newsArticleList == null)
                {
                    EditButton.Visible = false;
                    DeleteButton.Visible = false;
                    NewsGrid.Visible = false;
                    NewsGridLabel.Text = string.Empty;
                    PageValidation.ClearValidationMessages();
                    PageValidation.AddValidationMessage(WebResources.ViewNews_NewsNotFoundMessage, ValidationTypeOption.Error);
                    PageValidation.DisplayValidationMessage();
                }
                else
                {
                    if (newsArticleList.Count == 0)
                    {
                        EditButton.Visible = false;
                        DeleteButton.Visible = false;
                        NewsGrid.Visible = false;
                        NewsGridLabel.Text = string.Empty;
                        PageValidation.ClearValidationMessages();
                        PageValidation.AddValidationMessage(WebResources.ViewNews_NewsNotFoundMessage, ValidationTypeOption.Error);
                        PageValidation.DisplayValidationMessage();
                    }
                    else
                    {
                        NewsGrid.Visible = true;
                        EditButton.Visible = true;
                        DeleteButton.Visible = true;

                        // Rebind goes back to the first page, so after a delete or a first load
                        // the list always starts at the first page.
                        NewsGrid.DataSource = newsArticleList;
                        NewsGrid.CurrentPageIndex = 0;
                        NewsGrid.Rebind();
                        AddButton.Focus();
                    }
                }
            }
        }

        #endregion
    }
}
