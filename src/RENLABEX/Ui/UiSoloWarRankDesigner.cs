/*
 * Shows the solo war ranking window. Init binds close, five group toggles and the detail button,
 * sets the list control's cell builder, and subscribes SetShow to the logic's EvenShowRefresh.
 * ShowFinished shows the top-three view and syncs the toggles with CurRankType. The detail button
 * swaps to a scrolling list whose cells OnSetUpObj builds from LtDetailRankInfos. Both views
 * finish with SetSelfRank, which shows the player's own row only when their group equals the
 * current rank type. Release reverses the Init wiring.
 */
#region using

using System;
using UnityEngine;
using RENLABEX.Game;

#endregion using

namespace RENLABEX.Ui
{
    public class UiSoloWarRankDesigner : NGUIDesignerBase
    {
        #region 外侧不需要变动的东西

        [Header("外侧不需要变动的东西")]
        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_Obj_Return;
        [SerializeField]
        [Tooltip("潜力组")]
        private UIToggle m_Tog_RankOneToggle;
        [SerializeField]
        [Tooltip("勇武组")]
        private UIToggle m_Tog_RankTwoToggle;
        [SerializeField]
        [Tooltip("风云组")]
        private UIToggle m_Tog_RankThreeToggle;
        [SerializeField]
        [Tooltip("巅峰组")]
        private UIToggle m_Tog_RankFourToggle;
        [SerializeField]
        [Tooltip("霸者组")]
        private UIToggle m_Tog_RankFiveToggle;

        [SerializeField]
        [Tooltip("自己的排名")]
        private UiSoloWarRankItemPanel m_SelfItemPanel;
        [SerializeField]
        [Tooltip("不在当前组时自己排名位置显示文本")]
        private GameObject m_Obj_UnSelf;
        #endregion

        #region 前三名排行列表信息
        [Header("前三名排行列表信息")]
        [SerializeField]
        [Tooltip("展示总挂载点")]
        private GameObject m_ObjShowPanel;
        [SerializeField]
        [Tooltip("3个展示的信息")]
        private UiSoloWarRankShowItemPanel[] m_ShowItemPanels;
        [SerializeField]
        [Tooltip("详细列表按钮")]
        private GameObject m_BtnShowDetail;

        #endregion


        #region 详细排行列表信息
        [Header("详细排行列表信息")]
        [SerializeField]
        [Tooltip("详细列表总挂载点")]
        private GameObject m_ObjDetaPanel;
        [SerializeField]
        [Tooltip("ListControl")]
        private RENLABEXListControl m_ListDetaControl;
        [SerializeField]
        [Tooltip("没有排行数据的时候 显示的UI")]
        public GameObject m_UnHasRankPanel;

        #endregion 详细排行列表信息

        UiSoloWarRankLogic m_Logic;

        public override void Init()
        {

            // Every toggle shares OnClickRankType, which tells them apart by game object name.
            m_Logic = UiLogic as UiSoloWarRankLogic;
            m_Logic.EvenShowRefresh += SetShow;

            ToolsForUI.AddClickEvent(m_Obj_Return, OnClickClose);
            ToolsForUI.AddClickEvent(m_Tog_RankOneToggle, OnClickRankType);
            ToolsForUI.AddClickEvent(m_Tog_RankTwoToggle, OnClickRankType);
            ToolsForUI.AddClickEvent(m_Tog_RankThreeToggle, OnClickRankType);
            ToolsForUI.AddClickEvent(m_Tog_RankFourToggle, OnClickRankType);
            ToolsForUI.AddClickEvent(m_Tog_RankFiveToggle, OnClickRankType);
            ToolsForUI.AddClickEvent(m_BtnShowDetail, OnClickShowDetail);
            if (m_ListDetaControl != null)
            {
                // The list control calls this with a cell index whenever it needs a row object.
                m_ListDetaControl.EventSetupObj = OnSetUpObj;
            }
            if (m_SelfItemPanel != null)
            {
                m_SelfItemPanel.UiLogic = UiLogic;
                m_SelfItemPanel.Init();
            }
            //00/00.3个展示数据
            if (m_ShowItemPanels != null)
            {
                for (int i = 0; i < m_ShowItemPanels.Length; i++)
                {
                    // The three top-rank panels only receive the logic here; their data comes from
                    // SetShow.
                    m_ShowItemPanels[i].UiLogic = UiLogic;
                }
            }
            base.Init();
        }

