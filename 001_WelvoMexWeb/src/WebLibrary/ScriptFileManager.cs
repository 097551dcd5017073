using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace WelvoMex.Web.WebLibrary
{
    /// <summary>
    ///  This class takes care of creating the header script
    ///  and style elements in a dynamic fashion.
    /// </summary>
    public sealed class ScriptFileManager
    {
        private ScriptFileManager()
        {
        }

        /// <summary>
        /// This method adds a script file to a web page.
        /// </summary>
        /// <param name="pageControls">The control collection of the web page.
        /// Pass in Page.Header.Controls</param>
        /// <param name="virtualPath">The virtual path of the javascript file.</param>
        /// <param name="scriptFile">The javascript file to add.</param>
        public static void AddScriptFile(ControlCollection pageControls , string virtualPath, 
            string scriptFile)
        {
            if (pageControls == null) { return; }
            // virtualPath is only checked for being non-empty; it is never combined into the
            // emitted src, which uses scriptFile alone.
            if (string.IsNullOrEmpty(virtualPath)) { return; }
            if (string.IsNullOrEmpty(scriptFile)) { return; }

            HtmlGenericControl js = null;


            try
            {
                js = new HtmlGenericControl("script");

                // set attributes to script file
                js.Attributes.Add("type", "text/javascript");
                // scriptFile is written as given, so the caller must pass a URL that resolves from
                // the page.
                js.Attributes.Add("src", scriptFile);

                // add script to the head section
                pageControls.Add(js);
            }
            finally
            {
                if (js != null)
                {
                    // The control is disposed right after being added to the header, in the
                    // finally block, so it is disposed even when Add throws.
                    js.Dispose();
                }
            }
        }



        /// <summary>
        /// This method adds a style file to a web page.
        /// </summary>
        /// <param name="pageControls">The control collection of the web page.
        /// Pass in Page.Header.Controls</param>
        /// <param name="virtualPath">The virtual path of the style file.</param>
        /// <param name="styleFile">The style file to add.</param>
        public static void AddStyleFile(ControlCollection pageControls, string virtualPath, 
            string styleFile)
        {
            if (pageControls == null) { return; }
            // As with scripts, virtualPath only gates the call; href uses styleFile as passed.
            if (string.IsNullOrEmpty(virtualPath)) { return; }
            if (string.IsNullOrEmpty(styleFile)) { return; }

            HtmlGenericControl css = null;


            try
            {
                // HtmlGenericControl renders link with a separate closing tag rather than
                // self-closing.
                css = new HtmlGenericControl("link");

                // set attributes to css file
                css.Attributes.Add("rel", "stylesheet");
                css.Attributes.Add("type", "text/css");
                css.Attributes.Add("href", styleFile);

                // add link to the head section
                pageControls.Add(css);
            }
            finally
            {
                if (css != null)
                {
                    // Disposed after being added to the header, same as the script control.
                    css.Dispose();
                }
            }
        }
    }
}
