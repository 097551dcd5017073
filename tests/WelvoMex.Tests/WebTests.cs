/*
 * Drives the running site over HTTP as a browser and a SOAP client would, then checks both the
 * returned pages and the stored data through the business layer. The helpers at the top pull
 * validation messages, grid rows, input values and selected options out of raw HTML with regular
 * expressions, so the tests depend on the markup the controls render. Several tests clear the news
 * table first and fill it with DataTests.Insert, whose third argument sets the active flag and
 * fourth the secured flag, as the grid and form checks show. Web service calls go through
 * CallService, which posts a hand-built SOAP envelope; the disabled-service case runs the service
 * class in a separate domain with an edited configuration file.
 */
using System;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Services.Protocols;
using System.Xml.Linq;
using WelvoMex.SharedLibrary.Enumerations;
using WelvoMex.Web.BusinessLayer;
using WelvoMex.Web.Models;
using WelvoMex.Web.News;
using WelvoMex.Web.WebServices;
using Xunit;

namespace WelvoMex.Tests
{
    /// <summary>
    /// The running program, used over HTTP as a browser or SOAP client uses it.
    /// </summary>
    public class WebTests
    {
        /// <summary>
        /// The grid page path and the name prefixes that the master page's content areas give to
        /// posted form fields; a posted name is built by appending a control ID to one of these
        /// prefixes.
        /// </summary>
        private const string ViewNews = "/News/ViewNews.aspx";
        private const string Form = "ctl00$MainTopContent$";
        private const string ToolBar = "ctl00$ToolBarContent$";
        private const string Grid = "ctl00$MainBottomContent$NewsGrid";
        /// <summary>
        /// Used both as the XML namespace of the request element and as the start of the SOAPAction
        /// header.
        /// </summary>
        private const string Service = "http://GarneNor/WelvoMexWebService/";
        /// <summary>
        /// The validation key the service accepts; any other value is refused with fault number 1.
        /// </summary>
        private const string Key = "WelvoMex-7f3c9a";

        private static string Message(string html)
        {
            // Takes only the first list item with a class followed by a ValidationTitle span, and
            // returns that class and the trimmed title joined by a colon, as in Error: text; it
            // returns null when the page shows no such message.
            Match message = Regex.Match(html, "<li class=\"(\\w+)\">\\s*<span class=\"ValidationTitle\">([^<]*)");
            return message.Success ? message.Groups[1].Value + ": " + message.Groups[2].Value.Trim() : null;
        }

