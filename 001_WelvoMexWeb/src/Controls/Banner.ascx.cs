/*
 * User control that writes a "logged in as" line into its LoggedInAsText literal on every request.
 * The line is built from a resource label and the current page user's identity name. Page_Load
 * drives SetLoggedInAs, which recomputes both exposed strings from scratch. Setting ShowLoggedInAs
 * to false before that runs leaves both strings and the literal empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using WelvoMex.Web.WebLibrary;

namespace WelvoMex.Web.Controls
{
    public partial class Banner : System.Web.UI.UserControl
    {
        #region Private Variables
        private string _LoggedInAsUser = string.Empty;
        /// <summary>
        /// Defaults to true, so the user line appears unless a page or markup turns it off.
        /// </summary>
        private bool _ShowLoggedInAs = true;
        private string _LoggedInAsUserText = string.Empty;
        #endregion

        #region Constructors, Destructors, Loaders
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both branches call SetLoggedInAs, so the text is rebuilt on the first request and on
            // every postback.
            if (!Page.IsPostBack)
            {
                SetLoggedInAs();
            }
            else
            {
                SetLoggedInAs();
            }

        }
        #endregion
        #region Public Properties
        public string LoggedInAsUserText
        {
            get
            {
                return _LoggedInAsUserText;
            }
        }
        public string LoggedInAsUser
        {
            get
            {
                return _LoggedInAsUser;
            }
        }
        public bool ShowLoggedInAs
        {
            get
            {
                return _ShowLoggedInAs;
            }
            set
            {
                _ShowLoggedInAs = value;
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// This method sets the logged in as text.
        /// </summary>
        public void SetLoggedInAs()
        {
            // make sure text is empty
            LoggedInAsText.Text = string.Empty;
            // Resetting both fields first means a call with ShowLoggedInAs false clears text left
            // by an earlier call.
            _LoggedInAsUser = string.Empty;
            _LoggedInAsUserText = string.Empty;
            if (_ShowLoggedInAs)
            {
                // If the resource reads "Logged in as" and the user is "user1", this gives "Logged
                // in as user1".
                _LoggedInAsUserText = WebResources.Banner_LoggedInText + " " + Page.User.Identity.Name;
                // The identity name is concatenated without HTML encoding and written into a
                // Literal; the leading &nbsp; is markup, so LoggedInAsUser is HTML while
                // LoggedInAsUserText is plain.
                _LoggedInAsUser = "&nbsp;" + _LoggedInAsUserText;
            }

            LoggedInAsText.Text = _LoggedInAsUser;
        }
        #endregion
    }
}
