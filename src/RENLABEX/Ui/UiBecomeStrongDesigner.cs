/*
 * Drives the become-strong window, which has a left table of type panels built from the logic's
 * type list and a right side. The right side shows either a single info panel or a table of source
 * panels for the selected type. ShowFinished rebuilds the left list and then applies a default
 * selection as if it had been clicked. Every selection goes through OnClickStrongType, which uses
 * the subcategory type and child ids to choose what to show and what to rebuild.
 * m_nLastBecomeStrongTypeId keeps the last built type between clicks, and Release resets it along
 * with both panel lists.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;
using UnityEngine.Serialization;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 变强主界面
    /// </summary>
    public class UiBecomeStrongDesigner : NGUIDesignerBase
    {

        /// <summary>
        /// Content for single types; it is hidden at Init and visible only while an E_Single type
        /// is selected.
        /// </summary>
        [SerializeField]
        [Tooltip("变强infoPanel")]
        private UiBecomeStrongInfoPanel m_uiBecomeStrongInfoPanel;

        /// <summary>
        /// The left column is a scroll view with a table that parents one type panel per type
        /// entry.
        /// </summary>
        [Header("left")]
        [SerializeField]
        [Tooltip("typeScrollView")]
        private UIScrollView m_uiScrollViewType;

        [SerializeField]
        [Tooltip("TypeTable")]
        private UITable m_uiTableType;


        /// <summary>
        /// Parent of the source-panel list; it is shown for every non-single type and hidden for
        /// single ones.
        /// </summary>
        [Header("right")]
        [SerializeField]
        [Tooltip("Rightroot")]
        private Transform m_traOtherRightRoot;

        [SerializeField] [Tooltip("除了变强ScrollView")] private UIScrollView m_uiScrollViewBecomeStrongOther;
        [SerializeField] [Tooltip("除了变强Table")] private UITable m_uiTableBecomeStrongOther;


        /// <summary>
        /// Typed view of UiLogic, set in Init. While it is null, the list builders and removers do
        /// nothing.
        /// </summary>
        private UiBecomeStrongerLogic m_iUiLogic;

        /// <summary>
        /// Left type panels, one per entry of ltStrongFunctionTypeData in index order.
        /// RemoveTypeItemList sets this to null and SetStrongTypeList recreates it.
        /// </summary>
        private List<UiBecomeStrongTypePanel> m_ltBecomeStrongTypePanel;
        /// <summary>
        /// Right source panels for the type last passed to SetOtherInfo, one per arrStrongSourceId
        /// entry.
        /// </summary>
        private List<UiBecomeStrongOtherPanel> m_ltBecomeStrongOtherPanel;


        /// <summary>
        /// Type whose sources fill the right list. It is stored before the panels are created
        /// because the OnSetOtherInfo callback only receives a panel and an index.
        /// </summary>
        private StrongFunctionTypeData m_aStrongFunctionTypeData =null;

        /// <summary>
        /// Id of the last type whose right side was built, where -1 means none. A click on the same
        /// id skips the rebuild and only re-marks the panel as selected.
        /// </summary>
        private int m_nLastBecomeStrongTypeId = -1;


        /// <summary>
        /// Caches the logic cast and prepares the info panel before base.Init. The cast is
        /// explicit, so a UiLogic of another type throws InvalidCastException.
        /// </summary>
        public override void Init()
        {

            if (UiLogic != null)
            {
                m_iUiLogic = (UiBecomeStrongerLogic) this.UiLogic;
            }

            //单个的变强Panel
            if (m_uiBecomeStrongInfoPanel != null)
            {
                m_uiBecomeStrongInfoPanel.UiLogic = UiLogic;
                m_uiBecomeStrongInfoPanel.Init();
                // Stays hidden until a single type is chosen.
                CommonDesigner.SetObjectVisable(m_uiBecomeStrongInfoPanel.gameObject, false);
            }

            base.Init();
        }


        /// <summary>
        /// The left list is rebuilt and the default type selected on every ShowFinished, before
        /// base.ShowFinished runs.
        /// </summary>
        public override void ShowFinished()
        {
            //变强列表按强化种类排序
            SetStrongTypeList();


            base.ShowFinished();
        }


        /// <summary>
        /// 1. 变强列表按强化种类排序
        /// </summary>
        private void SetStrongTypeList()
        {
            // Without the typed logic, no panels can be created or cleared.
            if (this.m_iUiLogic == null)
            {
                return;
            }
            // Clearing sets the list to null, so it is recreated just below.
            RemoveTypeItemList();
            if (m_ltBecomeStrongTypePanel == null)
            {
                m_ltBecomeStrongTypePanel = new List<UiBecomeStrongTypePanel>();
            }

            //添加ob到uiTable
            if (m_uiTableType != null && m_uiScrollViewType != null)
            {
                if (m_iUiLogic.ltStrongFunctionTypeData != null)
                {
                    // Instantiates one prefab per type under the table. It calls OnSetBecomeStrong
                    // with each panel and its index to fill it.
                    ToolsForUI.AddPanelList(ref m_ltBecomeStrongTypePanel, m_iUiLogic,
                        m_iUiLogic.ltStrongFunctionTypeData.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Strong_StrongMainWindow/StrongMainWindow_TopModel.prefab",
                        m_uiTableType.transform,
                        OnSetBecomeStrong);
                }
          
                // Lays out the new rows, then resets the scroll view to its start position.
                m_uiTableType.Reposition();
                m_uiScrollViewType.ResetPosition();
            }

            // Runs even when no panels were made; in that case OnSetDefault does nothing.
            OnSetDefault();
        }

        /// <summary>
        /// Picks the panel whose type id equals nDefaultShowId, treating 0 as no preference. It
        /// falls back to the first panel when there is no preference or no match, so nDefaultShowId
        /// 0 or an id not in the list both select panel 0. The choice then goes through the same
        /// path as a user click.
        /// </summary>
        private void OnSetDefault()
        {

            if (this.m_ltBecomeStrongTypePanel != null && this.m_ltBecomeStrongTypePanel.Count > 0)
            {
                UiBecomeStrongTypePanel findPanel = null;
                if (m_iUiLogic != null && m_iUiLogic.nDefaultShowId != 0)
                {
                    findPanel = m_ltBecomeStrongTypePanel.Find(p=>p.aStrongFunctionTypeData != null && p.aStrongFunctionTypeData.iId == m_iUiLogic.nDefaultShowId);
                }
                if (findPanel == null)
                {
                    findPanel = m_ltBecomeStrongTypePanel[0];
                }
                if (findPanel != null)
                {
                    OnClickStrongType(findPanel, findPanel.aStrongFunctionTypeData);
                }
            }
        }


        /// <summary>
        /// 设置变强类型
        /// </summary>
        private void OnSetBecomeStrong(UiBecomeStrongTypePanel aPanel, int nIndex)
        {
            // Wires each created panel: its own selection event is routed back into
            // OnClickStrongType, and nIndex picks its data from ltStrongFunctionTypeData.
            if (aPanel != null && m_iUiLogic.ltStrongFunctionTypeData != null)
            {
                if (m_iUiLogic.ltStrongFunctionTypeData != null)
                {
                    aPanel.UiLogic = UiLogic;
                }
                aPanel.Init();
                aPanel.EventSelectType = OnClickStrongType;
                aPanel.Setup(m_iUiLogic.ltStrongFunctionTypeData[nIndex]);
            }
        }

        /// <summary>
        /// 选择左边变强类型,无子类型，右边变强列表有变化
        /// </summary>
        private void OnClickStrongType(UiBecomeStrongTypePanel aidMainTypePanel,
            StrongFunctionTypeData m_aSelectStrongFunctionTypeData)
        {
            // There are three cases. E_Single shows the info panel. A non-single type without
            // child ids fills the right list from its sources. A non-single type with child ids
            // expands its children in the left table and leaves the right side as it is.
            if (m_aSelectStrongFunctionTypeData != null)
            {
                bool IsSingle = (m_aSelectStrongFunctionTypeData.eSubCateoryType == E_SubcategoryType.E_Single);
                //是否是单个类型
                if (m_uiBecomeStrongInfoPanel != null) //单个
                {
                    // The info panel is visible only for single types; the right root is toggled
                    // the opposite way below.
                    CommonDesigner.SetObjectVisable(m_uiBecomeStrongInfoPanel.gameObject, IsSingle);
                    //右侧替换单个的子类型

                    if (IsSingle)
                    {
                        // For the same type as last time, this only re-marks the selection and
                        // returns, which also skips the table reposition at the end.
                        if (this.m_nLastBecomeStrongTypeId == m_aSelectStrongFunctionTypeData.iId)
                        {
                            aidMainTypePanel.SetSelectState(true);
                            return;
                        }
                        //记录上一次选择的类型id
                        this.m_nLastBecomeStrongTypeId = m_aSelectStrongFunctionTypeData.iId;

                        //Right desginer 根据选择的子功能id
                        m_uiBecomeStrongInfoPanel.Setup();

                        // After the selection, every expanded child list on the left is collapsed.
                        aidMainTypePanel.SetSelectState(true);

                        //若是SINGLE,需要把右侧数值杭鎚
                        RemoveOtherTypeList();

                    }

                }


                if (m_traOtherRightRoot != null)
                {
                    CommonDesigner.SetObjectVisable(m_traOtherRightRoot.gameObject, !IsSingle);

                    // Children count only when the subcategory array is non-empty and its first id
                    // is nonzero. For example, an empty array, {0} or {0, 5} mean no children,
                    // while {5} means children.
                    bool IsHasChild = m_aSelectStrongFunctionTypeData.arrSubcategory_id != null && m_aSelectStrongFunctionTypeData.arrSubcategory_id.Length > 0 && m_aSelectStrongFunctionTypeData.arrSubcategory_id[0] != 0;
                    bool IsNextHasChild = !IsHasChild && !m_aSelectStrongFunctionTypeData.IsParent;

                    if (!IsSingle)
                    {
                        if (IsHasChild == false)
                        {
                            // Same short-circuit as the single case, using the same last-id field,
                            // so a single and a non-single type with equal ids would block each
                            // other's rebuild.
                            if (m_nLastBecomeStrongTypeId == m_aSelectStrongFunctionTypeData.iId)
                            {
                                aidMainTypePanel.SetSelectState(true);
                                return;
                            }
                            // Records the id before the right list is rebuilt from this type's
                            // source ids.
                            m_nLastBecomeStrongTypeId = m_aSelectStrongFunctionTypeData.iId;
                            //Right desginer 根据选择的子功能id
                            SetOtherInfo(m_aSelectStrongFunctionTypeData);
                            aidMainTypePanel.SetSelectState(true);
                            //若是SINGLE,需要把右侧数值杭鎚
                            if (m_aSelectStrongFunctionTypeData.IsParent)
                            {
                                // A parent type without child ids also collapses any expanded
                                // child lists on the left.
                                RemoveOtherTypeList();
                            }
                        }
                        else
                        {
                            // Types with children change neither the right list nor
                            // m_nLastBecomeStrongTypeId. The panel with the matching id is
                            // selected and expands its children, and every other panel with
                            // children collapses.
                            if (m_ltBecomeStrongTypePanel != null)
                            {
                                for (int i = 0; i < m_ltBecomeStrongTypePanel.Count; i++)
                                {
                                    if (m_ltBecomeStrongTypePanel[i].aStrongFunctionTypeData != null &&
                                        m_ltBecomeStrongTypePanel[i].aStrongFunctionTypeData.iId ==
                                        m_aSelectStrongFunctionTypeData.iId)
                                    {
                                        m_ltBecomeStrongTypePanel[i].SetSelectState(true);
                                        m_ltBecomeStrongTypePanel[i].SetChildTypeInfo();
                                    }
                                    else if (m_ltBecomeStrongTypePanel[i].IsHasChild())
                                    {
                                        m_ltBecomeStrongTypePanel[i].RemoveChildItemList();
                                    }
                                }

                            }
                        }
                    }
                }
                
                // Rows change height when children expand or collapse, so the table is laid out
                // again.
                if (m_uiTableType != null)
                {
                    m_uiTableType.Reposition();
                }
            }
        }

        /// <summary>
        /// 移除其他变强类型
        /// </summary>
        private void RemoveOtherTypeList()
        {
            // Collapses the child lists of every left panel that has them; the panels themselves
            // stay in place.
            if (this.m_ltBecomeStrongTypePanel != null)
            {
                for (int i = 0; i < m_ltBecomeStrongTypePanel.Count; i++)
                {
                    if (m_ltBecomeStrongTypePanel[i].IsHasChild())
                    {
                        m_ltBecomeStrongTypePanel[i].RemoveChildItemList();
                    }
                }

            }
        }



        /// <summary>
        /// 2. 显示其他的变强信息: 根据m_ltBecomeStrongTypePanel列表修改
        /// </summary>
        private void SetOtherInfo(StrongFunctionTypeData aStrongFunctionTypeData)
        {
            // A null type keeps the current right list.
            if (aStrongFunctionTypeData == null)
            {
                return;
            }
            // Stored first so that OnSetOtherInfo can read it while AddPanelList runs.
            m_aStrongFunctionTypeData = aStrongFunctionTypeData;
            //需要先清除
            RemoveRightInfo();
            //添加底层的信息至uitable
            if (m_uiTableBecomeStrongOther != null && m_uiScrollViewBecomeStrongOther != null)
            {
                // A fresh list is made each time, since RemoveRightInfo above has already cleared
                // the old one and set it to null. One panel is created per entry of
                // arrStrongSourceId.
                m_ltBecomeStrongOtherPanel = new  List<UiBecomeStrongOtherPanel>();
                ToolsForUI.AddPanelList(ref m_ltBecomeStrongOtherPanel, m_iUiLogic,
                    aStrongFunctionTypeData.arrStrongSourceId.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Strong_StrongMainWindow/StrongMainWindow_TaskModel.prefab",
                    m_uiTableBecomeStrongOther.transform,
                    OnSetOtherInfo);
                m_uiTableBecomeStrongOther.Reposition();
                m_uiScrollViewBecomeStrongOther.ResetPosition();
            }
        }

        private void OnSetOtherInfo(UiBecomeStrongOtherPanel aPanel,int nIndex)
        {
            // The length check keeps nIndex inside arrStrongSourceId. Each entry is an id that is
            // looked up in StrongSourceData.Dict to get the panel's data.
            if (aPanel != null && this.m_aStrongFunctionTypeData != null && m_aStrongFunctionTypeData.arrStrongSourceId != null && m_aStrongFunctionTypeData.arrStrongSourceId.Length > nIndex)
            {
                aPanel.UiLogic = UiLogic;
                aPanel.Init();

                int aid = m_aStrongFunctionTypeData.arrStrongSourceId[nIndex];
                StrongSourceData paData = StrongSourceData.Dict[aid];
                aPanel.Setup(paData);
            }
        }

        /// <summary>
        /// 移除左侧的信息 
        /// </summary>
        private void RemoveTypeItemList()
        {
            // Releasing panels needs the logic, so without it the list is left as it is. Setting
            // the list to null makes the next SetStrongTypeList create a new one.
            if (m_ltBecomeStrongTypePanel != null && m_iUiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltBecomeStrongTypePanel, m_iUiLogic);
                m_ltBecomeStrongTypePanel = null;
            }
        }
        /// <summary>
        /// 移除右侧的单类型的数值
        /// </summary>
        private void RemoveRightInfo()
        {
            // Same rule as RemoveTypeItemList, applied to the right source panels; SetOtherInfo
            // then creates a new list.
            if (this.m_ltBecomeStrongOtherPanel != null && m_iUiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltBecomeStrongOtherPanel, m_iUiLogic);
                m_ltBecomeStrongOtherPanel = null;
            }
        }
        

        /// <summary>
        /// Frees both panel lists while the logic is still set, because clearing needs it. It then
        /// resets the selection state, so the next open rebuilds the right side even for the same
        /// type id.
        /// </summary>
        public override void Release()
        {
            RemoveTypeItemList();
            RemoveRightInfo();
            m_aStrongFunctionTypeData = null;
            if (m_uiBecomeStrongInfoPanel != null)
            {
                m_uiBecomeStrongInfoPanel.Release();
            }

            m_nLastBecomeStrongTypeId = -1;
            // Dropped only after the lists are cleared, because the clearing uses it.
            m_iUiLogic = null;

            base.Release();
        }
    }
}
