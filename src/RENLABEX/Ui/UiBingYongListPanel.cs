/*
 * Hosts the scrolling list of BingYong items. Init builds the curve list with one item per entry
 * in LtBingYongInfos and registers three callbacks: one fills an item when it is set up, one
 * releases it when it is taken down, and one reports the index when dragging moves the focus.
 * ChangeBingYongIndex moves the selection frame from the item held in m_laseSelect to the new one.
 * Unlock and level-up results re-run Setup on the single affected item, while equip and red-dot
 * changes sweep every item. OnChangedUiStageBefore clears the frame and recenters on the logic's
 * current index.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

/************************************************
*功能说明 : 兵佣的选择列表面板
************************************************/

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiBingYongListPanel : UiBingYongBase
    {
        [SerializeField]
        [Header("列表")]
        private UiBingYongListCurvePanel m_curveListPanel = null;

        [SerializeField]
        [Tooltip("兵佣列表Tween组")]
        private UITweener[] m_arrTweenerList = null;

        private UiBingYongDetailsLogic m_iLogic = null;
        /// <summary>
        /// The item that currently shows the selection frame. It is null before any selection and
        /// after a stage change.
        /// </summary>
        private UiBingYongItemPanel m_laseSelect;

        public override void Init()
        {
            base.Init();

            if(base.UiLogic !=null)
            {
                m_iLogic =(UiBingYongDetailsLogic) base.UiLogic;
            }

            if (this.m_curveListPanel != null)
            {
                this.m_curveListPanel.UiLogic = this.UiLogic;
                this.m_curveListPanel.Init();
                // Registered before Setup, so the callbacks are already in place when Setup
                // creates the items.
                this.m_curveListPanel.RegisterEvent(this.OnSetupBingYongPanel, this.OnUnSetUpBingYongPanel, this.OnMovingBingYongPanel);
                // The item count equals the number of entries in LtBingYongInfos, so a list
                // position maps directly to an entry position.
                this.m_curveListPanel.Setup("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongMainWindow_LeftModel.prefab", m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos.Count);
            }

            //设置红点
            OnChangeBingYongRedPoint();
        }

        public override void Release()
        {
            base.Release();
            if (this.m_curveListPanel != null)
            {
                this.m_curveListPanel.Release();
            }
            m_iLogic = null;
        }

        #region 列表panel的基本事件函数
        private void OnSetupBingYongPanel(UiBingYongItemPanel itemPanel, int nIndex)
        {
            // nIndex serves both as the position in LtBingYongInfos and as the index the item
            // stores and later reports on click.
            itemPanel.Setup(m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[nIndex], nIndex);
        }

        private void OnUnSetUpBingYongPanel(UiBingYongItemPanel itemPanel, int nIndex)
        {
            // Releasing an item resets its stored index to -1 and its id to 0.
            itemPanel.Release();
        }

        private void OnMovingBingYongPanel(UiBingYongItemPanel itemPanel, int nIndex)
        {
            //滑动面板切换模型
            if (this.m_iLogic != null)
            {
                // Passes true, while a click on an item passes false to the same call.
                m_iLogic.SelectedBingYong(nIndex, true);
            }
        }
        #endregion

        #region 兵佣的操作返回
        public void OnUnlockBingYong(int bingYongId)
        {
            GetBingYongItemPanel(bingYongId);
        }

        public void OnLvUpBingYongResult(bool bResult,int bingYongId,bool bAdvance)
        {
            // A failed level-up leaves the item as it was, and bAdvance is not read here.
            if(bResult)
            {
                GetBingYongItemPanel(bingYongId);
            }
        }
        #endregion
      
        #region 及时刷新兵佣的状态
        /// <summary>
        /// Maps the id to its list position and re-runs Setup on that one item with fresh info. A
        /// negative index, an index past the end of Panels or an empty slot changes nothing. For
        /// example, an id found at position 3 with 10 panels refreshes Panels[3].
        /// </summary>
        private void GetBingYongItemPanel(int bingYongId)
        {
            int index = m_iLogic.MoudlePlay.LogicBingYong.GetBingYongIndexByID(bingYongId);
            if(m_curveListPanel !=null && m_curveListPanel.Panels !=null && index >=0 && index < m_curveListPanel.Panels.Count)
            {
                UiBingYongItemPanel itemPanel = m_curveListPanel.Panels[index];
                if(itemPanel == null)
                {
                    return;
                }
                itemPanel.Setup(m_iLogic.MoudlePlay.LogicBingYong.GetBingYongInfoByID(bingYongId), index);
            }
        }
        #endregion

        #region 兵佣选择的跟踪
        /// <summary>
        /// Expects nIdx to be a valid position in Panels.
        /// </summary>
        public void ChangeBingYongIndex(int nIdx,bool bDrag)
        {
            if(this.m_curveListPanel != null)
            {
                if(this.m_laseSelect !=  null)
                {
                    // The previous frame is turned off before the new one is turned on, so only
                    // one frame shows at a time.
                    m_laseSelect.SetSelectState(false);
                }
                m_laseSelect = m_curveListPanel.Panels[nIdx];
                m_laseSelect.SetSelectState(true);
                //当点击左侧列表的时候，移动列表到中心
                if(bDrag ==false)
                {
                    m_curveListPanel.CenterOn(m_laseSelect.transform);
                }
            }
        }
        #endregion

        #region 设置兵佣装备状态
        public void OnChangeBingYongUseStatus()
        {
            if (m_curveListPanel != null && m_curveListPanel.Panels != null)
            {
                // Each item re-reads its own status by its stored id.
                foreach (UiBingYongItemPanel itemPanel in m_curveListPanel.Panels)
                {
                    if(itemPanel !=null)
                    {
                        itemPanel.SetUseStatus();
                    }
                }
            }
        }
        #endregion

        #region 设置兵佣的红点
        /// <summary>
        /// Each item recomputes its dot, and Init also calls this once after the list is built.
        /// </summary>
        public void OnChangeBingYongRedPoint()
        {
            if (m_curveListPanel != null && m_curveListPanel.Panels != null)
            {
                foreach (UiBingYongItemPanel itemPanel in m_curveListPanel.Panels)
                {
                    if (itemPanel != null)
                    {
                        itemPanel.ReSetRedPoint();
                    }
                }
            }
        }
        #endregion

        #region 界面状态转换
        public override void OnChangedUiStageBefore(E_BingYongUIStage eUiStage)
        {
            if (this.m_curveListPanel != null)
            {
                int nIdx = 0;
                if (this.m_iLogic != null)
                {
                    nIdx = this.m_iLogic.CurrSelectItemIdx;
                }

                //选择状态
                if (this.m_laseSelect != null)
                {
                    // Clearing m_laseSelect means the next ChangeBingYongIndex has no previous
                    // frame to turn off.
                    this.m_laseSelect.SetSelectState(false);
                    this.m_laseSelect = null;
                }

                // Falls back to item 0 when the logic is missing or its index is outside Panels.
                // For example, an index of -1, or an index of 7 with 5 panels, both center item 0.
                if (nIdx < 0 || nIdx >= this.m_curveListPanel.Panels.Count)
                {
                    nIdx = 0;
                }
                UiBingYongItemPanel itemPanel = m_curveListPanel.Panels[nIdx];
                if (itemPanel != null)
                {
                    //将当前面板置中
                    m_curveListPanel.CenterOn(itemPanel.transform);
                }

            }
        }

        /// <summary>
        /// Entering and leaving a stage need no work here, and only the before step acts.
        /// </summary>
        public override void OnChangedUiStageEnter(E_BingYongUIStage eUiStage)
        {
        }

        public override void OnChangedUiStageLeave(E_BingYongUIStage eUiStage)
        {
        }
        #endregion
    }
}
