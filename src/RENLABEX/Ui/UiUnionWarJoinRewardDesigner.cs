/*
 * Runs the union war join reward window. Init subscribes to the logic's reward-state event and
 * wires the list control's two setup callbacks, and ShowFinished fills the description, the join
 * count and the list cell count from the logic. Each list cell is a UiUnionWarJoinRewarPanel built
 * by OnSetUpObj from ltRewards[nIndex] and then repositioned by OnSetUpObjCallBack. When the logic
 * reports a changed reward id, only the matching visible cell refreshes its buttons. Release
 * undoes the subscription and the callbacks before releasing the list.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 联盟战参战奖励
    /// </summary>
    public class UiUnionWarJoinRewardDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// ListCOntrol
        /// </summary>
        [SerializeField]
        [Tooltip("ListControl")]
        private RENLABEXListControl m_ListControl = null;

        /// <summary>
        /// 当前次数 已参战10次
        /// </summary>
        [SerializeField]
        [Tooltip("当前次数")]
        private UILabel m_uiCurTime;
        /// <summary>
        /// 描述
        /// </summary>
        [SerializeField]
        [Tooltip("描述Des")]
        private UILabel m_uiDes;

        /// <summary>
        /// 关闭按键
        /// </summary>
        [SerializeField]
        [Tooltip("关闭按键")]
        private UILabel m_uiCloseBtn;
       
        private UiUnionWarJoinRewardLogic m_Logic;

        public override void Init()
        {
            base.Init();
   
            m_Logic = (UiUnionWarJoinRewardLogic)UiLogic;
            m_Logic.EventRewardStateRefresh += OnRewardStateRefresh;
            m_uiCloseBtn.AddClickEvent(OnClickClose);
            if (m_ListControl != null)
            {
                m_ListControl.EventSetupObj = OnSetUpObj;
                m_ListControl.EventSetupObjCallback = OnSetUpObjCallBack;
            }
        }

        public override void Release()
        {
            // Unsubscribing here matches the subscription in Init, so the logic keeps no handler
            // on a released designer.
            m_Logic.EventRewardStateRefresh -= OnRewardStateRefresh;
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

        void SetUp()
        {
            //描述
            if (m_uiDes != null)
            {
                m_uiDes.text = CTools.GetTextByStrID(90175033);
            }
            //已参战10次
            if (m_uiCurTime != null)
            {
                // The join count from the logic is passed as the argument of text 90175027.
                m_uiCurTime.text = CTools.GetTextByStrID(90175027, m_Logic.JoinNum);
            }
            //Listcontrol
            if (m_ListControl != null)
            {
                // A null ltRewards gives zero cells, which keeps OnSetUpObj from indexing the
                // list.
                m_ListControl.RefreshCellCount(m_Logic.ltRewards != null ? m_Logic.ltRewards.Count : 0, true, true);
            }
        }

        GameObject OnSetUpObj(int nIndex)
        {
            GameObject _gb = null;
            // Cells returned to CellQueue are reused before a new prefab instance is added under
            // the list.
            if (m_ListControl.CellQueue.Count > 0)
            {
                _gb = m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                _gb = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/UnionFightAwardWindow_Model.prefab", m_ListControl.transform);
            }
            if(_gb == null)
            {
                return null;
            }
            UiUnionWarJoinRewarPanel _panel = _gb.GetComponent<UiUnionWarJoinRewarPanel>();
            if(_panel == null)
            {
                // An instance without the panel component is removed, and null is returned to the
                // list control.
                UiLogic.RemovePanel(_gb);
                return null;
            }
            _panel.UiLogic = this.UiLogic;
            // Init and SetData run again on reused cells, so each cell shows ltRewards[nIndex] for
            // its current index.
            _panel.Init();
            _panel.SetData(m_Logic.ltRewards[nIndex]);
            return _gb;
        }

        void OnSetUpObjCallBack(GameObject go)
        {
            UiUnionWarJoinRewarPanel _panel = go.GetComponent<UiUnionWarJoinRewarPanel>();
            if(_panel != null)
            {
                // Shows and lays out the item table that SetData left hidden.
                _panel.Reposition();
            }
        }

        /// <summary>
        /// 奖励状态刷新
        /// </summary>
        void OnRewardStateRefresh(int nRewardId)
        {
            if(m_ListControl != null)
            {
                UiUnionWarJoinRewarPanel _uiPanel = null;
                // Only cells in LtUsed are checked, and the loop stops at the first panel whose
                // nRewardId matches.
                for(int i = 0; i < m_ListControl.LtUsed.Count; i ++)
                {
                    if (m_ListControl.LtUsed[i] != null)
                    {
                        _uiPanel = m_ListControl.LtUsed[i].GetComponent<UiUnionWarJoinRewarPanel>();
                        if(_uiPanel != null && _uiPanel.nRewardId == nRewardId)
                        {
                            _uiPanel.RefreshBtnState();
                            break;
                        }
                    }
                }
            }
        }

        void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }
    }
}
