/*
 * Lists each pet of the current battle team with a line about its jewel skill. Each ShowFinished
 * rebuilds the pet list from the team's non-null slots and recreates one
 * UiPetIncreaseSkillJewelPanel per pet from a prefab. A pet shows its jewel skill description only
 * when it has nPetJewelSkillLevel data and the team leader's leader skills overlap its jewels.
 * Otherwise it shows a fixed text. The close button closes the logic.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 宠物加藏品技能/// 
    /// </summary>
    public class UipetIncreaseSkillJewelDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("技能Table")] UITable m_tabJewelSkill;
        [SerializeField, Tooltip("ScrollView")] UIScrollView m_scrollow;
        [SerializeField, Tooltip("关闭按钮")] GameObject m_objClose;
        UipetIncreaseSkillJewelLogic m_uiLogic;
        List<UiPetIncreaseSkillJewelPanel> m_PropPanel;
        List<CPetModel> lt_PetModel;

        public UipetIncreaseSkillJewelDesigner() : base()
        {
        }

        public override void Init()
        {
            // The logic is cast before base.Init, so it is already set for every later call.
            m_uiLogic = UiLogic as UipetIncreaseSkillJewelLogic;
            base.Init();           
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
        }

        public override void ShowFinished()
        {            
            // Setting the list to null makes SetPropPanel start from a new list on each show.
            lt_PetModel = null;           
            SetPropPanel();
            base.ShowFinished();
        }
        public override void Release()
        {
            ToolsForUI.ClearPanelList<UiPetIncreaseSkillJewelPanel>(ref m_PropPanel, m_uiLogic);
            base.Release();
        }

        void SetPropPanel()
        {
            // With no PetBattleTeam nothing is rebuilt, and panels from an earlier show stay in
            // place.
            if (m_uiLogic.PetBattleTeam != null)
            {
                if (lt_PetModel == null)
                {
                    lt_PetModel = new List<CPetModel>();
                }
                lt_PetModel.Clear();
                if (m_uiLogic.PetBattleTeam.arrPetBattleParam != null)
                {
                    for (int i = 0; i < m_uiLogic.PetBattleTeam.arrPetBattleParam.Length; i++)
                    {
                        if (m_uiLogic.PetBattleTeam.arrPetBattleParam[i] != null)
                        {
                            lt_PetModel.Add(m_uiLogic.PetBattleTeam.arrPetBattleParam[i]);
                        }
                    }
                }
                // Old panels are always cleared before new ones are added, so an empty team leaves
                // the table empty.
                ToolsForUI.ClearPanelList<UiPetIncreaseSkillJewelPanel>(ref m_PropPanel, m_uiLogic);
                if (lt_PetModel.Count != 0)
                {
                    ToolsForUI.AddPanelList<UiPetIncreaseSkillJewelPanel>(ref m_PropPanel,
                        m_uiLogic,
                        lt_PetModel.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/Pet_SkillBuffTipsWindow_AttributeModel.prefab",
                        m_tabJewelSkill.transform,
                        (UiPetIncreaseSkillJewelPanel item, int idx) =>
                        {
                            // Each created panel gets the logic and Init before SetData.
                            item.UiLogic = m_uiLogic;
                            item.Init();
                            string PetName = lt_PetModel[idx].PetName;
                            string skillDes = string.Empty;
                            bool CanIncreaseSkill = false;
                            if (lt_PetModel[idx].nPetJewelSkillLevel != null)
                            {
                                if (lt_PetModel[idx].nPetJewelSkillLevel!=null)
                                {
                                    // The leader is in lt_PetModel too when its slot is filled,
                                    // and then IsCanAdd also checks the leader against its own
                                    // data.
                                    CanIncreaseSkill = IsCanAdd(lt_PetModel[idx].PetModelId);
                                    if (CanIncreaseSkill)
                                    {
                                        skillDes = SetSkillDes(lt_PetModel[idx].nPetJewelSkillLevel.skillId, lt_PetModel[idx].nPetJewelSkillLevel.skillLevel);
                                    }
                                    else
                                    {
                                        skillDes = CTools.GetTextByStrID(90177389);
                                    }
                                }
                               
                            }
                            else
                            {
                                skillDes = CTools.GetTextByStrID(90177389);
                            }

                            item.SetData(PetName, skillDes);
                        });
                }

                m_tabJewelSkill.Reposition();
            }
        }

        /// <summary>
        /// Returns true on the first of the team leader's leader skills found in the given pet's
        /// lt_petJewels. It returns false when there is no leader, when either PetInfoData is
        /// missing, or when there is no overlap.
        /// </summary>
        bool IsCanAdd(int CurPetID)
        {
            if (m_uiLogic.PetBattleTeam.aPetLeader != null)
            {
                PetInfoData aPetInfo = null;
                AData<PetInfoData>.Dict.TryGetValue(m_uiLogic.PetBattleTeam.aPetLeader.PetModelId, out aPetInfo);
                PetInfoData aCurPetInfo = null;
                AData<PetInfoData>.Dict.TryGetValue(CurPetID, out aCurPetInfo);
                if (aPetInfo == null || aCurPetInfo == null)
                    return false;
                for (int i = 0; i < aPetInfo.lt_petLeaderSkills.Count; i++)
                {
                    if (aCurPetInfo.lt_petJewels.Contains(aPetInfo.lt_petLeaderSkills[i]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns empty text for an unknown skill id. Otherwise it formats the skill's description
        /// text, passing level as the value for caster.diamondskilllevel.
        /// </summary>
        string SetSkillDes(int skillID, int level)
        {
            // 获取技能描述
            PetJewelSkillData aSkillData = null;
            AData<PetJewelSkillData>.Dict.TryGetValue(skillID, out aSkillData);
            if (aSkillData == null)
            {
                return string.Empty;
            }
            return CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(aSkillData.nSkillDepict), 1, null,
               "caster.diamondskilllevel", level);
        }

        void OnClickClose(GameObject go)
        {
            m_uiLogic.Close();
        }
    }
}
