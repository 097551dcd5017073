using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Reflection;
using System.Text;
using Telerik.Web.UI;
using System.Collections.Generic;
using WelvoMex.SharedLibrary;
using WelvoMex.Web.BusinessLayer;
using WelvoMex.Web.WebLibrary;
using WelvoMex.Web.Models;

namespace WelvoMex.Web
{
    /// <summary>
    /// PrivateRSSFeed class
    /// </summary>
    public class PrivateRSSFeed : System.Web.UI.Page
    {
        /// <summary>
        /// get assembly name
        /// </summary>
        private string AssemblyTitle
        {
            get
            {
                // Reads attributes declared on the assembly containing this page; with inherit
                // false, only attributes set directly on it count.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    System.Reflection.AssemblyTitleAttribute titleAttribute;
                    titleAttribute = (System.Reflection.AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        /// <summary>
        /// get assembly description
        /// </summary>
        private string AssemblyDescription
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // A missing attribute yields an empty element text instead of leaving the element
                // out.
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        /// <summary>
        /// get assembly copyright
        /// </summary>
        private string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Clearing first discards anything already buffered, so the XML declaration is the
            // first output the client gets.
            Response.Clear();
            Response.ContentType = "application/rss+xml";

            // Writes UTF-8 bytes directly to the output stream, with no indentation option set.
            XmlTextWriter xmlWriter = new XmlTextWriter(Response.OutputStream, Encoding.UTF8);
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("rss");
            xmlWriter.WriteAttributeString("version", "2.0");
            // Declares the atom prefix used by the atom:link element written below.
            xmlWriter.WriteAttributeString("xmlns:atom", "http://www.w3.org/2005/Atom");

            xmlWriter.WriteStartElement("channel");

            xmlWriter.WriteElementString("title", "C² Alert");
            xmlWriter.WriteElementString("link", SecureBase.GetSecureBase() + "/RSSFeed.aspx");
            xmlWriter.WriteElementString("description", AssemblyDescription);
            xmlWriter.WriteElementString("copyright", AssemblyCopyright);

            xmlWriter.WriteStartElement("atom:link");
            xmlWriter.WriteAttributeString("href", SecureBase.GetSecureBase() + "/PrivateRSSFeed.aspx");
            xmlWriter.WriteAttributeString("rel", "self");
            xmlWriter.WriteAttributeString("type", "application/rss+xml");
            xmlWriter.WriteEndElement();

            IList<NewsArticle> allNews = null;
            allNews = NewsBusiness.GetRSSNews();
            // A null list still produces a well-formed channel, just with no items.
            if (allNews != null)
            {
                string newsTypeText = "";

                foreach (NewsArticle currentNews in allNews)
                {
                    newsTypeText = WelvoMex.SharedLibrary.News.GetNewsCategory(currentNews.NewsCategory);
                    xmlWriter.WriteStartElement("item");

                    // The category goes in parentheses, e.g. title Outage with category text Alert
                    // gives "Outage (Alert)".
                    xmlWriter.WriteElementString("title", currentNews.NewsTitle + " (" + newsTypeText + ")");
                    xmlWriter.WriteElementString("description", currentNews.NewsRSSText);
                    // The link element is optional per item and is written only for a non-empty
                    // link.
                    if (!string.IsNullOrEmpty(currentNews.NewsLink))
                    {
                        xmlWriter.WriteElementString("link", currentNews.NewsLink);
                    }

                    xmlWriter.WriteElementString("pubDate", DateFormat.ConvertDateTimeToRSSFormat(currentNews.NewsDate));

                    // The guid carries the id formatted with invariant culture and isPermaLink
                    // false, since the id is not a URL.
                    xmlWriter.WriteStartElement("guid");
                    xmlWriter.WriteAttributeString("isPermaLink", "false");
                    xmlWriter.WriteString(currentNews.NewsId.ToString(CultureInfo.InvariantCulture));
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndElement();
                }
            }

            // These two calls close channel and then rss before the document is ended.
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();

            // Flush before Close so every buffered byte reaches the response stream.
            xmlWriter.Flush();
            xmlWriter.Close();

            // Response.End stops further page processing, so no page markup is appended after the
            // feed.
            Response.End();
        }
    }
}
