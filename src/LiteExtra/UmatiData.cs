/*
 * Loads table rows from .data files: DataHandler opens a file, reads its leading index of (id,
 * start, end) records, and either keeps that index for loading rows on demand or hands the data
 * region to a subclass for a full parse. DataSetter pairs a DataParser, which finds one
 * tab-delimited cell in a byte buffer, with an optional AConvertProperty converter and a field
 * writer. ADataAttribute and its nested attributes mark which fields map to columns and how their
 * values are converted. DataFileCache keeps a bounded set of open file streams that handlers share
 * when ADataConfig.UseDataFileCache is on.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;
using System.Reflection;
using System.Reflection.Emit;

namespace LiteExtra
{
	/// <summary>
	/// Class-level attribute holding a data file name and a full-load flag; GetHandler returns null
	/// here, so a handler comes only from a subclass override.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public abstract class ADataAttribute : Attribute
    {
        [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
        public class ParamProperty : Attribute
        {
            /// <summary>
            /// Key is the header text a field is matched against; ParamName reads and writes the
            /// same value.
            /// </summary>
            public string Key;
            public string ParamName { get { return Key; } set { Key = value; } }
            public ParamProperty() { }
            public ParamProperty(string _Key) { Key = _Key; }
        }

        /// <summary>
        /// Converter that DataSetter runs on each parsed cell value before it is stored; each
        /// converter here reports a value it cannot convert by setting _Obj to null.
        /// </summary>
        [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
        public abstract class AConvertProperty : Attribute
        {
            public abstract void To(object _Val, out object _Obj);
        }

        /// <summary>
        /// Splits a string on commas, dropping empty pieces, and parses each piece as an int:
        /// "3,,5" gives {3, 5}. Any piece that fails, as in "3,a", makes the whole result null, as
        /// does a non-string or an all-empty input.
        /// </summary>
        public class ConvertIntArrayProperty : AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (!(_Val is string))
                {
                    return;
                }

                string[] strArr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strArr.Length == 0)
                {
                    return;
                }

                int[] arr = new int[strArr.Length];

                for (int i = 0; i < strArr.Length; i++)
                {
                    int v = 0;
                    if (!int.TryParse(strArr[i], out v))
                    {
                        return;
                    }

                    arr[i] = v;
                }

                _Obj = arr;
            }
        }
        /// <summary>
        /// Parses comma-separated "key:value" pairs into a dictionary, reading float values in the
        /// invariant culture: "1:0.5,2:3" gives {1→0.5, 2→3}. A pair without exactly two non-empty
        /// parts, or with an unparsable number, makes the result null, and a repeated key makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public class ConvertMapIntKeyFloatValueProperty : AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (!(_Val is string))
                {
                    return;
                }

                string[] strArr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strArr.Length == 0)
                {
                    return;
                }

                var map = new Dictionary<int, float>();
                for (int i = 0; i < strArr.Length; i++)
                {
                    string[] strKV = strArr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (strKV.Length != 2)
                    {
                        return;
                    }

                    int k = 0;
                    if (!int.TryParse(strKV[0], out k))
                    {
                        return;
                    }
                    float v = 0;
                    if (!float.TryParse(strKV[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out v))
                    {
                        return;
                    }

                    map.Add(k, v);
                }

                _Obj = map;
            }
        }
        /// <summary>
        /// Turns a string (through LiteCommon.TryParseDataString), an integer or a float into a
        /// float multiplied by the ratio given to the attribute; with ratio 0.01, an int 250
        /// becomes 2.5. Other types, such as double, give null, and a long outside the int range
        /// makes Convert.ToInt32 throw OverflowException.
        /// </summary>
        public class ConvertFloatProperty : AConvertProperty
        {
            private float m_Ratio = 1f;
            public ConvertFloatProperty(float _Ratio = 1f)
            {
                m_Ratio = _Ratio;
            }

            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                float rst = 1.0f;

                if (_Val is string)
                {
                    if (!LiteCommon.TryParseDataString.To(_Val.ToString(), out rst, true))
                    {
                        return;
                    }
                }
                else if (_Val is int || _Val is long || _Val is short || _Val is int || _Val is byte || _Val is short)
                {
                    rst = Convert.ToInt32(_Val);
                }
                else if (_Val is float)
                {
                    rst = Convert.ToSingle(_Val);
                }
                else
                {
                    return;
                }

                _Obj = rst * m_Ratio;
            }
        }
        /// <summary>
        /// Comma-separated floats, each multiplied by the ratio; empty pieces are dropped, and one
        /// unparsable piece makes the whole result null.
        /// </summary>
        public class ConvertFloatArrayProperty : AConvertProperty
        {
            private float m_Ratio = 1f;
            public ConvertFloatArrayProperty(float _Ratio = 1f)
            {
                m_Ratio = _Ratio;
            }

            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (!(_Val is string))
                {
                    return;
                }

                string[] strArr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strArr.Length == 0)
                {
                    return;
                }

                float[] arr = new float[strArr.Length];

                for (int i = 0; i < strArr.Length; i++)
                {
                    float v = 0;
                    if (!LiteCommon.TryParseDataString.To(strArr[i], out v))
                    {
                        return;
                    }

                    arr[i] = v * m_Ratio;
                }

                _Obj = arr;
            }
        }

        /// <summary>
        /// Strings go through bool.TryParse, which accepts only true or false in any letter case,
        /// so a cell holding "1" yields null. An int or long is true when non-zero, and so is a
        /// float when not 0.
        /// </summary>
        public class ConvertBoolProperty : AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                bool bResult = false;

                if (_Val is string)
                {
                    if (!bool.TryParse(_Val as string, out bResult))
                    {
                        return;
                    }
                }
                else if (_Val is int || _Val is long)
                {
                    bResult = Convert.ToInt32(_Val) != 0;
                }
                else if (_Val is float)
                {
                    bResult = Convert.ToSingle(_Val) != 0;
                }
                else
                {
                    return;
                }

                _Obj = bResult;
            }
        }

        private bool m_bFullLoad;
        private string m_FileName;
        public bool FullLoad
        {
            get { return m_bFullLoad; }
        }
        public string FileName
        {
            get { return m_FileName; }
        }

        public ADataAttribute(string _FileName, bool bFullLoad)
        {
            m_FileName = _FileName;
            m_bFullLoad = bFullLoad;
        }

        public virtual DataHandler<T> GetHandler<T>(string strFilePath, bool bFullLoad, bool bPreLoadRaw, bool bFullPath) where T : AData<T>, new()
        {
            return null;
        }
    }
    /// <summary>
    /// Keeps up to ten open read streams keyed by full path, shared by every handler while the
    /// cache setting is on. Callers must seek before each read and must not close a cached stream
    /// themselves, since it stays in the map.
    /// </summary>
    public class DataFileCache : MonoBehaviour
	{
		private static DataFileCache _Instance;

		private Dictionary<string, FileStream> m_dict = new Dictionary<string, FileStream>();
		/// <summary>
		/// Paths in the order their streams were opened; the oldest is evicted first, and a cache
		/// hit does not move an entry.
		/// </summary>
		private List<string> m_lt = new List<string>();

		private DataFileCache()
		{
		}

		/// <summary>
		/// Created on first use by adding the component to a new GameObject, since Unity components
		/// are not built with a constructor; OnDestroy clears the field, so the next access after
		/// destruction makes a fresh one.
		/// </summary>
		public static DataFileCache Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new GameObject("FileCache").AddComponent<DataFileCache>();
				}
				return _Instance;
			}
		}

		/// <summary>
		/// Keeps the cache object, and its open streams, alive across scene loads.
		/// </summary>
		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Closes every cached stream and empties both collections, so a stream a handler still
		/// holds from this cache is closed as well.
		/// </summary>
		public void ClearCache()
		{
			foreach (KeyValuePair<string, FileStream> pr in m_dict)
			{
				pr.Value.Close();
			}
			m_dict.Clear();
			m_lt.Clear();
		}

		/// <summary>
		/// Destroying the cache object closes all its streams and clears the singleton reference.
		/// </summary>
		private void OnDestroy()
		{
			Debug.LogError("~DataFileCache");
			ClearCache();
			_Instance = null;
		}

		public void RemoveOne(FileInfo file)
		{
			// The map entry and its place in the order list are both removed.
			if (m_dict.ContainsKey(file.FullName))
			{
				FileStream fs = m_dict[file.FullName];
				if (fs != null) fs.Close();
				m_dict.Remove(file.FullName);
				m_lt.Remove(file.FullName);
			}
		}

		/// <summary>
		/// Returns the cached stream for the file's full path, or opens a new one that lets other
		/// readers, writers and deletion proceed meanwhile. Any exception while evicting or opening
		/// yields null rather than propagating.
		/// </summary>
		public FileStream GetFileStream(FileInfo file)
		{
			if (file == null)
			{
				return null;
			}

			if (m_dict.ContainsKey(file.FullName))
			{
				return m_dict[file.FullName];
			}

			try
			{
				// At ten entries the oldest path is closed and dropped before the new one is
				// added, so opening an eleventh file closes the first one opened; the finally
				// removes the entry even if Close throws.
				if (m_lt.Count >= 10)
				{
					if (m_dict.ContainsKey(m_lt[0]))
					{
						try
						{
							m_dict[m_lt[0]].Close();
						}
						finally
						{
							m_dict.Remove(m_lt[0]);
							m_lt.RemoveAt(0);
						}

					}
				}

				FileStream fs = file.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
				m_dict[file.FullName] = fs;
				m_lt.Add(file.FullName);
				return fs;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
    /// <summary>
    /// A .data file holds an Int32 count n, then n records of three Int32 values (id, start, end),
    /// then the row text; the positions in those records are relative to the end of the index.
    /// Parsed rows are cached in m_dictData, either all at once by a subclass's _LoadAll or one at
    /// a time through Get and _Get.
    /// </summary>
    public class DataHandler<T> where T : AData<T>, new()
    {
        public class LineSet
        {
            /// <summary>
            /// Positions of one row's first and last byte, counted from the start of the data
            /// region; nEnd is inclusive.
            /// </summary>
            public int nStart;
            public int nEnd;

            public override string ToString()
            {
                return nStart + " " + nEnd;
            }
        }

        /// <summary>
        /// Set once LoadAll or LoadAllSourceData has run, so a second call does nothing until
        /// ReloadAll clears it.
        /// </summary>
        private bool m_bLoadedAll;

        /// <summary>
        /// Rows parsed so far, keyed by id; null only when the constructor returned early for an
        /// empty file name.
        /// </summary>
        protected Dictionary<int, T> m_dictData;
        /// <summary>
        /// Maps each id to its row position; built only when the handler is not fully loaded, and
        /// null otherwise.
        /// </summary>
        protected Dictionary<int, LineSet> m_dictLineSets;

        protected FileInfo m_aFileInfo;
        protected bool m_bPreLoadRaw;
        /// <summary>
        /// Data region after the index, filled when preloading is requested or forced; _Get parses
        /// rows from it directly.
        /// </summary>
        protected byte[] m_arrData;

        private int m_nOffset;
        public int Offset
        {
            get { return m_nOffset; }
        }

        private string m_strFileName;


        public DataHandler(string strFileName, bool bFullLoad, bool bPreLoadRaw, bool bFullPath = false)
        {
            if (string.IsNullOrEmpty(strFileName))
            {
                return;
            }

            m_dictData = new Dictionary<int, T>();

            m_strFileName = strFileName;

            bool bDecryptData = false;

            Stream fs = null;
            // A full path is opened as given. A relative name is looked up first under
            // persistentDataPath, only on a mobile player outside the editor, then under
            // streamingAssetsPath, and last through LiteCommon.LoadFile.SyncLoad.
            if (bFullPath)
            {
                m_aFileInfo = new FileInfo(strFileName);
                fs = ADataConfig.UseDataFileCache ? DataFileCache.Instance.GetFileStream(m_aFileInfo) : m_aFileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            }
            else
            {
                m_aFileInfo = new FileInfo(Application.persistentDataPath + "/Data/Data/" + strFileName + ".data");
                if (m_aFileInfo.Exists && !Application.isEditor && Application.isMobilePlatform)
                {
                    fs = ADataConfig.UseDataFileCache ? DataFileCache.Instance.GetFileStream(m_aFileInfo) : m_aFileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                }
                else
                {
                    m_aFileInfo = new FileInfo(Application.streamingAssetsPath + "/Data/Data/" + strFileName + ".data");
                    if (m_aFileInfo.Exists)
                    {
                        fs = ADataConfig.UseDataFileCache ? DataFileCache.Instance.GetFileStream(m_aFileInfo) : m_aFileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                    }
                    else
                    {
                        // m_aFileInfo is left pointing at the missing streaming-assets file, so
                        // the data is copied into memory here and the stream is closed at the end;
                        // later reads rely on that buffer.
                        LiteCommon.LoadFile.SyncLoad("Data/Data/" + strFileName + ".data", out fs, false);
                        bPreLoadRaw = true;
                        bDecryptData = true;
                    }
                }
            }

            fs.Seek(0, SeekOrigin.Begin);
            BinaryReader br = new BinaryReader(fs);

            // The count of index records comes first; a negative count is only logged, and loading
            // continues.
            int nCnt = br.ReadInt32();
            if (nCnt < 0)
            {
                LiteCommon.BLog.E("Is a not valid data file!");
            }

            // Offset skips the count and n records of three 4-byte values: with 3 rows it is 3 ×
            // 12 + 4 = 40.
            m_nOffset = nCnt * 4 * 3 + 4;

            // The index is kept only for partial loading, and a repeated id keeps its last record.
            // A full load leaves m_dictLineSets null, which makes GetKeys, GetCount and HaveSN
            // fall back to the loaded rows.
            if (!bFullLoad)
            {
                m_dictLineSets = new Dictionary<int, LineSet>(nCnt);

                for (int i = 0; i < nCnt; i++)
                {
                    LineSet ls = new LineSet();
                    int nSN = br.ReadInt32();
                    ls.nStart = br.ReadInt32();
                    ls.nEnd = br.ReadInt32();
                    m_dictLineSets[nSN] = ls;
                }
            }

            // The preloaded copy runs from Offset to one byte before the end of the file: a
            // 1,000-byte file with Offset 40 gives 959 bytes.
            if (bPreLoadRaw)
            {
                fs.Seek(m_nOffset, SeekOrigin.Begin);
                long len = fs.Length - (m_nOffset + 1);
                m_arrData = new byte[len];
                fs.Read(m_arrData, 0, m_arrData.Length);
            }

            m_bPreLoadRaw = bPreLoadRaw;

            // Cached streams are left open for later reads through DataFileCache; the others,
            // including any SyncLoad stream, are closed now.
            if (bDecryptData || !ADataConfig.UseDataFileCache)
            {
                br.Close();
                fs.Close();
            }
        }

        public Dictionary<int, T> GetRawDict()
        {
            return m_dictData;
        }

        /// <summary>
        /// Prefers the index, which lists every row in the file, over the rows loaded so far.
        /// </summary>
        public ICollection<int> GetKeys()
        {
            if (m_dictLineSets != null)
            {
                return m_dictLineSets.Keys;
            }
            if (m_dictData != null)
            {
                return m_dictData.Keys;
            }
            return null;
        }

        /// <summary>
        /// Counts indexed rows when an index exists, otherwise the loaded rows.
        /// </summary>
        public int GetCount()
        {
            if (m_dictLineSets != null)
            {
                return m_dictLineSets.Count;
            }
            if (m_dictData != null)
            {
                return m_dictData.Count;
            }
            return 0;
        }

        /// <summary>
        /// Only rows already parsed; with an index and no full load, this can be a subset of
        /// GetKeys.
        /// </summary>
        public ICollection<T> GetValues()
        {
            if (m_dictData != null)
            {
                return m_dictData.Values;
            }
            return null;
        }

        public Dictionary<int, T>.Enumerator GetEnumerator()
        {
            return m_dictData.GetEnumerator();
        }

        public LineSet GetLineSet(int nSN)
        {
            if (m_dictLineSets == null)
            {
                return null;
            }

            if (m_dictLineSets.ContainsKey(nSN))
            {
                return m_dictLineSets[nSN];
            }

            return null;
        }

        protected virtual T _Get(int nSN)
        {
            return null;
        }

        /// <summary>
        /// Returns a cached row, or parses it with _Get and caches the result; a null result is
        /// cached too, so a missing id is not looked up again.
        /// </summary>
        public T Get(int nSN)
        {
            if (m_dictData.ContainsKey(nSN))
            {
                return m_dictData[nSN];
            }

            T rst = _Get(nSN);
            m_dictData[nSN] = rst;

            return rst;
        }

        /// <summary>
        /// Answers from the index when one exists, so it can be true for a row not yet parsed.
        /// </summary>
        public bool HaveSN(int nSN)
        {
            if (m_dictLineSets != null)
            {
                return m_dictLineSets.ContainsKey(nSN);
            }
            return m_dictData.ContainsKey(nSN);
        }

        /// <summary>
        /// Editor-only full parse: the file is reopened through LiteCommon.LoadFile.SyncLoad, and
        /// its data region after the index, again without the final byte, goes to _LoadAll. Closing
        /// the BinaryReader also closes the stream.
        /// </summary>
        public void LoadAll()
        {
            if (!UnityEngine.Application.isEditor)
            {
                return;
            }

            if (m_bLoadedAll)
            {
                return;
            }

            Stream fs = null;
            LiteCommon.LoadFile.SyncLoad("/Data/Data/" + m_strFileName + ".data", out fs, false);
            BinaryReader br = new BinaryReader(fs);
            int nCnt = br.ReadInt32();

            m_nOffset = nCnt * 4 * 3 + 4;

            fs.Seek(m_nOffset, SeekOrigin.Begin);
            long len = fs.Length - (m_nOffset + 1);
            byte[] arrData = new byte[len];
            fs.Read(arrData, 0, arrData.Length);
            br.Close();

            _LoadAll(arrData);

            m_bLoadedAll = true;
        }

        /// <summary>
        /// Editor-only merge of the base file and three suffixed variants, read in this order; each
        /// file's data region is added to the list, and _LoadAllSourceData combines them.
        /// </summary>
        public void LoadAllSourceData()
        {
            if (!UnityEngine.Application.isEditor)
            {
                return;
            }

            if (m_bLoadedAll)
            {
                return;
            }

            List<byte[]> arrayList = new List<byte[]>();

            LoadSingleData("", arrayList);
            LoadSingleData("_eng", arrayList);
            LoadSingleData("_thai", arrayList);
            LoadSingleData("_viet", arrayList);

            _LoadAllSourceData(arrayList);

            m_bLoadedAll = true;
        }

        private void LoadSingleData(string name, List<byte[]> arrList)
        {
            Stream fs = null;
            LiteCommon.LoadFile.SyncLoad("/Data/Data/" + m_strFileName + name + ".data", out fs, false);
            BinaryReader br = new BinaryReader(fs);
            int nCnt = br.ReadInt32();

            // Each file sets m_nOffset from its own count, so after the loop Offset belongs to the
            // last file read.
            m_nOffset = nCnt * 4 * 3 + 4;

            fs.Seek(m_nOffset, SeekOrigin.Begin);
            long len = fs.Length - (m_nOffset + 1);
            byte[] arrData = new byte[len];
            fs.Read(arrData, 0, arrData.Length);
            br.Close();

            arrList.Add(arrData);
        }

        /// <summary>
        /// Drops all parsed rows and reloads; outside the editor LoadAll returns at once, so the
        /// handler is left with an empty dictionary.
        /// </summary>
        public void ReloadAll()
        {
            m_dictData = new Dictionary<int, T>();
            m_bLoadedAll = false;
            LoadAll();
        }

        /// <summary>
        /// Parses only the first id the index enumerates, through Get; with no index nothing
        /// happens.
        /// </summary>
        public void PreLoad()
        {
            if (m_dictLineSets != null)
            {
                Dictionary<int, LineSet>.KeyCollection.Enumerator e = m_dictLineSets.Keys.GetEnumerator();

                if (e.MoveNext())
                {
                    Get(e.Current);
                }
            }
        }

        protected virtual void _LoadAll(byte[] arrData)
        {
        }

        protected virtual void _LoadAllSourceData(List<byte[]> arrDataList) { }

    }
	/// <summary>
	/// Parses one cell with its DataParser, optionally converts the value, and writes it to one
	/// field of a target object; without a field it only parses and returns the value, as the id
	/// column does.
	/// </summary>
	internal class DataSetter
	{
		private delegate void DelegateSet(object target, object obj);
		private DelegateSet EventSet;

		private DataParser m_aCatcher;
		private ADataAttribute.AConvertProperty m_aConvert;

		private FieldInfo m_aFieldInfo;
		private Type m_type;

		public DataSetter(Type type, FieldInfo aFieldInfo, DataParser aDataCatcher, ADataAttribute.AConvertProperty aConvert)
		{
			if (aFieldInfo != null)
			{
                // On iOS players the field is written through FieldInfo.SetValue, because
                // DynamicMethod needs a JIT that iOS does not allow. Elsewhere a small IL method
                // is emitted per column: load the target, load the value, unbox it when the field
                // is a value type, then store the field.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    EventSet = OnSet;
                }
                else
                {
                    Type[] arg = { typeof(object), typeof(object) };
                    // The method is owned by the record type, which lets it store to that type's
                    // fields; unbox.any needs a boxed value of exactly the field's type, so a
                    // converter's output must match the field, for example a float for a float
                    // field.
                    var dm = new DynamicMethod("_", typeof(void), arg, type);
                    var il = dm.GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldarg_1);
                    if (aFieldInfo.FieldType.IsValueType)
                        il.Emit(OpCodes.Unbox_Any, aFieldInfo.FieldType);
                    il.Emit(OpCodes.Stfld, aFieldInfo);
                    il.Emit(OpCodes.Ret);
                    EventSet = (DelegateSet)dm.CreateDelegate(typeof(DelegateSet));
                }

				m_aFieldInfo = aFieldInfo;
			}

			m_aCatcher = aDataCatcher;
			m_aConvert = aConvert;

			m_type = type;
		}

		/// <summary>
		/// Reflection path used on iOS; a setter without a field never gets this delegate.
		/// </summary>
		private void OnSet(object target, object obj)
		{
			if (m_aFieldInfo != null)
			{
				m_aFieldInfo.SetValue(target, obj);
			}
		}

		/// <summary>
		/// Set the data.
		/// </summary>
		/// <param name='arrData'>
		/// Arr data.
		/// </param>
		/// <param name='nStart'>
		/// N start.
		/// </param>
		/// <param name='nEnd'>
		/// Out n end.
		/// </param>
		public object SetData(byte[] arrData, object root, int nStart, out int nEnd)
		{
			object obj = null;
            // nEnd starts at nStart, so a setter without a parser reports that it consumed
            // nothing; otherwise the parser leaves it on the byte that ended the cell.
            nEnd = nStart;
			if (m_aCatcher != null)
            {
                m_aCatcher.Parse(arrData, nStart, out nEnd, out obj);
            }

			// A null parse result, as from the Nop parser, writes nothing; otherwise the
			// converter's output replaces the value and is what gets written and returned.
			if (obj != null)
			{
				if (m_aConvert != null)
				{
					m_aConvert.To(obj, out obj);
				}

				if (EventSet != null)
					EventSet(root, obj);
			}

			return obj;
		}
	}
	/// <summary>
	/// The base parser finds nothing. GetCatcher hands out one shared instance per parser kind,
	/// created on first request, with String and Text sharing the text parser and Float and Double
	/// sharing the float parser; any other value gives null.
	/// </summary>
	public class DataParser
	{
		public enum E_DataParserType
		{
			Nop,
			String,
			Text,
			Byte,
			Short,
			Int,
			Float,
			Double,
		}

		private static DataParser static_Nop;
		private static DataParser static_Text;
		private static DataParser static_Byte;
		private static DataParser static_Short;
		private static DataParser static_Int;
		private static DataParser static_Float;

		public virtual bool Parse(byte[] arrData, int nStartIdx, out int outEndIdx, out object obj)
		{
			outEndIdx = nStartIdx;
			obj = null;
			return false;
		}

		public static DataParser GetCatcher(E_DataParserType eType)
		{
			switch (eType)
			{
				case E_DataParserType.Nop:
					{
						if (static_Nop == null)
						{
							static_Nop = new NopDataParser();
						}

						return static_Nop;
					}
				case E_DataParserType.String:
				case E_DataParserType.Text:
					{
						if (static_Text == null)
						{
							static_Text = new TextDataParser();
						}

						return static_Text;
					}
				case E_DataParserType.Byte:
					{
						if (static_Byte == null)
            			{
							static_Byte = new ByteDataParser();
            			}

						return static_Byte;
					}
				case E_DataParserType.Short:
					{
						if (static_Short == null)
						{
							static_Short = new ShortDataParser();
						}

						return static_Short;
					}
				case E_DataParserType.Int:
					{
						if (static_Int == null)
						{
							static_Int = new IntDataParser();
						}

						return static_Int;
					}
				case E_DataParserType.Float:
				case E_DataParserType.Double:
					{
						if (static_Float == null)
						{
							static_Float = new FloatDataParser();
						}

						return static_Float;
					}
				default:
					{
						return null;
					}
			}
		}
	}
	/// <summary>
	/// Skips a cell: scans from nStartIdx to the first tab, zero byte, CR, LF or buffer end and
	/// reports that index with no value; on "ab\tc" from 0 it returns 2.
	/// </summary>
	internal class NopDataParser : DataParser
	{
		public override bool Parse(byte[] arrData, int nStartIdx, out int outEndIdx, out object obj)
		{
			obj = null;
			outEndIdx = 0;

			int i = nStartIdx;
			while (true)
			{			
				if (i >= arrData.Length ||
					arrData[i] == '\t' ||
					arrData[i] == 0 ||
					arrData[i] == '\r' || arrData[i] == '\n')
				{
					outEndIdx = i;
					return true;
				}

				++i;
			}
		}
	}
	/// <summary>
	/// Same scan as the Nop parser, but decodes the bytes before the delimiter as UTF-8; an empty
	/// cell gives an empty string, which is non-null and so is still written to its field.
	/// </summary>
	internal class TextDataParser : DataParser
	{
		public override bool Parse(byte[] arrData, int nStartIdx, out int outEndIdx, out object obj)
		{
			obj = null;
			outEndIdx = 0;

			int i = nStartIdx;
			while (true)
			{			
				if (i >= arrData.Length ||
					arrData[i] == '\t' ||
					arrData[i] == 0 ||
					arrData[i] == '\r' || arrData[i] == '\n')
				{
					obj = System.Text.Encoding.UTF8.GetString(arrData, nStartIdx, i - nStartIdx);
					outEndIdx = i;
					return true;
				}

				++i;
			}
		}
	}
}
