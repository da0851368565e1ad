/*
 * Login queue panel that shows the player's place in the queue, the queue size and the expected
 * wait. Init subscribes OnRefreshLoginQueueInfo to the logic's refresh event and wires the quit
 * button. ShowFinished replays the info the logic already holds, so data that arrived before the
 * panel opened is still shown. Each refresh caches the info and remaining time, and
 * RefreshLeftTime counts that time down per call, stopping m_uiLoginTimer at zero. Release undoes
 * the subscription and button wiring, stops both timers and drops references, so a later Init does
 * not register twice.
 */
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using LiteCommon;
using System;

namespace RENLABEX.Ui
{
	public class UiLoginQueueDesigner : NGUIDesignerBase
	{

        [SerializeField][Tooltip("登录排队label")]
	    private UILabel m_uiLabelLoginTitle;
        [SerializeField][Tooltip("服务器名")]
	    private UILabel m_uiLabelServerName;
        [SerializeField][Tooltip("我的排名label")]
	    private UILabel m_uiLabelCurRanking;
        [SerializeField][Tooltip("中排名label")]
	    private UILabel m_uiLabelSumREanking;
        [SerializeField][Tooltip("剩余时间")]
	    private UILabel m_uiLabelLeftTime;
        [SerializeField][Tooltip("退出排队按钮")]
        private UIButton m_uiButtonQuitQueue;


		UiLoginQueueLogic m_iUiLogic;

	    /// <summary>
	    /// Latest queue info; RefreshLeftTime redraws only while this is non-null, so nothing is
	    /// redrawn after Release clears it.
	    /// </summary>
	    private CLoginQueueInfo m_aLoginQueueInfo;
        /// <summary>
        /// Remaining time from the latest info, lowered by one per RefreshLeftTime call and
        /// formatted with CTools.GetHourAndMinFormat.
        /// </summary>
        private int m_curLeftTime = 0;
		/// <summary>
		/// Both timers are stopped in Release; RefreshLeftTime also stops this one when the
		/// countdown hits zero.
		/// </summary>
		private TimeCallBack.Timer m_uiLoginTimer = new TimeCallBack.Timer();
        private TimeCallBack.Timer m_uiMsgTimer = new TimeCallBack.Timer();
			
        public override void Init()
        {
            base.Init();
            m_iUiLogic = (UiLoginQueueLogic) UiLogic;

            if (m_iUiLogic != null)
            {
                // Paired with the unsubscribe in Release.
                m_iUiLogic.EventOnRefreshLoginQueueInfo += OnRefreshLoginQueueInfo;
            }
            if (m_uiButtonQuitQueue != null)
                UIEventListener.Get(m_uiButtonQuitQueue.gameObject).onClick = OnClickQuitQueue;

		}

        public override void ShowFinished()
        {
            //显示完毕后，如果队列信息不为null，重新设置。用于或许服务端上线时，队列信息已经存储了。
            OnRefreshLoginQueueInfo(m_iUiLogic.aLoginQueueInfo);
            // The stored info is applied before base.ShowFinished runs.
            base.ShowFinished();
        }
        #region 协议回调
        private void OnRefreshLoginQueueInfo(CLoginQueueInfo aLoginQueueInfo)
	    {
            // Null info only logs an error; the labels keep their previous values.
            if (aLoginQueueInfo == null)
            {
                BLog.E("UiLoginQueueDesigner aLoginQuequeInfo is null");
                return;
            }
            m_aLoginQueueInfo = aLoginQueueInfo;
            //登录排队
            if (m_uiLabelLoginTitle != null)
            {
                m_uiLabelLoginTitle.text = CTools.GetTextByStrID(90093975);
            }
            //服务器名
            if (m_uiLabelServerName != null && !string.IsNullOrEmpty(aLoginQueueInfo.strServerName))
            {
                // An empty server name leaves the previously shown name in place.
                m_uiLabelServerName.text = aLoginQueueInfo.strServerName;
            }
            //排名
            if (m_uiLabelCurRanking != null)
            {
                m_uiLabelCurRanking.text = string.Format(CTools.GetTextByStrID(90093977), aLoginQueueInfo.nCurNun);
            }
            //总排名
            if (m_uiLabelSumREanking != null)
            {
                m_uiLabelSumREanking.text = string.Format(CTools.GetTextByStrID(90093978), aLoginQueueInfo.nQueueNum);
            }
            //预计的剩余时间
            if (m_uiLabelLeftTime != null)
            {
                // The remaining time is cached only when the label exists, so the countdown starts
                // from this value.
                this.m_curLeftTime = aLoginQueueInfo.nLeftTime;
                string strFormatTime = CTools.GetHourAndMinFormat(aLoginQueueInfo.nLeftTime);
                // The formatted time is split on ':' into two parts used as {0} and {1}; for a
                // result such as "01:30" the parts are "01" and "30". Any other part count leaves
                // the label unchanged.
                string[] lstTemp = strFormatTime.Split(new char[] { ':' });
                if (lstTemp != null && lstTemp.Length == 2)
                {
                    m_uiLabelLeftTime.text = String.Format(CTools.GetTextByStrID(90093979), lstTemp);
                }
            }
	    }

        /// <summary>
        /// 刷新剩余时间
        /// </summary>
        /// <param name="iTarget"></param>
        private void RefreshLeftTime(object iTarget)
        {
            // At zero the timer is stopped, but the label is still redrawn with zero.
            if (m_curLeftTime > 0)
            {
                --m_curLeftTime;
            }
            else
            {
                TimeCallBack.StopAllSelf(m_uiLoginTimer);
            }
            string strFormatTime = CTools.GetHourAndMinFormat(m_curLeftTime);
            string[] lstTemp = strFormatTime.Split(new char[] { ':' });
            if (lstTemp != null && lstTemp.Length == 2 && m_aLoginQueueInfo != null)
            {
              m_uiLabelLeftTime.text = String.Format(CTools.GetTextByStrID(90093979), lstTemp);
            }
        }

        #endregion

        /// <summary>
        /// 点击退出排队按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickQuitQueue(GameObject go)
        {
            // Sends the quit request through the logic.
            m_iUiLogic.SendQuitQueue();
        }
			
        public override void Release()
        {
            if (m_uiButtonQuitQueue != null)
                UIEventListener.Get(m_uiButtonQuitQueue.gameObject).onClick = null;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventOnRefreshLoginQueueInfo -= OnRefreshLoginQueueInfo;
            }

            // Both timers are stopped so no callback runs after the panel is released.
            TimeCallBack.StopAllSelf(m_uiLoginTimer);
            TimeCallBack.StopAllSelf(m_uiMsgTimer);
            m_aLoginQueueInfo = null;
            m_iUiLogic = null;
            base.Release();

		}

		void OnApplicationPause(bool bIsTrue)
		{
		}

	}
}
