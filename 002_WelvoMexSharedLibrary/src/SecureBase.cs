using System.Globalization;
using System.Web;

namespace WelvoMex.SharedLibrary
{
   /// <summary>
   /// This class will allow for the creation of a secure HTTP base
   /// that can be used to move from an http page to an ssl page.
   /// </summary>
   public sealed class SecureBase
   {
      /// <summary>
      /// Don't allow an instance of this class
      /// </summary>
      private SecureBase()
      {

      }

      /// <summary>
      /// The create secure http base method is used to create the base
      /// string that contains all of the information that is necessary
      /// for a given secure HTTP website including http:// or https:// 
      /// as well as the website name. This base can then be used to 
      /// append onto additional items that are necessary for a complete
      /// URL address.
      /// </summary>  
      /// <returns>string</returns>
      public static string GetSecureBase()
      {
         //The secure base is initially empty
         string appName = string.Empty;

         //To find the current application path we can just get the Request.ApplicationPath.
         appName = HttpContext.Current.Request.ApplicationPath;

         //Check to make sure that the appName does not end with a slash
         if (appName.Substring(appName.Length - 1, 1) == "/")
         {
            // Removing the trailing slash lets callers append paths that start with "/". A root
            // ApplicationPath of "/" becomes "", while "/app/" becomes "/app".
            appName = appName.Substring(0, appName.Length - 1);
         }

         //Next we will need to get the full application name.
         string applicationAddress = string.Empty;


         // Int32.ToString never returns null, so in practice only ports 80 and 443 leave the port
         // out. Any other port, such as 8080, gives "host:8080/app".
         if (HttpContext.Current.Request.Url.Port.ToString(CultureInfo.InvariantCulture) == null
            || HttpContext.Current.Request.Url.Port.ToString(CultureInfo.InvariantCulture) == "80" 
            || HttpContext.Current.Request.Url.Port.ToString(CultureInfo.InvariantCulture) == "443")
         {
            // The default ports are omitted whatever the scheme, so https on port 80 also yields
            // no port.
            applicationAddress = HttpContext.Current.Request.Url.Host + appName;
         }
         else
         {
            applicationAddress = HttpContext.Current.Request.Url.Host
               + ":" + HttpContext.Current.Request.Url.Port + appName;
         }

         //The secure http base we return contains the scheme http or https
         //and the application name together.
         string secureHttpBase = string.Empty;

         // The scheme is taken from the current request, so an http request produces an http base.
         // This method needs a live HttpContext.
         secureHttpBase = HttpContext.Current.Request.Url.Scheme + "://" + applicationAddress;

         return secureHttpBase;
      }
   }
}
