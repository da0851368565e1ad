/*
 * Drives the result screen shown after a samsara level run. Once the screen is shown, it reads the
 * result model from the logic object and turns on either the win or the lose sub-panel. It then
 * fills that panel's labels, effect and award items and wires its buttons back to handler methods
 * here. The win panel can start a countdown through UpdateBtnTime: a once-per-second repeating
 * timer, keyed by the shared aTime object, that rewrites the remaining-time label and moves on to
 * the next level when it runs out. Every button route ends in StopResidueTime, and Release puts
 * buttons back, clears item panels and effects, and stops the timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiSamsaraResultFinishDesigner : NGUIDesignerBase
    {

        [SerializeField, Header("胜利相关Ui")]
        private InstAnceResultWin m_uiResultWin;

        [SerializeField, Header("失败相关Ui")]
        private InstAnceResultLose m_uiResultLose;
        /// <summary>
        /// Key object for TimeCallBack: every StopAllSelf(aTime) call cancels whatever timer was
        /// registered under it, so this one instance ties the countdown to this designer.
        /// </summary>
        object aTime = new object();

        /// <summary>
        /// Countdown length in ticks; the timer repeats every 1 second and the label shows nTime *
        /// 1000 through the same time formatter used for millisecond values.
        /// </summary>
        const int nEndInstanceTime = 20;
        UiSamsaraResultFinishLogic m_iUiLogic;
        UILabel uiLabel;
        /// <summary>
        /// Whether the countdown text and the automatic advance target the jump level instead of
        /// the next one; set from the auto-skip setting in InitUi and replaced by SetUpTimeString
        /// when the toggle changes.
        /// </summary>
        bool bCanJump;

        /// <summary>
        /// Cache for GetTimeStringID; -1 means not yet computed, and both InitUi and
        /// SetUpTimeString reset it so the next tick recomputes it.
        /// </summary>
        int nTimeStringID = -1;

        /// <summary>
        /// Must run before ShowFinished: it casts UiLogic to the concrete logic type (an explicit
        /// cast throws if the type differs) and gives each nested panel the back-reference it needs
        /// to load and remove effects.
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_iUiLogic = (UiSamsaraResultFinishLogic)UiLogic;


            if (m_uiResultWin != null)
            {
                m_uiResultWin.m_aUiInstanceResultFinishDesigner = this;
                
            }

            if (m_uiResultLose != null)
            {
                m_uiResultLose.m_aUiInstanceResultFinishDesigner = this;
            }
        }

        /// <summary>
        /// Each panel restores its moved buttons and drops its item panels and effect, then the
        /// countdown is stopped before the base release.
        /// </summary>
        public override void Release()
        {
            if (m_uiResultWin != null)
            {
                m_uiResultWin.Release(m_iUiLogic);
            }

            if (m_uiResultLose != null)
            {
                m_uiResultLose.Release(m_iUiLogic);
            }

            TimeCallBack.StopAllSelf(aTime);

            base.Release();
        }

        /// <summary>
        /// The panel content is built only after showing finishes, and only when Init's cast
        /// produced a logic object.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();

            if (m_iUiLogic != null)
            {
                InitUi();
            }
        }

        void InitUi()
        {

            // With no result model nothing is set up and both panels keep their previous
            // visibility.
            if (m_iUiLogic.ResultModel != null)
            {
                bool bWin = m_iUiLogic.ResultModel.bWin;

                // The countdown target starts out matching the saved auto-skip setting.
                bCanJump = m_iUiLogic.MoudlePlay.SamsaraLogic.AutoSamsaraSkipLevel;

                // Clears the cached text ID so the countdown text follows this result, not an
                // earlier one.
                nTimeStringID = -1;

                if (m_uiResultWin != null)
                {
                    

                    // Visibility is set on every call so the win panel is hidden after a loss;
                    // only the active panel is filled and wired.
                    m_uiResultWin.SetActive(bWin);

                    if (bWin)
                    {
                        // UpdateBtnTime is handed over as the countdown starter and
                        // SetUpTimeString as the refresh callback used by the auto-skip toggle.
                        m_uiResultWin.SetUp(m_iUiLogic.ResultModel, m_iUiLogic, UpdateBtnTime, SetUpTimeString);
                        m_uiResultWin.AddEvent(OnClickLookAwardDetails, OnClickContinueInstanceBtn, OnClickQuitInstanceBtn,JumpChallengeLevel);
                        
                    }
                }

                if (m_uiResultLose != null)
                {   
                    m_uiResultLose.SetActive(!bWin);
                    if (!bWin)
                    {
                        // The lose panel gets only the countdown callback; its buttons route to
                        // quit, retry and the upgrade-screen forwarder.
                        m_uiResultLose.SetUp(m_iUiLogic.ResultModel, UpdateBtnTime);
                        m_uiResultLose.AddEvent(OnClickQuitInstanceBtn, RestartChallenge, OnClickUpPower);
                    }
                }
            }
        }




        //检查等级是否足够 进下一关

        void CheckLevelAndJumpChallengeLevel()
        {
            if (m_iUiLogic != null)
            {
                // Picks the advance target: when the jump id equals the current id, the target is
                // the next id; otherwise it is the jump id. For example, with nSamsaraId 10,
                // nCanJumpId 10 gives 11 and nCanJumpId 14 gives 14.
                int nId = m_iUiLogic.ResultModel.nCanJumpId == m_iUiLogic.ResultModel.nSamsaraId ? m_iUiLogic.ResultModel.nSamsaraId + 1 : m_iUiLogic.ResultModel.nCanJumpId;
                // With jumping off the target falls back to the next id, so with nSamsaraId 10 and
                // nCanJumpId 14 the result is 11.
                nId = bCanJump ? nId : m_iUiLogic.ResultModel.nSamsaraId + 1;

                SamsaraLevelData LevelDta = null;

                // When the id has no table entry the level check is skipped and the challenge is
                // requested anyway.
                if (AData<SamsaraLevelData>.Dict.TryGetValue(nId, out LevelDta) && LevelDta != null)
                {

                    // A role level below the level's requirement leaves the instance instead of
                    // starting a level the player cannot enter.
                    if (!m_iUiLogic.MoudlePlay.RoleInfo.ComparisonLevel(LevelDta.nNeedLevel))
                    {
                        OnClickQuitInstanceBtn(null);
                        return;
                    }
                }
                // Passes false because this path runs from the timer, not from a click.
                OnClickChallenge(nId,false);
            }
        }

        /// <summary>
        /// Handler for the jump button; a click (non-null go) always uses the jump target
        /// regardless of bCanJump and does no level check here.
        /// </summary>
        void JumpChallengeLevel(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                int nId = m_iUiLogic.ResultModel.nCanJumpId == m_iUiLogic.ResultModel.nSamsaraId ? m_iUiLogic.ResultModel.nSamsaraId + 1 : m_iUiLogic.ResultModel.nCanJumpId;
                nId = bCanJump||go!=null ? nId : m_iUiLogic.ResultModel.nSamsaraId + 1;

                OnClickChallenge(nId, go != null);
            }
        }

        /// <summary>
        /// 再次挑战
        /// </summary>
        void RestartChallenge(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Retries the same level by reusing the current template's id.
                OnClickChallenge(m_iUiLogic.ResultModel.TempLate.iId, go != null);
            }
            
        }



        /// <summary>
        /// Forwards the screen type chosen on the lose panel's upgrade buttons to the logic.
        /// </summary>
        void OnClickUpPower(E_UIForType eType)
        {
            m_iUiLogic.OnClickUpPower(eType);
        }



        /// <summary>
        /// Stops the countdown first so the screen does not advance or leave while the player looks
        /// at the award details.
        /// </summary>
        void OnClickLookAwardDetails(GameObject go)
        {
            StopResidueTime();
             m_iUiLogic.OnClickLookAwardDetails();
        }



        /// <summary>
        /// 刷新结算倒计时
        /// </summary>
        void UpdateBtnTime(UILabel _uiLabel,bool bWin)
        {
            // Keeps the label so StopResidueTime can later hide it.
            uiLabel = _uiLabel;
            // Cancels any earlier countdown so only one timer writes the label.
            TimeCallBack.StopAllSelf(aTime);
            // Captured by the lambda and decremented each tick. The label shows 20 right away,
            // then 19 down to 0 once per second; the tick after 0 sees -1, clamps it to 0, stops
            // the timer and acts, so the action comes about 21 seconds after the start.
            int nTime = nEndInstanceTime;
            string strCanJumpName = string.Empty;
            int nID = 0;

            TimeCallBack.DelegateNormalCallBack temptimeCall = (obj) =>
            {
                // Called every tick but cached after the first call; the captured strCanJumpName
                // keeps the name filled on that first call, so later cached ticks still show it.
                nID = GetTimeStringID(ref strCanJumpName);

                if (nTime < 0)
                {
                    nTime = 0;
                    // The timer is stopped before acting so the advance or leave runs only once.
                    TimeCallBack.StopAllSelf(aTime);

                    // True moves on through the level check, false leaves; the win panel always
                    // passes true.
                    if (bWin)
                    {
                        //进入下一关
                        CheckLevelAndJumpChallengeLevel();
                    }
                    else
                    {
                        OnClickQuitInstanceBtn(null);
                    }
                }

                if (uiLabel != null)
                {
                    // The text is still written on the final tick, showing zero, even though the
                    // action has already hidden the label.
                    uiLabel.text = CTools.GetTextByStrID(nID, CTools.Get00_00TimeFormat(nTime * 1000), strCanJumpName);
                }

                nTime--;
            };

            // Runs once right away so the label is filled before the first one-second interval.
            temptimeCall.Invoke(null);

            TimeCallBack.BeginForNormalCallBack(aTime, 1f, temptimeCall, TimeCallBack.E_Style.E_Style_Repeat);
        }

        /// <summary>
        /// Called by the win panel's auto-skip toggle with the new setting; clearing the cache
        /// makes the next tick pick text for the new target.
        /// </summary>
        void SetUpTimeString(bool _bCanJump)
        {
            nTimeStringID = -1;
            bCanJump = _bCanJump;
        }


        /// <summary>
        /// Chooses the countdown text ID once and caches it. The first branch covers a jump id no
        /// further than the next level, or jumping off; the second covers a real jump (nSamsaraId
        /// 10, nCanJumpId 14, bCanJump true). Each branch starts from a base ID, switches to a help
        /// variant when the role meets the level and BHelpLevel is set, and uses the same shared ID
        /// in both branches when the level falls short.
        /// </summary>
        public int GetTimeStringID(ref string strCanJumpName)
        {
            if (nTimeStringID != -1)
            {
                return nTimeStringID;
            }


            int nID = 0;

            if (m_iUiLogic.ResultModel.nCanJumpId <= m_iUiLogic.ResultModel.nSamsaraId + 1 || !bCanJump)
            {
                nID = 90100336;
                // With no next template the base ID is kept and no level check is done.
                if (m_iUiLogic.ResultModel.NextTempLate != null)
                {
                    var temp = CGameMaster.Instance.MoudlePlay.RoleInfo.ComparisonLevel(m_iUiLogic.ResultModel.NextTempLate.nNeedLevel);
                    if (temp)
                    {
                        if (m_iUiLogic.ResultModel.NextTempLate.BHelpLevel)
                        {
                            nID = 90100337; 
                        }
                    }
                    else
                    {
                        nID = 90172255;
                    }
                }
                

                
            }
            else
            {
                nID = 90100338;

                if (m_iUiLogic.ResultModel.CanJumpTempLate != null)
                {
                    var temp = CGameMaster.Instance.MoudlePlay.RoleInfo.ComparisonLevel(m_iUiLogic.ResultModel.CanJumpTempLate.nNeedLevel);
                    if (temp)
                    {
                        if (m_iUiLogic.ResultModel.CanJumpTempLate.BHelpLevel)
                        {
                            nID = 90100339;   
                        }

                        // The jump level's name is filled only when the role meets its level, and
                        // only on a cache miss.
                        strCanJumpName = CTools.GetTextByStrID(m_iUiLogic.ResultModel.CanJumpTempLate.nName);
                    }
                    else
                    {
                        nID = 90172255;
                    }
                }

                
            }

            nTimeStringID = nID;
            return nTimeStringID;
        }


        /// <summary>
        /// Stops the countdown and hides the last label passed to UpdateBtnTime; used by every path
        /// that leaves the result screen or starts a level.
        /// </summary>
        void StopResidueTime()
        {
            TimeCallBack.StopAllSelf(aTime);
            if (uiLabel != null)
            {
                ToolsForUI.FastSetActive(uiLabel, false);
            }
        }


        /// <summary>
        /// 点击继续挑战
        /// </summary>
        void OnClickContinueInstanceBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Treats the current template id plus one as the next level.
                OnClickChallenge(m_iUiLogic.ResultModel.TempLate.iId+1, go != null);
            }
        }

        void OnClickChallenge(int nSamsaraId,bool bOnClick)
        {
            // The logic is called before the countdown is stopped.
            m_iUiLogic.OnClickChallenge(nSamsaraId,bOnClick);
            StopResidueTime();
        }

        /// <summary>
        /// 点击离开
        /// </summary>
        void OnClickQuitInstanceBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Without a logic object nothing happens and the countdown keeps running.
                m_iUiLogic.OnClickLeader();
                StopResidueTime();
            }
        }


        /// <summary>
        /// 胜利界面
        /// </summary>
        [Serializable]
        public class InstAnceResultWin
        {
            [SerializeField, Header("胜利的开关")]
            GameObject m_uiShowSwitch;

            [Header("文本"), SerializeField, Tooltip("通过提示")]
            UILabel m_uiPassTips;

            [SerializeField, Tooltip("本次耗时：{0}   历史最佳：{1}的文字")]
            UILabel m_uiNowUseTime;

            [SerializeField, Tooltip("超过多少玩家的文字")]
            UILabel m_uiExceedPlayerNum;

            [SerializeField, Tooltip("剩余时间的文字")]
            UILabel m_uiResidueTime;

            [SerializeField, Tooltip("挑战第多少关")]
            UILabel m_uiBtnChallengLevelText;

            [SerializeField, Tooltip("下一关的消耗")]
            UILabel m_uiNextLevelConsume;

            [SerializeField, Tooltip("挑战低多少关的消耗")]
            UILabel m_uiLevelConsume;

            [SerializeField, Header("奖励物品的挂点")]
            UITable m_uiAwardItem;

            [Header("按钮"), SerializeField, Tooltip("查看详情的按钮")]
            GameObject m_uiBtnExamineDetails;

            [SerializeField, Tooltip("挑战下一关")]
            GameObject m_uiBtnChallengeNextLevel;


            [SerializeField, Tooltip("离开的按钮")]
            GameObject m_uiBtnLeave;

            [SerializeField, Tooltip("挑战第多少关")]
            GameObject m_uiBtnChallengeLevel;
            /// <summary>
            /// Original local positions of the three buttons, captured in SetUp before any are
            /// moved; Release skips a position that is still zero.
            /// </summary>
            Vector3 v3Leave = Vector3.zero;
            Vector3 v3ChallengeNextLevel = Vector3.zero;
            Vector3 v3ChallengeLevel = Vector3.zero;
            [SerializeField,Header("新增"),Tooltip("轮回镜自动跳关的开关")]
            UIToggle m_btnAutoSkipSwitch;
            [SerializeField, Header("胜利特效挂点")]
            GameObject m_uiVictoryEffect;
            /// <summary>
            /// Chosen from the pass grade in SetUp and reused by Release, so the same ID is loaded
            /// and removed.
            /// </summary>
            int effectID = 91100962;

            UiSamsaraResultFinishLogic aUiLogic;
            List<UiCommonSmallItemPanel> m_arrItemPanel;
            /// <summary>
            /// Set by the designer's Init; without it no effect is loaded or removed.
            /// </summary>
            public UiSamsaraResultFinishDesigner m_aUiInstanceResultFinishDesigner;
            /// <summary>
            /// Set in SetUp; receives the toggled auto-skip value so the designer can refresh the
            /// countdown text.
            /// </summary>
            Action<bool> EventUpdateRefresh;
            /// <summary>
            /// Passed by reference to both LoadUiEffect and RemoveUiEffect so the two calls share
            /// its state.
            /// </summary>
            bool effectkey;
            /// <summary>
            /// 显示的开关
            /// </summary>
            /// <param name="bActive"></param>
            public void SetActive(bool bActive)
            {
                CommonDesigner.SetObjectVisable(m_uiShowSwitch, bActive);
            }

            /// <summary>
            /// Fills the win panel. It first saves the button positions, then picks the pass text
            /// and button layout from one of three cases: the final level, a jump id no further
            /// than the next level, or a real jump. In both non-final cases it starts the
            /// countdown.
            /// </summary>
            public void SetUp(SamsaraResultModel aModel,UiSamsaraResultFinishLogic UiLogic, Action<UILabel,bool> _callBackResidueTime,Action<bool> _callBackRefresh)
            {
                // Positions are cleared and taken again on each call, before the layout code below
                // moves any button.
                v3Leave = Vector3.zero;
                v3ChallengeNextLevel = Vector3.zero;
                v3ChallengeLevel = Vector3.zero;

                if (m_uiBtnChallengeNextLevel != null)
                {
                    v3ChallengeNextLevel = m_uiBtnChallengeNextLevel.transform.localPosition;
                }

                if (m_uiBtnLeave != null)
                {
                    v3Leave = m_uiBtnLeave.transform.localPosition;
                }

                if (m_uiBtnChallengeLevel != null)
                {
                    v3ChallengeLevel = m_uiBtnChallengeLevel.transform.localPosition;
                }

                aUiLogic = UiLogic;

                EventUpdateRefresh = _callBackRefresh;

                if (m_uiPassTips != null)
                {
                    // The final-level case: no next template and no jump beyond the current level.
                    if (aModel.NextTempLate==null && aModel.nCanJumpId == aModel.nSamsaraId)
                    {
                        m_uiPassTips.text = CTools.GetTextByStrID(90100366, CTools.GetTextByStrID(aModel.TempLate.nName));
                    }
                    else if (aModel.nCanJumpId <= aModel.nSamsaraId + 1)
                    {
                        bool bEnoughNextLevel = false;
                        if (aModel.NextTempLate!=null)
                        {
                            bEnoughNextLevel = aUiLogic.MoudlePlay.RoleInfo.ComparisonLevel(aModel.NextTempLate.nNeedLevel);
                        }
                        
                        if(bEnoughNextLevel)
                        {
                            m_uiPassTips.text = CTools.GetTextByStrID(90100221, CTools.GetTextByStrID(aModel.TempLate.nName));
                        }
                        else
                        {
                            m_uiPassTips.text = CTools.GetTextByStrID(90172256, CTools.GetTextByStrID(aModel.TempLate.nName));
                        }
                    }
                    else
                    {
                        bool bEnoughCanJumpLevel = false;
                        if (aModel.CanJumpTempLate != null)
                        {
                            bEnoughCanJumpLevel = aUiLogic.MoudlePlay.RoleInfo.ComparisonLevel(aModel.CanJumpTempLate.nNeedLevel);
                        }


                        if (bEnoughCanJumpLevel)
                        {
                            // Reached only when the jump template exists, since
                            // bEnoughCanJumpLevel stays false without it.
                            m_uiPassTips.text = CTools.GetTextByStrID(90100220, CTools.GetTextByStrID(aModel.TempLate.nName), aModel.CanJumpTempLate.nRranking);
                        }
                        else
                        {
                            m_uiPassTips.text = CTools.GetTextByStrID(90172256, CTools.GetTextByStrID(aModel.TempLate.nName));
                        }
                    }
                }

                if (m_uiNowUseTime != null)
                {
                    m_uiNowUseTime.text = CTools.GetTextByStrID(90100222, CTools.Get00_00TimeFormat(aModel.nNowUseTime), CTools.Get00_00TimeFormat(aModel.nHistoryUseTime));
                }

                

                // nNowUseTime goes through the same formatter as the countdown's nTime * 1000, so
                // dividing by 1000 passes a count of seconds to the grading.
                var tempGrade = aUiLogic.MoudlePlay.InstanceLogic.GetPassGrade((float)(aModel.nNowUseTime / 1000));

                if (m_aUiInstanceResultFinishDesigner != null && m_uiVictoryEffect != null)
                {
                    // Grades 0 and 1 share an effect, and any other grade keeps the effectID from
                    // before, either the initial value or the one from an earlier SetUp.
                    switch (tempGrade)
                    {   
                        case 0:
                        effectID = 91100962;
                            break;
                        case 1:
                        effectID = 91100962;
                            break;
                        case 2:
                        effectID = 91100961;
                            break;
                        case 3:
                        effectID = 91100960;
                            break;
                        case 4:
                        effectID = 91100959;
                            break;
                        default:
                            break;
                    }
                }


                if (m_aUiInstanceResultFinishDesigner != null && m_uiVictoryEffect != null)
                {
                    m_aUiInstanceResultFinishDesigner.LoadUiEffect(effectID , m_uiVictoryEffect.transform,ref effectkey);
                }


                if (m_uiExceedPlayerNum != null)
                {
                    // The label is hidden when no pass percentage is given, but its text is still
                    // set.
                    CommonDesigner.SetObjectVisable(m_uiExceedPlayerNum.gameObject, aModel.fPassPlayerNum != 0f);
                    m_uiExceedPlayerNum.text = CTools.GetTextByStrID(90100225, aModel.fPassPlayerNum);
                }

                if (m_uiBtnChallengLevelText != null)
                {
                    // Without a jump template the label keeps whatever text it had.
                    if (aModel.CanJumpTempLate != null)
                    {
                        m_uiBtnChallengLevelText.text = CTools.GetTextByStrID(90100226, aModel.CanJumpTempLate.nRranking);  
                    }
                   
                }

                bool isCallResidueTime = false;

                // Cleared so old countdown text does not show before the countdown starts or when
                // none starts.
                if (m_uiResidueTime != null)
                {
                    m_uiResidueTime.text = string.Empty;
                }

                

                // On the final level both challenge buttons are hidden and Leave takes the
                // next-level button's place; no countdown starts, so nothing advances or leaves on
                // its own.
                if (aModel.NextTempLate == null && aModel.nCanJumpId == aModel.nSamsaraId)
                {
                    CommonDesigner.SetObjectVisable(m_uiBtnChallengeLevel, false);
                    CommonDesigner.SetObjectVisable(m_uiBtnChallengeNextLevel, false);
                    if (m_uiBtnLeave != null && m_uiBtnChallengeNextLevel != null)
                    {
                        m_uiBtnLeave.transform.localPosition = m_uiBtnChallengeNextLevel.transform.localPosition;
                    }
                }
                else if (aModel.nCanJumpId <= aModel.nSamsaraId + 1)
                {
                    // In the next-level case the jump button is hidden, and the next-level button,
                    // shown only when the role meets its level, moves to the jump button's spot.
                    CommonDesigner.SetObjectVisable(m_uiBtnChallengeLevel, false);
                    bool bEnoughNextLevel = false;
                    if (aModel.NextTempLate != null)
                    {
                        bEnoughNextLevel = aUiLogic.MoudlePlay.RoleInfo.ComparisonLevel(aModel.NextTempLate.nNeedLevel);
                    }

                    CommonDesigner.SetObjectVisable(m_uiBtnChallengeNextLevel, bEnoughNextLevel);
                    if (m_uiBtnChallengeLevel != null && m_uiBtnChallengeNextLevel != null)
                    {
                        m_uiBtnChallengeNextLevel.transform.localPosition = m_uiBtnChallengeLevel.transform.localPosition;
                    }

                    
                    isCallResidueTime = true;
                }
                else
                {
                    // In the jump case the jump button shows only when the role meets the jump
                    // level.
                    bool bEnoughJumpLevel = false;

                    if (aModel.CanJumpTempLate != null)
                    {
                        bEnoughJumpLevel = aUiLogic.MoudlePlay.RoleInfo.ComparisonLevel(aModel.CanJumpTempLate.nNeedLevel);
                    }

                    CommonDesigner.SetObjectVisable(m_uiBtnChallengeLevel, bEnoughJumpLevel);
                    isCallResidueTime = true;
                }

                if (isCallResidueTime)
                {
                    if (_callBackResidueTime != null)
                    {
                        // Passes true so the timer's end runs the advance route, not the leave
                        // route.
                        _callBackResidueTime(m_uiResidueTime, true);
                    }
                }


                // Reached even when earlier steps hid the buttons, so rewards are always shown.
                InitAward(aModel);

                if (m_uiLevelConsume != null && aModel.CanJumpTempLate!=null)
                {
                    // Shows current stamina over cost and prefixes an NGUI red colour tag when
                    // short; with Physical 5 and cost 8 the text is "[ff0000]5/8", with Physical 9
                    // it is "9/8".
                    m_uiLevelConsume.text = (CGameMaster.Instance.MoudlePlay.RoleInfo.Physical >= aModel.CanJumpTempLate.nNeedCost ? string.Empty : "[ff0000]") + CGameMaster.Instance.MoudlePlay.RoleInfo.Physical + "/" + aModel.CanJumpTempLate.nNeedCost;
                }

                if (m_uiNextLevelConsume != null && aModel.NextTempLate!=null)
                {
                    m_uiNextLevelConsume.text = (CGameMaster.Instance.MoudlePlay.RoleInfo.Physical >= aModel.NextTempLate.nNeedCost ? string.Empty : "[ff0000]") + CGameMaster.Instance.MoudlePlay.RoleInfo.Physical + "/" + aModel.NextTempLate.nNeedCost;
                }

                if (m_btnAutoSkipSwitch != null)
                {
                    // The toggle shows the saved setting; onClick is assigned, not added, so
                    // repeated SetUp calls do not stack handlers.
                    m_btnAutoSkipSwitch.Set(UiLogic.MoudlePlay.SamsaraLogic.AutoSamsaraSkipLevel);
                    UIEventListener.Get(m_btnAutoSkipSwitch.gameObject).onClick = OnClickAutoSamsaraSkipLevel;
                }

               
            }


            /// <summary>
            /// Flips the saved auto-skip setting and passes the new value to the designer so its
            /// countdown text and target follow it.
            /// </summary>
            void OnClickAutoSamsaraSkipLevel(GameObject go)
            {
                bool bSkip = !aUiLogic.MoudlePlay.SamsaraLogic.AutoSamsaraSkipLevel;
                if (aUiLogic != null)
                {
                    aUiLogic.SetSamsaraAutoSkipLevel(bSkip);
                }

                if (EventUpdateRefresh != null)
                {
                    EventUpdateRefresh(bSkip);
                }
            }


            /// <summary>
            /// Rebuilds the award row. Old item panels are cleared first so reopening does not
            /// duplicate them, and at most five items are made. With eight awards, five items show
            /// plus the details button.
            /// </summary>
            void InitAward(SamsaraResultModel aModel)
            {
                // Runs before the null checks so stale items go away even when there is nothing
                // new to show.
                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_arrItemPanel, aUiLogic);

                if (m_uiAwardItem == null || aModel.ArrAwardItems == null)
                {
                    return;
                }

                m_arrItemPanel = new List<UiCommonSmallItemPanel>();

                GameObject tempGo = null;
                UiCommonSmallItemPanel tempPanel = null;
                var tempNumber = aModel.ArrAwardItems.Count;
                CommonDesigner.SetObjectVisable(m_uiBtnExamineDetails, tempNumber >= 6);



                if (m_uiBtnExamineDetails != null)
                {
                    // The details button is taken out of the table while items are added and put
                    // back afterward, so it ends up as the table's last-added child.
                    m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform.parent;
                }


                if (tempNumber >= 6)
                {
                    tempNumber = 5;
                }

                    for (int i = 0; i < tempNumber; i++)
                    {
                        tempGo = aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAwardItem.transform);
                        // A failed load stops the loop, so later awards are not shown.
                        if (tempGo == null)
                        {
                            break;
                        }

                        tempPanel = tempGo.GetComponent<UiCommonSmallItemPanel>();
                        // A loaded object without the item component is removed and that award is
                        // skipped; the loop goes on with the next one.
                        if (tempPanel == null)
                        {
                            aUiLogic.RemovePanel(tempGo);
                        }
                        else
                        {
                            tempPanel.SetData(aModel.ArrAwardItems[i].aItemData, aModel.ArrAwardItems[i].nNumber, false, false);
                            m_arrItemPanel.Add(tempPanel);
                        }
                    }

                    if (m_uiBtnExamineDetails != null)
                    {
                        m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform;
                    }

                    if (m_uiAwardItem != null)
                    {
                        // Lays the table out again after its children changed.
                        m_uiAwardItem.Reposition();
                    }
                
                
            }


            /// <summary>
            /// Assigning onClick replaces any earlier handler, so calling this on each show does
            /// not stack callbacks.
            /// </summary>
            public void AddEvent(UIEventListener.VoidDelegate _callExamine, UIEventListener.VoidDelegate _callChallengeNextLevel, UIEventListener.VoidDelegate _callLeave, UIEventListener.VoidDelegate _ChallengeLevel)
            {
                if (m_uiBtnExamineDetails != null)
                {
                    UIEventListener.Get(m_uiBtnExamineDetails).onClick = _callExamine;
                }

                if (m_uiBtnChallengeNextLevel != null)
                {
                    UIEventListener.Get(m_uiBtnChallengeNextLevel).onClick = _callChallengeNextLevel;
                }

                if (m_uiBtnLeave != null)
                {
                    UIEventListener.Get(m_uiBtnLeave).onClick = _callLeave;
                }

                if (m_uiBtnChallengeLevel != null)
                {
                    UIEventListener.Get(m_uiBtnChallengeLevel).onClick = _ChallengeLevel;
                }
            }

            /// <summary>
            /// Puts moved buttons back to the positions saved in SetUp, clears item panels, and
            /// removes the effect only when a logic object is passed.
            /// </summary>
            public void Release(UiSamsaraResultFinishLogic logic)
            {
                if (m_uiBtnChallengeNextLevel != null && v3ChallengeNextLevel!=Vector3.zero)
                {
                    m_uiBtnChallengeNextLevel.transform.localPosition = v3ChallengeNextLevel;
                }

                if (m_uiBtnLeave != null && v3Leave != Vector3.zero)
                {
                    m_uiBtnLeave.transform.localPosition = v3Leave;
                }

                if (m_uiBtnChallengeLevel != null && v3ChallengeLevel !=Vector3.zero)
                {
                    m_uiBtnChallengeLevel.transform.localPosition = v3ChallengeLevel;
                }

                if (aUiLogic != null)
                {
                    ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_arrItemPanel, aUiLogic);
                }
                if (logic!=null && m_aUiInstanceResultFinishDesigner != null && m_uiVictoryEffect != null)
                {
                    m_aUiInstanceResultFinishDesigner.RemoveUiEffect(effectID,m_uiVictoryEffect.transform, ref effectkey);
                }
                

            }

        }

        /// <summary>
        /// 失败界面
        /// </summary>

        [Serializable]
        public class InstAnceResultLose
        {

            [SerializeField, Header("失败的开关")]
            GameObject m_uiShowSwitch;

            [Header("文本"), SerializeField, Tooltip("通过提示")]
            UILabel m_uiPassTips;

            [SerializeField, Tooltip("本次完成度：{0}   历史最佳：{1} 的文字")]
            UILabel m_uiPromoteText;

            [SerializeField, Tooltip("按钮上的消耗文字")]
            UILabel m_uiConsume;


            [Header("按钮"), SerializeField, Tooltip("离开的按钮")]
            GameObject m_uiBtnLeave;

            [SerializeField, Tooltip("等级的按钮")]
            GameObject m_uiBtnLevel;

            [SerializeField, Tooltip("技能的按钮")]
            GameObject m_uiBtnSkill;

            [SerializeField, Tooltip("装备的按钮")]
            GameObject m_uiBtnEquip;

            [SerializeField, Tooltip("坐骑的按钮")]
            GameObject m_uiBtnMount;

            [SerializeField, Tooltip("再次挑战")]
            GameObject m_uiBtnChallenge;
            [SerializeField, Header("失败特效挂点")]
            GameObject m_uiLoseEffect;


            Action<E_UIForType> EventClickToUi;
            public UiSamsaraResultFinishDesigner m_aUiInstanceResultFinishDesigner;
            bool EffectKey;

            public void SetActive(bool bActive)
            {
                CommonDesigner.SetObjectVisable(m_uiShowSwitch, bActive);
            }
            /// <summary>
            /// Fills the lose panel. The progress text gets raw nNowUseTime and nHistoryUseTime
            /// values, while the win panel formats them as time.
            /// </summary>
            public void SetUp(SamsaraResultModel aModel, Action<UILabel,bool> _callBackResidueTime)
            {
                if (m_uiPassTips != null)
                {
                    m_uiPassTips.text = CTools.GetTextByStrID(90100223, CTools.GetTextByStrID(aModel.TempLate.nName));
                }

                if (m_uiPromoteText != null)
                {
                    m_uiPromoteText.text = CTools.GetTextByStrID(90100224, aModel.nNowUseTime, aModel.nHistoryUseTime);
                }

                if(m_aUiInstanceResultFinishDesigner != null&&m_uiLoseEffect != null)
                {
                    // Uses one fixed effect ID; Release removes that same ID.
                    m_aUiInstanceResultFinishDesigner.LoadUiEffect(91100963, m_uiLoseEffect.transform, ref EffectKey);
                }

                if (m_uiConsume != null)
                {
                    // Same stamina colouring as the win panel, using the current level's cost
                    // because a retry replays the same level.
                    m_uiConsume.text =(CGameMaster.Instance.MoudlePlay.RoleInfo.Physical>=aModel.TempLate.nNeedCost?string.Empty:"[ff0000]")+ CGameMaster.Instance.MoudlePlay.RoleInfo.Physical+"/"+ aModel.TempLate.nNeedCost;
                }
            }


            /// <summary>
            /// Leave and retry go straight to the designer's handlers, while the four upgrade
            /// buttons go through EventClickToUi, each with its own fixed screen type.
            /// </summary>
            public void AddEvent(UIEventListener.VoidDelegate _callLeave, UIEventListener.VoidDelegate _callChallenge,Action<E_UIForType> _callToUi)
            {
                EventClickToUi = _callToUi;

                if (m_uiBtnLeave != null)
                {
                    UIEventListener.Get(m_uiBtnLeave).onClick = _callLeave;
                }

                if (m_uiBtnLevel != null)
                {
                    UIEventListener.Get(m_uiBtnLevel).onClick = OnClickLevel;
                }

                if (m_uiBtnSkill != null)
                {
                    UIEventListener.Get(m_uiBtnSkill).onClick = OnClickSkill;
                }

                if (m_uiBtnEquip != null)
                {
                    UIEventListener.Get(m_uiBtnEquip).onClick = OnClickEquip;
                }

                if (m_uiBtnMount != null)
                {
                    UIEventListener.Get(m_uiBtnMount).onClick = OnClickMount;
                }

                if (m_uiBtnChallenge != null)
                {
                    UIEventListener.Get(m_uiBtnChallenge).onClick = _callChallenge;
                }
            }


            void OnClickMount(GameObject go)
            {
                if (EventClickToUi != null)
                {
                    EventClickToUi(E_UIForType.HorseR);
                }
            }

            void OnClickEquip(GameObject go)
            {
                if (EventClickToUi != null)
                {
                    EventClickToUi(E_UIForType.EquipmentPackage);
                }
            }

            void OnClickSkill(GameObject go)
            {
                if (EventClickToUi != null)
                {
                    EventClickToUi(E_UIForType.MainHero_Skill);
                }
            }

            void OnClickLevel(GameObject go)
            {
                if (EventClickToUi != null)
                {
                    EventClickToUi(E_UIForType.EquipStrength);
                }
            }

            /// <summary>
            /// Removes the lose effect; unlike the win panel it does not use the logic argument.
            /// </summary>
            public void Release(UiSamsaraResultFinishLogic logic)
            {
                if (m_aUiInstanceResultFinishDesigner != null && m_uiLoseEffect != null)
                {
                    m_aUiInstanceResultFinishDesigner.RemoveUiEffect(91100963,m_uiLoseEffect.transform, ref EffectKey);
                }
            }
        }
    }
}
