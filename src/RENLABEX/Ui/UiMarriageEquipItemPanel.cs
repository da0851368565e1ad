/*
 * Shows one marriage equipment slot in a list. SetUp stores the slot's MarryEquipInfo and click
 * callback, fills the part name, strengthen text, icon, quality frame and lock, and then refreshes
 * the selection toggle, red point and combat power label. Those three refresh methods read the
 * logic cached in Init and the stored info, so SetUp must run before any of them is called alone.
 * Clicks on the collider reach the owner through the stored delegate, which Release drops.
 */
using UnityEngine;
namespace RENLABEX.Ui
{

    public class UiMarriageEquipItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("部位名称")]
        UILabel partName;
        [SerializeField, Tooltip("选中框")]
        UIToggle selectedObj;
        [SerializeField, Tooltip("强化等级")]
        UILabel strengthenLevel;
        [SerializeField, Tooltip("物品图标")]
        UISprite itemIcon;
        [SerializeField, Tooltip("物品品质框")]
        UISprite qualityIcon;
        [SerializeField, Tooltip("锁")]
        GameObject lockIcon;
        [SerializeField, Tooltip("背景图片")]
        UISprite background;

        [SerializeField, Header("强化特效")]
        public UiEffectLoadPanel m_uiEffectLoadPanel;

        [SerializeField, Tooltip("点击碰撞")]
        GameObject m_aCollider;

        [SerializeField, Header("红点")]
        public GameObject uiRedPointObj;
        [SerializeField, Tooltip("战斗力文字")]
        UILabel uiGSValueLabel;

        /// <summary>
        /// Cast from UiLogic in Init, so it is null if the panel's logic is of another type; the
        /// refresh methods call it without a check.
        /// </summary>
        UiMarriageEquipLogic m_iLogic;
        MarryEquipInfo marryEquipInfo;
        public delegate void DelegateClick(MarryEquipInfo equipInfo, UiMarriageEquipItemPanel panel);
        DelegateClick m_aEvent;

        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiMarriageEquipLogic;
            ToolsForUI.AddClickEvent(m_aCollider, OnClick);
        }

        public override void Release()
        {
            m_aEvent = null;
            if (m_uiEffectLoadPanel != null)
                m_uiEffectLoadPanel.Release();
            base.Release();
        }

        public void SetUp(MarryEquipInfo equipInfo, DelegateClick dl)
        {
            // A null info leaves the previous info, callback and display untouched.
            if (equipInfo == null)
                return;
            marryEquipInfo = equipInfo;
            m_aEvent = dl;

            if (partName != null)
            {
                partName.text = CTools.GetTextByStrID(equipInfo.CMarryEquipBoxData.name);
            }

            //强化等级
            if (strengthenLevel != null)
            {
                if (equipInfo.CMarryEqupStrengthenData == null)
                    strengthenLevel.text = CTools.GetTextByStrID(90200896, 0);
                else
                {
                    if (equipInfo.GetCurMarryEquipType() == RENLABEX.Game.MarryEquipUpType.UPLEVEL)
                        strengthenLevel.text = CTools.GetTextByStrID(90200896, equipInfo.CMarryEqupStrengthenData.grade_id, equipInfo.CMarryEqupStrengthenData.level);
                    else
                    {
                        // For a type other than UPLEVEL, level 10 is shown as the next grade at
                        // level 0, so grade_id 2 at level 10 displays as grade 3, level 0; any
                        // other level shows grade and level as stored.
                        if (equipInfo.CMarryEqupStrengthenData.level == 10)
                        {
                            int grade = equipInfo.CMarryEqupStrengthenData.grade_id + 1;
                            strengthenLevel.text = CTools.GetTextByStrID(90200896, grade, 0);
                        }
                        else
                            strengthenLevel.text = CTools.GetTextByStrID(90200896, equipInfo.CMarryEqupStrengthenData.grade_id, equipInfo.CMarryEqupStrengthenData.level);
                    }
                }
            }

            if (itemIcon != null)
            {
                SetIcon(itemIcon, equipInfo.CMarryEquipBoxData.icon);
            }

            //品质
            if (qualityIcon != null)
            {
                SetQualityIcon(qualityIcon, equipInfo.CMarryEquipBoxData.quality);
            }

            //锁的部分
            if (lockIcon != null)
            {
                // The lock icon is hidden when BLockEquip returns true for this id and shown when
                // it returns false.
                if (m_iLogic.BLockEquip(equipInfo.MarryEquipId))
                    CTools.SetActive(lockIcon, false);
                else
                    CTools.SetActive(lockIcon, true);
            }
            SetToggle();
            ReSetRedPoint();
            ShowGsValue();
        }

        void OnClick(GameObject go)
        {
            if (m_aEvent != null)
                m_aEvent(marryEquipInfo, this);
        }

        public void ReSetRedPoint()
        {
            // Hidden first so a panel reused for another slot does not keep an old red point; it
            // is shown again only when the logic reports that a level or grade up is possible.
            CTools.SetActive(uiRedPointObj, false);
            if (uiRedPointObj != null)
                if (m_iLogic.CanLevelUpOrGradeUp(marryEquipInfo))
                    CTools.SetActive(uiRedPointObj, true);
        }

        public void SetToggle()
        {
            // Cleared first, then set only when this slot's id matches the logic's SelectEquipId,
            // so calling this on every item leaves only matching items selected.
            if (selectedObj != null)
                selectedObj.Set(false);
            if (m_iLogic.SelectEquipId == marryEquipInfo.MarryEquipId)
            {
                if (selectedObj != null)
                    selectedObj.Set(true);
            }
        }

        public void PlayEffect(int equipId)
        {
            // Callers can pass the same id to every item, and only the matching one activates its
            // effect.
            if (marryEquipInfo != null)
                if (equipId == marryEquipInfo.MarryEquipId)
                {
                    m_uiEffectLoadPanel.SetActive(true);
                }
        }

        public void ShowGsValue()
        {
            if (uiGSValueLabel != null && marryEquipInfo != null)
            {
                // The value is fetched by id on each call, so calling this again after a
                // strengthen updates the label.
                int gsValue = m_iLogic.GetCurEquipGS(marryEquipInfo.MarryEquipId);
                uiGSValueLabel.text = CTools.GetTextByStrID(90201022, gsValue);
            }
        }
    }
}
