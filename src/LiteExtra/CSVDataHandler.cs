/*
 * Builds typed records of T from tab-separated text that follows the binary index DataHandler
 * reads. The constructor reads the first line as column names and matches each one to a public
 * field of T that carries ParamProperty. It then builds one DataSetter per column, with column 0
 * always read as the integer row id. _LoadAll and _LoadAllSourceData walk whole buffers row by
 * row, while _Get parses a single row located through the base class's line index, either in the
 * preloaded buffer or by seeking the file. All of these depend on the setters array, which the
 * constructor fills before any of them can run.
 */
namespace LiteExtra
{
    using System.Collections.Generic;
    using System.IO;
	using System;

	/// <summary>
	/// Scratch description of one mapped field: the field, its optional converter, the column name
	/// taken from its ParamProperty key, and the parser type picked from the field's type.
	/// </summary>
	internal class OneCol
	{
		public System.Reflection.FieldInfo aField;
		public ADataAttribute.AConvertProperty aConvert;

		public string strColName;
		public DataParser.E_DataParserType eType;
	}

    public class CSVDataHandler<T> : DataHandler<T> where T : AData<T>, new()
    {
        private string m_strName;
        /// <summary>
        /// One setter per header cell, in header order; index 0 parses the row id and writes no
        /// field. Every row parse must call them in this order, because each starts just past the
        /// delimiter where the previous cell ended.
        /// </summary>
        private DataSetter[] m_arrDataSetters;

        /// <summary>
        /// Maps a field type to the parser used for it: int and long both use the Int parser, and
        /// any type not listed, such as bool or an array, gets Nop, so that field is skipped unless
        /// a converter is attached. Converted fields are parsed as strings whatever this returns.
        /// </summary>
        public static DataParser.E_DataParserType GetParserTypeByDataType(Type type)
        {
            if (type == typeof(int) || type == typeof(long))
            {
                return DataParser.E_DataParserType.Int;
            }
            if (type == typeof(string))
            {
                return DataParser.E_DataParserType.String;
            }
            if (type == typeof(float))
            {
                return DataParser.E_DataParserType.Float;
            }
            if (type == typeof(double) || type == typeof(double))
            {
                return DataParser.E_DataParserType.Double;
            }
            if (type == typeof(byte))
            {
                return DataParser.E_DataParserType.Byte;
            }
            if (type == typeof(short))
            {
                return DataParser.E_DataParserType.Short;
            }

            return DataParser.E_DataParserType.Nop;
        }

