using System.Web.UI;
using System.Web.UI.WebControls;

using Telerik.Web.UI;

namespace WelvoMex.Web.WebLibrary
{
    /// <summary>
    /// Static helpers that give Telerik and ASP.NET controls one shared look and behaviour; every
    /// method returns without change when its control is null.
    /// </summary>
    public sealed class CustomControlStyles
    {
        /// <summary>
        /// Prevents a default instance of the <see cref="CustomControlStyles"/> class from being created.
        /// </summary>
        private CustomControlStyles()
        {
        }

        /// <summary>
        /// Changes the grid style.
        /// </summary>
        /// <param name="gridInput">The grid input.</param>
        public static void ChangeGridStyle(RadGrid gridInput)
        {
            if (gridInput == null)
            {
                return;
            }
            // Columns come from the caller's definitions; sorting and grouping are off, and paging
            // is always on with the pager shown even for a single page.
            gridInput.AutoGenerateColumns = false;
            gridInput.AllowSorting = false;
            gridInput.GroupingEnabled = false;
            gridInput.AllowPaging = true;

            gridInput.ViewStateMode = ViewStateMode.Enabled;
            // The grid keeps view state but its column definitions are not stored there, so
            // columns must be rebuilt on every request.
            gridInput.MasterTableView.EnableColumnsViewState = false;

            gridInput.PagerStyle.AlwaysVisible = true;

            gridInput.ClientSettings.AllowColumnsReorder = false;
            // With resizing on, cell content is clipped rather than widening the column.
            gridInput.ClientSettings.Resizing.ClipCellContentOnResize = true;
            
            /* The options for resizing are as follows:
             * 1. allow client column resizing - must have columns maxed
             * 2. allow client column reordering - must have columns maxed
             * 3. allow both - can no longer have columns maxed
             * 4. suppress both - can no longer have columns maxed
            */
            gridInput.ClientSettings.Resizing.AllowColumnResize = true;
            // Only columns can be resized, and the column width changes when the drag ends rather
            // than live.
            gridInput.ClientSettings.Resizing.AllowRowResize = false;
            gridInput.ClientSettings.Resizing.EnableRealTimeResize = false; // Used to give a reszing effect

            // Only whole rows can be selected; static headers stay in place while the rows scroll.
            gridInput.ClientSettings.Selecting.AllowCellSelect = false;
            gridInput.ClientSettings.Selecting.AllowColumnSelect = false;
            gridInput.ClientSettings.Selecting.AllowRowSelect = true;
            gridInput.ClientSettings.Scrolling.AllowScroll = true;
            gridInput.ClientSettings.Scrolling.UseStaticHeaders = true;

            // Child tables are loaded on demand; the Client load mode is not used because on IE it adds an additional 4 - 5 seconds before it is rendered
            gridInput.MasterTableView.HierarchyLoadMode = GridChildLoadMode.ServerOnDemand;

            // Width is 99% to prevent the extra horizatonl scroll bar at the bottom of the grid
            gridInput.Width = new Unit(99, UnitType.Percentage);
            // A 100% height fills the containing element, so the page layout must give that
            // element a height.
            gridInput.Height = new Unit(100, UnitType.Percentage);
        }

        /// <summary>
        /// Changes the link style.
        /// </summary>
        /// <param name="linkInput">The link input.</param>
        /// <param name="linkText">The link text.</param>
        /// <param name="linkToolTip">The link tool tip.</param>
        /// <param name="destination">The destination.</param>
        public static void ChangeLinkStyle(HyperLink linkInput, string linkText, string linkToolTip, string destination)
        {
            if (linkInput == null)
            {
                return;
            }
            // The text, tooltip and target are copied as given, so null or empty values are not
            // replaced.
            linkInput.CssClass = "Link";
            linkInput.Text = linkText;
            linkInput.ToolTip = linkToolTip;
            linkInput.NavigateUrl = destination;
        }

        /// <summary>
        /// Changes the text box style.
        /// </summary>
        /// <param name="textBoxInput">The text box input.</param>
        /// <param name="textBoxToolTip">The text box tool tip.</param>
        /// <param name="isRequired">if set to <c>true</c> [is required].</param>
        public static void ChangeTextBoxStyle(RadTextBox textBoxInput, string textBoxToolTip, bool isRequired)
        {
            if (textBoxInput == null)
            {
                return;
            }
            // Required fields get the shared required-field suffix appended to their tooltip; the
            // same rule is used for the masked text box, combo box, label, date input and editor.
            if (!isRequired)
            {
                textBoxInput.ToolTip = textBoxToolTip;
            }
            else
            {
                textBoxInput.ToolTip = textBoxToolTip + WebResources.General_RequiredToolTip;
            }
            // Focusing the box selects its whole text, so typing replaces the current value.
            textBoxInput.SelectionOnFocus = SelectionOnFocus.SelectAll;
        }

