/*
 * Shows one task row in the task list: the task's name in both the normal and selected labels,
 * plus an optional comment. For guardian tasks with an end time, it also shows a countdown that a
 * timer refreshes once a second. Setup returns early unless the task has template and prop data,
 * and Release stops the timer.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui{
	public class UiTaskListPanel :UiMultListPanel  {

		//任务名称
		public UILabel m_uiLabelName;

		//选中任务名称
		public UILabel m_uiSelectLabelName;

		//任务排序的table
		public UITable m_uiTable;

		//倒计时显示
		public UILabel m_uiCDLabel;

		//守护神任务描述
		public UILabel m_uiLabelComment;

		private CTaskInfo m_aTaskInfo;

		TimeCallBack.Timer  m_uiTimer = new TimeCallBack.Timer ();

		public override void Init ()
		{
			base.Init ();

			if (null != m_uiLabelComment)
			{
				m_uiLabelComment.gameObject.SetActive(false);
			}
		}

		public override void Release ()
		{
			// Stops the countdown timer so it does not fire on a released row.
			TimeCallBack.StopAllSelf (m_uiTimer);
			base.Release ();
		}

		public void  Setup(CTaskInfo aTaskInfo)
		{
			if(aTaskInfo == null)
				return;
			
			if(aTaskInfo.aTaskData == null)
				return;

			if(aTaskInfo.aTaskData.propData == null)
				return;


			m_aTaskInfo = aTaskInfo;

			if(m_uiLabelName!=null)
			{
				this.m_uiLabelName.text = aTaskInfo.aTaskData.propData.namei18nTxt;

				if(m_uiSelectLabelName!= null)
				{
					this.m_uiSelectLabelName.text = aTaskInfo.aTaskData.propData.namei18nTxt;
				}
			}

			if (null != m_uiTable)
			{
				m_uiTable.gameObject.SetActive(true);
			}

			// Guardian tasks use the countdown only when a comment label exists and nEndTime is
			// positive. Other tasks hide the countdown and show the comment only when its text is
			// non-empty.
			if (m_aTaskInfo.aTaskData.propData.eType == E_TaskType.GUARDIAN)
			{
				if( null != m_uiLabelComment )
				{
					if (aTaskInfo.nEndTime > 0)
					{
						if ( null != m_uiCDLabel )
						{
							m_uiCDLabel.gameObject.SetActive(true);
						}
						m_uiLabelComment.gameObject.SetActive(true);
						// Refreshed once right away so the label is correct before the first
						// one-second tick.
						RefreshCDTime(this);
						TimeCallBack.BeginForNormalCallBack(m_uiTimer,1f,new TimeCallBack.DelegateNormalCallBack(RefreshCDTime), TimeCallBack.E_Style.E_Style_Repeat);
					}
					else
					{
						if ( null != m_uiCDLabel )
						{
							m_uiCDLabel.gameObject.SetActive(false);
						}
						if( m_uiLabelComment != null)
						{
							m_uiLabelComment.gameObject.SetActive(true);
							m_uiLabelComment.text = m_aTaskInfo.aTaskData.propData.commentTxt;
						}
					}
				}
				else
				{
					if (null != m_uiLabelComment)
					{
						m_uiLabelComment.gameObject.SetActive(false);
					}
				}
			}
			else 
			{
				if ( null != m_uiCDLabel )
				{
					m_uiCDLabel.gameObject.SetActive(false);
				}
				if (null != m_uiLabelComment)
				{
					if (!string.IsNullOrEmpty(m_aTaskInfo.aTaskData.propData.commentTxt))
					{
						m_uiLabelComment.gameObject.SetActive(true);
						m_uiLabelComment.text = m_aTaskInfo.aTaskData.propData.commentTxt;
					}
					else
					{
						m_uiLabelComment.gameObject.SetActive(false);
					}
				}

			}
			
			if( null != m_uiTable)
			{
				m_uiTable.Reposition();
			}
		
		}

		private void RefreshCDTime(object obj)
		{
			if ( null != m_uiCDLabel )
			{
				// Remaining time is nEndTime minus the current tick count, e.g. 1000 - 940 = 60.
				// At zero or below, the label hides and the timer stops.
				int time = m_aTaskInfo.nEndTime - CTools.TickCount();
				if (time > 0)
				{
					m_uiCDLabel.text = "[c][fe4366]( " + CTools.Get00_00TimeFormat(time) + " )[-][c]";
				}
				else
				{
					m_uiCDLabel.gameObject.SetActive(false);
					TimeCallBack.StopAllSelf(m_uiTimer);
				}
			}
			else
			{
				// With no countdown label the timer has nothing to update, so it stops.
				TimeCallBack.StopAllSelf(m_uiTimer);
			}
		}
	}
}
