/*
 * Runs a two-tab reward window. The logic's current type decides which toggle is on, which title,
 * description and count text appear, and how many list cells exist; the list control builds each
 * cell from the logic's reward list through OnSetUpObj. Switching tabs does not redraw anything
 * directly: it sends a request for the other type and waits for the logic's full-refresh event,
 * which calls SetUp again. A change to a single reward's state arrives through its own event and
 * refreshes only that reward's cell buttons.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSoloWarAwardDesigner:NGUIDesignerBase
    {
        [SerializeField][Tooltip("关闭按钮")]
        private GameObject m_Obj_Return;
        [SerializeField][Tooltip("排行奖励")]
        private UIToggle m_Tog_RankToggle;
        [SerializeField][Tooltip("活跃奖励")]
        private UIToggle m_Tog_ActiveToggle;
        [SerializeField][Tooltip("ListControl")]
        private RENLABEXListControl m_ListControl;
        [SerializeField][Tooltip("排行Title,左侧")]
        private UILabel m_Lab_Title;
        [SerializeField][Tooltip("描述Des")]
        private UILabel m_Lab_Des;
        [SerializeField][Tooltip("我的排名/参战次数")]
        private UILabel m_Lab_Count;
        [SerializeField][Tooltip("排行奖励红点")]
        private GameObject m_Obj_RedTipRank;
        [SerializeField][Tooltip("参战次数奖励")]
        private GameObject m_Obj_RedTipJoin;

        /// <summary>
        /// Cast in Init and cleared in Release; both events are unsubscribed from it before it is
        /// nulled.
        /// </summary>
        private UiSoloWarRewardWndLogic m_Logic;

        public override void Init()
        {
            base.Init();
            m_Logic = UiLogic as UiSoloWarRewardWndLogic;
            m_Logic.EventRewardStateRefresh += OnRewardStateRefresh;
            m_Logic.EventRewardAllRefresh += SetUp;
            ToolsForUI.AddClickEvent(m_Obj_Return, OnClickClose);
            ToolsForUI.AddClickEvent(m_Tog_RankToggle, OnClickRankToogle);
            ToolsForUI.AddClickEvent(m_Tog_ActiveToggle, OnClickSeasonToogle);
            // The list control is optional; without it the list callbacks are never set and no
            // cells are built.
            if (m_ListControl != null)
            {
                m_ListControl.EventSetupObj = OnSetUpObj;
                m_ListControl.EventSetupObjCallback = OnSetUpObjCallBack;
            }
        }

        public override void Release()
        {
            m_Logic.EventRewardStateRefresh -= OnRewardStateRefresh;
            m_Logic.EventRewardAllRefresh -= SetUp;
            if (m_ListControl != null)
            {
                m_ListControl.EventSetupObj = null;
                m_ListControl.EventSetupObjCallback = null;
                m_ListControl.Release(UiLogic);
            }
            m_Logic = null;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            SetUp();
        }

        /// <summary>
        /// Rebuilds the whole view from CurType; it runs after the window is shown and again on
        /// every full refresh, for example after a tab switch.
        /// </summary>
        private void SetUp()
        {
            var isBattle = (m_Logic.CurType == SoloWarRewardType.Battle);
            if (m_Tog_RankToggle != null)
            {
                m_Tog_RankToggle.Set(isBattle);
            }

            if (m_Tog_ActiveToggle != null)
            {
                m_Tog_ActiveToggle.Set(!isBattle);
            }

            if (m_Lab_Title != null)
            {
                m_Lab_Title.text = CTools.GetTextByStrID(isBattle? 90175978:90175979);
            }

            if (m_Lab_Des!=null)
            {
                m_Lab_Des.text = CTools.GetTextByStrID(isBattle? 90175980:90175985);
            }

            // In the battle tab the number is the rank, in the other tab the attack count; with no
            // self info it stays 0. In the battle tab a rank of 0 or below is shown as a fixed
            // text instead of a number, so rank 0 never displays as "0".
            if (m_Lab_Count!=null)
            {
                var num = 0;
                var selfInfo = m_Logic.MoudlePlay.LogicSoloWar.SelfSoloWarInfo;
                if (selfInfo!=null)
                {
                    num = isBattle?selfInfo.m_nRank:selfInfo.m_nAttackNum;
                }
                if (isBattle)
                {
                    m_Lab_Count.text = CTools.GetTextByStrID(90175982, num > 0 ? num.ToString() : CTools.GetTextByStrID(90175991));
                }
                else
                {
                    m_Lab_Count.text = CTools.GetTextByStrID(90175987, num);
                }
            }

            if (m_ListControl!=null)
            {
                // A null reward list gives zero cells.
                m_ListControl.RefreshCellCount(m_Logic.ltRewardInfos!=null?m_Logic.ltRewardInfos.Count:0);
            }
        }
        /// <summary>
        /// list replacesetup
        /// </summary>
        private GameObject OnSetUpObj(int nIndex)
        {
            // Takes a cell from the control's queue when one is waiting, otherwise loads a new one
            // from the prefab under the list.
            GameObject go = null;
            if (m_ListControl.CellQueue.Count > 0)
            {        
                go = m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_1v1Window/1V1RewardWindow_Model.prefab", m_ListControl.transform);
            }
            if (go == null)
            {
                return null;
            }
            var uiItem = go.GetComponent<UiSoloWarAwardListPanel>();
            // A cell without the panel component is removed so it isn't left under the list, and
            // returning null tells the control no cell was built.
            if (uiItem == null)
            {
                UiLogic.RemovePanel(go);
                return null;
            }
            uiItem.UiLogic = UiLogic;
            uiItem.Init();
            // nIndex indexes the logic's reward list directly, so it has to stay below the count
            // last passed to RefreshCellCount.
            uiItem.SetData(m_Logic.ltRewardInfos[nIndex]);
            return go;
        }
        /// <summary>
        /// Runs after a cell is placed; the panel's Reposition is what makes its reward table
        /// visible and lays it out.
        /// </summary>
        private void OnSetUpObjCallBack(GameObject go)
        {
            var uiItem = go.GetComponent<UiSoloWarAwardListPanel>();
            if (uiItem!=null)
            {
                uiItem.Reposition();
            }
        }

        private void OnRewardStateRefresh(int nRewardId)
        {
            if (m_ListControl!=null)
            {
                UiSoloWarAwardListPanel item = null;
                // Checks only cells in use, looking for the matching reward id, and stops at the
                // first match; a reward with no cell in use changes no buttons.
                for (int i = 0; i < m_ListControl.LtUsed.Count; i++)
                {
                    if (m_ListControl.LtUsed[i]!=null)
                    {
                        item = m_ListControl.LtUsed[i].GetComponent<UiSoloWarAwardListPanel>();
                        if (item!=null &&item.nRewardId == nRewardId)
                        {
                            item.RefreshBtnState();
                            break;
                        }
                    }
                }
            }
            m_ListControl.Refresh(false);
        }
        #region 事件
        private void OnClickClose(GameObject go)
        {
            m_Logic.Close();
        }

        private void OnClickRankToogle(GameObject go)
        {
            // Clicking the tab that is already active sends nothing.
            if (m_Logic.CurType == SoloWarRewardType.Battle)
            {
                return;
            }

            // The view changes only once the reply raises the full-refresh event that calls SetUp.
            m_Logic.SendCPVPRewardsInfoMsg2547((int)SoloWarRewardType.Battle);
        }

        private void OnClickSeasonToogle(GameObject go)
        {
            if (m_Logic.CurType == SoloWarRewardType.Season)
            {
                return;
            }
            m_Logic.SendCPVPRewardsInfoMsg2547((int)SoloWarRewardType.Season);
        }
        #endregion
    }
}