        /// <summary>
        /// Changes the masked text box style.
        /// </summary>
        /// <param name="textBoxInput">The text box input.</param>
        /// <param name="textBoxToolTip">The text box tool tip.</param>
        /// <param name="isRequired">if set to <c>true</c> [is required].</param>
        public static void ChangeMaskedTextBoxStyle(Telerik.Web.UI.RadMaskedTextBox textBoxInput, string textBoxToolTip, bool isRequired)
        {
            if (textBoxInput == null)
            {
                return;
            }
            if (!isRequired)
            {
                textBoxInput.ToolTip = textBoxToolTip;
            }
            else
            {
                textBoxInput.ToolTip = textBoxToolTip + WebResources.General_RequiredToolTip;
            }
            textBoxInput.SelectionOnFocus = SelectionOnFocus.SelectAll;
        }

        /// <summary>
        /// Changes the non submit button style.
        /// </summary>
        /// <param name="buttonInput">The button input.</param>
        /// <param name="buttonText">The button text.</param>
        /// <param name="buttonToolTip">The button tool tip.</param>
        /// <param name="buttonIcon">The button icon.</param>
        /// <param name="changeIconFile">if set to <c>true</c> [change icon file].</param>
        public static void ChangeNonSubmitButtonStyle(RadButton buttonInput, string buttonText, string buttonToolTip, string buttonIcon, bool changeIconFile)
        {
            // Non-submit buttons never post back and keep no view state, so a client-side handler
            // must do their work.
            if (buttonInput == null)
            {
                return;
            }
            buttonInput.Text = buttonText;
            buttonInput.ToolTip = buttonToolTip;
            if (changeIconFile)
            {
                // When asked, the icon name is passed through ConvertImageFileName with "ico"
                // before it is used as the icon URL.
                buttonIcon = PageUtility.ConvertImageFileName(buttonIcon, "ico");
            }
            buttonInput.Icon.PrimaryIconUrl = buttonIcon;
            buttonInput.ViewStateMode = ViewStateMode.Disabled;
            buttonInput.AutoPostBack = false;
            buttonInput.UseSubmitBehavior = false;
        }

        /// <summary>
        /// Changes the submit button style.
        /// </summary>
        /// <param name="buttonInput">The button input.</param>
        /// <param name="buttonText">The button text.</param>
        /// <param name="buttonToolTip">The button tool tip.</param>
        /// <param name="buttonIcon">The button icon.</param>
        /// <param name="changeIconFile">if set to <c>true</c> [change icon file].</param>
        public static void ChangeSubmitButtonStyle(RadButton buttonInput, string buttonText, string buttonToolTip, string buttonIcon, bool changeIconFile)
        {
            // Submit buttons post back without using browser form submission; the shared client
            // handler GenericSingleClickButton_Click runs on click.
            if (buttonInput == null)
            {
                return;
            }
            buttonInput.Text = buttonText;
            buttonInput.ToolTip = buttonToolTip;
            if (changeIconFile)
            {
                buttonIcon = PageUtility.ConvertImageFileName(buttonIcon, "ico");
            }
            buttonInput.Icon.PrimaryIconUrl = buttonIcon;
            buttonInput.ViewStateMode = ViewStateMode.Disabled;
            buttonInput.AutoPostBack = true;
            buttonInput.UseSubmitBehavior = false;
            buttonInput.OnClientClicked = "GenericSingleClickButton_Click";
        }

