using System;

namespace WelvoMex.Tests
{
    /// <summary>
    /// Runs a call in a new application domain with this one's settings, or those of the given
    /// configuration file. On Mono, the first use of
    /// System.Web's encoder or services puts the web configuration in place of the test's own for
    /// the rest of the domain, so calls that load it run apart from the data tests.
    /// </summary>
    internal static class Isolated
    {
        public static string Run(Func<string> call, string configurationFile = null)
        {
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ConfigurationFile = configurationFile ?? setup.ConfigurationFile;
            AppDomain domain = AppDomain.CreateDomain("Isolated", null, setup);
            try
            {
                domain.SetData("Call", call);
                domain.DoCallBack(RunCall);
                return (string)domain.GetData("Result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void RunCall()
        {
            AppDomain.CurrentDomain.SetData("Result", ((Func<string>)AppDomain.CurrentDomain.GetData("Call"))());
        }
    }
}
