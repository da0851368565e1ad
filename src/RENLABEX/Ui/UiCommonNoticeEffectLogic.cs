/*
 * Shows short-lived effects on a dedicated effect window at the lowest level, keyed by resource
 * path so that each path has at most one live effect. An effect comes from a SourceData id or a
 * direct path. Its prefab is loaded asynchronously, taken from the effect pool and parented to the
 * window, and with a positive play time it is removed by a one-shot timer. Removal by path, by id,
 * by timer or on Close releases the pooled object and the resource and drops the dictionary entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon;
using RENLABEX.Engine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	public class UiCommonNoticeEffectLogic
		: BomberUiLogicBase
	{
		public static string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonNoticeWindow/ui_commonNoticeEffectWindow.prefab";
		public CMoudlePlay m_aMoudlePlay;
		/// <summary>
		/// Maps each resource path to its effect record; an entry is added as soon as loading
		/// starts, before the object exists, and it is the record every later removal works from.
		/// </summary>
		private Dictionary<string, CEffectObject> m_dictEffectObjectList = new Dictionary<string, CEffectObject>();
		
		public UiCommonNoticeEffectLogic(CMoudlePlay aMoudlePlay)
		{
			m_aMoudlePlay = aMoudlePlay;
		}
		
		public override void Open()
		{
			AddNeedResources(const_StrUiPath,TUiResourceType.EUi, false);
			base.Open();
		}	
		
		public void PlayEffect(int nEffectDataId, float PlayTime ,Vector3 localPosition = default(Vector3))
		{
			SourceData effectSource = null;
			// Unknown ids, and ids whose record is null, are ignored without any notice.
			if(AData<SourceData>.Dict.TryGetValue(nEffectDataId,out effectSource))
			{
				if(null != effectSource)
				{
					AddEffectHelper(effectSource.SourcePath, localPosition, PlayTime);
				}
			}
		}
		
		public void PlayEffect(string path, float PlayTime ,Vector3 localPosition = default(Vector3))
		{
			AddEffectHelper(path, localPosition, PlayTime);
		}
		
		/// <summary>
		/// Passes no play time, so the helper's -1 default applies and no timer is set; the effect
		/// stays until it is removed by path, by id or by Close.
		/// </summary>
		public void AddEffect(int nEffectDataId, Vector3 localPosition)
		{
			SourceData effectSource = null;
			if(AData<SourceData>.Dict.TryGetValue(nEffectDataId,out effectSource))
			{
				if(null != effectSource)
				{
					AddEffectHelper(effectSource.SourcePath, localPosition);
				}
			}
		}
		
		private void AddEffectHelper(string strEffectPath, Vector3 localPosition = new Vector3(), float PlayTime = -1)
		{	
			if(string.IsNullOrEmpty(strEffectPath))
				return;
			
			// A repeat request for a path that is already tracked never spawns a second object; it
			// can only lengthen a running timer.
			if(m_dictEffectObjectList.ContainsKey(strEffectPath))
			{
				if(null != m_dictEffectObjectList[strEffectPath] && null != m_dictEffectObjectList[strEffectPath].m_aTimeCallBack)
				{
					// Acts only once the timer exists, that is after the load has finished, so a
					// repeat request made during loading is dropped. A PlayTime larger than the
					// time left replaces the timer's duration; e.g. with 2 seconds left, a
					// PlayTime of 5 sets the duration to 5.
					if(PlayTime > m_dictEffectObjectList[strEffectPath].m_aTimeCallBack.fSurplus)
					{
                        m_dictEffectObjectList[strEffectPath].m_aTimeCallBack.fDuration = PlayTime;
					}
				}
			}
			else
			{
				// The record is registered before the load starts, so repeat calls made during the
				// asynchronous load take the branch above.
				CEffectObject aCEffectObject = new CEffectObject();
				m_dictEffectObjectList.Add(strEffectPath, aCEffectObject);
				ResourceManager.DelegateResourceLoaded aFmOnEngineResourceLoaded = delegate(string strResourcePath, UnityEngine.Object objResource)
				{
					// Discards a load that finishes after the window has closed or after its entry
					// was removed; the identity check stops a stale callback from removing a newer
					// record added for the same path.
					if(!IsShowing || !m_dictEffectObjectList.ContainsKey(strResourcePath))
					{
						if(m_dictEffectObjectList.ContainsKey(strResourcePath) && m_dictEffectObjectList[strResourcePath] == aCEffectObject)
						{
							m_dictEffectObjectList.Remove(strResourcePath);
						}
						ResourceManager.Instance.UnLoadResource(strResourcePath);
						return;
					}
					
					if(null != objResource)
					{
						// A resource that is not a GameObject, or one the pool cannot spawn, drops
						// the record and unloads the resource.
						GameObject prefab = objResource as GameObject;
						if(null == prefab)
						{
							m_dictEffectObjectList.Remove(strResourcePath);
							ResourceManager.Instance.UnLoadResource(strResourcePath);
							return;
						}
						Transform aObject = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.Effect, new Vector3(), new Quaternion(), null, null);
						if(null != aObject)
						{
							// The effect is parented under the window's designer object when one
							// exists, so that localPosition is relative to the window.
							if(null != m_iDesigner)
							{
								aObject.parent = m_iDesigner.transform;
							}
							aObject.localScale = Vector3.one;
							aObject.localPosition = localPosition;
							aCEffectObject.m_aObject = aObject.gameObject;
							CEngineTools.ChangeLayer(aObject, 5);
						}
						else
						{
							m_dictEffectObjectList.Remove(strResourcePath);
							ResourceManager.Instance.UnLoadResource(strResourcePath);
							return;
						}
						
						// A zero or negative PlayTime, including the -1 default, leaves the effect
						// showing with no timer.
						if(PlayTime > 0)
						{
							// The path is the timer's key and is passed back to OnRmEffectHelper
							// as its object argument.
							TimeCallBack.CNormalCallBackInfo aCNormalCallBackInfo = TimeCallBack.BeginForNormalCallBack(strResourcePath, PlayTime, OnRmEffectHelper, TimeCallBack.E_Style.E_Style_Once);
							aCEffectObject.m_aTimeCallBack = aCNormalCallBackInfo;
						}
					}
				};
				
				ResourceManager.Instance.LoadResource(strEffectPath, ResourceManager.E_ResourcePersistType.PersistSceneAutoRelease, aFmOnEngineResourceLoaded, null, false, ResourceManager.E_LoadPRI.Default, false);
			}
			
		}
		
		private void OnRmEffectHelper(object obj)
		{
			string strEffectPath = (string)obj;
			
			if(m_dictEffectObjectList.ContainsKey(strEffectPath))
			{
				CEffectObject aCEffectObject = m_dictEffectObjectList[strEffectPath];
				// The pooled object and the resource are released only if the object is still
				// spawned in the effect pool, but the entry is dropped either way; the timer is
				// not stopped here because it was a one-shot that has just fired.
				if(null != aCEffectObject && null != aCEffectObject.m_aObject && PoolFactory.PoolEffect.IsSpawned(aCEffectObject.m_aObject.transform))
				{
					ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect, aCEffectObject.m_aObject.transform);
					ResourceManager.Instance.ReleaseResource(strEffectPath);
				}
				m_dictEffectObjectList.Remove(strEffectPath);
			}
		}
		
		public void RemoveEffectHelperListByStrEffectPath(string strEffectPath)
		{
			if(string.IsNullOrEmpty(strEffectPath))
				return;
			
			if(m_dictEffectObjectList.ContainsKey(strEffectPath))
			{
				CEffectObject aCEffectObject = m_dictEffectObjectList[strEffectPath];
				if(null != aCEffectObject)
				{
					if(null != aCEffectObject.m_aObject && PoolFactory.PoolEffect.IsSpawned(aCEffectObject.m_aObject.transform))
					{
						ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect, aCEffectObject.m_aObject.transform);
						ResourceManager.Instance.ReleaseResource(strEffectPath);
					}
					
					// Stopping the timer keeps a later OnRmEffectHelper from acting on this path,
					// where it could remove a record newly added for the same path.
					if(null != aCEffectObject.m_aTimeCallBack)
					{
						TimeCallBack.Stop(aCEffectObject.m_aTimeCallBack);
					}
				}
				m_dictEffectObjectList.Remove(strEffectPath);
			}
		}
		
		public void RemoveEffectHelperListByID(int nEffectDataId)
		{
			SourceData effectSource = null;
			if(AData<SourceData>.Dict.TryGetValue(nEffectDataId,out effectSource))
			{
				if(null != effectSource)
				{
					// Looks up the id's SourcePath, so it removes the same record that a
					// path-based request for that path would have created.
					if(m_dictEffectObjectList.ContainsKey(effectSource.SourcePath))
					{
						CEffectObject aCEffectObject = m_dictEffectObjectList[effectSource.SourcePath];
						if(null != aCEffectObject && null != aCEffectObject.m_aObject && PoolFactory.PoolEffect.IsSpawned(aCEffectObject.m_aObject.transform))
						{
							ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect, aCEffectObject.m_aObject.transform);
							ResourceManager.Instance.ReleaseResource(effectSource.SourcePath);
						}
						if(null != aCEffectObject && null != aCEffectObject.m_aTimeCallBack)
						{
							TimeCallBack.Stop(aCEffectObject.m_aTimeCallBack);
						}
						m_dictEffectObjectList.Remove(effectSource.SourcePath);
					}
				}
			}
			
		}

		public override void Close()
		{
			// The keys are copied first because each removal changes the dictionary, and removing
			// entries while enumerating its Keys would throw.
			List<string> listEffectPath = new List<string>(m_dictEffectObjectList.Keys);
			for(int i = 0; i < listEffectPath.Count; i++)
			{
				RemoveEffectHelperListByStrEffectPath(listEffectPath[i]);
			}
			base.Close();
		}
		/// <summary>
		/// 设置界面层级:当显示多个层级时，数字越小，显示在越上面。
		/// </summary>
		/// <returns></returns>
		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_TheLowestEffect;
		}
	}
}
