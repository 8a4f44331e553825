/*
 * Provides one lazily created report service proxy, shared by all callers, that carries its
 * credential header and timeout. Its URL is refreshed from the global setting on every request.
 */
namespace Torvoza.ReportOld.Agent
{
    public class Service
    {
        public static string ServiceUrl = string.Empty;
        /// <summary>
        /// Cached across calls so the header and timeout are configured once.
        /// </summary>
        private static Torvoza.ReportOld.Agent.RegentReportService.RegentReport reportService;
        /// <summary>
        /// 获取Web服务
        /// </summary>
        public static RegentReportService.RegentReport GetReportService()
        {
            if (reportService == null)
            {
                reportService = new Torvoza.ReportOld.Agent.RegentReportService.RegentReport();
                Torvoza.ReportOld.Agent.RegentReportService.CredentialSoapHeader header;
                header = new Torvoza.ReportOld.Agent.RegentReportService.CredentialSoapHeader();
                header.UserName = "<user-name>";
                header.Password = "<password>";
                reportService.CredentialSoapHeaderValue = header;
                reportService.Timeout = 3000000;
            }
            // Runs on every call, not only at creation, so a changed global server URL reaches the
            // existing proxy.
            ServiceUrl = Torvoza.Common.GlobalObject.ServiceUrl;
            reportService.Url = Torvoza.Core.CommonService.GetServerUrl(reportService.Url, ServiceUrl);
            return reportService;
        }
    }
}
