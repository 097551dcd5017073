namespace WelvoMex.Web.WebLibrary
{
    using System.Web;
    using WelvoMex.SharedLibrary.Enumerations;

    /// <summary>
    /// Contains static methods that assist in working with pages
    /// </summary>
    public sealed class PageUtility
    {
        #region Constructors

        /// <summary>
        /// Prevents a default instance of the PageUtility class from being created
        /// </summary>
        private PageUtility()
        {
        }

        #endregion

        #region Methods

        #region Static Methods

        /// <summary>
        /// Gets html code for a hidden input field on the website
        /// </summary>
        /// <param name="name">Name of the input field</param>
        /// <param name="value">Value of the input field</param>
        /// <returns>Code for the field</returns>
        public static string GetHiddenInput(string name, string value)
        {
            // The name is encoded once and used for both the id and the name attributes.
            string encodedName = HttpUtility.HtmlAttributeEncode(name);
            // Both the name and the value are attribute-encoded so quotes or angle brackets cannot
            // break out of the attribute.
            return "<input id=" + '"' + encodedName + '"' + " type=" + '"' + "hidden" + '"' + " name=" + '"' + encodedName + '"' + " value=" + '"' + HttpUtility.HtmlAttributeEncode(value) + '"' + "/>";
        }

        /// <summary>
        /// Gets the string which when outputted to the page indicates that a field is required
        /// </summary>
        /// <returns>String to use to indicate required field</returns>
        public static string GetRequiredString()
        {
            return @"<span class=""RequiredSpan""> *</span>";
        }

        /// <summary>
        /// Creates the HTML that can be used for the header text on a grid.
        /// </summary>
        /// <param name="inputText">The text to display</param>
        /// <param name="inputToolTip">The text to use for the tooltip</param>
        /// <returns>HTML code ready for display</returns>
        public static string GetGridHeaderText(string inputText, string inputToolTip)
        {
            // The tooltip goes into an attribute and the text into element content, so each uses
            // the matching encoding.
            return "<div class=" + '"' + "GridHeader" + '"' + " title=" + '"' + HttpUtility.HtmlAttributeEncode(inputToolTip) + '"' + ">" + HttpUtility.HtmlEncode(inputText) + "</div>";
        }

        /// <summary>
        /// Creates the HTML that can be used for general page text
        /// </summary>
        /// <param name="inputText">The text to display</param>
        /// <param name="inputToolTip">The text to use for the tooltip</param>
        /// <param name="pageTextType">Indicates the type of formatting to use for the output</param>
        /// <returns>HTML code ready for display</returns>
        public static string GetGeneralPageText(string inputText, string inputToolTip, GeneralPageTextTypes pageTextType)
        {
            // A type not listed below leaves the class empty, producing a span with an empty class
            // attribute.
            string cssClassToUse = string.Empty;

            if (pageTextType == GeneralPageTextTypes.PageText)
            {
                cssClassToUse = "PageText";
            }
            else if (pageTextType == GeneralPageTextTypes.LabelLarge)
            {
                cssClassToUse = "LabelLarge";
            }
            else if (pageTextType == GeneralPageTextTypes.PageTitle)
            {
                cssClassToUse = "PageTitle";
            }
            else if (pageTextType == GeneralPageTextTypes.LabelForText)
            {
                cssClassToUse = "LabelForText";
            }
            else if (pageTextType == GeneralPageTextTypes.DetailText)
            {
                cssClassToUse = "DetailText";
            }

            return "<span class=" + '"' + cssClassToUse + '"' + " title=" + '"' + HttpUtility.HtmlAttributeEncode(inputToolTip) + '"' + ">" + HttpUtility.HtmlEncode(inputText) + "</span>";
        }

        /// <summary>
        /// Gets the HTML that can be displayed to show the required field instruction
        /// </summary>
        /// <returns>HTML code which can be used to display the required field instruction</returns>
        public static string GetRequiredFieldInstructions()
        {
            // The resource strings are inserted as they are, without encoding, so they must
            // already be valid HTML and attribute text.
            return "<span title=" + '"' + WebResources.PageUtility_RequiredFieldInstructionToolTip + '"' + " class=" + '"' + "Label" + '"' + ">" + GetRequiredString() + " " + WebResources.PageUtility_RequiredFieldInstructionText + "</span>";
        }

        /// <summary>
        /// Gets a string containing html code for the page message that is used on search pages.
        /// </summary>
        /// <param name="pageMessage">The text that will be displayed on the page message</param>
        /// <param name="hasBreak">Indicates whether a line break tag is added after the message or not</param>
        /// <returns>String containing the html code for the text message.</returns>
        public static string GetPageMessage(string pageMessage, bool hasBreak)
        {
            string returnValue = string.Empty;
            // The same message is encoded twice, once for the title attribute and once for the
            // visible text.
            string messageAttribute = HttpUtility.HtmlAttributeEncode(pageMessage);
            string messageText = HttpUtility.HtmlEncode(pageMessage);

            if (hasBreak)
            {
                // The break sits inside the span, so the line break belongs to the message
                // element.
                returnValue = "<span class=" + '"' + "TextMessage" + '"' + " title=" + '"' + messageAttribute + '"' + ">" + messageText + "<br /></span>";
            }
            else
            {
                returnValue = "<span class=" + '"' + "TextMessage" + '"' + " title=" + '"' + messageAttribute + '"' + ">" + messageText + "</span>";
            }

            return returnValue;
        }

        /// <summary>
        /// Converts an image file from one type to another
        /// </summary>
        /// <param name="imageFile">Name of file to convert</param>
        /// <param name="newImageFileType">New type of file</param>
        /// <returns>Name of converted file</returns>
        public static string ConvertImageFileName(string imageFile, string newImageFileType)
        {
            string returnValue = string.Empty;

            returnValue = imageFile;

            // A null or empty name is returned unchanged.
            if (string.IsNullOrEmpty(imageFile) == false)
            {
                // The last three characters are assumed to be the old extension, without the dot.
                // For example "photo.gif" with "png" becomes "photo.png". A name shorter than
                // three characters makes Substring throw.
                returnValue = imageFile.Substring(0, imageFile.Length - 3) + newImageFileType;
            }

            return returnValue;
        }

        #endregion

        #endregion
    }
}
