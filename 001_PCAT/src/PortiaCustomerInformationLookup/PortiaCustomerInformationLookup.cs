using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace PCAT.PortiaCustomerInformationLookup
{
    /// <summary>
    /// Client proxy of the directory's customer information web service (ASMX, SOAP 1.1,
    /// document/literal). The caller sets <see cref="WebClientProtocol.Url"/> from the settings.
    /// </summary>
    [WebServiceBinding(Name = "PortiaCustomerInformationLookupSoap", Namespace = "http://tempuri.org/")]
    public class PortiaCustomerInformationLookup : SoapHttpClientProtocol
    {
        /// <summary>
        /// Returns the customer's communication settings for the device as an XML document in a
        /// string: an ERROR element (status code first, message last) and, on success, a DATA element.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetExtendedCustomerInformation", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetExtendedCustomerInformation(string serialNumber)
        {
            return (string)Invoke("GetExtendedCustomerInformation", new object[] { serialNumber })[0];
        }
    }
}
