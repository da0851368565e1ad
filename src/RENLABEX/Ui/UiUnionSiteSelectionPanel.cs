/*
 * Lets the player pick a location for a union: it builds a world map of city markers, a scrollable
 * list of candidate sites and a label with the cost. Selecting a site stores it, slides the map so
 * that city is in view, highlights the matching marker, shows the world name and rebuilds the
 * resource icons for that site. The selection can come from clicking a list item or from the
 * position passed in as preselected. The confirm button passes the stored position's id to
 * EventOnEnterBtnClick. Call SetupPrefabPath and assign MoudlePlay before SetupSelectPanelInfo,
 * because that method reads both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionSiteSelectionPanel : NGUIPanelBase
    {
        #region Delegate
        /// <summary>
        /// Receives the id of the position that was chosen.
        /// </summary>
        public delegate void DelegateOnButtonClick(int position);
        #endregion

        #region 面板数据
        #region Public Data
        /// <summary>
        /// 创建公会花费
        /// </summary>
        [SerializeField]
        [TooltipAttribute("创建公会花费")]
        public UILabel m_uiUnionMoneyLabel;

        /// <summary>
        /// 选择地点框ScrollView
        /// </summary>
        [SerializeField]
        [TooltipAttribute("选择地点框ScrollView")]
        public UIScrollView m_uiUnionPlaceScrollView;

        /// <summary>
        /// 选择地点框Table
        /// </summary>
        [SerializeField]
        [TooltipAttribute("选择地点框Table")]
        public UITable m_uiUnionPlaceListTable;

        /// <summary>
        /// 创建公会/确认Btn
        /// </summary>
        [SerializeField]
        [TooltipAttribute("创建公会/确认Btn")]
        public GameObject m_uiUnionEnterBtn;

        /// <summary>
        /// 当前公会位置
        /// </summary>
        [SerializeField]
        [TooltipAttribute("当前公会位置Label")]
        public UILabel m_uiUnionPositionLabel;

        /// <summary>
        /// 产出资源
        /// </summary>
        [SerializeField]
        [TooltipAttribute("产出资源table")]
        public UITable m_uiUnionSpecialty;

        /// <summary>
        ///  地图部分ScrollView
        /// </summary>
        [SerializeField]
        [TooltipAttribute("地图部分ScrollView")]
        public UIScrollView m_uiScrollView;

        /// <summary>
        ///  地图部分BarHori
        /// </summary>
        [SerializeField]
        [TooltipAttribute("地图部分BarHori")]
        public UIScrollBar m_uiScrollBarHori;

        /// <summary>
        ///  地图部分BarVert
        /// </summary>
        [SerializeField]
        [TooltipAttribute("地图部分BarVert")]
        public UIScrollBar m_uiScrollBarVert;

        /// <summary>
        ///  地图部分 Host
        /// </summary>
        [SerializeField]
        [TooltipAttribute("地图部分 Host")]
        public GameObject m_objHost;

        /// <summary>
        ///  地图部分 widgetHost
        /// </summary>
        [SerializeField]
        [TooltipAttribute("地图部分 widgetHost")]
        public UIWidget m_widgetHost;

        /// <summary>
        /// 地点父级挂点
        /// </summary>
        [SerializeField]
        [TooltipAttribute("地点父级挂点")]
        public Transform m_trsComponets;

        #endregion
        #region Private Data
        /// <summary>
        /// Backing field of MoudlePlay, which SetupSelectPanelInfo reads for the union's position
        /// data and which SetSpecialtyInfo passes to each icon's click handler.
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;

        #endregion

        #region Public Event
        /// <summary>
        /// Raised from OnEnterBtnClick with the id of the current selection, and set to null in
        /// Release so no listener outlives the panel.
        /// </summary>
        public DelegateOnButtonClick EventOnEnterBtnClick;

        /// <summary>
        /// The selected position, set only by SelectPositionAndMoveMap; while it is null the
        /// confirm button does nothing.
        /// </summary>
        UnionPositionData m_positionData;
        #endregion

        #region LifeCycle
        /// <summary>
        /// Hooks the confirm click once, before the base panel initialises.
        /// </summary>
        public override void Init()
        {
            ToolsForUI.AddClickEvent(m_uiUnionEnterBtn, OnEnterBtnClick);
            base.Init();
        }
        /// <summary>
        /// Destroys the three spawned child lists and drops the listener before the base release.
        /// </summary>
        public override void Release()
        {
            ReleasemSiteItemList();
            ReleasemCityItemList();
            ReleaseRecentItemList();
            EventOnEnterBtnClick = null;
            base.Release();
        }
        #endregion
        #region EventHandle

        /// <summary>
        /// Ignores the click when nobody listens or no site has been selected yet.
        /// </summary>
        private void OnEnterBtnClick(GameObject go)
        {
            if (EventOnEnterBtnClick != null && m_positionData != null)
            {
                EventOnEnterBtnClick(m_positionData.id);
            }
        }
        #endregion
        #endregion

        #region 成员属性
        public CMoudlePlay MoudlePlay { set { m_aMoudlePlay = value; } get { return m_aMoudlePlay; } }

        #endregion

        #region 逻辑部分
        #region private Data

        /// <summary>
        /// The spawned child panels. Each list is created lazily and cleared at the start of every
        /// rebuild, so calling setup again replaces the items instead of adding to them.
        /// </summary>
        private List<UiUnionSiteSelectionItemPanel> m_ltSiteItems;
        private List<UiUnionCityPlacePanel> m_ltCityItem;
        private List<UiCommonSmallItemPanel> m_ltItemRewards;
        /// <summary>
        /// Prefab paths for the resource icons, the site list items and the map markers, set by
        /// SetupPrefabPath; they stay empty until it is called.
        /// </summary>
        private String _specialtyPaht = String.Empty;
        private String _strItemPath = String.Empty;
        private String _strbuildingPath = String.Empty;
        /// <summary>
        /// A null logic is ignored, so the logic set earlier is kept.
        /// </summary>
        public void SetupLogic(BomberUiLogicBase logic)
        {
            if (logic == null)
            {
                return;
            }
            base.UiLogic = logic;
        }
        public void SetupPrefabPath(String strItemPath, String buildingPath, String specialtyPath)
        {
            _strItemPath = strItemPath;
            _strbuildingPath = buildingPath;
            _specialtyPaht = specialtyPath;
        }
        /// <summary>
        /// The map is built from all of the union's positions, not from positionDatas. It must be
        /// built before the site list, because building the list can select the preselected site,
        /// and selection loops over m_ltCityItem.
        /// </summary>
        public void SetupSelectPanelInfo(List<UnionPositionData> positionDatas, UnionPositionData leastPersonPosition, int costMoney)
        {
            SetupWorldMap(MoudlePlay.LogicUnion.playerUnionInfo.GetUnionAllPositionDatas(), _strbuildingPath);
            SetupSiteItemList(positionDatas, leastPersonPosition);
            if (m_uiUnionMoneyLabel != null)
            {
                m_uiUnionMoneyLabel.text = costMoney.ToString();
            }
        }
        /// <summary>
        /// The strItemPath received here is the building prefab path. It spawns one marker per
        /// entry under m_trsComponets, and the callback uses the spawn index to fill each marker
        /// from posDatas, with every marker starting unselected. If m_trsComponets is null, the
        /// list is left empty.
        /// </summary>
        private void SetupWorldMap(List<UnionPositionData> posDatas, String strItemPath)
        {
            ReleasemCityItemList();
            if (m_ltCityItem == null)
            {
                m_ltCityItem = new List<UiUnionCityPlacePanel>();
            }

            NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiUnionCityPlacePanel> callback = delegate(UiUnionCityPlacePanel aPanel, int nindex)
            {
                if (aPanel != null)
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    aPanel.SetupCityInfo(posDatas[nindex]);
                    aPanel.SetupSelected(false);
                }
            };
            if (m_trsComponets != null)
            {
                ToolsForUI.AddPanelList(ref m_ltCityItem, UiLogic, posDatas.Count, strItemPath, m_trsComponets, callback);
            }
        }
        /// <summary>
        /// Rebuilds the site list from positionDatas. Selection state is set on items only when
        /// leastPersonPosition is not null.
        /// </summary>
        private void SetupSiteItemList(List<UnionPositionData> positionDatas, UnionPositionData leastPersonPosition)
        {
            ReleasemSiteItemList();
            if (m_ltSiteItems == null)
            {
                m_ltSiteItems = new List<UiUnionSiteSelectionItemPanel>();
            }

            //创建回调
            NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiUnionSiteSelectionItemPanel> callback = delegate(UiUnionSiteSelectionItemPanel aPanel, int nindex)
            {
                if (aPanel != null)
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    // Clicking an item goes through the same selection path as the preselected
                    // site.
                    aPanel.EventOnItemClick = SelectPositionAndMoveMap;
                    aPanel.SetItemInfo(positionDatas[nindex]);
                    if (leastPersonPosition != null)
                    {
                        // Positions are matched by id, so the preselected entry only needs the
                        // same id, not the same object. A match triggers the full selection,
                        // including the map scroll.
                        if (positionDatas[nindex].id == leastPersonPosition.id)
                        {
                            SelectPositionAndMoveMap(leastPersonPosition);
                            aPanel.SetupItemIsSelected(true);
                        }
                        else
                        {
                            aPanel.SetupItemIsSelected(false);
                        }
                    }
                }
            };
            if (m_uiUnionPlaceListTable != null)
            {
                ToolsForUI.AddPanelList(ref m_ltSiteItems, UiLogic, positionDatas.Count, _strItemPath, m_uiUnionPlaceListTable.transform, callback);
                // The table is repositioned after spawning so the new children are laid out, and
                // the scroll view is then reset to its start.
                m_uiUnionPlaceListTable.Reposition();
            }
            if (m_uiUnionPlaceScrollView != null)
            {
                m_uiUnionPlaceScrollView.ResetPosition();
            }
        }
        /// <summary>
        /// Converts a point from the marker parent's local space to world space, then into the
        /// local space of the scroll view's parent, and negates it to get the shift that brings
        /// that point to the parent's origin. Example: if the city lands at (100, -50) in the
        /// parent's space, the offset is (-100, 50). m_trsComponets must be set.
        /// </summary>
        void _Foucus(Vector2 v2PosMapped)
        {
            Vector3 v3TarPos = m_trsComponets.localToWorldMatrix.MultiplyPoint(new Vector3(v2PosMapped.x, v2PosMapped.y, 0));

            if (m_uiScrollView != null)
            {
                Vector3 endVector = m_uiScrollView.transform.parent.worldToLocalMatrix.MultiplyPoint(v3TarPos);
                Vector2 v2Offset = new Vector2(-endVector.x, -endVector.y);
                SetDisOffsetAndPos(v2Offset);
            }
        }

        /// <summary>
        /// Records the current and target local positions and the start time. It stops any timed
        /// callbacks already running for this panel so two slides never fight, then starts
        /// RefreshMapPos with no delay.
        /// </summary>
        private void SetDisOffsetAndPos(Vector2 v2Offset)
        {
            if (null != m_uiScrollView)
            {
                Vector3 finalPos = new Vector3(m_uiScrollView.transform.localPosition.x + v2Offset.x,
                    m_uiScrollView.transform.localPosition.y + v2Offset.y, 0);

                _startPos = m_uiScrollView.transform.localPosition;
                _endPos = finalPos;
                startTime = Time.time;
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForNormalCallBack(this, 0, RefreshMapPos);
            }
        }

        /// <summary>
        /// State shared with RefreshMapPos for the slide. A speed of 2 means the slide takes 0.5
        /// seconds.
        /// </summary>
        Vector3 _startPos;
        Vector3 _endPos;
        float startTime;
        float speed = 2;
        /// <summary>
        /// Runs through TimeCallBack with t = (Time.time − startTime) × speed; for example, 0.25 s
        /// after the start t is 0.5, which is halfway. The panel's clipOffset moves opposite to the
        /// transform so the visible area follows the content. Lerp clamps t at 1, so once t passes
        /// 1 the view sits exactly at the end point and the callback stops itself.
        /// </summary>
        void RefreshMapPos(System.Object iTarget)
        {
            m_uiScrollView.transform.localPosition = Vector3.Lerp(_startPos, _endPos, (Time.time - startTime) * speed);
            m_uiScrollView.panel.clipOffset = Vector2.Lerp(-_startPos, -_endPos, (Time.time - startTime) * speed);
            if ((Time.time - startTime) * speed > 1)
            {
                TimeCallBack.StopAllSelf(this);
            }
        }
        /// <summary>
        /// Needs m_ltCityItem to exist, which is why the map is built before the list. Markers are
        /// matched to the chosen site by id, and each one is explicitly set on or off.
        /// </summary>
        public void SelectPositionAndMoveMap(UnionPositionData _data)
        {
            m_positionData = _data;
            _Foucus(m_positionData.cityPosition);
            for (int i = 0; i < m_ltCityItem.Count; i++)
            {
                if (m_ltCityItem[i].GetCityPositionData.id == _data.id)
                {
                    m_ltCityItem[i].SetupSelected(true);
                }
                else
                {
                    m_ltCityItem[i].SetupSelected(false);
                }
            }
            WorldData _WD;
            // The world name is shown only when the map id is found in WorldData; otherwise the
            // label keeps its previous text.
            if (null != m_uiUnionPositionLabel && AData<WorldData>.Dict.TryGetValue(_data.mapid, out _WD))
            {
                m_uiUnionPositionLabel.text = _WD.name;
            }
            SetSpecialtyInfo(_data);
        }

        /// <summary>
        /// Clears the old icons and spawns one icon per entry in _data.resource under
        /// m_uiUnionSpecialty, then repositions the table. If the prefab fails to load, that entry
        /// is skipped.
        /// </summary>
        public void SetSpecialtyInfo(UnionPositionData _data)
        {
            ReleaseRecentItemList();
            if (m_ltItemRewards == null)
            {
                m_ltItemRewards = new List<UiCommonSmallItemPanel>();
            }
            if (m_uiUnionSpecialty != null)
            {
                for (int i = 0; i < _data.resource.Length; i++)
                {
                    CNormalItemInfo itemInfo = new CNormalItemInfo(_data.resource[i], false);
                    GameObject aGameObjectProduct = UiLogic.AddPanelWithPathAndLoacalData(_specialtyPaht, m_uiUnionSpecialty.transform);
                    if (null == aGameObjectProduct)
                    {
                        continue;
                    }
                    UiCommonSmallItemPanel smallitem = aGameObjectProduct.GetComponent<UiCommonSmallItemPanel>();
                    // When the prefab has no UiCommonSmallItemPanel, an error is logged, the
                    // instance is removed and the method returns at once, so later entries and the
                    // reposition are not processed.
                    if (null == smallitem)
                    {
                        BLog.E(_specialtyPaht + "Can't Find <UiCommonSmallItemPanel> Script");
                        UiLogic.RemovePanel(aGameObjectProduct);
                        return;
                    }
                    smallitem.gameObject.SetActive(true);
                    smallitem.Init();
                    smallitem.UiLogic = UiLogic;
                    smallitem.SetData(itemInfo.aModelData);

                    smallitem.AddClickEvent(m_aMoudlePlay, UiLogic);
                    m_ltItemRewards.Add(smallitem);
                }
            }
            if (m_uiUnionSpecialty != null)
            {
                m_uiUnionSpecialty.Reposition();
            }
        }
        /// <summary>
        /// Calls Release on each site item before ToolsForUI removes the item list.
        /// </summary>
        public void ReleasemSiteItemList()
        {
            NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiUnionSiteSelectionItemPanel> aCallBack =
                delegate(UiUnionSiteSelectionItemPanel aPanel, int nIndex)
                {
                    if (aPanel != null)
                    {
                        aPanel.Release();
                    }
                };
            ToolsForUI.ClearPanelList<UiUnionSiteSelectionItemPanel>(ref m_ltSiteItems, UiLogic, aCallBack);
        }
        /// <summary>
        /// Same as ReleasemSiteItemList, but for the map markers.
        /// </summary>
        public void ReleasemCityItemList()
        {
            NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiUnionCityPlacePanel> aCallBack =
                delegate(UiUnionCityPlacePanel aPanel, int nIndex)
                {
                    if (aPanel != null)
                    {
                        aPanel.Release();
                    }
                };
            ToolsForUI.ClearPanelList<UiUnionCityPlacePanel>(ref m_ltCityItem, UiLogic, aCallBack);
        }
        /// <summary>
        /// The resource icons need no per-item release callback, so only the list is cleared.
        /// </summary>
        public void ReleaseRecentItemList()
        {
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltItemRewards, UiLogic);
        }
        #endregion

        #endregion
    };
}
