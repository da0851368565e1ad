/*
 * Shows one required item as an icon and an owned/required count, and flags a shortfall with an
 * add marker. Clicking it opens item tips. Init must run first, because it fetches the shared
 * UISecondJobLogic through an as cast that yields null for any other logic type. InitData then
 * looks the item up and fills the row. OnShowTips subscribes a bag-update handler that refreshes
 * the count once and then removes itself. Release also removes that handler, which C# allows even
 * when it is not subscribed.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 异能属性UI队列Item
    /// </summary>
    public class UIDegreeRaisingItemPanel : NGUIPanelBase
    {
        //--物品图标
        [SerializeField]
        [Header("物品图标")]
        UISprite m_ItemIcon;
        //--物品数量
        [SerializeField]
        [Header("物品数量")]
        UILabel m_ItemNum;
        //--物品增加
        [SerializeField]
        [Header("物品增加")]
        UISprite m_ItemAdd;
        //--Tips的触发物体
        [SerializeField]
        [Header("Tips的触发物体")]
        GameObject m_TipsBtn;

        ItemBaseData ItemData;
        UISecondJobLogic SecondeLogic;
        //--物品数量
        int ItemNum;
        public IdAndIntValue KeyValueItem;

        public override void Init()
        {
            SecondeLogic = this.UiLogic as UISecondJobLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            SecondeLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= RefreshBookInfo;
            base.Release();
        }
        /// <summary>
        /// 初始化Item数据
        /// </summary>
        /// <param name="vKeyValue">KeyValue.</param>
        public void InitData(IdAndIntValue vKeyValue)
        {
            // A null pair leaves the row untouched, including whatever item it showed before.
            if (vKeyValue == null)
            {
                return;
            }
            KeyValueItem = vKeyValue;
            // If the id is missing from the item table, KeyValueItem is still replaced, but the
            // icon, count and tips click are not set.
            if (LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(KeyValueItem.nID, out ItemData))
            {
                this.SetIcon(m_ItemIcon, ItemData.icon);
                SetItemCount();
                if (m_TipsBtn != null)
                {
                    m_TipsBtn.AddClickEvent(OnShowTips);
                }
            }
        }
        /// <summary>
        /// 当前物品的数量
        /// </summary>
        void SetItemCount()
        {
            // Any missing link in the logic chain leaves the count label unchanged.
            if (SecondeLogic == null)
            {
                return;
            }
            if (SecondeLogic.MoudlePlay == null)
            {
                return;
            }
            if (SecondeLogic.MoudlePlay.ItemLogic == null)
            {
                return;
            }
            ItemNum = SecondeLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(KeyValueItem.nID);
            // Owned count against required count: owning 3 of a required 5 shows "3/5" and the add
            // marker below; owning 5 or more hides the marker.
            m_ItemNum.text = ItemNum + "/" + KeyValueItem.nValue;
            if (m_ItemAdd == null)
            {
                return;
            }
            if (ItemNum < KeyValueItem.nValue)
            {
                CommonDesigner.SetObjectVisable(m_ItemAdd.gameObject, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_ItemAdd.gameObject, false);
            }
        }
        /// <summary>
        /// 当当前物品数量发生变化时
        /// </summary>
        /// <param name="bagInfo">Bag info.</param>
        /// <param name="eType">E type.</param>
        void RefreshBookInfo(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // One-shot: after the first bag update the handler unsubscribes, so later changes are
            // picked up only after the tips are opened again.
            SetItemCount();
            SecondeLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= RefreshBookInfo;
        }
        /// <summary>
        /// 独立Tips
        /// </summary>
        /// <param name="pObj">P object.</param>
        void OnShowTips(GameObject pObj)
        {
            UiItemTipsLogic vLogic = new UiItemTipsLogic(SecondeLogic.MoudlePlay);
            vLogic.OpenWithItemData(ItemData, SecondeLogic, null, false, false);
            // Subscribed only while tips are open, so a bag change made from the tips refreshes
            // this count; an earlier subscription is removed first, so a second click keeps one.
            SecondeLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= RefreshBookInfo;
            SecondeLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += RefreshBookInfo;
        }
    } 
}
