/*
 * Wraps one NGUI button with a clickable or greyed state. SetUp shows or hides it, stores the
 * click callback and applies the grey state, and OnClick forwards clicks only while the button is
 * not greyed. Leaving the grey state also loads a pooled UI effect under uiGrayShowUi, and Release
 * unloads it. LoadUiEffect and RemoveUiEffect share a caller-owned bool passed by ref, so an
 * effect is requested once until it is removed. Each loaded resource is pulled from the pool in a
 * callback and parented under the given transform.
 */
namespace RENLABEX.Ui
{
	using System;
	using UnityEngine.UI;
	using UnityEngine;
	using RENLABEX;
	using RENLABEX.Data;
	using RENLABEX.Engine;
	using RENLABEX.Game;
	using LiteCommon;
	using LiteExtra;

	[Serializable]
	public class UiSwornBtn
	{
		#region MB Variables Methods
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("按钮")]
        GameObject uiClickBtn;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("用于置灰按钮背景的")]
        RenlabexUISprite uiBtnIcon;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("置灰时需要隐藏的Ui")]
        GameObject uiGrayShowUi;

        /// <summary>
        /// Set once the grey-show effect has been requested and cleared by Release, so repeated
        /// UpdateBtnGray(false) calls do not load it again.
        /// </summary>
        bool GrayShowKey;
		#endregion


        /// <summary>
        /// Click gate read by OnClick; SetUp and UpdateBtnGray keep it equal to !bGray.
        /// </summary>
        bool bBtnClick;
        UIEventListener.VoidDelegate EventClick;
        #region 置灰处理

        /// <summary>
        /// When bActive is false the button is only hidden: no listener is attached and the grey
        /// state is not applied, but the callback and click gate are still stored.
        /// </summary>
        public void SetUp(bool bActive, UIEventListener.VoidDelegate _event, bool bGray = false)
        {
            CommonDesigner.SetObjectVisable(uiClickBtn, bActive);
            bBtnClick = !bGray;
            EventClick = _event;
            if (bActive)
            {
                // SetActive attaches the OnClick listener before the object is shown.
                SetActive(bActive);
                UpdateBtnGray(bGray);
            }
        }

        void OnClick(GameObject go)
        {
            // A greyed button still receives NGUI clicks; they are dropped here.
            if (bBtnClick && EventClick != null)
            {
                EventClick(go);
            }
        }

        /// <summary>
        /// 设置是否激活
        /// </summary>
        public void SetActive(bool bActive)
        {
            // The listener is assigned with =, replacing any earlier handler, and only when
            // activating.
            if(uiClickBtn != null && bActive)
            {
                UIEventListener.Get(uiClickBtn).onClick = OnClick;
            }
            CommonDesigner.SetObjectVisable(uiClickBtn, bActive);
        }
        /// <summary>
        /// 更新灰色状态
        /// </summary>
        /// <param name="bGray"></param>
        public void UpdateBtnGray(bool bGray)
        {
            // Only the non-grey state loads the effect; greying hides the holder without unloading
            // it, so the instance stays parented there until Release.
            if (!bGray && uiGrayShowUi != null)
            {
                LoadUiEffect(91101125, uiGrayShowUi.transform, ref GrayShowKey);
            } 

            CommonDesigner.SetObjectVisable(uiGrayShowUi, !bGray);
            if (uiBtnIcon != null)
            {
                uiBtnIcon.gray = bGray;
            }
            bBtnClick = !bGray;
        }

        public void Release()
        {
            if (uiGrayShowUi != null)
            {
                RemoveUiEffect(91101125, uiGrayShowUi.transform, ref GrayShowKey);
            } 
        }
        #endregion


        #region 加载释放特效
        public void LoadUiEffect(int EffectID, Transform trans, ref bool LoadKey)
        {
            // Does nothing when the flag is already set or the effect ID has no SourceData entry;
            // in the second case the flag stays false.
            if (!LoadKey && AData<SourceData>.Dict.ContainsKey(EffectID))
            {
                // Runs when the resource arrives: a null resource is ignored, otherwise one pooled
                // instance is placed at the origin of trans with unit scale and activated.
                ResourceManager.DelegateResourceLoaded _delegateOnLoad = (string strResourcePath, UnityEngine.Object objResource) =>
                {
                    if (objResource != null)
                    {
                        Transform trEffect = RENLABEX.Engine.ResourceManager.Instance.GetPooled(strResourcePath, RENLABEX.Engine.ResourceManager.E_ResourceTag.None, Vector3.zero, Quaternion.identity, null, null);
                        if (trEffect != null)
                        {
                            GameObject go = trEffect.gameObject;
                            go.transform.parent = trans;
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = Vector3.zero;
                            go.SetActive(true);
                        }
                    }
                };

                // The flag is set before the load starts, so a second call made before the
                // callback runs does not request another instance.
                LoadKey = true;
                RENLABEX.Engine.ResourceManager.Instance.LoadResource(AData<SourceData>.Dict[EffectID].SourcePath, ResourceManager.E_ResourcePersistType.Forever, _delegateOnLoad);
            }
        }

        public void RemoveUiEffect(int EffectID, Transform trans, ref bool LoadKey)
        {
            if (AData<SourceData>.Dict.ContainsKey(EffectID))
            {
                // Every child of trans is returned to the pool, not only effect instances, so the
                // holder must contain nothing else. Setting parent to null is what makes
                // childCount drop and ends the loop.
                while (trans.childCount > 0)
                {
                    var trEffect = trans.GetChild(0);
                    if (trEffect != null)
                    {
                        RENLABEX.Engine.ResourceManager.Instance.ReleasePooled(RENLABEX.Engine.ResourceManager.E_ResourceTag.None, trEffect);
                        trEffect.transform.parent = null;
                        trEffect.gameObject.SetActive(false);
                    }
                }
                RENLABEX.Engine.ResourceManager.Instance.ReleaseResource(AData<SourceData>.Dict[EffectID].SourcePath);
            }
            // The flag is cleared even when the ID is unknown, which allows a later load.
            LoadKey = false;
        }
        #endregion
	}
}
