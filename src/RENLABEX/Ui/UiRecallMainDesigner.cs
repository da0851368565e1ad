/*
 * Recruitment window. ShowFinished writes RecallCDK into its label, rebuilds the reward rows and
 * record list, then starts a one-second countdown to EndTime. SetRewardData is also subscribed to
 * EventRefreshReCall. Each time it runs, it clears and recreates one UiRecallRewardPanel per
 * m_Logic.RewardInfo entry, then pushes m_Logic.RecordName through SetReCardData into the
 * recycling list control. The list control asks OnSetUpObj for each index; that method reuses or
 * instantiates a record cell and gives it one name string. The buttons copy a text to the
 * clipboard, call m_Logic.OnClickOpenReward, or close the window through the logic.
 */
using System.Collections.Generic;
using UnityEngine;
//tolua.tolua_export
using UnityEngine.UI;
using RENLABEX.Data;
using RENLABEX.Game;
//tolua.tolua_end


namespace RENLABEX.Ui
{
    public class UiRecallMainDesigner : NGUIDesignerBase
    {

        [SerializeField]
        [Header("记录ListControl")]
        RENLABEXListControl m_ListControl = null;

        //兑换按钮
        [SerializeField]
        [Header("兑换按钮")]
        GameObject m_objGetRewardBtn;

        [SerializeField]
        [Header("我的招募码")]
        UILabel m_labRecall;

        //复制按钮
        [SerializeField]
        [Header("复制按钮")]
        GameObject m_objCopyBtn;

        //已经招募人数
        [SerializeField]
        [Header("已招募人数")]
        UILabel m_labRecallCount;

        //奖励UITtable
        [SerializeField]
        [Tooltip("奖励UITable")]
        public UITable m_tableReWard;

        [SerializeField]
        [Tooltip("奖励ScrollView")]
        public UIScrollView m_UiScrollView;

        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_objClose;

        [SerializeField]
        [Header("活动时间")]
        UILabel m_labTime;

        [SerializeField]
        [Header("没有时显示")]
        GameObject m_objNone;
        // 逻辑管理
        UiRecallMainLogic m_Logic;
        /// <summary>
        /// The names currently backing the record list; OnSetUpObj indexes it by cell index.
        /// </summary>
        List<string> m_ltRecords;
        /// <summary>
        /// The reward row instances, which ToolsForUI clears and rebuilds on each SetRewardData
        /// call.
        /// </summary>
        List<UiRecallRewardPanel> lt_RewardPanel;
        /// <summary>
        /// The key object under which the repeating countdown is registered with TimeCallBack.
        /// </summary>
        object go = new object();
        public override void Init()
        {
            // Init Begin
            m_Logic = UiLogic as UiRecallMainLogic;
            if (m_ListControl != null)
            {
                m_ListControl.EventSetupObj = OnSetUpObj;
            }
            // Paired with the removal in Release. Each raise of the event rebuilds both the
            // rewards and the records.
            m_Logic.MoudlePlay.LogicPopularize.EventRefreshReCall += SetRewardData;
            ToolsForUI.AddClickEvent(m_objCopyBtn, OnClickCopy);
            ToolsForUI.AddClickEvent(m_objGetRewardBtn, OnClickOpenReward);
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);

            // Init End
            
            base.Init();
        }

        public override void Release()
        {
            m_ltRecords = null;
            if (m_ListControl != null)
            {
                m_ListControl.EventSetupObj = null;
                m_ListControl.Release(UiLogic);
            }
            m_Logic.MoudlePlay.LogicPopularize.EventRefreshReCall -= SetRewardData;
            base.Release();
        }

        public override void ShowFinished()
        {
            SetData();
            SetRewardData();
            SetTime();
            base.ShowFinished();
        }

