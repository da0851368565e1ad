/*
 * Cell for one sendable item in the gift sending list. Init casts UiLogic to UiGiftSendItemsLogic
 * and wires the click target, so it must run before SetData, which reads m_logic. SetData sends
 * the Surface and Gift toggles to NormalGift and the Stuff toggle to MatGift. Both methods store
 * the item so that a click reports it through EventSelect, and both fill the icon with the owned
 * count. NormalGift shows the price and money icon unless the template is an operate-special gift,
 * while MatGift hides the price, the money icon and the plus sign. SetSelected only switches the
 * highlight.
 */
using UnityEngine;
using System;
using RENLABEX;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiGiftSendItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("物品Icon")]
        UiCommonSmallItemPanel itemPanel;

        [SerializeField]
        [Tooltip("价格文本")]
        UILabel priceLabel;

        [SerializeField]
        [Tooltip("货币Table")]
        UITable moneyTable;

        [SerializeField]
        [Tooltip("货币图标")]
        UISprite moneyIcon;

        [SerializeField]
        [Tooltip("魅力值文本")]
        UILabel glamourLabel;

        [SerializeField]
        [Tooltip("好友度文本")]
        UILabel friendlyLabel;

        [SerializeField]
        [Tooltip("选中框")]
        GameObject selectedObj;

        #region UI界面挂点
        [Header("加号按钮，材料页签需隐藏")]
        [SerializeField]
        GameObject addSp;

        #endregion

        #region 事件挂点
        /// <summary>
        /// Invoked with the data last stored by NormalGift or MatGift, which is null until one of
        /// them has run.
        /// </summary>
        public System.Action<GiftSendItemInfo> EventSelect;
        [Header("选中点击事件")]
        [SerializeField]
        GameObject m_clickObj;
        #endregion

        #region 送礼活动相关
        [SerializeField]
        [Header("送礼活动文本")]
        UILabel m_operateGiftLabel;    
        #endregion
        
        /// <summary>
        /// Assigned in Init by an explicit cast, which throws InvalidCastException if UiLogic is a
        /// different logic type.
        /// </summary>
        UiGiftSendItemsLogic m_logic;
        GiftSendItemInfo data;

        #region 事件响应

        public override void Init()
        {
            m_logic = ((UiGiftSendItemsLogic)UiLogic);
            ToolsForUI.AddClickEvent(m_clickObj, OnClickSelect);

            if (itemPanel != null)
            {
                itemPanel.UiLogic = UiLogic;
                itemPanel.AddClickEvent(m_logic.MoudlePlay, m_logic, null, true, BomberUiLogicBase.E_UIWindow_Level.TOP);
            }
            base.Init();
        }

        /// <summary>
        /// Toggle values other than these three leave the cell, including its stored data,
        /// unchanged.
        /// </summary>
        public void SetData(GiftSendItemInfo data, UiGiftSendItemsDesigner.E_Toggle toggleType)
        {
            switch (toggleType)
            {
                case UiGiftSendItemsDesigner.E_Toggle.Surface:
                case UiGiftSendItemsDesigner.E_Toggle.Gift:
                    NormalGift(data);
                    return;
                case UiGiftSendItemsDesigner.E_Toggle.Stuff:
                    MatGift(data);
                    return;
            }
        }

        /// <summary>
        /// 赠送的礼物item内容设定
        /// </summary>
        public void NormalGift(GiftSendItemInfo data)
        {
            this.data = data;

            if (itemPanel != null)
            {
                // When there is no template, allow_binded counts as false; GetItemCount then
                // receives the negation, for example allow_binded true gives GetItemCount(id,
                // false).
                bool isBin = false;
                if (data.GiftTemplate != null)
                {
                    isBin = data.GiftTemplate.allow_binded;
                }

                ItemBaseData itemData;
                // If ItemId is not in ItemBaseData.Dict, the icon is not updated and keeps
                // whatever it showed before.
                if (ItemBaseData.Dict.TryGetValue(data.ItemId, out itemData))
                {
                    itemPanel.SetData(new UiMessageBoxWithItemLogic.ItemDisplayInfo(itemData.iId, 1,
                        m_logic.MoudlePlay.ItemLogic.GetItemCount(itemData.iId, !isBin),
                        UiMessageBoxWithItemLogic.EItemShowType.EIST_Preview,true));
                }
            }

            // A missing template counts as a normal gift, so its price and money icon are still
            // shown.
            bool isSpecialGift = data.GiftTemplate != null && data.GiftTemplate.IsOperateSpecial;
            //货币图标，活动礼物不展示
            CommonDesigner.SetObjectVisable(moneyIcon, !isSpecialGift);

            if (m_operateGiftLabel != null)
            {
                // Special gifts show their activity_gift text in place of a price, and every other
                // gift clears this label.
                m_operateGiftLabel.text = isSpecialGift ? CTools.GetTextByStrID(data.GiftTemplate.activity_gift) : string.Empty;
            }

            if (priceLabel != null)
            {
                priceLabel.text = isSpecialGift ? string.Empty : data.Price.ToString();
            }

            //处理魅力值
            if(data.GiftTemplate != null && !data.GiftTemplate.IsOperateSpecial)
            {
                if(glamourLabel != null)
                {
                    // A charm_receiver of 0 or less still produces the formatted text, with an
                    // empty string as its argument.
                    glamourLabel.text = CTools.GetTextByStrID(90161804, (data.GiftTemplate.charm_receiver > 0) ? data.GiftTemplate.charm_receiver.ToString() : string.Empty);
                }
                if(friendlyLabel != null)
                {
                    friendlyLabel.text = CTools.GetTextByStrID(90161805, (data.GiftTemplate.add_value_friend > 0) ? data.GiftTemplate.add_value_friend.ToString() : string.Empty);
                }
            }
            else
            {
                if (glamourLabel != null)
                {
                    glamourLabel.text = string.Empty;
                }
                if (friendlyLabel != null)
                {
                    friendlyLabel.text = string.Empty;
                }
            }

            // moneyIcon and priceLabel must be assigned here because their gameObject is read
            // directly. The price object stays active even for special gifts, whose price text is
            // empty.
            CTools.SetActive(moneyIcon.gameObject, !isSpecialGift);
            CTools.SetActive(priceLabel.gameObject, true);
            CTools.SetActive(addSp, true);
        }

        /// <summary>
        /// 赠送的材料item
        /// </summary>
        public void MatGift(GiftSendItemInfo data)
        {
            // Unlike NormalGift, this shows charm and friendship whenever a template exists,
            // whatever IsOperateSpecial says, and it leaves the operate label and the price text
            // as they were.
            this.data = data;
            if(itemPanel != null)
            {
                bool isBin = false;
                if (data.GiftTemplate != null)
                {
                    isBin = data.GiftTemplate.allow_binded;
                }
                ItemBaseData itemData;
                if (ItemBaseData.Dict.TryGetValue(data.ItemId, out itemData))
                {
                    itemPanel.SetData(new UiMessageBoxWithItemLogic.ItemDisplayInfo(itemData.iId, 1, 
                        m_logic.MoudlePlay.ItemLogic.GetItemCount(itemData.iId,!isBin), 
                        UiMessageBoxWithItemLogic.EItemShowType.EIST_Preview,true));
                }
            }

            //处理魅力值
            if (data.GiftTemplate != null)
            {
                if (glamourLabel != null)
                {
                    glamourLabel.text = CTools.GetTextByStrID(90161804, (data.GiftTemplate.charm_receiver > 0) ? data.GiftTemplate.charm_receiver.ToString() : string.Empty);
                }
                if (friendlyLabel != null)
                {
                    friendlyLabel.text = CTools.GetTextByStrID(90161805, (data.GiftTemplate.add_value_friend > 0) ? data.GiftTemplate.add_value_friend.ToString() : string.Empty);
                }
            }
            else
            {
                if (glamourLabel != null)
                {
                    glamourLabel.text = string.Empty;
                }
                if (friendlyLabel != null)
                {
                    friendlyLabel.text = string.Empty;
                }
            }

            // Materials show no cost at all, so the money icon, the price and the plus button are
            // all hidden.
            CTools.SetActive(moneyIcon.gameObject, false);
            CTools.SetActive(priceLabel.gameObject, false);
            CTools.SetActive(addSp, false);
        }


        /// <summary>
        /// Only the highlight changes here; EventSelect is not raised.
        /// </summary>
        public void SetSelected(bool selected)
        {
            if (selectedObj != null)
                selectedObj.SetActive(selected);
        }

        void OnClickSelect(GameObject go)
        {
            if (EventSelect != null)
                EventSelect(data);
        }

        #endregion
    }
}
