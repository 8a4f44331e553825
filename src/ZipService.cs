/*
 * Exposes gzip DataSet decompression by passing the bytes straight to RegentZip.ZIP.DecompressDS.
 */
using System.Data;

namespace Torvoza.Core
{
    public class ZipService
    {
        /// <summary>
        /// 解压大数据
        /// </summary>
        public static DataSet DecompressBigData(byte[] data)
        {
            return RegentZip.ZIP.DecompressDS(data);
        }
    }
}
