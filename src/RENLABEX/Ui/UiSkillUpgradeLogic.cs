/*
 * Runs the skill window. Open registers its prefabs, marks the skill page open for the red-point
 * logic, resets the edit state and copies the current skill plan's slot positions into lt_Info;
 * Close undoes all of this. Upgrade checks level, item cost and whether a next level exists, and
 * records the first failing notice in ShowNoticeId. AkeyUpgrade tries normal skills and then job
 * skills, and sends one auto-upgrade message if any skill passes. UpgradeSkill runs the same
 * checks for a single skill, shows its notice at once, then sends the request. Slot edits go
 * through ResetList, and SendMsg submits them under the plan set by SetChcekPlan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiSkillUpgradeLogic : UiFrameViewLogic
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ui_SkillWindow_New.prefab";
        public const string const_strNormalSkillModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ui_SkillWindow_NormalSkillModel.prefab";
        public const string const_strJobSkillModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ui_SkillWindow_JobSkillModel.prefab";
        public const string const_strSetSkillSet = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ui_SkillWindow_SetSkillSet.prefab";
        public const string const_strCoatOfArms = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ui_SkillWindow_CoatOfArms.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudelPlay
        {
            get { return m_aMoudlePlay; }
        }

        private UiItemBackpackTipsLogic m_iArmBagLogic = null;
        public UiItemBackpackTipsLogic ArmBag
        {
            get { return m_iArmBagLogic; }
        }

        private UiMessageBoxLogic m_aMessageBox;

        /// <summary>
        /// Raised through OnArmBagOpenChange with the new open state of the arm bag.
        /// </summary>
        public delegate void DelegateArmBagShowChange(bool bShow);
        public DelegateArmBagShowChange EventArmBagShowChange;
        public delegate void DelegateChangeSkillPositionResult(bool Key);
        public DelegateChangeSkillPositionResult EventChangeSkillPositionResult;
        /// <summary>
        /// Raised by ResetList after lt_Info has been replaced, so the view can redraw the skill
        /// slots.
        /// </summary>
        public Action EventRefreshSkillPosition;

        public UiSkillUpgradeLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }
        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strNormalSkillModel, TUiResourceType.EPanel);
            AddNeedResources(const_strJobSkillModel, TUiResourceType.EPanel);
            AddNeedResources(const_strSetSkillSet, TUiResourceType.EPanel);
            AddNeedResources(const_strCoatOfArms, TUiResourceType.EPanel);

            // The red-point flag, edit state and plan selection are reset before InitList, so
            // every Open starts from the server-side plan with no pending edits.
            m_aMoudlePlay.LogicRedPoint.IsOpenSkillUpgradePage = true;
            isChangeState = false;
            curCheckPlan = E_CheckSkillPlan.E_CheckPlan_None;
            InitList();

            base.Open();
        }
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        public void OpenBagLogic()
        {

        }
        /// <summary>
        /// Returns null when no skill is selected; otherwise returns a list, possibly empty, of
        /// normal arm items whose para2 contains the current skill's ID as a string.
        /// </summary>
        List<CItemBaseInfo> OnBagList()
        {
            if (m_aCurSkill == null)
                return null;

            CItemBaseInfo[] aArmItems = m_aMoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.E_Arm);
            List<CItemBaseInfo> aItemList = new List<CItemBaseInfo>();
            if (aArmItems != null)
            {
                for (int i = 0; i < aArmItems.Length; i++)
                {
                    if (aArmItems[i] != null)
                    {                        
                        if (aArmItems[i].aModelData.para2.Contains(m_aCurSkill.nID.ToString()))
                        {
                            aItemList.Add(aArmItems[i]);
                        }
                    }
                }
            }
            return aItemList;
        }

        public override void Close()
        {
            if (m_iArmBagLogic != null)
            {
                m_iArmBagLogic.Close();
                m_iArmBagLogic = null;
            }
            // Guarded because Close can run when the module or its red-point logic is not
            // available, for example through ReconnectRefresh.
            if (m_aMoudlePlay != null && m_aMoudlePlay.LogicRedPoint != null)
            {
                m_aMoudlePlay.LogicRedPoint.IsOpenSkillUpgradePage = false;
            }
            curCheckPlan = E_CheckSkillPlan.E_CheckPlan_None;
            isChangeState = false;
            // Clearing lt_Info drops any slot edits that were not sent.
            lt_Info.Clear();
            m_aMoudlePlay.EventBlackBG = null;
            base.Close();
        }

        public void AkeyUpgrade()
        {
            // ShowNoticeId is reset first because Upgrade only writes it while it is still 0, so
            // the first skill that fails decides which notice is shown.
            ShowNoticeId = 0;
            bool YesNoSingle = false;
            CSelfSkillMechanism aSelfSkillMechanism = MoudelPlay.World.Self.MechSkill as CSelfSkillMechanism;
            if (aSelfSkillMechanism != null)
            {
                if (aSelfSkillMechanism.NormalSkillList != null)
                {
                    // Normal skills are checked before job skills, and the search stops at the
                    // first skill that can upgrade; job skills are checked only if no normal skill
                    // passed.
                    for (int i = 0; i < aSelfSkillMechanism.NormalSkillList.Count; i++)
                    {
                        if (aSelfSkillMechanism.NormalSkillList[i] != null)
                        {
                            if (Upgrade(aSelfSkillMechanism.NormalSkillList[i].nID))
                            {
                                YesNoSingle = true;
                                break;
                            }
                        }
                    }
                }
                if (!YesNoSingle)
                {
                    if (aSelfSkillMechanism.JobSkillList != null)
                    {
                        for (int i = 0; i < aSelfSkillMechanism.JobSkillList.Count; i++)
                        {
                            if (aSelfSkillMechanism.JobSkillList[i] != null)
                            {
                                if (Upgrade(aSelfSkillMechanism.JobSkillList[i].nID))
                                {
                                    YesNoSingle = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            if (YesNoSingle)
            {
                // One message with skillId 0 and isAuto true is sent no matter which skill passed
                // the check.
                CRoleSkillUpLevelMsg375 msg = new CRoleSkillUpLevelMsg375();
                msg.skillId = 0;
                msg.isAuto = true;
                ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
            }
            else
            {
                // 90090897 is the notice Upgrade sets when the first cost item is short; in that
                // case the silver exchange opens with the required amount recorded in
                // m_nNeedValue.
                if (ShowNoticeId == 90090897)
                {
                    m_aMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Silver, m_nNeedValue);
                }
                m_aMoudlePlay.ShowNotice(ShowNoticeId);
            }
        }

        /// <summary>
        /// Both fields are written only by Upgrade and read only by AkeyUpgrade, so they hold the
        /// result of the last AkeyUpgrade run.
        /// </summary>
        int ShowNoticeId = 0;
        int m_nNeedValue = 0;
        /// <summary>
        /// Returns true only when every check passes, in the order level, item cost, next level
        /// exists. Values of nLvNeed at or above 1000000 are read as a peak-level requirement:
        /// 1000005 needs RoleLevel of at least 60 and RolePeakLevel of at least 5. Smaller values
        /// are compared with RoleLevel.
        /// </summary>
        public bool Upgrade(int nSkillId)
        {
            CSkillBase aSkill = m_aMoudlePlay.RoleInfo.SkillInfo.GetSkill(nSkillId);
            int nLvNeed = SkillLevelData.GetNextLevelNeed(nSkillId, aSkill.nLevel);
            if (nLvNeed >= 1000000)
            {
                nLvNeed -= 1000000;
                if (m_aMoudlePlay.RoleInfo.RoleLevel < 60 || m_aMoudlePlay.RoleInfo.RolePeakLevel < nLvNeed)
                {
                    if (ShowNoticeId == 0)
                        ShowNoticeId = 90090896;
                    return false;
                }
            }
            else if (nLvNeed > m_aMoudlePlay.RoleInfo.RoleLevel)
            {
                if (ShowNoticeId == 0)
                    ShowNoticeId = 90090896;
                return false;
            }

            // nCostIdx holds the index of the first cost entry the player cannot cover, counting
            // bound and unbound items, or -1 if all are covered or there is no cost list.
            int nCostIdx = -1;
            int nCostNeed = 0;
            List<IdAndIntValue> lstCost = SkillLevelData.GetNextLevelItemNeed(nSkillId, aSkill.nLevel);
            if (lstCost != null)
            {
                for (int i = 0; i < lstCost.Count; i++)
                {
                    int nHaveCount = m_aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(lstCost[i].nID);
                    if (nHaveCount < lstCost[i].nValue)
                    {
                        nCostIdx = i;
                        nCostNeed = lstCost[i].nValue;
                        break;
                    }
                }
            }
            if (nCostIdx >= 0)
            {
                // A shortfall in the first cost entry stores the full required count, not the
                // difference: needing 500 while holding 300 stores 500.
                if (nCostIdx == 0)
                {
                    if (ShowNoticeId == 0)
                    {
                        ShowNoticeId = 90090897;
                        m_nNeedValue = nCostNeed;
                    }
                    return false;
                }
                else
                {
                    if (ShowNoticeId == 0)
                        ShowNoticeId = 90098363;
                    return false;
                }
            }
            // The level-exists check comes last, so a skill at its top level that also fails the
            // level or cost check reports that failure instead.
            if (!SkillLevelData.HaveLevel(nSkillId, aSkill.nLevel + 1))
            {
                if (ShowNoticeId == 0)
                    ShowNoticeId = 90090899;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same checks and same order as Upgrade, but each failure shows its notice straight away.
        /// A shortfall in the first cost item also opens the silver exchange for the required
        /// count.
        /// </summary>
        public void UpgradeSkill(int nSkillId)
        {
            CSkillBase aSkill = m_aMoudlePlay.RoleInfo.SkillInfo.GetSkill(nSkillId);
            int nLvNeed = SkillLevelData.GetNextLevelNeed(nSkillId, aSkill.nLevel);
            if(nLvNeed >= 1000000)
            {
                nLvNeed -= 1000000;
                if (m_aMoudlePlay.RoleInfo.RoleLevel < 60 || m_aMoudlePlay.RoleInfo.RolePeakLevel < nLvNeed)
                {
                    m_aMoudlePlay.ShowNotice(90090896);
                    return;
                }
            }
            else if (nLvNeed > m_aMoudlePlay.RoleInfo.RoleLevel)
            {
                m_aMoudlePlay.ShowNotice(90090896);
                return;
            }

            int nCostIdx = -1;
            int nCostNeed = 0;
            List<IdAndIntValue> lstCost = SkillLevelData.GetNextLevelItemNeed(nSkillId, aSkill.nLevel);
            if (lstCost != null)
            {
                for (int i = 0; i < lstCost.Count; i++)
                {
                    int nHaveCount = m_aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(lstCost[i].nID);
                    if (nHaveCount < lstCost[i].nValue)
                    {
                        nCostIdx = i;
                        nCostNeed = lstCost[i].nValue;
                        break;
                    }
                }
            }
            if (nCostIdx >= 0)
            {
                if (nCostIdx == 0)
                {
                    m_aMoudlePlay.ShowNotice(90090897);
                    m_aMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Silver, nCostNeed);
                }
                else
                {
                    m_aMoudlePlay.ShowNotice(90098363);
                }
                return;
            }
            if (!SkillLevelData.HaveLevel(nSkillId, aSkill.nLevel + 1))
            {
                m_aMoudlePlay.ShowNotice(90090899);
                return;
            }

            // isAuto is false and the chosen skill ID is sent, unlike the single batched message
            // from AkeyUpgrade.
            CRoleSkillUpLevelMsg375 msg = new CRoleSkillUpLevelMsg375();
            msg.skillId = nSkillId;
            msg.isAuto = false;
            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
        }

        CSkillBase m_aCurSkill = null;
        public CSkillBase CurSkill
        {
            get { return m_aCurSkill; }
            set { m_aCurSkill = value; }
        }

        CArmSlotInfo m_aCurSlot;
        /// <summary>
        /// Stores the slot before calling OpenBagLogic, so the bag can use m_aCurSlot when it
        /// opens.
        /// </summary>
        public void OpenArmBag(CArmSlotInfo aSlot)
        {
            m_aCurSlot = aSlot;
            OpenBagLogic();
        }

        private void OnArmBagOpenChange(bool bIsOpen)
        {
            if(EventArmBagShowChange != null)
            {
                EventArmBagShowChange(bIsOpen);
            }
        }

        /// <summary>
        /// A non-zero nPara1 is taken as a skill ID to preselect from the player's own skill
        /// mechanism; 0 leaves CurSkill as it was.
        /// </summary>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);

            if (nPara1 != 0)
            {
                CSelfSkillMechanism aMech = MoudelPlay.World.Self.MechSkill as CSelfSkillMechanism;
                if (aMech != null)
                {
                    m_aCurSkill = aMech.GetSkill(nPara1);
                }
            }
        }

        /// <summary>
        /// Returns without a message if armId has no SkillGadData row, if no level-1 data is found
        /// for it (logged), or if the player holds fewer of the first levelupCost item than it
        /// needs. Only the first cost entry is checked.
        /// </summary>
        public void UpgradeArm(int skillId, int slotPositionId, int armId)
        {
            SkillGadData aArmData;
            if (!AData<SkillGadData>.Dict.TryGetValue(armId, out aArmData))
                return;

            SkillGadData aNextData = SkillGadData.GetDataByArmIdAndLevel(armId, 1);
            if (aNextData == null)
            {
                RENLABEXDebug.Log("纹章已满级");
                return;
            }

            int nHaveCount = MoudelPlay.ItemLogic.GetItemCountIgnoreBind(aArmData.levelupCost[0].nID);
            if (aArmData.levelupCost[0].nValue > nHaveCount)
            {
                return;
            }

            CRequestUpLevelArmMsg1792 msg = new CRequestUpLevelArmMsg1792();
            msg.skillId = skillId;
            msg.slotPositionId = slotPositionId;
            msg.armId = armId;
            ATPackage.Instance.SendToServer(msg, MoudelPlay.Master.NetGame);
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Skill;
        }
        /// <summary>
        /// Close then Open rebuilds lt_Info from the plan data held after reconnecting, discarding
        /// unsent edits, before the base refresh runs.
        /// </summary>
        public override void ReconnectRefresh()
        {
            Close();
            Open();
            base.ReconnectRefresh();
        }

        /// <summary>
        /// 当前选择的职业面板
        /// </summary>
        public E_CheckSkillPlan CurSelectSkillPlan
        {
            get
            {
                return MoudelPlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.CurSelectSkill;
            }
        }
        /// <summary>
        /// 当前宝石方案应用的技能方案
        /// </summary>
        public E_CheckSkillPlan CurSelectSkillJewelPlan
        {
            get
            {
                return MoudelPlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.CurSelectSkillJewel;
            }
        }
        /// <summary>
        /// 获得对应技能面板信息
        /// </summary>
        public MoreSkillInfo[] GetCurSelectSkillPlan(E_CheckSkillPlan plan)
        {
            return MoudelPlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.GetSkillInfo(plan);
        }
        /// <summary>
        /// 发送获取
        /// </summary>
        public void SendMsg()
        {
            // Sends curCheckPlan as an int with a snapshot array of lt_Info. curCheckPlan is
            // E_CheckPlan_None after Open or Close unless SetChcekPlan was called first.
            MoudelPlay.RoleInfo.SkillInfo.SendChangeSkillPlanMsg((int)curCheckPlan, lt_Info.ToArray());
        }

        /// <summary>
        /// Set to true by ResetList and to false by Open and Close; SetChangeState can set it
        /// either way.
        /// </summary>
        public bool isChangeState { get; private set; } //开启中技能修改标志

        List<SkillPositionInfo> lt_Info = new List<SkillPositionInfo>();
        public List<SkillPositionInfo> lt_SkillInfo
        {
            get { return lt_Info; }
        }
        /// <summary>
        /// Copies skillId and position from each non-null entry of the current plan into new
        /// SkillPositionInfo objects, so later edits to lt_Info do not change the plan data itself.
        /// </summary>
        private void InitList()
        {
            lt_Info.Clear();
            MoreSkillInfo[] arr = GetCurSelectSkillPlan(CurSelectSkillPlan);
            if (arr != null)
            {
                for (int i = 0; i < arr.Length; i++)  // 初始化数据
                {
                    if (arr[i] != null)
                    {
                        SkillPositionInfo info = new SkillPositionInfo();
                        info.skillId = arr[i].skillId;
                        info.position = arr[i].position;
                        lt_Info.Add(info);
                    }
                }
            }
        }
        
        /// <summary>
        /// Replaces the contents of lt_Info with the entries of lt_list; the caller's list object
        /// is not kept, but the element objects are shared. Marks the window as editing, then
        /// raises the refresh event.
        /// </summary>
        public void ResetList(List<SkillPositionInfo> lt_list)
        {
            isChangeState = true;
            lt_Info.Clear();
            lt_Info.AddRange(lt_list);
            if (EventRefreshSkillPosition != null)
            {
                EventRefreshSkillPosition();
            }
        }

        /// <summary>
        /// Written only by SetChcekPlan and the resets in Open and Close, and read only by SendMsg.
        /// </summary>
        E_CheckSkillPlan curCheckPlan = E_CheckSkillPlan.E_CheckPlan_None;// 记录当前的技能方案

        public void SetChcekPlan(E_CheckSkillPlan m_Plan)
        {
            curCheckPlan = m_Plan;
        }
        public void SetChangeState(bool m_state)
        {
            isChangeState = m_state;
        }
    }
}
