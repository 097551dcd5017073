using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using WelvoMex.SharedLibrary.Enumerations;
using WelvoMex.Web.Models;

namespace WelvoMex.Web.Controls
{
    /// <summary>
    /// Validation summary user control overview.
    /// </summary>
    /// <seealso cref="System.Web.UI.UserControl"/>
    public class ValidationSummary : System.Web.UI.UserControl
    {
        /// <summary>
        /// Literal that receives the rendered validation summary markup.
        /// </summary>
        protected Literal PageValidationSummary;

        /// <summary>
        /// Width of the validation summary if greater than 0
        /// </summary>
        private long _ValidationWidth = 400;

        /// <summary>
        /// The validation message list object.
        /// </summary>
        private List<ValidationMessage> _ValidationMessageList = new List<ValidationMessage>();
        
        /// <summary>
        /// The id assigned to the validation.
        /// </summary>
        private string _ValidationId = "PageValidationWrapper";

        /// <summary>
        /// Makes the validation visible.
        /// </summary>
        private bool _IsVisible = true;

        #region Events

        /// <summary>
        /// Occurs when all of the validation messages are loaded.
        /// </summary>
        public event EventHandler ValidationMessagesLoaded;

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the validation message.
        /// </summary>
        /// <param name="validationMessage">The validation message.</param>
        /// <param name="validationType">Type of the validation.</param>
        /// <param name="validationListId">The validation list id.</param>
        public void AddValidationMessage(String validationMessage, ValidationTypeOption validationType, String validationListId)
        {
            // Determine if the validation message is populated
            if (!String.IsNullOrEmpty(validationMessage))
            {
                // Initialize the local variables
                ValidationMessage pageValidation = null;
                
                // Create the new page validation
                pageValidation = new ValidationMessage(validationMessage, validationType, validationListId);
                
                // Add the page validation to the list
                _ValidationMessageList.Add(pageValidation);
            }
        }

        /// <summary>
        /// Adds the validation message.
        /// </summary>
        /// <param name="validationMessage">The validation message.</param>
        /// <param name="validationType">Type of the validation.</param>
        public void AddValidationMessage(String validationMessage, ValidationTypeOption validationType)
        {
            // Determine if the validation message is populated
            if (!String.IsNullOrEmpty(validationMessage))
            {
                // Initialize the local variables
                ValidationMessage pageValidation = null;

                // Create the new page validation
                pageValidation = new ValidationMessage(validationMessage, validationType);

                // Add the page validation to the list
                _ValidationMessageList.Add(pageValidation);
            }
        }

        /// <summary>
        /// Adds the validation messages.
        /// </summary>
        /// <param name="validationMessages">The validation messages.</param>
        public void AddValidationMessages(IList<ValidationMessage> validationMessages)
        {
            // Ensure that the messages are populated
            if (validationMessages != null)
            {
                // Iterate over each page validation
                foreach (ValidationMessage pageValidation in validationMessages)
                {
                    // Add the message to the list
                    _ValidationMessageList.Add(pageValidation);
                } // end -- iteration over each page validation

            } // end -- check for populated messages
        }

        /// <summary>
        /// Adds the validation error messages.
        /// </summary>
        /// <param name="validationMessages">The validation messages.</param>
        public void AddValidationErrorMessages(String validationMessages)
        {
            // Ensure that the validation messages is populated
            if (!String.IsNullOrEmpty(validationMessages))
            {
                // Initialize the local variable
                String[] validationMessagesArray = null;
                // Each message gets its own new instance inside the loop, so reusing this one
                // variable never puts a shared object in the list.
                ValidationMessage pageValidation = null;

                // Iterate over each validation message
                validationMessagesArray = validationMessages.Split('|');
                // Split keeps empty segments, so "a||b" or a trailing pipe adds an empty error
                // entry, unlike AddValidationMessage, which skips empty text. GetUpperBound(0) is
                // Length - 1, so "<=" visits every segment; "a|b" adds two messages.
                for (int messageIndex = 0; messageIndex <= validationMessagesArray.GetUpperBound(0); messageIndex++)
                {
                    // Create the new page validation
                    pageValidation = new ValidationMessage(validationMessagesArray[messageIndex], ValidationTypeOption.Error);

                    // Add the page validation to the validation list
                    _ValidationMessageList.Add(pageValidation);
                } // end -- iteration of each validation message

            } // end -- check to make sure validation messages is populated
        }

