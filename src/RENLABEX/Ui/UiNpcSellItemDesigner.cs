/*
 * Drives an NPC shop window with the NPC's header, an optional remaining-time countdown, one row
 * per item for sale, and three currency counters. Init subscribes to the logic's goods-update
 * event and to coin-count changes, and ShowFinished then builds the header, the rows and the
 * counters. The goods event passes -1 for a full rebuild or a row index for one row. That row is
 * removed when sold out with limited stock, and refreshed otherwise. Release unsubscribes,
 * destroys the rows and stops the countdown timer.
 */
using RENLABEX.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNpcSellItemDesigner : NGUIDesignerBase
    {
        [Tooltip("Npc图标")]
        [SerializeField]
        private UISprite m_uiNpcIcon;
        [Tooltip("Npc名字")]
        [SerializeField]
        private UILabel m_uiNpcName;
        [Tooltip("Npc称号")]
        [SerializeField]
        private UILabel m_uiNpcRP;
        [Tooltip("Npc介绍")]
        [SerializeField]
        private UILabel m_uiNpcDetails;

        [Tooltip("剩余时间")]
        [SerializeField]
        private UILabel m_uiResidueTime;

        [Tooltip("关闭按钮")]
        [SerializeField]
        private GameObject m_uiBtnClose;

        [Tooltip("货币列表")]
        [SerializeField]
        private UiCurrencyPanel[] m_arrCurrencyPanel = new UiCurrencyPanel[3];

        [SerializeField]
        private UITable m_uiTable;
        [SerializeField]
        private UIScrollView m_uiScrollview;

        [Tooltip("需要隐藏刷新CD的父物体")]
        [SerializeField]
        private GameObject  m_objCDTime;
      
        private List<GameObject> m_ltGoodsItem;
        private UiNpcSellItemLogic m_iUiLogic;

        public override void Init()
        {
            m_iUiLogic = this.UiLogic as UiNpcSellItemLogic;
            if (m_iUiLogic != null)
            {
                // These are += subscriptions, so Release has to remove both to keep the logic from
                // calling a released designer.
                m_iUiLogic.EventUpdateGoodsItem += EventUpdateGoodsItem;
                m_iUiLogic.m_iMoudlePlay.EventCoinNumChanged += RefreshCoinChanged;
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            InitNpcUi();
            InitItemUi();
            SetCurrency();
            base.ShowFinished();
        }

        public void InitNpcUi()
        {
            if (m_iUiLogic == null || m_iUiLogic.NpcTemplate == null)
            {
                return;
            }

            if (m_uiNpcIcon != null)
            {
                SetIcon(m_uiNpcIcon, m_iUiLogic.NpcTemplate.npc_icon);
            }

            if (m_uiNpcName != null)
            {
                m_uiNpcName.text = m_iUiLogic.NpcTemplate.name;
            }

            if (m_uiNpcRP != null)
            {
                m_uiNpcRP.text = m_iUiLogic.NpcTemplate.rpdes;
            }

            if (m_uiNpcDetails != null)
            {
                m_uiNpcDetails.text = m_iUiLogic.NpcTemplate.des;
            }



            if (m_uiBtnClose != null)
            {
                // Assigning onClick replaces the previous handler, so repeated calls to InitNpcUi
                // do not stack click handlers.
                UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
            }

            if (m_uiResidueTime != null)
            {
                // Stopping first keeps a rebuild through UpdateGoodsItems from starting a second
                // looping countdown.
                TimeCallBack.StopAllSelf(this);

                if (m_iUiLogic.IsShowSellGoodsTime == true)
                {
                    if(m_objCDTime != null)
                    {
                         m_objCDTime.SetActive(true);
                    }

                    m_uiResidueTime.gameObject.SetActive(true);
                    // Updating immediately makes the label correct before the first tick; the
                    // target argument is ignored by UpdateTime.
                    UpdateTime(gameObject);
                    TimeCallBack.BeginForNormalCallBack(this, 1, UpdateTime, TimeCallBack.E_Style.Loop);
                }
                else
                {
                    if (m_objCDTime != null)
                    {
                        m_objCDTime.SetActive(false);
                    }
                    m_uiResidueTime.gameObject.SetActive(false);
                }
            }


        }

        private void UpdateGoodsItems()
        {
            InitNpcUi();
            InitItemUi();
        }


        private void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }
        

        private void UpdateTime(object iTarget)
        {
            // A negative remaining time is shown as 0 and ends the looping countdown, e.g. -3
            // displays the formatted zero.
            int nTime = m_iUiLogic.SellGoodsTime;
            if (nTime  < 0)
            {
                nTime = 0;
                TimeCallBack.StopAllSelf(this);
            }
            if (m_uiResidueTime != null)
            {
                m_uiResidueTime.text = CTools.Get00_00TimeFormat( nTime);
            }
        }

        public void InitItemUi()
        {
            if (m_iUiLogic == null || m_iUiLogic.SellGoods == null || m_uiTable == null)
            {
                return;
            }

            // Old rows are destroyed first, so the new list lines up with SellGoods from index 0.
            ToolsForUI.ClearObjList(ref m_ltGoodsItem, m_iUiLogic);

            m_ltGoodsItem = new List<GameObject>();

            GameObject objGoods = null;
            UiNpcSellItemPanel result = null;

            for (int i = 0; i < m_iUiLogic.SellGoods.Count; i++)
            {
                // Row i is built from SellGoods[i], and its buy button is routed back through
                // OnClickBuy.
                objGoods = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_NPC_ShopWindow/NPC_ShopWindow_commodityModel.prefab", m_uiTable.transform);

                if (objGoods != null)
                {
                    result = objGoods.GetComponent<UiNpcSellItemPanel>();
                    if (result != null)
                    {
                        result.SetUp(m_iUiLogic.SellGoods[i], m_iUiLogic);
                        result.EventOnClickBtn = OnClickBuy;
                    }
                    m_ltGoodsItem.Add(objGoods);

                }
            }

            if (m_uiTable != null)
            {
                m_uiTable.Reposition();
            }
            if (m_uiScrollview != null)
            {
                // After a rebuild the scroll view returns to its starting position.
                m_uiScrollview.ResetPosition();
            }
        }

        private void OnClickBuy(GoodsItem goods)
        {
            m_iUiLogic.OnClickBuyGoods(goods);
        }

        /// <summary>
        /// -1 rebuilds the header and all rows; an index past the current rows is ignored.
        /// </summary>
        private void EventUpdateGoodsItem(int Index)
        {
            if (Index == -1)
            {
                UpdateGoodsItems();
                return;
            }

            if(Index >= m_ltGoodsItem.Count )
            {
                return;
            }


            // A row is removed when its remaining count is at or below 0 and its inventory value
            // is not -1; any other row is redrawn with the updated goods data.
            if (m_iUiLogic.SellGoods[Index].nBugCount <= 0 &&
                m_iUiLogic.SellGoods[Index].Template.nGoods_Inventory != -1
                )
            {
                m_iUiLogic.RemovePanel(m_ltGoodsItem[Index].gameObject);
                m_ltGoodsItem.RemoveAt(Index);
                if (m_uiTable != null)
                {
                    // repositionNow defers the table layout to NGUI's next update instead of
                    // laying it out immediately.
                    m_uiTable.repositionNow = true;
                }
            }
            else
            {
                UiNpcSellItemPanel result = m_ltGoodsItem[Index].GetComponent<UiNpcSellItemPanel>();
                if (result != null)
                {
                    result.Refresh(m_iUiLogic.SellGoods[Index]);
                }
            }
        }

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateGoodsItem -= EventUpdateGoodsItem;
                m_iUiLogic.m_iMoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;
                ToolsForUI.ClearObjList(ref m_ltGoodsItem, m_iUiLogic);
            }

            TimeCallBack.StopAllSelf(this);

            base.Release();
        }

        private void RefreshCoinChanged(E_CoinType eCoinType, int nOldNum, int nNowNum)
        {
            if (m_arrCurrencyPanel != null)
            {
                // Only the first panel showing the changed currency is updated, with the total
                // read again through GetCurrencyNum instead of nNowNum.
                int nCurID = CTools.GetCurrencyId(eCoinType);
                for (int i = 0; i < m_arrCurrencyPanel.Length; ++i)
                {
                    if (m_arrCurrencyPanel[i] != null && m_arrCurrencyPanel[i].CurrencyID == nCurID)
                    {
                        m_arrCurrencyPanel[i].UpdateCurrency(GetCurrencyNum(eCoinType));
                        break;
                    }
                }
            }
        }

        private void SetCurrency()
        {
            if (m_arrCurrencyPanel != null && m_arrCurrencyPanel.Length >= 3)
            {
                if (m_arrCurrencyPanel[0] != null)
                {
                    int nCurID = CTools.GetCurrencyId(E_CoinType.Silver);
                    m_arrCurrencyPanel[0].SetUp(nCurID, GetCurrencyNum(E_CoinType.Silver));
                }

                if (m_arrCurrencyPanel[1] != null)
                {
                    int nCurID = CTools.GetCurrencyId(E_CoinType.Gold);
                    m_arrCurrencyPanel[1].SetUp(nCurID, GetCurrencyNum(E_CoinType.Gold));
                }

                if (m_arrCurrencyPanel[2] != null)
                {
                    int nCurID = CTools.GetCurrencyId(E_CoinType.Jade);
                    m_arrCurrencyPanel[2].SetUp(nCurID, GetCurrencyNum(E_CoinType.Jade));
                }
            }
        }

        private int GetCurrencyNum( E_CoinType eCoinType)
        {
            switch (eCoinType)
            {
                case E_CoinType.Gold:
                    // Gold shown is bound plus unbound gold, e.g. 100 and 50 display as 150.
                    return m_iUiLogic.m_iMoudlePlay.RoleInfo.Gold + m_iUiLogic.m_iMoudlePlay.RoleInfo.NoBindGold;

                case E_CoinType.Silver:
                    return m_iUiLogic.m_iMoudlePlay.RoleInfo.Silver;

                case E_CoinType.Jade:
                    return m_iUiLogic.m_iMoudlePlay.RoleInfo.Jade;
            }

            // Any coin type other than gold, silver or jade counts as 0.
            return 0;
        }

    }
}
