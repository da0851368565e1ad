/*
 * Shows one shop entry: the item's quality frame, icon, quality-formatted name, a row of price
 * entries and the purchase-limit texts, and reports selection through EventOnItemClick. Setup
 * drives the panel. It destroys the old price rows and fills the item visuals. It then creates one
 * price row per currency item with its icon, writes each row's amount by matching the same item
 * ID, and finally calls RefreshBuyLimitText. The price rows live in m_ltPanelMallItemPriceInfo.
 * They are created lazily by the two UpdatePriceInfo methods and destroyed only by
 * ReleaseMallItemPriceInfo, which Setup and Release both call first.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;
using LiteExtra;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiMallItemPanel : UiItemCommonPanelBase
    {
        /// <summary>
        /// Raised by Set(true) with the entry currently shown; that entry may be null if Setup has
        /// not stored one yet or Release has cleared it.
        /// </summary>
        public delegate void DelegateOnItemClick(CMallItemInfo aMallItemInfo);
        public DelegateOnItemClick EventOnItemClick = null;

        public UIToggle m_uiToggle = null;

        public UISprite m_uiSpriteQuailty = null;
        public UISprite m_uiSpriteIcon = null;

        public UILabel m_uiLabelName = null;
        public UILabel m_uiLabelLimitType = null;
        public UILabel m_uiLabelDayLimit = null;
        public UITable m_uiTabelPrice = null;

        /// <summary>
        /// Entry last given to a non-null Setup call; Set, RefreshBuyLimitText and ReSetup read it
        /// again.
        /// </summary>
        private CMallItemInfo m_aMallItemInfo = null;

        /// <summary>
        /// One price row per item ID: the currency item's ID, or the mall item's own ID for
        /// single-currency prices. Null until the first row is needed, and null again after
        /// ReleaseMallItemPriceInfo.
        /// </summary>
        private List<UiMallItemPriceInfo> m_ltPanelMallItemPriceInfo = null;
        public override void Init()
        {
            base.Init();

            if (m_uiToggle != null)
            {
                // The toggle is reset directly rather than through Set, so initialising never
                // raises EventOnItemClick.
                m_uiToggle.Set(false);
                ToolsForUI.AddClickEvent(m_uiToggle.gameObject, OnToggleSelect);
            }
        }

        /// <summary>
        /// Click handler on the toggle; going through Set(true) both checks the toggle and notifies
        /// the listener.
        /// </summary>
        private void OnToggleSelect(GameObject go)
        {
            this.Set(true);
        }

        public void Set(bool bSet)
        {
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(bSet);
            }

            // Only selection notifies the listener; Set(false) just clears the toggle.
            if (true == bSet && EventOnItemClick != null)
            {
                EventOnItemClick(m_aMallItemInfo);
            }
        }

        /// <summary>
        /// Writes the amount text into the price row keyed by itemInfo.iId, creating the row under
        /// m_uiTabelPrice if none exists yet. Without a price table nothing is created or recorded.
        /// </summary>
        private void UpdatePriceInfoPriceValue(ItemBaseData itemInfo, string strPrice)
        {
            if (itemInfo == null || m_uiTabelPrice == null)
            {
                return;
            }

            if (m_ltPanelMallItemPriceInfo == null)
            {
                m_ltPanelMallItemPriceInfo = new List<UiMallItemPriceInfo>();
            }

            bool bFaint = false;

            // Linear search by ID. These methods add a row only when no match exists, so each ID
            // has at most one row.
            for (int i = 0; i < m_ltPanelMallItemPriceInfo.Count; ++i)
            {
                if (itemInfo.iId == m_ltPanelMallItemPriceInfo[i].ItemID)
                {
                    bFaint = true;

                    m_ltPanelMallItemPriceInfo[i].m_uiLabelName.text = strPrice;

                    break;
                }
            }

            if (false == bFaint)
            {
                // A new row is instantiated from the prefab as a child of the price table. If the
                // load or the component lookup fails nothing is recorded, so a later call for the
                // same ID tries to create the row again.
                GameObject obj = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CofCWindow/CofCWindow_itemSelectModel_Model.prefab", m_uiTabelPrice.transform);

                if (obj != null)
                {
                    UiMallItemPriceInfo panel = obj.GetComponent<UiMallItemPriceInfo>();

                    if (panel != null)
                    {
                        panel.ItemID = itemInfo.iId;

                        panel.m_uiLabelName.text = strPrice;

                        // Init runs with the default needClick of false, so the row's tip button
                        // is hidden.
                        panel.Init(CGameMaster.Instance.MoudlePlay);

                        // The table is laid out again after each insertion so the new row takes
                        // its place beside the others.
                        m_uiTabelPrice.Reposition();

                        m_ltPanelMallItemPriceInfo.Add(panel);
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup-or-create flow as UpdatePriceInfoPriceValue, but it sets the row's icon
        /// sprite instead of its amount. Whichever of the two runs first for an ID creates the row,
        /// and the other reuses it.
        /// </summary>
        private void UpdatePriceInfoIconPath(ItemBaseData itemInfo, string strIconPath)
        {
            if (itemInfo == null || m_uiTabelPrice == null)
            {
                return;
            }

            if (m_ltPanelMallItemPriceInfo == null)
            {
                m_ltPanelMallItemPriceInfo = new List<UiMallItemPriceInfo>();
            }

            bool bFaint = false;

            for (int i = 0; i < m_ltPanelMallItemPriceInfo.Count; ++i)
            {
                if (itemInfo.iId == m_ltPanelMallItemPriceInfo[i].ItemID)
                {
                    bFaint = true;

                    SetIcon(m_ltPanelMallItemPriceInfo[i].m_uiSpriteIcon, strIconPath);

                    break;
                }
            }

            if (false == bFaint)
            {
                GameObject obj = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CofCWindow/CofCWindow_itemSelectModel_Model.prefab", m_uiTabelPrice.transform);

                if (obj != null)
                {
                    UiMallItemPriceInfo panel = obj.GetComponent<UiMallItemPriceInfo>();

                    if (panel != null)
                    {
                        panel.ItemID = itemInfo.iId;

                        SetIcon(panel.m_uiSpriteIcon, strIconPath);

                        panel.Init(CGameMaster.Instance.MoudlePlay);

                        m_uiTabelPrice.Reposition();

                        m_ltPanelMallItemPriceInfo.Add(panel);
                    }
                }
            }
        }

        /// <summary>
        /// Each row is released before its GameObject is removed through UiLogic; null entries are
        /// skipped.
        /// </summary>
        void ReleaseMallItemPriceInfo()
        {
            if (null != m_ltPanelMallItemPriceInfo)
            {
                for (int i = 0; i < m_ltPanelMallItemPriceInfo.Count; ++i)
                {
                    if (m_ltPanelMallItemPriceInfo[i] != null)
                    {
                        m_ltPanelMallItemPriceInfo[i].Release();
                        base.UiLogic.RemovePanel(m_ltPanelMallItemPriceInfo[i].gameObject);
                    }
                }

                m_ltPanelMallItemPriceInfo.Clear();
                // Dropping the list makes the next UpdatePriceInfo call start a fresh one.
                m_ltPanelMallItemPriceInfo = null;
            }
        }

        /// <summary>
        /// Clears the price rows, the listener and the stored entry. It then unchecks the toggle
        /// directly so no click event fires during teardown, and only then hands over to the base
        /// class.
        /// </summary>
        public override void Release()
        {
            ReleaseMallItemPriceInfo();

            EventOnItemClick = null;
            m_aMallItemInfo = null;

            if (m_uiToggle != null)
            {
                m_uiToggle.Set(false);
            }

            base.Release();
        }

        /// <summary>
        /// Rebuilds the panel for aMallItemInfo. Old price rows are cleared even when the argument
        /// is null; in that case the other widgets and the stored entry keep their previous values.
        /// </summary>
        public void Setup(CMallItemInfo aMallItemInfo)
        {
            ReleaseMallItemPriceInfo();

            if (aMallItemInfo == null)
            {
                return;
            }

            m_aMallItemInfo = aMallItemInfo;

            if (m_uiSpriteQuailty != null)
            {
                SetQualityIcon(m_uiSpriteQuailty, aMallItemInfo.aItemData.quality);
            }

            if (m_uiSpriteIcon != null)
            {
                SetIcon(m_uiSpriteIcon, aMallItemInfo.aItemData.icon);
            }

            SetTag(aMallItemInfo.aItemData);

            // Icon pass: the buy type picks the currency icon. For a single-currency type the row
            // is keyed by the mall item's own ID. The later price pass uses that same ID when
            // ltItemPricePair is null, so it lands in this row. A buy type not listed here creates
            // no row at this step.
            switch (aMallItemInfo.eMallBuyType)
            {
                case EMallBuyType.EMBT_MONEY:
                    {
                        UpdatePriceInfoIconPath(aMallItemInfo.aItemData, SourceData.Dict[91202097].SourcePath);
                    }
                    break;
                case EMallBuyType.EMBT_Gold:
                    {
                        UpdatePriceInfoIconPath(aMallItemInfo.aItemData, SourceData.Dict[91202096].SourcePath);
                    }
                    break;
                case EMallBuyType.EMBT_DIAMOND:
                    {
                        UpdatePriceInfoIconPath(aMallItemInfo.aItemData, SourceData.Dict[91201282].SourcePath);
                    }
                    break;
                case EMallBuyType.EMBT_HOMELAND_GOLD:
                    {
                        UpdatePriceInfoIconPath(aMallItemInfo.aItemData, SourceData.Dict[91202098].SourcePath);
                    }
                    break;
                case EMallBuyType.EMBT_LADDER_GOLD:
                    {
                        UpdatePriceInfoIconPath(aMallItemInfo.aItemData, SourceData.Dict[91202678].SourcePath);
                    }
                    break;
                case EMallBuyType.EMBT_GOLD_TEAM_GLORY_SCORE:
                    {
                        UpdatePriceInfoIconPath(aMallItemInfo.aItemData, ItemBaseData.Dict[50000002].icon.SourcePath);
                    }
                    break;
                case EMallBuyType.EMBT_RUNNING_MAN_SCORE:
                    {
                        UpdatePriceInfoIconPath(aMallItemInfo.aItemData, ItemBaseData.Dict[50000078].icon.SourcePath);
                    }
                    break;
                case EMallBuyType.EMBT_MULTI:
                    {
                        // Each price pair gets its own row keyed by the currency item's ID; for
                        // example, pairs (A, 5) and (B, 10) give rows A and B with their icons.
                        // Missing item definitions are logged and skipped.
                        List<CItemPair> ltItemPricePair = aMallItemInfo.ltItemPricePair;
                        if (null != ltItemPricePair)
                        {
                            for (int i = 0; i < ltItemPricePair.Count; i++)
                            {
                                ItemBaseData itemBase = ItemBaseData.Dict[ltItemPricePair[i].nItemID];
                                if (itemBase == null)
                                {
                                    BLog.E("item base is null with id: " + ltItemPricePair[i].nItemID);
                                    continue;
                                }

                                UpdatePriceInfoIconPath(itemBase, itemBase.icon.SourcePath);
                            }
                        }
                    }
                    break;
                default:
                    {
                    }
                    break;
            }

            if (m_uiLabelName != null)
            {
                int iQuality = aMallItemInfo.aItemData.quality;
                string strItemName = string.Empty;

                // A null name is passed on as an empty string so the formatter still receives a
                // string.
                if (aMallItemInfo.aItemData.name != null)
                {
                    strItemName = aMallItemInfo.aItemData.name;
                }

                m_uiLabelName.text = TxtData.GetItemNameFormatedByQuality(iQuality, strItemName);
            }

            // Price pass: with pairs, the example rows A and B receive "5" and "10". Without
            // pairs, the row keyed by the mall item's ID receives the formatted nPrice.
            List<CItemPair> ltItemPricePair1 = aMallItemInfo.ltItemPricePair;
            if (null != ltItemPricePair1)
            {
                for (int i = 0; i < ltItemPricePair1.Count; i++)
                {
                    ItemBaseData itemBase = ItemBaseData.Dict[ltItemPricePair1[i].nItemID];
                    if (itemBase == null)
                    {
                        BLog.E("item base is null with id: " + ltItemPricePair1[i].nItemID);
                        continue;
                    }

                    UpdatePriceInfoPriceValue(itemBase, ltItemPricePair1[i].nItemNum.ToString());
                }
            }
            else
            {
                UpdatePriceInfoPriceValue(aMallItemInfo.aItemData, ToolsForUI.GetOverCount(aMallItemInfo.nPrice).ToString());
            }

            // Limit texts are refreshed last, from the entry just stored.
            RefreshBuyLimitText();
        }

        /// <summary>
        /// Fills the limit-type and count labels from the shop limit. When the entry has a buy
        /// condition that is not met, it replaces both texts with a color-tagged condition text and
        /// the required value. Returns without touching the labels if no entry is stored.
        /// </summary>
        public void RefreshBuyLimitText()
        {
            if (m_aMallItemInfo == null)
            {
                return;
            }

            string strLimitTypeDes = string.Empty;
            int nCanBuyNum = 0;
            E_ShopLimitType eLimitType = E_ShopLimitType.None;

            m_aMallItemInfo.GetShopLimit(out eLimitType, out nCanBuyNum);

            // None and ByDay each have their own text; every other limit type shares a third.
            if (eLimitType == E_ShopLimitType.None)
            {
                strLimitTypeDes = CTools.GetTextByStrID(90094608);
            }
            else if (eLimitType == E_ShopLimitType.ByDay)
            {
                strLimitTypeDes = CTools.GetTextByStrID(90090282);
            }
            else
            {
                strLimitTypeDes = CTools.GetTextByStrID(90090283);
            }

            bool bOpenBuyLimit = false;
            // A count of zero or less shows as an empty label.
            string strCanBuyNum = (nCanBuyNum > 0) ? nCanBuyNum.ToString() : string.Empty;

            {
                //购买条件检验：为空时不检验
                E_BuyLimit_Type eBuyLimitType = E_BuyLimit_Type.None;
                int iCurValue = -1;  //初始化-1防止默认为0时，取不到数据造成误判，且使用-1原因是0是默认起始的数据，故特殊处理
                int iNeedValue = -1;
                string strLimitColorDefault = "[ff0000]";
                // The condition check is skipped entirely when there is no mall data, no buy
                // limit, or the limit type is None, so the shop-limit texts stay as they are.
                if (m_aMallItemInfo.aMallData != null
                    && m_aMallItemInfo.aMallData.aBuyLimit != null
                    && m_aMallItemInfo.aMallData.aBuyLimit.eBuyLimitType != E_BuyLimit_Type.None)
                {
                    MallData.CBuyLimit refCBuyLimit = m_aMallItemInfo.aMallData.aBuyLimit;
                    CMoudlePlay iMoudlePlay = CGameMaster.Instance.MoudlePlay;
                    eBuyLimitType = refCBuyLimit.eBuyLimitType;
                    switch (refCBuyLimit.eBuyLimitType)
                    {
                        case E_BuyLimit_Type.EBLT_GoldTeamLevel:
                            CRoleInfo PlayerRole = iMoudlePlay.RoleInfo;
                            if (PlayerRole != null
                                && PlayerRole.DragonGroupMajorInfo != null
                                && PlayerRole.DragonGroupMajorInfo.aGloryInfo != null)
                            {
                                MyDragonGroupMajorInfo.CTouchGoldSmallTeamGloryInfo aGloryInfo = PlayerRole.DragonGroupMajorInfo.aGloryInfo;
                                // While fights are still needed to unlock the feature, the color
                                // tag changes and iCurValue stays -1. The condition then counts as
                                // unmet whatever the score.
                                if (aGloryInfo.nUnlockGloryFuncNeedFightCount > 0)
                                {
                                    //硬解锁
                                    strLimitColorDefault = "[C3C9F0]";
                                    iCurValue = -1;
                                }
                                else
                                {
                                    //软解锁
                                    iCurValue = aGloryInfo.nGloryScore;
                                }
                            }
                            break;
                        case E_BuyLimit_Type.EBLT_LadderLevel:
                            // The current value is the team ladder level; if that pattern is
                            // missing or is not a LadderTeamModel, iCurValue stays -1.
                            LadderTeamModel LogicLadder = iMoudlePlay.LogicLadder.GetLadderPattern(ELadderType.Team) as LadderTeamModel;
                            if (LogicLadder != null)
                            {
                                iCurValue = LogicLadder.LadderLevel;
                            }
                            break;
                    }
                    iNeedValue = refCBuyLimit.nValue;
                    // The condition is unmet when no current value was found or the value is below
                    // nValue. For example, a required score of 1200 with a glory score of 900
                    // opens the limit, while 1200 or more does not. For a condition type not
                    // handled above, iCurValue stays -1, so the condition always counts as unmet.
                    if (-1 == iCurValue || iCurValue < iNeedValue)
                    {
                        bOpenBuyLimit = true;
                    }
                }

                if (bOpenBuyLimit)
                {
                    // Only the two handled types rewrite the texts; for any other type both labels
                    // keep the shop-limit texts even when the condition is unmet.
                    switch (eBuyLimitType)
                    {
                        case E_BuyLimit_Type.EBLT_GoldTeamLevel:
                            strLimitTypeDes = strLimitColorDefault + CTools.GetTextByStrID(90099325);
                            // For example, a required score of 1200 shows as the color tag
                            // followed by "1200".
                            strCanBuyNum = strLimitColorDefault + iNeedValue;//需求分数
                            break;
                        case E_BuyLimit_Type.EBLT_LadderLevel:
                            strLimitTypeDes = strLimitColorDefault + CTools.GetTextByStrID(90099326);
                            LadderSmallLevelData aSmallLevelData = null;
                            // The required value is used as a ladder level key and shown as that
                            // level's name text. If the key is not found, the count label keeps
                            // the shop-limit count.
                            if (LadderSmallLevelData.Dict.TryGetValue(iNeedValue, out aSmallLevelData) && aSmallLevelData != null)
                            {
                                strCanBuyNum = strLimitColorDefault + CTools.GetTextByStrID(aSmallLevelData.nName);
                            }
                            break;
                    }
                }
            }

            if (m_uiLabelLimitType != null)
            {
                m_uiLabelLimitType.text = strLimitTypeDes;
            }

            if (m_uiLabelDayLimit != null)
            {
                m_uiLabelDayLimit.text = strCanBuyNum;
            }
        }

        /// <summary>
        /// Re-runs Setup with the stored entry; if none is stored, it only clears the price rows.
        /// </summary>
        public void ReSetup()
        {
            this.Setup(m_aMallItemInfo);
        }
    }
}
