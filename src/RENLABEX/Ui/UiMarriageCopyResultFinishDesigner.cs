/*
 * Shows the marriage instance result: either a win view with a success effect and single and
 * double reward lists, or a lose view with a failure effect, each with a leave button and a
 * countdown. ShowFinished fills the views from the logic's ResultInfo, which also sets bWin and
 * nTime, then starts the countdown. UpdateTime runs once immediately and then repeatedly through
 * TimeCallBack keyed on objtime, and leaves the result once the count passes zero. Release stops
 * those callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 婚恋副本结算界面
    /// </summary>
    public class UiMarriageCopyResultFinishDesigner : NGUIDesignerBase
    {

        #region 胜利相关
        [Header("胜利相关")]
        [SerializeField, Header("胜利界面根节点")]
        GameObject m_objResultWin;

        [SerializeField, Header("成功特效节点")]
        Transform m_tranResultWinEffect;

        [SerializeField, Header("单人奖励")]
        UITable m_tabSingleReward;

        [SerializeField, Header("双人奖励")]
        UITable m_tabDoubleReward;

        [SerializeField, Header("离开按钮")]
        GameObject m_objWinLeaveBtn;

        [SerializeField, Header("离开倒计时")]
        UILabel m_labWinLeave;

        [SerializeField, Header("双人奖励根节点")]
        GameObject m_objDoubleRewardRoot;
        #endregion

        #region 失败相关
        [Header("胜利相关")]
        [SerializeField, Header("失败界面根节点")]
        GameObject m_objResultLose;

        [SerializeField, Header("失败特效节点")]
        Transform m_tranResultLoseEffect;

        [SerializeField, Header("离开按钮")]
        GameObject m_objLoseLeaveBtn;

        [SerializeField, Header("离开倒计时")]
        UILabel m_labLoseLeave;
        #endregion

        UiMarriageCopyResultLogic m_uiLogic = null;

        List<UiCommonSmallItemPanel> m_SingleItemPanel;

        List<UiCommonSmallItemPanel> m_DoubleItemPanel;

        /// <summary>
        /// Chooses which countdown label UpdateTime writes; set from the result in SetAllData.
        /// </summary>
        bool bWin;

        /// <summary>
        /// Key object for this screen's TimeCallBack timers, used both to start and to stop them.
        /// </summary>
        object objtime = new object();

        /// <summary>
        /// Remaining time in seconds, since it is multiplied by 1000 for formatting. It is replaced
        /// by the result's EndTime before the countdown starts and decremented after each display.
        /// </summary>
        int nTime = 15;

        public override void Init()
        {
            m_uiLogic = UiLogic as UiMarriageCopyResultLogic;

            ToolsForUI.AddClickEvent(m_objWinLeaveBtn, OnClickBackCopy);
            ToolsForUI.AddClickEvent(m_objLoseLeaveBtn, OnClickBackCopy);
            base.Init();
        }

        public override void Release()
        {
            // Stops the countdown so UpdateTime does not fire after the screen is released.
            TimeCallBack.StopAllSelf(objtime);
            base.Release();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
            SetAllData();
            SetEndTime();
        }

        //所有的奖励
        void SetAllData()
        {
            MarriageCopyResultInfo info = m_uiLogic.ResultInfo;

            bWin = info.bWin;
            nTime = info.EndTime;

            CommonDesigner.SetObjectVisable(m_objResultWin, bWin);
            CommonDesigner.SetObjectVisable(m_objResultLose, !bWin);

            bool _isPlay = false;
            if (bWin)
            {
                LoadUiEffect(91100959, m_tranResultWinEffect.transform,ref _isPlay);
                InitAward(ref m_tabSingleReward, ref m_SingleItemPanel, info.SingleReward);
                InitAward(ref m_tabDoubleReward, ref m_DoubleItemPanel, info.DoubleReward);
                // The double reward section is hidden when the result has no double reward list.
                CommonDesigner.SetObjectVisable(m_objDoubleRewardRoot, info.DoubleReward != null);
            }
            else
            {
                LoadUiEffect(91100963, m_tranResultLoseEffect.transform, ref _isPlay);
            }
        }

        //填充奖励列表
        void InitAward(ref UITable m_table, ref List<UiCommonSmallItemPanel> SmallItemPanel, List<ItemNeed> items)
        {
            // With no table or no rewards, the method returns early and any existing panels are
            // left as they are.
            if (m_table == null || items == null)
            {
                return;
            }

            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref SmallItemPanel, m_uiLogic);

            // Copied to an array that the per-panel callback indexes by panel position.
            ItemNeed[] rewardArray = items.ToArray();

            if (rewardArray != null && rewardArray.Length > 0)
            {
                ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref SmallItemPanel, m_uiLogic, rewardArray.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_table.transform,
                    (UiCommonSmallItemPanel item, int idx) =>
                    {
                        item.UiLogic = m_uiLogic;
                        item.Init();
                        item.SetData(rewardArray[idx].nItemDataID, rewardArray[idx].nNumber);
                    });

                if (m_table != null)
                {
                    m_table.Reposition();
                }
            }
        }

        //设置结束时间
        void SetEndTime()
        {
            // Shows the starting value at once instead of waiting for the first tick.
            UpdateTime(objtime);
            TimeCallBack.BeginForNormalCallBack(objtime, 1, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
        }

        void UpdateTime(object go)
        {
            UILabel labtime;
            if (bWin == true) labtime = m_labWinLeave;
            else labtime = m_labLoseLeave;
            labtime.gameObject.SetActive(true);
            // Trace with EndTime 3: successive calls show 3, 2, 1 and 0, leaving nTime at -1. The
            // fifth call clamps it to 0, stops the timer, leaves the result and still writes 0 to
            // the label.
            if (nTime < 0)
            {
                nTime = 0;
                TimeCallBack.StopAllSelf(objtime);
                OnClickBackCopy(null);
            }
            if (labtime != null)
            {
                labtime.text = CTools.GetTextByStrID(90200973, CTools.Get00_00TimeFormat(nTime * 1000));
            }
            nTime--;
        }


        /// <summary>
        /// Shared by both leave buttons and by the countdown, which passes null.
        /// </summary>
        void OnClickBackCopy(GameObject go)
        {

            m_uiLogic.OnClickBack();
        }
    }
}
