/*
 * Shows one chapter page of the treasure screen: chapter name and icon, four groups of
 * UiTreasureItemPanel and an entry effect. Init gives each item the shared UiLogic and a
 * TreasureDataType, and routes every item click through OnClickTreasureItem to the public
 * OnClickItem callback. When an effect hook exists, two one-shot timers keyed on delayTimeObj set
 * showRoot active after uiShowTime and hide the effect after effectHideTime. Clicking
 * clickCloseEffect cancels both timers, hides the effect at once and snaps the tweens to their
 * end. Release cancels the timers and releases every item.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    #region UiTreasurePagePanel

    public class UiTreasurePagePanel : NGUIPanelBase
    {
        [SerializeField][Tooltip("章节名称")]
        UILabel chapterName;

        [SerializeField]
        [Tooltip("章节图标")]
        UISprite chapterIcon;

        [SerializeField]
        [Tooltip("组根节点")]
        GameObject showRoot;

        [SerializeField]
        [Tooltip("副本组")]
        UiTreasureItemPanel[] instances;

        [SerializeField]
        [Tooltip("世界Boss组")]
        UiTreasureItemPanel[] bosses;

        [SerializeField]
        [Tooltip("点穴组")]
        UiTreasureItemPanel[] findAcupoints;

        [SerializeField]
        [Tooltip("挖宝组")]
        UiTreasureItemPanel[] shovels;

        [SerializeField]
        [Tooltip("特效根节点")]
        GameObject effectRoot;

        /// <summary>
        /// Seconds until DelayShowUI runs. With the defaults of 3 and 4, showRoot is set active one
        /// second before the effect hides.
        /// </summary>
        [Header("参数配置")]
        [SerializeField]
        [Tooltip("特效播放时间")]
        float uiShowTime = 3.0f;

        [SerializeField]
        [Tooltip("特效隐藏时间")]
        float effectHideTime = 4.0f;

        [Header("事件挂点")]
        [SerializeField]
        [Tooltip("点击跳过特效")]
        GameObject clickCloseEffect;

        [Header("特效挂点")] [SerializeField] [Tooltip("特效挂点")]
        UiEffectLoadPanel effectHook;

        UiCommonRedPointPanel redpoint;

        public System.Action<TreasureDataType, int> OnClickItem;

        UiTreasureLogic m_logic;
        /// <summary>
        /// Owner key for TimeCallBack, so StopAllSelf cancels only this panel's timers.
        /// </summary>
        object delayTimeObj = new object();

        public override void Init()
        {
            // m_logic.CurChapterData supplies the chapter name and icon below.
            m_logic = UiLogic as UiTreasureLogic;
           
            if (chapterName != null)
            {
                chapterName.text = m_logic.CurChapterData.chapter_name_txt;
            }

            ToolsForUI.AddClickEvent(clickCloseEffect, OnClickCloseEffect);

            SetIcon(chapterIcon, m_logic.CurChapterData.chapter_name_main_pic, null);

            // Only instance items receive their array index as the parameter; the boss, acupoint
            // and dig groups all get -1. Null entries in any group are skipped.
            for (int i = 0; i < instances.Length; i++)
            {
                if (instances[i] != null)
                {
                    instances[i].UiLogic = UiLogic;
                    instances[i].Init(TreasureDataType.Instance, i);
                    instances[i].OnClickItem = OnClickTreasureItem;
                }
            }
            for (int i = 0; i < bosses.Length; i++)
            {
                if (bosses[i] != null)
                {
                    bosses[i].UiLogic = UiLogic;
                    bosses[i].Init(TreasureDataType.WorldBoss, -1);
                    bosses[i].OnClickItem = OnClickTreasureItem;
                }
            }
            for (int i = 0; i < findAcupoints.Length; i++)
            {
                if (findAcupoints[i] != null)
                {
                    findAcupoints[i].UiLogic = UiLogic;
                    findAcupoints[i].Init(TreasureDataType.FindAcupoint, -1);
                    findAcupoints[i].OnClickItem = OnClickTreasureItem;
                }
            }
            for (int i = 0; i < shovels.Length; i++)
            {
                if (shovels[i] != null)
                {
                    shovels[i].UiLogic = UiLogic;
                    shovels[i].Init(TreasureDataType.DIG_TREASURE, -1);
                    shovels[i].OnClickItem = OnClickTreasureItem;
                }
            }
            if (effectRoot != null)
                effectRoot.SetActive(true);
            if (effectHook != null)
            {
                effectHook.SetActive(true);
                // Timers are stopped before scheduling, so a repeated Init does not leave two
                // pairs pending. They start only when effectHook is set; without it, effectRoot
                // stays active until CloseEffect.
                TimeCallBack.StopAllSelf(delayTimeObj);
                TimeCallBack.BeginForNormalCallBack(delayTimeObj, uiShowTime, DelayShowUI, TimeCallBack.E_Style.E_Style_Once);
                TimeCallBack.BeginForNormalCallBack(delayTimeObj, effectHideTime, DelayHideEffect,
                    TimeCallBack.E_Style.E_Style_Once);
            }
            
            if (showRoot != null)
                showRoot.SetActive(true);
            PlayEnterSceneTween();
            base.Init();
        }

        private void OnClickCloseEffect(GameObject go)
        {
            CloseEffect();
        }

        /// <summary>
        /// Skips the entry sequence: cancels pending timers, hides the effect right away and
        /// samples each tweener in m_arrTweener at 1, its end state. DelayShowUI is not called
        /// here.
        /// </summary>
        public void CloseEffect()
        {
            TimeCallBack.StopAllSelf(delayTimeObj);
            DelayHideEffect(null);
            for (int i = 0; i < m_arrTweener.Length; i++)
            {
                if (m_arrTweener[i] != null)
                    m_arrTweener[i].Sample(1, true);
            }
        }

        private void DelayShowUI(object timeObj)
        {
            if (showRoot != null)
                showRoot.SetActive(true);
        }

        /// <summary>
        /// Shared by the timer and CloseEffect; the argument is unused, so CloseEffect passes null.
        /// </summary>
        private void DelayHideEffect(object timeObj)
        {
            if (effectRoot != null)
                effectRoot.SetActive(false);
            if (effectHook != null)
                effectHook.SetActive(false);
        }

        private void OnClickTreasureItem(TreasureDataType type, int param)
        {
            if (OnClickItem != null)
            {
                OnClickItem(type, param);
            }

        }

        /// <summary>
        /// Timers are stopped first so that no delayed callback runs on a released panel.
        /// OnClickItem is cleared to drop outside handlers.
        /// </summary>
        public override void Release()
        {
            TimeCallBack.StopAllSelf(delayTimeObj);
            OnClickItem = null;
            for (int i = 0; i < instances.Length; i++)
            {
                if (instances[i] != null)
                {
                    instances[i].Release();
                }
            }
            for (int i = 0; i < bosses.Length; i++)
            {
                if (bosses[i] != null)
                {
                    bosses[i].Release();
                }
            }
            for (int i = 0; i < findAcupoints.Length; i++)
            {
                if (findAcupoints[i] != null)
                {
                    findAcupoints[i].Release();
                }
            }
            for (int i = 0; i < shovels.Length; i++)
            {
                if (shovels[i] != null)
                {
                    shovels[i].Release();
                }
            }
            base.Release();
        }

        /// <summary>
        /// Refreshes red points in the instance group only; boss, acupoint and dig items are left
        /// unchanged.
        /// </summary>
        public void RefreshItemsPanelRedPoint()
        {
            if (instances == null) return;
            for (int i = 0; i < instances.Length; i++)
            {
                if (instances[i] != null)
                {
                    instances[i].SetItemRedPoint();
                }
            }
        }
    }

    #endregion
}
