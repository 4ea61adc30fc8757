using System.IO;
using System.IO.Compression;

namespace LDProgrammer
{
    /// <summary>
    /// バックアップのZIP圧縮・解凍。A backup zip holds one entry, the serialized logic.
    /// </summary>
    static class clsZip
    {
        /// <summary>
        /// srcFile を1エントリのZIPとして dstPath に書き出す
        /// </summary>
        public static bool ZipCompression(string srcFile, string dstPath)
        {
            try
            {
                if (File.Exists(dstPath))
                {
                    File.Delete(dstPath);
                }
                using (ZipArchive zip = ZipFile.Open(dstPath, ZipArchiveMode.Create))
                {
                    zip.CreateEntryFromFile(srcFile, Path.GetFileName(srcFile));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// ZIPの最初のエントリを outFile に取り出す。The backups carry no password.
        /// </summary>
        public static bool Decompression(string zipFile, string outFile, string password)
        {
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(zipFile))
                {
                    zip.Entries[0].ExtractToFile(outFile, true);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
