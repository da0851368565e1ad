/*
 * Plays the current street's UI effect under a hook transform for a fixed time. Init subscribes to
 * the logic's EventShowStreetEffect, and both ShowFinished and that event call ShowStreetEffect.
 * That method loads the effect resource by its source id, spawns a pooled instance under the hook
 * and schedules ShowStreetEnd after const_nShowTime. m_bIsShowing lets only one effect run at a
 * time, so requests made during playback are dropped; ShowStreetEnd replays if the current street
 * has changed meanwhile. Release unsubscribes, stops the timers and despawns the effect.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using static RENLABEX.Map.MapData.Info;
using RENLABEX.Ui;
using LiteCommon.Package;
using LiteExtra;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// UI当前街道专用特效表现器。
    /// </summary>
    [BomberUiPanelEditor]
    public class UiStreetEffectDesigner : NGUIDesignerBase
    {
        #region 私有方法

        public override void ShowFinished()
        {
            base.ShowFinished();
            // m_iUiLogic is set in Init, so Init must run before this.
            ShowStreetEffect(m_iUiLogic.CurStreet);
        }

        public override void Init()
        {
            // Clearing the flag lets a reopened designer spawn effects again after an earlier
            // Release.
            m_bReleased = false;
            base.Init();
            // The direct cast throws if the logic is not a UiStreetEffectLogic.
            m_iUiLogic = (UiStreetEffectLogic)this.UiLogic;
            // Assignment replaces any handler the logic already held.
            m_iUiLogic.EventShowStreetEffect = OnShowStreetEffect;
        }

        public override void Release()
        {
            // Release first unsubscribes, then sets m_bReleased so a load that finishes later
            // frees its resource instead of spawning. It then stops this object's timers so
            // ShowStreetEnd cannot fire, and despawns the current effect.
            m_iUiLogic.EventShowStreetEffect = null;
            m_bReleased = true;
            m_bIsShowing = false;
            m_nLastShowStreetId = 0;
            TimeCallBack.StopAllSelf(this);
            DeSpawEffect();
            base.Release();
        }

        /// <summary>
        /// 显示当前街道UI特效。
        /// </summary>
        /// <param name="aStreetInfo">一个包含特效信息的街道数据信息。</param>
        private void OnShowStreetEffect(StreetInfo aStreetInfo)
        {
            ShowStreetEffect(aStreetInfo);
        }

        private void ShowStreetEffect(StreetInfo aStreetInfo)
        {
            // While an effect is showing or loading, new requests are ignored. ShowStreetEnd later
            // catches up by comparing street ids.
            if (m_bIsShowing)
            {
                return;
            }
            SourceData aSource = null;
            // An effect plays only with a nonzero source id, an existing SourceData and a
            // non-empty path. Otherwise nothing happens and m_bIsShowing is left unchanged.
            if (aStreetInfo.effect_source_id != 0 && AData<SourceData>.Dict.TryGetValue(aStreetInfo.effect_source_id, out aSource) && !string.IsNullOrEmpty(aSource.SourcePath))
            {
                // The flag is set before loading, so a second request made while loading is
                // dropped too.
                m_bIsShowing = true;
                // The id is stored for the comparison in ShowStreetEnd.
                m_nLastShowStreetId = aStreetInfo.id;

                ResourceManager.DelegateResourceLoaded aLoaded = (string strResourcePath, Object objResource) =>
                {
                    // A failed load is unloaded and m_bIsShowing is cleared, so later effects
                    // can still play.
                    if (objResource == null)
                    {
                        ResourceManager.Instance.UnLoadResource(strResourcePath);
                        m_bIsShowing = false;
                        return;
                    }

                    // When the designer was released, or the hook is missing, the loaded resource
                    // is released instead of spawned.
                    if (!m_bReleased && m_trsHook != null)
                    {
                        // Any earlier instance is despawned first, so only one pooled instance is
                        // held.
                        DeSpawEffect();
                        m_aLastResource = new PooledResource();
                        m_aLastResource.strPath = strResourcePath;
                        m_aLastResource.trsRoot = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.UI, Vector3.zero, Quaternion.identity, m_trsHook);
                        // The instance is parented to the hook and its local transform is reset,
                        // so it sits at the hook's origin at unit scale.
                        m_aLastResource.trsRoot.parent = m_trsHook;
                        m_aLastResource.trsRoot.localPosition = Vector3.zero;
                        m_aLastResource.trsRoot.localScale = Vector3.one;
                        m_aLastResource.trsRoot.localRotation = Quaternion.identity;
                        // The instance and its children take the hook's layer when the layers
                        // differ.
                        if (m_aLastResource.trsRoot != null && m_aLastResource.trsRoot.gameObject.layer != m_trsHook.gameObject.layer)
                        {
                            RENLABEX.Engine.CEngineTools.ChangeLayer(m_aLastResource.trsRoot, m_trsHook.gameObject.layer);
                        }
                        // ShowStreetEnd is scheduled through TimeCallBack with const_nShowTime;
                        // Release stops it with StopAllSelf.
                        TimeCallBack.BeginForNormalCallBack(this, const_nShowTime, ShowStreetEnd);
                    }
                    else
                    {
                        ResourceManager.Instance.ReleaseResource(strResourcePath);
                    }
                };

                ResourceManager.Instance.LoadResource(aSource.SourcePath, ResourceManager.E_ResourcePersistType.Temp, aLoaded);
            }
        }

        private void DeSpawEffect()
        {
            if (m_aLastResource != null)
            {
                // The pooled instance is returned first, then the resource reference taken by the
                // load is released.
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UI, m_aLastResource.trsRoot);
                ResourceManager.Instance.ReleaseResource(m_aLastResource.strPath);
                m_aLastResource = null;
            }
        }

        /// <summary>
        /// 检查当前显示结束后，是否有新的切换入口，再进行一次显示。
        /// </summary>
        private void ShowStreetEnd(object aObject)
        {
            // The flag is cleared first, so the replay below is not rejected by the showing guard.
            m_bIsShowing = false;
            if (m_iUiLogic == null)
            {
                return;
            }
            DeSpawEffect();
            // For example, street 3's effect is playing when the player moves to street 4. The
            // event for street 4 was dropped, but here 3 differs from 4, so street 4's effect
            // plays now.
            if (m_nLastShowStreetId != m_iUiLogic.CurStreet.id)
            {
                ShowStreetEffect(m_iUiLogic.CurStreet);
            }
        }
        #endregion

        #region 公开变量

        /// <summary>
        /// 特效挂点
        /// </summary>
        public Transform m_trsHook;

        #endregion

        #region 私有变量

        /// <summary>
        /// The spawned instance and its resource path, or null when nothing is shown.
        /// </summary>
        private PooledResource m_aLastResource;

        /// <summary>
        /// 当前逻辑对象
        /// </summary>
        private UiStreetEffectLogic m_iUiLogic;

        /// <summary>
        /// 该类已经被释放，跳过之后的所有内容。
        /// </summary>
        private bool m_bReleased;

        /// <summary>
        /// 是否正在显示当中。
        /// </summary>
        private bool m_bIsShowing;

        /// <summary>
        /// 最后一个显示的街道id
        /// </summary>
        private int m_nLastShowStreetId;

        /// <summary>
        /// The display duration handed to TimeCallBack for each effect.
        /// </summary>
        private const int const_nShowTime = 5;
        #endregion

        /// <summary>
        /// Pairs a pooled instance with the path it was loaded from, so both can be released
        /// together.
        /// </summary>
        private class PooledResource
        {
            public string strPath;
            public Transform trsRoot;
        }
    }
}
