/*
 * Fills a task detail popup for the task that the UiNpcTalkLogic points at. It shows the task's
 * name, target and description, one item icon for each career-specific reward, and either an
 * accept button or a completion button. Init reads the task info through the logic's task module
 * and repositions the reward table before the outer table. Both buttons route to OnClickSure,
 * which fires ClickBack, submits the task and closes the logic. Release tears down the reward
 * panels before dropping the logic and task references.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiTaskDetialTaskPanel : NGUIPanelBase
	{
		//名字
		[SerializeField]
		[UnityEngine.Header("名字")]
		public UILabel m_uiLabelName;
		
		//名字背景
		[SerializeField]
		[UnityEngine.Header("名字背景")]
		public UISprite m_uiLabelNameBG;
		
		//任务目标说明
		[SerializeField]
		[UnityEngine.Header("任务目标说明")]
		public UILabel m_uiLabelAim;
		
		//任务描述说明
		[SerializeField]
		[UnityEngine.Header("任务描述说明")]
		public UILabel m_uiLabelDesc;
		
		//奖励挂点
		[SerializeField]
		[UnityEngine.Header("奖励挂点")]
		public UITable m_uiTbaleReward;
		
		//接受按钮
		[SerializeField]
		[UnityEngine.Header("接受按钮")]
		public GameObject m_objSure;

		//接受按钮名字
		[SerializeField]
		[UnityEngine.Header("接受按钮名字")]
		public UILabel m_uiLabelButton;

		//总的刷新table
		[SerializeField]
		[UnityEngine.Header("总的刷新table")]
		public UITable m_uiTableZong;

		//完成挂点按钮
		[UnityEngine.SerializeField]
		[UnityEngine.Tooltip("完成挂点按钮")]
		public GameObject m_uiCarryOutButton;

		private UiNpcTalkLogic m_iLogic;
		private List<UiCommonSmallItemPanel> m_ltRewards;
		
		TaskTemplate m_aTaskData;

		public System.Action ClickBack;

        /// <summary>
        /// Gives the first UIPanel returned under this object depth PanelLv + 100 and every other
        /// one PanelLv + 200, so the others draw above the first; for PanelLv 10 that gives 110 and
        /// 210.
        /// </summary>
        public void SetPanelLv(int PanelLv)
        {
            UIPanel[] Panels = this.gameObject.GetComponentsInChildren<UIPanel>();
            for (int i = 0; i < Panels.Length; i++)
            {
                if (i == 0)
                {
                    Panels[i].depth = PanelLv + 100;
                }
                else
                {
                    Panels[i].depth = PanelLv + 200;
                }
            }
        }
        public override void Init ()
		{
			base.Init ();
			
			ToolsForUI.AddClickEvent(this.m_objSure,OnClickSure);

            if (m_uiCarryOutButton != null)
            {
                ToolsForUI.AddClickEvent(this.m_uiCarryOutButton, OnClickSure);
            }

            m_iLogic = UiLogic as UiNpcTalkLogic;

			CTaskInfo aTaskInfo = m_iLogic.MoudlePlay.LogicTask.GetTaskInfoById(m_iLogic.TaskId);
			// Without task info or template the method stops here, so labels, buttons and rewards
			// keep whatever they showed before and the enter tween does not play.
			if(aTaskInfo == null || aTaskInfo.aTaskData == null)
				return;
			
			m_aTaskData = aTaskInfo.aTaskData;

			if(aTaskInfo.aTaskData.propData != null)
			{
				if(m_uiLabelName!=null)
				{
					this.m_uiLabelName.text = UiTaskTools.GetName(aTaskInfo.aTaskData, false);
				}

				if( this.m_uiLabelNameBG != null && m_uiLabelName != null)
				{
					// The background is sized from the label width after the new text has been
					// set, padded by 30 so it reaches past the text.
					this.m_uiLabelNameBG.width = m_uiLabelName.width+30;
				}

				if(m_uiLabelAim != null)
				{
					this.m_uiLabelAim.text = aTaskInfo.GetTarget();
				}

				if(m_uiLabelDesc != null)
					this.m_uiLabelDesc.text = aTaskInfo.aTaskData.propData.desci18nTxt;
			}

			// Both buttons are toggled only inside this check, so with no button label neither
			// button's visibility changes. CanSubmit and Finish share one text id and show the
			// completion button; E_Accepting and every other status show the accept button.
			if(this.m_uiLabelButton != null)
			{
				if(aTaskInfo.eStatus == E_TaskStatus.E_Accepting)
				{
					m_uiLabelButton.text =  CTools.GetTextByStrID (90090520);

					if(m_objSure != null)
						m_objSure.gameObject.SetActive(true);

                    if (m_uiCarryOutButton != null)
                    {
                        m_uiCarryOutButton.SetActive(false);
                    }
				}
				else if(aTaskInfo.eStatus == E_TaskStatus.CanSubmit)
				{
					m_uiLabelButton.text =  CTools.GetTextByStrID (90096452);

					if(m_objSure != null)
						m_objSure.gameObject.SetActive(false);

                    if (m_uiCarryOutButton != null)
                    {
                        m_uiCarryOutButton.SetActive(true);
                    }
				}
				else if(aTaskInfo.eStatus == E_TaskStatus.Finish)
				{
					m_uiLabelButton.text = CTools.GetTextByStrID (90096452);

					if(m_objSure != null)
						m_objSure.gameObject.SetActive(false);

                    if (m_uiCarryOutButton != null)
                    {
                        m_uiCarryOutButton.SetActive(true);
                    }
				}
				else
				{
					m_uiLabelButton.text =  CTools.GetTextByStrID (90091365);

					if(m_objSure != null)
						m_objSure.gameObject.SetActive(true);

                    if (m_uiCarryOutButton != null)
                    {
                        m_uiCarryOutButton.SetActive(false);
                    }
				}
			}

			// Clears panels left by an earlier Init before adding new ones, so calling Init again
			// does not stack reward icons.
			ToolsForUI.ClearPanelList(ref m_ltRewards,UiLogic,OnReleaseOne);
			if(this.m_uiTbaleReward != null)
			{
                E_Carrer eCarrer = (E_Carrer)m_iLogic.MoudlePlay.World.Self.DataRoleBase.career;
				TaskReward[] arrRewards = aTaskInfo.aTaskData.GetRewardsByCarrer(eCarrer);
				if(arrRewards != null)
				{
					NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiCommonSmallItemPanel> aDelegate = (UiCommonSmallItemPanel aPanel,int nIndex)=>
					{
						if(aPanel == null)
							return;
						
						aPanel.UiLogic = UiLogic;
						aPanel.Init();

						UiItemConfig aConfig = new UiItemConfig();
						LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(arrRewards[nIndex].itemId,out aConfig.aItemData);
						aConfig.eShowType = EItemShowType.E_ShowType_OnlyUseNum;

						// The amount shown comes from the reward's numArray, at the index the
						// template derives from how many times this task has been tracked.
						int nTaskTrackCount = m_iLogic.MoudlePlay.LogicTask.GetTaskTrackCount(aTaskInfo.nTaskId);
						aConfig.nUseNum = arrRewards[nIndex].numArray[aTaskInfo.aTaskData.GetItemIndexByFinishCount(nTaskTrackCount)];

						// The task's own nLevel is used when it is non-zero. At zero, a None level
						// type uses the template's taskLevel, WEIGHT maps the player's weight to a
						// standard level, and any other type leaves the level at 0.
						int nLevel = 0;
						if(aTaskInfo.nLevel == 0)
						{
							switch(aTaskInfo.aTaskData.propData.TaskLevelType)
							{
							case LevelType.None:
								nLevel = aTaskInfo.aTaskData.propData.taskLevel;
								break;
							case LevelType.WEIGHT:
								WeightToLevelData aWeightData = m_iLogic.MoudlePlay.GetWeightToLevelData(E_WeightOrLevel.Weight,m_iLogic.MoudlePlay.RoleInfo.nWeight);
								if(aWeightData != null)
								{
									nLevel = aWeightData.GetStandardLevel;
								}
								break;
							}
						}
						else
						{
							nLevel = aTaskInfo.nLevel;
						}

						aConfig.bCanSelect = false;


						aPanel.SetData(aConfig,m_iLogic.MoudlePlay,nLevel,E_WeightOrLevel.Level, IsShowBottomDescObj:false);
						aPanel.transform.localPosition = Vector3.zero;
					};

					// Creates one panel per reward under the reward table and runs the delegate
					// above for each index.
					ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltRewards,UiLogic,arrRewards.Length,"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",this.m_uiTbaleReward.transform,aDelegate);

				}
				// Repositioned even when there are no rewards, and before the outer table below,
				// so the outer layout sees the reward table's final size.
				this.m_uiTbaleReward.Reposition();


			}

			if(this.m_uiTableZong != null)
				this.m_uiTableZong.Reposition();

			PlayEnterSceneTween (true);
		}

		private void OnReleaseOne(UiCommonSmallItemPanel aPanel,int nIndex)
		{
			if(aPanel == null)
				return;
			
			aPanel.Release();
		}

		/// <summary>
		/// Removes the reward panels while UiLogic is still set, then clears the cached references;
		/// base.Release runs last.
		/// </summary>
		public override void Release ()
		{
			SetHideSceneTween(true);
			ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltRewards,UiLogic,OnReleaseOne);
			m_iLogic = null;
			m_aTaskData = null;
			base.Release ();
		}

		/// <summary>
		/// ClickBack runs at most once per assignment because it is cleared after the call. The
		/// task is then submitted by the logic's TaskId whichever button was clicked, and the logic
		/// is closed.
		/// </summary>
		private void OnClickSure(GameObject go)
		{
			if (ClickBack != null)
			{
				ClickBack();
				ClickBack = null;
			}

			if(m_iLogic.MoudlePlay != null && m_iLogic.MoudlePlay.LogicTask != null)
				m_iLogic.MoudlePlay.LogicTask.SubmitTask(m_iLogic.TaskId);

			m_iLogic.Close();
		}
	}
}
