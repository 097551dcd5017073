/*
 * Builds a grid column cell holding a link that opens a client-side details form for that row's
 * news article rather than navigating. InstantiateIn creates the link and hooks its DataBinding,
 * and the handler fills in the article id once the row is bound.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;

using WelvoMex.Web.Models;

namespace WelvoMex.Web.News
{
    /// <summary>
    /// This Template class is used by the NewsSchema.xml
    /// </summary>
    public class NewsDetailColumnTemplate : ITemplate, IDisposable
    {
        /// <summary>
        /// Holds only the link made by the latest InstantiateIn call; each call replaces it, so
        /// Dispose reaches that one link alone.
        /// </summary>
        private HyperLink _DetailLink;

        
        public NewsDetailColumnTemplate()
        {
        }

        public HyperLink DetailLink
        {
            get { return _DetailLink; }
            set { _DetailLink = value; }
        }

        public void InstantiateIn(Control container)
        {
            _DetailLink = new HyperLink();
            _DetailLink.ID = "DetailLink";
            _DetailLink.CssClass = "GridLink";
            _DetailLink.Text = WebResources.ViewNews_NewsDetailsColumnText;
            _DetailLink.ToolTip = WebResources.ViewNews_NewsDetailsColumnToolTip;
            // The link is filled in when the grid binds the row, because the article is not known
            // while the template is instantiated.
            _DetailLink.DataBinding += new EventHandler(DetailLinkDataBinding);
            if (container != null)
            {
                container.Controls.Add(_DetailLink);
            }
        }

        protected void DetailLinkDataBinding(object sender, EventArgs e)
        {
            HyperLink detailLink = (HyperLink) sender;
            // These casts require the link to sit directly in a GridDataItem whose DataItem is a
            // NewsArticle; any other container or data type throws InvalidCastException.
            GridDataItem dataItem = (GridDataItem)detailLink.NamingContainer;
            NewsArticle currentNewsArticle = (NewsArticle)dataItem.DataItem; 
            // With '#' as the target, the onclick returns the script's result, so a false return
            // stops the browser from following the link.
            detailLink.NavigateUrl = "#";
            detailLink.Attributes["onclick"] = "return ShowDetailsForm('" + currentNewsArticle.NewsId + "');";
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _DetailLink != null)
            {
                _DetailLink.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
