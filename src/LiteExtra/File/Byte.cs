/*
 * Reads a whole file into a byte array through LoadFile.SyncLoad, and writes a byte array to a
 * file under the streaming assets path or to an absolute path.
 */
using System;
using System.IO;
using LiteCommon;

namespace LiteExtra.File
{
    /// <summary>
    /// 单字节方式的文件
    /// </summary>
    public class Byte
    {
        /// <summary>
        /// Returns null when the stream is missing or empty, or when loading throws; the exception
        /// is logged, not passed on.
        /// </summary>
        public static byte[] ReadFile(string _FilePath)
        {
            
            byte[] arrData = null;
            try
            {
                Stream stream;
                LoadFile.SyncLoad(_FilePath, out stream, false);
                using (stream)
                {
                if (stream == null || stream.Length <= 0 )
                { return arrData; }
                arrData = new byte[stream.Length];
                stream.Read(arrData, 0, arrData.Length);
                stream.Close();
                }
            }
            catch (Exception e)
            {
                BLog.E("[ByteFile.ReadFile] Can't Load the " + _FilePath + ":" + e.Message);
            }
            return arrData;
        }
        /// <summary>
        /// 把字节数组写入文件
        /// </summary>
        /// <param name="_FilePath"></param>
        /// <param name="_Value"></param>
        /// <param name="_AbsUrl"></param>
        public static bool WriteFile(string _FilePath, byte[] _Value, bool _AbsUrl = false)
        {
            if (_Value == null)
            { return false; }
            // FileMode.Create truncates any existing file, and I/O exceptions here are not caught,
            // so they reach the caller; with _AbsUrl false the path goes through
            // LoadFile.GetFullStreamingAssetsFilePath.
            using (FileStream stream = new FileStream(_AbsUrl ? _FilePath : LoadFile.GetFullStreamingAssetsFilePath(_FilePath), FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                stream.Write(_Value, 0, _Value.Length);
                stream.Close();
            }
            return true;
        }
    }
}
