/*
 * Drives the team rename panel: on show it clears the name input, wires confirm and cancel, and
 * shows the rename item's icon, quality frame and an owned/needed count taken from its logic
 * object. The count is read again whenever the logic raises its item update event, which Init
 * subscribes to and Release unsubscribes from. The owned count stored by that refresh is what the
 * confirm button checks before it sends the typed name to the logic. Tapping the item icon or the
 * plus button opens an item tips panel for that item.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 设置龙曦团名字
    /// </summary>
    public class UiSetDragonTeamNameDesigner : NGUIDesignerBase
    {

        /// <summary>
        /// 显示名字
        /// </summary>
        [SerializeField]
        [Tooltip("显示名字")]
        private UILabel m_uiShowName;

        /// <summary>
        /// 要修改的名字
        /// </summary>
        [SerializeField]
        [Tooltip("要修改的名字")]
        private UIInput m_uiSetName;


        /// <summary>
        /// 改名卡的图片
        /// </summary>
        [SerializeField]
        [Tooltip("改名卡的图片")]
        private UISprite m_uiItemIcon;

        /// <summary>
        /// 使用数量的文本
        /// </summary>
        [SerializeField]
        [Tooltip("使用数量的文本")]
        private UILabel m_uiUseNum;

        /// <summary>
        /// 改名使用Item的背景
        /// </summary>
        [SerializeField]
        [Tooltip("使用物品的背景")]
        private UISprite m_uiItemBg;

        [SerializeField]
        [Tooltip("添加物品的 + 号")]
        private GameObject m_btnAddItem;

        /// <summary>
        /// 确认按钮
        /// </summary>
        [SerializeField]
        [Tooltip("确认")]
        private GameObject m_uiConfirm;

        /// <summary>
        /// 取消按钮
        /// </summary>
        [SerializeField]
        [Tooltip("取消")]
        private GameObject m_uiClose;


        [SerializeField]
        [Tooltip("物品TAG标识")]
        private UISprite m_uiSpriteTag;


        /// <summary>
        /// Item table entry for the rename item, set by SetUpIconAndNum. It stays null when the
        /// lookup fails, and then taps on the icon and on the plus button do nothing.
        /// </summary>
        private ItemBaseData m_aItemData;
        /// <summary>
        /// 需要使用材料的数量
        /// </summary>
        private ItemNeed aUseItemData = null;
        /// <summary>
        /// 玩家拥有的改名卡的数量
        /// </summary>
        private int m_nItemNum = 0;


        /// <summary>
        /// 我的宗派团队数据
        /// </summary>
        private MyDragonGroupMajorInfo m_aMyDragonTeamModel = null;

        /// <summary>
        /// 改名逻辑
        /// </summary>
        private UiSetDragonTeamNameLogic m_iUiLogic = null;



        /// <summary>
        /// Tips panel logic created on the first tap and shared by OnClickUseItem and AddItem.
        /// </summary>
        private UiItemTipsLogic m_aItemTipsLogic;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiSetDragonTeamNameLogic;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateUseItemNum += UpdateUseItemNum;
            }

            base.Init();
        }

        public void SetTag(ItemBaseData item)
        {
            if (m_uiSpriteTag == null)
                return;

            // The corner tag is hidden when there is no item or its corner_icon_id is zero or
            // negative. Otherwise it is shown with that sprite.
            if (item == null || item.corner_icon_id <= 0)
            {
                CTools.SetActive(m_uiSpriteTag.gameObject, false);
                return;
            }

            CTools.SetActive(m_uiSpriteTag.gameObject, true);
            SetIcon(m_uiSpriteTag, item.corner_icon_id);
        }

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateUseItemNum -= UpdateUseItemNum;
            }

            base.Release();
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                SetUp(m_iUiLogic.DragonGroupMajorInfo);
            }
            base.ShowFinished();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void SetUp(MyDragonGroupMajorInfo aModel)
        {
            // A null record leaves the panel untouched, including its buttons.
            if (aModel == null)
                return;

            m_aMyDragonTeamModel = aModel;

            if(m_uiSetName != null)
            {
                m_uiSetName.value = string.Empty;
            }

            if (m_uiConfirm != null)
            {
                UIEventListener.Get(m_uiConfirm).onClick = ConfirmSetName;
            }

            if (m_uiClose != null)
            {
                UIEventListener.Get(m_uiClose).onClick = CloseSetName;
            }

            SetUpIconAndNum();
        }

        /// <summary>
        /// 更新使用Item数量
        /// </summary>
        private void UpdateUseItemNum()
        {
            // The needed item is fetched here if it is not yet known, so an event that arrives
            // before SetUpIconAndNum can still draw. With no need data nothing is drawn.
            if (aUseItemData == null)
            {
                aUseItemData = m_iUiLogic.UseItem;
            }
            if (aUseItemData == null)
            {
                return;
            }

            int itemId = aUseItemData.nItemDataID;
            int useItemNum = aUseItemData.nNumber;

            // The owned count is cached for ConfirmSetName, so its check uses the number from the
            // latest refresh.
            m_nItemNum = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemId, true);
            // Builds owned/needed with NGUI colour tags: red with the plus button shown when the
            // player has too few, green with it hidden otherwise. For example, owning 0 of 1 gives
            // [ff0000]0[-]/1.
            string needFormat = "{0}/" + useItemNum;

            string itemNum = null;
            if (m_nItemNum < useItemNum)
            {
                itemNum = "[ff0000]" + m_nItemNum + "[-]";
                if (m_btnAddItem != null)
                {
                    m_btnAddItem.SetActive(true);
                }
            }
            else
            {
                itemNum = "[1ff634]" + m_nItemNum + "[-]";
                if (m_btnAddItem != null)
                {
                    m_btnAddItem.SetActive(false);
                }
            }

            // These handlers are reassigned on each refresh, and assigning replaces the old one,
            // so they do not pile up.
            if (m_btnAddItem != null)
            { 
                UIEventListener.Get(m_btnAddItem).onClick = AddItem;
            }

            if (m_uiItemIcon != null)
            {
                UIEventListener.Get(m_uiItemIcon.gameObject).onClick = OnClickUseItem;
            }

            if (m_uiUseNum != null)
            {
                m_uiUseNum.text = string.Format(needFormat, itemNum);
            }
        }

        /// <summary>
        /// 设置显示数字
        /// </summary>
        private void SetUpIconAndNum()
        {
            if (m_iUiLogic != null)
            {
                aUseItemData = m_iUiLogic.UseItem;
                if (aUseItemData == null)
                {
                    return;
                }

                // Clearing before the lookup means a missing table entry leaves m_aItemData null
                // instead of an earlier item.
                m_aItemData = null;
                if (AData<ItemBaseData>.Dict.TryGetValue(
                    aUseItemData.nItemDataID, out m_aItemData))
                {
                    SetIcon(m_uiItemIcon, m_aItemData.icon);
                    SetQualityIcon(m_uiItemBg, m_aItemData.quality);
                }

                // The count is drawn even when the table lookup fails.
                UpdateUseItemNum();
            }   
        }

        /// <summary>
        /// 打开道具面板
        /// </summary>
        private void OnClickUseItem(GameObject go)
        {
            if (m_aItemData != null)
            {
                if (m_aItemTipsLogic == null)
                {
                    m_aItemTipsLogic = new UiItemTipsLogic(m_iUiLogic.MoudlePlay);
                }

                m_aItemTipsLogic.OpenWithItemData(m_aItemData, m_iUiLogic);
            }
        }

        /// <summary>
        /// 增加物品
        /// </summary>
        private void AddItem(GameObject go)
        {
            if (m_aItemData != null)
            {
                if (m_aItemTipsLogic == null)
                {
                    m_aItemTipsLogic = new UiItemTipsLogic(m_iUiLogic.MoudlePlay);
                }

                // Opens the same tips panel as an icon tap but passes extra flag arguments to
                // OpenWithItemData.
                m_aItemTipsLogic.OpenWithItemData(m_aItemData, m_iUiLogic, null, false, false, true, false);
            }
        }

        /// <summary>
        /// 确认修改
        /// </summary>
        private void ConfirmSetName(GameObject go)
        {
            if (aUseItemData == null || m_iUiLogic == null)
            {
                return;
            }

            // Shows notice 90090148 and sends nothing when fewer items are owned than needed. The
            // typed name, even an empty one, is passed to the logic as it is.
            if (aUseItemData.nNumber > m_nItemNum)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90090148);
                return;
            }


            if (m_uiSetName != null)
            {
                m_iUiLogic.SetUpName(m_uiSetName.value);
            }
        }

        /// <summary>
        /// 关闭修改
        /// </summary>
        private void CloseSetName(GameObject go)
        {
            // Closing goes through the logic object, not through this designer.
            if (m_iUiLogic != null)
                m_iUiLogic.Close();
        }
    }
}
