using System;
using System.Web;
using WelvoMex.SharedLibrary;
using WelvoMex.SharedLibrary.Enumerations;

namespace WelvoMex.Web.Models
{
    /// <summary>
    /// Serializable so instances can be kept in session state, which may be stored out of process.
    /// </summary>
    [Serializable]
    public class ValidationMessage
    {
        #region Class Variables

        private ValidationTypeOption _ValidationType;
        private string _ValidationText = string.Empty;
        /// <summary>
        /// Empty rather than null when the message does not refer to a grid row.
        /// </summary>
        private string _ValidationListId = string.Empty;

        #endregion

        /// <summary>
        /// Represents a single message about a specific page
        /// </summary>
        /// <remarks>This object is not to be used for cell or row-specific messages in a DataGrid</remarks>
        public ValidationMessage()
        {
            
        }

        /// <summary>
        /// Use this constructor when the Message does not refer to a specific row in a grid.
        /// </summary>
        public ValidationMessage(string validationText, ValidationTypeOption validationType)
        {
            _ValidationText = validationText;
            _ValidationType = validationType;
        }

        /// <summary>
        /// Use this constructor when the Message refers to a specific row in a grid.
        /// </summary>
        public ValidationMessage(string validationText, ValidationTypeOption validationType, string validationListId)
        {
            _ValidationText = validationText;
            _ValidationType = validationType;
            _ValidationListId = validationListId;
        }

        public string ValidationText
        {
            get { return _ValidationText; }
            set { _ValidationText = value; }
        }

        public ValidationTypeOption ValidationType
        {
            get { return _ValidationType; }
            set { _ValidationType = value; }
        }

        public string ValidationListId
        {
            get { return _ValidationListId; }
            set { _ValidationListId = value; }
        }
    }
}