        private void SetTime()
        {
            // With EndTime 0, neither the label nor the timer is touched.
            if (m_Logic.MoudlePlay.LogicPopularize.EndTime != 0)
            {
                // Filled once immediately so the label shows before the first one-second tick.
                SetTimeCallBack(go);
                TimeCallBack.BeginForNormalCallBack(go, 1, SetTimeCallBack, TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        private void SetTimeCallBack(object target)
        {
            string nowTime = CTools.GetAllNowRealTime(m_Logic.MoudlePlay.LogicPopularize.EndTime);
            if (m_labTime != null)
            {
                m_labTime.text = CTools.GetTextByStrID(90201198, nowTime);
            }
        }

        private void SetData()
        {
            if (m_labRecall != null)
            {
                m_labRecall.text = CTools.GetTextByStrID(90201195, m_Logic.MoudlePlay.LogicPopularize.RecallCDK);
            }

        }

        private void SetRewardData()
        {
            // Existing rows are removed first, so repeated event-driven refreshes do not pile up
            // rows.
            ToolsForUI.ClearPanelList(ref lt_RewardPanel, m_Logic);


            List<PopularRewardInfo> lt_rewardInfos = m_Logic.RewardInfo;
            // With no reward entries, the table stays empty and is not repositioned, but the
            // scroll view still resets and the records still refresh.
            if (lt_rewardInfos.Count != 0)
            {
                ToolsForUI.AddPanelList(ref lt_RewardPanel, m_Logic, lt_rewardInfos.Count,
                       "Assets/Source_UI/UISource/Source_Prefab/package_ui_Promote/RecallWindow_RewardModel.prefab", m_tableReWard.transform,
                       (UiRecallRewardPanel item, int idx) =>
                       {
                           item.UiLogic = m_Logic;
                           item.Init();
                           // The callback's idx selects the matching entry from the captured list,
                           // pairing each created row with one reward.
                           item.SetData(lt_rewardInfos[idx]);
                       });

                //默认是按照尺寸进行排序的
                if (null != m_tableReWard)
                {
                    // Lays out the newly added rows before the scroll view below resets to them.
                    m_tableReWard.Reposition();
                }
            }
            if (m_UiScrollView != null)
            {
                m_UiScrollView.ResetPosition();
            }

            // Record names are refreshed on every reward refresh, including the ones driven by
            // EventRefreshReCall.
            SetReCardData(m_Logic.RecordName);

        }

        /// <summary>
        /// 设置招募名片id
        /// </summary>
        public void SetReCardData(List<string> ltRecords)
        {
            m_ltRecords = ltRecords;
            // A null list leaves the list control's cell count and the count label as they were,
            // but still shows the empty marker.
            if (m_ListControl != null && m_ltRecords != null)
            {
                m_ListControl.RefreshCellCount(m_ltRecords.Count, true, true);
            }
            // m_objNone is visible when the list is null or holds zero names.
            CommonDesigner.SetObjectVisable(m_objNone, m_ltRecords == null || m_ltRecords.Count == 0);

            if (m_labRecallCount != null && m_ltRecords != null)
            {
                // The number of names is passed to the text template; for example, three names
                // pass 3.
                m_labRecallCount.text = CTools.GetTextByStrID(90201196, m_ltRecords.Count);
            }
        }

        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject obj = null;
            // Cells already in CellQueue are reused before a new record prefab is instantiated.
            if (m_ListControl.CellQueue.Count > 0)
            {
                obj = m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Promote/RecruitWindow_NameModel.prefab", m_ListControl.transform);
            }

            if (obj == null)
            {
                return null;
            }
            UiRecruitRecordPanel back = obj.GetComponent<UiRecruitRecordPanel>();
            if (back == null)
            {
                // An instance lacking UiRecruitRecordPanel is removed, and that index gets no
                // cell.
                UiLogic.RemovePanel(obj);
                return null;
            }
            back.UiLogic = UiLogic;
            back.Init();
            back.SetReCallData(m_ltRecords[nIndex]);
            return obj;
        }

        #region UI 消息

        private void OnClickCopy(GameObject go)
        {
            string noticInfo = string.Empty;
            // The clipboard text fills a template with RecallCDK and a second looked-up text.
            noticInfo = CTools.GetTextByStrID(90201191, m_Logic.MoudlePlay.LogicPopularize.RecallCDK, CTools.GetTextByStrID(90201205));
            // The copy only happens when AndroidFunctionLinker.Instance exists, while the notice
            // below is shown in either case.
            if (AndroidFunctionLinker.Instance != null)
            {
                AndroidFunctionLinker.Instance.CopyTextToClipboard(noticInfo);
            }
            CGameMaster.Instance.MoudlePlay.ShowNotice(90201190, 0);
        }

        private void OnClickOpenReward(GameObject go)
        {
            m_Logic.OnClickOpenReward();
        }

        private void OnClickClose(GameObject go)
        {
            m_Logic.Close();
        }

        #endregion
    }
}
