/*
 * Drives the sell-quantity popup for one item. OpenWithItemInfo stores the item, resets the
 * quantity to a valid start and adds the caller's callback before opening, and Open refuses to
 * show without an item. Step and ValidNumber keep the quantity between 1 and the held count. Price
 * multiplies that quantity by the item's sell value. OnClickSure reports the item and quantity to
 * the callback and closes, which drops all callbacks.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Net;
using message;

namespace RENLABEX.Ui
{
    public class UiSaleItemCounterLogic : BomberUiLogicBase
    {
        #region 属性

        //路径
        private const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SaleItemWindow/ui_SaleItemWindow.prefab";

        /// <summary>
        /// Receives the item and the chosen quantity when the sale is confirmed.
        /// </summary>
        public delegate void DelegateSaleCallback(CNormalItemInfo info, int nNumber);
        public DelegateSaleCallback EventSaleCallback;

        /// <summary>
        /// 待售物品
        /// </summary>
        private int m_nNumber;
        private CNormalItemInfo m_itemInfo;
        public CNormalItemInfo ItemInfo
        {
            get { return m_itemInfo; }
        }

        public int Price
        {
            get
            {
                if (m_itemInfo == null || m_itemInfo.aModelData == null)
                    return 0;

                // Example: quantity 3 of an item with sell 20 gives 60; the price is 0 without
                // item or model data.
                return m_nNumber * m_itemInfo.aModelData.sell;
            }
        }

        public int Count
        {
            get
            {
                if (m_itemInfo == null)
                    return 0;

                return m_itemInfo.nCount;
            }
        }

        public int Number
        {
            get { return m_nNumber; }
            set { m_nNumber = value; }
        }
        #endregion

        #region 函数
        public override void Open()
        {
            if (m_itemInfo == null)
                return;

            AddNeedResources(const_strUiPath, TUiResourceType.EUi, false);

            base.Open();
        }
        

        public void OpenWithItemInfo(CNormalItemInfo info, DelegateSaleCallback callback)
        {
            m_itemInfo = info;
            // The int literal selects the int overload: a held count of 5 gives a start of 1,
            // while a count of 0 gives 0 because 1 exceeds the count.
            m_nNumber = ValidNumber(1);
            EventSaleCallback += callback;

            Open();
        }

        public override void Close()
        {
            // Nulling the delegate discards every callback added by earlier opens, so callbacks do
            // not pile up.
            EventSaleCallback = null;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        //步进
        private int _Step(int nStep)
        {
            int nTempData = m_nNumber + nStep;
            
            m_nNumber = ValidNumber(nTempData);
            return m_nNumber;
        }

        //数字步进
        public int Step(int nStepLevel)
        {
            // Levels 1, 2 and 3 map to steps of 1, 10 and 100, and any other level, 0 included,
            // steps by 1. The sign gives the direction: level -2 with quantity 50 and count 200
            // gives 40.
            int nStepLevelTemp = Math.Abs(nStepLevel);
            
            //默认1
            int nStep = 1;
            if(nStepLevelTemp == 1)
            {
                nStep = 1;
            }
            else if(nStepLevelTemp == 2)
            {
                nStep = 10;
            }
            else if(nStepLevelTemp == 3)
            {
                nStep = 100;
            }
            
            //正负号
            if(nStepLevel < 0)
            {
                nStep = -nStep;
            }
            
            return _Step(nStep);
        }

        //数量略缩
        public int ValidNumber(int nNumber)
        {
            // Clamps to 1..Count, with values of 0 or below becoming 1. With Count 0, a positive
            // input gives 0 and any other input gives 1.
            if (nNumber > Count)
                return Count;
            else if (nNumber <= 0)
                return 1;
            else
                return nNumber;
        }

        //数量处理
        public int ValidNumber(float fNumber)
        {
            // Treats fNumber as a fraction of the held count, truncated: 0.5 of 7 gives 3, and 0.0
            // gives 1 after clamping.
            int nTemp = (int)(fNumber*Count);
            
            return ValidNumber(nTemp);
        }
        #endregion

        #region interface
        public void OnClickSure()
        {
            if (EventSaleCallback != null)
            {
                // m_nNumber is whatever the last step or set left it at; it is reset to a valid
                // starting quantity for the item on each open.
                EventSaleCallback(m_itemInfo, m_nNumber);
            }

            // Closes whether or not a callback was registered.
            Close();
        }
        #endregion
    }
}