        public override void Release()
        {
            m_Logic.EvenShowRefresh -= SetShow;
            if (m_ListDetaControl != null)
            {
                // The cell builder is detached before the list is released, so the list cannot
                // call back into this window during teardown.
                m_ListDetaControl.EventSetupObj = null;
                m_ListDetaControl.Release(UiLogic);
            }

            if (m_SelfItemPanel != null)
            {
                m_SelfItemPanel.Release();
            }
            if (m_ShowItemPanels != null)
            {
                for (int i = 0; i < m_ShowItemPanels.Length; i++)
                {
                    m_ShowItemPanels[i].Release();
                }
            }
            m_Logic = null;
            base.Release();
        }

        public override void ShowFinished() 
        {
            base.ShowFinished();
            SetShow();
            ReSetToggle();
        }
        /// <summary>
        /// Returns early if the show panels are not assigned. Otherwise it hides the top-three
        /// view, clears their models and sizes the list to LtDetailRankInfos. A null or empty list
        /// gives 0 cells and shows the no-data panel.
        /// </summary>
        void SetDetailData()
        {
            if (m_ShowItemPanels == null)
            {
                return;
            }

            //切换到详细列表
            CommonDesigner.SetObjectVisable(m_ObjShowPanel, false);
            CommonDesigner.SetObjectVisable(m_ObjDetaPanel, true);

            for (int i = 0; i < m_ShowItemPanels.Length; i++)
            {
                m_ShowItemPanels[i].ClearModel();
            }
            int TempCount = m_Logic.LtDetailRankInfos != null ? m_Logic.LtDetailRankInfos.Count : 0;
            CommonDesigner.SetObjectVisable(m_UnHasRankPanel, TempCount == 0);
            if (m_ListDetaControl != null)
            {
                m_ListDetaControl.RefreshCellCount(TempCount, true);
            }
            SetSelfRank();

        }