        /// <summary>
        /// Adds the validation success messages.
        /// </summary>
        /// <param name="validationMessages">The validation messages.</param>
        public void AddValidationSuccessMessages(String validationMessages)
        {
            // Ensure that the validation messages is populated
            if (!String.IsNullOrEmpty(validationMessages))
            {
                // Initialize the local variable
                String[] validationMessagesArray = null;
                // Each message gets its own new instance inside the loop, so reusing this one
                // variable never puts a shared object in the list.
                ValidationMessage pageValidation = null;

                // Iterate over each validation message
                validationMessagesArray = validationMessages.Split('|');
                // Empty segments are kept, so "a||b" adds an empty success entry. GetUpperBound(0)
                // is Length - 1, so "<=" covers every segment.
                for (int messageIndex = 0; messageIndex <= validationMessagesArray.GetUpperBound(0); messageIndex++)
                {
                    // Create the new page validation
                    pageValidation = new ValidationMessage(validationMessagesArray[messageIndex], ValidationTypeOption.Success);

                    // Add the page validation to the validation list
                    _ValidationMessageList.Add(pageValidation);
                } // end -- iteration of each validation message

            } // end -- check to make sure validation messages is populated
        }

        /// <summary>
        /// Adds the validation standard messages.
        /// </summary>
        /// <param name="validationMessages">The validation messages.</param>
        public void AddValidationStandardMessages(String validationMessages)
        {
            // Ensure that the validation messages is populated
            if (!String.IsNullOrEmpty(validationMessages))
            {
                // Initialize the local variable
                String[] validationMessagesArray = null;
                // Each message gets its own new instance inside the loop, so reusing this one
                // variable never puts a shared object in the list.
                ValidationMessage pageValidation = null;

                // Iterate over each validation message
                validationMessagesArray = validationMessages.Split('|');
                // Empty segments are kept, so "a||b" adds an empty standard entry.
                // GetUpperBound(0) is Length - 1, so "<=" covers every segment.
                for (int messageIndex = 0; messageIndex <= validationMessagesArray.GetUpperBound(0); messageIndex++)
                {
                    // Create the new page validation
                    pageValidation = new ValidationMessage(validationMessagesArray[messageIndex], ValidationTypeOption.Standard);

                    // Add the page validation to the validation list
                    _ValidationMessageList.Add(pageValidation);
                } // end -- iteration of each validation message

            } // end -- check to make sure validation messages is populated
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the width of the validation.
        /// </summary>
        /// <value>The width of the validation.</value>
        public Int64 ValidationWidth
        {
            // The width is read only when DisplayValidationMessage runs. A value of zero or less
            // selects the template without a width, and no pixel value is written.
            get { return _ValidationWidth; }
            // Page_Load already renders the summary, so a change made after Load needs another
            // call to DisplayValidationMessage before it shows.
            set { _ValidationWidth = value; }
        }

        /// <summary>
        /// Sets or gets the validation id
        /// </summary>
        /// <value>The validation id.</value>
        public String ValidationId
        {
            // This value replaces every "PageValidationWrapper" in the top template and becomes
            // the argument of the close script call. Two summaries on one page need different ids
            // to close separately.
            get { return _ValidationId; }
            // The new id is applied only when the markup is next built by
            // DisplayValidationMessage.
            set { _ValidationId = value; }
        }

        /// <summary>
        /// Control if the content is visible
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public Boolean IsVisible
        {
            // When false, the box is still rendered but gets "display:none;", so client script can
            // still find it by its id.
            get { return _IsVisible; }
            // Like the other settings, this takes effect only at the next call to
            // DisplayValidationMessage.
            set { _IsVisible = value; }
        }

        #endregion


        #region Page Events

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Display the validation messages
            DisplayValidationMessage();
        }
        
        #endregion 

        #region Public Functions

        /// <summary>
        /// Clears the validation messages.
        /// </summary>
        public void ClearValidationMessages()
        {
            // Create a new validation message list
            _ValidationMessageList = new List<ValidationMessage>();
            
            // Clear the validation text
            PageValidationSummary.Text = String.Empty;
        }

