/*
 * Holds a process-wide report server address, empty until assigned.
 */
namespace Torvoza.Common
{
    public class GlobalObject
    {
        /// <summary>
        /// 报表服务器地址
        /// </summary>
        public static string ServiceUrl = string.Empty;
    }
}