        /// <summary>
        /// Changes the submit non ajax button style.
        /// </summary>
        /// <param name="buttonInput">The button input in.</param>
        /// <param name="buttonText">The button text.</param>
        /// <param name="buttonToolTip">The button tool tip.</param>
        /// <param name="buttonIcon">The button icon.</param>
        /// <param name="changeIconFile">if set to <c>true</c> [change icon file].</param>
        public static void ChangeSubmitNonAjaxButtonStyle(RadButton buttonInput, string buttonText, string buttonToolTip, string buttonIcon, bool changeIconFile)
        {
            // This matches ChangeSubmitButtonStyle except for the client handler,
            // GenericSingleClickButtonNonAjax_Click, which is for postbacks outside AJAX.
            if (buttonInput == null)
            {
                return;
            }
            buttonInput.Text = buttonText;
            buttonInput.ToolTip = buttonToolTip;
            if (changeIconFile)
            {
                buttonIcon = PageUtility.ConvertImageFileName(buttonIcon, "ico");
            }
            buttonInput.Icon.PrimaryIconUrl = buttonIcon;
            buttonInput.ViewStateMode = ViewStateMode.Disabled;
            buttonInput.AutoPostBack = true;
            buttonInput.UseSubmitBehavior = false;
            buttonInput.OnClientClicked = "GenericSingleClickButtonNonAjax_Click";
        }

        /// <summary>
        /// Changes the window style.
        /// </summary>
        /// <param name="dialogInput">The window input.</param>
        /// <param name="dialogText">The dialog text.</param>
        /// <param name="dialogToolTip">The dialog tool tip.</param>
        /// <param name="dialogIcon">The dialog icon.</param>
        /// <param name="changeIconFile">if set to <c>true</c> [change icon file].</param>
        public static void ChangeWindowStyle(RadWindow dialogInput, string dialogText, string dialogToolTip, string dialogIcon, bool changeIconFile)
        {
            if (dialogInput == null)
            {
                return;
            }
            dialogInput.Title = dialogText;
            dialogInput.ToolTip = dialogToolTip;
            // Dialogs are modal and can only be moved, not resized, maximised or closed through
            // window behaviours.
            dialogInput.Modal = true;
            dialogInput.Behaviors = WindowBehaviors.Move;
            // The icon is converted before IconUrl is assigned at the end, so the converted name
            // is the one used.
            if (changeIconFile)
            {
                dialogIcon = PageUtility.ConvertImageFileName(dialogIcon, "ico");
            }

            // ReloadOnShow is to refresh the form everytime it is show
            dialogInput.ReloadOnShow = true;

            // ShowContentDuringLoad prevents the skeleton of the window to appear during loading. If enable, the content will display even before the window is complete displayed
            dialogInput.ShowContentDuringLoad = false;

            // Changing the icon in RadWindow can only be done in the Code-Behind (CS) file
            dialogInput.IconUrl = dialogIcon;
        }

        /// <summary>
        /// Changes the drop down style.
        /// </summary>
        /// <param name="dropDownInput">The drop down input.</param>
        /// <param name="dropDownToolTip">The drop down tool tip.</param>
        /// <param name="isRequired">if set to <c>true</c> [is required].</param>
        public static void ChangeDropDownStyle(RadComboBox dropDownInput, string dropDownToolTip, bool isRequired)
        {
            // The combo box keeps view state so its items and selection last across postbacks.
            if (dropDownInput == null)
            {
                return;
            }
            if (!isRequired)
            {
                dropDownInput.ToolTip = dropDownToolTip;
            }
            else
            {
                dropDownInput.ToolTip = dropDownToolTip + WebResources.General_RequiredToolTip;
            }
            dropDownInput.ViewStateMode = ViewStateMode.Enabled;
        }

        /// <summary>
        /// Changes the label style.
        /// </summary>
        /// <param name="labelInput">The label input.</param>
        /// <param name="labelText">The label text.</param>
        /// <param name="labelToolTip">The label tool tip.</param>
        /// <param name="isRequired">if set to <c>true</c> [is required].</param>
        public static void ChangeLabelStyle(Label labelInput, string labelText, string labelToolTip, bool isRequired)
        {
            // Required labels get both the tooltip suffix and the marker from GetRequiredString
            // appended to their text.
            if (labelInput == null)
            {
                return;
            }
            if (!isRequired)
            {
                labelInput.ToolTip = labelToolTip;
                labelInput.Text = labelText;
            }
            else
            {
                labelInput.ToolTip = labelToolTip + WebResources.General_RequiredToolTip;
                labelInput.Text = labelText + PageUtility.GetRequiredString();
            }
            labelInput.CssClass = "LabelForText";
        }

