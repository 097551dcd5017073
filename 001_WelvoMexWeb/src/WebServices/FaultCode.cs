using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WelvoMex.Web.WebServices
{
    /// <summary>
    /// Used to define client and server faults for the Web service
    /// </summary>
    public enum FaultCode
    {
        /// <summary>
        /// The request sent to the web service was at fault.
        /// </summary>
        Client,
        /// <summary>
        /// The fault arose on the server while handling the request.
        /// </summary>
        Server
    }
}
