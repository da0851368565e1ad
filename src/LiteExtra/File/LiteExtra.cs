/*
 * Collects general helpers for a Unity game: gzip and GBK text file access built on LoadFile path
 * resolution, database column and table attributes with a JSON converter, JSON-friendly vector and
 * quaternion structs, gettext translation, forgiving number parsing, transform and math helpers,
 * lazily created object pools, a level-tagged logger with a small in-memory log buffer, and list
 * search helpers. File access goes through LoadFile: a relative name resolves to
 * persistentDataPath when the file exists there, otherwise to streamingAssetsPath. SyncLoad hands
 * back either a FileStream or, for paths containing "://", a MemoryStream filled by a blocking WWW
 * request. GZip and JSON wrap those streams with decompression or GBK decoding and report failures
 * through BLog.E. TranslatorManager loads the .mo catalogs once, when its static Instance is
 * created, and Translator components look text up through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using fastJSON;
using ICSharpCode.SharpZipLib.GZip;
using NGettext;
using LiteCommon;
using LitJson;

////////////////////////////////////////////////////////////文件操作控制
//读写GZip
namespace LiteExtra.File
{
	#region Context: GZip的处理方式
    /// <summary>
    /// Reads and writes whole gzip-compressed files as byte arrays; a relative path goes through
    /// LoadFile resolution unless _AbsUrl is true.
    /// </summary>
    public class GZip
    {
        //ReadFile : Read Gzip file. Automatically decompresse, and return the decompressed byte buffer
        //_FilePath : has no relationship with assercache.
        //_AbsUrl : true,  _FilePath is a absolute url, //
        //           false, _FilePath is a relative url, it will use "LoadFile.GetFullStreamingAssetsFilePath()" 
        //                  to change relative to absolute dir.
        public static byte[] Read(string _FilePath, bool _AbsUrl = false)
        {
            // Declared outside the try so the catch block can still close the file stream if
            // opening the gzip layer or decompressing throws.
            System.IO.Stream tempInputStream = null;
            try
            {
                // SyncLoad throws when a local file is missing; that exception lands in the catch
                // below, which logs it and makes Read return null.
                LoadFile.SyncLoad(_FilePath, out tempInputStream, _AbsUrl);

                if (null == tempInputStream)
                    return null;

                GZipInputStream tempGZipInputStream = new GZipInputStream(tempInputStream);
                // The decompressed size is not known in advance, so chunks are collected first and
                // joined into one array at the end.
                BufferList tempBufferList = new BufferList();

                // One 1024-byte buffer is reused for every read; BufferList.Add stores a copy, so
                // later reads do not overwrite chunks already kept.
                byte[] tempBuffer = new byte[BufferList.DefaultBufferSize];
                int tempReadSize = 0;
                // Read returns 0 at the end of the stream and may return fewer than 1024 bytes on
                // any pass; that count is stored with the chunk so only valid bytes are copied out
                // later.
                while ((tempReadSize = tempGZipInputStream.Read(tempBuffer, 0, BufferList.DefaultBufferSize)) > 0)
                {
                    tempBufferList.Add(tempBuffer, tempReadSize);
                }
                // The streams are closed here on success; if decompression throws, the file stream
                // is closed in the catch below.
                tempGZipInputStream.Close();
				tempInputStream.Close();
                return tempBufferList.GetBytes();
            }
            catch (Exception _Ex)
            {
                // The log tag reads "[ByteFile.Read]"; after logging, the method falls through to
                // return null.
                BLog.E("[ByteFile.Read] Can't read the " + _FilePath + ":" + _Ex.Message);
                if (null != tempInputStream)
                    tempInputStream.Close();
            }
            return null;
        }

        //WriteFile : Write the byte buffer into file, with compresse.
        //_FilePath : has no relationship with assercache.
        //_AbsUrl : true,  _FilePath is a absolute url, //
        //           false, _FilePath is a relative url, it will use "LoadFile.GetFullStreamingAssetsFilePath()" 
        //                  to change relative to absolute dir.
        public static bool Write(string _FilePath, byte[] _Value, bool _AbsUrl = false)
        {
            // A null buffer returns false before any file is opened or truncated.
            if (null == _Value)
                return false;

            System.IO.Stream tempOutputStream = null;
            try
            {
                // SyncWrite opens or creates the target and truncates it to zero length, so the
                // old content is gone before any compressed bytes are written.
                LoadFile.SyncWrite(_FilePath, out tempOutputStream, _AbsUrl);

                if (null == tempOutputStream)
                    return false;

                // The gzip layer compresses everything written through it into the file stream
                // underneath.
                GZipOutputStream tempGZipOutputStream = new GZipOutputStream(tempOutputStream);
                tempGZipOutputStream.Write(_Value, 0, _Value.Length);
                
                // Closing the gzip stream finishes the compressed data and writes the gzip
                // trailer; the file is only a complete gzip file after this call.
                tempGZipOutputStream.Close();
				tempOutputStream.Close();

                return true;
            }
            catch (Exception _Ex)
            {
                BLog.E("[ByteFile.Write] Can't write the " + _FilePath + ":" + _Ex.Message);
                if (null != tempOutputStream)
                    tempOutputStream.Close();
            }

            return false;
        }

        /// <summary>
        /// Accumulates fixed-size read chunks together with their valid lengths and joins them into
        /// one array on request.
        /// </summary>
        internal class BufferList
        {
            private struct BufferInfo
            {
                public byte[] buffer;
                public int size;
            }

            /// <summary>
            /// Chunk size used by GZip.Read for each decompression read.
            /// </summary>
            internal const int DefaultBufferSize = 1024;
            IList<BufferInfo> m_BufferInfoList = new List<BufferInfo>();
            public BufferList Add(byte[] _Buffer, int _Size)
            {
                BufferInfo tempInfo = new BufferInfo();
                // The whole buffer is cloned, even when only part of it is valid; size records the
                // valid prefix that GetBytes copies.
                tempInfo.buffer = _Buffer.Clone() as byte[];
                tempInfo.size = _Size;
                m_BufferInfoList.Add(tempInfo);
                return this;
            }

            /// <summary>
            /// Two passes: the first sums the chunk sizes, the second copies each chunk's valid
            /// prefix in order. For chunks of 1024, 1024 and 300 bytes the result is 2348 bytes,
            /// filled at offsets 0, 1024 and 2048. With no chunks the result is an empty array.
            /// </summary>
            public byte[] GetBytes()
            {
                int tempFullSize = 0;
                for (int i = 0; i < m_BufferInfoList.Count; ++i)
                {
                    tempFullSize += m_BufferInfoList[i].size;
                }

                int tempCurrentPos = 0;
                byte[] tempBytes = new byte[tempFullSize];
                for (int i = 0; i < m_BufferInfoList.Count; ++i)
                {
                    Array.Copy(m_BufferInfoList[i].buffer, 0, tempBytes, tempCurrentPos, m_BufferInfoList[i].size);
                    tempCurrentPos += m_BufferInfoList[i].size;
                }
                return tempBytes;

            }
        }
    }
	#endregion

	#region Context: Json的处理方式
	/// <summary>
	/// Loads GBK-encoded JSON into object arrays and reads or writes whole GBK text files through
	/// LoadFile paths.
	/// </summary>
	public class JSON
	{
		/// <summary>
		/// Returns true and fills _Val on success. On any failure (opening, decoding or parsing) it
		/// logs through BLog.E, leaves _Val null and returns false.
		/// </summary>
		public bool Load(string _PathAndFileName, out  object[] _Val) 
		{
			string _Context = null;
			_Val = null;
			try
			{
				System.IO.Stream tempJsonStream;
				LoadFile.SyncLoad(_PathAndFileName, out tempJsonStream);
				
				// The using block disposes the stream after decoding, even if GBK decoding throws.
				using (tempJsonStream)
				{
					_Context = GBKEncoding.GBKEncoder.Read(tempJsonStream);
				}
				// The document must have a JSON array at the top level; fastJSON chooses the
				// runtime type of each element.
				_Val = fastJSON.JSON.ToObject<object[]>(_Context
				                                   );
			}
			catch (Exception _Ex) 
			{
				BLog.E(this, "Can't Load the " + _PathAndFileName +":" + _Ex.Message );
				return false;
			}
			
			return true;
		}

		//////////////////////////////////////////////////////////////////////////
		//读写gbk文本
		public static string ReadFile(string _FilePath)
		{
			// Unlike Load, nothing is caught here: a missing file or a decoding error goes
			// straight to the caller.
			System.IO.Stream tempJsonStream;
			LoadFile.SyncLoad(_FilePath, out tempJsonStream);
			
			using (tempJsonStream)
			{
				return GBKEncoding.GBKEncoder.Read(tempJsonStream);
			}
		}
		/// <summary>
		/// The path goes through GetFullStreamingAssetsFilePath, so the write replaces the
		/// persistentDataPath copy if one exists and otherwise targets streamingAssetsPath.
		/// Creating the StreamWriter creates the file or empties an existing one.
		/// </summary>
		public static bool WriteFile(string _FilePath, string _Context)
		{
			StreamWriter tempSW = new StreamWriter(LoadFile.GetFullStreamingAssetsFilePath(_FilePath));
			if (null == tempSW)
				return false;
			
			// The GBK bytes go straight to the writer's underlying file stream rather than through
			// the writer's own text encoding.
			GBKEncoding.GBKEncoder.Write(tempSW.BaseStream, _Context);
			tempSW.Close();
			
			return true;
		}
	}
	#endregion
}


namespace LiteExtra.Test
{
	[UnConfuseAll]
	public class TestSpawnObjectFromPackage : MonoBehaviour
	{
		public string SpawnObjectPath = "";
	}
}
namespace LiteCommon
{
	#region Context: Database
	#region Context: Attributes
	/// <summary>
	/// Marks a field as a database column. The first constructor leaves Name null, and the second
	/// leaves IsAutoIncrement false.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class DbColumnAttribute : System.Attribute
	{
		public string Name;
		public bool IsPrimary;
		public bool IsAutoIncrement;
		
		public DbColumnAttribute(bool _IsPrimary = false, bool _IsAutoIncrement = false)
		{
			IsPrimary = _IsPrimary;
			IsAutoIncrement = _IsAutoIncrement;
		}
		
		/// <summary>
		/// The parameter has the same name as the field, so this. is needed to assign the field
		/// rather than the parameter.
		/// </summary>
		public DbColumnAttribute(string _Name, bool IsPrimary = false)
		{
			Name = _Name;
			this.IsPrimary = IsPrimary;
		}
		
		/// <summary>
		/// Conversion hook for a column field: To turns the field's value into its stored form, and
		/// Set writes a stored value back into the field of a given object through reflection.
		/// </summary>
		[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
		public abstract class AConvertAttribute : System.Attribute
		{
			public abstract object To(object _Value);
			public abstract void Set(object _Obj, FieldInfo _FieldInfo, object _Value);
		}
		[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
		public class DbJsonConvertAttribute : AConvertAttribute
		{
			System.Type m_Type;
			System.Type[] m_IgnoreAttributes;
			/// <summary>
			/// m_Type is the exact field type to convert. Members marked with any of the
			/// _IgnoreAttributes types are left out of the JSON that To produces.
			/// </summary>
			public DbJsonConvertAttribute(System.Type _Type, params System.Type[] _IgnoreAttributes)
			{
				m_Type = _Type;
				m_IgnoreAttributes = _IgnoreAttributes;
			}
			
			public override object To(object _Value)
			{
				// The match must be exact: a value whose runtime type is a subclass of m_Type is
				// not serialized and gives null.
				if (_Value.GetType() != m_Type)
					return null;
				
				// A new parameter set is built on every call, so the ignore list is applied per
				// call.
				fastJSON.JSONParameters tempJSONParameters = new fastJSON.JSONParameters();
				if (m_IgnoreAttributes != null && m_IgnoreAttributes.Length > 0)
				{
					tempJSONParameters.IgnoreAttributes.AddRange(m_IgnoreAttributes);
				}
				return fastJSON.JSON.ToJSON(_Value, tempJSONParameters);
			}
			
			public override void Set(object _Obj, FieldInfo _FieldInfo, object _Value)
			{
				// Only string input is handled; any other value returns early and leaves the field
				// unchanged.
				string tempJsonContext = _Value as string;
				if (null == tempJsonContext) return;
				
				// Deserializes the JSON text into an instance of m_Type and assigns it to the
				// field on _Obj.
				object tempRealValue = fastJSON.JSON.ToObject(tempJsonContext, m_Type);
				_FieldInfo.SetValue(_Obj, tempRealValue);
			}
		}
	}
	
	
	/// <summary>
	/// Maps a class to a database table name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class DbTableAttribute : System.Attribute
	{
		public string Name;
		public DbTableAttribute(string _Name)
		{
			Name = _Name;
		}
	}
	#endregion
	#endregion//Database
}

namespace LiteCommon
{
	//LoadFile : load and write file with different enviroment.
	//1.Editor: using application.StreamingAssetPath
	//2.iphone: using application.PersistentDataPath
	public class LoadFile
	{
		/////////////////////////////////////
		//Property of the file load class.
		public static string m_strPersistentDataPath = Application.persistentDataPath;
		public static string m_strStreamingAssetsPath = Application.streamingAssetsPath;
		public static string m_strDataPath = Application.dataPath + "!assets";
		////////////////////////////////////////////////////
		//GetFullStreamingAssetsFilePath : 这个方法需要分两步：
		//1: 首先判断文件是否存在，persistentDataPath
		//2: 如果不存在的话，直接返回StreamingAssetsPath的路径
		public static string GetFullStreamingAssetsFilePath(string _FileName)
		{
			
			// Looks in persistentDataPath first. For "cfg.json", if persistentDataPath/cfg.json
			// exists that path is returned; otherwise streamingAssetsPath/cfg.json is returned
			// without checking that it exists.
			if (System.IO.File.Exists(m_strPersistentDataPath + "/" + _FileName))
				return m_strPersistentDataPath + "/" + _FileName;
			
			return m_strStreamingAssetsPath + "/" + _FileName;
		}
		/// <summary>
		/// Uses the same lookup as GetFullStreamingAssetsFilePath.
		/// </summary>
		public static string GetFullStreamingAssetsFilePathBundle(string _FileName)
		{
			if (System.IO.File.Exists(m_strPersistentDataPath + "/" + _FileName))
				return m_strPersistentDataPath + "/" + _FileName;
			
			return m_strStreamingAssetsPath + "/" + _FileName;
		}
		public static void SyncLoad(string _FilePath, out System.IO.Stream _Stream, bool _AbsUrl = false)
		{
			// With _AbsUrl true the path is used exactly as given and no folder lookup happens.
			_FilePath = _AbsUrl ? _FilePath : GetFullStreamingAssetsFilePath(_FilePath);
			// A path with a scheme separator is fetched with WWW instead of opened as a file. This
			// covers the jar: URL that Unity uses for streaming assets on Android.
			if (_FilePath.Contains("://"))
			{
				// The empty loop spins until the request finishes, so the call blocks the calling
				// thread, and the whole response is held in memory.
				var tempWWW = new WWW(_FilePath);
				while (!tempWWW.isDone);
				
				_Stream = new MemoryStream(tempWWW.bytes);
			}
			else
			{
				// Opens an existing file read-only and throws if it is missing. The ReadWrite and
				// Delete sharing flags let other handles write to or delete the file while this
				// stream is open.
				_Stream = new System.IO.FileStream(_FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete);
			}
		}
		//SyncWrite : 同步流写入
		public static void SyncWrite(string _FilePath, out System.IO.Stream _Stream, bool _AbsUrl = false)
		{
			// Writes have no URL branch; the resolved path is always opened as a local file.
			_FilePath = _AbsUrl ? _FilePath : GetFullStreamingAssetsFilePath(_FilePath);
			
			// OpenOrCreate keeps any existing content, so the SetLength(0) call that follows
			// empties it. Without that call, shorter new data would leave old bytes at the end of
			// the file.
			_Stream = new System.IO.FileStream(_FilePath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete);
			_Stream.SetLength(0);//清空现有文件
			
		}
	}

	#region Context: 转换代码
	[Serializable]
	public struct JsonQuaternion
	{
		[SerializeField]
		public float w;
		[SerializeField]
		public float x;
		[SerializeField]
		public float y;
		[SerializeField]
		public float z;
		
		/// <summary>
		/// The parameter order is w, x, y, z, while Unity's Quaternion constructor takes x, y, z,
		/// w; the implicit operators below reorder the values.
		/// </summary>
		public JsonQuaternion(float _W = 0, float _X = 0, float _Y = 0, float _Z = 0)
		{
			w = _W;
			x = _X;
			y = _Y;
			z = _Z;
		}
		
		public JsonQuaternion(Quaternion _Value)
		{
			w = _Value.w;
			x = _Value.x;
			y = _Value.y;
			z = _Value.z;
		}
		public static implicit operator JsonQuaternion(Quaternion _Value)
		{
			return new JsonQuaternion(_Value.w, _Value.x, _Value.y, _Value.z);
		}
		
		public static implicit operator Quaternion(JsonQuaternion _Value)
		{
			// Converting back puts w last, so the JSON form of Unity's identity (w = 1) becomes
			// new Quaternion(0, 0, 0, 1) again.
			return new Quaternion(_Value.x, _Value.y, _Value.z, _Value.w);
		}
		public override string ToString()
		{
			// Prints w first, so the identity rotation shows as "(1,0,0,0)".
			return "(" + w + "," + x + "," + y + "," + z + ")";
		}
	}
	
	[Serializable]
	public struct JsonVector3
	{
		[SerializeField]
		public float x;
		[SerializeField]
		public float y;
		[SerializeField]
		public float z;
		
		public JsonVector3(float _X = 0, float _Y = 0, float _Z = 0)
		{
			x = _X;
			y = _Y;
			z = _Z;
		}
		
		public JsonVector3(Vector3 _Value)
		{
			x = _Value.x;
			y = _Value.y;
			z = _Value.z;
		}
		public static implicit operator JsonVector3(Vector3 _Value)
		{
			return new JsonVector3(_Value.x, _Value.y, _Value.z);
		}
		
		public static implicit operator Vector3(JsonVector3 _Value)
		{
			return new Vector3(_Value.x, _Value.y, _Value.z);
		}
		public override string ToString()
		{
			return "(" + x + "," + y + "," + z + ")";
		}
		
		/// <summary>
		/// Fills components from a parsed JSON object. It returns false only for null or
		/// non-dictionary input. A missing or non-numeric key leaves that component unchanged, yet
		/// the method still returns true: {"x":1,"y":"a"} sets x to 1 and keeps y and z.
		/// </summary>
		public bool FromJSONObject(object _Obj)
		{
			if (null == _Obj)
				return false;
			
			
			Dictionary<string, object> tempDictionaryObj = _Obj as Dictionary<string, object>;
			if (null == tempDictionaryObj) 
				return false;
			
			object tempX;
			if (tempDictionaryObj.TryGetValue("x", out tempX))
			{
				// Only these four boxed numeric types are accepted; strings, decimals and other
				// types are skipped.
				if (tempX is float || tempX is double || tempX is int || tempX is long) 
				{
					x = Convert.ToSingle(tempX);
				}
			}
			
			object tempY;
			if (tempDictionaryObj.TryGetValue("y", out tempY))
			{
				if (tempY is float || tempY is double || tempY is int || tempY is long) 
				{
					y = Convert.ToSingle(tempY);
				}
			}
			
			object tempZ;
			if (tempDictionaryObj.TryGetValue("z", out tempZ))
			{
				if (tempZ is float || tempZ is double || tempZ is int || tempZ is long) 
				{
					z = Convert.ToSingle(tempZ);
				}
			}
			
			return true;
		}
	}
	#endregion
}

namespace LiteCommon
{
	#region Context: Translator
	/// <summary>
	/// Singleton created when the type is first used; its constructor loads every catalog up front.
	/// </summary>
	public class TranslatorManager
	{
		public static TranslatorManager Instance = new TranslatorManager();
		public Dictionary<string, ICatalog> LangCatalogs = new Dictionary<string, ICatalog>();
		
		protected TranslatorManager()
		{
			// The Locale folder must exist as a plain directory under streamingAssetsPath.
			// Directory.GetFiles throws otherwise, and because this runs while the static Instance
			// is being created, the first use of TranslatorManager fails.
			foreach(string _File in Directory.GetFiles(UnityEngine.Application.streamingAssetsPath + "/Locale", "*.mo"))
			{
				Stream _Stream = File.OpenRead(_File);
				if(_Stream != null)
				{
					// The catalog is built from the stream here, and the stream is closed right
					// after.
					ICatalog _Catalog = new Catalog(_Stream);
					_Stream.Close();
					
					if (_Catalog != null)
					{
						// The key is the file name without its extension, so Locale/zh.mo is
						// stored under "zh", the code that Lang returns for Chinese.
						string _Lang = Path.GetFileNameWithoutExtension(_File);
						LangCatalogs.Add(_Lang, _Catalog);
					}
				}
			}
		}
		
		/// <summary>
		/// Maps a Unity language to a catalog key. Only SystemLanguage.Chinese gives "zh";
		/// ChineseSimplified and ChineseTraditional are separate enum values and give "default",
		/// like every other language.
		/// </summary>
		public static string Lang(SystemLanguage _Lang)
		{
			string _Ret = "default";
			if(SystemLanguage.Chinese == _Lang)
				_Ret="zh";
			
			return _Ret;
		}
		
		public static string Do(string _Key)
		{
			return Do(_Key, Application.systemLanguage);
		}
		
		/// <summary>
		/// Returns _Key unchanged when no catalog matches the language code. Otherwise NGettext's
		/// GetString returns the translation, or the key itself when the catalog has no entry for
		/// it.
		/// </summary>
		public static string Do(string _Key, SystemLanguage _Lang)
		{
			string _StrLang = Lang(_Lang);
			if (!Instance.LangCatalogs.ContainsKey(_StrLang))
				return _Key;
			
			ICatalog _GetText = Instance.LangCatalogs[_StrLang];
			if(_GetText == null)
				return _Key;
			
			return _GetText.GetString(_Key);
		}
	}
	
	[UnConfuseAll]
	public class Translator : MonoBehaviour
	{
		/// <summary>
		/// Left at Unknown, this uses the "default" catalog.
		/// </summary>
		public SystemLanguage Lang = SystemLanguage.Unknown;
		
		public string Origin = "";
		public string Value
		{
			get
			{
				// Looked up again on every read; nothing is cached, so catalog changes show up at
				// once.
				return TranslatorManager.Do(Origin, Lang);
			}
		}
	}
	#endregion
}
#region Context: 数值转换
namespace LiteCommon
{
	/// <summary>
	/// Parses strings and boxed values into float, int and bool, reporting success or falling back
	/// to a default instead of throwing.
	/// </summary>
	public static class TryParseDataString
	{
		//浮点数解析
		public static bool To(string _Txt, out float _Val, bool _Log = true)
		{
			try
			{
				// Invariant culture keeps "1.5" parsing as 1.5 whatever the device locale is. A
				// null or malformed string throws inside the try, which gives false with _Val set
				// to 0.
				_Val = System.Single.Parse(_Txt, CultureInfo.InvariantCulture.NumberFormat);
				return true;
			}
			catch (Exception)
			{
				_Val = 0.0f;
			}
			return false;
		}
		
		/// <summary>
		/// Strings go to the invariant string parser; any other value goes through
		/// Convert.ToSingle. An int 3 gives 3f, a bool true gives 1f, a null object gives 0 and
		/// returns true, and a value that cannot be converted returns false.
		/// </summary>
		public static bool To(object _Obj, out float _Val, bool _Log = true)
		{
			if (_Obj is string)
			{
				return To(_Obj as string, out _Val, true);
			}
			
			try
			{
				_Val = Convert.ToSingle(_Obj);
				
				return true;
			}
			catch (Exception)
			{
				_Val = 0.0f;
			}
			return false;
		}
		
		/// <summary>
		/// The default is used only when conversion fails. A null held in an object variable
		/// converts to 0 successfully, so ToFloat(obj, 5) returns 0 in that case, not 5.
		/// </summary>
		public static float ToFloat(object _Obj, float _Default = 0)
		{
			float tempVal;
			if (false == To(_Obj, out tempVal))
				tempVal = _Default;
			return tempVal;
		}
		
		/// <summary>
		/// A literal null argument resolves to this string overload, where parsing fails and
		/// _Default is returned.
		/// </summary>
		public static float ToFloat(string _Txt, float _Default = 0)
		{
			float tempVal;
			if (false == To(_Txt, out tempVal))
				tempVal = _Default;
			
			return tempVal;
		}
		
		//整数解析
		public static bool To(string _Txt, out int _Val)
		{
			try
			{
				// Integer style only: "1.5" fails, and so does "3000000000" because it is out of
				// range; both give false with _Val set to 0.
				_Val = System.Int32.Parse(_Txt, CultureInfo.InvariantCulture.NumberFormat);
				return true;
			}
			catch (Exception)
			{
				_Val = 0;
			}
			return false;
		}
		
		public static bool To(object _Obj, out int _Val)
		{
			if (_Obj is string)
			{
				return TryParseDataString.To(_Obj as string, out _Val);
			}
			
			try
			{
				// Convert rounds fractional numbers to the nearest even integer, so 2.5 gives 2
				// and 3.5 gives 4; a value outside the int range throws and gives false.
				_Val = Convert.ToInt32(_Obj);
				
				return true;
			}
			catch (Exception)
			{
				_Val = 0;
			}
			return false;
		}
		
		public static int ToInt(object _Obj, int _Default = 0)
		{
			int tempVal;
			if (false == To(_Obj, out tempVal))
				tempVal = _Default;
			return tempVal;
		}
		
		public static int ToInt(string _Txt, int _Default = 0)
		{
			int tempVal;
			if (false == To(_Txt, out tempVal))
				tempVal = _Default;
			
			return tempVal;
		}
		
		//Bool 解析
		public static bool To(string _Txt, out bool _Val)
		{
			try
			{
				// Accepts "true" or "false" in any letter case, with surrounding whitespace; "1"
				// or "yes" fails and gives false.
				_Val = System.Boolean.Parse(_Txt);
				return true;
			}
			catch (Exception)
			{
				_Val = false;
			}
			return false;
		}
		
		public static bool ToBool(string _Txt, bool _Default = false)
		{
			bool tempVal;
			if (false == To(_Txt, out tempVal))
				tempVal = _Default;
			
			return tempVal;
		}
	}
}
#endregion
#region Context: 杂项工具
namespace LiteCommon
{
	public static class Method
	{
		//递归设置物体及其子物体的层级
		public static void SetLayer(Transform _Node, int _Layer)
		{
			// Recursion depth follows the depth of the hierarchy; each node and every descendant
			// gets the same layer.
			if (null == _Node)
				return;
			
			_Node.gameObject.layer = _Layer;
			
			for (int i = 0; i < _Node.childCount; ++i)
			{
				SetLayer(_Node.GetChild(i), _Layer);
			}
		}
		//逐层寻找相应的子物体
		public static Transform GetChildByName(Transform _Root, string _FindChildName)
		{
			// Breadth-first search, starting with the root itself. The shallowest match wins, and
			// among nodes at the same depth the earlier sibling wins.
			Queue<Transform> tempQueue = new Queue<Transform>();
			tempQueue.Enqueue(_Root);
			Transform tempChild = null;
			while (tempQueue.Count > 0)
			{
				tempChild = tempQueue.Dequeue();
				if (_FindChildName.Equals(tempChild.name)) return tempChild;
				
				for (int i = 0; i < tempChild.childCount; ++i)
				{
					tempQueue.Enqueue(tempChild.GetChild(i));
				}
			}
			
			return null;
		}
	}
	
	public static class LiteMath
	{
		/// <summary>
		/// Both directions are first projected onto the plane perpendicular to Axis. Vector3.Angle
		/// gives 0 to 180 degrees, and the sign comes from whether their cross product points along
		/// Axis. Example: right versus forward around up gives a cross product of (0,-1,0), so the
		/// result is -90.
		/// </summary>
		public static float AngleAroundAxis(Vector3 DirA, Vector3 DirB, Vector3 Axis)
		{
			DirA = DirA - Vector3.Project(DirA, Axis);
			DirB = DirB - Vector3.Project(DirB, Axis);
			return Vector3.Angle(DirA, DirB) * (Vector3.Dot(Axis, Vector3.Cross(DirA, DirB)) < 0 ? -1 : 1);
		}
		
		public static int Clamp(int _Val, int _Min, int _Max)
		{
			// The max test comes first, so when _Min exceeds _Max the result is _Max: Clamp(5, 10,
			// 3) returns 3.
			return _Val >= _Max?_Max:(_Val <= _Min ? _Min : _Val);
		}
		
		public static float Clamp(float _Val, float _Min, float _Max)
		{
			return _Val >= _Max?_Max:(_Val <= _Min ? _Min : _Val);
		}
	}
}
#endregion

namespace LiteCommon
{
	#region Context: 基于PathologicalGames的缓存工厂解析
	/// <summary>
	/// Each property creates its named PoolManager pool on first access and caches it in the
	/// matching static field. The pool is flagged dontDestroyOnLoad so it persists across scene
	/// loads.
	/// </summary>
	public class PoolFactory
	{
		private static PathologicalGames.SpawnPool m_poolPlayer;
		private static PathologicalGames.SpawnPool m_poolMonster;
		private static PathologicalGames.SpawnPool m_poolEffect;
		private static PathologicalGames.SpawnPool m_poolItem;
		private static PathologicalGames.SpawnPool m_poolGroundSprite;
		private static PathologicalGames.SpawnPool m_poolUi;
		private static PathologicalGames.SpawnPool m_poolTrap;
		
		public static PathologicalGames.SpawnPool PoolPlayer
		{
			get
			{
				if (null == m_poolPlayer)
				{
					m_poolPlayer = PathologicalGames.PoolManager.Pools.Create("pool_player");
					m_poolPlayer.dontDestroyOnLoad = true;
				}
				
				return m_poolPlayer;
			}
		}
		
		public static PathologicalGames.SpawnPool PoolMonster
		{
			get
			{
				if (null == m_poolMonster)
				{
					m_poolMonster = PathologicalGames.PoolManager.Pools.Create("pool_monster");
					m_poolMonster.dontDestroyOnLoad = true;
				}
				
				return m_poolMonster;
			}
		}
		
		public static PathologicalGames.SpawnPool PoolTrap
		{
			get
			{
				if (null == m_poolTrap)
				{
					m_poolTrap = PathologicalGames.PoolManager.Pools.Create("pool_trap");
					m_poolTrap.dontDestroyOnLoad = true;
				}
				
				return m_poolTrap;
			}
		}
		
		public static PathologicalGames.SpawnPool PoolEffect
		{
			get
			{
				if (null == m_poolEffect)
				{
					m_poolEffect = PathologicalGames.PoolManager.Pools.Create("pool_effect");
					m_poolEffect.dontDestroyOnLoad = true;
				}
				
				return m_poolEffect;
			}
		}
		
		public static PathologicalGames.SpawnPool PoolItem
		{
			get
			{
				if (null == m_poolItem)
				{
					m_poolItem = PathologicalGames.PoolManager.Pools.Create("pool_item");
					m_poolItem.dontDestroyOnLoad = true;
				}
				
				return m_poolItem;
			}
		}
		
		public static PathologicalGames.SpawnPool PoolGroundSprite
		{
			get
			{
				if (null == m_poolGroundSprite)
				{
					m_poolGroundSprite = PathologicalGames.PoolManager.Pools.Create("pool_groundsprite");
					m_poolGroundSprite.dontDestroyOnLoad = true;
				}
				
				return m_poolGroundSprite;
			}
		}
		
		public static PathologicalGames.SpawnPool PoolUi
		{
			get
			{
				if (null == m_poolUi)
				{
					m_poolUi = PathologicalGames.PoolManager.Pools.Create("pool_ui");
					m_poolUi.dontDestroyOnLoad = true;
				}
				
				return m_poolUi;
			}
		}
	}
	#endregion
}

namespace LiteCommon
{
	public class BLog
	{
		#region Context: 日志实现部分
		public static string GetDisplayLog(int _Idx)
		{
			// An out-of-range index returns an empty string instead of throwing.
			if (_Idx < 0 || _Idx >= ms_LogList.Count)
				return "";
			
			return ms_LogList[_Idx];
		}
		
		public static void OutputLogs(string _msg)
		{
			// Each entry reads "n|message |T: HH:mm:ss.fff". The counter only ever grows, so after
			// 21 calls the buffer keeps entries numbered 2 through 21.
			ms_LogList.Add((++ms_LogLineNumber) + "|" + _msg + " |T: " + System.DateTime.Now.ToString("HH:mm:ss.fff"));
			// Trims from the front so that at most LogCount of the newest entries stay in the
			// buffer.
			while (ms_LogList.Count > (int)LogCount && ms_LogList.Count >= 0)
				ms_LogList.RemoveAt(0);
		}
		#endregion
		
		#region Context: 平时运行日志输出
		
		/// <summary>
		/// Prefix such as "[LiteCommon.BLog]" naming the runtime type of the object; an empty
		/// string for null.
		/// </summary>
		public static string Info(object _Obj)
		{
			if (null == _Obj)
				return "";
			return "[" + _Obj.GetType().FullName + "]";
		}
		
		public const uint LogCount = 20; 
		private static IList<string> ms_LogList = new List<string>();
		private static int ms_LogLineNumber = 0;
		[System.Diagnostics.Conditional("DEBUG")]
		public static void I(object _Obj, string _Msg) { Debug.Log("[" + System.DateTime.Now + "][INFO]" + Info(_Obj) + " "+ _Msg); }
		[System.Diagnostics.Conditional("DEBUG")]
		public static void I(string _Msg) { }
		[System.Diagnostics.Conditional("DEBUG")]
		public static void I(object _Obj, Exception _Except) { Debug.Log("[" + System.DateTime.Now + "][INFO]" + Info(_Obj) + " " + _Except.Message + _Except.StackTrace); }
		[System.Diagnostics.Conditional("DEBUG")]
		public static void I(Exception _Except) { }
		[System.Diagnostics.Conditional("DEBUG")]
		public static void W(object _Obj, string _Msg) { Debug.LogWarning("[" + System.DateTime.Now + "][WARN]" + Info(_Obj) + " " + _Msg); }
		[System.Diagnostics.Conditional("DEBUG")]
		public static void W(string _Msg) { }
		[System.Diagnostics.Conditional("DEBUG")]
		public static void W(object _Obj, Exception _Except) { Debug.LogWarning("[" + System.DateTime.Now + "][WARN]" + Info(_Obj) + " " + _Except.Message + _Except.StackTrace); }
		[System.Diagnostics.Conditional("DEBUG")]
		public static void W(Exception _Except) { }
		/// <summary>
		/// E and C are always compiled in. C also calls Debug.Break, which pauses the editor.
		/// </summary>
		public static void E(object _Obj, string _Msg) { UnityEngine.Debug.LogError("[" + System.DateTime.Now + "][ERROR]" + Info(_Obj) + " " + _Msg); }
		public static void E(string _Msg) { E(null, _Msg); }
		public static void E(object _Obj, Exception _Except) { UnityEngine.Debug.LogError("[" + System.DateTime.Now + "][ERROR]" + Info(_Obj) + " " + _Except.Message + _Except.StackTrace); }
		public static void E(Exception _Except) { E(null, _Except); }
		public static void C(object _Obj, string _Msg) { UnityEngine.Debug.LogError("[" + System.DateTime.Now + "][CRITICAL]" + Info(_Obj) + " " + _Msg); UnityEngine.Debug.Break(); }
		public static void C(string _Msg) { C(null, _Msg); }
		public static void C(object _Obj, Exception _Except) { UnityEngine.Debug.LogError("[" + System.DateTime.Now + "][CRITICAL]" + Info(_Obj) + " " + _Except.Message + _Except.StackTrace); UnityEngine.Debug.Break(); }
		public static void C(Exception _Except) { C(null, _Except); }
		
		/// <summary>
		/// The E-prefixed variants return at once outside the editor, so they log only while
		/// running in the editor. EC uses the [ERROR] tag, like EE, and also breaks.
		/// </summary>
		public static void EI(object _Obj, string _Msg) { if (!Application.isEditor) return; Debug.Log("[" + System.DateTime.Now + "][INFO]" + Info(_Obj) + " "+ _Msg); }
		public static void EI(string _Msg) { EI(null, _Msg); }
		public static void EI(object _Obj, Exception _Except) { if (!Application.isEditor) return; Debug.Log("[" + System.DateTime.Now + "][INFO]" + Info(_Obj) + " " + _Except.Message + _Except.StackTrace); }
		public static void EI(Exception _Except) { EI(null, _Except); }
		public static void EW(object _Obj, string _Msg) { if (!Application.isEditor) return; Debug.LogWarning("[" + System.DateTime.Now + "][WARN]" + Info(_Obj) + " " + _Msg); }
		public static void EW(string _Msg) { EW(null, _Msg); }
		public static void EW(object _Obj, Exception _Except) { if (!Application.isEditor) return; Debug.LogWarning("[" + System.DateTime.Now + "][WARN]" + Info(_Obj) + " " + _Except.Message + _Except.StackTrace); }
		public static void EW(Exception _Except) { EW(null, _Except); }
		public static void EE(object _Obj, string _Msg) { if (!Application.isEditor) return; UnityEngine.Debug.LogError("[" + System.DateTime.Now + "][ERROR]" + Info(_Obj) + " " +_Msg); }
		public static void EE(string _Msg) { EE(null, _Msg); }
		public static void EE(object _Obj, Exception _Except) { if (!Application.isEditor) return; UnityEngine.Debug.LogError("[" + System.DateTime.Now + "][ERROR]" + Info(_Obj) + " " + _Except.Message + _Except.StackTrace); }
		public static void EE(Exception _Except) { EE(null, _Except); }
		public static void EC(object _Obj, string _Msg) { if (!Application.isEditor) return; UnityEngine.Debug.LogError("[" + System.DateTime.Now + "][ERROR]" + Info(_Obj) + " " + _Msg); UnityEngine.Debug.Break(); }
		public static void EC(string _Msg) { EC(null, _Msg); }
		public static void EC(object _Obj, Exception _Except) { if (!Application.isEditor) return; UnityEngine.Debug.LogError("[" + System.DateTime.Now + "][ERROR]" + Info(_Obj) + " " + _Except.Message + _Except.StackTrace); UnityEngine.Debug.Break(); }
		public static void EC(Exception _Except) { EC(null, _Except); }
		
		#endregion
	}
}

namespace LiteCommon
{
	/// <summary>
	/// Removes null entries from a list in place.
	/// </summary>
	public class ClearList
	{
		public static void ClearNull<TItem>(ref IList<TItem> _List)
		{
			int i = 0;
			// The index advances only when an item is kept, so runs of nulls are removed too: [a,
			// null, null, b] becomes [a, b].
			while (_List.Count > 0 && i < _List.Count)
			{
				TItem tempItem = _List[i];
				// Equals(null) also removes items that report equality with null, such as
				// destroyed Unity objects. Value types never match either test and are kept.
				if (null == tempItem || tempItem.Equals(null))
				{
					_List.RemoveAt(i);
				}
				else
					i++;
			}
		}
	}
}

namespace LiteCommon
{
	public static class FoundList
	{
		//判断是否有
		public delegate bool IsEqual<TA, TB>(TA _A, TB _B);
		
		/// <summary>
		/// Linear scan that stops at the first item the predicate accepts. A null list or null
		/// predicate gives false.
		/// </summary>
		public static bool Has<T, TD>(IList<T> _List, IsEqual<T, TD> _IsEqual, TD _D)
		{
			if (null == _List || null == _IsEqual)
				return false;
			
			for (int i = 0; i < _List.Count; ++i)
			{
				T tempItem = _List[i];
				if (_IsEqual(tempItem, _D))
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// _FoundItem is written only when a match is found, so on false it keeps the value the
		/// caller passed in.
		/// </summary>
		public static bool Found<T, TD>(IList<T> _List, IsEqual<T, TD> _IsEqual, TD _D, ref T _FoundItem)
		{
			if (null == _List || null == _IsEqual)
				return false;
			
			for (int i = 0; i < _List.Count; ++i)
			{
				T tempItem = _List[i];
				if (_IsEqual(tempItem, _D))
				{
					_FoundItem = tempItem;
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// The output list is cleared before scanning, so it is empty after a call that finds
		/// nothing. Matches are added in list order. A null output list returns false without
		/// scanning.
		/// </summary>
		public static bool Found<T, TD>(IList<T> _List, IsEqual<T, TD> _IsEqual, TD _D, ref IList<T> _FoundItems)
		{
			if (null == _List || null == _IsEqual || null == _FoundItems)
				return false;
			
			_FoundItems.Clear();
			for (int i = 0; i < _List.Count; ++i)
			{
				T tempItem = _List[i];
				if (_IsEqual(tempItem, _D))
				{
					_FoundItems.Add(tempItem);
				}
			}
			
			return _FoundItems.Count > 0;
		}
	}
}
