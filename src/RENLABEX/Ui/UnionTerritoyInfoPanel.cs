/*
 * Shows one union territory's details from a CUnionTerritoyInfo: icon, name, capture-status
 * banner, prosperity, treasury, production, plunderable amount, specialty icon and, optionally, a
 * max price. SetUp keeps the specialty item it looks up in a field. The click handler that Init
 * attaches to the specialty sprite opens item tips from that field, so the tips match the last
 * SetUp.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui{
    public class UnionTerritoyInfoPanel : NGUIPanelBase {

        [Tooltip ( "领地图标")]
        [SerializeField]
        public UISprite m_uiTextureTerritoryIcon;

        [Tooltip ( "城池名字")]
        [SerializeField]
        public UILabel m_uilabelligeancename;

        [Tooltip("战旗描述")]
        [SerializeField]
        public UISprite m_uiLabelLigeanceDesc;
        [Tooltip("繁荣度")]
        [SerializeField]
        public UILabel m_uilabelrich;
        [Tooltip("领地产量")]
        [SerializeField]
        public UILabel m_uilabelterritoryproduction;
        [Tooltip("领地金池")]
        [SerializeField]
        public UILabel m_uilabelterritorygoldpool;
        [Tooltip("可掠夺数量")]
        [SerializeField]
        public UILabel m_uilabelcansacknum;
        [Tooltip("领地特产")]
        [SerializeField]
        public UISprite m_uilabelterritoryspecialty;
        /// <summary>
        /// 最高价 仅数字部分
        /// </summary>
        [Tooltip("最高价 仅数字部分")]
        [SerializeField]
        public UILabel m_uiMaxPrice;
        /// <summary>
        /// 最高价的父节点 用于隐藏
        /// </summary>
        [Tooltip("最高价的父节点 用于隐藏")]
        [SerializeField]
        public GameObject m_uiMaxPriceGo;
        ItemBaseData specialty;
        public override void Init()
        {
            // The handler reads specialty, which only SetUp fills. A click before any SetUp found
            // an item does nothing.
            ToolsForUI.AddClickEvent(m_uilabelterritoryspecialty,DisplayTips);
            base.Init ();
        }
        public override void Release()
        {
            base.Release();
        }
        public void SetUp(CUnionTerritoyInfo info,bool showMaxPrice = false)
        {
            // A null info leaves every widget as it was.
            if(info==null)
            {
                return;
            }
            if(m_uiTextureTerritoryIcon!=null)
            {
                SetIcon(m_uiTextureTerritoryIcon,info.TerritoryData.BigIcon);
            }
            if(m_uilabelligeancename!=null)
            {
                m_uilabelligeancename.text = CTools.GetTextByStrID(info.TerritoryData.Name);
            }
            if(m_uiLabelLigeanceDesc!=null)
            {
                // The banner is made visible first, then each capture state picks its sprite and
                // Normal hides it. A state outside these four keeps it visible with whatever
                // sprite it already had.
                ToolsForUI.FastSetActive(m_uiLabelLigeanceDesc,true);
                E_DragonVeinTerritoryCaptureStatus status = info.state;
                switch(status)
                {
                    //被占领
                    case E_DragonVeinTerritoryCaptureStatus.Occupation:
                        SetIcon(m_uiLabelLigeanceDesc,91204354);
                    	break;
                    case E_DragonVeinTerritoryCaptureStatus.War:
                        SetIcon(m_uiLabelLigeanceDesc,91204355);
                        break;
                    case E_DragonVeinTerritoryCaptureStatus.Attacking:
                        SetIcon(m_uiLabelLigeanceDesc,91204535);
                        break;
                    //常规状态
                    case E_DragonVeinTerritoryCaptureStatus.Normal:
                        ToolsForUI.FastSetActive(m_uiLabelLigeanceDesc,false);
                        break;
                }
            }
            if(m_uilabelrich!=null)
            {
                m_uilabelrich.text = CTools.GetTextByStrID(90162213,info.currBoom);
            }
            //国战实时接受信息表示领地当前拥有财富！！！
            if(m_uilabelterritorygoldpool!=null)
            {
                m_uilabelterritorygoldpool.text = CTools.GetTextByStrID(90162215,info.currMoney);
            }
            // For example, currBoom 100 and produce_coefficient 0.5 give a pow of 10, truncated to
            // int. With base prosperity 50 the label shows 60.
            if(m_uilabelterritoryproduction!=null)
            {
                //领地产量表示基础产量+倍数产量
                m_uilabelterritoryproduction.text = CTools.GetTextByStrID(90162214,info.TerritoryData.prosperity + (int)(Mathf.Pow(info.currBoom,DragonVeinWarConfigData.GetData().produce_coefficient)));
            }
            if(m_uilabelcansacknum!=null)
            {
                // The plunderable amount is currMoney times plunder_percent rounded down, e.g.
                // 1234 * 0.1 = 123.4 shows 123.
                m_uilabelcansacknum.text = CTools.GetTextByStrID(90162216,Math.Floor(info.currMoney*DragonVeinWarConfigData.GetData().plunder_percent).ToString());
            }
            if(m_uilabelterritoryspecialty!=null)
            {
                // Only a found item sets the icon. The looked-up item stays in specialty for
                // DisplayTips.
                LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(info.TerritoryData.specialty,out specialty);
                if(specialty != null)
                {
                    SetIcon(m_uilabelterritoryspecialty,specialty.icon);
                }
            }

            //显示最高价的情况
            CTools.SetActive(m_uiMaxPriceGo, showMaxPrice);
            // The price text is written even when its parent is hidden, so the hidden value stays
            // current.
            if(m_uiMaxPrice != null)
            {
                m_uiMaxPrice.text = info.signMoney.ToString();
            }
        }
        public void DisplayTips(GameObject go)
        {
            if(specialty!=null)
            {
                // The tips open with this panel's UiLogic passed along with the item.
                CGameMaster.Instance.MoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(specialty,UiLogic);
            }
        }
    }

}
