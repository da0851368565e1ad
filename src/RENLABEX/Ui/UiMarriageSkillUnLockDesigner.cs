/*
 * Confirmation dialog for unlocking a position with an item. On ShowFinished it shows the first
 * entry of the slot's UnLockItem list as an item panel, with the item's name and a cost tip. The
 * unlock button compares the owned count with the cost and either sends the unlock and closes, or
 * opens the item-source tip. The cancel and close buttons both just close.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiMarriageSkillUnLockDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("道具物品")]
        public UiCommonSmallItemPanel m_SmallItemGoods;
        [SerializeField]
        [Tooltip("道具名字")]
        public UILabel m_SmallItemName;
        [SerializeField]
        [Tooltip("消耗道具提示")]
        public UILabel m_labUnLockTip;
        [SerializeField]
        [Tooltip("解锁按钮")]
        public GameObject m_objUnLock;
        [SerializeField]
        [Tooltip("取消按钮")]
        public GameObject m_objFalse;
        [SerializeField]
        [Tooltip("关闭按钮")]
        public GameObject m_objClose;

        UiMarriageSkillUnLockLogic m_uiLogic;
        /// <summary>
        /// The first UnLockItem entry, set by SetAllData. The unlock button does nothing while this
        /// is null.
        /// </summary>
        IdAndIntValue CostNeed;
        ItemBaseData goodsData;

        public override void Init()
        {
            if (m_SmallItemGoods != null)
            {
                // The item panel needs UiLogic before its own Init.
                m_SmallItemGoods.UiLogic = base.UiLogic;
                m_SmallItemGoods.Init();
            }

            m_uiLogic = UiLogic as UiMarriageSkillUnLockLogic;
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objUnLock, OnClickUnLock);
            ToolsForUI.AddClickEvent(m_objFalse, OnClickClose);

            base.Init();
        }

        public override void ShowFinished()
        {
            // Fills the data before the base class finishes showing.
            SetAllData();
            base.ShowFinished();

        }

        public override void Release()
        {
            if (m_SmallItemGoods != null)
            {
                m_SmallItemGoods.Release();
            }
            CostNeed = null;
            goodsData = null;
            base.Release();
        }

        void SetAllData()
        {
            if (m_uiLogic.SkillInfo.skillData == null) { return; }
            if (m_SmallItemGoods !=null && m_uiLogic.SkillInfo.skillData.UnLockItem != null)
            {
                // Only index 0 is read, and any further cost entries are ignored.
                CostNeed = m_uiLogic.SkillInfo.skillData.UnLockItem[0];
                m_SmallItemGoods.SetData(CostNeed.nID, CostNeed.nValue);
            }
            // Cleared on each call. If CostNeed is null or the item record is missing, the method
            // returns and the name and tip labels are not written.
            goodsData = null;
            if (CostNeed == null) { return; }
            AData<ItemBaseData>.Dict.TryGetValue(CostNeed.nID, out goodsData);
            if (goodsData == null) { return; }
            if (m_SmallItemName != null)
            {
                m_SmallItemName.text = goodsData.name;
            }
            if (m_labUnLockTip != null)
            {
                m_labUnLockTip.text = CTools.GetTextByStrID(90200883,
                    CostNeed.nValue, goodsData.name);
            }
        }
        /// <summary>
        /// 点击解锁按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickUnLock(GameObject go)
        {
            // With enough items the unlock is sent and the dialog closes. Otherwise the item
            // source tip opens for the missing item and amount. Nothing happens when CostNeed is
            // null.
            if (CostNeed == null) { return; }
            var count = m_uiLogic.m_iMoudlePlay.ItemLogic.GetItemCount(CostNeed.nID);
            // For example, with a cost of 3, owning 3 sends the unlock and closes, while owning 2
            // opens the source tip for that item ID with amount 3.
            if (count >= CostNeed.nValue)
            {
                m_uiLogic.SendUnLockMsg();
                OnClickClose(null);
            }
            else
            {
                m_uiLogic.m_iMoudlePlay.OpenUiForType(E_UIForType.ItemWayTip, CostNeed.nID, CostNeed.nValue);
            }
        }
        /// <summary>
        /// 点击关闭界面
        /// </summary>
        /// <param name="go"></param>
        void OnClickClose(GameObject go)
        {
            // The close and cancel buttons both come here, as does a successful unlock.
            m_uiLogic.Close();
        }
    }
}