        public CSVDataHandler(string strFileName, bool bFullLoad, bool bPreLoadRaw, bool bFullPath)
            : base(strFileName, bFullLoad, bPreLoadRaw, bFullPath)
        {
            // The base constructor returns before setting the file info when the file name is null
            // or empty; then no columns are set up and the setters array stays null.
            if (m_aFileInfo == null) return;

            FileStream fs = null;
            TextReader tr = null;
            string strLine = null;
            int nIdxStart = 0;

            try
            {
            // With the raw buffer preloaded, the header is found by scanning bytes: the first line
            // break ends the column-name row, and a CR is taken to be followed by LF, so the
            // cursor jumps two bytes. For example, a break at index 20 gives a next start of 22
            // for CRLF or 21 for a lone LF.
            if (m_bPreLoadRaw)
            {
                for (int i = 0; i < m_arrData.Length; i++)
                {
                    if (m_arrData[i] == '\r' || m_arrData[i] == '\n')
                    {
                        strLine = System.Text.Encoding.UTF8.GetString(m_arrData, 0, i);
                        if (m_arrData[i] == '\r')
                        {
                            nIdxStart = i + '\r'.ToString().Length + '\n'.ToString().Length;
                            break;
                        }
                        nIdxStart = i + '\n'.ToString().Length;
                        break;
                    }
                }

                // A buffer with no line break yields no header, and the handler is left without
                // setters.
                if (strLine == null) return;

                // The second line is skipped as well, so rows begin on the third line; nIdxStart
                // is not used after this point in the constructor, since _LoadAll repeats the same
                // scan itself.
                for (int i = nIdxStart; i < m_arrData.Length; i++)
                {
                    if (m_arrData[i] == '\r' || m_arrData[i] == '\n')
                    {
                        if (m_arrData[i] == '\r')
                        {
                            nIdxStart = i + '\r'.ToString().Length + '\n'.ToString().Length;
                            break;
                        }
                        nIdxStart = i + '\n'.ToString().Length;
                        break;
                    }
                }
            }
            else
            {
                // Without a preloaded buffer the header is read straight from the file, starting
                // at Offset, past the binary index; a cached stream is shared, so it must be
                // positioned explicitly before every read.
                fs = ADataConfig.UseDataFileCache ? DataFileCache.Instance.GetFileStream(m_aFileInfo) : m_aFileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
                tr = new StreamReader(fs);
                fs.Seek(Offset, SeekOrigin.Begin);
                strLine = tr.ReadLine();
                if (strLine == null) return;
            }

            // Empty header cells are kept, so every later column stays in line with the data.
            string[] strLineArr = strLine.Split("\t".ToCharArray(), System.StringSplitOptions.None);

            Type type = typeof(T);

            // GetFields with no binding flags returns only public fields, and only those carrying
            // ParamProperty become columns.
            var members = type.GetFields();
            for (int i = 0; i < members.Length; ++i)
            {
                if (members[i].IsDefined(typeof(ADataAttribute.ParamProperty), true))
                {
                    Attribute[] attrs = System.Attribute.GetCustomAttributes(members[i]);

                    OneCol col = new OneCol();
                    // A field's ParamProperty supplies the column name and parser type, and an
                    // AConvertProperty on the same field is recorded alongside it whatever order
                    // the attributes come in.
                    for (int j = 0; j < attrs.Length; j++)
                    {
                        if (attrs[j] is ADataAttribute.ParamProperty)
                        {
                            col.strColName = (attrs[j] as ADataAttribute.ParamProperty).Key;

                            col.aField = members[i];
                            col.eType = GetParserTypeByDataType(members[i].FieldType);
                        }
                        else if (attrs[j] is ADataAttribute.AConvertProperty)
                        {
                            col.aConvert = attrs[j] as ADataAttribute.AConvertProperty;
                        }
                    }

                    // A ParamProperty with no key leaves the field unmapped.
                    if (!string.IsNullOrEmpty(col.strColName))
                    {
                        tmp_static_ltCols.Add(col);
                    }
                }
            }

            // Column 0 is never matched by name: it is always parsed with the Int parser into no
            // field, and its value serves as the row id in _LoadAll.
            m_arrDataSetters = new DataSetter[strLineArr.Length];
            m_arrDataSetters[0] = new DataSetter(type, null, DataParser.GetCatcher(DataParser.E_DataParserType.Int), null);
            for (int i = 1; i < strLineArr.Length; i++)
            {
                bool bGetIt = false;
                // Each later header cell takes the first collected field whose column name equals
                // it exactly. A field with a converter is parsed as a string and handed to the
                // converter; otherwise the parser follows the field type.
                for (int j = 0; j < tmp_static_ltCols.Count; j++)
                {
                    if (tmp_static_ltCols[j] == null)
                    {
                        continue;
                    }

                    if (strLineArr[i] == tmp_static_ltCols[j].strColName)
                    {
                        if (tmp_static_ltCols[j].aConvert != null)
                        {
                            m_arrDataSetters[i] = new DataSetter(type, tmp_static_ltCols[j].aField, DataParser.GetCatcher(DataParser.E_DataParserType.String), tmp_static_ltCols[j].aConvert);
                        }
                        else
                        {
                            m_arrDataSetters[i] = new DataSetter(type, tmp_static_ltCols[j].aField, DataParser.GetCatcher(tmp_static_ltCols[j].eType), null);
                        }
                        bGetIt = true;
                        break;
                    }
                }

                // A header cell that matches no field still gets a Nop setter, so its cell is
                // skipped and the cursor stays aligned with the following columns.
                if (!bGetIt)
                {
                    m_arrDataSetters[i] = new DataSetter(type, null, DataParser.GetCatcher(DataParser.E_DataParserType.Nop), null);
                }
            }

            // The collected list is static and shared by every handler of the same T, so it is
            // emptied once the setters are built, before another handler fills it.
            tmp_static_ltCols.Clear();

            // A full load parses every row now; the preloaded buffer already starts after the
            // index, and the stream branch reads the region from Offset to the end of the file.
            if (bFullLoad)
            {
                byte[] arrData = null;

                if (m_bPreLoadRaw)
                {
                    arrData = m_arrData;
                }
                else
                {
                    fs.Seek(Offset, SeekOrigin.Begin);
                    arrData = new byte[fs.Length - Offset];
                    fs.Read(arrData, 0, arrData.Length);
                }

                _LoadAll(arrData);
            }

            }
            finally
            {
            // Streams are closed here only when the file cache is off; a cached stream stays open
            // and owned by DataFileCache.
            if (!ADataConfig.UseDataFileCache)
            {
                if (tr != null)
                {
                    tr.Close();
                }

                if (fs != null)
                {
                    fs.Close();
                }
            }
            }

            // After a full load the cached stream is no longer needed, so it is closed and dropped
            // from the cache; the early returns inside the try skip this step.
            if (bFullLoad && ADataConfig.UseDataFileCache)
            {
                DataFileCache.Instance.RemoveOne(m_aFileInfo);
            }
        }

