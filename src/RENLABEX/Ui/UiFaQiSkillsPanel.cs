/*
 * Draws one entry of the FaQi skill list: its icon, a level or unlock label, a grey state, the
 * selection highlight and a red dot. SetData looks up the skill by id and then calls CheckSeclect
 * and SetRedTip, which read the cached skillData, so SetData must have found data at least once
 * before they run. Clicking the toggle makes this skill the current one in UiFaQiMainLogic. Level
 * checks compare the selected item's FaQiEquipUpgradeData level with the skill's lt_skillNeeds,
 * whose length acts as the maximum skill level.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiFaQiSkillsPanel : NGUIPanelBase
    {
        [SerializeField][Header("技能图片")]
        RenlabexUISprite m_Items;
        [SerializeField][Header("右下角等级")]
        UILabel m_labLevel; // 1/3级, 满级   满足条件，但未达到最大等级时
        [SerializeField][Header("技能Toggle")]
        UIToggle m_Toggle;
        [SerializeField][Header("选中高亮")]
        GameObject m_objSelect;
        [SerializeField][Header("红点")]
        GameObject m_objRedTip;

        /// <summary>
        /// The last row found by SetData; CheckSeclect, SetRedTip and OnclickSelf dereference it.
        /// </summary>
        private FaQiSkillData skillData;
        
        /// <summary>
        /// Cast from UiLogic in Init and nulled in Release, so the other methods can run only
        /// between the two.
        /// </summary>
        UiFaQiMainLogic m_uiLogic;

        #region 初始化和释放
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            m_uiLogic = this.UiLogic as UiFaQiMainLogic;
            ToolsForUI.AddClickEvent(m_Toggle, OnclickSelf);
            base.Init();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            m_uiLogic = null;
            base.Release();
        }
        #endregion

        /// <summary>
        /// 技能刷新
        /// </summary>
        /// <param name="id"></param>
        public void SetData(int id)
        {
            FaQiSkillData tmpData = null;
            if (AData<FaQiSkillData>.Dict.TryGetValue(id, out tmpData))
            {
                // A missing id keeps the previous skillData.
                skillData = tmpData;
            }
            if (skillData == null)
            {
                return;
            }
            if (m_Items != null)
            {
                SetIcon(m_Items, skillData.skill_icon);
            }
            // Grey state and label are updated only while the logic's SkillList has entries;
            // otherwise they keep their previous values.
            if (m_uiLogic.SkillList.Count > 0)
            {
                int curLevel = m_uiLogic.CurSelectFaQiItem.m_faqiLevel;
                FaQiEquipUpgradeData curItemData = null;
                if (AData<FaQiEquipUpgradeData>.Dict.TryGetValue(curLevel, out curItemData))
                {
                    // Unlocked only when the row level is strictly above the first requirement.
                    // With lt_skillNeeds[0] of 20, level 20 still greys the icon, and the unlock
                    // text gets 20 / 10 = 2.
                    if (curItemData.level > skillData.lt_skillNeeds[0])
                    {
                        m_Items.gray = false;
                        if (m_labLevel != null)
                        {
                            // Below max the label carries the current skill level; at max it is a
                            // fixed full-level text.
                            if (m_uiLogic.GetCurItemCurSkillLevel(skillData.iId) < skillData.lt_skillNeeds.Length)
                            {
                                m_labLevel.text = CTools.GetTextByStrID(90176909, m_uiLogic.GetCurItemCurSkillLevel(skillData.iId));
                            }
                            else
                            {
                                m_labLevel.text = CTools.GetTextByStrID(90176912);
                            }
                        }
                    }
                    else
                    {
                        m_Items.gray = true;
                        if (m_labLevel != null)
                        {
                            m_labLevel.text = CTools.GetTextByStrID(90176911, skillData.lt_skillNeeds[0] / 10);
                        }
                    }
                }
            }
            CheckSeclect();
            SetRedTip();
        }

        /// <summary>
        /// 选中
        /// </summary>
        public void CheckSeclect()
        {
            // The highlight is on only when the logic's selected skill has this cell's id; with no
            // selection it is off.
            if (m_uiLogic.CurSelectFaQiSkill != null)
            {
                bool status = false;
                status = m_uiLogic.CurSelectFaQiSkill.iId == skillData.iId;
                CTools.SetActive(m_objSelect, status);
            }
            else
                CTools.SetActive(m_objSelect, false);
            
        }

        /// <summary>
        /// 红点显示
        /// </summary>
        public void SetRedTip()
        {
            bool isActive = true;
            int CurLevel = 0;
            // Finds the current level by scanning m_faqiSkills for this skill's id; a skill that
            // is absent counts as level 0.
            foreach (KeyValuePair<int, int> data in m_uiLogic.CurSelectFaQiItem.m_faqiSkills)
            {
                if (data.Key == skillData.iId)
                {
                    CurLevel = data.Value;
                    break;
                }
            }
            if (CurLevel >= skillData.lt_skillNeeds.Length)
            {
                isActive = false;
            }
            else
            {
                FaQiEquipUpgradeData uData = null;
                if (AData<FaQiEquipUpgradeData>.Dict.TryGetValue(m_uiLogic.CurSelectFaQiItem.m_faqiLevel, out uData))
                {
                    if (uData.level < skillData.lt_skillNeeds[0])
                    {
                        isActive = false;
                        CTools.SetActive(m_objRedTip, isActive);
                        return;
                    }
                }
                // The row level minus one must reach the requirement for the next level. With
                // lt_skillNeeds = {10, 20, 30}, CurLevel 1 and row level 21, 20 is not below 20,
                // so the material check runs.
                if (uData.level - 1 < skillData.lt_skillNeeds[CurLevel])
                {
                    isActive = false;
                    CTools.SetActive(m_objRedTip, isActive);
                    return;
                }
                List<IdAndIntValue> tmpLt = skillData.SkillUpdateData(CurLevel);
                for (int i = 0; i < tmpLt.Count; i++)
                {
                    // Bag counts include bound items, and any shortfall turns the dot off.
                    int nNumInPackage = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(tmpLt[i].nID,true);
                    if (nNumInPackage < tmpLt[i].nValue)
                    {
                        isActive = false;
                        break;
                    }
                }
            }
            CTools.SetActive(m_objRedTip, isActive);
        }

        /// <summary>
        /// 当前点击的技能
        /// </summary>
        /// <param name="go"></param>
        private void OnclickSelf(GameObject go)
        {
            // The choice is stored through SetCurFaQiSkill on the logic; this cell keeps no
            // selected state of its own.
            m_uiLogic.SetCurFaQiSkill(skillData.iId);
        }
    }
}
