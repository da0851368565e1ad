/*
 * Shows one item entry in the quick-slot setup list, with its icon, quality background, name,
 * description and count, plus colliders to buy, assign and inspect the item. SetUp stores the
 * model and logic object, fills the text, binds the clicks, then calls SetUpUseItemBtn and
 * UpdateNum so the markers match the item type, the count and the unload flag. The flag that
 * SetUpUseItemBtn stores in m_bUseing is read by every later UpdateNum. A click on the use
 * collider raises EventQuickToUseItem only when the role passes the item's level check. Buy and
 * detail clicks go to the logic object.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 快捷栏面板里面的物品条目
    /// </summary>
    public class UiSetUpQuickToUseItemPanel : UiItemCommonPanelBase
    {
        #region 变量区
        //物品图标
        [SerializeField, Tooltip("物品图标")]
        private RenlabexUISprite m_uiItemIcon = null;

        //物品背景
        [SerializeField, Tooltip("物品背景")]
        private UISprite m_uiItemBg = null;

        //物品数量
        [SerializeField, Tooltip("物品数量")]
        private UILabel m_uiItemNum = null;

        //物品名字
        [SerializeField, Tooltip("物品名字")]
        private UILabel m_uiItemName = null;

        //物品详情
        [SerializeField, Tooltip("物品详情")]
        private UILabel m_uiItemDetails = null;

        //物品添加物品的开关
        [SerializeField, Tooltip("物品添加物品的开关")]
        private GameObject m_objAddSwitch = null;

        //添加物品的碰撞
        [SerializeField, Tooltip("添加物品的碰撞")]
        private GameObject m_objAddItemCollider = null;

        //物品使用的碰撞
        [SerializeField, Tooltip("物品使用的碰撞")]
        private GameObject m_objUseItemCollider = null;

        //物品图标的碰撞
        [SerializeField, Tooltip("物品图标的碰撞")]
        private GameObject m_objItemParamCollider = null;

        //使用和卸下的文本
        [SerializeField, Tooltip("使用和卸下的文本")]
        private UILabel m_uiUseItemLabel = null;

        //无需装备
        [SerializeField, Tooltip("无需装备")]
        private GameObject m_objCantToEquip = null;

        //已装备
        [SerializeField, Tooltip("已装备")]
        private GameObject m_obEquiping = null;

        /// <summary>
        /// 设置快捷栏的代理
        /// </summary>
        public DelegateQuickToUseItem EventQuickToUseItem = null;

        /// <summary>
        /// 设置快捷栏的代理的参数
        /// </summary>
        /// <param name="model">设置快捷栏的数据</param>
        public delegate void DelegateQuickToUseItem(QuickToUseModel model);

        //数据模型
        private QuickToUseModel m_aModel = null;

        //逻辑分布类
        private UiQuickToUesLogic m_iUiLogic = null;
        #endregion
        //使用物品的按钮是否处于“卸下”状态
        private bool m_bUseing;
        #region 方法区

        /// <summary>
        /// 快捷物品使用按钮的数据模型
        /// </summary>
        public QuickToUseModel UseItemModel
        {
            get
            {
                // Returns the model given to the last SetUp call, or null before any SetUp.
                return m_aModel;
            }
        }
        /// <summary>
        /// 条目设置
        /// </summary>
        /// <param name="model">数据模型</param>
        /// <param name="uiLogic">逻辑分布类</param>
        /// <param name="bUseing">使用物品的按钮是否处于“卸下”状态</param>
        public void SetUp(QuickToUseModel model, UiQuickToUesLogic uiLogic, bool bUseing = false)
        {
            // The model and logic are stored before the null-data check, so UpdateNum and
            // UseItemModel already use the new model even when SetUp returns early.
            m_aModel = model;
            m_iUiLogic = uiLogic;
            if (m_aModel.aItemData == null)
            {
                // On this path no listeners, text or markers are updated, so a reused entry keeps
                // its previous display.
                return;
            }
            if (m_uiItemIcon != null)
            {
                SetIcon(m_uiItemIcon, m_aModel.aItemData.icon);
            }

            if (m_uiItemBg != null)
            {
                SetQualityIcon(m_uiItemBg, m_aModel.aItemData.quality);
            }

            if (m_uiItemName != null)
            {
                m_uiItemName.text = m_aModel.aItemData.name;
            }

            if (m_uiItemDetails != null)
            {
                m_uiItemDetails.text = m_aModel.aItemData.desc;
            }

            if (m_objAddItemCollider != null)
            {
                // Only forwards the model to QuickBuyItem. This class never toggles the visibility
                // of this collider.
                UIEventListener.Get(m_objAddItemCollider).onClick = AddQuickToUseItem;
            }

            if (m_objUseItemCollider != null)
            {
                UIEventListener.Get(m_objUseItemCollider).onClick = SetUpQuickToUseItem;
                // This activation is overridden straight after by SetUpUseItemBtn and UpdateNum.
                m_objUseItemCollider.SetActive(m_aModel.nItemCount > 0);
            }

            if (m_objItemParamCollider != null)
            {
                UIEventListener.Get(m_objItemParamCollider).onClick = OnClickItem;
            }
            if (m_uiUseItemLabel != null)
            {
                // The label text comes from a string-table id and does not depend on the model.
                m_uiUseItemLabel.text = CTools.GetTextByStrID(90090523);
            }

            //判断卸载按钮
            SetUpUseItemBtn(bUseing);
            // Runs after SetUpUseItemBtn so the count text, grey icon and use collider reflect the
            // stored unload flag.
            UpdateNum();
        }

        /// <summary>
        /// Example: with a count of 3, a type other than 27 and bUseing set to true, bPos is true,
        /// so the use collider shows and both markers hide. With a count of 0, bPos is false, which
        /// hides the use collider and the equipped marker. A type 27 item shows only the no-equip
        /// marker. This method reads m_aModel, so it must follow a SetUp.
        /// </summary>
        public void SetUpUseItemBtn (bool bUseing = false)
        {
            // Stored so UpdateNum can keep the use collider consistent with this state when the
            // count changes later.
            m_bUseing = bUseing;

            //只有Buff不能装备
            bool bEquip = m_aModel.aItemData == null ? false : m_aModel.aItemData.type == 27;

            // The use and equipped markers need a count above zero and a non-buff item.
            bool bPos = !bEquip && m_aModel.nItemCount > 0;

            

            //是否装备了该物品
            if (m_objUseItemCollider != null)
            {
                //按下快捷栏上的“卸下”按钮。调用此函数
                m_objUseItemCollider.SetActive(bPos && bUseing);
            }

            if (m_obEquiping != null)
            {
                //按下快捷栏上的“已装备”按钮。调用此函数
                m_obEquiping.SetActive(bPos && !bUseing);
            }

            if (m_objCantToEquip != null)
            {
                //buff状态显示“无需装备”
                m_objCantToEquip.SetActive(bEquip);
            }
        }

        /// <summary>
        /// 更新物品数量
        /// </summary>
        public void UpdateNum()
        {
            if (m_objAddSwitch != null)
            {
                // The buy switch appears at a count of zero or below, so a negative count behaves
                // like zero.
                m_objAddSwitch.SetActive((m_aModel.nItemCount <= 0));
            }
            if (m_uiItemNum != null)
            {
                // A count of zero or less shows a blank label rather than "0".
                m_uiItemNum.text = (m_aModel.nItemCount <= 0) ? string.Empty : m_aModel.nItemCount.ToString();
            }
            if (m_uiItemIcon != null)
            {
                m_uiItemIcon.gray = m_aModel.nItemCount <= 0;
            }
            // This uses the same rule as SetUpUseItemBtn, so a count falling to zero hides the use
            // collider. The equipped and no-equip markers are left unchanged here.
            if (m_objUseItemCollider != null)
            {
                //锁定快捷栏上的物品，设置不为空才可用
                m_objUseItemCollider.SetActive(m_bUseing && m_aModel.nItemCount > 0
                    && (m_aModel.aItemData == null || m_aModel.aItemData.type != 27));
            }
        }
        //点击了快捷使用的碰撞
        private void SetUpQuickToUseItem(GameObject go)
        {
            // Both a listener and meeting the item's level limit are needed; failing either shows
            // the notice instead of assigning the item.
            if (EventQuickToUseItem != null
                && CGameMaster.Instance.MoudlePlay.RoleInfo.ComparisonLevel (m_aModel.aItemData.level_limited))
            {
                // The whole model object is passed, and the listener decides where the item is
                // placed.
                EventQuickToUseItem(m_aModel);
            }
            else
            {
                // The same notice appears when no listener is attached, not only when the level
                // check fails.
                CGameMaster.Instance.MoudlePlay.ShowNotice(90094678);

            }
        }
        //点击了添加物品的碰撞
        private void AddQuickToUseItem(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // If no logic object has been set, the click is ignored.
                m_iUiLogic.QuickBuyItem(m_aModel);
            }
        }
        //点击了物品的碰撞
        private void OnClickItem(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // The detail view is left to the logic object, and this entry's own display does
                // not change.
                m_iUiLogic.LookItemDetails(m_aModel);
            }
        }

       
        #endregion
    }
}