        /// <summary>
        /// Parses every row of a data buffer into m_dictData, keyed by the id in column 0, after
        /// skipping the first two lines as the constructor does; a later row with the same id
        /// replaces the earlier one.
        /// </summary>
        protected override void _LoadAll(byte[] arrData)
        {
            int nIdxStart = 0;
            for (int i = 0; i < arrData.Length; i++)
            {
                if (arrData[i] == '\r' || arrData[i] == '\n')
                {
                    if (arrData[i] == '\r')
                    {
                        nIdxStart = i + '\r'.ToString().Length + '\n'.ToString().Length;
                        break;
                    }
                    nIdxStart = i + '\n'.ToString().Length;
                    break;
                }
            }

            for (int i = nIdxStart; i < arrData.Length; i++)
            {
                if (arrData[i] == '\r' || arrData[i] == '\n')
                {
                    if (arrData[i] == '\r')
                    {
                        nIdxStart = i + '\r'.ToString().Length + '\n'.ToString().Length;
                        break;
                    }
                    nIdxStart = i + '\n'.ToString().Length;
                    break;
                }
            }

            int nIdx = nIdxStart;
            while (nIdx < arrData.Length)
            {
                T data = new T();

                // The id setter has no field, so it writes nothing and only returns the parsed
                // value, which is cast to int; the increment then steps past the delimiter byte.
                int nSN = (int)m_arrDataSetters[0].SetData(arrData, null, nIdx, out nIdx);
                ++nIdx;

                for (int nColIdx = 1; nColIdx < m_arrDataSetters.Length; nColIdx++)
                {
                    m_arrDataSetters[nColIdx].SetData(arrData, data, nIdx, out nIdx);
                    ++nIdx;
                }

                data.iId = nSN;
                m_dictData[nSN] = data;

                // A buffer that ends without a trailing line break stops here once the last cell
                // is consumed.
                if (nIdx >= arrData.Length)
                {
                    break;
                }

                // Trace for the row "7\tAx\r\n" with two setters: the id ends at the tab at 1, the
                // next cell starts at 2 and ends at the CR at 4, and the increment after it lands
                // on the LF at 5. The LF branch then moves to 6, the start of the next row.
                if (arrData[nIdx] == '\r')
                {
                    nIdx += '\r'.ToString().Length + '\n'.ToString().Length;
                }
                else if (arrData[nIdx] == '\n')
                {
                    nIdx += '\n'.ToString().Length;
                }
            }
        }

