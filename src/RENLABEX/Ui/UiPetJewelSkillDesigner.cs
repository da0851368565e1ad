/*
 * Drives the pet jewel skill detail panel. It looks up the skill's data record, fills in the
 * current-level and next-level name, level and description, and shows either the upgrade material
 * cost or a max-level marker. Init hooks the panel logic's update event and the item logic's
 * material event to refresh methods, and Release unhooks both, so the panel redraws when the skill
 * changes or material counts change. ShowFinished does the first full fill. Button clicks go to
 * the logic object; the material tip uses the item id saved by the last cost refresh.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPetJewelSkillDesigner : NGUIPanelBase
    {
        #region 缓存导入的Component

        [SerializeField, Tooltip("钻石技能Table")]
        UITable m_tabJewelSkill;

        [SerializeField, Tooltip("ScrollView")]
        UIScrollView m_scrollow;

        [SerializeField, Tooltip("钻石技能图标")]
        UISprite m_uiPetJewelSkillIcon;

        [SerializeField, Tooltip("钻石技能等级")]
        UILabel m_uiPetJewelSkillLevel;

        [SerializeField, Tooltip("宠物名字")]
        UILabel m_uiPetName;

        [SerializeField, Tooltip("钻石技能名字")]
        UILabel m_uiPetJewelSkillName;

        [SerializeField, Tooltip("钻石技能描述")]
        UILabel m_uiPetJewelSkillDetails;

        [SerializeField, Tooltip("钻石图标背景,品质")]
        RenlabexUISprite m_uiPetJewelSkillIconBG;

        [SerializeField, Tooltip("关闭按钮")]
        GameObject m_btnClose;

        [SerializeField, Tooltip("升级总显隐用")]
        GameObject m_objUpdate;

        [SerializeField, Tooltip("升级道具Spr")]
        RenlabexUISprite m_sprItemIcon;

        [SerializeField, Tooltip("升级道具文本")]
        UILabel m_LabItem;

        [SerializeField, Tooltip("确认按钮")]
        GameObject m_btnConfirm;

        [SerializeField, Tooltip("满级显示")]
        GameObject m_objMaxLevelShow;

        [SerializeField, Tooltip("升级材料道具点击")]
        GameObject m_objItemClick;

        [SerializeField, Tooltip("钻石技能下一等级总显隐")]
        GameObject m_objPetJewelSkillNext;

        [SerializeField, Tooltip("钻石技能Next等级")]
        UILabel m_LabPetJewelSkillLevelNext;

        [SerializeField, Tooltip("钻石技能Next描述")]
        UILabel m_LabPetJewelSkillDetailsNext;

        [SerializeField, Tooltip("钻石技能Next名字")]
        UILabel m_LabJewelSkillNameNext;

        [SerializeField, Tooltip("该鬼宠可以辅助的技能按钮")]
        GameObject m_objPetSkillUse;

        #endregion 缓存导入的Component

        /// <summary>
        /// Set in Init by casting UiLogic, then shared by all the refresh and click methods.
        /// </summary>
        UiPetJewelSkillLogic m_aUiLogic;
        /// <summary>
        /// Record found in SetAllData. When no record matches it stays null, and the level texts
        /// are left untouched while the cost block still refreshes.
        /// </summary>
        PetJewelSkillData skillData;
        /// <summary>
        /// Material item id for the next upgrade, written by SetUpdateState and read by the item
        /// tip click. It is reset to 0 at the start of each upgradable refresh, so it stays 0 at
        /// max level or when no cost entry exists.
        /// </summary>
        int ItemID;
        public override void Init()
        {
            // Every subscription here must be matched by a removal in Release. EventUpdate redraws
            // the level texts and the cost together, while a material change redraws only the cost
            // block.
            m_aUiLogic = UiLogic as UiPetJewelSkillLogic;
            m_aUiLogic.EventUpdate += SetUpdateData;
            m_aUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += SetUpdateState;
            m_btnConfirm.AddClickEvent(OnClickUpdate);
            m_btnClose.AddClickEvent(OnClickClose);
            m_objItemClick.AddClickEvent(OnClickItemTip);
            m_objPetSkillUse.AddClickEvent(OnClickOpenPetWin);
            base.Init();
        }

        public override void Release()
        {
            // Clears per-show state so a reused panel does not carry over the previous skill or
            // material.
            ItemID = 0;
            m_aUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= SetUpdateState;
            m_aUiLogic.EventUpdate -= SetUpdateData;
            skillData = null;
            base.Release();
        }

        public override void ShowFinished()
        {
            SetAllData();
            base.ShowFinished();
        }

        void SetAllData()
        {
            // Reset first so a failed lookup cannot leave the previous skill's record in place. An
            // owned skill's id is used before the id configured on the pet info.
            skillData = null;
            if (m_aUiLogic != null)
            {
                if (m_aUiLogic.PetJewelSkill != null)
                    AData<PetJewelSkillData>.Dict.TryGetValue(m_aUiLogic.PetJewelSkill.skillId, out skillData);
                else if (m_aUiLogic.PetInfoData != null)
                    AData<PetJewelSkillData>.Dict.TryGetValue(m_aUiLogic.PetInfoData.nPetJewelSkillID, out skillData);
                if (skillData == null)
                {
                    // Without a record nothing is drawn, not even the level or cost block.
                    return;
                }
                SetIcon(m_uiPetJewelSkillIcon, skillData.nSkillIcon, null);
                SetQualityIcon(m_uiPetJewelSkillIconBG, skillData.nSkillQuality);
                if (m_uiPetName != null)
                {
                    m_uiPetName.text = m_aUiLogic.PetModel.PetName;
                }
                SetUpdateData();
            }
        }

        void SetUpdateData()
        {
            SetSkillLevelData();
            SetUpdateState();
        }

        //设置技能信息
        void SetSkillLevelData()
        {
            if (skillData != null)
            {
                // An upgradable skill shows its real level and a next-level preview. Otherwise
                // level 1 is shown and the preview is hidden.
                if (m_aUiLogic.IsCanUpdate)
                {
                    SetCurLevelData(m_aUiLogic.PetJewelSkill.skillLevel);
                    // Levels run up to the number of entries in the upgrade-cost table. For
                    // example, with 5 entries, level 3 shows a level 4 preview and level 5 shows
                    // none.
                    bool hasNext = m_aUiLogic.PetJewelSkill.skillLevel < PetConfigData.Get().dic_PetJewelSkills.Count;
                    m_objPetJewelSkillNext.SetObjectVisable( hasNext);
                    if (hasNext)
                    {
                        if (m_LabPetJewelSkillLevelNext != null)
                        {
                            m_LabPetJewelSkillLevelNext.text = CTools.GetTextByStrID(90098479) + (m_aUiLogic.PetJewelSkill.skillLevel + 1).ToString();
                        }
                        if (m_LabJewelSkillNameNext != null)
                        {
                            m_LabJewelSkillNameNext.text = CTools.GetTextByStrID(skillData.nSkillName);
                        }
                        // The description is an expression template. Binding
                        // caster.diamondskilllevel to the next level makes the preview show
                        // next-level values.
                        string desci1 = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(skillData.nSkillDepict), 1, null, new object[] { "caster.diamondskilllevel", m_aUiLogic.PetJewelSkill.skillLevel + 1 });
                        if (m_LabPetJewelSkillDetailsNext != null)
                        {
                            m_LabPetJewelSkillDetailsNext.text = desci1;
                        }
                    }
                }
                else
                {
                    SetCurLevelData(1);
                    m_objPetJewelSkillNext.SetObjectVisable( false);
                }
            }
            // Runs even when skillData is null, so the table and scroll view are laid out again
            // after the texts change size.
            m_tabJewelSkill.Reposition();
            m_scrollow.ResetPosition();
        }

        void SetCurLevelData(int level)
        {
            if (m_uiPetJewelSkillLevel != null)
            {
                m_uiPetJewelSkillLevel.text = CTools.GetTextByStrID(90098479) + level.ToString();
            }
            if (m_uiPetJewelSkillName != null)
            {
                m_uiPetJewelSkillName.text = CTools.GetTextByStrID(skillData.nSkillName);
            }
            // The same template as the preview, evaluated with caster.diamondskilllevel bound to
            // the level shown here.
            string desci = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(skillData.nSkillDepict), 1, null, new object[] { "caster.diamondskilllevel", level });
            if (m_uiPetJewelSkillDetails != null)
            {
                m_uiPetJewelSkillDetails.text = desci;
            }
        }

        //设置升级
        void SetUpdateState(int id = 0)
        {
            if (m_aUiLogic.IsCanUpdate)
            {
                // Reset before the lookup so that, if this refresh returns early, the tip click
                // cannot show an earlier level's material.
                ItemID = 0;
                bool hasNext = PetConfigData.Get().dic_PetJewelSkills.Count > m_aUiLogic.PetJewelSkill.skillLevel;
                // The cost block and the max-level marker are exclusive: exactly one of them shows
                // for an upgradable skill.
                m_objUpdate.SetObjectVisable(hasNext);
                m_objMaxLevelShow.SetObjectVisable(!hasNext);
                if (hasNext)
                {
                    IdAndIntValue idAndNum = null;
                    // The entry for the current level gives the material item id and the count
                    // needed to reach the next level.
                    if (PetConfigData.Get().dic_PetJewelSkills.ContainsKey(m_aUiLogic.PetJewelSkill.skillLevel))
                    {
                        idAndNum = PetConfigData.Get().dic_PetJewelSkills[m_aUiLogic.PetJewelSkill.skillLevel];
                    }
                    if (idAndNum == null)
                    {
                        // Without a cost entry the upgrade block stays visible with its previous
                        // text and icon, and ItemID stays 0.
                        return;
                    }
                    ItemID = idAndNum.nID;
                    int num = m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(idAndNum.nID, true);
                    if (m_LabItem != null)
                    {
                        // Shows owned over required; for example, 3 owned of 10 needed reads 3/10.
                        m_LabItem.text = string.Concat(num, "/", idAndNum.nValue);
                    }
                    ItemBaseData itemBaseData = null;
                    AData<ItemBaseData>.Dict.TryGetValue(idAndNum.nID, out itemBaseData);
                    if (itemBaseData == null)
                    {
                        // If the item data is missing, the old icon stays, but the count text and
                        // ItemID are already updated.
                        return;
                    }
                    SetIcon(m_sprItemIcon, itemBaseData.icon, null);
                }
            }
            else
            {
                // A skill that cannot be upgraded shows neither the cost block nor the max-level
                // marker.
                m_objUpdate.SetObjectVisable( false);
                m_objMaxLevelShow.SetObjectVisable(false);
            }
        }

        void OnClickClose(GameObject go)
        {
            m_aUiLogic.Close();
        }

        void OnClickUpdate(GameObject go)
        {
            m_aUiLogic.OnClickSendUpdate();
        }

        void OnClickItemTip(GameObject go)
        {
            // Passes the id from the last SetUpdateState, which may be 0.
            m_aUiLogic.OnClickShowItemTip(ItemID);
        }

        void OnClickOpenPetWin(GameObject go)
        {
            m_aUiLogic.OnClickOpenUse();
        }
    }
}
