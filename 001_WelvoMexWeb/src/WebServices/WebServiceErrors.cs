using System.Globalization;
using System.Xml;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace WelvoMex.Web.WebServices
{
    public sealed class WebServiceErrors
    {
        private WebServiceErrors()
        {
        }

        /// <summary>
        /// This method creates an xml document that represent a soap exception that
        /// is populated with error codes.
        /// </summary>
        /// <param name="actor">The actor that raised the fault.</param>
        /// <param name="webServiceNamespace">The namespace of the web service.</param>
        /// <param name="errorMessage">A message that describes the error.</param>
        /// <param name="errorCode">The detailed error code of the error.</param>
        /// <param name="errorSource">Information about the source of the error.</param>
        /// <param name="faultCode">The soap faultcode.</param>
        /// <returns>A soap faultcode that contains an xml document of the error.</returns>
        public static SoapException RaiseException(string actor, string webServiceNamespace, 
            string errorMessage, long errorCode, string errorSource, FaultCode faultCode)
        {
            XmlQualifiedName webServiceFaultCode = null;

            // Only Client and Server are mapped; any other FaultCode value leaves the fault code
            // null when the SoapException is built.
            switch (faultCode)
            {
                case FaultCode.Client:
                    webServiceFaultCode = SoapException.ClientFaultCode;
                    break;
                case FaultCode.Server:
                    webServiceFaultCode = SoapException.ServerFaultCode;
                    break;
            }

            XmlDocument xmlDocument = new XmlDocument();
            // The root must use SoapException's own detail element name and namespace, or it is
            // not sent as the standard SOAP fault detail.
            XmlNode rootNode = xmlDocument.CreateNode(XmlNodeType.Element,
                SoapException.DetailElementName.Name, SoapException.DetailElementName.Namespace);
            // Error and its children are in the service namespace so clients can select them by
            // that namespace inside the detail.
            XmlNode exceptionNode = xmlDocument.CreateNode(XmlNodeType.Element, "Error", 
                webServiceNamespace);
            XmlNode errNumberNode = xmlDocument.CreateNode(XmlNodeType.Element, "ErrorNumber", 
                webServiceNamespace);
            
            // set the error number
            errNumberNode.InnerText = errorCode.ToString(CultureInfo. InvariantCulture);

            XmlNode errMessageNode = xmlDocument.CreateNode(XmlNodeType.Element, "ErrorMessage", 
                webServiceNamespace);
            
            // set the error message
            errMessageNode.InnerText = errorMessage;

            XmlNode errSourceNode = xmlDocument.CreateNode(XmlNodeType.Element, "ErrorSource", 
                webServiceNamespace);
            
            // set the error source
            errSourceNode.InnerText = errorSource;

            // build the xml document
            exceptionNode.AppendChild(errNumberNode);
            exceptionNode.AppendChild(errMessageNode);
            exceptionNode.AppendChild(errSourceNode);
            rootNode.AppendChild(exceptionNode);


            // The exception is returned, not thrown, so callers write "throw RaiseException(...)"
            // and the stack trace starts at the call site.
            SoapException newSoapException = new SoapException(
              errorMessage, webServiceFaultCode, actor, rootNode);

            return newSoapException;
        }
    }
}
