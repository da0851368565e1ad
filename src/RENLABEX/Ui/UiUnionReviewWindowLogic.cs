/*
 * Window logic for the union log review list. Open queues the review window and its row prefab,
 * subscribes RefreshUnionReviewLog to the union logic's log event, sends a log request and shows
 * the window. Each reply batch is appended to _reviewLogInfos, and the whole accumulated list is
 * passed to EventRefreshUnionReviewLog. Close unsubscribes, drops the list and resets the union
 * logic's log index, so the next Open starts from an empty list.
 */
using message;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiUnionReviewWindowLogic : BomberUiLogicBase
    {
        private const string strDesignerUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_ReviewWindow.prefab";
        public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionReview_ReviewModel.prefab";
        public UnionLogInfo[] m_aUnionLogInfo;
        public DelegateRefreshUnionReviewLogMsg EventRefreshUnionReviewLog;
        public DelegateUpData EventUpData;
        private CMoudlePlay m_iMoudlePlay;
        private List<CUnionLogInfo> _reviewLogInfos;

        public UiUnionReviewWindowLogic(CMoudlePlay _moudlePlay)
        {
            this.m_iMoudlePlay = _moudlePlay;
        }

        public override void Close()
        {
            // Removing with a new delegate for the same method and instance detaches the handler
            // added in Open, because delegate removal matches on target and method.
            this.MoudlePlay.LogicUnion.EventRefreshUnionReviewLogMsg -= new CLogicUnion.DelegateRefreshUnionReviewLogMsg(this.RefreshUnionReviewLog);
            this._reviewLogInfos = null;
            this.m_iMoudlePlay.LogicUnion.ResetUnionReviewLogIndex();
            base.Close();
        }

        /// <summary>
        /// Subscribes before sending the request so the first reply is not missed. Any handler
        /// already attached is removed first, so a second Open while shown keeps a single
        /// handler.
        /// </summary>
        public override void Open()
        {
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_ReviewWindow.prefab", TUiResourceType.EUi, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionReview_ReviewModel.prefab", TUiResourceType.EPanel, false);
            this.MoudlePlay.LogicUnion.EventRefreshUnionReviewLogMsg -= new CLogicUnion.DelegateRefreshUnionReviewLogMsg(this.RefreshUnionReviewLog);
            this.MoudlePlay.LogicUnion.EventRefreshUnionReviewLogMsg += new CLogicUnion.DelegateRefreshUnionReviewLogMsg(this.RefreshUnionReviewLog);
            this.SendRequestUnionLogMsg();
            base.Open();
        }

        public void RefreshUnionReviewLog(List<CUnionLogInfo> logInfos)
        {
            // The list is created on the first batch after construction or Close. Later batches
            // are appended and do not replace earlier ones.
            if (this._reviewLogInfos == null)
            {
                this._reviewLogInfos = new List<CUnionLogInfo>();
            }
            int count = logInfos.Count;
            for (int i = 0; i < count; i++)
            {
                this._reviewLogInfos.Add(logInfos[i]);
            }
            // Listeners get the full accumulated list, not only the new batch. With no listener,
            // the batch is still kept.
            if (this.EventRefreshUnionReviewLog != null)
            {
                this.EventRefreshUnionReviewLog(this._reviewLogInfos);
            }
        }

        public void SendRequestUnionLogMsg()
        {
            this.m_iMoudlePlay.LogicUnion.SendCRequestUnionLogMsg();
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Null until the first batch arrives after Open.
        /// </summary>
        public List<CUnionLogInfo> ReviewAllUnionLogInfos
        {
            get
            {
                return this._reviewLogInfos;
            }
        }

        public delegate void DelegateRefreshUnionReviewLogMsg(List<CUnionLogInfo> logInfos);

        public delegate void DelegateUpData();
    }
}
