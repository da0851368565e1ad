/*
 * Runs the map-selection window for find-acupoint and shovel treasure hunts. Init builds a
 * DynamicTable of UiTreasureMapSelectItemPanel prefabs under mapItemTable and wires the close and
 * help buttons. ShowFinished fills one item per entry of FindAcupointWorlds, then sets the title,
 * stamina and help texts from the TreasureDataType held in m_logic.Param. Each loaded item reports
 * plain clicks to OnClickItem and one-key clicks to OnClickOnekey. Both check the role or peak
 * level before asking the logic to move to the map.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTreasureMapSelectDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Close handler bound through the editor attribute. OnClickClose does the same for
        /// closeBtnObj.
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickCloseBtn()
        {
            this.UiLogic.Close();
        }

        [SerializeField]
        [Tooltip("标题")]
        private UILabel titleLabel;
        [SerializeField]
        [Tooltip("地图选择列表")]
        private UITable mapItemTable;
        [SerializeField]
        [Tooltip("滚动区")]
        private UIScrollView scrollView;
        [SerializeField]
        [Tooltip("关闭按钮挂点")]
        private GameObject closeBtnObj;

        [SerializeField]
        [Tooltip("提示文本")]
        private UILabel helpLabel;
        [SerializeField]
        [Tooltip("体力耗费文本")]
        private UILabel physicalLabel;
        [SerializeField]
        [Tooltip("提示按钮")]
        private GameObject helpBtnObj;
        /// <summary>
        /// Created in Init and cleared in Release. RefreshMapList calls Resize on it, so
        /// ShowFinished must come after Init.
        /// </summary>
        private DynamicTable<UiTreasureMapSelectItemPanel> mapPanels;
        private DynamicTable<UiCommonSmallItemPanel> rewardPanels;
        private UiTreasureMapSelectLogic m_logic;
        private MapHelper m_MapHelper;

        public override void Init()
        {
            m_logic = this.UiLogic as UiTreasureMapSelectLogic;
            m_MapHelper = new MapHelper(m_logic.MoudlePlay);
            // 动态挂点初始化
            mapPanels = new DynamicTable<UiTreasureMapSelectItemPanel>(this.UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/DianXueWindow_Model_New.prefab", mapItemTable.transform, OnMapItemLoaded, false);
            ToolsForUI.AddClickEvent(closeBtnObj, OnClickClose);
            ToolsForUI.AddClickEvent(helpBtnObj, OnClickHelp);
            base.Init();
        }

        public override void Release()
        {
            if (mapPanels != null)
            {
                mapPanels.Clear();
                mapPanels = null;
            }
            if (rewardPanels != null)
            {
                rewardPanels.Clear();
                rewardPanels = null;
            }
            base.Release();
        }

        private void OnMapItemLoaded(UiTreasureMapSelectItemPanel panel)
        {
            // 点击
            panel.OnClickEvent += OnClickItem;
            // 一键搜索
            panel.OnClickOneKeyEvent = OnClickOnekey;
        }

        private void OnRewardItemLoaded(UiCommonSmallItemPanel panel)
        {
            panel.AddClickEvent(m_logic.MoudlePlay, this.UiLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.EF);
        }

        private void OnClickItem(WorldData data)
        {
            if (data != null)
            {
                // event_level holds two kinds of threshold. Below 1000000 it is a plain role
                // level; at or above it, the amount past 1000000 is a peak level. Example: 45
                // requires RoleLevel 45, while 1000030 requires RolePeakLevel 30.
                if (data.event_level < 1000000)
                {
                    // 等级未达成验证
                    if (m_logic.MoudlePlay.RoleInfo.RoleLevel < data.event_level)
                    {
                        // The notice shows the required level, and the return skips GotoMap.
                        m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095925, data.event_level), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                        return;
                    }
                }
                else
                {
                    // 巅峰
                    if (m_logic.MoudlePlay.RoleInfo.RolePeakLevel < data.event_level - 1000000)
                    {
                        m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095929, data.event_level - 1000000), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                        return;
                    }
                }
                m_logic.GotoMap(data);
            }
        }
        /// <summary>
        /// Applies the same level gate as OnClickItem, but ends in OneKeyGoToMap instead of
        /// GotoMap.
        /// </summary>
        private void OnClickOnekey(WorldData data)
        {
            if (data != null)
            {
                if (data.event_level < 1000000)
                {
                    // 等级未达成验证
                    if (m_logic.MoudlePlay.RoleInfo.RoleLevel < data.event_level)
                    {
                        m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095925, data.event_level), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                        return;
                    }
                }
                else
                {
                    // 巅峰
                    if (m_logic.MoudlePlay.RoleInfo.RolePeakLevel < data.event_level - 1000000)
                    {
                        m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095929, data.event_level - 1000000), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                        return;
                    }
                }
                m_logic.OneKeyGoToMap(data);
            }
        }

        public override void ShowFinished()
        {
            // The map list is built first, and it is built even when Param is not a
            // TreasureDataType.
            this.RefreshMapList();

            // The texts are set only when Param holds a boxed TreasureDataType. Otherwise the
            // labels keep their prefab content.
            if (m_logic.Param is TreasureDataType)
            {
                TreasureDataType type = (TreasureDataType)m_logic.Param;
                //读条和消耗文字赋值
                int remainCount = m_logic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Physical);	//剩余体力
                int expendCount = GameConfigData.Get().wabao_tili;//挖宝消耗
                switch (type)
                {
                    case TreasureDataType.FIND_ACUPOINTS:
                        if (this.titleLabel != null)
                        {
                            this.titleLabel.text = CTools.GetTextByStrID(90099590);//"本次点穴将消耗%d点体力：";
                        }
                        if (this.physicalLabel != null)
                        {
                            // Find-acupoint shows only the remaining stamina. Shovel shows
                            // remaining and cost, e.g. 80 remaining with a cost of 10 gives "80 /
                            // 10".
                            this.physicalLabel.text = "" + remainCount;
                        }
                        if (this.helpLabel != null)
                        {
                            this.helpLabel.text = CTools.GetTextByStrID(90099715);//"点穴时，将使用体力，如遇多目标可替换目标，替换不额外消耗体力";
                        }

                        break;
                    case TreasureDataType.Shovel:
                        if (this.titleLabel != null)
                        {
                            this.titleLabel.text = CTools.GetTextByStrID(90099591);//"本次挖宝将消耗%d点体力：";
                        }
                        if (this.physicalLabel != null)
                        {
                            this.physicalLabel.text = remainCount + " / " + expendCount;
                        }
                        if (this.helpLabel != null)
                        {
                            this.helpLabel.text = CTools.GetTextByStrID(90099714);//"挖宝时，将使用体力，如遇多目标可替换目标，替换不额外消耗体力";
                        }
                        break;
                    // Other types, such as INSTANCE_GROUP or FieldBoss, only get "Error Type" in
                    // the title. The stamina and help labels stay unchanged.
                    default:
                        if (this.titleLabel != null)
                        {
                            this.titleLabel.text = "Error Type";
                        }
                        break;
                }
            }
            base.ShowFinished();
        }

        private void RefreshMapList()
        {
            // Falls back to INSTANCE_GROUP when Param is not a TreasureDataType. Items then use
            // wb_fengshui, because SetItem reads fjdx_fengshui only for FIND_ACUPOINTS.
            TreasureDataType type = TreasureDataType.INSTANCE_GROUP;
            if (this.m_logic.Param is TreasureDataType)
            {
                type = (TreasureDataType)this.m_logic.Param;
            }

            // Resizing to the world count first makes indices 0 to Count-1 valid. Each item also
            // gets the scroll view, so dragging on an item scrolls the list.
            this.mapPanels.Resize(this.m_logic.FindAcupointWorlds.Count, true);
            for (int i = 0; i < this.m_logic.FindAcupointWorlds.Count; i++)
            {
                this.mapPanels[i].SetItem(this.m_logic.FindAcupointWorlds[i], type);
                this.mapPanels[i].SetScrollView(this.scrollView);
            }
            // Reposition runs after every item is filled so the layout uses their final content.
            // ResetPosition then scrolls the view back to its start.
            this.mapItemTable.Reposition();
            if (this.scrollView != null)
            {
                this.scrollView.ResetPosition();
            }
        }

        private void OnClickClose(GameObject go)
        {
            this.UiLogic.Close();
        }

        private void OnClickHelp(GameObject go)
        {
            // Only FIND_ACUPOINTS and Shovel open a help page. Any other Param makes the help
            // button do nothing.
            if (this.m_logic.Param is TreasureDataType)
            {
                TreasureDataType type = (TreasureDataType)this.m_logic.Param;
                if (type == TreasureDataType.FIND_ACUPOINTS)
                {
                    m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.EHE_RandomMazeMap);
                }
                else if (type == TreasureDataType.Shovel)
                {
                    m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.EHE_RandomMinefield);
                }
            }
            
        }
    }
}
