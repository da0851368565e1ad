using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using LiteCommon;

namespace RENLABEX.Engine
{
    /// <summary>
    /// Unpacks the zip packages the updater downloads (patches and repair packs). UnZip runs on
    /// the updater's worker thread while the main thread reads progress.
    /// </summary>
    public static class MELRATRAToolZipHelper
    {
        /// <summary>
        /// Share of the entries of the current package unpacked so far, from 0 to 1.
        /// </summary>
        public static double progress = 0;

        /// <summary>
        /// Unpacks strZipFile into strTargetDir. An empty password means none. bOverWrite replaces
        /// files that already exist, otherwise they are kept; bKeepDirs keeps the package's folders,
        /// otherwise every file goes straight into strTargetDir. An entry whose path leads outside
        /// strTargetDir fails the whole package. Any failure is logged and gives false.
        /// </summary>
        public static bool UnZip(string strZipFile, string strTargetDir, string strPassword, bool bOverWrite, bool bKeepDirs)
        {
            progress = 0;
            if (!File.Exists(strZipFile))
            {
                BLog.E("UnZip: no file " + strZipFile);
                return false;
            }

            try
            {
                string strRoot = Path.GetFullPath(strTargetDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(strRoot);

                using (ZipFile aZip = new ZipFile(strZipFile))
                {
                    if (!string.IsNullOrEmpty(strPassword))
                    {
                        aZip.Password = strPassword;
                    }

                    long nCount = aZip.Count;
                    long nDone = 0;
                    byte[] arrBuffer = new byte[64 * 1024];
                    foreach (ZipEntry aEntry in aZip)
                    {
                        string strName = bKeepDirs ? aEntry.Name : Path.GetFileName(aEntry.Name);
                        if (!string.IsNullOrEmpty(strName))
                        {
                            string strPath = Path.GetFullPath(Path.Combine(strRoot, strName));
                            if (!strPath.StartsWith(strRoot, StringComparison.Ordinal))
                            {
                                BLog.E("UnZip: entry outside the target folder " + aEntry.Name);
                                return false;
                            }

                            if (aEntry.IsDirectory)
                            {
                                Directory.CreateDirectory(strPath);
                            }
                            else if (aEntry.IsFile && (bOverWrite || !File.Exists(strPath)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(strPath));
                                using (Stream aInput = aZip.GetInputStream(aEntry))
                                using (FileStream aOutput = File.Create(strPath))
                                {
                                    int nRead;
                                    while ((nRead = aInput.Read(arrBuffer, 0, arrBuffer.Length)) > 0)
                                    {
                                        aOutput.Write(arrBuffer, 0, nRead);
                                    }
                                }
                            }
                        }

                        nDone++;
                        progress = (double)nDone / nCount;
                    }
                }
            }
            catch (Exception e)
            {
                BLog.E("UnZip: " + strZipFile + " " + e.Message);
                return false;
            }

            progress = 1;
            return true;
        }
    }
}
