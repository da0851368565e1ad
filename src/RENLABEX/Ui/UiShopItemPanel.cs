/*
 * Fills one shop list cell from a CShopItemInfoBase. Setup stores the item and an optional
 * currency item id, then sends CShopItemInfo to SetUpShopInfo and CMallItemInfo to SetupMallInfo;
 * any other subtype is stored but not drawn. Both paths set the quality frame, icon, name, price,
 * purchase-limit label, currency icon and badges, then reposition the price table. For mall items,
 * RefreshBuyLimitText compares the item's buy requirement with the player's current values from
 * CGameMaster; when it is unmet, the limit text becomes a colored requirement message. Toggle and
 * icon clicks select the cell and raise EventToggleClick, and ReSetup redraws from the stored
 * item.
 */
#define ASSERTS
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;


namespace RENLABEX.Ui
{
    public class UiShopItemPanel : UiItemCommonPanelBase
    {
        #region 事件

        /// <summary>
        /// 【切换控制器】切换
        /// </summary>        
        public DelegateToggleClick EventToggleClick;

        /// <summary>
        /// 【触发控制器】另类切换
        /// </summary>
        public DelegateToggleClick EventIconClick;

        /// <summary>
        /// 【切换控制器】切换
        /// </summary>
        public delegate void DelegateToggleClick(CShopItemInfoBase aShopItemInfo);

        #endregion

        #region 变量

        /// <summary>
        /// 切换控制
        /// </summary>                
        public UIToggle m_uiToggle;

        /// <summary>
        /// 品质图标
        /// </summary>        
        public UISprite m_uiSpriteQuailty;

        /// <summary>
        /// 物品的图标
        /// </summary>        
        public UISprite m_uiSpriteIcon;

        /// <summary>
        /// 物品的名字
        /// </summary>        
        public UILabel m_uiLabelName;

        /// <summary>
        /// 商品的价格
        /// </summary>        
        public UILabel m_uiLabelPrice;

        /// <summary>
        /// 商品的每日限购类型
        /// </summary>
        public UILabel m_uiLabelLimitType;

        /// <summary>
        /// 商品的今日限购次数
        /// </summary>
        public UILabel m_uiLabelDayLimit;

        /// <summary>
        /// 文字热卖或者新品的显示控制
        /// </summary>        
        public GameObject m_objDiscount;

        /// <summary>
        /// 文字 - 热卖或者新品的显示
        /// </summary>
        public UILabel m_uiLabelDiscount;

        /// <summary>
        /// 热卖或者新品的显示控制
        /// </summary>        
        public GameObject m_objHotOrNew;

        /// <summary>
        /// 图片 - 热卖或者新品的显示        
        /// </summary>
        public UISprite m_uiSpriteHotOrNew; 

        /// <summary>
        /// 价格显示界面的table
        /// </summary>        
        public UITable m_uiTable;

        /// <summary>
        /// 限购时间的显示
        /// </summary>        
        public UISprite m_uiSpriteGoldMallTag;

        /// <summary>
        /// 商会专用的，这个金钱和每个商品终身有关
        /// </summary>
        [Tooltip("商会金钱icon")]
        public RenlabexUISprite m_uiSpriteShopMontyIcon;

        #region 新增

        /// <summary>
        /// Init wires this only when m_uiToggle is also assigned, so a cell without a toggle
        /// ignores icon clicks.
        /// </summary>
        [SerializeField]
        [Header("新增")]
        [Tooltip("物品图标的点击事件")]
        private GameObject m_uiBtnIcon;

        #endregion

        #region 没有序列化

        /// <summary>
        /// Passed back through both events and reused by ReSetup; it is null before Setup and after
        /// Release.
        /// </summary>
        CShopItemInfoBase m_aShopItemInfo;

        /// <summary>
        /// 0 means no currency item was given, and SetUpShopInfo then falls back to a fixed sprite.
        /// </summary>
        int m_nMoneyItemId = 0;

