/*
 * One entry in a quick-use item list: it shows an item's icon, quality background, name,
 * description and count, and lets the player buy, use or inspect it. SetUp stores the model and
 * the logic, subscribes UpdateNum to the logic's item-count event, fills the display and binds
 * three colliders. UpdateNum then shows either the add collider or the use collider, depending on
 * whether any items are left. The use collider listens to presses: a press uses the item once at
 * once and starts a timer that keeps using it while the count stays above zero, and releasing the
 * press stops the timer. Buy, use and detail requests are all handed to UiQuickToUesLogic with the
 * model, and Release unsubscribes and stops the timer.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 快捷使用物品面板
    /// </summary>
    public class UiQuickToUseItemPanel : UiItemCommonPanelBase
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

        //物品的碰撞
        [SerializeField, Tooltip("物品的碰撞")]
        private GameObject m_objItemParamCollider = null;

        //物品使用的碰撞
        [SerializeField, Tooltip("物品使用的碰撞")]
        private GameObject m_objUseItemCollider = null;

        //使用和卸下的文本
        [SerializeField, Tooltip("使用和卸下的文本")]
        private UILabel m_uiUseItemLabel = null;

        //使用物品不足的开关
        [SerializeField, Tooltip("使用物品不足的开关")]
        private GameObject m_uiUseItemLack = null;

        //数据模型
        private QuickToUseModel m_aModel = null;

        //逻辑分布类
        private UiQuickToUesLogic m_iUiLogic = null;

        /// <summary>
        /// This panel owns the timer; it is reused for every press and stopped on release of the
        /// press and in Release.
        /// </summary>
        private TimeCallBack.Timer m_uiPressTimer = new TimeCallBack.Timer();

        /// <summary>
        /// The delay passed to the press timer when a press starts.
        /// </summary>
        private float m_floPressTime = 0.2f;
        #endregion

        #region 方法区
        /// <summary>
        /// 条目设置
        /// </summary>
        /// <param name="model">数据模型</param>
        /// <param name="uiLogic">逻辑分布类</param>
        public void SetUp(QuickToUseModel model, UiQuickToUesLogic uiLogic)
        {
            // The model and logic are stored even when the item data is missing, so UpdateNum and
            // UpdateCount can still read the model later.
            m_aModel = model;
            m_iUiLogic = uiLogic;
            // Without item data, no event is subscribed and no collider is bound, so the entry
            // keeps its prefab state.
            if (m_aModel.aItemData == null)
            {
                return;
            }
            // Removing before adding keeps one subscription when SetUp is called again with the
            // same logic.
            m_iUiLogic.EventUpdateItemNum -= UpdateNum;

            m_iUiLogic.EventUpdateItemNum += UpdateNum;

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
                UIEventListener.Get(m_objAddItemCollider).onClick = OnClickAddItem;
            }

            if (m_objUseItemCollider != null)
            {
                // The use collider is bound to onPress instead of onClick, so holding it can use
                // items again and again.
                UIEventListener.Get(m_objUseItemCollider).onPress = OnClickUse;

            }

            if (m_objItemParamCollider != null)
            {
                UIEventListener.Get(m_objItemParamCollider).onClick = OnClickItem;
            }
            // The count display and the collider states are set last, from the current model.
            UpdateNum();
        }

        public override void Release()
        {
            // The event is unsubscribed and the timer stopped, so no update or repeated use
            // reaches this panel after release.
            base.Release();
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateItemNum -= UpdateNum;
            }
            TimeCallBack.StopAllSelf(m_uiPressTimer);
            // Clearing the logic makes the buy, use and detail handlers do nothing afterwards.
            m_iUiLogic = null;
        }
        /// <summary>
        /// 更新物品数量
        /// </summary>
        public void UpdateNum()
        {
            //是否有该物品
            var bHave = m_aModel.nItemCount > 0;
            // With a count of 0 the label is empty, the icon is grey, the lack marker and add
            // collider are shown and the use collider is hidden; with 3 the label reads 3 and only
            // the use collider is shown.
            if (m_uiItemNum != null)
            {
                m_uiItemNum.text = bHave ? m_aModel.nItemCount.ToString() : string.Empty;
            }
            if (m_uiItemIcon != null)
            {
                m_uiItemIcon.gray = !bHave;
            }
            if (m_uiUseItemLack != null)
            {
                m_uiUseItemLack.SetActive(!bHave);
            }
            if (m_objAddItemCollider != null)
            {                
                    m_objAddItemCollider.SetActive(!bHave);                
            }                      
            if (m_objUseItemCollider != null)
            {
                m_objUseItemCollider.SetActive(bHave );               
            }
        }
        /// <summary>
        /// 判断该面板是否为某物品Id的面板
        /// </summary>
        /// <param name="nItemID">物品Id</param>
        /// <returns>是否为某面板</returns>
        public bool IsItemByID(int nItemID)
        {
            // The match is made on the model's nID.
            return m_aModel.nID == nItemID;
        }
        /// <summary>
        /// 物品数量发生改变
        /// </summary>
        /// <param name="count">物品的数量</param>
        public void UpdateCount(int count)
        {
            // The new count is written into the shared model, so UpdateNum and the press timer
            // read it.
            m_aModel.nItemCount = count;
            if (m_uiItemNum != null)
            {
                // A zero or negative count shows an empty label.
                m_uiItemNum.text = (m_aModel.nItemCount <= 0) ? string.Empty : m_aModel.nItemCount.ToString();
            }
            // When the count stays above zero, only the label changes here.
            if (m_aModel.nItemCount <= 0)
            {
               

                if (m_objAddSwitch != null)
                {
                    // Inside this branch the argument is always true, so the add switch is always
                    // shown.
                    m_objAddSwitch.SetActive((m_aModel.nItemCount <= 0));
                }

                if (m_objUseItemCollider != null)
                {
                    m_objUseItemCollider.SetActive((m_aModel.nItemCount > 0));
                    // Clears any click handler so only the press handler bound in SetUp uses the
                    // item from this collider.
                    UIEventListener.Get(m_objUseItemCollider).onClick = null;
                }
                // UpdateNum then applies the full empty-state display.
                UpdateNum();
            }
        }
        //点击了添加物品的碰撞
        private void OnClickAddItem(GameObject go)
        {
            // The buy request hands the whole model to the logic.
            if (m_iUiLogic != null)
            {
                //通知逻辑类我要快速购买这个物品
                m_iUiLogic.QuickBuyItem(m_aModel);
            }
        }
        //点击了使用的碰撞.其实就是直接使用该物品
        /// <summary>
        /// 点击使用道具
        /// </summary>
        /// <param name="go">点击使用的物体</param>
        private void OnClickUse(GameObject go)
        {
            // Each call asks the logic to use exactly one item.
            if (m_iUiLogic!= null )
            {
                //通知逻辑类我要使用该物品了
                m_iUiLogic.UseItem(m_aModel);
            }
        }
        
        /// <summary>
        /// 当按下或松开按钮的回调
        /// </summary>
        /// <param name="go">按钮物体</param>
        /// <param name="state">按下还是松开，true为按下</param>
        private void OnClickUse(GameObject go, bool state)
        {
            // state is true on press and false on release.
            if (state )
            {
                SetBtnState(m_floPressTime);
            }

            else
            {
                   // Releasing stops the timer, so held use ends even while items remain.
                   TimeCallBack.StopAllSelf(m_uiPressTimer);
            }
        }
        

        private void SetBtnState(float floTime)
        {//先立马调用一次
            // The immediate call means a short tap still uses one item before the timer delay.
            OnClickUse (null);

            //先停止
            TimeCallBack.StopAllSelf(m_uiPressTimer);

            // The callback checks the model and its count each time it fires, and stops the timer
            // once the count has dropped to zero.
            TimeCallBack.DelegateNormalCallBack _callBack = new TimeCallBack.DelegateNormalCallBack((object obj) =>
            {
                //如果数量大于0
                if (m_aModel != null && m_aModel.nItemCount > 0)
                {
                    OnClickUse(null);
                }

                else
                {
                    //不然就停止
                    TimeCallBack.StopAllSelf(m_uiPressTimer);
                }
                   

            }
            );

            // The timer is started with m_floPressTime as its delay.
            TimeCallBack.BeginForNormalCallBack(m_uiPressTimer, floTime, _callBack);

        }
        //点击了物品的碰撞
        private void OnClickItem(GameObject go)
        {
            // The detail request also passes the model to the logic.
            if (m_iUiLogic != null)
            {
                //通知逻辑类我要打开这个物品的详情
                m_iUiLogic.LookItemDetails(m_aModel);
            }
        }
        #endregion
    }
}
