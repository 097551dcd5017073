using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Configuration;

namespace WelvoMex.Web.WebLibrary
{
    /// <summary>
    /// This class is used to serialize web.config application settings.
    /// </summary>
    [Serializable()]
    public sealed class WebAppConfig
    {
        /// <summary>
        /// Private constructor to prevent instance of the class from being created.
        /// </summary>
        /// <remarks>
        /// None
        /// </remarks>
        private WebAppConfig()
        {
        }

        /// <summary>
        /// Property used to set and get the ValidationKey.
        /// </summary>
        public static String ValidationKey
        {
            // A missing key makes the indexer return null, and ToString then throws
            // NullReferenceException.
            get { return ConfigurationManager.AppSettings["ValidationKey"].ToString(); }
            // This changes only the in-memory settings of the running application, not the file on
            // disk.
            set { ConfigurationManager.AppSettings["ValidationKey"] = value; }
        }

        /// <summary>
        /// Property used to set and get the UseWebService.
        /// </summary>
        public static bool UseWebService
        {
            get
            {
                // A missing or blank value counts as false. Any other value must be "True" or
                // "False", or Convert throws FormatException.
                if (String.IsNullOrEmpty((ConfigurationManager.AppSettings["UseWebService"] ?? String.Empty).Trim()))
                { return false; }
                else { return Convert.ToBoolean(ConfigurationManager.AppSettings["UseWebService"].ToString(), CultureInfo.InvariantCulture); }
            }
            set { ConfigurationManager.AppSettings["UseWebService"] = value.ToString(); }
        }


        /// <summary>
        /// Method used to encrypt the connection string and key in the web.config file.
        /// </summary>
        /// <remarks>
        /// None
        /// </remarks>
        public static void EncryptWebConfig()
        {
            Configuration rootWebConfig = null;
            ConfigurationSection section = null;

            // The configuration is opened for the current request's application path, so
            // HttpContext.Current must exist.
            rootWebConfig = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);

            // encrypt connection string section if not already encrypted
            section = rootWebConfig.Sections["connectionStrings"];
            // The IsProtected check makes repeated calls harmless, because an already encrypted
            // section is left alone.
            if (section != null && !section.SectionInformation.IsProtected)
            {
                section.SectionInformation.ProtectSection("RsaProtectedConfigurationProvider");
                // Each section is saved as soon as it changes, so a failure on appSettings leaves
                // connectionStrings already encrypted.
                rootWebConfig.Save();
            }

            // encrypt app settings section if not already encrypted
            section = rootWebConfig.Sections["appSettings"];
            if (section != null && !section.SectionInformation.IsProtected)
            {
                section.SectionInformation.ProtectSection("RsaProtectedConfigurationProvider");
                rootWebConfig.Save();
            }
        }

        /// <summary>
        /// Method used to decrypt the connection string and key in the web.config file.
        /// </summary>
        /// <remarks>
        /// None
        /// </remarks>
        public static void DecryptWebConfig()
        {
            Configuration rootWebConfig = null;
            ConfigurationSection section = null;

            rootWebConfig = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);

            // decrypt connection string section if encrypted
            section = rootWebConfig.Sections["connectionStrings"];
            if (section != null && section.SectionInformation.IsProtected)
            {
                // UnprotectSection needs the same RSA key container that was used to encrypt the
                // section on this machine.
                section.SectionInformation.UnprotectSection();
                rootWebConfig.Save();
            }

            // decrypt app settings section if encrypted
            section = rootWebConfig.Sections["appSettings"];
            if (section != null && section.SectionInformation.IsProtected)
            {
                section.SectionInformation.UnprotectSection();
                rootWebConfig.Save();
            }
        }
    }
}
