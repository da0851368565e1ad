/*
 * Runs a purchase dialog in one of two modes, picked by the logic object's open type. Quick-buy
 * mode steps through a list of shop entries for one item; buy-back mode works on one count and
 * unit price held in the logic's M_allInfo. Init hooks the coin-change and auto-buy refresh
 * events, ShowFinished wires the buttons, input field and toggle for the active mode, and Release
 * undoes all of it. In quick-buy mode the count lives in m_nBuyNum and the entry in
 * m_nBuyShopIndex, and OnClickSure passes both to BuyItem. In buy-back mode the count is written
 * straight into M_allInfo.theCurCount.
 */
using System;
using System.Text.RegularExpressions;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiQuickBuyItemDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("标题")] 
        private UILabel     m_uiTitle;

        [SerializeField]
        [Tooltip("图标")] 
        private UISprite    m_uiItemIcon;

        [SerializeField]
        [Tooltip("物品的背景")] 
        private UISprite      m_uiItemBg;

        [SerializeField]
        [Tooltip("物品的名字")] 
        private UILabel     m_uiItemName;

        [SerializeField]
        [Tooltip("物品的购买数量")] 
        private UILabel     m_uiItemBuyNum;

        [SerializeField]
        [Tooltip("购买物品消耗的钱")] 
        private UILabel     m_uiBuyItemMoney;

        [SerializeField]
        [Tooltip("购买物品的金钱图标")] 
        private UISprite    m_uiBuyItemMoneyIcon;


        [SerializeField]
        [Tooltip("拥有的钱的最大数量")] 
        private UILabel     m_uiHasMaxMoney;

        [SerializeField]
        [Tooltip("拥有的钱图标")] 
        private UISprite    m_uiHasMaxMoneyIcon;

        [SerializeField]
        [Tooltip("剩余购买次数")] 
        private UILabel     m_uiSurplusCount;

        [SerializeField]
        [Tooltip("购买次数的Input")] 
        private UIInput     m_uiBuyItemNumInput;

        //自动兑换钱币
        [SerializeField]
        [Header("自动兑换钱币的显示开关")][Tooltip("钱不够 自动切换金币的显示切换")]    
        private GameObject  m_uiMoneyLackSwitch;

        /// <summary>
        /// Both modes share this toggle but attach different handlers: quick-buy stores a
        /// per-buy-type flag on the logic, while buy-back writes a flag on the welfare logic.
        /// Release removes both handlers.
        /// </summary>
        [SerializeField]
        [Tooltip("自动兑换钱币开关")]   
        private UIToggle    m_uiMoneyLackToggle;

        [SerializeField]
        [Tooltip("自动兑换钱币文字")]   
        private UILabel     m_uiMoneyLackLabel;

        [SerializeField]
        [Tooltip("自动兑换钱币和Toggle的位置刷新开关")] 
        private UITable     m_uiMoneyLackTable;


        //按钮
        [SerializeField]
        [Header("按钮")]
        [Tooltip("减少购买数量的按钮")]  
        private GameObject  m_uiBtnReduce;

        [SerializeField]
        [Tooltip("增加购买数量的按钮")]  
        private GameObject  m_uiBtnAdd;

        [SerializeField]
        [Tooltip("增加到最大购买数量的按钮")]   
        private GameObject  m_uiBtnAddMax;

        [SerializeField]
        [Tooltip("确认购买")]   
        private GameObject  m_uiBtnSure;

        [SerializeField]
        [Tooltip("向左切换购买")] 
        private GameObject  m_uiBtnLeft;

        [SerializeField]
        [Tooltip("向右切换购买")] 
        private GameObject  m_uiBtnRight;

        [SerializeField]
        [Tooltip("物品TAG标识")] 
        private UISprite    m_uiSpriteTag;

        /// <summary>
        /// Shown only when the current shop entry's nAddOrSourceItemId is found in the item table.
        /// Its text is built from that item's name and the current text of m_uiItemBuyNum.
        /// </summary>
        [SerializeField]
        [Tooltip("附赠物品或者来源物品的Label")]    
        private UILabel     m_uiSourceOrGiftLabel;
        /// <summary>
        /// The logic cast from UiLogic in Init. Most methods dereference it without a null check,
        /// so they rely on the cast having succeeded.
        /// </summary>
        private             UiQuickBuyItemLogic m_iUiLogic;


        /// <summary>
        /// Scratch out-parameter for the item-table lookups that fill the source/gift label. It is
        /// overwritten on every lookup and not read anywhere else.
        /// </summary>
        private ItemBaseData data;

        /// <summary>
        /// Count chosen in quick-buy mode only; buy-back mode keeps its count in
        /// M_allInfo.theCurCount instead.
        /// </summary>
        private             int     m_nBuyNum = 1;

        /// <summary>
        /// Index into LtBuyItemShop. The left and right buttons keep it within 0..Count-1, and
        /// Refresh returns early if it is outside that range.
        /// </summary>
        private             int     m_nBuyShopIndex;


        /// <summary>
        /// Direction of the shared hold-to-repeat step: true makes SetUpNum and SetUpNum_Common
        /// increment, false makes them decrement.
        /// </summary>
        private             bool    m_bAddItem;
        /// <summary>
        /// Interval, in seconds, passed to TimeCallBack for the repeating step while the add or
        /// reduce button is held.
        /// </summary>
        private             float   m_fDelayTime = 0.2f;
        /// <summary>
        /// Cached balance of the cost currency. InitTheAllUI and RefreshTheMoney fill it, but only
        /// when m_uiHasMaxMoney exists. OnClickSure_Common compares the total against it.
        /// </summary>
        private             int     hasMaxMoney = 0;


        public override void Init()
        {
            m_iUiLogic                  = UiLogic as UiQuickBuyItemLogic;
            // The events are hooked only if the cast succeeded; Release unhooks them under the
            // same check.
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.EventCoinNumChanged += RefreshTheMoney;
                m_iUiLogic.EventRefreshAutoBuy += RefreshAutoBugToggle;
            }

            // The count and entry index are reset before base.Init, so every showing starts on the
            // first shop entry with a count of 1.
            m_nBuyNum                   = 1;
            m_nBuyShopIndex             = 0;
            base.Init();
        }


        public void SetTag(ItemBaseData item)
        {
            if (m_uiSpriteTag == null)
            {
                return;
            }

            // A missing item or a corner icon id of zero or below hides the tag sprite instead of
            // leaving a stale icon visible.
            if (item == null || item.corner_icon_id <= 0)
            {
                CTools.SetActive(m_uiSpriteTag.gameObject, false);
                return;
            }
            CTools.SetActive(m_uiSpriteTag.gameObject, true);
            
            base.SetIcon(m_uiSpriteTag, item.corner_icon_id);
        }
        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                // Quick-buy needs InitUi first, to seed the count and wire handlers, then Refresh
                // to cap the count and draw prices. Buy-back does all its setup in InitTheAllUI.
                // Any other open type gets only the base behaviour.
                if (m_iUiLogic.M_allInfo.theCurOpenType == UiQuickBuyItemLogic.theOpenType.QuickBuyItem)
                {
                    InitUi();
                    Refresh();
                }
                else if (m_iUiLogic.M_allInfo.theCurOpenType == UiQuickBuyItemLogic.theOpenType.AcitveBugBack)
                {
                    InitTheAllUI();
                }
            }


            base.ShowFinished();
        }

        private void InitUi()
        {
            if (m_uiTitle != null)
            {
                m_uiTitle.text          = CTools.GetTextByStrID(90191114); // 快捷购买
            }
            if (m_uiItemIcon != null)
            {
                SetIcon(m_uiItemIcon, m_iUiLogic.TemplataData.icon);
            }
            if (m_uiItemBg != null)
            {
                SetQualityIcon(m_uiItemBg, m_iUiLogic.TemplataData.quality);
            }
            if (m_uiItemName != null)
            {
                m_uiItemName.text       = m_iUiLogic.TemplataData.name;
            }
            if (m_uiItemBuyNum != null)
            {
                // Indexes LtBuyItemShop without a bounds check, so this path assumes the list has
                // at least one entry when the label exists.
                if (m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum <= 0)
                {
                    m_nBuyNum = m_iUiLogic.nItemNum; //元宝购买次数就是物品数量 
                }
                else
                {
                    m_nBuyNum               = Mathf.Min(m_iUiLogic.nItemNum,m_iUiLogic.nItemNum);
                }
                // A count of zero or below is raised to 1; for example, nItemNum of 0 shows 1
                // rather than 0.
                m_nBuyNum               = m_nBuyNum <= 0 ? 1 : m_nBuyNum;
                m_uiItemBuyNum.text     = m_nBuyNum.ToString();
            }

            if (m_uiBtnReduce != null)
            {
                // Add and reduce use onPress rather than onClick, so one handler receives both the
                // press and the release and can start or stop the repeating step.
                UIEventListener.Get(m_uiBtnReduce).onPress  = OnClickReduce;
            }
            if (m_uiBtnAdd != null)
            {
                UIEventListener.Get(m_uiBtnAdd).onPress     = OnClickAdd;
            }
            if (m_uiBtnAddMax != null)
            {
                UIEventListener.Get(m_uiBtnAddMax).onClick  = OnClickAddMax;
            }

            if (m_uiBtnLeft != null)
            {
                UIEventListener.Get(m_uiBtnLeft).onClick    = OnClickLeft;
            }

            if (m_uiBtnRight != null)
            {
                UIEventListener.Get(m_uiBtnRight).onClick   = OnClickRight;
            }

            if (m_uiBtnSure != null)
            {
                UIEventListener.Get(m_uiBtnSure).onClick    = OnClickSure;
            }

            if (m_uiMoneyLackToggle != null)
            {
                // Removing before adding keeps the handler registered exactly once, even if this
                // panel is shown again without a Release in between.
                EventDelegate.Remove(m_uiMoneyLackToggle.onChange, OnClickMoneyLackToggle);
                EventDelegate.Add(m_uiMoneyLackToggle.onChange, OnClickMoneyLackToggle);
            }

            if (m_uiBuyItemNumInput != null)
            {
                EventDelegate.Add(m_uiBuyItemNumInput.onChange, OnChangeValue);
                if (m_uiItemBuyNum != null)
                {
                    // Seeds the input field with the count just computed, so the field and the
                    // label start out matching.
                    m_uiBuyItemNumInput.value = m_uiItemBuyNum.text;
                }
            }


            if (m_uiSourceOrGiftLabel != null)
            {
                // The bounds check protects the indexer below; an empty list or an out-of-range
                // index simply hides the label.
                if (m_iUiLogic.LtBuyItemShop != null && m_iUiLogic.LtBuyItemShop.Count > m_nBuyShopIndex)
                {
                    if (AData<ItemBaseData>.Dict.TryGetValue(m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nAddOrSourceItemId, out data))
                    {
                        CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, true);
                        // This reads the count label's text, so it has to run after that label is
                        // written above.
                        m_uiSourceOrGiftLabel.text      = CTools.GetTextByStrID(90173027, data.name, m_uiItemBuyNum.text);
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, false);
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, false);
                }



            }

        }

        private void OnClickMoneyLackToggle()
        {
            // Stores the toggle state on the logic against the current entry's buy type, so each
            // buy type keeps its own auto-exchange choice.
            m_iUiLogic.SetIsOpenMoneyChangeByBuyItemType(m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].eBuyType, m_uiMoneyLackToggle.value);
        }


        /// <summary>
        /// Redraws everything that depends on the current shop entry and caps m_nBuyNum to that
        /// entry's limit. It runs when the panel opens, when the entry is switched, and when the
        /// logic raises its auto-buy refresh event.
        /// </summary>
        void Refresh()
        {
            if (m_nBuyShopIndex >= m_iUiLogic.LtBuyItemShop.Count || m_nBuyShopIndex < 0)
            {
                return;
            }

            QuickBuyItemType        curQuickBuyItemType = m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].eBuyType;
            ItemBaseData curCurrencyData2        = m_iUiLogic.GetCurrencyData(curQuickBuyItemType);

            if (m_uiItemBuyNum != null)
            {
                // An nMaxBuyNum of -1 is treated as having no per-entry limit, and the count is
                // capped at 99. Otherwise the count is capped at nMaxBuyNum; for example, a max of
                // 5 turns a count of 8 into 5.
                if (m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum == -1)
                {
                    if (m_nBuyNum > 99)
                    {
                        m_nBuyNum               = 99;
                    }
                }
                else
                {
                    if (m_nBuyNum > m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum)
                    {
                        m_nBuyNum               = m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum;
                    }

                    // Only an exact zero is raised to 1 here, which covers an entry whose
                    // nMaxBuyNum is 0 pulling the count down to 0.
                    if (m_nBuyNum == 0)
                    {
                        m_nBuyNum               = 1;
                    }
                }

                m_uiItemBuyNum.text             = m_nBuyNum.ToString();
            }

            if (m_uiSourceOrGiftLabel != null)
            {
                if (m_iUiLogic.LtBuyItemShop != null && m_iUiLogic.LtBuyItemShop.Count > m_nBuyShopIndex)
                {
                    if (AData<ItemBaseData>.Dict.TryGetValue(m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nAddOrSourceItemId, out data))
                    {
                        CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, true);
                        // This runs after the count label above is redrawn, so the text reflects
                        // the capped count.
                        m_uiSourceOrGiftLabel.text      = CTools.GetTextByStrID(90173027, data.name, m_uiItemBuyNum.text);
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, false);
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, false);
                }



            }

            if (m_uiBuyItemMoney != null)
            {
                // Total price is count times unit price; for example, 3 at 20 each shows 60.
                m_uiBuyItemMoney.text           = (m_nBuyNum * m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nItemPrice).ToString();
            }

            if (m_uiHasMaxMoney != null)
            {
                m_uiHasMaxMoney.text            = m_iUiLogic.GetHasMoney(curQuickBuyItemType).ToString();
            }

            if (m_uiBuyItemMoneyIcon != null)
            {
                // Assumes GetCurrencyData returns a non-null entry for every buy type that appears
                // in the list.
                SetIcon(m_uiBuyItemMoneyIcon, curCurrencyData2.icon);
            }

            if (m_uiHasMaxMoneyIcon != null)
            {
                SetIcon(m_uiHasMaxMoneyIcon, curCurrencyData2.icon);
            }
            if (m_uiMoneyLackSwitch != null)
            {
                // The auto-exchange row is shown or hidden per buy type, as the logic decides.
                m_uiMoneyLackSwitch.SetActive(m_iUiLogic.IsMoneyChangeByBuyItemType(curQuickBuyItemType));
            }
            if (m_uiMoneyLackToggle != null)
            {
                m_uiMoneyLackToggle.Set(m_iUiLogic.GetIsOpenMoneyChangeByBuyItemType(curQuickBuyItemType));
            }
            if (m_uiMoneyLackLabel != null)
            {
                m_uiMoneyLackLabel.text         = m_iUiLogic.GetOpenMoneyChangeText(curQuickBuyItemType);
            }
            if (m_uiMoneyLackTable != null)
            {
                // Reposition is called after the toggle and label contents change, so the table
                // recomputes the row's layout.
                m_uiMoneyLackTable.Reposition();
            }


            if (m_uiSurplusCount != null)
            {
                // With no limit (-1) the remaining-count label is hidden; otherwise it shows a
                // fixed string followed by nMaxBuyNum.
                if (m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum == -1)
                {
                    CommonDesigner.SetObjectVisable(m_uiSurplusCount.gameObject, false);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_uiSurplusCount.gameObject, true);
                    m_uiSurplusCount.text       = CTools.GetTextByStrID(90094431) + m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum;
                }
            }

            if (m_uiBtnLeft != null)
            {
                // The arrows are hidden at the ends of the list; with a single entry, both are
                // hidden.
                if (m_nBuyShopIndex == 0)
                {
                    m_uiBtnLeft.SetActive(false);
                }
                else
                {
                    m_uiBtnLeft.SetActive(true);
                }
            }

            if (m_uiBtnRight != null)
            {
                if (m_nBuyShopIndex >= m_iUiLogic.LtBuyItemShop.Count - 1)
                {
                    m_uiBtnRight.SetActive(false);
                }
                else
                {
                    m_uiBtnRight.SetActive(true);
                }
            }

        }


        /// <summary>
        /// Handles typed input in quick-buy mode. Non-digit text becomes "0", and empty text is
        /// restored from the count label. The parsed value is then capped and stored in m_nBuyNum.
        /// </summary>
        private void OnChangeValue()
        {
            if (m_uiBuyItemNumInput != null)
            {
                if (string.IsNullOrEmpty(m_uiBuyItemNumInput.value) == false)
                {
                    Regex rgx   = new Regex("^[0-9]*$");
                    if (rgx.IsMatch(m_uiBuyItemNumInput.value) == false)
                    {
                        m_uiBuyItemNumInput.value       = "0";
                    }
                }
                else
                {
                    m_uiBuyItemNumInput.value           = m_uiItemBuyNum == null ? "0" : m_uiItemBuyNum.text;
                }

                int nNum = 0;
                // A string too long to fit an int fails TryParse, which leaves nNum at 0.
                int.TryParse(m_uiBuyItemNumInput.value,out nNum);
                
                // With no per-entry limit (-1), the template id checked below is capped at 9999
                // and every other item at 999. With a limit, the value is capped at nMaxBuyNum.
                // Each cap shows the same notice.
                if (m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum == -1)
                {
                    //钻石可以购买9999次
                    if (m_iUiLogic.TemplataData.iId == 50001329)
                    {
                        if (nNum >= 9999)
                        {
                            nNum   = 9999;
                            m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094430));
                        }
                    }   
                    else if (nNum > 999)
                    {
                        m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094430));
                        nNum = 999;
                    }

                }
                else if (nNum > m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum)
                {
                    m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094430));
                    nNum = m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum;
                }


                m_nBuyNum   = nNum;
                // UpdateBuyItemMoney writes the capped value back into the input field, so for
                // example a typed 1500 on an unlimited ordinary item is shown as 999.
                UpdateBuyItemMoney();

                // This runs after UpdateBuyItemMoney has rewritten the count label, so the gift
                // text uses the capped number.
                if (m_uiSourceOrGiftLabel != null)
                {
                    if (m_iUiLogic.LtBuyItemShop != null && m_iUiLogic.LtBuyItemShop.Count > m_nBuyShopIndex)
                    {
                        if (AData<ItemBaseData>.Dict.TryGetValue(m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nAddOrSourceItemId, out data))
                        {
                            CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, true);
                            m_uiSourceOrGiftLabel.text      = CTools.GetTextByStrID(90173027, data.name, m_uiItemBuyNum.text);
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, false);
                        }
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, false);
                    }



                }

            }

        }


        /// <summary>
        /// Writes m_nBuyNum to the count label and the input field, then redraws the total price.
        /// An entry whose nMaxBuyNum is exactly 0 forces the count to 1 first.
        /// </summary>
        private void UpdateBuyItemMoney()
        {
            // Unlike Refresh, this also tolerates a null list, returning before any indexing.
            if (m_iUiLogic.LtBuyItemShop == null || m_nBuyShopIndex >= m_iUiLogic.LtBuyItemShop.Count)
            {
                return;
            }

            if (m_uiItemBuyNum != null)
            {
                // For example, with nMaxBuyNum 0 and a count of 4, the count becomes 1 and the
                // price is one unit price.
                if (m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum == 0)
                {
                    m_nBuyNum = 1;
                }
                m_uiItemBuyNum.text             = m_nBuyNum.ToString();
                if (m_uiBuyItemNumInput != null)
                {
                    m_uiBuyItemNumInput.value   = m_uiItemBuyNum.text;
                }
            }

            if (m_uiBuyItemMoney != null)
            {
                m_uiBuyItemMoney.text           = (m_nBuyNum * m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nItemPrice).ToString();
            }
        }



        private void OnClickRight(GameObject go)
        {
            m_nBuyShopIndex++;
            // Moving past the last entry puts the index back and returns without redrawing. The
            // carried-over count is re-capped by Refresh for the new entry.
            if (m_nBuyShopIndex >= m_iUiLogic.LtBuyItemShop.Count)
            {
                m_nBuyShopIndex = m_iUiLogic.LtBuyItemShop.Count - 1;
                return;
            }

            Refresh();
        }

        private void OnClickLeft(GameObject go)
        {
            m_nBuyShopIndex--;
            // Going below 0 is undone the same way; the count is kept and re-capped by Refresh.
            if (m_nBuyShopIndex < 0)
            {
                m_nBuyShopIndex = 0;
                return;
            }

            Refresh();
        }

        private void OnClickAddMax(GameObject go)
        {
            // The logic supplies the maximum for the current entry. The count is only ever raised
            // here, never lowered; for example, 3 with a maximum of 10 becomes 10, while 12 stays
            // 12.
            int nQuickBuyItemNum = m_iUiLogic.GetQuickBuyItemNum(m_nBuyShopIndex);
            if (m_nBuyNum < nQuickBuyItemNum)
            {
                m_nBuyNum = nQuickBuyItemNum;
                UpdateBuyItemMoney();
            }
        }


        #region 按住不放减数量或者加数量

        private void OnClickAdd(GameObject go, bool state)
        {
            if (state)
            {
                // The first step happens on press, then TimeCallBack repeats SetUpNum at
                // m_fDelayTime intervals. Releasing stops every callback this designer registered.
                m_bAddItem = true;
                SetUpNum(null);
                TimeCallBack.BeginForNormalCallBack(this, m_fDelayTime, SetUpNum, TimeCallBack.E_Style.E_Style_Repeat);
            }
            else
            {
                TimeCallBack.StopAllSelf(this);
            }
        }

        private void OnClickReduce(GameObject go, bool state)
        {
            if (state)
            {
                m_bAddItem = false;
                SetUpNum(null);
                TimeCallBack.BeginForNormalCallBack(this, m_fDelayTime, SetUpNum, TimeCallBack.E_Style.E_Style_Repeat);
            }
            else
            {
                TimeCallBack.StopAllSelf(this);
            }
        }

        /// <summary>
        /// Steps m_nBuyNum by one in the direction held in m_bAddItem, applying the same kinds of
        /// caps as typed input.
        /// </summary>
        private void SetUpNum(object go)
        {
            if (m_bAddItem)
            {
                m_nBuyNum++;
                
                // Unlimited entries are capped at 9999 for the template id checked below and at 99
                // for other items. The price is still redrawn after such a cap.
                if (m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum == -1)
                {
                    //钻石可以购买9999次
                    if (m_iUiLogic.TemplataData.iId == 50001329)
                    {
                        if (m_nBuyNum >= 9999)
                        {
                            m_nBuyNum = 9999;
                            m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094430));
                        }
                    }
                    else if(m_nBuyNum > 99)
                    {
                        m_nBuyNum = 99;
                        m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094430));
                    }
                }
                else if (m_nBuyNum > m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum)
                {
                    // Hitting a real per-entry limit puts the count back and returns without
                    // redrawing; the label already shows the limit from the previous step.
                    m_nBuyNum = m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nMaxBuyNum;
                    m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094430));
                    return;
                }

                UpdateBuyItemMoney();
            }
            else
            {
                m_nBuyNum--;
                // Going below 1 puts the count back to 1 and returns; the display already shows 1.
                if (m_nBuyNum < 1)
                {
                    m_nBuyNum = 1;
                    return;
                }

                UpdateBuyItemMoney();
            }
        }

        #endregion

        private void OnClickSure(GameObject go)
        {
            bool isToggleValue          = false;
            if (m_uiMoneyLackToggle != null)
            {
                // Without a toggle, the purchase is sent with auto-exchange off.
                isToggleValue           = m_uiMoneyLackToggle.value;
            }
            m_iUiLogic.BuyItem(m_nBuyShopIndex, m_nBuyNum, isToggleValue);
        }

        #region 召回购买部分

        /// <summary>
        /// 初始化召回购买界面
        /// </summary>
        void InitTheAllUI()
        {
            if (m_uiItemIcon != null)
            {
                // Buy-back mode takes its icon, name, counts and prices from M_allInfo rather than
                // from the shop list.
                SetIcon(m_uiItemIcon, m_iUiLogic.M_allInfo.theIcoPath);
            }

            if (m_uiItemName != null)
            {
                m_uiItemName.text               = m_iUiLogic.M_allInfo.theNameShow;
            }

            if (m_uiTitle != null)
            {
                m_uiTitle.text                  = CTools.GetTextByStrID(90097657); //召回购买
            }

            if (m_uiSurplusCount != null)
            {
                m_uiSurplusCount.text           = CTools.GetTextByStrID(90097797, m_iUiLogic.M_allInfo.theMaxCount);  //当前剩余可回购次数：次数/购买数量最大次数
            }

            // Buy-back has a single offer, so both arrows are hidden and m_nBuyShopIndex is never
            // changed in this mode.
            CommonDesigner.SetObjectVisable(m_uiBtnLeft, false);   //左边按钮隐藏
            CommonDesigner.SetObjectVisable(m_uiBtnRight, false);   //右边按钮隐藏
            
            
            CommonDesigner.SetObjectVisable(m_uiMoneyLackSwitch, true); //是否自动兑换勾选的物体显示


            if (m_uiMoneyLackToggle != null)
            {
                //如果是召回购买，取值里面的自动召回物品的值
                EventDelegate.Remove(m_uiMoneyLackToggle.onChange, OnClickTheToggle_BuyBack);
                EventDelegate.Add(m_uiMoneyLackToggle.onChange, OnClickTheToggle_BuyBack);

                // The toggle starts unchecked each time buy-back opens.
                m_uiMoneyLackToggle.Set(false);     //默认设置成false
            }

            if (m_uiMoneyLackLabel != null)
            {
                m_uiMoneyLackLabel.text         = CTools.GetTextByStrID(90098881); //自动回购次数
            }

            if (m_uiItemBuyNum != null)
            {
                m_uiItemBuyNum.text             = m_iUiLogic.M_allInfo.theCurCount.ToString();
            }
            
            // Runs before the input handler is attached. After Release has emptied the field, this
            // takes the empty-text path and copies in theCurCount from the label above.
            OnChangeValue_Common();

            ItemBaseData templete;
            //兑换图标赋值
            if (AData<ItemBaseData>.Dict.TryGetValue(CTools.GetCurrencyId(m_iUiLogic.M_allInfo.theCostCoinType), out templete))
            {
                if (m_uiBuyItemMoneyIcon != null)
                {
                    SetIcon(m_uiBuyItemMoneyIcon, templete.icon.SourcePath);
                }

                if (m_uiHasMaxMoneyIcon != null)
                {
                    SetIcon(m_uiHasMaxMoneyIcon, templete.icon.SourcePath);
                }
            }

            //拥有钱的最大数量！！
            if (m_uiHasMaxMoney != null)
            {
                hasMaxMoney                     = CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(m_iUiLogic.M_allInfo.theCostCoinType, true);
                m_uiHasMaxMoney.text            = hasMaxMoney.ToString();
            }

            if (m_uiBuyItemMoney != null)
            {
                // This per-unit price is overwritten by OnClickAddMax_Common at the end of this
                // method, which shows theMaxCount times the unit price.
                m_uiBuyItemMoney.text           = m_iUiLogic.M_allInfo.theCurSinglePrice.ToString();   //当前单价
            }

            if (m_uiBtnSure != null)
            {
                UIEventListener.Get(m_uiBtnSure).onClick        = OnClickSure_Common;
            }

            if (m_uiBtnReduce != null)
            {
                UIEventListener.Get(m_uiBtnReduce).onPress      = OnClickReduce_Common;
            }

            if (m_uiBtnAdd != null)
            {
                UIEventListener.Get(m_uiBtnAdd).onPress         = OnClickAdd_Common;
            }

            if (m_uiBtnAddMax != null)
            {
                UIEventListener.Get(m_uiBtnAddMax).onClick      = OnClickAddMax_Common;
            }

            if (m_uiBuyItemNumInput != null)
            {
                EventDelegate.Add(m_uiBuyItemNumInput.onChange, OnChangeValue_Common);
                if (m_uiItemBuyNum != null)
                {
                    m_uiBuyItemNumInput.value   = m_uiItemBuyNum.text;
                }
            }


            if (m_uiSourceOrGiftLabel != null)
            {
                if (m_iUiLogic.LtBuyItemShop != null && m_iUiLogic.LtBuyItemShop.Count > m_nBuyShopIndex)
                {
                    if (AData<ItemBaseData>.Dict.TryGetValue(m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].nAddOrSourceItemId, out data))
                    {
                        CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, true);
                        m_uiSourceOrGiftLabel.text      = CTools.GetTextByStrID(90173027, data.name, m_uiItemBuyNum.text);
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, false);
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, false);
                }
            }

            // The count opens at the maximum allowed; for example, a max of 4 at 25 each shows 4
            // and 100.
            OnClickAddMax_Common(null);   //直接调用了增加最大的方法
        }


        /// <summary>
        /// 设置是否自动召回
        /// </summary>
        void OnClickTheToggle_BuyBack()
        {
            if (this.m_uiMoneyLackToggle != null)
            {
                // Writes the flag to the welfare logic directly, instead of through the
                // per-buy-type store used in quick-buy mode.
                CGameMaster.Instance.MoudlePlay.LogicWelfare.IsAutoBuyBackTheInfo = m_uiMoneyLackToggle.value;
            }
        }

        private void RefreshAutoBugToggle()
        {
            // Handler for the logic's EventRefreshAutoBuy; it redraws the quick-buy view for the
            // current entry.
            Refresh();
        }


        //用于刷新金币
        private void RefreshTheMoney(E_CoinType thECoinType, int _LastValue, int newValue)
        {
            //拥有钱的最大数量！！
            if (m_uiHasMaxMoney != null)
            {
                // The coin type and values from the event are ignored, and the balance is re-read
                // for the active mode. This also keeps hasMaxMoney current for the buy-back
                // confirm check.
                if (m_iUiLogic.M_allInfo.theCurOpenType == UiQuickBuyItemLogic.theOpenType.QuickBuyItem)
                {
                    if (m_nBuyShopIndex >= m_iUiLogic.LtBuyItemShop.Count || m_nBuyShopIndex < 0)
                    {
                        return;
                    }
                    
                    QuickBuyItemType        curQuickBuyItemType = m_iUiLogic.LtBuyItemShop[m_nBuyShopIndex].eBuyType;
                    hasMaxMoney = m_iUiLogic.GetHasMoney(curQuickBuyItemType);
                    m_uiHasMaxMoney.text = hasMaxMoney.ToString();
                }
                else if (m_iUiLogic.M_allInfo.theCurOpenType == UiQuickBuyItemLogic.theOpenType.AcitveBugBack)
                {
                    hasMaxMoney                     = CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(m_iUiLogic.M_allInfo.theCostCoinType, true);
                    m_uiHasMaxMoney.text            = hasMaxMoney.ToString();
                }
            }
        }


        private void OnClickSure_Common(GameObject go)
        {
            int nTheTotalPrice                      = 0;
            // Reads the total back from the price label. If that text does not parse, nothing
            // happens at all.
            if (int.TryParse(m_uiBuyItemMoney.text, out nTheTotalPrice))
            {
                m_iUiLogic.OnClickTheSureBtn();

                // The logic's confirm runs first in either case. The dialog closes only if the
                // total is within the cached balance; otherwise a notice is shown and the dialog
                // stays open.
                if (nTheTotalPrice <= hasMaxMoney)
                {
                    m_iUiLogic.Close();
                }
                else
                {
                    m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190110));
                }
            }
        }

        private void OnClickReduce_Common(GameObject go, bool state)
        {
            if (state)
            {
                m_bAddItem = false;
                SetUpNum_Common(null);
                TimeCallBack.BeginForNormalCallBack(this, m_fDelayTime, SetUpNum_Common, TimeCallBack.E_Style.E_Style_Repeat);
            }
            else
            {
                TimeCallBack.StopAllSelf(this);
            }
        }

        private void OnClickAdd_Common(GameObject go, bool state)
        {
            if (state)
            {
                m_bAddItem = true;
                SetUpNum_Common(null);
                TimeCallBack.BeginForNormalCallBack(this, m_fDelayTime, SetUpNum_Common, TimeCallBack.E_Style.E_Style_Repeat);
            }
            else
            {
                TimeCallBack.StopAllSelf(this);
            }
        }




        private void OnClickAddMax_Common(GameObject go)
        {
            // Sets the count straight to theMaxCount, even if the current count is already higher,
            // then redraws.
            m_iUiLogic.M_allInfo.theCurCount = m_iUiLogic.M_allInfo.theMaxCount;

            //数量代表条件领取数量
            UpdateBuyItemMoney_Common();
        }

        //关于输入框的数值
        private void OnChangeValue_Common()
        {
            // Buy-back input rules: non-digit text becomes "1", a typed 0 becomes "1", and empty
            // text is restored from the count label, or set to "1" if there is none.
            if (m_uiBuyItemNumInput != null)
            {
                if (string.IsNullOrEmpty(m_uiBuyItemNumInput.value) == false)
                {
                    Regex rgx = new Regex("^[0-9]*$");
                    if (rgx.IsMatch(m_uiBuyItemNumInput.value) == false)
                    {
                        m_uiBuyItemNumInput.value   = "1";
                    }
                    else
                    {
                        int curNum = 0;
                        if (int.TryParse(m_uiBuyItemNumInput.value, out curNum))
                        {
                            if (curNum == 0)
                            {
                                m_uiBuyItemNumInput.value   = "1";
                            }
                        }
                    }
                }
                else
                {
                    if (m_uiItemBuyNum != null)
                    {
                        if (string.IsNullOrEmpty(m_uiItemBuyNum.text) == false)
                        {
                            m_uiBuyItemNumInput.value = m_uiItemBuyNum.text;
                        }
                        else
                        {
                            m_uiBuyItemNumInput.value = "1";
                        }
                    }
                    else
                    {
                        m_uiBuyItemNumInput.value   = "1";
                    }
                }

                int nNum                            = 0;
                // A string too long to fit an int fails TryParse, so nothing is stored or redrawn
                // for that change.
                if (int.TryParse(m_uiBuyItemNumInput.value, out nNum))
                {
                    // Values above theMaxCount are capped with a notice that shows the maximum;
                    // for example, 12 with a max of 5 becomes 5.
                    if (nNum > m_iUiLogic.M_allInfo.theMaxCount)
                    {
                        nNum                        = m_iUiLogic.M_allInfo.theMaxCount;
                        m_uiBuyItemNumInput.value   = nNum.ToString();
                        m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90097931, m_iUiLogic.M_allInfo.theMaxCount));  //背包格子已经达到最大值
                    }
                    if (nNum < 0)
                    {
                        nNum                        = 0;
                        m_uiBuyItemNumInput.value   = nNum.ToString();
                        m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90097930));  //格子已售完
                    }


                    // The count goes into the shared M_allInfo rather than into a field here, so
                    // the logic's confirm can read it.
                    m_iUiLogic.M_allInfo.theCurCount    = nNum;
                    UpdateBuyItemMoney_Common();
                }
            }
        }

        /// <summary>
        /// Steps M_allInfo.theCurCount by one in the direction held in m_bAddItem, used by the
        /// hold-to-repeat buttons in buy-back mode.
        /// </summary>
        private void SetUpNum_Common(object go)
        {
            if (m_bAddItem)
            {
                m_iUiLogic.M_allInfo.theCurCount++;
                // Going above theMaxCount puts the count back with a notice and returns without
                // redrawing, because the label already shows the maximum.
                if (m_iUiLogic.M_allInfo.theCurCount > m_iUiLogic.M_allInfo.theMaxCount)
                {
                    m_iUiLogic.M_allInfo.theCurCount = m_iUiLogic.M_allInfo.theMaxCount;
                    m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90097931, m_iUiLogic.M_allInfo.theMaxCount));

                    return;
                }

                UpdateBuyItemMoney_Common();
            }
            else
            {
                m_iUiLogic.M_allInfo.theCurCount--;
                // As in quick-buy mode, going below 1 keeps the count at 1 without redrawing, as
                // the display already shows 1; unlike quick-buy mode, a notice is shown.
                if (m_iUiLogic.M_allInfo.theCurCount < 1)
                {
                    m_iUiLogic.M_allInfo.theCurCount     = 1;
                    m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90097930));
                    return;
                }

                UpdateBuyItemMoney_Common();
            }
        }




        /// <summary>
        /// Mirrors theCurCount into the label and the input field, then shows count times the unit
        /// price.
        /// </summary>
        private void UpdateBuyItemMoney_Common()
        {
            if (m_uiItemBuyNum != null)
            {
                m_uiItemBuyNum.text                 = m_iUiLogic.M_allInfo.theCurCount.ToString();
                if (m_uiBuyItemNumInput != null)
                {
                    m_uiBuyItemNumInput.value       = m_uiItemBuyNum.text;
                }
            }

            if (m_uiBuyItemMoney != null)
            {
                m_uiBuyItemMoney.text               = (m_iUiLogic.M_allInfo.theCurCount * m_iUiLogic.M_allInfo.theCurSinglePrice).ToString();
            }
        }

        #endregion




        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                // Unhooks both events so the logic no longer calls back into this designer.
                m_iUiLogic.MoudlePlay.EventCoinNumChanged -= RefreshTheMoney;
                m_iUiLogic.EventRefreshAutoBuy -= RefreshAutoBugToggle;
            }

            if (m_uiBtnSure != null)
            {
                UIEventListener.Get(m_uiBtnSure).onClick = null;
            }

            if (m_uiBtnReduce != null)
            {
                UIEventListener.Get(m_uiBtnReduce).onPress = null;
            }

            if (m_uiBtnAdd != null)
            {
                UIEventListener.Get(m_uiBtnAdd).onPress = null;
            }
            if (m_uiBtnAddMax != null)
            {
                UIEventListener.Get(m_uiBtnAddMax).onClick = null;
            }

            if (m_uiBuyItemNumInput != null)
            {
                // Both modes' input and toggle handlers are removed, because either mode may have
                // added them.
                EventDelegate.Remove(m_uiBuyItemNumInput.onChange, OnChangeValue_Common);
                EventDelegate.Remove(m_uiBuyItemNumInput.onChange, OnChangeValue);
                // Emptying the field lets the next buy-back InitTheAllUI rebuild its value from
                // the count label.
                m_uiBuyItemNumInput.value = string.Empty;
            }

            if (m_uiMoneyLackToggle != null)
            {
                EventDelegate.Remove(m_uiMoneyLackToggle.onChange, OnClickTheToggle_BuyBack);
                EventDelegate.Remove(m_uiMoneyLackToggle.onChange, OnClickMoneyLackToggle);
            }

            CommonDesigner.SetObjectVisable(m_uiSourceOrGiftLabel, false);

            // Clearing the logic reference here means Init has to run again before this designer
            // is used.
            m_iUiLogic = null;
            base.Release();
        }
    }
}
