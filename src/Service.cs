namespace Torvoza.ReportOld.Agent
{
    public class Service
    {
        public static string ServiceUrl = string.Empty;
        private static Torvoza.ReportOld.Agent.RegentReportService.RegentReport service1;
        /// <summary>
        /// 获取Web服务
        /// </summary>
        public static RegentReportService.RegentReport GetReportService()
        {
            if (service1 == null)
            {
                service1 = new Torvoza.ReportOld.Agent.RegentReportService.RegentReport();
                Torvoza.ReportOld.Agent.RegentReportService.CredentialSoapHeader header;
                header = new Torvoza.ReportOld.Agent.RegentReportService.CredentialSoapHeader();
                header.UserName = "<user-name>";
                header.Password = "<password>";
                service1.CredentialSoapHeaderValue = header;
                service1.Timeout = 3000000;
            }
            ServiceUrl = Torvoza.Common.GlobalObject.ServiceUrl;
            service1.Url = Torvoza.Core.CommonService.GetServerUrl(service1.Url, ServiceUrl);
            return service1;
        }
    }
}
