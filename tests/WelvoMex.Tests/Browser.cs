/*
 * Drives the web site over HTTP the way a browser fills in and submits a form. Get and Post each
 * pass their response to Read, which saves the status, the final path after any redirects and the
 * page text. Post then scrapes that saved page for its form fields, lays the caller's name/value
 * pairs over them and posts them back to the saved path. One cookie container lives as long as the
 * Browser, so a session begun by one request carries into the next. Post needs a Get or Post
 * before it, because it reads Html and Path.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace WelvoMex.Tests
{
    /// <summary>
    /// A cookie-keeping client that posts a page's form back with its fields, as a browser does.
    /// </summary>
    internal sealed class Browser : IDisposable
    {
        /// <summary>
        /// Read once from the WebBaseAddress app setting; when that setting is absent, the Uri
        /// constructor throws for every new Browser.
        /// </summary>
        public static readonly string BaseAddress = ConfigurationManager.AppSettings["WebBaseAddress"];

        /// <summary>
        /// An input tag; its quoted attributes may hold a "&gt;".
        /// </summary>
        public const string InputTag = "<input (?:[^>\"]|\"[^\"]*\")*>";
        private readonly HttpClient _Client;

        public Browser(string userAgent = "Mozilla/5.0 (X11; Linux x86_64; rv:120.0) Gecko/20100101 Firefox/120.0")
        {
            _Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
            _Client.BaseAddress = new Uri(BaseAddress);
            _Client.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", userAgent);
        }

        public string Path { get; private set; }

        public string Html { get; private set; }

        public HttpStatusCode Status { get; private set; }

        public string Get(string path)
        {
            return Read(_Client.GetAsync(path).Result);
        }

        /// <summary>
        /// Posts the current page's form: its hidden and text inputs, text areas and selected options, with the
        /// given name/value pairs set over them.
        /// </summary>
        public string Post(params string[] nameValues)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, InputTag))
            {
                string type = Attribute(input.Value, "type");
                string name = Attribute(input.Value, "name");
                // Inputs without a name or a type, or of any other type (checkbox, password,
                // submit), are not sent.
                if (name != null && (type == "hidden" || type == "text"))
                {
                    fields[name] = Attribute(input.Value, "value") ?? string.Empty;
                }
            }
            foreach (Match textArea in Regex.Matches(Html, "<textarea ((?:[^>\"]|\"[^\"]*\")*)>(.*?)</textarea>", RegexOptions.Singleline))
            {
                string name = Attribute(textArea.Groups[1].Value, "name");
                if (name != null)
                {
                    // A browser drops the line break that follows the opening tag.
                    fields[name] = WebUtility.HtmlDecode(Regex.Replace(textArea.Groups[2].Value, "^\r?\n", string.Empty));
                }
            }
            // The pattern needs name to be the select's first attribute. To find the choice, an
            // option needs value as its first attribute with selected right after it.
            foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]*)\".*?</select>", RegexOptions.Singleline))
            {
                Match option = Regex.Match(select.Value, "<option value=\"([^\"]*)\" selected");
                // With no selected option, the first value attribute inside the select is sent,
                // which is the first option's, just as a browser sends its first option.
                fields[select.Groups[1].Value] = option.Success ? option.Groups[1].Value : Attribute(select.Value, "value");
            }
            // nameValues alternates names and values, so Post("Title", "x") sets fields["Title"]
            // to "x" over any scraped value; an odd count throws.
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                fields[nameValues[i]] = nameValues[i + 1];
            }
            return Read(_Client.PostAsync(Path, new FormUrlEncodedContent(fields)).Result);
        }

        public static string Attribute(string tag, string name)
        {
            Match value = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
            return value.Success ? WebUtility.HtmlDecode(value.Groups[1].Value) : null;
        }

        private string Read(HttpResponseMessage response)
        {
            Status = response.StatusCode;
            Path = response.RequestMessage.RequestUri.AbsolutePath;
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        public void Dispose()
        {
            _Client.Dispose();
        }
    }
}
