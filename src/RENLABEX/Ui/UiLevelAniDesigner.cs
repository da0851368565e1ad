/*
 * Plays a queue of level-up and task-completion animations one after another, taking entries from
 * the front of UiLevelAniLogic.AniInfos and closing the window once no playable entry is left.
 * Each animation is driven by TimeCallBack timers registered on this object. A level-up shows the
 * upgrade effect and the new level, shows the effect root after 0.5 s, shows the level or peak
 * title 2 s after that, and then holds for 1.5 s. A task animation shows a success or fail effect
 * and an optional reward tip for 2 s. When an animation finishes, its state is released and this
 * object's timers are stopped before CheckPlay takes the next entry.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLevelAniDesigner : NGUIDesignerBase
    {
        public GameObject m_objLevelFxRoot;
        public GameObject m_objLevelFx;
        public GameObject m_objFullLevelFx;
        public GameObject m_objLevelNumRoot;
        public GameObject m_objLevelTitle;
        public GameObject m_objPeakLevelTitle;
        public UITable m_uiTableLevel;
        public UIScrollBar m_uiScrollBar;

        public GameObject m_objTaskSuccessFX;
        public GameObject m_objTaskFailFX;

        public Transform m_trsInterestAdvFX;

        public GameObject m_Tips;
        public RenlabexUISprite m_TipsIcon;
        public UILabel m_TipsLabel;

        [Tooltip("升级特效")]
        public Transform m_traUpGradeEffectRoot;

        [SerializeField]
        [Tooltip("升级等级")]
        UILabel m_uiLabelGrateLevel;

        /// <summary>
        /// Level panels released through ClearLevelPanels, each handed to OnReleseOne.
        /// </summary>
        private List<UiLevelPanel> m_ltLevelPanel;

        private UiLevelAniLogic m_aLogic;
        /// <summary>
        /// Set only by PlayLevelUp and cleared by ReleaseLevelAni; PlayTaskAni checks it to clear a
        /// level-up that is still on screen.
        /// </summary>
        private bool m_bAni = false;
        /// <summary>
        /// Handle of the once-style timer started by PlayNumAni; its fSurplus is read in the timer
        /// callback to compute the scroll progress.
        /// </summary>
        private TimeCallBack.CNormalCallBackInfo m_aCallbackInfo;

        public override void Init()
        {
            base.Init();
            m_aLogic = this.UiLogic as UiLevelAniLogic;
            // Hides every effect and the level label and stops this object's timers, so nothing
            // from the prefab's default state shows before the first entry plays.
            ReleaseAni();

            if (m_Tips != null)
                m_Tips.SetActive(false);

            if (m_uiLabelGrateLevel != null)
                m_uiLabelGrateLevel.gameObject.SetActive(false);
            // Starts the queue; if AniInfos is null or empty, the window closes right away.
            CheckPlay();
        }

        public override void Release()
        {
            // Stops the timers registered on this object and hides the effects before the base
            // release runs.
            ReleaseAni();
            base.Release();
        }


        void ReleaseAni()
        {
            ReleaseLevelAni();
            ReleaseTaskAni();
        }

        void CheckPlay()
        {
            if (m_aLogic != null && m_aLogic.AniInfos != null
                && m_aLogic.AniInfos.Count > 0)
            {
                // Entries are consumed from the front, so they play in insertion order, and each
                // one is removed before it plays.
                UiLevelAniLogic.IAniInfo aInfo = m_aLogic.AniInfos[0];
                m_aLogic.AniInfos.RemoveAt(0);
                switch (aInfo.AniType())
                {
                    case UiLevelAniLogic.EAniType.eLevel:
                        {
                            UiLevelAniLogic.CLevelAniInfo aLevelAniInfo = aInfo as UiLevelAniLogic.CLevelAniInfo;
                            if (aLevelAniInfo != null)
                            {
                                PlayLevelUp(aLevelAniInfo.nOldLevel, aLevelAniInfo.nNewLevel, aLevelAniInfo.bPeak, aLevelAniInfo.bFull);
                                // Returning keeps the window open while the animation runs; its
                                // end callback calls CheckPlay again for the next entry.
                                return;
                            }
                        }
                        // An entry whose class does not match its type tag falls through to the
                        // close below, even when more entries remain in the queue.
                        break;
                    case UiLevelAniLogic.EAniType.eTask:
                        {
                            UiLevelAniLogic.CTaskAniInfo taskInfo = aInfo as UiLevelAniLogic.CTaskAniInfo;
                            if (taskInfo != null)
                            {
                                this.PlayTaskAni(taskInfo.afinishEffectModelInfo);
                                return;
                            }
                        }
                        break;
                }
            }
            // Reached when the queue is empty, when the entry's type is not handled, or when the
            // entry could not be cast.
            if (this.UiLogic != null)
                this.UiLogic.Close();
        }

        /// <summary>
        /// 播放每日任务的动画
        /// </summary>
        /// <param name="aFinishEffectModelInfo"></param>
        void PlayTaskAni(FinishEffectModelInfo aFinishEffectModelInfo)
        {
            // Only a level-up sets m_bAni, so this clears a level animation still on screen before
            // the task effects appear.
            if (m_bAni)
            {
                ReleaseAni();
            }

            // The effect shown is chosen by eEffectType; any other type shows neither effect but
            // still sets the tip and waits 2 s.
            if (aFinishEffectModelInfo.eEffectType == FinishEffectType.eSuccessType && m_objTaskSuccessFX != null)
            {
                m_objTaskSuccessFX.SetActive(true);
         
            }
            if (aFinishEffectModelInfo.eEffectType == FinishEffectType.eFailType && m_objTaskFailFX != null)
            {
                m_objTaskFailFX.SetActive(true);
            }
            SetTaskUiData(aFinishEffectModelInfo.eSubTaskEffectType, aFinishEffectModelInfo.descTxt);
            // OnTaskAniEnd fires after 2 s to release this animation and move on to the next
            // entry.
            TimeCallBack.BeginForNormalCallBack(this, 2.0f, OnTaskAniEnd);
        }


        void SetTaskUiData(SubTaskFinishEffectType aSubTaskFinishEffectType, string desc)
        {
            // Each reward kind shows the tip with its own icon and the given text, the default
            // kind hides the tip, and a kind not listed here leaves the tip as it was.
            switch (aSubTaskFinishEffectType)
            {
                case SubTaskFinishEffectType.eDefaultType:
                    m_Tips.SetActive(false);
                    break;
                //收益
                case SubTaskFinishEffectType.eProfitType:
                    m_Tips.SetActive(true);
                    SetIcon(m_TipsIcon, 91202088);
                    m_TipsLabel.text = desc;
                    break;
                //声望
                case SubTaskFinishEffectType.ePrestigeType:
                    m_Tips.SetActive(true);
                    SetIcon(m_TipsIcon, 91202087);
                    m_TipsLabel.text = desc;
                    break;
                //宝箱
                case SubTaskFinishEffectType.eTreasureBoxType:
                    m_Tips.SetActive(true);
                    SetIcon(m_TipsIcon, 91202086);
                    m_TipsLabel.text = desc;
                    break;
                //礼包
                case SubTaskFinishEffectType.eGiftBagType:
                    m_Tips.SetActive(true);
                    SetIcon(m_TipsIcon, 91202085);
                    m_TipsLabel.text = desc;
                    break;
                default:
                    break;
            }
        }

        void ReleaseTaskAni()
        {
            if(m_objTaskSuccessFX != null)
            {
                m_objTaskSuccessFX.SetActive(false);

            }
            if (m_objTaskFailFX != null)
            {
                m_objTaskFailFX.SetActive(false);

            }
            // Stops every timer registered on this object, which includes any pending level-up
            // steps.
            TimeCallBack.StopAllSelf(this);
        }

        void OnTaskAniEnd(object iTarget)
        {
            ReleaseAni();
            CheckPlay();
        }

        /// <summary>
        /// 播放升级动画
        /// </summary>
        /// <param name="nOld"></param>
        /// <param name="nNew"></param>
        /// <param name="bPeak"></param>
        void PlayLevelUp(int nOld, int nNew, bool bPeak, bool bFull)
        {
            // Clears any previous animation and its timers so the steps below start from a hidden
            // state.
            ReleaseAni();
            m_bAni = true;
            if (m_traUpGradeEffectRoot != null)
            {
                m_traUpGradeEffectRoot.gameObject.SetActive(true); 
            }

            if (m_uiLabelGrateLevel != null)
            {
                m_uiLabelGrateLevel.gameObject.SetActive(true);
                m_uiLabelGrateLevel.text = nNew.ToString();
            }


            // First step, 0.5 s after start: shows the effect root, hides the number root, and
            // shows the full-level effect when bFull is set, otherwise the normal one.
            TimeCallBack.DelegateNormalCallBack aFX = new TimeCallBack.DelegateNormalCallBack((iTarget) =>
                {
                    SetLevelAniRoot(true, false);
                    if (bFull)
                    {
                        if (m_objFullLevelFx != null)
                            m_objFullLevelFx.SetActive(true);
                        if (m_objLevelFx != null)
                            m_objLevelFx.SetActive(false);
                    }
                    else
                    {
                        if (m_objFullLevelFx != null)
                            m_objFullLevelFx.SetActive(false);
                        if (m_objLevelFx != null)
                            m_objLevelFx.SetActive(true);
                    }

                    // Second step, 2 s after the first: hides both roots, shows the peak title
                    // when bPeak is set and the normal title otherwise, then schedules the end.
                    TimeCallBack.DelegateNormalCallBack aNUm = new TimeCallBack.DelegateNormalCallBack((iTarget2) =>
                        {
                            SetLevelAniRoot(false, false);

                            if (m_objLevelTitle != null)
                                m_objLevelTitle.SetActive(!bPeak);
                            if (m_objPeakLevelTitle != null)
                                m_objPeakLevelTitle.SetActive(bPeak);
                            AniEnd();
                        });
                    TimeCallBack.BeginForNormalCallBack(this, 2f, aNUm);
                });
            TimeCallBack.BeginForNormalCallBack(this, 0.5f, aFX);
        }

        /// <summary>
        /// Toggles the effect root and the number root independently; every caller here passes
        /// false for bNum.
        /// </summary>
        void SetLevelAniRoot(bool bFx, bool bNum)
        {
            if (m_objLevelFxRoot != null)
            {
                m_objLevelFxRoot.SetActive(bFx);
            }
            if (m_objLevelNumRoot != null)
            {
                m_objLevelNumRoot.SetActive(bNum);
            }
        }

        void ReleaseLevelAni()
        {
            // Besides hiding the level visuals, this stops all of this object's timers, so a task
            // timer that is still pending is stopped too.
            m_bAni = false;
            ClearLevelPanels();
            SetLevelAniRoot(false, false);
            if (m_traUpGradeEffectRoot != null)
                m_traUpGradeEffectRoot.gameObject.SetActive(false);
            if (m_uiLabelGrateLevel != null)
                m_uiLabelGrateLevel.gameObject.SetActive(false);
            TimeCallBack.StopAllSelf(this);
        }

        /// <summary>
        /// Moves the scroll bar from 0 to 1 over 0.5 s per gained level. After a 0.2 s delay, a
        /// once-style timer of that length starts, and each callback sets the value to the elapsed
        /// fraction. For example, going from level 10 to 14 gives a total of 2 s, and with 0.5 s
        /// left the value is (2 - 0.5) / 2 = 0.75.
        /// </summary>
        void PlayNumAni(int nOldLevel, int nNewLevel)
        {
            if (m_uiScrollBar != null)
            {
                m_uiScrollBar.value = 0;
                float fAllTime = 0.5f * (nNewLevel - nOldLevel);
                TimeCallBack.DelegateNormalCallBack aFX = new TimeCallBack.DelegateNormalCallBack((iTarget) =>
                {
                    TimeCallBack.DelegateNormalCallBack aNUm = new TimeCallBack.DelegateNormalCallBack((iTarget2) =>
                    {
                        if (m_aCallbackInfo != null)
                        {
                            m_uiScrollBar.value = (fAllTime - m_aCallbackInfo.fSurplus) / fAllTime;
                            // Once no time remains, the final hold is scheduled.
                            if (m_aCallbackInfo.fSurplus <= 0.0f)
                            {
                                AniEnd();
                            }
                        }
                        
                    });
                    m_aCallbackInfo = TimeCallBack.BeginForNormalCallBack(this, fAllTime, aNUm, TimeCallBack.E_Style.E_Style_Once);
                });

                TimeCallBack.BeginForNormalCallBack(this, 0.2f, aFX);   
            }
        }

        /// <summary>
        /// 动画结束
        /// </summary>
        void AniEnd()
        {
            // Holds the final frame for 1.5 s, so a level-up takes 0.5 + 2 + 1.5 = 4 s from its
            // start to the next queue entry.
            TimeCallBack.BeginForNormalCallBack(this, 1.5f, OnAniEnd);
        }

        void OnAniEnd(object iTarget)
        {
            // Releasing before CheckPlay means the next animation starts with everything hidden
            // and no timers running.
            ReleaseLevelAni();
            CheckPlay();
        }

        /// <summary>
        /// 清空
        /// </summary>
        void ClearLevelPanels()
        {
            // Passes OnReleseOne as the callback for each panel in the list.
            ToolsForUI.ClearPanelList(ref m_ltLevelPanel, this.UiLogic, OnReleseOne);
        }

        void OnReleseOne(UiLevelPanel aPanel, int nIndex)
        {
            if (aPanel != null)
                aPanel.Release();
        }

    }


}