        /// <summary>
        /// Changes the grid pager size.
        /// </summary>
        /// <param name="pagerSize">Size of the pager.</param>
        /// <param name="masterTableClientId">The master table client id.</param>
        /// <param name="currentPageSize">Size of the current page.</param>
        public static void ChangeGridPagerSize(RadComboBox pagerSize, string masterTableClientId, string currentPageSize)
        {
            // Replaces any pager items with the sizes 10, 20, 50 and 100, each tagged with the
            // master table's client id so the client script knows which table view to page.
            if (pagerSize == null)
            {
                return;
            }
            pagerSize.Items.Clear();
            pagerSize.Items.Add(new RadComboBoxItem("10"));
            pagerSize.FindItemByText("10").Attributes.Add("ownerTableViewId", masterTableClientId);
            pagerSize.Items.Add(new RadComboBoxItem("20"));
            pagerSize.FindItemByText("20").Attributes.Add("ownerTableViewId", masterTableClientId);
            pagerSize.Items.Add(new RadComboBoxItem("50"));
            pagerSize.FindItemByText("50").Attributes.Add("ownerTableViewId", masterTableClientId);
            pagerSize.Items.Add(new RadComboBoxItem("100"));
            pagerSize.FindItemByText("100").Attributes.Add("ownerTableViewId", masterTableClientId);
            // currentPageSize must be one of "10", "20", "50" or "100"; any other text makes
            // FindItemByText return null, and setting Selected then throws.
            pagerSize.FindItemByText(currentPageSize).Selected = true;
        }

        /// <summary>
        /// Changes the ajax panel style.
        /// </summary>
        /// <param name="panelInput">The panel input.</param>
        public static void ChangeAjaxPanelStyle(RadAjaxPanel panelInput)
        {
            if (panelInput == null)
            {
                return;
            }
            // Every AJAX panel calls the same page-level client handlers when a request starts and
            // when the response ends.
            panelInput.ClientEvents.OnRequestStart = "AjaxPanelRequestStart";
            panelInput.ClientEvents.OnResponseEnd = "AjaxPanelResponseEnd";
        }

        /// <summary>
        /// Changes the ajax loading panel style.
        /// </summary>
        /// <param name="panelInput">The panel input.</param>
        public static void ChangeAjaxLoadingPanelStyle(RadAjaxLoadingPanel panelInput)
        {
            if (panelInput == null)
            {
                return;
            }
            // The loading panel's show and hide are routed to shared client handlers, and the
            // panel is styled with the LoadingPanel class.
            panelInput.OnClientShowing = "ShowAjaxLoadingPanel";
            panelInput.OnClientHiding = "HideAjaxLoadingPanel";
            panelInput.CssClass = "LoadingPanel";
        }

        /// <summary>
        /// Changes the date input style.
        /// </summary>
        /// <param name="dateInput">The date input.</param>
        /// <param name="inputToolTip">The input tool tip.</param>
        /// <param name="isRequired">if set to <c>true</c> [is required].</param>
        public static void ChangeDateInputStyle(RadDateInput dateInput, string inputToolTip, bool isRequired)
        {
            if (dateInput == null)
            {
                return;
            }
            if (!isRequired)
            {
                dateInput.ToolTip = inputToolTip;
            }
            else
            {
                dateInput.ToolTip = inputToolTip + WebResources.General_RequiredToolTip;
            }
            // "g" is the general short date and short time pattern of the current culture, used
            // for both display and editing so the two formats always match.
            dateInput.DisplayDateFormat = "g";
            dateInput.DateFormat = "g";
        }

