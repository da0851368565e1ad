/*
 * Shows one craftable equipment entry in a list. InitData takes a BingYongEquipData, looks up its
 * item record and fills the icon, quality art, name and up to two property lines. It then totals
 * the material cost per item ID, compares it with the player's current stock and shows either the
 * can-craft marker with a craft count or the not-enough marker. Selection is visual only:
 * SetSelect shows or hides the highlight sprite, and a click on the equip button passes this panel
 * to whoever assigned OnClickEquipItem. Init must run before clicks can arrive, and Release clears
 * the callback.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 兵勇炼装界面中的装备panel
    /// </summary>
    public class UiBingYongEquipCombineItemPanel : NGUIPanelBase
    {
        #region 序列化字段
        [SerializeField, Header("选中Icon，高亮显示")]
        RenlabexUISprite m_sprEquipSelect;

        [SerializeField, Header("装备Icon")]
        UISprite m_sprEquipIcon;

        [SerializeField, Header("装备品质")]
        UISprite m_sprEquipQuality;

        [SerializeField, Header("装备名称")]
        UILabel m_labEquipName;

        [SerializeField, Header("装备属性")]
        UILabel m_labEquipProperty;

        [SerializeField, Header("装备属性2")]
        UILabel m_labEquipProperty2;

        [SerializeField, Header("可合成")]
        GameObject m_objEquipCombine;

        [SerializeField, Header("没有足够的材料")]
        GameObject m_objEquipNoCombine;

        [SerializeField, Header("可合成数量")]
        UILabel m_labEquipCombineNum;

        [SerializeField, Header("宝石点击按钮")]
        GameObject m_objEquipBtn;

        [SerializeField, Tooltip("选择的toggle")]
        UIToggle m_uiSelectToggle;
        #endregion

        #region 字段
        /// <summary>
        /// 要合成装备
        /// </summary>
        public BingYongEquipData EquipStructure = null;

        /// <summary>
        /// Raised with the clicked panel. The designer reads EquipStructure from it.
        /// </summary>
        public delegate void OnClickEquipItemHandle(UiBingYongEquipCombineItemPanel vCombineItem);
        /// <summary>
        /// Single delegate slot that the owner assigns, not an event. Assigning it again replaces
        /// the previous handler. OnClickEquip invokes it and Release sets it back to null.
        /// </summary>
        public OnClickEquipItemHandle OnClickEquipItem = null;

        private ItemBaseData ItemStructure = null;

        /// <summary>
        /// Stays null when UiLogic is missing or is not a UiBingYongEquipCombineLogic, because the
        /// as cast returns null. This class never reads it.
        /// </summary>
        private UiBingYongEquipCombineLogic m_iLogic = null;
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiBingYongEquipCombineLogic;
            }
            // Click handling is attached to the equip button object, not to the toggle.
            ToolsForUI.AddClickEvent(m_objEquipBtn, OnClickEquip);
            if (m_uiSelectToggle != null)
            {
                // Disabled so clicks do not flip it. The highlight is driven only by SetSelect.
                m_uiSelectToggle.enabled = false;
            }
        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // The callback is cleared before base.Release, so the owner's handler is dropped
            // together with this panel.
            OnClickEquipItem = null;
            if (m_iLogic != null)
            {
                m_iLogic = null;
            }
            base.Release();
        }

        /// <summary>
        /// 初始化panel
        /// </summary>
        /// <param name="vData"></param>
        /// <param name="nIndex"></param>
        public void InitData(BingYongEquipData vData, int nIndex)
        {
            // Null data returns at once, leaving EquipStructure and every widget as an earlier
            // bind left them.
            if (vData == null)
            {
                return;
            }
            EquipStructure = vData;
            // When the item ID has no ItemBaseData entry, EquipStructure is still replaced, but no
            // widget changes and the highlight is not reset.
            if (LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(EquipStructure.item_id, out ItemStructure))
            {
                // The icon is set even though the quality sprites are null-checked. This implies
                // the icon sprite is always assigned in the prefab.
                SetIcon(m_sprEquipIcon, ItemStructure.icon);
                if (m_sprEquipQuality != null)
                {
                    SetQualityIcon(m_sprEquipQuality, ItemStructure.quality);
                }
                if (m_sprEquipSelect != null)
                {
                    // The highlight sprite also takes the quality background art, so the selection
                    // frame matches the item's quality.
                    SetQualityBackground(m_sprEquipSelect, ItemStructure.quality);
                }
                m_labEquipName.text = TxtData.GetItemNameFormatedByQuality(ItemStructure.quality, ItemStructure.name);
                // Both lines are blanked first. A null ltProps, a short list or an unknown
                // property ID then leaves the matching line empty instead of showing stale text.
                m_labEquipProperty.text = string.Empty;
                m_labEquipProperty2.text = string.Empty;
                if (EquipStructure.ltProps != null)
                {
                    if (EquipStructure.ltProps.Count > 0)
                    {
                        // Only the first two props are shown. For example, a prop whose clt_show
                        // is Attack with nValue 5 displays as Attack+5.
                        IdAndIntValue property1 = EquipStructure.ltProps[0];
                        PropertyData prop1 = null;
                        if (LiteExtra.AData<PropertyData>.Dict.TryGetValue(property1.nID, out prop1))
                        {
                            m_labEquipProperty.text = prop1.clt_show + "+" + property1.nValue;
                        }
                    }
                    else
                    {
                        m_labEquipProperty.text = string.Empty;
                    }
                    if (EquipStructure.ltProps.Count > 1)
                    {
                        IdAndIntValue property2 = EquipStructure.ltProps[1];
                        PropertyData prop2 = null;
                        if (LiteExtra.AData<PropertyData>.Dict.TryGetValue(property2.nID, out prop2))
                        {
                            m_labEquipProperty2.text = prop2.clt_show + "+" + property2.nValue;
                        }
                    }
                    else
                    {
                        m_labEquipProperty2.text = string.Empty;
                    }
                }

                // Stays false unless some material's owned count is below its total need.
                bool bLackMaterial = false;
                // Per-ID total need, so duplicate cost rows are checked against one owned count.
                Dictionary<int, int> dicByIDGetValue = new Dictionary<int, int>();
                if (EquipStructure.CostItemNeed != null)
                {
                    foreach (ItemNeed info in EquipStructure.CostItemNeed)
                    {
                        if (dicByIDGetValue.ContainsKey(info.nItemDataID))
                        {
                            dicByIDGetValue[info.nItemDataID] += info.nNumber;
                        }
                        else
                        {
                            dicByIDGetValue.Add(info.nItemDataID, info.nNumber);
                        }
                    }
                    // Ends as the number of full crafts the least-available material allows.
                    // Example: own 7 of a need of 3 gives 2. Any single shortfall breaks out
                    // early.
                    int nMaxPminCount = int.MaxValue;
                    foreach (KeyValuePair<int, int> item in dicByIDGetValue)
                    {
                        // One stock query per distinct item ID, made through the game master's
                        // item logic each time the panel is bound. The count therefore reflects
                        // inventory only as of this InitData call.
                        int nowCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(item.Key, true);
                        if (nowCount < item.Value)
                        {
                            // bLackMaterial true means NOT enough material.
                            bLackMaterial = true;
                            nMaxPminCount = 0;
                            break;
                        }
                        else
                        {
                            // Integer division rounds down. With 10 owned and a total need of 4,
                            // nMath is 2. The smallest such quotient across all materials wins.
                            int nMath = nowCount / item.Value;
                            if (nMaxPminCount > nMath)
                            {
                                nMaxPminCount = nMath;
                            }
                        }
                    }
                    // Once a cost list exists, exactly one of the two markers is active.
                    ToolsForUI.FastSetActive(m_objEquipCombine, bLackMaterial == false);
                    ToolsForUI.FastSetActive(m_objEquipNoCombine, bLackMaterial == true);
                    // On an early break this is zero. That label sits beside the not-enough
                    // marker.
                    m_labEquipCombineNum.text = nMaxPminCount.ToString();
                }
                else
                {
                    // A null cost list hides both markers and blanks the count, so the entry shows
                    // no craft status at all.
                    ToolsForUI.FastSetActive(m_objEquipCombine, false);
                    ToolsForUI.FastSetActive(m_objEquipNoCombine, false);
                    m_labEquipCombineNum.text = string.Empty;
                }
                // Every bind clears the highlight. The designer sets it again for the selected
                // item after InitData.
                SetSelect(false);
            }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        /// <param name="bSelect"></param>
        public void SetSelect(bool bSelect)
        {
            // The highlight sprite's active state is the only selection display, because the
            // toggle is disabled in Init.
            ToolsForUI.FastSetActive(m_sprEquipSelect, bSelect);
        }

        /// <summary>
        /// 设置装备的品质显示
        /// </summary>
        /// <param name="background"></param>
        /// <param name="quality"></param>
        private void SetQualityBackground(UISprite background, int quality)
        {
            if (background == null)
            {
                return;
            }
            // Picks the background sprite ID for the quality value and passes it to SetIcon. Each
            // listed quality has its own sprite.
            switch (quality)
            {
                case (int)E_Quality.E_Quality_Green:
                    SetIcon(background, 91202757);
                    break;
                case (int)E_Quality.E_Quality_Blue:
                    SetIcon(background, 91202758);
                    break;
                case (int)E_Quality.E_Quality_Purple:
                    SetIcon(background, 91202759);
                    break;
                case (int)E_Quality.E_Quality_Orange:
                    SetIcon(background, 91202760);
                    break;
                case (int)E_Quality.E_Quality_Gold:
                    SetIcon(background, 91202761);
                    break;
                case (int)E_Quality.E_Quality_BlackGold:
                    SetIcon(background, 91204320);
                    break;
                case (int)E_Quality.E_Quality_Platinum:
                    SetIcon(background, 91204321);
                    break;
                case (int)E_Quality.E_Quality_White:
                // White and any quality not listed share the default background.
                default:
                    SetIcon(background, 91202756);
                    break;
            }
        }

        /// <summary>
        /// 点击装备
        /// </summary>
        /// <param name="vObj"></param>
        private void OnClickEquip(GameObject vObj)
        {
            if (OnClickEquipItem != null)
            {
                // The panel itself is passed, so the handler can read EquipStructure from the
                // entry that was clicked. Clicks are ignored silently while no handler is
                // assigned.
                OnClickEquipItem(this);
            }
        }

    }
}
