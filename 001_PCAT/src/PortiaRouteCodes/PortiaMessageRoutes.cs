using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace PCAT.PortiaRouteCodes
{
    /// <summary>
    /// Client proxy of the directory's message route web service (ASMX, SOAP 1.1,
    /// document/literal). The caller sets <see cref="WebClientProtocol.Url"/> from the settings.
    /// </summary>
    [WebServiceBinding(Name = "PortiaMessageRoutesSoap", Namespace = "http://tempuri.org/")]
    public class PortiaMessageRoutes : SoapHttpClientProtocol
    {
        /// <summary>
        /// Returns the device's route code as decimal text.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetRoutingCode", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetRoutingCode(string serialNumber)
        {
            return (string)Invoke("GetRoutingCode", new object[] { serialNumber })[0];
        }
    }
}