        private static string[] RowIds(string html)
        {
            // Collects the first cell of each row with class rgRow, which holds the news
            // identifier; the paging test's counts of 10, 2 and 12 rely on every data row carrying
            // this class.
            return Regex.Matches(html, "<tr class=\"rgRow\">\\s*<td>(\\d+)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        private static string Row(string html, long newsId)
        {
            // Singleline lets the lazy match cross line breaks and stop at the row's own closing
            // tag; the result is empty when no row has that identifier.
            return Regex.Match(html, "<tr class=\"rgRow\">\\s*<td>" + newsId + "</td>.*?</tr>", RegexOptions.Singleline).Value;
        }

        private static string Field(string html, string name)
        {
            // Single throws when no input, or more than one, carries the full prefixed name, so a
            // missing field fails the test at this point.
            Match input = Regex.Matches(html, Browser.InputTag).Cast<Match>().Single(m => Browser.Attribute(m.Value, "name") == Form + name);
            return Browser.Attribute(input.Value, "value");
        }

        private static string Selected(string html, string name)
        {
            // The prefix contains dollar signs, and Regex.Escape keeps them from being read as
            // anchors.
            Match select = Regex.Match(html, "<select name=\"" + Regex.Escape(Form + name) + "\".*?</select>", RegexOptions.Singleline);
            // An empty string comes back when no option in the list is marked selected.
            return Regex.Match(select.Value, "<option value=\"([^\"]*)\" selected").Groups[1].Value;
        }

        [Fact]
        public void GridListsArticlesAndReportsWhenThereAreNone()
        {
            // The table must be empty for the not-found message to appear.
            DataTests.DeleteAll();
            using (Browser browser = new Browser())
            {
                string empty = browser.Get(ViewNews);
                Assert.Equal("Error: News was not found.  Click the Add News button to create a new news article.", Message(empty));
                // With no rows, neither the edit button nor the grid table is rendered.
                Assert.DoesNotContain("EditButton", empty);
                Assert.DoesNotContain("rgMasterTable", empty);
                // With no rows the details template never built a link, and it is disposed as it is.
                new NewsDetailColumnTemplate().Dispose();

                // Inactive and secured, so the row should show No for active and Yes for secured.
                NewsArticle article = DataTests.Insert("Grid article", new DateTime(2026, 2, 3, 4, 5, 0), false, true);
                string row = Row(browser.Get(ViewNews), article.NewsId);
                Assert.Contains("<td>Grid article</td><td>February 3, 2026 4:05 AM</td><td title=\"Event news\">Event</td>", row);
                // The secured cell's title goes on past the words shown, hence the open-ended
                // pattern; image paths are matched from their tail because their start may vary.
                Assert.Matches("title=\"The news article is secured[^\"]*\" align=\"center\"><img src=\"[^\"]*/Images/CommonImages/Yes.png\"", row);
                Assert.Matches("title=\"The news article is not active.\" align=\"center\"><img src=\"[^\"]*/Images/CommonImages/No.png\"", row);
                // The identifier in the details call sits between HTML-encoded apostrophes inside
                // the attribute.
                Assert.Contains("ShowDetailsForm(&#39;" + article.NewsId + "&#39;)", row);
            }
        }

        [Fact]
        public void AddStoresTheArticleAndInvalidInputStaysOnTheForm()
        {
            using (Browser browser = new Browser())
            {
                browser.Get(ViewNews);
                // Posting the toolbar button's name as __EVENTTARGET raises its click as a
                // postback, which moves to the add and edit page.
                browser.Post("__EVENTTARGET", ToolBar + "AddButton");
                Assert.Equal("/News/NewsAddEdit.aspx", browser.Path);
                // A new form comes with its date already filled.
                Assert.NotEmpty(Field(browser.Html, "DateInput"));

                // An empty title and an 801-character alert text each fail, and both messages
                // appear while the page stays on the form; the alert text field holds the news
                // text.
                string invalid = browser.Post("__EVENTTARGET", Form + "UpdateButton", Form + "TitleText", "",
                    Form + "FeedText", "Feed", Form + "AlertText", new string('a', 801));
                Assert.Equal("/News/NewsAddEdit.aspx", browser.Path);
                Assert.Contains("<span class=\"ValidationTitle\">News title is required</span>", invalid);
                Assert.Contains("<span class=\"ValidationTitle\">The news text must be less than 800 characters</span>", invalid);

                // A random suffix keeps the title unique, so the stored article can be found with
                // Single.
                string title = "Added " + Guid.NewGuid().ToString("N").Substring(0, 8);
                // The alert text is posted URL-escaped and stored unescaped, as the check below
                // shows; category 4 is shown as Outage in the grid.
                string grid = browser.Post("__EVENTTARGET", Form + "UpdateButton", Form + "TitleText", title, Form + "FeedText", "Feed",
                    Form + "AlertText", Uri.EscapeDataString("<b>Down</b> &amp; out"), Form + "CategoryDropDown", "4", Form + "SecuredDropDown", "false");
                Assert.Equal(ViewNews, browser.Path);
                // Only the start of the success message is fixed here.
                Assert.StartsWith("Success: The general news was successfully created.", Message(grid));
                NewsArticle stored = NewsBusiness.GetAllNews().Single(n => n.NewsTitle == title);
                Assert.Contains("<td title=\"Network outage news\">Outage</td>", Row(grid, stored.NewsId));
                Assert.Equal("<b>Down</b> &amp; out", stored.NewsText);
                Assert.False(stored.Secured);
            }
        }

        [Fact]
        public void EditOpensTheFilledFormAndSavesTheChange()
        {
            NewsArticle article = DataTests.Insert("Edit " + Guid.NewGuid().ToString("N").Substring(0, 8), new DateTime(2026, 5, 6, 7, 8, 0), true, false);
            using (Browser browser = new Browser())
            {
                browser.Get(ViewNews);
                // Asking to edit with no identifier in SelectedNewsIdHidden keeps the grid and
                // reports an error.
                Assert.Equal("Error: Please select a news that you would like to edit, before leveraging the Edit Button.",
                    Message(browser.Post("NewsModifiedHidden", "edit")));

                // The hidden fields carry the action and the chosen identifier; with both set, the
                // page opens the filled form.
                string form = browser.Post("NewsModifiedHidden", "edit", "SelectedNewsIdHidden", article.NewsId.ToString(CultureInfo.InvariantCulture));
                Assert.Equal("/News/NewsAddEdit.aspx", browser.Path);
                Assert.Equal(article.NewsTitle, Field(form, "TitleText"));
                Assert.Equal(new DateTime(2026, 5, 6, 7, 8, 0), DateTime.Parse(Field(form, "DateInput"), CultureInfo.InvariantCulture));
                // The feed text sits in a textarea, and its content begins after a line break that
                // follows the opening tag.
                Assert.Contains(">\r\nFeed " + article.NewsTitle + "</textarea>", form);
                // The form shows the stored alert text URL-escaped, the reverse of the unescaping
                // done on save.
                Assert.Equal(Uri.EscapeDataString("<b>Alert</b> text"), Field(form, "AlertText"));
                // These are the inserted article's values: not secured, active, and category 2,
                // which the grid shows as Event.
                Assert.Equal(new[] { "false", "true", "2" }, new[] { Selected(form, "SecuredDropDown"), Selected(form, "ActiveDropDown"), Selected(form, "CategoryDropDown") });

                // Only the title and the category are posted; category 1 is stored as
                // CorporateNews.
                string grid = browser.Post("__EVENTTARGET", Form + "UpdateButton", Form + "TitleText", "Edited title", Form + "CategoryDropDown", "1");
                Assert.Equal(ViewNews, browser.Path);
                Assert.Equal("Success: Changes to the news article were successfully completed.", Message(grid));
                Assert.Contains("<td>Edited title</td>", Row(grid, article.NewsId));
                Assert.Equal(NewsCategory.CorporateNews, NewsBusiness.GetNewsArticle(article.NewsId).NewsCategory);
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedArticle()
        {
            NewsArticle article = DataTests.Insert("Delete " + Guid.NewGuid().ToString("N").Substring(0, 8), DateTime.Now, true, false);
            using (Browser browser = new Browser())
            {
                browser.Get(ViewNews);
                // Deleting with nothing chosen is refused with an error.
                Assert.StartsWith("Error: Please select one or more news articles that you would like to delete",
                    Message(browser.Post("NewsModifiedHidden", "delete")));

                // A single identifier in the hidden field is enough to delete.
                string grid = browser.Post("NewsModifiedHidden", "delete", "SelectedNewsIdHidden", article.NewsId.ToString(CultureInfo.InvariantCulture));
                Assert.Equal("Success: Deletion of one or more news items has successfully completed.", Message(grid));
                Assert.DoesNotContain(article.NewsId.ToString(CultureInfo.InvariantCulture), RowIds(grid));
                // GetNewsArticle returns null once the article is gone.
                Assert.Null(NewsBusiness.GetNewsArticle(article.NewsId));
            }
        }

        [Fact]
        public void CancelAndDirectVisitsReturnToTheGrid()
        {
            using (Browser browser = new Browser())
            {
                // Opening the form directly, without an add or edit request, sends the browser
                // back to the grid.
                browser.Get("/News/NewsAddEdit.aspx");
                Assert.Equal(ViewNews, browser.Path);

                browser.Post("__EVENTTARGET", ToolBar + "AddButton");
                // Cancel leaves the form without saving, even with a title typed.
                browser.Post("__EVENTTARGET", Form + "CancelButton", Form + "TitleText", "Never stored");
                Assert.Equal(ViewNews, browser.Path);
                Assert.DoesNotContain(NewsBusiness.GetAllNews(), n => n.NewsTitle == "Never stored");
            }
        }

        [Fact]
        public void GetDateFillsTheCurrentTime()
        {
            using (Browser browser = new Browser())
            {
                browser.Get(ViewNews);
                // The form shows UTC, whatever the server's time zone (the tests run it away from UTC).
                DateTime prefilled = DateTime.Parse(Field(browser.Post("__EVENTTARGET", ToolBar + "AddButton"), "DateInput"), CultureInfo.InvariantCulture);
                // The window allows two minutes of delay and one minute of clock difference ahead.
                Assert.InRange(prefilled, DateTime.UtcNow.AddMinutes(-2), DateTime.UtcNow.AddMinutes(1));
                // Clearing the date and pressing the get-date button refills it and keeps the
                // browser on the form.
                string form = browser.Post("__EVENTTARGET", Form + "GetDateButton", Form + "DateInput", "");
                Assert.Equal("/News/NewsAddEdit.aspx", browser.Path);
                DateTime filled = DateTime.Parse(Field(form, "DateInput"), CultureInfo.InvariantCulture);
                Assert.InRange(filled, DateTime.UtcNow.AddMinutes(-2), DateTime.UtcNow.AddMinutes(1));
            }
        }

        [Fact]
        public void GridPagesAndChangesItsPageSize()
        {
            DataTests.DeleteAll();
            // Twelve articles make a full first page of ten and a second page of two.
            for (int i = 1; i <= 12; i++)
            {
                DataTests.Insert("Page " + i, new DateTime(2026, 1, i), true, false);
            }
            using (Browser browser = new Browser())
            {
                Assert.Equal(10, RowIds(browser.Get(ViewNews)).Length);

                // The page argument counts from zero, so Page$1 asks for the second page, which is
                // labeled 2.
                string second = browser.Post("__EVENTTARGET", Grid, "__EVENTARGUMENT", "Page$1");
                Assert.Equal(2, RowIds(second).Length);
                Assert.Contains("<span class=\"rgCurrentPage\">2</span>", second);

                // A larger page size puts all twelve rows on one page and returns to the first
                // page.
                string twenty = browser.Post("__EVENTTARGET", Grid, "__EVENTARGUMENT", "PageSize$20");
                Assert.Equal(12, RowIds(twenty).Length);
                Assert.Contains("<span class=\"rgCurrentPage\">1</span>", twenty);
                Assert.Contains("<option value=\"20\" selected=\"selected\"", twenty);
            }
        }

        [Fact]
        public void FeedsHoldExactlyTheirArticles()
        {
            DataTests.DeleteAll();
            // This article is active, not secured and has a link; InsertNews returns true on
            // success.
            Assert.True(NewsBusiness.InsertNews("Public", "Text", "Public feed", new DateTime(2010, 1, 1, 10, 0, 0), "http://example.org/p", true, false, NewsCategory.NetworkOutage));
            // This article is active and secured, and the inactive one below belongs in neither
            // feed.
            DataTests.Insert("Secured", new DateTime(2010, 1, 2), true, true);
            DataTests.Insert("Inactive", new DateTime(2010, 1, 3), false, false);
            long publicId = NewsBusiness.GetAllNews().Single(n => n.NewsTitle == "Public").NewsId;

            using (Browser browser = new Browser())
            {
                // A leading byte-order mark is trimmed because XDocument.Parse refuses any text
                // before the XML declaration.
                XElement[] items = XDocument.Parse(browser.Get("/RSSFeed.aspx").TrimStart('\uFEFF')).Descendants("item").ToArray();
                Assert.Single(items);
                // The title carries the category name in parentheses, the date is in RSS form, and
                // the guid is the news identifier.
                Assert.Equal(new[] { "Public (Network Outage)", "Public feed", "http://example.org/p", "Fri, 01 Jan 2010 10:00:00 GMT", publicId.ToString(CultureInfo.InvariantCulture) },
                    new[] { "title", "description", "link", "pubDate", "guid" }.Select(name => (string)items[0].Element(name)));

                XElement[] privateItems = XDocument.Parse(browser.Get("/PrivateRSSFeed.aspx").TrimStart('\uFEFF')).Descendants("item").ToArray();
                // The private feed adds secured articles and lists the newer one first.
                Assert.Equal(new[] { "Secured (Event)", "Public (Network Outage)" }, privateItems.Select(item => (string)item.Element("title")));
                // The secured article from DataTests.Insert gets no link element.
                Assert.Null(privateItems[0].Element("link"));
            }
        }

        private static XElement CallService(string method, string arguments, out HttpStatusCode status)
        {
            // The envelope is built by hand, and the arguments go in as raw XML, so callers pass
            // ready-formed elements.
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + method + " xmlns=\"" + Service + "\">" + arguments + "</" + method + "></soap:Body></soap:Envelope>";
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage response;
                // Counts retries: with the loop condition at most three requests go out, only a
                // 502 Bad Gateway causes another, and the content is built anew on each attempt so
                // no attempt reuses one already sent.
                int attempt = 0;
                do
                {
                    // Mono's FastCGI host now and then drops a fault response (nginx answers 502
                    // Bad Gateway, the host logs a thread-abort error); such a call is sent once more.
                    StringContent content = new StringContent(envelope, Encoding.UTF8, "text/xml");
                    // The quoted SOAPAction header is the service namespace followed by the method
                    // name.
                    content.Headers.Add("SOAPAction", "\"" + Service + method + "\"");
                    response = client.PostAsync(Browser.BaseAddress + "/WebServices/WelvoMexWebService.asmx", content).Result;
                }
                while (response.StatusCode == HttpStatusCode.BadGateway && ++attempt < 3);
                // The status reported is that of the last attempt; the body is parsed as XML
                // whatever the status, since faults arrive as a 500 with an XML envelope.
                status = response.StatusCode;
                return XElement.Parse(response.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void WebServiceReturnsNewsTablesAndFaults()
        {
            DataTests.DeleteAll();
            NewsArticle older = DataTests.Insert("Service older", new DateTime(2026, 4, 1), true, false);
            NewsArticle latest = DataTests.Insert("Service latest", new DateTime(2026, 4, 2), true, true);
            HttpStatusCode status;
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            XNamespace service = Service;

            // Lists the NewsTitle of each NewsTable row in a service result.
            Func<XElement, string[]> titles = result => result.Descendants("NewsTable").Select(row => (string)row.Element("NewsTitle")).ToArray();
            // Of the two articles, only the newer is returned as latest and only the older as
            // previous.
            Assert.Equal(new[] { "Service latest" }, titles(CallService("GetLatestNews", "<validationKey>" + Key + "</validationKey>", out status)));
            Assert.Equal(new[] { "Service older" }, titles(CallService("GetPreviousNews", "<validationKey>" + Key + "</validationKey>", out status)));
            XElement article = CallService("GetNewsArticle", "<validationKey>" + Key + "</validationKey><newsId>" + older.NewsId + "</newsId>", out status);
            Assert.Equal(HttpStatusCode.OK, status);
            // The service returns the date in the standard display format.
            Assert.Equal("April 1, 2026 12:00 AM", (string)article.Descendants("NewsDate").Single());

            XElement wrongKey = CallService("GetLatestNews", "<validationKey>wrong</validationKey>", out status);
            // A wrong key gives HTTP 500 with a client fault; its detail, in the service
            // namespace, holds the message and error number 1.
            Assert.Equal(HttpStatusCode.InternalServerError, status);
            Assert.Equal("soap:Client", (string)wrongKey.Descendants("faultcode").Single());
            Assert.Equal("The validation could not be validated with the values that were passed in.", (string)wrongKey.Descendants(service + "ErrorMessage").Single());
            Assert.Equal("1", (string)wrongKey.Descendants(service + "ErrorNumber").Single());

            // An invalid identifier comes back as a client fault carrying the business layer's
            // validation message inside a full SOAP body.
            XElement invalidId = CallService("GetNewsArticle", "<validationKey>" + Key + "</validationKey><newsId>0</newsId>", out status);
            Assert.Equal("soap:Client", (string)invalidId.Descendants("faultcode").Single());
            Assert.Equal("News identifier is required.", (string)invalidId.Descendants(service + "ErrorMessage").Single());
            Assert.NotNull(invalidId.Element(soap + "Body"));
        }

        [Fact]
        public void DisabledWebServiceGivesAServerFault()
        {
            // A copy of the test configuration with UseWebService switched off is written to a
            // temporary file.
            string settings = Path.GetTempFileName();
            File.WriteAllText(settings, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
                .Replace("key=\"UseWebService\" value=\"true\"", "key=\"UseWebService\" value=\"false\""));
            // Isolated.Run loads that file as the configuration of a new domain, where the service
            // class is called directly, not over HTTP.
            string fault = Isolated.Run(() =>
            {
                try
                {
                    new WelvoMexWebService().GetPreviousNews(Key);
                    return "no fault";
                }
                catch (SoapException exception)
                {
                    // Reduces the fault to its code name and the joined text of its detail
                    // elements.
                    return exception.Code.Name + ": " + exception.Detail.InnerText;
                }
            }, settings);
            File.Delete(settings);
            // The detail text joins error number 1, the message and the method name with no
            // separators.
            Assert.Equal("Server: 1The web service is not enabled.GetPreviousNews", fault);
        }

        [Fact]
        public void OldInternetExplorerGetsItsStylesheetAndIcons()
        {
            // An Internet Explorer 6 user agent gets the IE6 stylesheet and .ico images in place
            // of the .png ones.
            using (Browser ie6 = new Browser("Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)"))
            {
                string page = ie6.Get(ViewNews);
                Assert.Contains("/WelvoMexIE6.css\"", page);
                Assert.Contains("src=\"/News/ViewNews/PageTitle.ico\"", page);
                Assert.Contains("ButtonImages/AddButton.ico\"", page);
            }
            using (Browser current = new Browser())
            {
                string page = current.Get(ViewNews);
                Assert.Contains("/WelvoMex.css\"", page);
                Assert.Contains("src=\"/News/ViewNews/PageTitle.png\"", page);
            }
        }

        [Fact]
        public void MasterPageShowsBannerTitleAndLinksThatResolve()
        {
            using (Browser browser = new Browser())
            {
                string page = browser.Get(ViewNews);
                Assert.Contains("<div class=\"Banner\">&nbsp;You are logged in as: ", page);
                // Carriage returns are removed so the title check holds whatever line endings the
                // page uses.
                Assert.Contains("<title>\n\tWelvoMex - All News\n</title>", page.Replace("\r", ""));
                Assert.Contains("<span class=\"PageTitle\">WelvoMex - All News</span>", page);

                // Script, stylesheet and image links are resolved against the page address, so
                // relative ones become site paths; links with a fragment are skipped, and each
                // path is kept once.
                string[] links = Regex.Matches(page, "(?:src|href)=\"([^\"#]+\\.(?:js|css|png))\"").Cast<Match>()
                    .Select(m => new Uri(new Uri(Browser.BaseAddress + ViewNews), m.Groups[1].Value).AbsolutePath).Distinct().ToArray();
                Assert.Contains("/Scripts/WelvoMex.js", links);
                Assert.Contains("/Scripts/ViewNews.js", links);
                Assert.Contains("/Scripts/Main100Height.js", links);
                Assert.Contains("/Scripts/jquery-ui.min.js", links);
                foreach (string link in links)
                {
                    browser.Get(link);
                    // The link is passed as the failure message, so a broken one is named.
                    Assert.True(browser.Status == HttpStatusCode.OK, link);
                }
            }
        }
    }
}
