/*
 * Loads a GBK-encoded table text file and answers lookups by row id or index and column header.
 * Load keeps each data row as an unsplit string keyed by its numeric id. Only when Get first asks
 * for a column is the row split on the quote-comma-quote separator; the split array is then cached
 * and the raw string dropped. Load_Old and Get_Old keep a tab-separated path that splits every row
 * up front into Rows, with the header stored as row 0. Both paths write HeadRow, so whichever load
 * ran last decides the header that Get and Get_Old see.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LiteCommon;
namespace LiteExtra.File
{
    public class CSV
    {
        public string StrPath { get { return m_strPath; } }
        /// <summary>
        /// Holds only rows not yet split by Get(int, string); once a row is split it leaves this
        /// map.
        /// </summary>
        public Dictionary<int, string> DicIdWithString { get { return m_dicIdWithString; } }//主键名，索引
        public string[] HeadRow;//表的头部，字段
        public IList<string[]> Rows = new List<string[]>();//表内容,行
        /// <summary>
        /// Every line of the last Load, kept after loading.
        /// </summary>
        public string[] arrRow;
        private Dictionary<int, string> m_dicIdWithString = new Dictionary<int, string>();
        /// <summary>
        /// Rows already split by Get(int, string), keyed by id; element 0 is the column after the
        /// id column.
        /// </summary>
        private Dictionary<int, string[]> m_dicIdWithRealSplitValue = new Dictionary<int, string[]>();
        private string m_strPath = "";
        //旧方法
        public string Get_Old(int _Idx, string _Head)
        {
            if (HeadRow == null)
            {
                return null;
            }
            if (_Idx < 0 || _Idx >= Rows.Count)
            {
                return null;
            }
            if (_Head == null)
            {
                return null;
            }

            int chosedHeadRowIdx = -1;
            for (int i = 0; i < HeadRow.Length; i++)
            {
                if (HeadRow[i] != _Head)
                {
                    continue;
                }
                chosedHeadRowIdx = i;
                break;
            }
            if (chosedHeadRowIdx == -1)//没找到
            {
                return null;
            }
            // Rows[0] is the header row itself, so index 0 returns the header name and data starts
            // at index 1.
            return Rows[_Idx][chosedHeadRowIdx];
        }
        public bool Load_Old(string _PathAndFileName)
        {
            HeadRow = null;
            Rows.Clear();

            string body = "";
            try
            {
                Stream stream;
                LoadFile.SyncLoad(_PathAndFileName, out stream, false);
                using (stream)
                {
                    body = GBKEncoding.GBKEncoder.Read(stream);
                }
            }
            catch (Exception e)
            {
                BLog.E(this, "Can't Load the " + _PathAndFileName + ":" + e.Message);
                return false;
            }
            string[] totalRowArr = body.Split('\n');
            if (totalRowArr.Length == 0)
            { return true; }
            Clear(ref totalRowArr[0]);
            {
                string[] headRowArr = totalRowArr[0].Split(new string[] { "\t" }, StringSplitOptions.None);
                Clear(ref headRowArr);
                Rows.Add(headRowArr);
                for (int i = 1; i < totalRowArr.Length; ++i)
                {
                    Clear(ref totalRowArr[i]);
                    string[] rowArr = totalRowArr[i].Split(new string[] { "\t" }, StringSplitOptions.None);
                    // Rows whose field count differs from the header's are dropped without notice.
                    if (rowArr.Length != headRowArr.Length)
                    { continue; }
                    Clear(ref rowArr);
                    Rows.Add(rowArr);
                }
                if (Rows.Count > 0)
                {
                    HeadRow = Rows[0];
                }
            }

            return true;
        }
        /// <summary>
        /// 新方法，性能加大提高
        /// </summary>
        /// <param name="nID"></param>
        /// <returns></returns>
        public string Get(int nID)
        {
            // Returns the raw rest of the row after the id, or "" for an unknown id; once Get(int,
            // string) has split that row, this also returns "".
            if (m_dicIdWithString.ContainsKey(nID))
            { return m_dicIdWithString[nID]; }
            return "";
        }
        public string Get(int _Idx, string _Head)
        {
            if (HeadRow == null)
            {
                return null;
            }
            if (_Idx < 0)
            {
                return null;
            }
            if (_Head == null)
            {
                return null;
            }

            int chosedHeadRowIdx = -1;
            for (int i = 0; i < HeadRow.Length; i++)
            {
                if (HeadRow[i] != _Head)
                {
                    continue;
                }
                chosedHeadRowIdx = i;
                break;
            }

            if (m_dicIdWithRealSplitValue.ContainsKey(_Idx))
            {
                string[] arrSplitValue = m_dicIdWithRealSplitValue[_Idx];
                if (arrSplitValue == null || arrSplitValue.Length == 0)
                {
                    return null;
                }
                // Header column 0 is the id column, which is not kept in the split array, so
                // header index 2 maps to element 1 and index 0 gives null.
                if (chosedHeadRowIdx == -1 || chosedHeadRowIdx <= 0 || chosedHeadRowIdx - 1 >= arrSplitValue.Length)//找不到
                {
                    return null;
                }
                return arrSplitValue[chosedHeadRowIdx - 1];
            }
            else
            {
                if (!m_dicIdWithString.ContainsKey(_Idx))
                { return null; }
                string rowStr = m_dicIdWithString[_Idx];
                Clear(ref rowStr);
                // Example: the stored string abc","x""y splits into abc and x""y, and Clear(ref
                // string[]) then turns the second part into x"y.
                string[] rowArr = rowStr.Split(new string[] { "\",\"" }, StringSplitOptions.None);
                Clear(ref rowArr);
                if (rowArr == null || rowArr.Length == 0)
                {
                    return null;
                }
                if (chosedHeadRowIdx == -1 || chosedHeadRowIdx <= 0 || chosedHeadRowIdx - 1 >= rowArr.Length)//找不到
                {
                    return null;
                }
                // The split is cached only when the header was found, so a lookup with an unknown
                // header leaves the row unsplit.
                m_dicIdWithRealSplitValue.Add(_Idx, rowArr);
                m_dicIdWithString.Remove(_Idx);
                return rowArr[chosedHeadRowIdx - 1];
            }
        }
        public bool Load(string _PathAndFileName)
        {
            if (string.IsNullOrEmpty(_PathAndFileName))
            { return false; }
            m_strPath = _PathAndFileName;
            HeadRow = null;
            m_dicIdWithString.Clear();
            m_dicIdWithRealSplitValue.Clear();

            string body = "";
            try
            {
                Stream stream;
                LoadFile.SyncLoad(_PathAndFileName, out stream, false);
                using (stream)
                {
                    body = GBKEncoding.GBKEncoder.Read(stream);
                }
            }
            catch (Exception e)
            {
                BLog.E(this, "Can't Load the " + _PathAndFileName + ":" + e.Message);
                return false;
            }
            arrRow = body.Split('\n');
            if (arrRow.Length == 0)
            { return true; }
            Clear(ref arrRow[0]);
            // A header line "ID","Name" loses its outer quotes and is split on the
            // quote-comma-quote run into ID and Name.
            HeadRow = arrRow[0].Split(new string[] { "\",\"" }, StringSplitOptions.None);
            Clear(ref HeadRow);
            // Starting at 2 means the line right after the header is never read.
            for (int i = 2; i < arrRow.Length; ++i)
            {
                Clear(ref arrRow[i]);
                // Lines shorter than 10 characters, such as a blank last line, are skipped.
                if (arrRow[i].Length < 10)
                { continue; }
                int splitIdx = arrRow[i].IndexOf(",");
                // For the line "5","abc","def" the outer quotes are stripped first, so the first
                // comma is at 2; the id is 5, since the character before the comma is a quote, and
                // the stored rest is abc","def.
                string idx = arrRow[i].Substring(0, splitIdx - 1);
                string rowStr = arrRow[i].Substring(splitIdx + 2, arrRow[i].Length - (splitIdx + 2));
                int number = 0;
                if (int.TryParse(idx, out number))
                {
                    // A repeated id makes Add throw, and because this is outside the try block the
                    // exception leaves Load.
                    m_dicIdWithString.Add(number, rowStr);
                }
            }
            return true;
        }
        //释放
        public void Release()
        {
            // The maps are left null, so Load and Get(int) throw if called after Release; Rows is
            // not cleared here.
            if (m_dicIdWithString != null)
            {
                m_dicIdWithString.Clear();
                m_dicIdWithString = null;
            }

            if (m_dicIdWithRealSplitValue != null)
            {
                m_dicIdWithRealSplitValue.Clear();
                m_dicIdWithRealSplitValue = null;
            }

            if (HeadRow != null)
            { HeadRow = null; }
            if (arrRow != null)
            { arrRow = null; }
        }
        /// <summary>
        /// Strips one pair of outer quotes, also when the text ends in a quote and a carriage
        /// return, so "abc" and "abc"\r both become abc; other text is left as is.
        /// </summary>
        private void Clear(ref string _Val)
        {
            // 完整无缺失值
            if (_Val.Length < 1)
            { return; }
            if (_Val[0] == '"' && _Val[_Val.Length - 1] == '"')
            {
                //字符串
                _Val = _Val.Substring(1, _Val.Length - 2);
            }
            else if (_Val[0] == '"' && _Val.Substring( _Val.Length - 2 ,2) == "\"\r")
            {
                _Val = _Val.Substring(1, _Val.Length - 3);
            }
        }
        private void Clear(ref string[] _StrArr)
        {
            if (_StrArr == null)
            { return; }
            for (int i = 0; i < _StrArr.Length; i++)
            {
                // Unescapes doubled quotes inside each field.
                _StrArr[i] = _StrArr[i].Replace("\"\"", "\"");
            }
        }
    }
}
