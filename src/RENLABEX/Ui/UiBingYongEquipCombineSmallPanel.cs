/*
 * Shows one material slot in the equipment combine view. SetItem looks up the item's config row by
 * ID and fills in the icon, quality and count. A shortfall is marked by a red count and a visible
 * plus sign. The same flag decides what a click on the slot does, choosing between two tip-opening
 * calls on the combine logic. That logic is only resolved in Init, so Init has to run before the
 * click handler can act.
 */
using RENLABEX.Data;
using RENLABEX.Ui;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 兵勇装备合成界面 小物品格子
    /// </summary>
    class UiBingYongEquipCombineSmallPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("装备材料Icon")]
        private UISprite m_sprEquipIcon = null;
        [SerializeField, Tooltip("装备材料品质")]
        private UISprite m_sprEquipQuality = null;
        [SerializeField, Tooltip("装备数量不足加号")]
        private GameObject m_objAdd = null;
        [SerializeField, Tooltip("装备材料数量")]
        private UILabel m_labEquipNum = null;
        [SerializeField, Tooltip("点击增加按钮")]
        private GameObject m_objAddBtn = null;
        private ItemBaseData m_itemBaseData = null;
        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay = null;

        /// <summary>
        /// Copied from SetItem's bOk, the same flag that hides the plus sign and colours the count
        /// white; OnClickEquip reads it to pick which tip call to make.
        /// </summary>
        private bool bShow; //true则展示详情

        private UiBingYongEquipCombineLogic m_iLogic;

        public override void Init()
        {
            base.Init();
            if (this.UiLogic != null)
            {
                // The as-cast leaves m_iLogic null if UiLogic is some other logic type, and
                // OnClickEquip relies on this field in both branches.
                m_iLogic = this.UiLogic as UiBingYongEquipCombineLogic;
            }
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// 设置装备图标
        /// </summary>
        /// <param name="nItemID">装备ID</param>
        /// <param name="nShowNum">显示数量</param>
        /// <param name="bOk"></param>
        public void SetItem(int nItemID, int nShowNum, bool bOk)
        {
            bShow = bOk;

            // The click handler is bound on every SetItem call and before the config lookup, so
            // the button responds even when the ID is not found.
            ToolsForUI.AddClickEvent(m_objAddBtn, OnClickEquip);
            //通过ID来获取装备配置表数据
            if (ItemBaseData.Dict.TryGetValue(nItemID, out m_itemBaseData))
            {
                // A missed lookup sets m_itemBaseData to its default null and leaves the icon,
                // quality, plus sign and count exactly as an earlier call set them.
                SetIcon(m_sprEquipIcon, m_itemBaseData.icon);
                if (m_sprEquipQuality != null)
                {
                    SetQualityIcon(m_sprEquipQuality, m_itemBaseData.quality);
                }
                ToolsForUI.FastSetActive(m_objAdd, !bOk); //是否展示+号按钮
                if (m_labEquipNum != null)
                {
                    m_labEquipNum.text = nShowNum.ToString();

                    // Example: SetItem(id, 3, false) shows "3" in red with the plus sign visible;
                    // with bOk true the same count is white and the plus sign hidden.
                    if (bOk)
                        m_labEquipNum.color = Color.white;
                    else
                        m_labEquipNum.color = Color.red;
                }
            }
        }

        /// <summary>
        /// 点击装备小icon打开tips
        /// </summary>
        /// <param name="vObj"></param>
        private void OnClickEquip(GameObject vObj)
        {
            if (bShow)
            {
                // Passes the cached config row straight through, with the same trailing flags as
                // the other branch.
                m_iLogic.OnOpenItemTips(m_itemBaseData, m_iLogic, null, false, false, true);
            }
            else
            {
                ItemBaseData item;
                // Re-reads the row by the cached item's iId, so this branch only opens tips when
                // an earlier SetItem found the item.
                if (m_itemBaseData != null && ItemBaseData.Dict.TryGetValue(m_itemBaseData.iId, out item))
                {
                    m_iLogic.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(item, m_iLogic, null, false, false, true);
                }
            }
        }

    }

}
