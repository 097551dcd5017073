using System.Web;
using WelvoMex.SharedLibrary.Enumerations;
using Microsoft.Security.Application;

namespace WelvoMex.SharedLibrary
{
   /// <summary>
   /// This is used to encode text from the website
   /// </summary>
   public sealed class EncodeText
   {
      /// <summary>
      /// Don't allow an instance of this class
      /// </summary>
      private EncodeText()
      {

      }

      /// <summary>
      /// This method is used to encode text from the web site that should be shown directly to 
      /// the user as HTML code.
      /// </summary>
      /// <param name="htmlText">htmlText</param>
      /// <returns>string</returns>
      public static string EncodeHtmlText(string htmlText)
      {
         string encodedText = string.Empty;

         // Null and empty input both return an empty string, so callers never receive null.
         if (!string.IsNullOrEmpty(htmlText))
         {
            // Encoding turns markup into displayable text, so "<b>" is shown literally rather than
            // rendered.
            encodedText = AntiXss.HtmlEncode(htmlText);
         }

         return encodedText;
      }
   }
}
