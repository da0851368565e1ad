/*
 * Reads one JSON record by serial number as an object of T for the data-table layer. The base
 * class's line set gives the record's byte range. The bytes come either from a buffer preloaded in
 * memory or from a seek and read on the data file. They are decoded as UTF-8 and deserialized with
 * LitJson on iPhone players and with fastJSON elsewhere, then the serial number is written into
 * iId. JSONDataAttribute, placed on a data class, hands out this handler.
 */
using UnityEngine;

using System;
using System.IO;

namespace LiteExtra
{
    /// <summary>
    /// JSON 数据处理器
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class JSONDataHandler<T> : DataHandler<T> where T : AData<T>, new()
    {
        public JSONDataHandler(string strFileName, bool bFullLoad, bool bPreLoadRaw, bool bFullPath)
            : base(strFileName, bFullLoad, bPreLoadRaw, bFullPath) { }

        /// <summary>
        /// Empty here; a subclass may override it.
        /// </summary>
        protected virtual void _LoadAll( byte[] arrData )
        {
        }
         
        protected override T _Get(int nSN)
        {
            //取出数据位置
            LineSet set = GetLineSet(nSN);
            //未找到返回null
            if (set == null)
            {
                // An unknown serial number gives null.
                return null;
            }


            try
            {
                if (m_bPreLoadRaw)
                {
                    //原生模式
                    if (m_arrData == null)
                    { return null; }
                    // nEnd is inclusive, so a record from byte 10 to byte 19 is 10 bytes long.
                    string s = System.Text.Encoding.UTF8.GetString(m_arrData, set.nStart, set.nEnd - set.nStart + 1);
                    var t = default(T);
                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        t = LitJson.JsonMapper.ToObject<T>(s);
                    }
                    else
                    {
                        t = fastJSON.JSON.ToObject<T>(s);
                    }

                    // iId is set from nSN after deserializing, replacing whatever the deserializer
                    // put there.
                    t.iId = nSN;
                    return t;
                }

                //使用弹性模式
                int id = set.nStart;
                // In file mode the stored start is shifted by Offset to get the position in the
                // file.
                id += Offset;
                FileStream stream;
                if (ADataConfig.UseDataFileCache)
                {
                    stream = DataFileCache.Instance.GetFileStream(m_aFileInfo);
                }
                else
                {
                    stream = m_aFileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                }
                int length;
                length = set.nEnd - set.nStart + 1;
                stream.Seek(id, SeekOrigin.Begin);
                byte[] arrData = new byte[length];
                stream.Read(arrData, 0, length);
                // A stream from DataFileCache stays open for reuse; only a stream opened here is
                // closed.
                if (!ADataConfig.UseDataFileCache)
                {
                    stream.Close();
                }
                string str = System.Text.Encoding.UTF8.GetString(arrData, 0, length);
                T tmp = default(T);
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    tmp = LitJson.JsonMapper.ToObject<T>(str);
                }
                else
                {
                    tmp = fastJSON.JSON.ToObject<T>(str);
                }
                tmp.iId = nSN;
                return tmp;
            }
            catch (Exception e)
            {
                // Parse and I/O errors are logged and give null, the same result as an unknown
                // serial number.
                Debug.LogError("Json Error " + e.Message);
                return null;
            }
        }
    }

    /// <summary>
    /// JSON 数据属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class JSONDataAttribute : ADataAttribute
    {
        /// <summary>
        /// This form passes false for bFullLoad.
        /// </summary>
        public JSONDataAttribute(string _FilePath)
            : base(_FilePath, false)
        {
        }

        public JSONDataAttribute(string _FilePath, bool bFullLoad)
            : base(_FilePath, bFullLoad)
        {
        }


        public override DataHandler<T> GetHandler<T>(string strFilePath, bool bFullLoad, bool bPreLoadRaw, bool bFullPath)
        {
            return new JSONDataHandler<T>(strFilePath, bFullLoad, bPreLoadRaw, bFullPath);
        }
    }
}
