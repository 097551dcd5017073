using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Text;
using System.Timers;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Reflection;
using System.IO;
using System.Xml;
using WelvoMex.Web.BusinessLayer;
using WelvoMex.Web.Models;
using WelvoMex.SharedLibrary;

namespace WelvoMex.Web
{
    public partial class RSSFeed : System.Web.UI.Page
    {
        #region Assembly Helper Functions

        string AssemblyTitle
        {
            get
            {
                // Get all Title attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // If there is at least one Title attribute
                if (attributes.Length > 0)
                {
                    // Select the first one
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // If it is not an empty string, return it
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the assembly file name
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        string AssemblyDescription
        {
            get
            {
                // Get all Description attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // If there aren't any Description attributes, return an empty string
                if (attributes.Length == 0)
                {
                    return "";
                }
                // If there is a Description attribute, return its value
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        string AssemblyCopyright
        {
            get
            {
                // Get all Copyright attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                // If there aren't any Copyright attributes, return an empty string
                if (attributes.Length == 0)
                {
                    return "";
                }
                // If there is a Copyright attribute, return its value
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }
        #endregion

        /// <summary>
        /// Writes the whole response as an RSS 2.0 document and ends the request, so no page markup
        /// follows the feed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Send output as MIME type application/rss+xml
            Response.Clear();
            // Set after Response.Clear so the feed is the only content sent with this type.
            Response.ContentType = "application/rss+xml";

            //Create XML writer
            XmlTextWriter rssWriter = new System.Xml.XmlTextWriter(Response.OutputStream, Encoding.UTF8);
            rssWriter.WriteStartDocument();
            rssWriter.WriteStartElement("rss");
            rssWriter.WriteAttributeString("version", "2.0");
            // Declares the atom prefix used by the atom:link element below.
            rssWriter.WriteAttributeString("xmlns:atom", "http://www.w3.org/2005/Atom");
            rssWriter.WriteStartElement("channel");

            //Write standard RSS elements and attributes
            rssWriter.WriteElementString("title", "C² Alert");
            // The feed's own address is built from the secure base, so link and atom:link always
            // point to the same place.
            rssWriter.WriteElementString("link", SecureBase.GetSecureBase() + "/RSSFeed.aspx");
            rssWriter.WriteElementString("description", AssemblyDescription);
            rssWriter.WriteElementString("copyright", AssemblyCopyright);

            //Create atom link so RSS readers can find this feed
            rssWriter.WriteStartElement("atom:link");
            rssWriter.WriteAttributeString("href", SecureBase.GetSecureBase() + "/RSSFeed.aspx");
            // rel="self" tells RSS readers that the href is the address of this feed.
            rssWriter.WriteAttributeString("rel", "self");
            rssWriter.WriteAttributeString("type", "application/rss+xml");
            rssWriter.WriteEndElement();

            //Load data from database
            IList<NewsArticle> newsArticles = null;

            //Get news articles
            newsArticles = NewsBusiness.GetPublicRSSNews();

            //Use data to populate file
            if (newsArticles != null)
            {
                string newsCategoryName = string.Empty;
                // Items are written in the order the business layer returns them; a null list
                // gives a channel with no items.
                foreach (NewsArticle newsArticle in newsArticles)
                {
                    newsCategoryName = WelvoMex.SharedLibrary.News.GetNewsCategory(newsArticle.NewsCategory);

                    //Start a new RSS item
                    rssWriter.WriteStartElement("item");

                    //Standard fields
                    rssWriter.WriteElementString("title", newsArticle.NewsTitle + " (" + newsCategoryName + ")");
                    rssWriter.WriteElementString("description", newsArticle.NewsRSSText);
                    // The link element is optional in an RSS item, so it is left out rather than
                    // written empty.
                    if (!string.IsNullOrEmpty(newsArticle.NewsLink))
                    {
                        rssWriter.WriteElementString("link", newsArticle.NewsLink);
                    }
                    // RSS expects pubDate in its own date format, not the server's culture format.
                    rssWriter.WriteElementString("pubDate", DateFormat.ConvertDateTimeToRSSFormat(newsArticle.NewsDate));

                    //Use the news id as a unique, non-permanent link identifier
                    rssWriter.WriteStartElement("guid");
                    // isPermaLink is false because the id alone is not a usable address.
                    rssWriter.WriteAttributeString("isPermaLink", "false");
                    // Invariant culture keeps the id digits free of culture-specific formatting,
                    // so the guid stays the same on every server.
                    rssWriter.WriteString(newsArticle.NewsId.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    rssWriter.WriteEndElement();

                    //Close the RSS item XML element
                    rssWriter.WriteEndElement();
                }
            }

            //End the RSS feed XML element
            rssWriter.WriteEndElement();

            //End the top-level XML element
            rssWriter.WriteEndElement();

            //Close the XML file
            rssWriter.WriteEndDocument();

            //Write contents of file
            rssWriter.Flush();

            //Close file
            rssWriter.Close();

            //Release resources
            Response.End();

        }
    }
}
