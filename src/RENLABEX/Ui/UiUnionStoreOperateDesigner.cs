/*
 * Dialog for one union store item operation (take-off, put-on or return) where the player picks a
 * quantity and sees the unit price, the total price and, for put-on only, the expected earnings.
 * Init stores the logic object and calls InitUi, which reads the current item from that logic,
 * sets up the quantity setter with its bounds, wires the four buttons and picks the title and
 * right-button texts by operation type. Every quantity change from the setter goes through
 * OnChangeNum into UpdateMoney, which refreshes the totals. The right button hands the chosen
 * quantity to the logic's ClickOK.
 */
using UnityEngine;
using System;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 鹏联商店操作通用界面
    /// </summary>
    public class UiUnionStoreOperateDesigner : BomberUiPanel
    {
        [SerializeField]
        [Header("标题")]
        private UILabel m_uiLabelTitle;

        [SerializeField]
        [Header("数量设置组件")]
        private UiValueSetter m_aNumSetter;

        [SerializeField]
        [Header("数量最大按钮")]
        private GameObject m_maxnumbtn;

        [SerializeField]
        [Header("单价数量")]
        private UILabel m_uiLabelStartPrice;

        [SerializeField]
        [Header("总价")]
        private UILabel m_uiLabelTotalMoney;

        [SerializeField]
        [Header("预计收益一行的根节点")]
        private GameObject m_LastLineRoot;

        [SerializeField]
        [Tooltip("预计收益")]
        private UILabel m_uiLabelProceeds;

        [SerializeField]
        [Tooltip("摊位费说明按钮")]
        private UIButton m_uiBtnInfo;

        [SerializeField]
        [Tooltip("右边按钮")]
        private UIButton m_uiBtnPutOn;

        [SerializeField]
        [Tooltip("右边按钮文字")]
        private UILabel m_uiRightBtnText;

        [SerializeField]
        [Tooltip("左边按钮")]
        private UIButton m_uiBtnCancel;

        /// <summary>
        /// Source of the current item and operation type; every other member reads through it, so
        /// Init must set it first.
        /// </summary>
        UiUnionStoreOperateLogic m_iLogic;
        /// <summary>
        /// Yields null while no logic is attached, which InitUi and SetNum check before using the
        /// item.
        /// </summary>
        CUnionStoreItemInfo ItemInfo
        {
            get
            {
                if (m_iLogic == null)
                {
                    return null;
                }
                return m_iLogic.CurItemInfo;
            }
        }
        ItemBaseData data;
        /// <summary>
        /// Looks up the static item config by the current item's nID on each get, keeping the last
        /// lookup in data, and yields null when the table has no entry.
        /// </summary>
        ItemBaseData ItemBaseData
        {
            get
            {
                if (LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(ItemInfo.nID, out data))
                {
                    return data;
                }
                return null;
            }
        }

        /// <summary>
        /// Backing value for nTotalMoney; starting at -1 means the first non-negative total differs
        /// from it and reaches the label.
        /// </summary>
        int _TotalMoney = -1;
        /// <summary>
        /// Write-only; the label is rewritten only when the value actually changes.
        /// </summary>
        int nTotalMoney
        {
            set
            {
                if (_TotalMoney != value)
                {
                    _TotalMoney = value;
                    if (m_uiLabelTotalMoney != null)
                    {
                        m_uiLabelTotalMoney.text = _TotalMoney.ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Raised by both the left and the right button; the right button raises it after calling
        /// ClickOK.
        /// </summary>
        public Action EventCancel = null;

        /// <summary>
        /// The dialog always opens with a quantity of 1.
        /// </summary>
        public void Init(UiUnionStoreOperateLogic _logic)
        {
            base.Init();
            m_iLogic = _logic;
            InitUi(1);
        }

        private void InitUi(int _num)
        {
            if (ItemInfo == null)
            {
                return;
            }
            // The quantity setter is built before the price is shown; its upper bound depends on
            // CurType.
            SetNum(_num);

            SetLabelText(m_uiLabelStartPrice, ItemInfo.nPrice.ToString());

            ToolsForUI.AddClickEvent(m_uiBtnInfo, OnClickInfo);
            ToolsForUI.AddClickEvent(m_uiBtnPutOn, OnClickRightBtn);
            ToolsForUI.AddClickEvent(m_uiBtnCancel, OnClickLeftBtn);
            ToolsForUI.AddClickEvent(m_maxnumbtn, OnClickMaxNumBtn);

            // The expected-earnings row is visible only for PUTON.
            ToolsForUI.FastSetActive(m_LastLineRoot, m_iLogic.CurType == UiUnionStoreOperateLogic.EOperateType.PUTON);

            // Both IDs stay 0 when CurType matches none of the three branches, and 0 is still
            // passed to GetTextByStrID.
            int titleStrID = 0;
            int RigthBthStrID = 0;
            if (m_iLogic.CurType == UiUnionStoreOperateLogic.EOperateType.take_off)//下架
            {
                titleStrID = 90171247;
                RigthBthStrID = 90171248;
            }
            else if (m_iLogic.CurType == UiUnionStoreOperateLogic.EOperateType.PUTON)//上架
            {
                titleStrID = 90171240;
                RigthBthStrID = 90171241;
            }
            else if (m_iLogic.CurType == UiUnionStoreOperateLogic.EOperateType.return_buy)//退货
            {
                titleStrID = 90171249;
                RigthBthStrID = 90171250;
            }
            SetLabelText(m_uiLabelTitle, CTools.GetTextByStrID(titleStrID));
            SetLabelText(m_uiRightBtnText, CTools.GetTextByStrID((RigthBthStrID)));
        }

        #region   按钮操作

        /// <summary>
        /// 点击了左边的按钮
        /// </summary>
        private void OnClickLeftBtn(GameObject go)
        {
            // Notifies the listener first, then closes through the logic.
            if (EventCancel != null)
                EventCancel();
            m_iLogic.Close();
        }
        /// <summary>
        /// 点击了右边的按钮
        /// </summary>
        private void OnClickRightBtn(GameObject go)
        {
            // Nothing is submitted when no quantity setter is bound, but EventCancel still fires.
            if (m_aNumSetter != null)
            {
                m_iLogic.ClickOK(m_aNumSetter.Value);
            }
            if (EventCancel != null)
                EventCancel();
        }
        /// <summary>
        /// 点击了帮助按钮
        /// </summary>
        private void OnClickInfo(GameObject go)
        {
            m_iLogic.mMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.VIEW_UNION_TAKEOUT);
        }
        /// <summary>
        /// 点击了最大数量按钮
        /// </summary>
        private void OnClickMaxNumBtn(GameObject go)
        {
            if (m_aNumSetter != null)
            {
                if (m_iLogic.CurType == UiUnionStoreOperateLogic.EOperateType.PUTON)//上架
                {
                    // For PUTON the maximum is capped by the config's uniontreasuryNum as well as
                    // the owned count, e.g. nCount 30 and uniontreasuryNum 10 give 10; this
                    // matches the bound set in SetNum.
                    m_aNumSetter.Value = Mathf.Min(ItemInfo.nCount, ItemBaseData.uniontreasuryNum);
                }
                else//其他
                {
                    m_aNumSetter.Value = ItemInfo.nCount;
                }
            }
        }
        #endregion

        #region   NUM 设置

        /// <summary>
        /// Rebuilds the setter with the range 1 to maxnum, starting at nNum.
        /// </summary>
        private void SetNum(int nNum)
        {
            if (m_aNumSetter && ItemInfo != null)
            {
                int maxnum = 0;
                if (m_iLogic.CurType == UiUnionStoreOperateLogic.EOperateType.PUTON)//上架
                {
                    maxnum = Mathf.Min(ItemInfo.nCount, ItemBaseData.uniontreasuryNum);
                }
                else//其他
                {
                    maxnum = ItemInfo.nCount;
                }
                // Assigned rather than added, so it replaces any earlier change handler.
                m_aNumSetter.EventValueChanged = OnChangeNum;
                m_aNumSetter.Init(nNum, 1, maxnum, false, OnValueEdge);
            }
        }
        private void OnChangeNum(int nValue)
        {
            UpdateMoney();
        }
        /// <summary>
        /// Only reaching the upper bound shows a notice; the lower edge is ignored.
        /// </summary>
        private void OnValueEdge(bool bIsUpper)
        {
            if (bIsUpper)
            {
                m_iLogic.mMoudlePlay.ShowNotice(90171244);
            }
        }

        private void UpdateMoney()
        {
            // Both values scale with quantity, e.g. 3 items at nPrice 50 give a total of 150, and
            // nSingleExpectEarnings 20 gives proceeds of 60; the proceeds label is written even
            // while its row is hidden.
            nTotalMoney = m_aNumSetter.Value * ItemInfo.nPrice;
            SetLabelText(m_uiLabelProceeds, (ItemInfo.nSingleExpectEarnings * m_aNumSetter.Value).ToString());
        }
        #endregion
        /// <summary>
        /// Accepts a null label so optional inspector references can be left unbound.
        /// </summary>
        private void SetLabelText(UILabel _label, string _str)
        {
            if (_label != null)
            {
                _label.text = _str;
            }
        }
    }
}
