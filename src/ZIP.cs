/*
 * Round-trips a DataSet through gzip-compressed XML that embeds its schema, so DecompressDS can
 * rebuild tables and column types from CompressDS output alone.
 */
using System.Data;
using System.IO;
using System.IO.Compression;

namespace RegentZip
{
    public class ZIP
    {
        /// <summary>
        /// 压缩数据集
        /// </summary>
        public static byte[] CompressDS(DataSet ds)
        {
            MemoryStream ms = new MemoryStream();
            using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
            {
                ds.WriteXml(zip, XmlWriteMode.WriteSchema);
            }
            // Read after the using block because GZipStream writes its final bytes on dispose.
            // ToArray still works on the closed MemoryStream.
            return ms.ToArray();
        }

        /// <summary>
        /// 解压数据集
        /// </summary>
        public static DataSet DecompressDS(byte[] data)
        {
            DataSet ds = new DataSet();
            using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            {
                ds.ReadXml(zip, XmlReadMode.ReadSchema);
            }
            return ds;
        }
    }
}
