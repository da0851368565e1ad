/*
 * Shows one union store goods cell: Setup fills the item, price, source text and, for system-put
 * goods, a remaining-time label that UpdateRemainTime refreshes once per second. Selecting the
 * cell's toggle reports the goods' hash id through EventOnItemClick. When the time runs out,
 * EventTimeToFresh tells the owner to refresh. Release stops the repeating update and drops both
 * events and the stored info.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionStoreBigItemPanel : BomberUiPanel
    {
        /// <summary>
        /// 触发选中该条目的delegate
        /// </summary>
        /// <param name="_hashid"></param>
        public delegate void DelegateOnItemClick(string _hashid);
        /// <summary>
        /// 触发选中该条目的delegate
        /// </summary>
        public DelegateOnItemClick EventOnItemClick;
        /// <summary>
        /// 触发每秒倒计时的delegate
        /// </summary>
        public Action EventTimeToFresh;

        /// <summary>
        /// 选中状态
        /// </summary>
        public UIToggle m_uiToggle;
        /// <summary>
        /// 物品
        /// </summary>
        [SerializeField]
        [Header("物品格子")]
        private UiCommonSmallItemPanel uiItemPanel;
        /// <summary>
        /// 价格
        /// </summary>
        [SerializeField]
        [Header("价格")]
        private UILabel uiItemPrice;
        /// <summary>
        /// 倒计时
        /// </summary>
        [SerializeField]
        [Header("倒计时")]
        private UILabel uiTime;
        [SerializeField]
        [Header("倒计时显示节点")]
        private GameObject uiTimeRoot;

        [SerializeField]
        [Header("来源文字")]
        private UILabel uiSourceText;

        [SerializeField]
        [Header("来源文字显示节点")]
        private GameObject uiSourceTextRoot;

        /// <summary>
        /// 数据存储
        /// </summary>
        private CUnionStoreItemInfo ItemInfo;
        public override void Release()
        {

            // The repeating update is found by method name, so renaming UpdateRemainTime breaks
            // both this call and the InvokeRepeating in Setup.
            CancelInvoke("UpdateRemainTime");
            EventTimeToFresh = null;
            ItemInfo = null;
            EventOnItemClick = null;
            // This runs after the event and info are cleared, so it only unticks the toggle and
            // raises no selection.
            Set(false);
            base.Release();
        }

        private void OnToggleSelect(GameObject go)
        {
            Set(true);
        }

        /// <summary>
        /// The toggle is always set, but the hash id is reported only for a true value with both a
        /// handler and stored info.
        /// </summary>
        public void Set(bool bSet)
        {
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(bSet);
            }

            if (bSet && EventOnItemClick != null && ItemInfo != null)
            {
                EventOnItemClick(ItemInfo.sHashId);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="_ItemInfo"></param>
        public void Setup(CUnionStoreItemInfo _ItemInfo)
        {
            // The toggle starts unticked, and clicking it selects the cell through OnToggleSelect.
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(false);
                ToolsForUI.AddClickEvent(m_uiToggle.gameObject, OnToggleSelect);
            }

            // All content is filled only when the item slot and the info are both present;
            // otherwise ItemInfo stays as it was.
            if (uiItemPanel != null && _ItemInfo != null)
            {
                ItemInfo = _ItemInfo;
                // The item icon is set only when the id exists in the ItemBaseData table; price
                // and the rest still update.
                if (AData<ItemBaseData>.Dict.ContainsKey(_ItemInfo.nID))
                {
                    uiItemPanel.UiLogic = base.UiLogic;
                    uiItemPanel.SetItemData(AData<ItemBaseData>.Dict[_ItemInfo.nID], _ItemInfo.nCount, false, null);
                }
                if (uiItemPrice != null)
                {
                    uiItemPrice.text = _ItemInfo.nPrice.ToString();
                }

                bool bHasText = !string.IsNullOrEmpty(_ItemInfo.sItemSourceText);
                // The source node is shown only for non-empty text.
                ToolsForUI.FastSetActive(uiSourceTextRoot, bHasText);
                if (bHasText && uiSourceText != null)
                {
                    uiSourceText.text = _ItemInfo.sItemSourceText;
                }

                ToolsForUI.FastSetActive(uiTimeRoot, _ItemInfo.isSystemPut);
                if (uiTime != null)
                {
                    if (_ItemInfo.isSystemPut)
                    {
                        UpdateRemainTime();
                        // The first update runs at once; after that InvokeRepeating calls it every
                        // second, starting one second later.
                        InvokeRepeating("UpdateRemainTime", 1, 1);
                    }
                    else
                    {
                        uiTime.text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// 刷新数量
        /// </summary>
        /// <param name="_num"></param>
        public void RefreshNum(int _num)
        {
            if (uiItemPanel != null)
            {
                uiItemPanel.SetItemNum(_num);
            }
        }

        /// <summary>
        /// 注入当前迷你宝箱现有数量
        /// </summary>
        /// <param name="_havenum"></param>
        public void ChangePriceColor(int _havenum)
        {
            if ((uiItemPrice != null) && (ItemInfo != null))
            {
                // Red when the price exceeds the amount held: price 10 with 10 held is green, and
                // with 9 held it is red.
                uiItemPrice.color = (ItemInfo.nPrice > _havenum) ? Color.red : Color.green;
            }
        }

        /// <summary>
        /// 更新每秒的倒计数时
        /// </summary>
        private void UpdateRemainTime()
        {
            if (ItemInfo != null)
            {
                long aMasterTimeMS = CGameMaster.Instance.CurServerTimeMS;
                // The integer division drops partial seconds.
                long lRemaintimeSec = (ItemInfo.disapearMS - aMasterTimeMS) / 1000;
                string sText = string.Empty;
                //显示语言换成多国语言
                if (lRemaintimeSec > 24 * 3600)
                {
                    sText = CTools.GetTextByStrID(90090409, lRemaintimeSec / (24 * 3600));
                }
                else if (lRemaintimeSec > 3600)
                {
                    sText = CTools.GetTextByStrID(90090410, lRemaintimeSec / 3600);
                }
                else if (lRemaintimeSec > 60)
                {
                    sText = CTools.GetTextByStrID(90090411, lRemaintimeSec / 60);
                }
                else if (lRemaintimeSec > 0)
                {
                    sText = CTools.GetTextByStrID(90090412);
                }
                else
                {
                    // While the remaining time stays at or below zero, this fires EventTimeToFresh
                    // on every tick, because the repeating call is not cancelled here.
                    sText = CTools.GetTextByStrID(90090413);
                    if (EventTimeToFresh != null)
                    {
                        EventTimeToFresh();
                    }
                }

                if (uiTime != null)
                {
                    uiTime.text = sText;
                }
            }
        }
    }
}
