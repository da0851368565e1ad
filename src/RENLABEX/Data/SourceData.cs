/*
 * Describes one row of the sourcedata table, pairing an id with a resource type and a resource
 * path, and loads the resource that path names. Rows are found through the static Dict, which is
 * keyed by id. The four LoadPrivate overloads follow one flow and share one cache field. Scene
 * paths are answered at once. Other paths are loaded once through PackageLoader and kept, and
 * later calls reuse the kept object. The nested converters turn id text from other tables into
 * SourceData rows.
 */
using System;
using LiteCommon;
using LiteCommon.Package;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;
using RENLABEX.Engine;

namespace RENLABEX.Data
{
    [MutiLanguageCSVData("sourcedata")]
    public class SourceData : AData<SourceData>
    {
        [ParamProperty("source_type")]
        public int SourceType;

        [ParamProperty("source_path")]
        public string SourcePath = "";

        /// <summary>
        /// Returns null rather than throwing when nId has no row, so callers must check the result.
        /// </summary>
        public static string GetSourcePath(int nId)
        {
            SourceData aData;
			if (Dict.TryGetValue(nId, out aData))
			{
				return aData.SourcePath;
			}
			return null;
        }

        /// <summary>
        /// Cache shared by every LoadPrivate overload; it stays null until the first PackageLoader
        /// callback for a non-scene path sets it.
        /// </summary>
        private UnityEngine.Object m_LoadedObject;
		private const string SceneExt = ".unity";

		/// <summary>
		/// 加载资源
		/// </summary>
		/// <param name="_OnLoaded">回调</param>
		public void LoadPrivate(Action<UnityEngine.Object> _OnLoaded)
		{
            // A path counts as a scene only when it is longer than ".unity" and ends with it:
            // "Main.unity" (10 chars) matches, while the bare ".unity" (6 chars) falls through to
            // the loader. Scenes are not loaded here, so the callback gets whatever m_LoadedObject
            // holds.
            if (SourcePath.Length > SceneExt.Length && SourcePath.Substring(SourcePath.Length - SceneExt.Length, SceneExt.Length) == SceneExt)
			{
				//参考回调用法
				if (_OnLoaded != null)
					_OnLoaded(m_LoadedObject);
			}
			else if (m_LoadedObject == null)
			{
                // Runs when PackageLoader finishes; it caches the object before calling back, so
                // calls made after this point take the cached branch below.
                PackageLoader.OnResourceLoaded OnLoaded = (string strResourcePath, UnityEngine.Object objResource) =>
				{
					m_LoadedObject = objResource as UnityEngine.Object;
					//参考回调用法
					if (_OnLoaded != null)
						_OnLoaded(m_LoadedObject);
				};
				PackageLoader.Instance.LoadResource(SourcePath, OnLoaded, null, true, true);
			}
			else
			{
				//参考回调用法
				if (_OnLoaded != null)
					_OnLoaded(m_LoadedObject);
			}
		}

		/// <summary>
		/// 加载资源
		/// </summary>
		/// <param name="_OnLoaded">回调</param>
		public void LoadPrivate<TParam>(TParam _Param, Action<TParam, UnityEngine.Object> _OnLoaded)
		{
            // Same scene check and caching as the non-generic overload; the caller's value is
            // captured by the lambda and handed back together with the object.
            if (SourcePath.Length > SceneExt.Length && SourcePath.Substring(SourcePath.Length - SceneExt.Length, SceneExt.Length) == SceneExt)
			{
				//参考回调用法
				if (_OnLoaded != null)
					_OnLoaded(_Param, m_LoadedObject);
			}
			else if (m_LoadedObject == null)
			{
				PackageLoader.OnResourceLoaded OnLoaded = (string strResourcePath, UnityEngine.Object objResource) =>
				{
					m_LoadedObject = objResource as UnityEngine.Object;
					if (_OnLoaded != null)
					{
						//参考回调用法
						_OnLoaded(_Param, m_LoadedObject);
					}
				};
				PackageLoader.Instance.LoadResource(SourcePath, OnLoaded, null, true, true);
			}
			else
			{
				if (_OnLoaded != null)
				{
					//参考回调用法
					_OnLoaded(_Param, m_LoadedObject);
				}
			}
		}

