/*
 * Handles incoming skill, sweep and team messages for the play module and routes notices, popups,
 * mini windows and main frames to the matching UI logic classes. Skill messages go first into the
 * role's skill info and then update red point state. Notice text is sent to one of two notice
 * views based on its prefix. Boss windows, item message boxes and per-scene main frames are
 * reached through members of this partial class; the boss logic and the main frame dictionary are
 * created lazily on first use.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Ui;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
    public partial class CMoudlePlay : IMoudle
    {
        private void HandleUpdateSkillArm(SSkillArmsOpenMsg377 msg)
        {
            if (m_iRoleInfo != null)
            {
                if (m_iRoleInfo.SkillInfo != null)
                {
                    m_iRoleInfo.SkillInfo.UpdateSkillArm(msg);   
                   
                    // The slot check runs only while the SkillNormal red point is off, so once it
                    // is on, later arm updates do not touch it again.
                    if (!LogicRedPoint.CheckRedPointState(RedPointFunctionType.SkillNormal))
                    {
                        CSkillBase skillBase =
                            m_iRoleInfo.SkillInfo.GetSkill(msg.skillId);
                        if (m_iRoleInfo.CheckArmSlotRedPoint(skillBase))
                            LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SkillNormal, true, false);
                    }
                }
            }
        }

        private void HandleUpdateSkillInfo(SRoleSkillUpdateMsg310 msg)
        {
            if (World != null && World.Self != null)
            {
                // While in world 32000001 and before LogicScript reports IsGodDataEnd, any skill
                // whose id modulo 100 is above 10 drops the whole message, so nothing from it is
                // applied. For example, id 1012 gives 12 and the message is ignored, while id 1005
                // gives 5 and passes.
                if (CurWorldId == 32000001 && LogicScript != null &&
                    !LogicScript.IsGodDataEnd)
                {
                    if (msg.skills != null)
                    {
                        for (int i = 0; i < msg.skills.Count; i++)
                        {
                            if (msg.skills != null && msg.skills[i].id % 100 > 10)
                            {
                                return;
                            }
                        }
                    }
                }
            }
            
            if (m_iRoleInfo != null)
            {   
                if (m_iRoleInfo.SkillInfo != null)
                {
                    
                    // The red point is recomputed after the skill data changes so that it reads
                    // the updated values.
                    m_iRoleInfo.SkillInfo.UpdateSkillInfo(msg);
                    m_iRoleInfo.UpdateHexaRedPoint();
                }
            }
        }


        public void HandleOneKeySweepInfo(SOneKeySweepMsg2043 msg)
        {
            // The sweep counts are parsed before the event fires so that subscribers read the new
            // values; the null check skips the call when nothing is subscribed.
            m_aLogicTreasure.ParseSweepTimesMessage(msg);
            if (RefreshOneKeyExploreEvent != null)
            {
                RefreshOneKeyExploreEvent();
            }
        }

        public void CreateNormalTeam(E_TeamTargetSmall eTargetType)
        {
            TeamLogic.CreateTeam(eTargetType);
        }

        void OnCreateSuccess(CTeamInfo aTeamInfo)
        {
            // A null team is ignored; escort teams open the union escort team view instead of the
            // team list.
            if (aTeamInfo != null)
            {
                if (aTeamInfo.IsEscortTeam == false)
                {
                    OpenUiForType(E_UIForType.UI_TeamListFunction, 0, 3);
                }
                else
                {
                    LogicUnion.UnionEscort.UnionEscortTeamLogic.Open();
                }
            }

        }

        private void RefreshInstanceMatch()
        {
            // The match state is shifted by one to get the team matching type, so a state of 0
            // becomes matching type 1.
            TeamLogic.MatchingType = (ETeamMatchingType)InstanceLogic.CurMatchStateType + 1;
            if (TeamLogic.MathcingResult != null)
            {
                // The match time is set before the result callback runs, and both steps are
                // skipped when no callback is assigned.
                TeamLogic.SetTeamMatckTime();
                TeamLogic.MathcingResult();
            }
        }

        public void ShowNpcTalkWindow(TalkData[] nTalkData)
        {
            Manager.PopupNpcTalkWindow nPopupTalkWindow = new Manager.PopupNpcTalkWindow();
            nPopupTalkWindow.nTalkData = nTalkData;
            nPopupTalkWindow.m_ePopupType = E_Popup.BossDialogue;
            // The talk window is queued as a BossDialogue task in the popup manager rather than
            // shown immediately.
            Manager.PopupManager.aPopupManager.AddTask(nPopupTalkWindow);
        }

        public void ShowNotice(int nNoticeStrId, int spriteId = 0)
        {
            UICommonNotice.ShowNotice(nNoticeStrId, spriteId);
        }

        public void ShowNotice(string noticeStr, int spriteId = 0, bool boverlapping = true,bool IsMiniChatKey=false)
        {
            // Null or empty text shows nothing.
            if (string.IsNullOrEmpty(noticeStr))
                return;
            // Text starting with "#8" loses those two characters and goes to the talk notice, for
            // example "#8Hello" becomes "Hello". It opens the view if it is not showing; otherwise
            // the text is appended to the one already open.
            if (noticeStr.Length >= 2 && string.Compare(noticeStr.Substring(0, 2), "#8",StringComparison.InvariantCulture) == 0)
            {
                if (UiCommonTalkNoticeLogic.IsShowing == false)
                {
                    UiCommonTalkNoticeLogic.Open(noticeStr.Substring(2));
                }
                else
                {
                    UiCommonTalkNoticeLogic.AddTalkNotice(noticeStr.Substring(2));
                }
            }
            else
            {
                UICommonNotice.ShowNotice(noticeStr, spriteId, boverlapping, IsMiniChatKey);
            }
             
        }

        public void ShowMiniWindow(string[] strTxt, Vector3 v3Pos)
        {
            UIMiniWindow.ShowMiniWindow(strTxt, v3Pos);
        }

        public void ShowTipWindow(string strTxt, Vector3 v3Pos)
        {
        }

        public void ShowMiniWindow(PropertyData aData, Vector3 v3Pos)
        {
            // Builds three lines for the mini window: the clt_show text, the desc text passed
            // through expression evaluation with 3 as the rounding argument, and the rp_desc text.
            string[] strtxt = new string[3];
            strtxt[0] = CTools.GetTextByTxtData(aData.clt_show);
            strtxt[1] = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByTxtData(aData.desc), 3);
            strtxt[2] = CTools.GetTextByTxtData(aData.rp_desc);
            UIMiniWindow.ShowMiniWindow(strtxt, v3Pos);
        }

        public void ShowBossWindow(string bossName,int bossId, int lastTime)
        {
            // The boss logic is created on first use so that MyUiSamsaraBossLogic has an instance
            // when ShowOpen is called.
            if (m_uiSamsaraBossLogic == null)
            {
                m_uiSamsaraBossLogic = new UiSamsaraBossLogic(this);
            }
            MyUiSamsaraBossLogic.ShowOpen(bossName, bossId, lastTime);
        }

        public void HideMiniWindow()
        {
            UIMiniWindow.HideMiniWindow();
        }

        /// <summary>
        /// 显示窗口，上为标题：例如"获取物品信息" 中间为文字信息 下部为 物品
        /// </summary>
        public void ShowMessageWithItems(int nTitleStrId, int nContentStrId, int nItemsTitleStrId, UiMessageBoxWithItemLogic.ItemDisplayInfo[] ltItems, UiMessageBoxWithItemLogic.BtnDesc leftBtn, UiMessageBoxWithItemLogic.BtnDesc rightBtn, BomberUiLogicBase.E_UIWindow_Level eLevel = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI)
        {
            // The final argument is fixed at -1 for this id-based overload.
            MessageBoxWithItemLogic.OpenWithDisplayContentAndBtn(nTitleStrId, nContentStrId, nItemsTitleStrId, ltItems, leftBtn, rightBtn, eLevel, -1);
        }

        public void ShowMessageWithItems_String(string sTitleStr, string sContentStr, string sItemsTitleStr, UiMessageBoxWithItemLogic.ItemDisplayInfo[] ltItems, UiMessageBoxWithItemLogic.BtnDesc leftBtn, UiMessageBoxWithItemLogic.BtnDesc rightBtn, BomberUiLogicBase.E_UIWindow_Level eLevel = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI, bool bShowObtain = false)
        {
            MessageBoxWithItemLogic.OpenWithDisplayContentAndBtn_String(sTitleStr, sContentStr, sItemsTitleStr, ltItems, leftBtn, rightBtn, eLevel, bShowObtain);
        }
        
        public UiMainFrameLogic GetUiMainFrameLogic(E_UIForType eSceneType)
        {
            if (m_dicMainFrameList == null)
            {
                m_dicMainFrameList = new Dictionary<E_UIForType, UiMainFrameLogic>();
            }
            // Keeps one main frame logic per scene type and creates it when no entry exists, so
            // repeated calls with the same type return the same instance.
            if (m_dicMainFrameList.ContainsKey(eSceneType) == false || m_dicMainFrameList[eSceneType] == null)
            {
                m_dicMainFrameList.Add(eSceneType, new UiMainFrameLogic(this));
            }
            return m_dicMainFrameList[eSceneType];
        }

        public bool CloseUiMainFrameLogic(E_UIForType eSceneType)
        {
            if (m_dicMainFrameList == null)
            {
                return false;
            }
            if (m_dicMainFrameList.ContainsKey(eSceneType) && m_dicMainFrameList[eSceneType] != null)
            {
                // The frame is closed but stays in the dictionary, so a later GetUiMainFrameLogic
                // call for this type returns the same instance. The method returns true only when
                // an entry was found and closed.
                m_dicMainFrameList[eSceneType].Close();
                return true;
            }
            return false;
        }
    }
}
