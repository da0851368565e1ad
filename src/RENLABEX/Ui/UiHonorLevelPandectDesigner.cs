/*
 * Drives a paged browser of honor levels. ShowFinished reads the player's career from
 * RoleBase.Dict and turns the logic's next honor id into a zero-based index. It then builds one
 * bottom marker per honor level and a paged list whose cells SetUp fills on demand. Page changes
 * from dragging or from the left and right buttons come back through IsJumpPages, which clamps the
 * page and moves the highlighted marker. Cells, markers and the selection share one index, so
 * index i means the honor with data id nHonorDataStartId + i, and Init must run before
 * ShowFinished because it sets m_iUiLogic.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiHonorLevelPandectDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 内容面板
        /// </summary>
        [SerializeField]
        [Tooltip("内容面板")]
        RENLABEXListControl m_uiListControl = null;
        /// <summary>
        /// 滑动条
        /// </summary>
        [SerializeField]
        [Tooltip("滑动条")]
        UIScrollView m_uiScrollView = null;
        /// <summary>
        /// 头衔等级的挂点（最下方计数的挂点）
        /// </summary>
        [SerializeField]
        [Tooltip("头衔等级的挂点（最下方计数的挂点）")]
        UITable m_uiHonorLevelTable = null;

        /// <summary>
        /// 左侧按钮
        /// </summary>
        [Header("按钮")]
        [SerializeField]
        [Tooltip("左侧按钮")]
        GameObject m_uiBtnLeft = null;
        /// <summary>
        /// 右侧按钮
        /// </summary>
        [SerializeField]
        [Tooltip("右侧按钮")]
        GameObject m_uiBtnRight = null;

        /// <summary>
        /// 下面标识当前的位置的挂点
        /// </summary>
        [SerializeField]
        [Tooltip("下面标识当前的位置的挂点")]
        List<UiHonorLevelPandectLevelStatePanel> m_arrLevelStatePanel = null;
        /// <summary>
        /// 关闭按钮
        /// </summary>
        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject m_uiBtnClose = null;

        /// <summary>
        /// Typed view of UiLogic, set in Init; if the cast fails it stays null and ShowFinished
        /// builds nothing.
        /// </summary>
        UiHonorLevelPandectLogic m_iUiLogic = null;

        /// <summary>
        /// Career of the current job, read in ShowFinished; -1 means no entry was found, and the
        /// value is passed to each cell to pick career-specific texts and icons.
        /// </summary>
        int nCareerType = -1;

        /// <summary>
        /// Index of the highlighted marker, -1 when none; Release resets it so the equality check
        /// in SetSelcet does not skip the first selection of the next show.
        /// </summary>
        int nSelectIndex = -1;
        int nHonorDataStartId;
        /// <summary>
        /// Zero-based index of the next honor, e.g. a next id of nHonorDataStartId + 3 gives 3.
        /// </summary>
        int nHonorNextIndex = 0;
        public override void Init()
        {
            m_iUiLogic = this.UiLogic as UiHonorLevelPandectLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            if(m_iUiLogic != null)
            {
                nHonorDataStartId = 45000001;
                //获取职业类型
                RoleBase aRoleBase;
                // A missing or null RoleBase entry for the job id leaves nCareerType at -1.
                if (RoleBase.Dict.TryGetValue(m_iUiLogic.MoudlePlay.RoleInfo.JobID, out aRoleBase) && aRoleBase != null)
                {
                    nCareerType = aRoleBase.career;
                }
                if(nCareerType == -1)
                {
                    // Returning here skips all the setup below and base.ShowFinished as well.
                    return;
                }
                nHonorNextIndex = m_iUiLogic.nNowNextHonorId - nHonorDataStartId;
                InitUi();
                InitBtn();
                // Selection is applied after InitUi because the markers it highlights are created
                // there.
                SetSelcet(nHonorNextIndex);
                RefreshBtnShow(nHonorNextIndex);
            }
            base.ShowFinished();

        }
        void InitUi()
        {
            InitHonorLevelPandectLevelState();
            if (m_uiScrollView != null)
            {
                m_uiScrollView.BPagingPatternDraw = true;
                m_uiScrollView.EventIsJumpPages = IsJumpPages;
                m_uiScrollView.uiLeftOrTopCanDragShowObj = m_uiBtnLeft;
                m_uiScrollView.uiRightOrBottomCanDragShowObj = m_uiBtnRight;

            }
            if (m_uiListControl != null)
            {
                // The cell count equals the marker count, so pages and markers stay index-aligned.
                m_uiListControl.RefreshCellCount(m_arrLevelStatePanel.Count,true,true);
                m_uiListControl.EventSetupObj = SetUp;
                m_uiListControl.GotoIndex(nHonorNextIndex);
            }
        }

        /// <summary>
        /// Clamps the requested page to the marker range, then updates the buttons and the
        /// selection; with 5 markers, 7 becomes 4 and -1 becomes 0, and the clamped page is
        /// returned.
        /// </summary>
        int IsJumpPages(int nPagesNum)
        {
            int nResult = nPagesNum;
            if (nResult < 0)
            {
                nResult = 0;
            }
            else if (nResult >= m_arrLevelStatePanel.Count)
            {
                nResult = m_arrLevelStatePanel.Count - 1;
            }
            RefreshBtnShow(nResult);
            SetSelcet(nResult);
            return nResult;
        }

        /// <summary>
        /// Moves the highlight from the stored index to the new one; a side that is out of range or
        /// null is skipped, but the new index is stored either way.
        /// </summary>
        void SetSelcet(int _nSelectIndex)
        {
            if (nSelectIndex == _nSelectIndex) return;
            if (nSelectIndex >= 0 && m_arrLevelStatePanel.Count > nSelectIndex && m_arrLevelStatePanel[nSelectIndex] != null)
            {
                m_arrLevelStatePanel[nSelectIndex].SetSelcet(false);
            }
            if(_nSelectIndex >= 0 && m_arrLevelStatePanel.Count > _nSelectIndex && m_arrLevelStatePanel[_nSelectIndex] != null)
            {
                m_arrLevelStatePanel[_nSelectIndex].SetSelcet(true);
            }
            nSelectIndex = _nSelectIndex;
        }
        /// <summary>
        /// Builds the cell for nIndex from the honor with data id nIndex + nHonorDataStartId and
        /// its state, taking a pooled object from CellQueue before loading the prefab. It returns
        /// null when the data, the object or its UiHonorLevelPandectShowModelPanel is missing, and
        /// removes a loaded object that lacks that component.
        /// </summary>
        GameObject SetUp(int nIndex)
        {
            HonorLevelPandectState eType = HonorLevelPandectState.Locked;
            HonorData aData = m_iUiLogic.GetHonorData(nIndex + nHonorDataStartId,ref eType);
            if (aData == null) return null;

            GameObject aGameObject = null;
            if (m_uiListControl.CellQueue.Count > 0)
            {
                aGameObject = m_uiListControl.CellQueue.Dequeue();
            }
            else
            {
                aGameObject = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_Model.prefab",m_uiListControl.transform);
            }
            if (aGameObject == null) return null;

            var aTemplatePanel = aGameObject.GetComponent<UiHonorLevelPandectShowModelPanel>();
            if(aTemplatePanel == null)
            {
                base.UiLogic.RemovePanel(aGameObject);
                return null;
            }

            aTemplatePanel.UiLogic = base.UiLogic;
            aTemplatePanel.Init();
            aTemplatePanel.SetUp(m_iUiLogic, aData, eType, nCareerType);
            aTemplatePanel.transform.localPosition = Vector3.zero;
            return aGameObject;
        }

        void RefreshBtnShow(int nSelectIndex)
        {

        }
        void InitBtn()
        {
            if (m_uiBtnLeft != null)
            {
                UIEventListener.Get(m_uiBtnLeft).onClick = OnClickLeft;
            }
            if (m_uiBtnRight != null)
            {
                UIEventListener.Get(m_uiBtnRight).onClick = OnClickRight;
            }
            if (m_uiBtnClose != null)
            {
                UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
            }
        }
        void OnClickClose(GameObject go)
        {
            if(m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }
        void OnClickLeft(GameObject go)
        {
            if (m_uiScrollView != null)
            {
                // Paging is relative to the current page: -1 goes back one page and 1 goes forward
                // one.
                m_uiScrollView.ChangePageByNowPage(-1);
            }
        }
        void OnClickRight(GameObject go)
        {
            if (m_uiScrollView != null)
            {
                m_uiScrollView.ChangePageByNowPage(1);
            }
        }

        /// <summary>
        /// Updates the existing markers and creates the missing ones, up to nMaxHonorNum. A marker
        /// counts as satisfied when its index is below nHonorNextIndex, or equals it while bPassAll
        /// is true; with a next index of 2, markers 0 and 1 are satisfied, and marker 2 only if
        /// bPassAll.
        /// </summary>
        void InitHonorLevelPandectLevelState()
        {
            if (m_uiHonorLevelTable == null) return;
            GameObject aGameObject = null;
            UiHonorLevelPandectLevelStatePanel aUiPanel = null;
            bool bAdd = false;
            for (int i = 0; i < m_iUiLogic.nMaxHonorNum; i++)
            {
                if(i < m_arrLevelStatePanel.Count)
                {
                    if(m_arrLevelStatePanel[i] != null)
                    {
                        m_arrLevelStatePanel[i].SetUp(i < nHonorNextIndex || (i == nHonorNextIndex && m_iUiLogic.bPassAll));
                    }
                    continue;
                }
                bAdd = true;

                aGameObject = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_StationModel.prefab", m_uiHonorLevelTable.transform);
                if (aGameObject == null)
                {
                    // A failed load stops the loop; markers created so far are kept and still
                    // repositioned.
                    break;
                }
                aUiPanel = aGameObject.GetComponent<UiHonorLevelPandectLevelStatePanel>();
                if (aUiPanel == null)
                {
                    base.UiLogic.RemovePanel(aGameObject);
                    break;
                }
                aUiPanel.SetUp(i < nHonorNextIndex || (i == nHonorNextIndex && m_iUiLogic.bPassAll));
                m_arrLevelStatePanel.Add(aUiPanel);
            }
            if(bAdd)
            {
                // The table is laid out again only when at least one marker was added.
                m_uiHonorLevelTable.Reposition();
            }
        }
        public override void Release()
        {
            nSelectIndex = -1;
            base.Release();
        }
    }
}