        /// <summary>
        /// Changes the editor style.
        /// </summary>
        /// <param name="editorInput">The editor input.</param>
        /// <param name="editorToolTip">The editor tool tip.</param>
        /// <param name="isRequired">if set to <c>true</c> [is required].</param>
        public static void ChangeEditorStyle(RadEditor editorInput, string editorToolTip, bool isRequired)
        {
            if (editorInput == null)
            {
                return;
            }
            if (!isRequired)
            {
                editorInput.ToolTip = editorToolTip;
            }
            else
            {
                editorInput.ToolTip = editorToolTip + WebResources.General_RequiredToolTip;
            }
            // The editor keeps no view state, so its content must be set again on every request.
            editorInput.EnableResize = false;
            editorInput.EnableViewState = false;
            // Enter inserts a line break rather than a new paragraph, and content is edited in a
            // div instead of an iframe.
            editorInput.NewLineBr = true;
            editorInput.AutoResizeHeight = false;
            editorInput.ContentAreaMode = EditorContentAreaMode.Div;

            // Only design mode is available, so users cannot edit raw HTML.
            editorInput.EditModes = EditModes.Design;

            // Add additional languages here if needed
            editorInput.Languages.Add(new SpellCheckerLanguage("en-US", "English"));

            // The default toolbar is cleared so that only the three groups built below appear, in
            // the order they are added.
            editorInput.Tools.Clear();

            // Pre-defined tools set
            EditorToolGroup baseToolGroup = new EditorToolGroup();
            editorInput.Tools.Add(baseToolGroup);

            EditorTool boldTool = new EditorTool();
            boldTool.Name = "Bold";
            boldTool.ShortCut = "CTRL+B";
            baseToolGroup.Tools.Add(boldTool);
            EditorTool italicTool = new EditorTool();
            italicTool.Name = "Italic";
            italicTool.ShortCut = "CTRL+I";
            baseToolGroup.Tools.Add(italicTool);
            EditorTool underlineTool = new EditorTool();
            underlineTool.Name = "Underline";
            underlineTool.ShortCut = "CTRL+U";
            baseToolGroup.Tools.Add(underlineTool);
            EditorTool strikeThroughTool = new EditorTool();
            strikeThroughTool.Name = "StrikeThrough";
            baseToolGroup.Tools.Add(strikeThroughTool);
            EditorTool convertToUpperTool = new EditorTool();
            convertToUpperTool.Name = "ConvertToUpper";
            baseToolGroup.Tools.Add(convertToUpperTool);
            EditorTool convertToLowerTool = new EditorTool();
            convertToLowerTool.Name = "ConvertToLower";
            baseToolGroup.Tools.Add(convertToLowerTool);

            baseToolGroup.Tools.Add(new EditorSeparator());
            EditorTool foreColorTool = new EditorTool();
            foreColorTool.Name = "ForeColor";
            baseToolGroup.Tools.Add(foreColorTool);
            baseToolGroup.Tools.Add(new EditorSeparator());

            EditorTool stripAllTool = new EditorTool();
            stripAllTool.Name = "StripAll";
            baseToolGroup.Tools.Add(stripAllTool);

            //Extended Tools Set
            EditorToolGroup extendedToolGroup = new EditorToolGroup();
            editorInput.Tools.Add(extendedToolGroup);

            EditorTool ajaxSpellCheckTool = new EditorTool();
            ajaxSpellCheckTool.Name = "AjaxSpellCheck";
            extendedToolGroup.Tools.Add(ajaxSpellCheckTool);
            EditorTool findAndReplaceTool = new EditorTool();
            findAndReplaceTool.Name = "FindAndReplace";
            findAndReplaceTool.ShortCut = "CTRL+F";
            extendedToolGroup.Tools.Add(findAndReplaceTool);

            extendedToolGroup.Tools.Add(new EditorSeparator());
            EditorTool cutTool = new EditorTool();
            cutTool.Name = "Cut";
            cutTool.ShortCut = "CTRL+X";
            extendedToolGroup.Tools.Add(cutTool);
            EditorTool copyTool = new EditorTool();
            copyTool.Name = "Copy";
            copyTool.ShortCut = "CTRL+C";
            extendedToolGroup.Tools.Add(copyTool);
            EditorTool pasteTool = new EditorTool();
            pasteTool.Name = "Paste";
            pasteTool.ShortCut = "CTRL+V";
            extendedToolGroup.Tools.Add(pasteTool);

            extendedToolGroup.Tools.Add(new EditorSeparator());
            EditorTool undoTool = new EditorTool();
            undoTool.Name = "Undo";
            undoTool.ShortCut = "CTRL+Z";
            extendedToolGroup.Tools.Add(undoTool);
            EditorTool redoTool = new EditorTool();
            redoTool.Name = "Redo";
            redoTool.ShortCut = "CTRL+Y";
            extendedToolGroup.Tools.Add(redoTool);

            //Other tools set. This includes the date and time buttons
            EditorToolGroup otherToolGroup = new EditorToolGroup();
            editorInput.Tools.Add(otherToolGroup);

            EditorTool insertDateTool = new EditorTool();
            insertDateTool.Name = "InsertDate";
            otherToolGroup.Tools.Add(insertDateTool);
            EditorTool insertTimeTool = new EditorTool();
            insertTimeTool.Name = "InsertTime";
            otherToolGroup.Tools.Add(insertTimeTool);

            // Removes all the default modules
            editorInput.Modules.Clear();

            // Adds only the editor statistics module
            EditorModule customizedEditorStatistics = new EditorModule();
            customizedEditorStatistics.Name = "RadEditorStatistics";
            editorInput.Modules.Add(customizedEditorStatistics);
        }
    }
}
