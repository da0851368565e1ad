/*
 * Drives the map-detail window: it lists every world in the logic's FindAcupointWorlds as a row,
 * and selecting a row shows that world's map texture, its drop items and its honor-level
 * requirement. Init must run first, because it casts UiLogic into m_logic and builds both pooled
 * tables. ShowFinished then fills the list and selects the first world. RefreshMapInfo is the
 * single path for selection, reached either from that default or from a row click, and it finishes
 * by storing the world in selectedMap. The goto button reads selectedMap, checks the role's level
 * against it and only then hands off to GotoMap.
 */
using RENLABEX;
using RENLABEX.Data;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiFindingAcupointMapDetailDesigner : NGUIDesignerBase
    {
        //--------------------------------------
        //----UI自由数据
        [SerializeField]
        [Tooltip("地图图片")]
        private UITexture mapTexture;

        [SerializeField]
        [Tooltip("地图选择列表")]
        private UITable mapItemTablep;

        [SerializeField]
        [Tooltip("奖励显示列表滚动区域")]
        private UIScrollView rewardScrollView;

        [SerializeField]
        [Tooltip("奖励显示列表")]
        private UITable rewardTable;

        [SerializeField]
        [Tooltip("等级显示要求")]
        private UILabel needLevelLabel;

        /// <summary>
        /// Pooled rows for the map list, one per entry of FindAcupointWorlds; created in Init and
        /// cleared in Release.
        /// </summary>
        private DynamicTable<UiFindingAcupointMapDetailItemPanel> mapPanels;
        private DynamicTable<UiCommonSmallItemPanel> rewardPanels;

        /// <summary>
        /// Set once in Init; every refresh and click handler dereferences it, so they all rely on
        /// Init having run before them.
        /// </summary>
        private UiFindingAcupointMapDetailLogic m_logic;


        private MapHelper m_MapHelper;

        /// <summary>
        /// Null until RefreshMapInfo has run at least once; while it is null the goto button does
        /// nothing.
        /// </summary>
        private WorldData selectedMap;

        [BomberUiMethodEditor]
        private void OnClickCloseBtn()
        {
            UiLogic.Close();
        }

        [BomberUiMethodEditor]
        private void OnClickGotoBtn()
        {
            if (selectedMap != null)
            {
                // Values below 1000000 are an ordinary role level; at or above it, the amount over
                // 1000000 is a peak level, e.g. 1000050 requires peak level 50.
                if (selectedMap.event_level < 1000000)    //非至尊要求了
                {
                    if (m_logic.MoudlePlay.RoleInfo.RoleLevel < selectedMap.event_level)
                    {
                        // The notice carries the required level, and returning here keeps GotoMap
                        // from being called.
                        m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095925, selectedMap.event_level));
                        return;
                    }
                }
                else
                {
                    int peakLevel = selectedMap.event_level - 1000000;
                    if (m_logic.MoudlePlay.RoleInfo.RolePeakLevel < peakLevel)
                    {
                        m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095929, peakLevel));
                        return;
                    }
                }
                // Reached only when the role meets whichever requirement applies to this world.
                m_logic.GotoMap(selectedMap);
            }
        }

        public override void Init()
        {
            m_logic = UiLogic as UiFindingAcupointMapDetailLogic;

            // MapHelper remembers which world it last loaded, which lets SetMap skip reloading the
            // same map.
            m_MapHelper = new MapHelper(m_logic.MoudlePlay);

            mapPanels = new DynamicTable<UiFindingAcupointMapDetailItemPanel>(UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueAntiqueWindow_MapItem.prefab", mapItemTablep.transform, OnMapItemLoaded);
            rewardPanels = new DynamicTable<UiCommonSmallItemPanel>(UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", rewardTable.transform, OnRewardItemLoaded);

            base.Init();
        }

        public override void Release()
        {
            if (mapPanels != null)
            {
                mapPanels.Clear(); mapPanels = null;
            }

            if (rewardPanels != null)
            {
                rewardPanels.Clear(); rewardPanels = null;
            }

            base.Release();
        }

        private void OnMapItemLoaded(UiFindingAcupointMapDetailItemPanel panel)
        {
            // Every loaded row forwards its click to OnClickItem, which re-renders the details for
            // that row's WorldData.
            panel.OnClickEvent += OnClickItem;
        }

        private void OnRewardItemLoaded(UiCommonSmallItemPanel panel)
        {
            panel.AddClickEvent(m_logic.MoudlePlay, UiLogic, null);
        }

        private void OnClickItem(WorldData data)
        {
            RefreshMapInfo(data);
        }

        public override void ShowFinished()
        {
            RefreshMapList();

            // The first world is selected by default; with an empty list nothing is selected and
            // selectedMap stays null.
            if (m_logic.FindAcupointWorlds.Count > 0)
            {
                RefreshMapInfo(m_logic.FindAcupointWorlds[0]);
            }

            base.ShowFinished();
        }

        void RefreshMapList()
        {
            // Resize matches the row count to the list before the rows are filled in order;
            // Reposition then lays the table out again.
            mapPanels.Resize(m_logic.FindAcupointWorlds.Count);
            for (int i = 0; i < m_logic.FindAcupointWorlds.Count; i++)
            {
                mapPanels[i].SetItem(m_logic.FindAcupointWorlds[i]);
            }
            mapItemTablep.Reposition();
        }

        void RefreshMapInfo(WorldData data)
        {
            //刷新选中
            for (int i = 0; i < mapPanels.Count; i++)
            {
                // Rows are matched by reference, so only the row holding this exact WorldData
                // instance is highlighted.
                mapPanels[i].SetSelected(mapPanels[i].Data == data);
            }

            //刷新地图
            SetMap(data.iId);

            //刷新奖励
            rewardPanels.Resize(data.event_dorps.Length);
            // A null drop entry still keeps the slot made by Resize but is given no data here.
            for (int i = 0; i < data.event_dorps.Length; i++)
            {
                if (data.event_dorps[i] != null)
                {
                    rewardPanels[i].SetItemData(data.event_dorps[i], false);
                }
            }
            rewardTable.Reposition();

            if (rewardScrollView != null)
            {
                // Scrolls the reward list back to its start for the newly chosen map.
                rewardScrollView.ResetPosition();
            }

            //刷新等级需求
            if (needLevelLabel != null)
            {
                string levelStr = HonorData.GetHonorParamByType(data.nNeedHonorLevel, HonorData.EHonorParamType.EHUPT_Level);
                // An empty level string from HonorData means there is no requirement to show, so
                // the label is cleared.
                if (string.IsNullOrEmpty(levelStr))
                {
                    needLevelLabel.text = string.Empty;
                }
                else
                {
                    if (m_logic.MoudlePlay.HonorLogic.IsSatisfyHonorLevel(data.nNeedHonorLevel))
                    {
                        needLevelLabel.text = "[00ff00]" + CTools.GetTextByStrID(90060900, levelStr);    //满足完美度显示绿色             
                    }
                    else
                    {
                        needLevelLabel.text = "[ff0000]" + CTools.GetTextByStrID(90060900, levelStr);   //未达到的完美度显示红色
                    }

                }

            }


            // Assigned last, so the goto button acts on the world whose details are currently on
            // screen.
            selectedMap = data;

        }



        void SetMap(int nId)
        {
            // Loads only when no world is loaded yet or the id differs, so clicking the map
            // already shown starts no new load.
            if (m_MapHelper != null && (m_MapHelper.DatWorld == null || m_MapHelper.DatWorld.iId != nId))
            {
                m_MapHelper.Setup(nId);
                m_MapHelper.LoadMap(OnMapLoaded);
            }
        }

        void OnMapLoaded(UnityEngine.Object obj)
        {
            // A failed load leaves the previous texture in place.
            if (obj == null)
            {
                return;
            }
            if (null != mapTexture)
            {
                // The as-cast yields null if the loaded object is not a Texture, which sets
                // mainTexture to null.
                mapTexture.mainTexture = (obj as Texture);
            }
        }
    }
}
