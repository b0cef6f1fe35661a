// Stands in for the web-reference proxy (Reference.cs) generated from the club's PublicService WSDL,
// which is not in the repository: the web methods and enums the program calls, in wsdl.exe's style.
// The server side stand-in is stubs/ClubService/.
namespace QuavaVan.PublicService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="PublicServiceSoap", Namespace=PublicService.Ns)]
    public partial class PublicService : SoapHttpClientProtocol {

        /// <summary>
        /// This constant is the XML namespace of the binding, of every method's request and
        /// response, and of both enums, and it is also the prefix of every SOAPAction, so changing
        /// it moves all of them together; it has to equal the namespace the service declares.
        /// </summary>
        internal const string Ns = "http://tempuri.org/";

        public PublicService() {
            // Every Invoke posts to Url, so a caller that wants a different server has to set Url
            // after construction and before the first call.
            this.Url = "https://localhost:44344/PublicService.asmx";
        }

        [SoapDocumentMethodAttribute(Ns + "Logon3", RequestNamespace=Ns, ResponseNamespace=Ns)]
        public int Logon3(string userName, string password, string appId, string productNameVersion) {
            // Invoke finds this method through reflection by the name string to learn its
            // parameters, so the string has to match the C# method name and the array has to list
            // the arguments in declaration order.
            object[] results = this.Invoke("Logon3", new object[] { userName, password, appId, productNameVersion });
            return ((int)(results[0]));
        }

        [SoapDocumentMethodAttribute(Ns + "GetVersions3", RequestNamespace=Ns, ResponseNamespace=Ns)]
        public void GetVersions3(string programVersion, out DateTime memberListDate, out int memberListVersion, out string activityDisables) {
            // The results array puts the return value first, if there is one, and the out
            // parameters after it in order; this method returns void, so its three out values
            // start at index 0.
            object[] results = this.Invoke("GetVersions3", new object[] { programVersion });
            memberListDate = ((DateTime)(results[0]));
            memberListVersion = ((int)(results[1]));
            activityDisables = ((string)(results[2]));
        }

        [SoapDocumentMethodAttribute(Ns + "GetFlcVersionInfo3", RequestNamespace=Ns, ResponseNamespace=Ns)]
        public string GetFlcVersionInfo3(out string warningMessage, out DateTime versionDate, out string updatedFeatures) {
            // Here the string return value takes index 0, so the out parameters start at index 1.
            object[] results = this.Invoke("GetFlcVersionInfo3", new object[0]);
            warningMessage = ((string)(results[1]));
            versionDate = ((DateTime)(results[2]));
            updatedFeatures = ((string)(results[3]));
            return ((string)(results[0]));
        }

        [SoapDocumentMethodAttribute(Ns + "EucwSnakesAndLaddersCountriesBytes", RequestNamespace=Ns, ResponseNamespace=Ns)]
        [return: XmlElementAttribute(DataType="base64Binary")]
        public byte[] EucwSnakesAndLaddersCountriesBytes() {
            object[] results = this.Invoke("EucwSnakesAndLaddersCountriesBytes", new object[0]);
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethodAttribute(Ns + "SubmitActivityEntry5", RequestNamespace=Ns, ResponseNamespace=Ns)]
        public string SubmitActivityEntry5(string url, string mimeType, string userEmail, bool includesHeaders, string station, string title, [XmlElementAttribute(DataType="base64Binary")] byte[] entry, EntryPurpose entryPurpose, DateTime processDate, string apiId) {
            object[] results = this.Invoke("SubmitActivityEntry5", new object[] { url, mimeType, userEmail, includesHeaders, station, title, entry, entryPurpose, processDate, apiId });
            return ((string)(results[0]));
        }

        [SoapDocumentMethodAttribute(Ns + "SubmitAwardApplication7", RequestNamespace=Ns, ResponseNamespace=Ns)]
        public string SubmitAwardApplication7(string submitToUrl, string email, bool sendCopy, string subject, string callsign, short memberNo, int awardId, int pointsRequired, float awardBand, bool endorsement, AwardMedia awardMedia, string awardTitle, [XmlElementAttribute(DataType="base64Binary")] byte[] application, string extension, bool downUnderGold, string serviceKey, out int certificateNumber, out DateTime generated) {
            // Out parameters are never sent, so the request holds only the sixteen input values;
            // the certificate number and the generation time come back at indexes 1 and 2, after
            // the return string.
            object[] results = this.Invoke("SubmitAwardApplication7", new object[] { submitToUrl, email, sendCopy, subject, callsign, memberNo, awardId, pointsRequired, awardBand, endorsement, awardMedia, awardTitle, application, extension, downUnderGold, serviceKey });
            certificateNumber = ((int)(results[1]));
            generated = ((DateTime)(results[2]));
            return ((string)(results[0]));
        }
    }

    /// <summary>
    /// XmlSerializer writes these enum values as member names such as EmailPdf, so renaming a
    /// member changes what goes over the wire even though its numeric value stays the same.
    /// </summary>
    [XmlTypeAttribute(Namespace=PublicService.Ns)]
    public enum EntryPurpose {
        EuCWQrsWeekActivity,
        EuCWSnakesAndLaddersActivity,
        FistsEuActivity,
    }

    [XmlTypeAttribute(Namespace=PublicService.Ns)]
    public enum AwardMedia {
        EmailPdf,
        Post,
    }
}
