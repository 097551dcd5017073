/*
 * Sets up each new session by setting a 60-minute timeout, storing an empty ValidationMessage list
 * under "PageMessage" and running a browser check. The check reads Request.Browser and builds one
 * pipe-separated string from resource texts, one for each unsupported browser name or version and
 * each missing capability, then appends the browser's name and version. It stores that string in
 * Session["BrowserProblems"] only when it is non-empty. It also sets
 * Session["ConvertImageFileName"], which is true only for Internet Explorer below version 7. The
 * other application and session handlers are empty.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using WelvoMex.Web.BusinessLayer;
using WelvoMex.SharedLibrary;
using WelvoMex.Web.Models;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Threading;
using System.Transactions;

namespace WelvoMex.Web
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// Each check that fails sets hasProblem and adds its resource text to messageText, putting
        /// a "|" before it unless messageText is still empty, so the parts keep the order of the
        /// checks.
        /// </summary>
        private void CheckForBrowserProblems()
        {
            HttpBrowserCapabilities browser = null;
            Version ecmaScriptVersion = null;
            string messageText = string.Empty;

            //Get incominng browser name and version
            browser = Request.Browser;

            //Initialize variables
            bool hasProblem = false;
            // This is reset on every new session, so it is true only when the IE branch below
            // finds a major version under 7.
            Session["ConvertImageFileName"] = false;

            // Only the name and version checks are inside this try. An exception there adds the
            // browser-type error text and lets the later capability checks still run.
            try
            {
                //Check for browsers that do not support this application
                if (browser.Browser != "IE" && browser.Browser != "Firefox" && browser.Browser != "Safari")
                {
                    hasProblem = true;
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        messageText += "|" + WebResources.Global_BrowserSupport;
                    }
                    else
                    {
                        messageText += WebResources.Global_BrowserSupport;
                    }
                }

                //Check for browser versions that do not support this application
                if (browser.Browser == "IE")
                {
                    if (browser.MajorVersion < 6)
                    {
                        hasProblem = true;
                        if (!string.IsNullOrEmpty(messageText))
                        {
                            messageText += "|" + WebResources.Global_IEBrowserVersion;
                        }
                        else
                        {
                            messageText = WebResources.Global_IEBrowserVersion;
                        }
                    }

                    // This check is separate from the version-problem test above. IE 6 is not
                    // flagged as a problem but gets image conversion, while IE 5 gets both the
                    // version message and the conversion flag.
                    if (browser.MajorVersion < 7)
                    {
                        Session["ConvertImageFileName"] = true;
                    }
                }
                if (browser.Browser == "Firefox")
                {
                    if (browser.MajorVersion < 3)
                    {
                        hasProblem = true;
                        if (!string.IsNullOrEmpty(messageText))
                        {
                            messageText += "|" + WebResources.Global_MozillaBrowserVersion;
                        }
                        else
                        {
                            messageText = WebResources.Global_MozillaBrowserVersion;
                        }
                    }
                }
                if (browser.Browser == "Safari")
                {
                    if (browser.MajorVersion < 5)
                    {
                        hasProblem = true;
                        if (!string.IsNullOrEmpty(messageText))
                        {
                            messageText += "|" + WebResources.Global_SafariBrowserVersion;
                        }
                        else
                        {
                            messageText = WebResources.Global_SafariBrowserVersion;
                        }
                    }
                }
            }
            catch
            {
                hasProblem = true;

                if (!string.IsNullOrEmpty(messageText))
                {
                    messageText += "|" + WebResources.Global_BrowserTypeError;
                }
                else
                {
                    messageText = WebResources.Global_BrowserTypeError;
                }
            }
            // The cookie, script, table and frame checks run for every browser, including
            // unrecognised ones.
            if (!browser.Cookies)
            {
                hasProblem = true;
                if (!string.IsNullOrEmpty(messageText))
                {
                    messageText += "|" + WebResources.Global_BrowserCookieError;
                }
                else
                {
                    messageText = WebResources.Global_BrowserCookieError;
                }
            }
            ecmaScriptVersion = browser.EcmaScriptVersion;
            // A reported ECMAScript major version of 0 is treated as having no usable JavaScript.
            if (ecmaScriptVersion.Major < 1)
            {
                hasProblem = true;
                if (!string.IsNullOrEmpty(messageText))
                {
                    messageText += "|" + WebResources.Global_JavaScriptError;
                }
                else
                {
                    messageText = WebResources.Global_JavaScriptError;
                }
            }
            if (!browser.Tables)
            {
                hasProblem = true;
                if (!string.IsNullOrEmpty(messageText))
                {
                    messageText += "|" + WebResources.Global_TableError;
                }
                else
                {
                    messageText = WebResources.Global_TableError;
                }
            }
            if (!browser.Frames)
            {
                hasProblem = true;
                if (!string.IsNullOrEmpty(messageText))
                {
                    messageText += "|" + WebResources.Global_FramesError;
                }
                else
                {
                    messageText = WebResources.Global_FramesError;
                }
            }

            // For example, Firefox 2.0 with frames unsupported produces the Firefox version text,
            // then "|" and the frames text, then "|" and the web-browser label followed by
            // "Firefox 2.0".
            if (hasProblem)
            {
                if (!string.IsNullOrEmpty(messageText))
                {
                    messageText += "|" + WebResources.Global_WebBrowser + browser.Browser + " " + browser.MajorVersion + "." + browser.MinorVersion;
                }
                else
                {
                    messageText = WebResources.Global_WebBrowser + browser.Browser + " " + browser.MajorVersion + "." + browser.MinorVersion;
                }
            }

            // When no check fails, the key is never written, so later reads of "BrowserProblems"
            // get null rather than an empty string.
            if (!string.IsNullOrEmpty(messageText))
            {
                Session["BrowserProblems"] = messageText;
            }
        }

        /// <summary>
        /// Session_Start is the only caller, so this runs once per session.
        /// </summary>
        private void CreateNewSession()
        {
            //Initialize Session variables
            Session.Timeout = 60;

            // Starting with an empty list lets code that reads "PageMessage" add to it without
            // first checking for null.
            Session["PageMessage"] = new List<ValidationMessage>();

            // This runs after the session values above are set, and it reads the current request's
            // browser capabilities.
            CheckForBrowserProblems();
        }

        protected void Application_Start(object sender, EventArgs e)
        {

        }

        protected void Session_Start(object sender, EventArgs e)
        {
            CreateNewSession();
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
  
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
