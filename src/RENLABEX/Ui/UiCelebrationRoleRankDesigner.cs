/*
 * Fills the celebration ranking window from UiCelebrationRankLogic's current info. Init shows the
 * player's own name, rank and spend, then drives a virtual list whose cells come from OnSetupCell,
 * one per LtCeleRankRoleInfo entry. The scroll view is reset one frame later. Release stops that
 * pending callback and returns the list's cells.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiCelebrationRoleRankDesigner : NGUIDesignerBase
    {

        //玩家自己的排名
        [SerializeField]
        [Header("玩家自己的排名")]
        private UILabel m_uiSelfRankL;

        //玩家名称
        [SerializeField]
        [Header("玩家名称")]
        private UILabel m_uiSelfNameL;

        //玩家消耗的鬼钻数
        [SerializeField]
        [Header("玩家消耗的钻石数")]
        private UILabel m_uiSelfConsume;

        //排行滚动框
        [SerializeField]
        [Header("排行scrollview")]
        private UIScrollView m_uiRankScrollView;

        //滚动的容器
        [SerializeField]
        [Header("排行无限列表挂点")]
        private RENLABEXListControl m_uiRankViewTable;

        /// <summary>
        /// Set at the start of Init. It must exist before RefreshCellCount, because the list calls
        /// OnSetupCell, which reads it.
        /// </summary>
        private UiCelebrationRankLogic m_Logic;

        public override void Init()
        {
            m_Logic = (UiCelebrationRankLogic)UiLogic;

            if (m_uiSelfNameL != null)
            {
                m_uiSelfNameL.text = m_Logic.m_iMoudlePlay.RoleInfo.RoleName;
            }
            // With no self entry, the rank label gets the unranked text and the spend label shows
            // "0". A sort of 0 gets the same unranked text, but the stored money is still shown.
            if (m_Logic.theCurInfo.SelfCeleRankRoleInfo == null)
            {
                if (m_uiSelfRankL != null)
                {
                    m_uiSelfRankL.text = CTools.GetTextByStrID(90174981);
                }

                if (m_uiSelfConsume != null)
                {
                    m_uiSelfConsume.text = "0";
                }
            }else
            {
                if (m_Logic.theCurInfo.SelfCeleRankRoleInfo.sort == 0)
                {
                    if (m_uiSelfRankL != null)
                    {
                        m_uiSelfRankL.text = CTools.GetTextByStrID(90174981);
                    }

                }else
                {
                    if (m_uiSelfRankL != null)
                    {
                        m_uiSelfRankL.text = m_Logic.theCurInfo.SelfCeleRankRoleInfo.sort.ToString();
                    }

                }

                if (m_uiSelfConsume != null)
                {
                    m_uiSelfConsume.text = m_Logic.theCurInfo.SelfCeleRankRoleInfo.money.ToString();
                }
                
            }
            if (m_uiRankViewTable != null)
            {
                // The cell callback is set before RefreshCellCount so the list can build cells
                // through it.
                m_uiRankViewTable.EventSetupObj = OnSetupCell;
                m_uiRankViewTable.RefreshCellCount(m_Logic.theCurInfo.LtCeleRankRoleInfo.Count, true, true);
            }

            //刷新，让排行列表重新定位
            if (m_uiRankScrollView != null)
            {
                // The reset is deferred by one frame, after the cells have been created. Release
                // cancels it with StopAllSelf if the window closes first.
                TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 1,
                    a =>
                    {
                        m_uiRankScrollView.ResetPosition();
                    });
            }


            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            if (m_uiRankViewTable != null)
            {
                m_uiRankViewTable.Release(m_Logic);
            }
            base.Release();
        }

        /// <summary>
        /// Reuses a queued cell when there is one, otherwise loads the item prefab under the list.
        /// It then binds entry nIndex, so nIndex must be within LtCeleRankRoleInfo.
        /// </summary>
        private GameObject OnSetupCell(int nIndex)
        {
            GameObject go = null;
            if (m_uiRankViewTable != null && m_uiRankViewTable.CellQueue.Count > 0)
            {
                go = m_uiRankViewTable.CellQueue.Dequeue();
            }

            if (go == null)
            {
                go = m_Logic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/RankingTipsWindow_PlayerModel.prefab",
                    m_uiRankViewTable.transform);
            }
           
            if (go != null)
            {
                UiCelebrationRoleRankItemPanel theCeleRankItemPanel = go.GetComponent<UiCelebrationRoleRankItemPanel>();
                theCeleRankItemPanel.UiLogic = m_Logic;
                theCeleRankItemPanel.SetUp(m_Logic.theCurInfo.LtCeleRankRoleInfo[nIndex]);
            }

            return go;
        }
    }
}
