/*
 * Runs the skill hexagram (rune) window: its resources, condition checks, server requests, and a
 * working selection of one hexagram per skill for a skill plan. Open subscribes to task-track
 * updates and seeds lt_ActiveJewel from the role's current jewel plan. Close resets the selection
 * and unsubscribes, so the two calls must stay paired or the handler gets registered twice.
 * SetActiveJewel edits the working copy and flags a change, and SendActiveMsg sends the whole copy
 * to the server as a plan. ActiveHexa and OpenHexa send single-hexagram messages, and OpenHexa
 * checks level requirements and costs first.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using RENLABEX.Data;
    using message;
    using LiteExtra;
    using RENLABEX.Net;
    using System.Collections.Generic;
	using System;

    public class UiSkillHexagramsLogic : UiFrameViewLogic
    {
        public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillRunesWindow/ui_SkillrunesWindow.prefab";

        public const string strPanle = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillRunesWindow/SkillrunesWindow_skillMode.prefab";

        /// <summary>
        /// Raised on every task-track update while the window is open, so views can redo their
        /// requirement displays.
        /// </summary>
        public DelegateConditionRefresh EventConditionRefresh;

        /// <summary>
        /// Plan that the working selection was last built from. Close sets it to None.
        /// </summary>
        public E_CheckSkillPlan curSelectPlan;

        /// <summary>
        /// Raised by SetActiveJewel after the working selection changes.
        /// </summary>
        public Action<CHexagramsInfo> EventSelectJewel;

        /// <summary>
        /// True once the working selection has been edited. Open and Close reset it to false.
        /// </summary>
        public bool isChangeState
        { get; private set; }

        private readonly CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudelPlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary>
        /// Working copies of skill and hexagram pairs. Edits here do not touch the role's stored
        /// plan until SendActiveMsg sends them.
        /// </summary>
        private List<SkillHexagramsInfo> lt_ActiveJewel = new List<SkillHexagramsInfo>();

        public UiSkillHexagramsLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            m_aMoudlePlay.LogicTask.EventTaskTrackUpdate += OnTaskCounUpdate;
            AddNeedResources(strPathUi, TUiResourceType.EUi);
            AddNeedResources(strPanle, TUiResourceType.EPanel);
            ResetActiveJewel(CurSelectSkillJewelPlan);
            isChangeState = false;
            base.Open();
        }

        private void OnTaskCounUpdate()
        {
            if (EventConditionRefresh != null) EventConditionRefresh();
        }

        public override void Close()
        {
            curSelectPlan = E_CheckSkillPlan.E_CheckPlan_None;
            isChangeState = false;
            lt_ActiveJewel.Clear();
            m_aMoudlePlay.LogicTask.EventTaskTrackUpdate -= OnTaskCounUpdate;
            base.Close();
        }

        /// <summary>
        /// Close and then Open reload the selection and the subscription from the role data after a
        /// reconnect.
        /// </summary>
        public override void ReconnectRefresh()
        {
            Close();
            Open();
            base.ReconnectRefresh();
        }

        public void ActiveHexa(int nSkillId, int nHexaId)
        {
            CSkillHexagramsUseMsg380 aSend = new CSkillHexagramsUseMsg380();
            aSend.skillId = nSkillId;
            aSend.hexagramId = nHexaId;
            ATPackage.Instance.SendToServer(aSend, m_aMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Gathers nPara1 from each Task-type requirement and asks the task logic for their submit
        /// counts. If the level has no task requirements, no request is made.
        /// </summary>
        public void RequestReqForServer(HexagramsLevelData aHexaLevel)
        {
            if (null == aHexaLevel)
            {
                return;
            }
            List<int> lsReqForServer = new List<int>();
            for (int i = 0; i < aHexaLevel.arrReqs.Length; i++)
            {
                if (null != aHexaLevel.arrReqs[i])
                {
                    if (aHexaLevel.arrReqs[i].eType == E_HexaLevelupReqType.Task)
                    {
                        lsReqForServer.Add(aHexaLevel.arrReqs[i].nPara1);
                    }
                }
            }

            if (lsReqForServer.Count > 0)
            {
                m_aMoudlePlay.LogicTask.GetTaskSubmitCount(lsReqForServer.ToArray());
            }
        }

        /// <summary>
        /// Returns true when the skill info, skill, hexagram or level data cannot be found. Only
        /// found level data can block. Requirements are checked before costs, the first failure
        /// returns false, and each kind of failure has its own notice.
        /// </summary>
        public bool CheckHexaCondition(int nSkillId, int nHexaId, bool showNotice = false)
        {
            CSkillInfo aSkillInfo = m_aMoudlePlay.RoleInfo.SkillInfo;
            if (null != aSkillInfo)
            {
                CSkillBase aSkill = aSkillInfo.GetSkill(nSkillId);
                if (null != aSkill)
                {
                    CHexagramsInfo aHexaInfo = aSkill.GetHexagreamsById(nHexaId);
                    if (null != aHexaInfo)
                    {
                        HexagramsLevelData aHexaLevel = HexagramsLevelData.GetHexaLevelData(nHexaId, aHexaInfo.Level);
                        if (null != aHexaLevel)
                        {
                            if (null != aHexaLevel.arrReqs)
                            {
                                for (int i = 0; i < aHexaLevel.arrReqs.Length; i++)
                                {
                                    if (null != aHexaLevel.arrReqs[i])
                                    {
                                        if (!m_aMoudlePlay.RoleInfo.IsReqConditionFull(aHexaLevel.arrReqs[i]))
                                        {
                                            if (showNotice)
                                                m_aMoudlePlay.ShowNotice(90090651);
                                            return false;
                                        }
                                    }
                                }
                            }
                            if (null != aHexaLevel.ltCosts)
                            {
                                for (int i = 0; i < aHexaLevel.ltCosts.Count; i++)
                                {
                                    if (null != aHexaLevel.ltCosts[i])
                                    {
                                        // Bound and unbound items both count towards a cost.
                                        if (m_aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(aHexaLevel.ltCosts[i].nID, true) < aHexaLevel.ltCosts[i].nValue)
                                        {
                                            if (showNotice)
                                                m_aMoudlePlay.ShowNotice(90090652);
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        public void OpenHexa(int nSkillId, int nHexaId)
        {
            if (CheckHexaCondition(nSkillId, nHexaId, true))
            {
                CSkillOpenHexagramMsg381 aSend = new CSkillOpenHexagramMsg381();
                aSend.skillId = nSkillId;
                aSend.hexagramId = nHexaId;
                ATPackage.Instance.SendToServer(aSend, m_aMoudlePlay.Master.NetGame);
            }
        }

        /// <summary>
        /// Needs the local player's skill mechanism to be a CSelfSkillMechanism. The window opens
        /// only if at least one job skill is open, and shows notice 90190210 otherwise.
        /// </summary>
        public override bool VerifyOpen()
        {
            var aSkillMechanism = m_aMoudlePlay.World.Self.MechSkill as CSelfSkillMechanism;
            for (int i = 0; i < aSkillMechanism.JobSkillList.Count; i++)
            {
                if (null != aSkillMechanism.JobSkillList[i] && aSkillMechanism.JobSkillList[i].BeOpen)
                {
                    return true;
                }
            }
            m_aMoudlePlay.ShowNotice(90190210);
            return false;
        }
        #region 符石
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Hexagrams;
        }

        public E_CheckSkillPlan CurSelectSkillPlan { get { return MoudelPlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.CurSelectSkill; } }

        public E_CheckSkillPlan CurSelectSkillJewelPlan { get { return MoudelPlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.CurSelectSkillJewel; } }

        public MoreSkillInfo[] GetCurSelectSkillPlan(E_CheckSkillPlan plan)
        {
            return MoudelPlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.GetSkillInfo(plan);
        }

        public List<MoreSkillInfo> GetCurSelectSkillJewelPlan(E_CheckSkillPlan plan)
        {
            return MoudelPlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.GetSkillJewelInfo(plan);
        }

        /// <summary>
        /// Rebuilds the working list from the role's jewel plan using new objects, so later edits
        /// do not change the plan data. The plan is read again on each pass through the loop.
        /// </summary>
        public void ResetActiveJewel(E_CheckSkillPlan plan = E_CheckSkillPlan.E_CheckPlan_One)
        {
            curSelectPlan = plan;
            lt_ActiveJewel.Clear();
            for (int i = 0; i < GetCurSelectSkillJewelPlan(plan).Count; i++)
            {
                SkillHexagramsInfo aHexa = new SkillHexagramsInfo();
                aHexa.skillId = GetCurSelectSkillJewelPlan(plan)[i].skillId;
                aHexa.hexagramsId = GetCurSelectSkillJewelPlan(plan)[i].hexagramsId;
                lt_ActiveJewel.Add(aHexa);
            }
        }

        /// <summary>
        /// Returns the current jewel plan's label (plan one or two) when the first entry for
        /// skillID holds jewelID. Otherwise it returns an empty string. For example, if plan two
        /// has skill 7 with hexagram 12, calling with (7, 12) gives text 90178418 and calling with
        /// (7, 13) gives an empty string.
        /// </summary>
        public string GetCurJewelActive(int skillID, int jewelID)
        {
            string strTempType = string.Empty;

            var curSelectPlanJewel = GetCurSelectSkillJewelPlan(CurSelectSkillJewelPlan);

            for (int i = 0; i < curSelectPlanJewel.Count; i++)
            {
                if (curSelectPlanJewel[i].skillId == skillID)
                {
                    if (curSelectPlanJewel[i].hexagramsId != jewelID)
                        break;

                    switch (CurSelectSkillJewelPlan)
                    {
                        case E_CheckSkillPlan.E_CheckPlan_One:
                            strTempType = CTools.GetTextByStrID(90178417);
                            break;
                        case E_CheckSkillPlan.E_CheckPlan_Two:
                            strTempType = CTools.GetTextByStrID(90178418);
                            break;
                        default:
                            break;
                    }
                    break;
                }
            }
            curSelectPlanJewel = null;
            return strTempType;
        }

        /// <summary>
        /// Every entry for skillID takes the hexagram's iId. A skill that has no entry is not
        /// added, but the change flag and the event still fire.
        /// </summary>
        public void SetActiveJewel(int skillID, CHexagramsInfo Jewel)
        {
            for (int i = 0; i < lt_ActiveJewel.Count; i++)
            {
                if (lt_ActiveJewel[i].skillId == skillID)
                {
                    lt_ActiveJewel[i].hexagramsId = Jewel.DatHexagrams.iId;
                }
            }
            SetChangeState(true);
            if (EventSelectJewel != null)
                EventSelectJewel(Jewel);
        }

        /// <summary>
        /// Looks across all skills, so it returns true if any skill in the working selection uses
        /// that hexagram id.
        /// </summary>
        public bool IsSelectJewel(int jewel)
        {
            for (int i = 0; i < lt_ActiveJewel.Count; i++)
            {
                if (lt_ActiveJewel[i].hexagramsId == jewel)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends the whole working selection under the given plan id, copied into new message
        /// entries.
        /// </summary>
        public void SendActiveMsg(E_CheckSkillPlan plan)
        {
            CSkillHexagramsPlanUseMsg2732 aActive = new CSkillHexagramsPlanUseMsg2732();
            aActive.planId = (int)plan;
            for (int i = 0; i < lt_ActiveJewel.Count; i++)
            {
                SkillHexagramsInfo aHexa = new SkillHexagramsInfo();
                aHexa.skillId = lt_ActiveJewel[i].skillId;
                aHexa.hexagramsId = lt_ActiveJewel[i].hexagramsId;
                aActive.plans.Add(aHexa);
            }

            ATPackage.Instance.SendToServer(aActive, m_aMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Only the first plan entry for the skill decides the result. If the skill is missing, or
        /// the plan is null, the result is false.
        /// </summary>
        public bool GetSelectJewelActiveState(E_CheckSkillPlan plan, int skillID, int JewelID)
        {
            List<MoreSkillInfo> curPlan = GetCurSelectSkillJewelPlan(plan);
            if (null != curPlan)
            {
                for (int i = 0; i < curPlan.Count; i++)
                {
                    if (curPlan[i].skillId == skillID)
                    {
                        return curPlan[i].hexagramsId == JewelID;
                    }
                }
            }
            return false;
        }

        public void SetChangeState(bool State)
        {
            isChangeState = State;
        }

        /// <summary>
        /// The second rune plan is available only when the game config's second_rune is positive.
        /// </summary>
        public bool isOpenSecond()
        {
            return GameConfigData.Get().second_rune > 0;
        }

        #endregion
        public delegate void DelegateConditionRefresh();
    }
}