        #endregion

        #endregion

        #region 方法

        #region 父类方法
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (m_uiToggle != null)
            {
                // The cell starts deselected. Both the toggle's own click and the icon button lead
                // to Set(true).
                m_uiToggle.Set(false);
                ToolsForUI.AddClickEvent(m_uiToggle.gameObject, OnClickToggle);

                if(m_uiBtnIcon != null)
                {
                    UIEventListener.Get(m_uiBtnIcon).onClick = OnClickItemIcon;
                }
            }
        }

        private void OnClickItemIcon(GameObject go)
        {
            // EventIconClick fires first and the cell then selects itself, so handlers receive the
            // icon event before EventToggleClick for the same item.
            if (EventIconClick != null)
            {
                EventIconClick(m_aShopItemInfo);
            }
            OnClickToggle(null);
        }

        public void OnClickToggle(GameObject go = null)
        {
            // This always selects, so clicking a cell that is already selected raises
            // EventToggleClick again.
            Set(true);
        }

        public void Set(bool bSelect)
        {
            if (m_uiToggle != null)
            {
                m_uiToggle.value = bSelect;
            }

            // The event is raised for false as well as true, so deselecting through Set also
            // notifies with the stored item.
            if (EventToggleClick != null)
            {
                EventToggleClick(m_aShopItemInfo);
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            m_nMoneyItemId = 0;
            EventToggleClick = null;
            // After this, ReSetup passes null to Setup, which returns without drawing.
            m_aShopItemInfo = null;
            if (m_uiToggle != null)
            {
                m_uiToggle.value = false;
            }

            base.Release();
        }
        #endregion

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="aShopItemInfo">商店商品信息</param>
        public void Setup(CShopItemInfoBase aShopItemInfo, int nMoneyItemId = 0)
        { 
            // A null item keeps the previous item, currency id and display unchanged.
            if(aShopItemInfo == null)
            {
                return;
            }

            m_aShopItemInfo = aShopItemInfo;
            m_nMoneyItemId = nMoneyItemId;

            // If the item is neither type, it is still stored but no widget is updated.
            if(aShopItemInfo is CShopItemInfo)
            {
                SetUpShopInfo(aShopItemInfo as CShopItemInfo);
            }
            else if(aShopItemInfo is CMallItemInfo)
            {
                SetupMallInfo(aShopItemInfo as CMallItemInfo);
            }
            
        }


        private void SetUpShopInfo(CShopItemInfo aShopItemInfo)
        {
            // Without item data, nothing is updated and the widgets keep whatever an earlier item
            // set.
            if (aShopItemInfo == null || aShopItemInfo.aItemData == null)
            {
                return;
            }

            // 品质框
            if (m_uiSpriteQuailty != null)
            {
                SetQualityIcon(m_uiSpriteQuailty, aShopItemInfo.aItemData.quality);
            }
            // 图标
            if (m_uiSpriteIcon != null)
            {
                SetIcon(m_uiSpriteIcon, aShopItemInfo.aItemData.icon);
            }

            if(m_uiSpriteGoldMallTag != null)
            {
                // Shop items never show the mall limit tag. It is hidden here because the same
                // cell may have drawn a mall item before.
                CTools.SetActive(m_uiSpriteGoldMallTag.gameObject, false);    
            }

            // 名字
            if (m_uiLabelName != null)
            {         
                string sColor = string.Empty;
                if (aShopItemInfo.aItemData.name != null)
                {
                    sColor = aShopItemInfo.aItemData.name;
                }
                m_uiLabelName.text = sColor;
            }

            // 价格
            if (m_uiLabelPrice != null)
            {
                // Discounted items show nDisCountPrice in place of nPrice.
                m_uiLabelPrice.text = (aShopItemInfo.bIsDiscount) ? aShopItemInfo.nDisCountPrice.ToString() : aShopItemInfo.nPrice.ToString();
            }

            E_ShopLimitType eShopLimitType = E_ShopLimitType.None;
            int nLimitNum = 0;
            string strLimitTypeString = string.Empty;
            // GetShopLimit fills in the limit type and count. None gives empty text, Daily gets
            // its own text, and every other type shares one fallback text.
            aShopItemInfo.GetShopLimit(out eShopLimitType, out nLimitNum);
            switch (eShopLimitType)
            {
                case E_ShopLimitType.None:
                    strLimitTypeString = string.Empty;
                    break;
                case E_ShopLimitType.Daily:
                    strLimitTypeString = CTools.GetTextByStrID(90090282);
                    break;
                default :
                    strLimitTypeString = CTools.GetTextByStrID(90090283);
                    break;
            }

            if (m_uiLabelLimitType != null && m_uiLabelDayLimit != null)
            {
                // Text is written only when both limit labels exist, though only
                // m_uiLabelLimitType receives it. For example, Daily with 3 shows the daily text
                // followed by " 3", while a negative count leaves the type text alone.
                if(nLimitNum >= 0 )
                {
                    m_uiLabelLimitType.text = strLimitTypeString + " " + nLimitNum;
                }
                else
                {
                    m_uiLabelLimitType.text = strLimitTypeString;
                }
            }

            if (m_uiSpriteShopMontyIcon != null)
            {
                // If the currency id has no ItemBaseData row, the sprite keeps its previous image.
                if (m_nMoneyItemId != 0)
                {
                    ItemBaseData aItemBaseData = null;
                    if(AData<ItemBaseData>.Dict.TryGetValue(m_nMoneyItemId, out aItemBaseData))
                    {
                        SetIcon(m_uiSpriteShopMontyIcon, aItemBaseData.icon);
                    }
                    
                }
                else
                {
                    SetIcon(m_uiSpriteShopMontyIcon, 91201283);
                }

            }

            if (m_uiTable != null)
            {
                // Runs after the price and currency icon are set, so the table lays out with their
                // new sizes.
                m_uiTable.Reposition();
            }

            // "New" wins over "hot". Either one hides the discount badge, even when the item is
            // also discounted.
            if (aShopItemInfo.bIsHot || aShopItemInfo.bIsNew)
            {
                m_objDiscount.SetActive(false);
                m_objHotOrNew.SetActive(true);

                if (aShopItemInfo.bIsNew)
                {
                    // 新品的状态
                    SetIcon(m_uiSpriteHotOrNew, 91201051);
                }
                else if (aShopItemInfo.bIsHot)
                {
                    // 热卖的状态
                    SetIcon(m_uiSpriteHotOrNew, 91201050);
                }
                
            }
            else if (aShopItemInfo.bIsDiscount)
            {
                m_objDiscount.SetActive(true);
                m_objHotOrNew.SetActive(false);
                if (m_uiLabelDiscount != null)
                {
                    // Shows GetDiscount() * 10 - 100; for example, a GetDiscount of 8 gives "-20".
                    m_uiLabelDiscount.text = (aShopItemInfo.GetDiscount() * 10 - 100).ToString();
                }
            }
            else
            {
                m_objDiscount.SetActive(false);
                m_objHotOrNew.SetActive(false);
            }           
        }

        private void SetupMallInfo(CMallItemInfo aMallItemInfo)
        {
            if(aMallItemInfo == null)
            {
                return;
            }

            // 品质框
            if (m_uiSpriteQuailty != null)
            {
                // Mall items show no hot, new or discount badge and always display nPrice.
                SetQualityIcon(m_uiSpriteQuailty, aMallItemInfo.aItemData.quality);
            }
            // 图标
            if (m_uiSpriteIcon != null)
            {
                SetIcon(m_uiSpriteIcon, aMallItemInfo.aItemData.icon);
            }
            // 限购icon
            if (m_uiSpriteGoldMallTag != null)
            {
                // A positive limit_icon_id is the sprite to show; 0 or below hides the tag.
                if ( aMallItemInfo.aMallData.limit_icon_id > 0)
                {
                    CTools.SetActive(m_uiSpriteGoldMallTag.gameObject, true);
                    SetIcon(m_uiSpriteGoldMallTag, aMallItemInfo.aMallData.limit_icon_id);
                }
                else
                {
                    CTools.SetActive(m_uiSpriteGoldMallTag.gameObject, false);
                }
            }


            if (m_uiSpriteShopMontyIcon != null)
            {
                // Each buy type takes its currency sprite from a fixed SourceData or ItemBaseData
                // row. Types not listed leave the sprite as it was.
                switch( aMallItemInfo.eMallBuyType)
                {
                    case EMallBuyType.EMBT_Award:
                        SetIcon(m_uiSpriteShopMontyIcon, LiteExtra.AData<SourceData>.Dict[91202097].SourcePath);
                        break;
                    case EMallBuyType.EMBT_Sale:
                        SetIcon(m_uiSpriteShopMontyIcon, LiteExtra.AData<SourceData>.Dict[91202096].SourcePath);
                        break;
                    case EMallBuyType.EMBT_Trophy:
                        SetIcon(m_uiSpriteShopMontyIcon, LiteExtra.AData<SourceData>.Dict[91201282].SourcePath);
                        break;
                    case EMallBuyType.Honor:
                        SetIcon(m_uiSpriteShopMontyIcon, LiteExtra.AData<SourceData>.Dict[91202098].SourcePath);
                        break;
                    case EMallBuyType.EMBT_CahpsLegend:
                        SetIcon(m_uiSpriteShopMontyIcon, LiteExtra.AData<SourceData>.Dict[91202678].SourcePath);
                        break;
                    case EMallBuyType.EMBT_Gold:
                        SetIcon(m_uiSpriteShopMontyIcon, LiteExtra.AData<ItemBaseData>.Dict[50000002].icon);
                        break;
                    default:
                        break;
                }                                
            }

            // 名字
            if (m_uiLabelName != null)
            {
                string sColor = string.Empty;
                if (aMallItemInfo.aItemData.name != null)
                {
                    sColor = aMallItemInfo.aItemData.name;
                }
                m_uiLabelName.text = sColor;
            }

            // 价格
            if (m_uiLabelPrice != null)
            {
                m_uiLabelPrice.text = (aMallItemInfo.nPrice).ToString();
            }           

            // Fills the limit label for this path. Because it is public, it can also be called on
            // its own to redraw just that label.
            RefreshBuyLimitText(aMallItemInfo);

            // Both badges are always hidden for mall cells, so none are left over from a shop item
            // drawn earlier.
            m_objDiscount.SetActive(false);
            m_objHotOrNew.SetActive(false);         

            if (m_uiTable != null)
            {
                m_uiTable.Reposition();
            }
        }

        public void RefreshBuyLimitText(CMallItemInfo aMallItemInfo)
        {
            if (aMallItemInfo == null)
            {
                return;
            }
                                 
            string sLimitTypeString = string.Empty;

            int nLimitNum = 0;

            E_ShopLimitType eShopLimitType = E_ShopLimitType.None;
            
            aMallItemInfo.GetShopLimit(out eShopLimitType, out nLimitNum);

            // Unlike SetUpShopInfo, None has its own text here, and Limited is told apart from the
            // fallback text.
            if (eShopLimitType == E_ShopLimitType.None)
            {
                sLimitTypeString = CTools.GetTextByStrID(90094608);
            }
            else if (eShopLimitType == E_ShopLimitType.Daily)
            {
                sLimitTypeString = CTools.GetTextByStrID(90090282);
            }
            else if(eShopLimitType == E_ShopLimitType.Limited)
            {
                sLimitTypeString = CTools.GetTextByStrID(90200502);
            }
            else
            {
                sLimitTypeString = CTools.GetTextByStrID(90090283);
            }

            //判断是否满足限制条件
            bool bIsNotEqualCondition = false;

            // A negative count becomes empty text rather than a number.
            string strNum = (nLimitNum >= 0) ? nLimitNum.ToString() : string.Empty;

            E_BuyLimit_Type eBuyLimitType = E_BuyLimit_Type.None;

            MallData.CBuyLimit aMallLimit = null;

            int myValue = -1;

            int value = -1;

            // Red rich-text prefix for unmet requirements; the TeamGlory branch can swap it for
            // another color.
            string color = "[ff0000]";

            // Set to false by requirement messages that already contain the number, so strNum is
            // not appended to them.
            bool bIsShowColor = true;

            CMoudlePlay MoudlePlay = CGameMaster.Instance.MoudlePlay;
            // Only a configured requirement whose type is not None gets checked. Otherwise
            // bIsNotEqualCondition stays false and the plain limit text is shown.
            if (aMallItemInfo.aMallData != null && aMallItemInfo.aMallData.aBuyLimit != null && aMallItemInfo.aMallData.aBuyLimit.eBuyLimitType != E_BuyLimit_Type.None)
            {
                aMallLimit = aMallItemInfo.aMallData.aBuyLimit;
                eBuyLimitType = aMallLimit.eBuyLimitType;

                switch (aMallLimit.eBuyLimitType)
                {
                    //团队荣耀段位
                    case E_BuyLimit_Type.TeamGlory:
                        {
                            #region 团队数据结构

                            CRoleInfo aRoleInfo = MoudlePlay.RoleInfo;
                            if (aRoleInfo != null)
                            {
                                if (aRoleInfo.DragonGroupMajorInfo != null)
                                {
                                    if (aRoleInfo.DragonGroupMajorInfo.aGloryInfo != null)
                                    {
                                        MyDragonGroupMajorInfo.CTouchGoldSmallTeamGloryInfo aGloryInfo = aRoleInfo.DragonGroupMajorInfo.aGloryInfo;
                                        // While the team feature still needs fights, the color
                                        // changes and myValue stays -1, so the requirement counts
                                        // as unmet.
                                        if (aGloryInfo.nUnlockGloryFuncNeedFightCount > 0)
                                        {
                                            //未解锁团队功能
                                            color = "[C3C9F0]";
                                            myValue = -1;
                                        }
                                        else
                                        {
                                            //荣耀值
                                            myValue = aGloryInfo.nGloryScore;
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                        break;
                    //天梯
                    case E_BuyLimit_Type.Ladder:
                        {
                            // Compares against the team ladder's LadderLevel. If the pattern is
                            // not a LadderTeamModel, myValue stays -1.
                            LadderTeamModel aLadderModel = MoudlePlay.LogicLadder.GetLadderPattern(ELadderType.Team) as LadderTeamModel;
                            if (aLadderModel != null)
                            {
                                //我的天梯段位
                                myValue = aLadderModel.LadderLevel;
                            }

                        }
                        break;
                    //主角等级
                    case E_BuyLimit_Type.MainRoleLevel:
                        {
                            #region 角色等级限制

                            CRoleInfo aRoleInfo = MoudlePlay.RoleInfo;
                            if (aRoleInfo != null)
                            {
                                // Config values above 60 are treated as peak levels carrying a
                                // 1000000 offset, so the player's peak level gets the same offset.
                                // For example, nValue 1000005 against RolePeakLevel 3 compares
                                // 1000003 with 1000005, which is unmet.
                                if (aMallLimit.nValue > 60)
                                {
                                    //主角巅峰等级
                                    myValue = aRoleInfo.RolePeakLevel + 1000000;
                                }
                                else
                                {
                                    //主角等级
                                    myValue = aRoleInfo.RoleLevel;
                                }
                            }
                            #endregion
                        }
                        break;
                    //VIP等级
                    case E_BuyLimit_Type.VipLevel:
                        CRoleInfo aRoleInfoVip = MoudlePlay.RoleInfo;
                        if (aRoleInfoVip != null)
                        {
                            //Vip等级
                            myValue = aRoleInfoVip.VipLevel;
                        }
                        break;
                }

                //配置条件值
                value = aMallLimit.nValue;

                // -1 marks a value that could not be read: no role info, no ladder model, a locked
                // team feature, or a type with no case above. It counts as unmet, just like any
                // value below the config.
                if (myValue == -1 || myValue < value)
                {
                    bIsNotEqualCondition = true;
                }
            }


            if (bIsNotEqualCondition)
            {
                #region 不满足条件的文案显示

                // Each unmet type swaps in a colored requirement text. TeamGlory and Ladder keep
                // bIsShowColor true, so strNum (the required score or ladder name) is appended;
                // the level and VIP messages put the number into the text and print it alone.
                switch (eBuyLimitType)
                {
                    //团队荣耀段位
                    case E_BuyLimit_Type.TeamGlory:
                        sLimitTypeString = color + CTools.GetTextByStrID(90099325);
                        
                        strNum = color + value;
                        break;
                    //天梯
                    case E_BuyLimit_Type.Ladder:
                        sLimitTypeString = color + CTools.GetTextByStrID(90099326);
                        LadderSmallLevelData aLadderData = null;
                        // The required value is used as a LadderSmallLevelData key. If no row
                        // exists, strNum keeps the limit count.
                        if (AData<LadderSmallLevelData>.Dict.TryGetValue(value, out aLadderData) && aLadderData != null)
                        {
                            strNum = color + CTools.GetTextByStrID(aLadderData.nName);
                        }
                        break;
                    //主角等级
                    case E_BuyLimit_Type.MainRoleLevel:
                        {
                            #region 角色等级限制

                            CRoleInfo aRoleInfo = MoudlePlay.RoleInfo;
                            if (aRoleInfo != null)
                            {
                                if (aMallLimit.nValue > 60)
                                {
                                    myValue = aRoleInfo.RolePeakLevel;
                                    // Removes the 1000000 offset before formatting; for example,
                                    // nValue 1000020 is shown as 20.
                                    sLimitTypeString = color + string.Format(CTools.GetTextByStrID(90200504), aMallLimit.nValue - 1000000);
                                    bIsShowColor = false;
                                }
                                else
                                {
                                    //主角等级
                                    myValue = aRoleInfo.RoleLevel;
                                    sLimitTypeString = color + string.Format(CTools.GetTextByStrID(90200503), aMallLimit.nValue);
                                    bIsShowColor = false;
                                }
                            }
                            #endregion
                        }
                        break;
                    //VIP等级
                    case E_BuyLimit_Type.VipLevel:
                        sLimitTypeString = color + string.Format(CTools.GetTextByStrID(90200505), aMallLimit.nValue);
                        bIsShowColor = false;
                        break;
                }
                #endregion
            }

            if (bIsShowColor)
            {
                //每日限购次数
                if (m_uiLabelLimitType != null)
                {
                    // Normal form: the type text, a space, then strNum, which may be empty.
                    m_uiLabelLimitType.text = sLimitTypeString + " " + strNum;
                }
            }
            else
            {
                //每日限购次数
                if (m_uiLabelLimitType != null)
                {
                    m_uiLabelLimitType.text = sLimitTypeString;
                }
            }
        }

        /// <summary>
        /// 再次刷新一下节面的数据
        /// </summary>
        public void ReSetup()
        {
            // Redraws with the stored item and currency id. After Release the item is null, so
            // Setup returns without drawing.
            Setup(m_aShopItemInfo, m_nMoneyItemId);
        }
        #endregion
    }
}
