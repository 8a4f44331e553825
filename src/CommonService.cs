/*
 * Rebases a URL onto a server address, keeping only its final path segment.
 */
namespace Torvoza.Core
{
    public class CommonService
    {
        /// <summary>
        /// 将服务地址指向服务器地址
        /// </summary>
        public static string GetServerUrl(string url, string serverUrl)
        {
            if (string.IsNullOrEmpty(serverUrl)) return url;
            return serverUrl.TrimEnd('/') + "/" + url.Substring(url.LastIndexOf('/') + 1);
        }
    }
}