        void SetShow()
        {
            // Requires exactly three show panels; any other count leaves the view unchanged.
            if (m_ShowItemPanels == null || m_ShowItemPanels.Length != 3)
            {
                return;
            }
            CommonDesigner.SetObjectVisable(m_ObjShowPanel, true);
            CommonDesigner.SetObjectVisable(m_ObjDetaPanel, false);
            CommonDesigner.SetObjectVisable(m_UnHasRankPanel, m_Logic.LtShowRankInfos == null || m_Logic.LtShowRankInfos.Count == 0);

            if (m_Logic.LtShowRankInfos != null)
            {
                for (int i = 0; i < m_ShowItemPanels.Length; i++)
                {
                    // Slots past the end of the data are cleared. For example, with two entries,
                    // slots 0 and 1 get data and slot 2 gets null.
                    if (i < m_Logic.LtShowRankInfos.Count)
                    {
                        m_ShowItemPanels[i].SetData(m_Logic.LtShowRankInfos[i]);
                    }
                    else
                    {
                        m_ShowItemPanels[i].SetData(null);
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_ShowItemPanels.Length; i++)
                {
                    m_ShowItemPanels[i].SetData(null);
                }
            }

            SetSelfRank();
        }

        /// <summary>
        /// The own row is shown only when SelfRank exists and its nGroupType equals CurRankType as
        /// an int. For example, a group type of 3 while viewing type 3 shows the row; otherwise the
        /// not-in-group text is shown instead.
        /// </summary>
        void SetSelfRank()
        {
            //00/00.设置自己的信息
            bool HasSelf = false;
            if (m_Logic.SelfRank != null)
            {
                HasSelf = (int)m_Logic.CurRankType == m_Logic.SelfRank.nGroupType;
            }
            if (m_SelfItemPanel != null)
            {
                CommonDesigner.SetObjectVisable(m_SelfItemPanel, HasSelf);
                if (HasSelf)
                {
                    m_SelfItemPanel.SetData(m_Logic.SelfRank);
                }
            }
            if (m_Obj_UnSelf != null)
            {
                CommonDesigner.SetObjectVisable(m_Obj_UnSelf, !HasSelf);
            }
        }
        #region 按钮回调
        /// <summary>
        /// Pooled cells from CellQueue are reused before a new prefab is loaded. Each returned cell
        /// is initialised and filled from LtDetailRankInfos at nIndex, which stays below the count
        /// given to RefreshCellCount.
        /// </summary>
        GameObject OnSetUpObj(int nIndex)
        {
            GameObject TempGb = null;
            if (m_ListDetaControl.CellQueue.Count > 0)
            {
                TempGb = m_ListDetaControl.CellQueue.Dequeue();
            }
            else
            {
                //加载新的
                TempGb = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_1v1Window/1V1RankWindow_Model.prefab",
                        m_ListDetaControl.transform);
            }
            if (TempGb == null)
            {
                return null;
            }
            UiSoloWarRankItemPanel itemPanel = TempGb.GetComponent<UiSoloWarRankItemPanel>();
            // An object without the rank item component is removed, so it is not left orphaned
            // under the list.
            if (itemPanel == null)
            {
                UiLogic.RemovePanel(TempGb);
                return null;
            }
            itemPanel.UiLogic =UiLogic;
            itemPanel.Init();
            itemPanel.SetData(m_Logic.LtDetailRankInfos[nIndex]);
            return TempGb;
        }

        void OnClickShowDetail(GameObject go)
        {
            SetDetailData();
        }

        /// <summary>
        /// 点击了关闭按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickClose(GameObject go)
        {
            m_Logic.Close();
        }

        /// <summary>
        /// 点击的是那种类型的排行榜
        /// </summary>
        /// <param name="go"></param>
        private void OnClickRankType(GameObject go)
        {
            int nRankType = 0;
            // The toggle's object name picks the type: "Rank1" to "Rank5" give 1 to 5, and any
            // other name gives 0.
            switch (go.name)
            {
                case "Rank1":
                    nRankType = 1;
                    break;

                case "Rank2":
                    nRankType = 2;
                    break;

                case "Rank3":
                    nRankType = 3;
                    break;

                case "Rank4":
                    nRankType = 4;
                    break;

                case "Rank5":
                    nRankType = 5;
                    break;

                default:
                    break;
            }

            // Clicking the group already shown does nothing; for example, clicking "Rank2" while
            // CurRankType is 2 sends no change.
            if((int)m_Logic.CurRankType == nRankType)
            {
                return;
            }
            m_Logic.ChangeRankType(nRankType);
        }
        #endregion 按钮响应回调

        /// <summary>
        /// Turns on only the toggle that matches CurRankType, so the selection agrees with the
        /// logic when the window opens.
        /// </summary>
        private void ReSetToggle()
        {
            m_Tog_RankOneToggle.Set(m_Logic.CurRankType == SoloWarRankType.SoloWarRank_Legend);
            m_Tog_RankTwoToggle.Set(m_Logic.CurRankType == SoloWarRankType.SoloWarRank_Valour);
            m_Tog_RankThreeToggle.Set(m_Logic.CurRankType == SoloWarRankType.SoloWarRank_Wind);
            m_Tog_RankFourToggle.Set(m_Logic.CurRankType == SoloWarRankType.SoloWarRank_Cacumen);
            m_Tog_RankFiveToggle.Set(m_Logic.CurRankType == SoloWarRankType.SoloWarRank_Tyrant);
        }
    }
}