		/// <summary>
		/// 加载资源
		/// </summary>
		/// <param name="_OnLoaded">回调</param>
		public void LoadPrivate<TParam1,TParam2>(TParam1 _Param1, TParam2 _Param2, Action<TParam1,TParam2,UnityEngine.Object> _OnLoaded)
		{
            // Same flow again, with two caller values captured and passed through.
            if (SourcePath.Length > SceneExt.Length && SourcePath.Substring(SourcePath.Length - SceneExt.Length, SceneExt.Length) == SceneExt)
			{
				//参考回调用法
				if (_OnLoaded != null)
					_OnLoaded(_Param1, _Param2, m_LoadedObject);
			}
			else if (m_LoadedObject == null)
			{
				PackageLoader.OnResourceLoaded OnLoaded = (string strResourcePath, UnityEngine.Object objResource) =>
				{
					m_LoadedObject = objResource as UnityEngine.Object;
					if (_OnLoaded != null)
					{
						//参考回调用法
						_OnLoaded(_Param1, _Param2, m_LoadedObject);
					}
				};
				PackageLoader.Instance.LoadResource(SourcePath, OnLoaded, null, true, true);
			}
			else
			{
				if (_OnLoaded != null)
				{
					//参考回调用法
					_OnLoaded(_Param1, _Param2, m_LoadedObject);
				}
			}
		}

		/// <summary>
		/// 加载资源
		/// </summary>
		/// <param name="_OnLoaded">回调</param>
		public void LoadPrivate<TParam1,TParam2, TParam3>(TParam1 _Param1, TParam2 _Param2, TParam3 _Param3, Action<TParam1,TParam2,TParam3, UnityEngine.Object> _OnLoaded)
		{
            // Same flow with three captured values.
            if (SourcePath.Length > SceneExt.Length && SourcePath.Substring(SourcePath.Length - SceneExt.Length, SceneExt.Length) == SceneExt)
			{
				//参考回调用法
				if (_OnLoaded != null)
					_OnLoaded(_Param1, _Param2, _Param3, m_LoadedObject);
			}
			else if (m_LoadedObject == null)
			{
				PackageLoader.OnResourceLoaded OnLoaded = (string strResourcePath, UnityEngine.Object objResource) =>
				{
					m_LoadedObject = objResource as UnityEngine.Object;
					if (_OnLoaded != null)
					{
						//参考回调用法
						_OnLoaded(_Param1, _Param2, _Param3, m_LoadedObject);
					}
				};
				PackageLoader.Instance.LoadResource(SourcePath, OnLoaded, null, true, true);
			}
			else
			{
				if (_OnLoaded != null)
				{
					//参考回调用法
					_OnLoaded(_Param1, _Param2, _Param3, m_LoadedObject);
				}
			}
		}

		public override string ToString()
		{
			// For example, id 5, type 2 and path a/b give "5|2|a/b".
			return iId + "|" + SourceType + "|" + SourcePath;
		}

		#region ConvertProperty
        /// <summary>
        /// Converts a single id value into its SourceData row; _Obj stays null when the value does
        /// not parse as an id or no row has that id.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
				int nId = 0;
                if (!TryParseDataString.To(_Val, out nId))
					return;

				if (!Dict.ContainsKey(nId))
					return;
				_Obj = Dict[nId];
			}
		}

        public class ConvertIdArrayProperty : ADataAttribute.AConvertProperty
		{
            private ConvertProperty m_Convert = new ConvertProperty();
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
				if (!(_Val is string))
					return;

				// Splits on commas and drops empty pieces, so "3,,5" yields two ids. Each id goes
				// through ConvertProperty, and an id with no row leaves a null slot, so the array
				// length equals the token count. A non-string value, or a string with no ids,
				// leaves _Obj null.
				string[] arrStr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (arrStr.Length == 0)
					return;

				SourceData[] arrResult = new SourceData[arrStr.Length];
				for (int i = 0; i < arrStr.Length; ++i)
				{
					object oSourceData;
					m_Convert.To(arrStr[i], out oSourceData);
					arrResult[i] = oSourceData as SourceData;
				}
				_Obj = arrResult;
			}
		}
		#endregion
	}
}
