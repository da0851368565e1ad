/*
 * Shows the detail view for the skill selected in UiFaQiMainLogic: icon, name, level, current and
 * next-level effect text, the material cost list, and the upgrade button with its red dot. Init
 * hooks ShowPanel to LogicFaQi.EventSkillUpgrade and SetRedTipState to EventUpdateGoosItem, and
 * Release removes both, so the view is rebuilt from CurSelectFaQiSkill and CurSelectFaQiItem
 * whenever those events fire. ShowPanel caches skillData and SkillLevel, which SetText,
 * UpgradeNeedPanel, SetRedTipState and SetUnUpdate then read, so ShowPanel has to run before them.
 * The length of the skill's lt_skillNeeds serves as the maximum level: a SkillLevel equal to or
 * above it is treated as maxed.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiFaQiSkillUpgradePanel : NGUIPanelBase
    {
        [SerializeField][Header("技能")]
        RenlabexUISprite m_skill;
        [SerializeField][Header("名字")]
        UILabel m_lab_skillName;
        [SerializeField][Header("技能等级")]
        UILabel m_lab_skillLevel;
        [SerializeField][Header("当前效果")]
        UILabel m_lab_CurDes;
        [SerializeField][Header("下一级效果")]
        UILabel m_lab_NextDes;
        [SerializeField][Header("效果描述")]
        UITable m_tab_skillDes;
        [SerializeField][Header("升级道具Table")]
        UITable m_tab_Upgrade;
        [SerializeField][Header("升级按钮")]
        GameObject m_objUpgrade;
        [SerializeField][Header("强化红点")]
        GameObject m_objUpgradeRedTip;
        [SerializeField][Header("切换器灵升级按键")]
        GameObject m_objTrans;
        [SerializeField][Header("达到最大等级")]
        GameObject m_objMaxLevel;
        [SerializeField][Header("未达到开启等级")]
        GameObject m_objUnUpdate;
        [SerializeField][Header("未达到开启等级文本")]
        UILabel m_LabUnUpdate;
        [SerializeField][Header("升级材料的文本obj")]
        GameObject m_objUpdateNeedLab;
        [SerializeField][Header("文本UIScrollView")]
        UIScrollView m_uiScrollView;

        /// <summary>
        /// Set in Init from UiLogic and dereferenced by every other method, so Init must come
        /// first.
        /// </summary>
        private UiFaQiMainLogic m_iLogic;
        /// <summary>
        /// Item cells built by UpgradeNeedPanel, one per cost entry; they are cleared on each
        /// rebuild, at max level and in Release.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_SmallItemPanel;
        /// <summary>
        /// Config row for the selected skill, looked up by ShowPanel; SetRedTipState does nothing
        /// while it is null.
        /// </summary>
        private FaQiSkillData skillData;

        /// <summary>
        /// Non-null only inside ShowPanel, which allocates it before the SetText calls and nulls it
        /// at the end, because SetText clears and refills it.
        /// </summary>
        List<int> m_lt_SkillProp;//当前等级，技能描述用到的属性值

        /// <summary>
        /// Cached by ShowPanel from CurSelectFaQiItem; it is compared with lt_skillNeeds.Length to
        /// tell not-maxed from maxed, and SetUnUpdate uses it as an index into lt_skillNeeds.
        /// </summary>
        private int SkillLevel;//当前技能等级

        #region 初始化与释放
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            this.m_iLogic = this.UiLogic as UiFaQiMainLogic;
            // Both subscriptions made here are removed in Release; otherwise a released panel
            // would keep receiving these events.
            m_iLogic.LogicFaQi.EventSkillUpgrade += this.ShowPanel;
            m_iLogic.EventUpdateGoosItem += this.SetRedTipState;
            ToolsForUI.AddClickEvent(m_objUpgrade, OnClickUpgrade);
            ToolsForUI.AddClickEvent(m_objTrans, OnClickClose);
            base.Init();
        }
       
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            m_lt_SkillProp = null;
            this.skillData = null;
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_SmallItemPanel, m_iLogic);
            m_iLogic.LogicFaQi.EventSkillUpgrade -= this.ShowPanel;
            m_iLogic.EventUpdateGoosItem -= this.SetRedTipState;
            SkillLevel = 0;
            base.Release();
        }
        #endregion

        #region 加载器灵技能数据
        /// <summary>
        /// 加载界面
        /// </summary>
        public void ShowPanel()
        {
            // With no selected skill the method returns early, and the previous contents stay on
            // screen.
            if (m_iLogic.CurSelectFaQiSkill == null)
            {
                return;
            }
            // Cleared first so that a failed lookup leaves skillData null, which keeps
            // SetRedTipState from using the previous skill's row.
            skillData = null;
            AData<FaQiSkillData>.Dict.TryGetValue(m_iLogic.CurSelectFaQiSkill.iId, out skillData);
            if (skillData == null)
            {
                return;
            }
            if (m_lab_skillName != null)
            {
                m_lab_skillName.text = m_iLogic.GetText(skillData.skill_name);
            }
            if (m_skill != null)
            {
                SetIcon(m_skill, skillData.skill_icon);
            }
            SkillLevel = m_iLogic.CurSelectFaQiItem.GetFaQiSkillLevel(m_iLogic.CurSelectFaQiSkill.iId);
            // The cost table and its caption show only below max. For example, with three entries
            // in lt_skillNeeds, levels 0 to 2 show them and level 3 hides them.
            CTools.SetActive(m_tab_Upgrade.gameObject, SkillLevel < m_iLogic.CurSelectFaQiSkill.lt_skillNeeds.Length);
            CTools.SetActive(m_objUpdateNeedLab.gameObject, SkillLevel < m_iLogic.CurSelectFaQiSkill.lt_skillNeeds.Length);

            if (m_lab_skillLevel != null)
            {
                m_lab_skillLevel.text = CTools.GetTextByStrID(90176909, SkillLevel);
            }
            // Must be allocated before any SetText call, because SetText writes into this list.
            m_lt_SkillProp = new List<int>();
            // At level 0 the current effect is a fixed text, and the next effect is formatted with
            // the values for level 0.
            if (SkillLevel == 0)
            {
                if (m_lab_CurDes != null)
                {
                    m_lab_CurDes.text = CTools.GetTextByStrID(90176910);
                }
                if (m_lab_NextDes != null)
                {
                    m_lab_NextDes.text = SetText(skillData.skill_text2, SkillLevel) + "\n" + m_iLogic.GetText(skillData.skillDes);
                }
                if (m_tab_skillDes != null)
                {
                    m_tab_skillDes.Reposition();
                }
                UpgradeNeedPanel();
            }
            else
            {
                // Learned but not maxed: the current effect uses the values for SkillLevel - 1 and
                // the next effect uses those for SkillLevel, so level 2 shows the values for 1 and
                // 2.
                if (SkillLevel < m_iLogic.CurSelectFaQiSkill.lt_skillNeeds.Length)
                {
                    m_lt_SkillProp = new List<int>();
                    if (m_lab_CurDes != null)
                    {
                        m_lab_CurDes.text = SetText(skillData.skill_text1, SkillLevel - 1);
                    }
                    if (m_lab_NextDes != null)
                    {
                        m_lab_NextDes.text = SetText(skillData.skill_text2, SkillLevel) + "\n" + m_iLogic.GetText(skillData.skillDes);
                    }
                    if (m_tab_skillDes != null)
                    {
                        m_tab_skillDes.Reposition();
                    }
                    UpgradeNeedPanel();
                }
                else
                {
                    // At max there is no cost to show, so the old cost cells are removed and the
                    // next-effect line becomes a fixed text.
                    ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_SmallItemPanel, m_iLogic);
                    if (m_lab_CurDes != null)
                    {
                        m_lab_CurDes.text = SetText(skillData.skill_text1, SkillLevel - 1);
                    }
                    if (m_lab_NextDes != null)
                    {
                        m_lab_NextDes.text = CTools.GetTextByStrID(90176962) + "\n" + m_iLogic.GetText(skillData.skillDes);
                    }
                    if (m_tab_skillDes != null)
                    {
                        m_tab_skillDes.Reposition();
                    }
                }
            }
            if (m_uiScrollView != null)
            {
                m_uiScrollView.ResetPosition();
            }
            // Drops the scratch list, so SetText has a list to fill only while ShowPanel is
            // running.
            m_lt_SkillProp = null;
            CTools.SetActive(m_objMaxLevel, SkillLevel >= m_iLogic.CurSelectFaQiSkill.lt_skillNeeds.Length);

            // Refreshes the red dot and the upgrade and locked objects for the new SkillLevel.
            SetRedTipState();
        }
        #endregion

        /// <summary>
        /// 技能文本赋值
        /// </summary>
        /// <param name="TextID"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public string SetText(int TextID, int level)
        {
            // Copies the nValue of each entry from skillData.SkillUp_Prop(level) into
            // m_lt_SkillProp and passes them as format arguments to the text TextID. Only one or
            // two values are handled; any other count returns an empty string. m_lt_SkillProp must
            // be non-null, which holds only during ShowPanel.
            string Txt = string.Empty;

            List<IdAndIntValue> lt_Prop = skillData.SkillUp_Prop(level);
            m_lt_SkillProp.Clear();
            for (int i = 0; i < lt_Prop.Count; i++)
            {
                m_lt_SkillProp.Add(lt_Prop[i].nValue);
            }
            int Length = m_lt_SkillProp.Count;
            if (Length == 1)
            {
                Txt = CTools.GetTextByStrID(TextID, m_lt_SkillProp[0]);
            }
            if (Length == 2)
            {
                Txt = CTools.GetTextByStrID(TextID, m_lt_SkillProp[0], m_lt_SkillProp[1]);
            }
            return Txt;
        }

        #region 升级
        /// <summary>
        /// 用灵气升级的列表
        /// </summary>
        private void UpgradeNeedPanel()
        {
            // Rebuilds the cost list from scratch: old cells are cleared, then one small item cell
            // is spawned per entry of SkillUpdateData(SkillLevel), showing the item and its
            // required amount. With a null or empty list the table is only emptied and
            // repositioned.
            if (m_tab_Upgrade != null && m_iLogic.CurSelectFaQiSkill != null)
            {
                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_SmallItemPanel, m_iLogic);
                List<IdAndIntValue> lt_RewardIds = m_iLogic.CurSelectFaQiSkill.SkillUpdateData(SkillLevel);
                if (lt_RewardIds != null && lt_RewardIds.Count > 0)
                {
                    ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_SmallItemPanel, m_iLogic, lt_RewardIds.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", m_tab_Upgrade.transform,
                        delegate(UiCommonSmallItemPanel item, int idx)
                        {
                            // Each cell gets the shared logic and is initialised before its data
                            // is set; an id not found in the item table leaves itemData null.
                            item.UiLogic = m_iLogic;
                            item.Init();
                            ItemBaseData itemData = null;
                            AData<ItemBaseData>.Dict.TryGetValue(lt_RewardIds[idx].nID, out itemData);
                            item.SetItemData(itemData, lt_RewardIds[idx].nValue, true);
                        }
                    );
                }
                m_tab_Upgrade.Reposition();

            }
        }

        private void OnClickUpgrade(GameObject go)
        {
            // Only sends the upgrade request for the selected item and skill; nothing on the panel
            // changes here, and ShowPanel is the handler bound to EventSkillUpgrade.
            m_iLogic.SendSkillUpMsg(m_iLogic.CurSelectFaQiItem.m_faqiID, m_iLogic.CurSelectFaQiSkill.iId);
        }
        #endregion

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="go"></param>
        private void OnClickClose(GameObject go)
        {
            m_iLogic.CloseSkillPanel();
        }

        /// <summary>
        /// 红点显示
        /// </summary>
        private void SetRedTipState(int id = 0)
        {
            // Takes an int so it can be bound to EventUpdateGoosItem, while ShowPanel calls it
            // with the default. The dot lights only when the FaQi's row level reaches the first
            // entry of lt_skillNeeds, the skill is below max, and the bag holds at least the
            // required count of every cost item.
            if (skillData != null && m_iLogic.CurSelectFaQiSkill != null)
            {
                bool canUpgrad = true;
                FaQiEquipUpgradeData FaQiItemdata = null;
                // The upgrade row is keyed by the item's m_faqiLevel, and its level field is what
                // gets compared with lt_skillNeeds.
                if (AData<FaQiEquipUpgradeData>.Dict.TryGetValue(m_iLogic.CurSelectFaQiItem.m_faqiLevel, out FaQiItemdata))
                {
                    // Below the first requirement the skill is still locked: the dot goes off,
                    // SetUnUpdate updates the button state, and the material check is skipped.
                    if (FaQiItemdata.level < skillData.lt_skillNeeds[0])
                    {
                        canUpgrad = false;
                        CTools.SetActive(m_objUpgradeRedTip, canUpgrad);
                        SetUnUpdate(canUpgrad, FaQiItemdata.level - 1);
                        return;
                    }
                }
                if (SkillLevel < m_iLogic.CurSelectFaQiSkill.lt_skillNeeds.Length)
                {
                    List<IdAndIntValue> tmpLt = skillData.SkillUpdateData(SkillLevel);
                    for (int i = 0; i < tmpLt.Count; i++)
                    {
                        // Counts bound and unbound copies alike, and the first shortfall ends the
                        // check.
                        int nNumInPackage = m_iLogic.LogicFaQi.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(tmpLt[i].nID, true);
                        if (nNumInPackage < tmpLt[i].nValue)
                        {
                            canUpgrad = false;
                            break;
                        }
                    }
                    tmpLt = null;
                }
                else
                {
                    // At max the dot stays off.
                    canUpgrad = false;
                }
                // FaQiItemdata is read here only when the lookup above succeeded.
                if (FaQiItemdata != null)
                {
                    SetUnUpdate(canUpgrad, FaQiItemdata.level - 1);
                }

                CTools.SetActive(m_objUpgradeRedTip, canUpgrad);
            }
            
        }

        /// <summary>
        /// 需要达到器灵多少阶
        /// </summary>
        /// <param name="isShow"></param>
        private void SetUnUpdate(bool isShow,int level)
        {
            // Below max, the next upgrade requires lt_skillNeeds[SkillLevel]. The label shows that
            // value divided by ten, and the upgrade button replaces the locked object once level
            // reaches it. Example: a requirement of 30 with a row level of 30 passes 29 here, so
            // the locked object stays and the label gets 3.
            if (SkillLevel < m_iLogic.CurSelectFaQiSkill.lt_skillNeeds.Length)
            {
                if (m_LabUnUpdate != null)
                    m_LabUnUpdate.text = CTools.GetTextByStrID(90176963, m_iLogic.CurSelectFaQiSkill.lt_skillNeeds[SkillLevel] / 10);
                bool isActive = level >= m_iLogic.CurSelectFaQiSkill.lt_skillNeeds[SkillLevel];
                CTools.SetActive(m_objUpgrade, isActive);
                CTools.SetActive(m_objUnUpdate, !isActive);
            }
            else
            {
                // At max both the button and the locked object are hidden.
                CTools.SetActive(m_objUnUpdate, false);
                CTools.SetActive(m_objUpgrade, false);
            }
        }
    }
}
