/*
 * Runs one title-category tab in the title window: a toggle with the category name and a red
 * point, plus a table of title items for that category. Setup stores the TitleName, and
 * SetSelectType later fills the table through SetTitleType and selects the first item, so Setup
 * must run first. Category 0 lists the role's owned titles; any other category lists every title
 * of that type. Each row is spawned in SetObj, and its selection is forwarded through
 * EventSelectTitleItem. A toggle click only raises EventSelectTitleTypeItem, and Release clears
 * both delegates and all rows.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiTitleTypePanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("toggle")]
        private UIToggle m_uiToggleTitleType;

        [SerializeField]
        [Tooltip("title类型名称")]
        private UILabel m_uiLabelTypeName;

        [SerializeField]
        [Tooltip("title选中名称")]
        private UILabel m_uiLabelTypeSelectName;

        [SerializeField]
        [Tooltip("UItable")]
        private UITable m_uiTableTitleType;

        [SerializeField]
        [Tooltip("type红点")]
        private Transform m_uiTitleTypeRedPoint;

        private UiTitleMainLogic m_iUiLogic;
        private TitleName m_aTitleName = null;
        /// <summary>
        /// Holds the rows currently in the table. The owner reads them through ltTitleItemPanel,
        /// and RemoveItemPanel empties them.
        /// </summary>
        private List<UiNewTittleItemPanel> m_ltTitleItemPanel;
        public List<UiNewTittleItemPanel> ltTitleItemPanel
        {
            get { return m_ltTitleItemPanel; }
        }

        public delegate void DelegateSelectTitleItem(UiNewTittleItemPanel panel);
        /// <summary>
        /// Raised with the chosen row, both for item clicks and for the default first-item
        /// selection.
        /// </summary>
        public DelegateSelectTitleItem EventSelectTitleItem;

        public delegate void DelegateSelectTitleTypeItem(UiTitleTypePanel panel);
        /// <summary>
        /// Raised with this panel when its toggle is clicked.
        /// </summary>
        public DelegateSelectTitleTypeItem EventSelectTitleTypeItem;

        /// <summary>
        /// The category id is set by Setup and set again by SetTitleType for non-zero types.
        /// </summary>
        private int m_nType;

        public override void Init()
        {
            if (UiLogic != null)
                m_iUiLogic = (UiTitleMainLogic)UiLogic;

            // Tapping the toggle only reports this panel to EventSelectTitleTypeItem; it does not
            // build the item list itself.
            if(m_uiToggleTitleType != null)
            {
                UIEventListener.Get(m_uiToggleTitleType.gameObject).onClick = (x) =>
                {
                    SelectTitleType(x);
                };
            }
            
            if(m_uiToggleTitleType != null)
            {
                // The tab starts unchecked and without a red point until Setup and SetToggleSelect
                // change it.
                m_uiToggleTitleType.Set(false);
            }

            SetTypeRedPoint(false);

            base.Init();
        }

        public void Setup(TitleName aTitleName)
        {
            if(aTitleName != null)
            {
                m_aTitleName = aTitleName;

                m_nType = aTitleName.nType;

                if(m_uiLabelTypeName != null)
                {
                    m_uiLabelTypeName.text = CTools.GetTextByStrID(aTitleName.nTxtId);
                }

                if(m_uiLabelTypeSelectName != null)
                {
                    m_uiLabelTypeSelectName.text = CTools.GetTextByStrID(aTitleName.nTxtId);
                }

                //红点检查
                bool bRedPoint = m_iUiLogic.MoudlePlay.RoleInfo.CheckRedPointByTitleType(aTitleName.nType);
                // The tab's red point comes from RoleInfo's check for this title type, which is
                // separate from the per-row red points set in SetObj.
                SetTypeRedPoint(bRedPoint);
            }
        }

        private void SelectTitleType(GameObject go)
        {
            if (EventSelectTitleTypeItem != null)
            {
                EventSelectTitleTypeItem(this);
            }
        }

        public void SetSelectType()
        {
            // Does nothing until Setup has stored a TitleName. After the rebuild, the first row is
            // selected through the same path a click takes.
            if(m_uiTableTitleType != null && m_aTitleName != null)
            {
                SetTitleType(m_aTitleName.nType);

                if (m_ltTitleItemPanel != null && m_ltTitleItemPanel.Count > 0)
                {
                    OnSelectTitleItem(m_ltTitleItemPanel[0]);
                }
            }
        }

        public int nType
        {
            get { return m_nType; }
        }

        /// <summary>
        /// 设置Title类型ItemList
        /// </summary>
        /// <param name="nType"></param>
        private void SetTitleType(int nType)
        {
            // Old rows are cleared first, and the list is recreated if it is null, so rows from
            // the previous call are not kept.
            RemoveItemPanel();
            if(m_ltTitleItemPanel == null)
                m_ltTitleItemPanel = new List<UiNewTittleItemPanel>();
            
            // Type 0 is the owned-titles view built from the logic's ltRoleTitleInfo; every other
            // value is looked up as a title type.
            if (nType == 0)
            {
                //已拥有
                if(m_iUiLogic.MoudlePlay.RoleInfo != null)
                {
                    List<CRoleTitleInfo> ltRoleTitleInfo = m_iUiLogic.ltRoleTitleInfo;

                    // Owned titles are ordered by SortHaveTitle before any rows are created, so
                    // row 0 is the one SetSelectType selects.
                    ltRoleTitleInfo.Sort(SortHaveTitle);

                    if(ltRoleTitleInfo != null)
                    {
                        SetTitleInfo(ltRoleTitleInfo);
                    }
                    
                }
            }
            else
            {
                m_nType = nType;

                //获取该类型下的所有的Title
                List<TitleData> ltTile = m_iUiLogic.GetTitleListByType(nType);
                if(ltTile != null && ltTile.Count > 0)
                {
                    // Titles of the type are ordered by SortTitleQuality before the rows are
                    // created. A null or empty list leaves the table empty.
                    ltTile.Sort(SortTitleQuality);

                    for (int i = 0; i < ltTile.Count; ++i)
                    {
                        SetObj(ltTile[i]);
                    }

                }
            }

            if(m_uiTableTitleType != null)
            {
                m_uiTableTitleType.Reposition();
            }
        }

        /// <summary>
        /// Orders by strengthen descending, then title_value descending, then iId descending. For
        /// example, strengthen 3 comes before 2, and with equal strengthen and title_value, iId
        /// 1005 comes before 1002. A null on either side compares as equal.
        /// </summary>
        private int SortTitleQuality(TitleData x, TitleData y)
        {
            int num = 1;

            if(x != null && y != null)
            {
                if (x.strengthen > y.strengthen)
                {
                    return -num;
                }
                else if (x.strengthen < y.strengthen)
                {
                    return num;
                }
                else if (x.title_value > y.title_value)
                {
                    return -num;
                }
                else if (x.title_value < y.title_value)
                {
                    return num;
                }
                else if (x.iId > y.iId)
                {
                    return -num;
                }
                else if (x.iId < y.iId)
                {
                    return num;
                }

                return 0;
            }

            return 0;
        }

        /// <summary>
        /// Orders owned titles in this sequence. Entries with IsShowPoint 0, which SetObj marks
        /// with a red point, come first. Next comes the title equal to RoleInfo.TitleId. After
        /// that, strengthen descending, then lower title_value first, then iId descending. When
        /// either aTitleData is null, the pair compares equal once the first two checks pass.
        /// </summary>
        private int SortHaveTitle(CRoleTitleInfo x, CRoleTitleInfo y)
        {
            int num = 1;

            if(x.IsShowPoint == 0 && y.IsShowPoint != 0)
            {
                //红点优先
                return -num;
            }
            else if(x.IsShowPoint != 0 && y.IsShowPoint == 0)
            {
                //红点优先
                return num;
            }
            else if(x.nTitleId == m_iUiLogic.MoudlePlay.RoleInfo.TitleId && y.nTitleId != m_iUiLogic.MoudlePlay.RoleInfo.TitleId)
            {
                return -num;
            }
            else if (x.nTitleId != m_iUiLogic.MoudlePlay.RoleInfo.TitleId && y.nTitleId == m_iUiLogic.MoudlePlay.RoleInfo.TitleId)
            {
                return num;
            }
            else if(x.aTitleData != null && y.aTitleData != null)
            {
                if(x.aTitleData.strengthen > y.aTitleData.strengthen)
                {
                    return -num;
                }
                else if(x.aTitleData.strengthen < y.aTitleData.strengthen)
                {
                    return num;
                }
                else if(x.aTitleData.title_value > y.aTitleData.title_value)
                {
                    return num;
                }
                else if (x.aTitleData.title_value < y.aTitleData.title_value)
                {
                    return -num;
                }
                else if (x.aTitleData.iId > y.aTitleData.iId)
                {
                    return -num;
                }
                else if (x.aTitleData.iId < y.aTitleData.iId)
                {
                    return num;
                }

                return 0;
            }

            return 0;
        }

        /// <summary>
        /// 放置已拥有的title
        /// </summary>
        /// <param name="ltRoleTitleInfo"></param>
        private void SetTitleInfo(List<CRoleTitleInfo> ltRoleTitleInfo)
        {
            // Rows are placed only when the table exists, and each owned entry is shown through
            // its aTitleData.
            if(m_uiTableTitleType != null)
            {
                for (int i = 0; i < ltRoleTitleInfo.Count; ++i)
                {
                    SetObj(ltRoleTitleInfo[i].aTitleData);
                }
            }
            
        }

        /// <summary>
        /// 物理Table放置物体
        /// </summary>
        /// <param name="aTitleData"></param>
        private void SetObj(TitleData aTitleData)
        {
            if(m_iUiLogic != null && aTitleData != null)
            {
                UiNewTittleItemPanel titleItem = null;

                // Each row is parented to the category table, and its selection event is pointed
                // at OnSelectTitleItem.
                GameObject obj = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow" +
                    "/Designation_toggleModel2.prefab", m_uiTableTitleType.transform);
                if (obj != null)
                {
                    titleItem = obj.GetComponent<UiNewTittleItemPanel>();
                    if (titleItem != null)
                    {
                        titleItem.UiLogic = UiLogic;
                        titleItem.Init();
                        titleItem.EventSelectTitleItem = OnSelectTitleItem;

                        // A title found by GetTitleInfoById counts as owned and is shown from its
                        // role info; otherwise it is shown from the static data as not owned. The
                        // red point appears only for an owned title whose IsShowPoint is 0.
                        if (m_iUiLogic.GetTitleInfoById(aTitleData.iId) != null)
                        {
                            titleItem.Setup(m_iUiLogic.GetTitleInfoById(aTitleData.iId), null, true);
                        }
                        else
                        {
                            titleItem.Setup(null, aTitleData, false);
                        }

                        //红点检查
                        titleItem.SetRedPoint(m_iUiLogic.GetTitleInfoById(aTitleData.iId) != null && 
                            m_iUiLogic.GetTitleInfoById(aTitleData.iId).IsShowPoint == 0);

                        if(m_ltTitleItemPanel != null)
                            m_ltTitleItemPanel.Add(titleItem);
                            
                    }
                    else
                    {
                        // A prefab without UiNewTittleItemPanel is removed, and the next title is
                        // tried.
                        m_iUiLogic.RemovePanel(obj);
                    }
                }
            }
        }

        /// <summary>
        /// Only forwards the row to EventSelectTitleItem; with no subscriber, a selection does
        /// nothing.
        /// </summary>
        public void OnSelectTitleItem(UiNewTittleItemPanel panel)
        {
            if(EventSelectTitleItem != null)
            {
                EventSelectTitleItem(panel);
            }
        }

        public void SetToggleSelect()
        {
            // Checks the toggle without touching the item list.
            if(m_uiToggleTitleType != null)
                m_uiToggleTitleType.Set(true);
        }

        public void SetDefaultSelect()
        {
            if(m_ltTitleItemPanel != null && m_ltTitleItemPanel.Count > 0)
            {
                OnSelectTitleItem(m_ltTitleItemPanel[0]);
            }
        }

        /// <summary>
        /// 刷新Title状态
        /// </summary>
        public void FrefreshTitleState(int nTitleId)
        {
            // Passes true to the row whose title id equals nTitleId and false to every other row.
            // Rows without aTitleData are skipped.
            if(m_ltTitleItemPanel != null)
            {
                for (int i = 0; i < m_ltTitleItemPanel.Count; ++i)
                {
                    if(m_ltTitleItemPanel[i] != null && m_ltTitleItemPanel[i].aTitleData != null)
                    {
                        m_ltTitleItemPanel[i].RefreshTitleState(m_ltTitleItemPanel[i].aTitleData.iId == nTitleId);
                    }
                }
            }
        }

        public void RemoveItemPanel()
        {
            // UiLogic is needed to hand the rows back through ToolsForUI.ClearPanelList.
            if(m_ltTitleItemPanel != null && UiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltTitleItemPanel, UiLogic);
            }
        }

        public void SetTypeRedPoint(bool IsTrue)
        {
            if(m_uiTitleTypeRedPoint != null)
            {
                m_uiTitleTypeRedPoint.gameObject.SetActive(IsTrue);
            }
        }

        public override void Release()
        {
            // The click handler, both delegates and all rows are cleared, so a released panel
            // neither reports selections nor keeps its spawned rows.
            if(m_uiToggleTitleType != null)
            {
                UIEventListener.Get(m_uiToggleTitleType.gameObject).onClick = null;
            }
            EventSelectTitleTypeItem = null;
            EventSelectTitleItem = null;
            RemoveItemPanel();
            base.Release();
        }
    }
}//RENLABEX_Ui
