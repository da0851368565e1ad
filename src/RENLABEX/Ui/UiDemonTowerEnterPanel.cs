/*
 * Drives the main-city demon tower entry, showing either the flag-capture button with its effect
 * and countdown, or the idle button. Init registers OnRecv for four server message types, and each
 * message rebuilds the whole state through SetupBtnState. SetupBtnState picks one of three cases
 * (open and enterable, opening later, otherwise) and schedules a one-shot timer for the relevant
 * moment. The effect is loaded asynchronously once through CheckLoadEffect. Release returns it to
 * the pool, releases its resource and clears the loading flag, so a load that finishes later is
 * dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;
using LiteCommon.Package;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 屠魔塔界面主城入口面板
    /// </summary>
    public class UiDemonTowerEnterPanel
        : UiMainWndFuncButtonPanle
    {
        #region 属性
        /// <summary>
        /// 挂机按钮节点
        /// </summary>
        [SerializeField]
        [Header("挂机按钮")]
        private GameObject m_objGuaji;
        /// <summary>
        /// 夺旗按钮节点
        /// </summary>
        [SerializeField]
        [Header("夺旗按钮")]
        private GameObject m_objDuoqi;

        /// <summary>
        /// 倒计时节点
        /// </summary>
        [SerializeField]
        [Header("夺旗倒计时")]
        private UILabel m_objCountDown;
        /// <summary>
        /// 特效节点
        /// </summary>
        [SerializeField]
        [Header("特效挂点")]
        private GameObject m_objEffect;

        /// <summary>
        /// 特效节点
        /// </summary>
        private GameObject m_FightEffect;

        /// <summary>
        /// 特效是否正在加载
        /// </summary>
        bool m_bLoading = false;
        #endregion

        #region Unity3D

        #endregion

        #region 方法
        /// <summary>
        /// Unregistering before registering keeps one callback per message type when Init runs more
        /// than once.
        /// </summary>
        public override void  Init()
        {
            base.Init();
            MessageDispatcher.Instance.UnRegisterMsgCallback((int)EDGResultType.GM_ACTIVITY_INFO, OnRecv);
            MessageDispatcher.Instance.UnRegisterMsgCallback((int)EDGResultType.GM_ACTIVITY_INFO_UPDATE, OnRecv);
            MessageDispatcher.Instance.UnRegisterMsgCallback((int)EDGResultType.GM_DEMON_TOWER_OPEN, OnRecv);
            MessageDispatcher.Instance.UnRegisterMsgCallback((int)EDGResultType.GM_DEMON_TOWER_CLOSE, OnRecv);

            MessageDispatcher.Instance.RegisterMsgCallback((int)EDGResultType.GM_ACTIVITY_INFO, OnRecv);
            MessageDispatcher.Instance.RegisterMsgCallback((int)EDGResultType.GM_ACTIVITY_INFO_UPDATE, OnRecv);
            MessageDispatcher.Instance.RegisterMsgCallback((int)EDGResultType.GM_DEMON_TOWER_OPEN, OnRecv);
            MessageDispatcher.Instance.RegisterMsgCallback((int)EDGResultType.GM_DEMON_TOWER_CLOSE, OnRecv);
            SetupBtnState();
        }

        public override void Release()
        {
            // Stopping this panel's timers first means no countdown callback runs after the panel
            // is released.
            TimeCallBack.StopAllSelf(this);
            CLogicActivity iLA = CGameMaster.Instance.MoudlePlay.LogicActivity;
            if(iLA != null)
            {
                // Delegate.Remove matches on target and method, so a freshly built delegate for
                // OnRecvActivity removes an earlier subscription of the same method.
                iLA.EventUpdateActivityInfo = (CLogicActivity.DelegateUpdateActivity)Delegate.Remove(iLA.EventUpdateActivityInfo, new CLogicActivity.DelegateUpdateActivity(this.OnRecvActivity));   
            }

            MessageDispatcher.Instance.UnRegisterMsgCallback((int)EDGResultType.GM_ACTIVITY_INFO, OnRecv);
            MessageDispatcher.Instance.UnRegisterMsgCallback((int)EDGResultType.GM_ACTIVITY_INFO_UPDATE, OnRecv);
            MessageDispatcher.Instance.UnRegisterMsgCallback((int)EDGResultType.GM_DEMON_TOWER_OPEN, OnRecv);
            MessageDispatcher.Instance.UnRegisterMsgCallback((int)EDGResultType.GM_DEMON_TOWER_CLOSE, OnRecv);
            // Both checks are needed, because the source data supplies the path to release and the
            // instance must exist to go back to the pool.
            if(EffectSourceData != null && m_FightEffect != null)
            {
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UISCENE_EFFECT, m_FightEffect.transform);
                ResourceManager.Instance.ReleaseResource(EffectSourceData.SourcePath);
                m_FightEffect = null;
            }
            // Clearing the flag makes any load callback still pending return at once instead of
            // placing an effect on a released panel.
            m_bLoading = false;
            base.Release();
        }

        private void OnRecvActivity(List<CActivityInfo> ltActivityInfo)
        {
        }

        /// <summary>
        /// The message content is ignored, and any of the four message types triggers a full
        /// recompute.
        /// </summary>
        private void OnRecv(Delegram delegram)
        {
            SetupBtnState();
        }


        /// <summary>
        /// 特效数据
        /// </summary>
        private SourceData EffectSourceData
        {
            // Looks the entry up by a fixed key on every access and returns null when it is
            // absent, in which case nothing is loaded or released.
            get
            {
                SourceData iData = null;
                if(SourceData.Dict.TryGetValue(91101002, out iData))
                {
                    return iData;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns early while a load is pending or an instance exists, so repeated SetupBtnState
        /// calls request the effect only once.
        /// </summary>
        private void CheckLoadEffect()
        {
            if (m_bLoading || m_FightEffect != null)
            {
                return;
            }
            // The flag is set before the request, so a second call made before the callback
            // arrives is ignored.
            m_bLoading = true;
            if (EffectSourceData != null)
            {
                ResourceManager.Instance.LoadResource(EffectSourceData.SourcePath, ResourceManager.E_ResourcePersistType.RESIDENT, (strPath, obj) =>
                    {
                        // A false flag here means Release ran after the request, so the loaded
                        // resource is not placed.
                        if (!m_bLoading)
                        {
                            return;
                        }
                        m_bLoading = false;
                        if (m_FightEffect != null)
                        {
                            return;
                        }
                        // Takes an instance from the pool for the loaded path, and the panel keeps
                        // it in m_FightEffect until Release.
                        Transform trans = ResourceManager.Instance.GetPooled(strPath, ResourceManager.E_ResourceTag.UISCENE_EFFECT);
                        if (trans != null)
                        {
                            m_FightEffect = trans.gameObject;
                            // The effect is attached under the effect anchor if one is set,
                            // otherwise under the flag button. Its local transform is then reset
                            // so it sits at that anchor at unit scale.
                            if (m_objDuoqi != null)
                            {
                                if (m_objEffect != null)
                                {
                                    trans.parent = m_objEffect.transform;
                                }
                                else
                                {
                                    trans.parent = m_objDuoqi.transform;
                                }
                                trans.localPosition = Vector3.zero;
                                trans.localScale = Vector3.one;
                                trans.localRotation = Quaternion.identity;
                            }
                        }
                    });
            }
        }


        /// <summary>
        /// Both buttons are hidden and all timers stopped first, so each case below starts from the
        /// same state and keeps at most one timer. With no demon tower activity, both buttons stay
        /// hidden.
        /// </summary>
        private void SetupBtnState()
        {
            if (m_objGuaji != null)
            {
                m_objGuaji.SetActive(false);
            }
            if (m_objDuoqi != null)
            {
                m_objDuoqi.SetActive(false);
            }
            TimeCallBack.StopAllSelf(this);
            CLogicActivity iLA = CGameMaster.Instance.MoudlePlay.LogicActivity;
            CActivityInfo iAD = iLA.GetDemonTowerActivity();
            if (iAD == null)
            {
                return;
            }
            
            // Case 1, the activity is open and can be entered: show the flag button and its
            // effect, and count down to the end time.
            if (iAD.IsOpen && iAD.ActCanEnter)
            {
                if (m_objGuaji != null)
                {
                    m_objGuaji.SetActive(false);
                }
                if (m_objDuoqi != null)
                {
                    m_objDuoqi.SetActive(true);
                    CheckLoadEffect();
                }
                if(m_objCountDown != null)
                {
                    m_objCountDown.gameObject.SetActive(true);
                }
                // Times are in milliseconds and the timer takes seconds. For example, an end time
                // of 125000 and a tick count of 65000 give 60 seconds.
                float fEndTime = (iLA.DemonTowerOverTime-CTools.TickCount())/1000.0f;
                TimeCallBack.BeginForNormalCallBack(this, fEndTime, OnOverTimeUpdate, TimeCallBack.E_Style.E_Style_Once);
            }
            else
            {
                // Case 2, the activity has not opened yet: show the flag button and count down to
                // the open time.
                if(iLA.DemonTowerOpenTime > CTools.TickCount())
                {
                    if (m_objGuaji != null)
                    {
                        m_objGuaji.SetActive(false);
                    }
                    if (m_objDuoqi != null)
                    {
                        m_objDuoqi.SetActive(true);
                        CheckLoadEffect();
                    }
                    if (m_objCountDown != null)
                    {
                        m_objCountDown.gameObject.SetActive(true);
                    }
                    float fEndTime = (iLA.DemonTowerOpenTime - CTools.TickCount()) / 1000.0f;
                    // The timer fires once, when the open time is reached, and OnTimeUpdate then
                    // updates the label.
                    TimeCallBack.BeginForNormalCallBack(this, fEndTime, OnTimeUpdate, TimeCallBack.E_Style.E_Style_Once);
                }
                else
                {
                    // Case 3, the activity is closed and its open time has passed: show only the
                    // idle button and ask the main window to refresh its buttons, if that callback
                    // is set.
                    if (m_objDuoqi != null)
                    {
                        m_objDuoqi.SetActive(false);
                    }
                    if (m_objGuaji != null)
                    {
                        m_objGuaji.SetActive(true);
                        if (CGameMaster.Instance.MoudlePlay.UIMainWnd.RefreshTheButtns != null)
                        {
                            CGameMaster.Instance.MoudlePlay.UIMainWnd.RefreshTheButtns();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes the milliseconds left until the open time, shows them formatted on the label,
        /// and hides the label once the value is zero or less.
        /// </summary>
        private void OnTimeUpdate(object iTarget)
        {
            CLogicActivity iLA = CGameMaster.Instance.MoudlePlay.LogicActivity;
            int nTime = iLA.DemonTowerOpenTime - CTools.TickCount();

            if (m_objCountDown != null && !m_objCountDown.gameObject.activeSelf)
            {
                m_objCountDown.gameObject.SetActive(true);
            }

            if (m_objCountDown != null)
            {
                m_objCountDown.text = CTools.Get00_00TimeFormat(nTime);
            }
            if (nTime <= 0)
            {
                if (m_objCountDown != null)
                {
                    m_objCountDown.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Same as OnTimeUpdate, but counts toward the end time used in case 1.
        /// </summary>
        private void OnOverTimeUpdate(object iTarget)
        {
            CLogicActivity iLA = CGameMaster.Instance.MoudlePlay.LogicActivity;
            int nTime = iLA.DemonTowerOverTime - CTools.TickCount();

            if (m_objCountDown != null && !m_objCountDown.gameObject.activeSelf)
            {
                m_objCountDown.gameObject.SetActive(true);
            }

            if (m_objCountDown != null)
            {
                m_objCountDown.text = CTools.Get00_00TimeFormat(nTime);
            }
            if (nTime <= 0)
            {
                if (m_objCountDown != null)
                {
                    m_objCountDown.gameObject.SetActive(false);
                }
            }
        }
        #endregion
    }
}
