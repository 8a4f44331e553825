/*
 * Defines a SOAP client proxy for a report web service. Each method sends its arguments in order
 * under the operation name, then casts the first returned value to the declared type. All ten
 * operations attach CredentialSoapHeaderValue as a SOAP header, so it should be set before any
 * call. Some operations exchange byte arrays rather than DataSets. RightType and
 * CredentialSoapHeader are the extra types carried in those messages.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Torvoza.ReportOld.Agent.RegentReportService
{
    [WebServiceBinding(Namespace = "http://tempuri.org/")]
    public class RegentReport : SoapHttpClientProtocol
    {
        /// <summary>
        /// Sent as a SOAP header with every operation below, so assign it before calling.
        /// </summary>
        public CredentialSoapHeader CredentialSoapHeaderValue;

        public RegentReport()
        {
            // This is only the default endpoint; callers can replace Url to reach another server.
            Url = "http://localhost/RegentReport.asmx";
        }

        [SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
        public DataTable RptZYZDLSFXCalculate(DataSet dsCondition, string userNo)
        {
            // Invoke returns the response values, and element 0 is the operation's return value.
            return (DataTable)Invoke("RptZYZDLSFXCalculate", new object[] { dsCondition, userNo })[0];
        }

        [SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
        public bool IsHasRight(string userNo, string moduleID, RightType rightType)
        {
            return (bool)Invoke("IsHasRight", new object[] { userNo, moduleID, rightType })[0];
        }

        [SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
        public bool ReportIsExistsTableColumn(string tableName, string columnName)
        {
            return (bool)Invoke("ReportIsExistsTableColumn", new object[] { tableName, columnName })[0];
        }

        [SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
        public DataTable ReportGetSavedOutItem(string userNo, string moduleName)
        {
            return (DataTable)Invoke("ReportGetSavedOutItem", new object[] { userNo, moduleName })[0];
        }

        [SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
        public byte[] ReportGetRptDataZip(string moduleName, byte[] dsConditionZip, string userNo)
        {
            return (byte[])Invoke("ReportGetRptDataZip", new object[] { moduleName, dsConditionZip, userNo })[0];
        }

        [SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
        public void DropSolidTempTable(string reportTable)
        {
            // The operation returns nothing, so the result of Invoke is ignored.
            Invoke("DropSolidTempTable", new object[] { reportTable });
        }

        [SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
        public byte[] GetPageDataTable(string reportTable, int pageIndex, int pageRecordCount)
        {
            return (byte[])Invoke("GetPageDataTable", new object[] { reportTable, pageIndex, pageRecordCount })[0];
        }

        [SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
        public DataSet ReportGetOrderMode()
        {
            // The empty argument array matches an operation that takes no parameters.
            return (DataSet)Invoke("ReportGetOrderMode", new object[0])[0];
        }

        [SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
        public string ReportGetOptions(string optionsName)
        {
            return (string)Invoke("ReportGetOptions", new object[] { optionsName })[0];
        }

        [SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
        public byte[] GetRptDetailDataZip(string moduleName, object[] parameters)
        {
            return (byte[])Invoke("GetRptDetailDataZip", new object[] { moduleName, parameters })[0];
        }
    }

    /// <summary>
    /// Serialized into the SOAP header with its two public fields as child elements.
    /// </summary>
    public class CredentialSoapHeader : SoapHeader
    {
        public string UserName;
        public string Password;
    }

    /// <summary>
    /// Passed to IsHasRight. XML serialization sends the member names, so they must match the names
    /// the service expects.
    /// </summary>
    public enum RightType
    {
        Browse,
        Print,
        Export
    }
}
