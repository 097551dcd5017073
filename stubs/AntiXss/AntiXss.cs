// Stand-in for the AntiXSS library (Microsoft.Security.Application), which no package registry
// here serves. Only the member the project calls is present; it hands on to System.Web's encoder.
using System.Web;

namespace Microsoft.Security.Application
{
    /// <summary>
    /// Encodes text for safe output in HTML.
    /// </summary>
    public static class AntiXss
    {
        /// <summary>
        /// Encodes the input so that it shows as text, not markup, in an HTML page.
        /// </summary>
        public static string HtmlEncode(string input)
        {
            return HttpUtility.HtmlEncode(input);
        }
    }
}