        /// <summary>
        /// Displays the validation message.
        /// </summary>
        public void DisplayValidationMessage()
        {
            // Clear the validation message
            PageValidationSummary.Text = String.Empty;
            
            // Ensure that some validation messages exist
            if (_ValidationMessageList.Count > 0)
            {
                // Determine if there is a value width
                if (_ValidationWidth > 0)
                    PageValidationSummary.Text = WebResources.ValidationSummary_ValidationTop;
                else
                    PageValidationSummary.Text = WebResources.ValidationSummary_ValidationTopNoWidth;

                // Change out the validation id
                PageValidationSummary.Text = PageValidationSummary.Text.Replace("PageValidationWrapper", _ValidationId);

                // Determine if the width needs to be inserted
                if (_ValidationWidth > 0)
                    PageValidationSummary.Text = PageValidationSummary.Text.Replace("[PageValidationWidth]", _ValidationWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // Determine if the summary is visible
                if (_IsVisible)
                    PageValidationSummary.Text = PageValidationSummary.Text.Replace("[Display]", String.Empty);
                else
                    PageValidationSummary.Text = PageValidationSummary.Text.Replace("[Display]", "display:none;");

                // Iterate over each validation row
                foreach (ValidationMessage pageValidation in _ValidationMessageList)
                {
                    // Check to see if there is a list id
                    if (String.IsNullOrEmpty(pageValidation.ValidationListId))
                    {
                        // Determine the type of validation
                        if (pageValidation.ValidationType == ValidationTypeOption.Error)
                        {
                            // Add the error validation style
                            PageValidationSummary.Text = PageValidationSummary.Text + WebResources.ValidationSummary_ValidationError;

                            // Populate the validation message
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationTitle]", pageValidation.ValidationText);
                            // The row template was just appended and earlier rows have had their
                            // tokens replaced, so these Replace calls over the whole text only
                            // fill the new row. Title and text both get the same message. A
                            // message that itself contains a later token, such as
                            // "[ValidationText]", would be filled in by the next Replace.
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationText]", pageValidation.ValidationText);
                        }
                        else if (pageValidation.ValidationType == ValidationTypeOption.Success)
                        {
                            // Add the success validation style
                            PageValidationSummary.Text = PageValidationSummary.Text + WebResources.ValidationSummary_ValidationSuccess;

                            // Populate the validation message
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationTitle]", pageValidation.ValidationText);
                            // Only the row appended just above still holds placeholders, so
                            // replacing across the whole accumulated text fills that row alone.
                            // Title and text both show the same message.
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationText]", pageValidation.ValidationText);
                        }
                        else if (pageValidation.ValidationType == ValidationTypeOption.Standard)
                        {
                            // Add the standard validation style
                            PageValidationSummary.Text = PageValidationSummary.Text + WebResources.ValidationSummary_ValidationStandard;

                            // Populate the validation message
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationTitle]", pageValidation.ValidationText);
                            // Only the row appended just above still holds placeholders, so
                            // replacing across the whole accumulated text fills that row alone.
                            // Title and text both show the same message.
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationText]", pageValidation.ValidationText);
                        } // end -- determine the type of validation
                    }
                    else
                    {
                        // Determine the type of validation
                        if (pageValidation.ValidationType == ValidationTypeOption.Error)
                        {
                            // Add the error validation style
                            PageValidationSummary.Text = PageValidationSummary.Text + WebResources.ValidationSummary_ValidationErrorWithId;

                            // Populate the validation message
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationTitle]", pageValidation.ValidationText);
                            // The list id is filled in after the text, so the rel attribute gets
                            // the list id. A message that contains "[ValidationListId]" would get
                            // it too.
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationText]", pageValidation.ValidationText);
                            // The list id goes into the rel attribute of the link.
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationListId]", pageValidation.ValidationListId);
                        }
                        else if (pageValidation.ValidationType == ValidationTypeOption.Success)
                        {
                            // Add the success validation style
                            PageValidationSummary.Text = PageValidationSummary.Text + WebResources.ValidationSummary_ValidationSuccessWithId;

                            // Populate the validation message
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationTitle]", pageValidation.ValidationText);
                            // The title and text are filled in first, then the list id. Only the
                            // newly appended row still holds these tokens.
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationText]", pageValidation.ValidationText);
                            // The list id goes into the rel attribute of the link.
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationListId]", pageValidation.ValidationListId);
                        }
                        else if (pageValidation.ValidationType == ValidationTypeOption.Standard)
                        {
                            // Add the standard validation style
                            PageValidationSummary.Text = PageValidationSummary.Text + WebResources.ValidationSummary_ValidationStandardWithId;

                            // Populate the validation message
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationTitle]", pageValidation.ValidationText);
                            // The title and text are filled in first, then the list id. Only the
                            // newly appended row still holds these tokens.
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationText]", pageValidation.ValidationText);
                            // The list id goes into the rel attribute of the link.
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationListId]", pageValidation.ValidationListId);
                        } // end -- determine the type of validation
                    }

                } // end -- iteration over each validation row

                // Add the bottom portion of the validation message
                PageValidationSummary.Text = PageValidationSummary.Text + WebResources.ValidationSummary_ValidationBottom;

                // Change out the validation id
                PageValidationSummary.Text = PageValidationSummary.Text.Replace("PageValidationWrapperBreak", _ValidationId + "Break");

                // Change out the close validation javascript call.
                PageValidationSummary.Text = PageValidationSummary.Text.Replace("CloseValidationSummary();", "CloseValidationSummary('" + _ValidationId + "');");

                // Determine if the messages loaded event is being handled
                if (ValidationMessagesLoaded != null)
                {
                    // Initialize the event aguments
                    EventArgs e = new EventArgs();

                    // Raise the event
                    ValidationMessagesLoaded(this, e);
                } // end -- check to handle event
                
            } // end -- check to ensure that the validation messages exist

        }

        #endregion

    }
}
