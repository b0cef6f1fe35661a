// Stands in for the web-reference proxy (Reference.cs) generated from the club's PrivateService WSDL,
// which is not in the repository: the web methods and enums the program calls, in wsdl.exe's style.
// Calls need the .ASPXAUTH cookie that PublicService.Logon3 sets. The server side stand-in is stubs/ClubService/.
namespace QuavaVan.PrivateService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="PrivateServiceSoap", Namespace=PrivateService.Ns)]
    public partial class PrivateService : SoapHttpClientProtocol {

        /// <summary>
        /// Every SOAPAction below is this namespace followed by the method name, and it is also the
        /// request and response namespace, so it must match the server's namespace for the calls to
        /// bind.
        /// </summary>
        internal const string Ns = "http://tempuri.org/";

        public PrivateService() {
            // Url is a public property of the base class, so callers can replace this local HTTPS
            // default before the first call.
            this.Url = "https://localhost:44344/PrivateService.asmx";
        }

        [SoapDocumentMethodAttribute(Ns + "CheckAccess", RequestNamespace=Ns, ResponseNamespace=Ns)]
        public void CheckAccess() {
            // No value comes back, so success is simply Invoke returning; a SOAP fault from the
            // server surfaces as a SoapException.
            this.Invoke("CheckAccess", new object[0]);
        }

        [SoapDocumentMethodAttribute(Ns + "MemlistCsvBytes", RequestNamespace=Ns, ResponseNamespace=Ns)]
        [return: XmlElementAttribute(DataType="base64Binary")]
        public byte[] MemlistCsvBytes(MemlistCsvVersion version) {
            // Invoke returns the response elements in order; the first one is the already
            // base64-decoded byte array.
            object[] results = this.Invoke("MemlistCsvBytes", new object[] { version });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethodAttribute(Ns + "EntriesListBytes", RequestNamespace=Ns, ResponseNamespace=Ns)]
        [return: XmlElementAttribute(DataType="base64Binary")]
        public byte[] EntriesListBytes() {
            // No arguments are sent, so an empty array is passed rather than null.
            object[] results = this.Invoke("EntriesListBytes", new object[0]);
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethodAttribute(Ns + "GetEntries", RequestNamespace=Ns, ResponseNamespace=Ns)]
        public void GetEntries(int fromCount, [XmlElementAttribute(DataType="base64Binary")] out byte[] newRecords) {
            // Only fromCount goes into the request; the out parameter is not sent and is filled
            // from the first response element.
            object[] results = this.Invoke("GetEntries", new object[] { fromCount });
            newRecords = ((byte[])(results[0]));
        }

        [SoapDocumentMethodAttribute(Ns + "GetCountryXmlClubLogDate", RequestNamespace=Ns, ResponseNamespace=Ns)]
        public DateTime GetCountryXmlClubLogDate() {
            object[] results = this.Invoke("GetCountryXmlClubLogDate", new object[0]);
            // The cast unboxes the DateTime that the XML serializer read from the response
            // element.
            return ((DateTime)(results[0]));
        }

        [SoapDocumentMethodAttribute(Ns + "CountryListBytes", RequestNamespace=Ns, ResponseNamespace=Ns)]
        [return: XmlElementAttribute(DataType="base64Binary")]
        public byte[] CountryListBytes() {
            object[] results = this.Invoke("CountryListBytes", new object[0]);
            return ((byte[])(results[0]));
        }
    }

    [XmlTypeAttribute(Namespace=PrivateService.Ns)]
    public enum MemlistCsvVersion {
        /// <summary>
        /// The serializer writes the member name itself, so renaming V4 changes the value sent to
        /// the server.
        /// </summary>
        V4,
    }
}