        /// <summary>
        /// Merges several data buffers into one dictionary: rows are parsed as in _LoadAll, but a
        /// row equal by T.Equals to any stored row is dropped. Kept rows get fresh ids counting
        /// from 0 across all buffers, so the id parsed from column 0 only moves the cursor.
        /// </summary>
        protected override void _LoadAllSourceData(List<byte[]> arrDataList)
        {
            int indexAddup = 0;

            for (int num = 0; num < arrDataList.Count; num++)
            {
                byte[] arrData = arrDataList[num];

                int nIdxStart = 0;
                for (int i = 0; i < arrData.Length; i++)
                {
                    if (arrData[i] == '\r' || arrData[i] == '\n')
                    {
                        if (arrData[i] == '\r')
                        {
                            nIdxStart = i + '\r'.ToString().Length + '\n'.ToString().Length;
                            break;
                        }
                        nIdxStart = i + '\n'.ToString().Length;
                        break;
                    }
                }

                for (int i = nIdxStart; i < arrData.Length; i++)
                {
                    if (arrData[i] == '\r' || arrData[i] == '\n')
                    {
                        if (arrData[i] == '\r')
                        {
                            nIdxStart = i + '\r'.ToString().Length + '\n'.ToString().Length;
                            break;
                        }
                        nIdxStart = i + '\n'.ToString().Length;
                        break;
                    }
                }

                int nIdx = nIdxStart;
                while (nIdx < arrData.Length)
                {
                    T data = new T();

                    int nSN = (int)m_arrDataSetters[0].SetData(arrData, null, nIdx, out nIdx);
                    ++nIdx;

                    for (int nColIdx = 1; nColIdx < m_arrDataSetters.Length; nColIdx++)
                    {
                        m_arrDataSetters[nColIdx].SetData(arrData, data, nIdx, out nIdx);
                        ++nIdx;
                    }

                    // The scan covers every row kept so far from all earlier buffers, so each new
                    // row costs time in proportion to the number already stored.
                    bool bExit = false;
                    foreach (var item in m_dictData.Values)
                    {
                        if (data.Equals(item))
                        {
                            bExit = true;
                            break;
                        }
                    }

                    // 插入数据
                    if (!bExit)
                    {
                        // Ids follow insertion order: with two buffers of three rows where the
                        // second repeats one row of the first, the kept rows get ids 0 to 4.
                        data.iId = indexAddup++;
                        m_dictData[data.iId] = data;
                    }

                    if (nIdx >= arrData.Length)
                    {
                        break;
                    }

                    if (arrData[nIdx] == '\r')
                    {
                        nIdx += '\r'.ToString().Length + '\n'.ToString().Length;
                    }
                    else if (arrData[nIdx] == '\n')
                    {
                        nIdx += '\n'.ToString().Length;
                    }
                }
            }
        }

        /// <summary>
        /// Parses a single row found through the line index, returning null when the id is not
        /// indexed; that is always the case after a full load, which builds no index.
        /// </summary>
        protected override T _Get(int nSN)
        {
            var lineSet = GetLineSet(nSN);
            if (lineSet == null)
            {
                return null;
            }

            // From the preloaded buffer the row is parsed in place, since nStart is relative to
            // the data region that the buffer holds.
            if (m_bPreLoadRaw)
            {
                if (m_arrData == null)
                {
                    return default(T);
                }

                T data = new T();
		        int nIdx = lineSet.nStart;
                // All setters run here, including the id setter, which writes nothing because it
                // has no field.
                for (int i = 0; i < m_arrDataSetters.Length; i++)
                {
                    m_arrDataSetters[i].SetData(m_arrData, data, nIdx, out nIdx);
                    ++nIdx;
                }

                data.iId = nSN;

                return data;
            }

            if (m_aFileInfo == null) return default(T);

            // Line positions are relative to the data region, so Offset is added to reach the file
            // position. nEnd is inclusive, so with nStart 100, nEnd 149 and Offset 40 the read
            // covers 50 bytes from position 140.
            int nStartPos = lineSet.nStart;
            nStartPos += Offset;

            var fs = ADataConfig.UseDataFileCache ? DataFileCache.Instance.GetFileStream(m_aFileInfo) : m_aFileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read);

            int length = (lineSet.nEnd - lineSet.nStart + 1);
            byte[] arrData = new byte[length];

            fs.Seek(nStartPos, SeekOrigin.Begin);
            fs.Read(arrData, 0, length);

            if (!ADataConfig.UseDataFileCache)
            {
                fs.Close();
            }

            // The row bytes now sit in their own array, so parsing restarts at index 0 and the
            // last cell ends at the array's end.
            nStartPos = 0;

            T obj = new T();
            for (int nColIdx = 0; nColIdx < m_arrDataSetters.Length; nColIdx++)
            {
                m_arrDataSetters[nColIdx].SetData(arrData, obj, nStartPos, out nStartPos);
                ++nStartPos;
            }

            obj.iId = nSN;

            return obj;
        }

        //----------------------------------------
        static private List<OneCol> tmp_static_ltCols = new List<OneCol>();
    }
}
