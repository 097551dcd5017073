using System.Web.UI;

namespace WelvoMex.Web.Controls
{
    /// <summary>
    /// Shows the page's title text and icon.
    /// </summary>
    public class PageTitle : UserControl
    {
        /// <summary>
        /// The title text.
        /// </summary>
        public string PageTitleText { get; set; }

        /// <summary>
        /// The alternate text of the icon.
        /// </summary>
        public string ImageAltText { get; set; }

        /// <summary>
        /// The site-rooted address of the icon.
        /// </summary>
        public string ImageSourceText { get; set; }
    }
}
