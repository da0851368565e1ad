/*
 * Builds a union map view: building panels are created under the map anchor, and the land's output
 * resources are listed in a table. SetupPrefabPath has to run first, because both lists load their
 * panels from the two stored prefab paths. SetupMapBuildingInfo clears and rebuilds the building
 * list, wires each building's click to OnBuildingOnClick when clicks are allowed, and then calls
 * SetupOutputResource, which looks up the position's data and rebuilds the resource items. Both
 * panel lists are owned here and are emptied through ToolsForUI.ClearPanelList on rebuild and in
 * Release.
 */
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using UnityEngine;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 工会地图面板
    /// </summary>
    public class UiUnionMapPanel : NGUIPanelBase
    {
        [SerializeField] [Tooltip("产出资源按钮父物体")]
        /// <summary>
        /// 产出资源列表
        /// </summary>
        public GameObject m_uiObjProduce;

        [SerializeField] [Tooltip("产出资源Table")]
        /// <summary>
        /// 产出资源Table
        /// </summary>
        public UITable m_uiObjOutputResource;

        [SerializeField] [Tooltip("地图基准点")]
        /// <summary>
        /// 地图基准点
        /// </summary>
        public GameObject m_uiObjMapCentre;
        /// <summary>
        /// 地图建筑列表
        /// </summary>
        private List<UiUnionBuildingPanel> m_ltBuildingItems;
        /// <summary>
        /// Resource item panels created by SetupOutputResource; they are kept so
        /// ReleaseRecentItemList can remove them before the next rebuild or on release.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltItemRewards;

        public CMoudlePlay MoudlePlay
        {
            set { m_aMoudlePlay = value; }
            get { return m_aMoudlePlay; }
        }

        private CMoudlePlay m_aMoudlePlay;
        private string _specialtyPath = string.Empty;
        private string _strbuildingPath = string.Empty;

        public delegate void DelegateOnBuildingClick(int npcid);

        public DelegateOnBuildingClick EventOnBuildingClick;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            // Subscribers are dropped first, so a building click that arrives during teardown
            // reaches no one.
            EventOnBuildingClick = null;

            ReleaseBuildingItemsList();

            ReleaseRecentItemList();

            _specialtyPath = string.Empty;
            _strbuildingPath = string.Empty;
            base.Release();
        }

        /// <summary>
        /// 提前赋值专长/建筑面板预制路径
        /// </summary>
        public void SetupPrefabPath(string buildingPath, string specialtyPath)
        {
            // Release resets both paths to empty, so this must be called again after each Release
            // and before SetupMapBuildingInfo or SetupOutputResource.
            _strbuildingPath = buildingPath;
            _specialtyPath = specialtyPath;
        }

        /// <summary>
        /// 刷新建筑信息列表
        /// </summary>
        public void SetupMapBuildingInfo(int mapPosition, List<CUnionBuildingInfo> buildingInfos, bool buildCanClick = true, bool showResouse = true)
        {
            // A null list returns before anything is released, so the buildings already shown stay
            // on screen.
            if (buildingInfos == null)
                return;
            ReleaseBuildingItemsList();
            if (m_ltBuildingItems == null)
            {
                m_ltBuildingItems = new List<UiUnionBuildingPanel>();
            }
            // Called once per created panel with its index; nindex picks the matching entry, so
            // panel i shows buildingInfos[i]. When buildCanClick is false the panel gets no click
            // handler, and its clicks never reach EventOnBuildingClick.
            var setupBuildingItemFun = new NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiUnionBuildingPanel>((aPanel, nindex) =>
                {
                    if (aPanel != null)
                    {
                        aPanel.UiLogic = UiLogic;
                        aPanel.Init();
                        if (buildCanClick)
                        {
                            aPanel.EventOnItemClick = OnBuildingOnClick;
                        }
                        aPanel.SetupItemInfo(buildingInfos[nindex]);
                    }
                });
            // Without a map anchor no buildings are created, but the resource list below is still
            // set up.
            if (m_uiObjMapCentre != null)
            {
                ToolsForUI.AddPanelList(ref m_ltBuildingItems, UiLogic, buildingInfos.Count, _strbuildingPath, m_uiObjMapCentre.transform,
                                                   setupBuildingItemFun);
            }
            SetupOutputResource(mapPosition, showResouse);
        }

        public void SetupOutputResource(int position, bool showResouse)
        {
            // Hiding the resource block leaves existing resource items in place; only the next
            // rebuild or Release removes them.
            if (!showResouse)
            {
                m_uiObjProduce.SetActive(false);
                return;
            }
            m_uiObjProduce.SetActive(true);
            UnionPositionData  _unionPositionData = null;
            // If the position has no entry in the table, the resource list is not rebuilt and
            // keeps its previous items.
            if (AData<UnionPositionData>.Dict.TryGetValue(position,out _unionPositionData))
            {
                SetupOutputResource(_unionPositionData);
            }
        }

        /// <summary>
        /// 获取土地可以生产的资源
        /// </summary>
        /// <param name="_data"></param>
        public void SetupOutputResource(UnionPositionData _data)
        {
            // Old items are removed first so that repeated calls don't stack panels in the table.
            ReleaseRecentItemList();
            if (m_ltItemRewards == null)
            {
                m_ltItemRewards = new List<UiCommonSmallItemPanel>();
            }
            if (m_uiObjOutputResource != null)
            {
                for (int i = 0; i < _data.resource.Length; i++)
                {
                    // Each entry of the position's resource array becomes one small item panel;
                    // for example, three resource ids give three panels in table order.
                    var cNormalItemInfo = new CNormalItemInfo(_data.resource[i], false, 0);
                    var item = UiLogic.AddPanelWithPathAndLoacalData(_specialtyPath, m_uiObjOutputResource.transform);
                    // A failed load skips only this resource, and the loop moves on to the next
                    // one.
                    if (null == item)
                    {
                        continue;
                    }


                    var panel = item.GetComponent<UiCommonSmallItemPanel>();
                    // A loaded object without the item script is removed and the method returns,
                    // so later resources are not added and the table is not repositioned.
                    if (null == panel)
                    {
                        BLog.E(_specialtyPath + "Can't Find <UiCommonSmallItemPanel> Script");
                        UiLogic.RemovePanel(item);
                        return;
                    }

                    panel.gameObject.SetActive(true);

                    panel.Init();

                    panel.UiLogic = UiLogic;

                    panel.SetData(cNormalItemInfo.aModelData);
                    panel.AddClickEvent(MoudlePlay, UiLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.eUIWindow_Level3);

                    // Registering the panel here lets ReleaseRecentItemList remove it later.
                    m_ltItemRewards.Add(panel);
                }

                // Lays out the table's new children once every item has been added.
                m_uiObjOutputResource.Reposition();
            }
        }

        /// <summary>
        /// 释放奖励资源
        /// </summary>
        public void ReleaseRecentItemList()
        {
            ToolsForUI.ClearPanelList(ref m_ltItemRewards, UiLogic);
        }

        /// <summary>
        /// 释放建筑列表
        /// </summary>
        public void ReleaseBuildingItemsList()
        {
            ToolsForUI.ClearPanelList(ref m_ltBuildingItems, UiLogic);
        }

        private void OnClickEnterBtn(GameObject go)
        {
        }

        /// <summary>
        /// 跳转建筑NPC
        /// </summary>
        public void OnBuildingOnClick(int id)
        {
            // The building's id is forwarded only when a listener is attached; otherwise the click
            // is dropped.
            if (EventOnBuildingClick != null)
            {
                EventOnBuildingClick(id);
            }
        }
    }
}
