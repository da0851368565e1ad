/*
 * Fills an end-of-instance result screen that shows either a win or a loss section, chosen from
 * the logic's ResultModel.bWin once the window has finished showing. Init gives both nested
 * sections a back-reference to this designer, which they need in order to load and remove their UI
 * effects. Each section's SetUp hands its residue-time label back to UpdateBtnTime, which runs a
 * one-second countdown on the aTime key and sends the quit message when it runs out. Release tears
 * down both sections and then stops that countdown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;
namespace RENLABEX
{
	namespace Ui
	{
		public class UiAcupunctureResultFinishDesigner : NGUIDesignerBase
		{
			/// <summary>
			/// Win section: shows the pass text, the used time, a victory effect picked by pass
			/// grade, up to five award icons, and the details, continue and leave buttons.
			/// </summary>
			[Serializable]
			public class InstAnceResultWin
			{
				[SerializeField]
				[Header("胜利的开关")]
				GameObject m_uiShowSwitch;
				[Header("文本")]
				[SerializeField]
				[Tooltip("通过提示")]
				UILabel m_uiPassTips;
				[SerializeField]
				[Tooltip("使用时间文字")]
				UILabel m_uiNowUseTime;
				[SerializeField]
				[Tooltip("剩余时间的文字")]
				UILabel m_uiResidueTime;
				[SerializeField]
				[Header("奖励物品的挂点")]
				UITable m_uiAwardItem;
				[Header("按钮")]
				[SerializeField]
				[Tooltip("查看详情的按钮")]
				GameObject m_uiBtnExamineDetails;
				[SerializeField]
				[Tooltip("继续冒险的按钮")]
				GameObject m_uiBtnContinue;
				[SerializeField]
                [Tooltip("离开的按钮")]
				GameObject m_uiBtnLeave;

                [SerializeField]
                [Header("胜利特效挂点")]
                GameObject m_uiVictoryEffect;

				UiAcupunctureResultFinishLogic aUiLogic;
				List<UiCommonSmallItemPanel> m_arrItemPanel;
				/// <summary>
				/// Set by the outer Init; while it is null, SetUp and Release skip the victory
				/// effect.
				/// </summary>
				public UiAcupunctureResultFinishDesigner m_aUiInstanceResultFinishDesigner = null;
                /// <summary>
                /// Passed by ref to both LoadUiEffect and RemoveUiEffect, so the load and the later
                /// removal work on the same flag.
                /// </summary>
                private bool EffectKey;

                /// <summary>
                /// Kept as a field so Release removes the same effect ID that SetUp chose; SetUp
                /// leaves it unchanged for grades outside 0 to 4.
                /// </summary>
                private int effectID = 91100962;

				public void SetActive(bool bActive)
				{
					CommonDesigner.SetObjectVisable(m_uiShowSwitch, bActive);
				}

				/// <summary>
				/// Must run after the outer Init has set m_aUiInstanceResultFinishDesigner, or no
				/// effect is loaded; the residue-time label goes to the callback last, after the
				/// awards are built.
				/// </summary>
				public void SetUp(AcupunctureResultModel aModel, UiAcupunctureResultFinishLogic UiLogic, Action<UILabel> _callBackResidueTime)
				{
					aUiLogic = UiLogic;
					if (null != m_uiPassTips)
					{
						m_uiPassTips.text = CTools.GetTextByStrID(90097070);
					}
					if (null != m_uiNowUseTime)
					{
						m_uiNowUseTime.text = CTools.Get00_00TimeFormat(aModel.nNowUseTime);
					}
					// The grade comes from the use time converted to seconds, and grades 0 to 4
					// each map to an effect ID below.
					int _level = aUiLogic.MoudlePlay.InstanceLogic.GetPassGrade((float)(aModel.nNowUseTime / 1000));

                    if(m_aUiInstanceResultFinishDesigner != null && m_uiVictoryEffect != null)
                    {
                        switch (_level)
                        {
                            case 0:
                                effectID = 91100962;
                                break;
                            case 1:
                                effectID = 91100962;
                                break;
                            case 2:
                                effectID = 91100961;
                                break;
                            case 3:
                                effectID = 91100960;
                                break;
                            case 4:
                                effectID = 91100959;
                                break;
                            default:
                                break;
                        }
                    }
                    // Loaded only when the owning designer and the effect anchor are set.
                    if (m_aUiInstanceResultFinishDesigner != null && m_uiVictoryEffect != null)
                    {
                        m_aUiInstanceResultFinishDesigner.LoadUiEffect(effectID, m_uiVictoryEffect.transform, ref EffectKey);
                    }
                    InitAward(aModel);
					if (null != _callBackResidueTime)
					{
						_callBackResidueTime(m_uiResidueTime);
					}
				}

				void InitAward(AcupunctureResultModel aModel)
				{
					// Removes the icons from any earlier call first, so calling SetUp again does
					// not stack icons; this also runs when the table or award list is null, which
					// leaves no icons.
					ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_arrItemPanel, aUiLogic);
					if (null == m_uiAwardItem || null == aModel.ArrAwardItems)
					{
						return;
					}
					m_arrItemPanel = new List<UiCommonSmallItemPanel>();
					GameObject _icon = null;
					UiCommonSmallItemPanel _mono = null;
					int num = aModel.ArrAwardItems.Count;
					// Six or more awards show the details button, and only the first five get
					// icons; for example, 8 awards give 5 icons plus the button, and 5 awards give
					// 5 icons and no button.
					CommonDesigner.SetObjectVisable(m_uiBtnExamineDetails, num >= 6);
					if (null != m_uiBtnExamineDetails)
					{
						// Moved out of the table while icons are added, then parented back below
						// so it becomes the table's last child, after the new icons.
						m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform.parent;
					}
					if (num >= 6)
					{
						num = 5;
					}
					for (int i = 0; i < num; ++i)
					{
						_icon = aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DiXueOverWindow/DianXueOverWindow_IconModel.prefab", m_uiAwardItem.transform);
						if (null == _icon)
						{
							// A failed load stops the loop, so no later award gets an icon.
							break;
						}
						_mono = _icon.GetComponent<UiCommonSmallItemPanel>();
						if (null == _mono)
						{
							// An icon without the panel component is removed and its award is
							// skipped, not retried.
							aUiLogic.RemovePanel(_icon);
						}
						else
						{
							_mono.SetData(aModel.ArrAwardItems[i].aItemData, aModel.ArrAwardItems[i].nNumber, true, false);
							m_arrItemPanel.Add(_mono);
						}
					}
					if (null != m_uiBtnExamineDetails)
					{
						m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform;
					}
					if (null != m_uiAwardItem)
					{
						// Lays out the new icons and the button once all of them are in place.
						m_uiAwardItem.Reposition();
					}
				}

				/// <summary>
				/// Assigns rather than adds each button's click handler, so repeated calls leave
				/// one handler per button.
				/// </summary>
				public void AddEvent(UIEventListener.VoidDelegate _callExamine, UIEventListener.VoidDelegate _callContinue, UIEventListener.VoidDelegate _callLeave)
				{
					if (null != m_uiBtnExamineDetails)
					{
						UIEventListener.Get(m_uiBtnExamineDetails).onClick = _callExamine;
					}
					if (null != m_uiBtnContinue)
					{
						UIEventListener.Get(m_uiBtnContinue).onClick = _callContinue;
					}
					if (null != m_uiBtnLeave)
					{
						UIEventListener.Get(m_uiBtnLeave).onClick = _callLeave;
					}
				}

                public void Release(UiAcupunctureResultFinishLogic logic)
				{
					// aUiLogic is set only by SetUp, so a section that was never set up has no
					// icons to clear.
					if (null != aUiLogic)
					{
						ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_arrItemPanel, aUiLogic);
					}

                    if (m_aUiInstanceResultFinishDesigner != null && m_uiVictoryEffect != null)
                    {
                        m_aUiInstanceResultFinishDesigner.RemoveUiEffect(effectID, m_uiVictoryEffect.transform, ref EffectKey);
                    }
				}
			}
			/// <summary>
			/// Loss section: shows fixed loss texts and a loss effect, and offers leave and
			/// continue plus four buttons that ask to open another window through EventClickToUi.
			/// </summary>
			[Serializable]
			public class InstAnceResultLose
			{
				[SerializeField]
				[Header("失败的开关")]
				GameObject m_uiShowSwitch;
				[Header("文本")]
				[SerializeField]
				[Tooltip("通过提示")]
				UILabel m_uiPassTips;
				[SerializeField]
				[Tooltip("剩余时间的文字")]
				UILabel m_uiResidueTime;
				[SerializeField]
				[Tooltip("提升战斗力...的文字")]
				UILabel m_uiPromoteText;
				[Header("按钮")]
				[SerializeField]
				[Tooltip("离开的按钮")]
				GameObject m_uiBtnLeave;
				[SerializeField]
				[Tooltip("等级的按钮")]
				GameObject m_uiBtnLevel;
				[SerializeField]
				[Tooltip("技能的按钮")]
				GameObject m_uiBtnSkill;
				[SerializeField]
				[Tooltip("装备的按钮")]
				GameObject m_uiBtnEquip;
				[SerializeField]
				[Tooltip("坐骑的按钮")]
				GameObject m_uiBtnMount;
				[SerializeField]
				[Tooltip("继续冒险的按钮")]
				GameObject m_uiBtnContinue;

                [SerializeField]
                [Header("失败特效挂点")]
                GameObject m_uiLoseEffect;

				/// <summary>
				/// Set in AddEvent; the four window buttons do nothing while it is null.
				/// </summary>
				Action<E_UIForType> EventClickToUi;
                public UiAcupunctureResultFinishDesigner m_aUiInstanceResultFinishDesigner = null;
                private bool EffectKey;

				public void SetActive(bool bActive)
				{
					CommonDesigner.SetObjectVisable(m_uiShowSwitch, bActive);
				}

				/// <summary>
				/// Takes no logic because it builds no icons; the effect is loaded only once the
				/// outer Init has set the back-reference.
				/// </summary>
				public void SetUp(AcupunctureResultModel aModel, Action<UILabel> _callBackResidueTime)
				{
					if (null != m_uiPassTips)
					{
                        m_uiPassTips.text = CTools.GetTextByStrID(90097073);
					}
					if (null != m_uiPromoteText)
					{
                        m_uiPromoteText.text = CTools.GetTextByStrID(90097074);
					}

                    if (m_aUiInstanceResultFinishDesigner != null && m_uiLoseEffect != null)
                    {
                        m_aUiInstanceResultFinishDesigner.LoadUiEffect(91100963, m_uiLoseEffect.transform, ref EffectKey);
                    }

					if (null != _callBackResidueTime)
					{
						_callBackResidueTime(m_uiResidueTime);
					}
				}

				/// <summary>
				/// Leave and continue go straight to the given delegates, while level, skill, equip
				/// and mount go through the private handlers, each of which sends its own
				/// E_UIForType.
				/// </summary>
				public void AddEvent(UIEventListener.VoidDelegate _callLeave, UIEventListener.VoidDelegate _callContinue, Action<E_UIForType> _callToUi)
				{
					EventClickToUi = _callToUi;
					if (null != m_uiBtnLeave)
					{
						UIEventListener.Get(m_uiBtnLeave).onClick = _callLeave;
					}
					if (null != m_uiBtnContinue)
					{
						UIEventListener.Get(m_uiBtnContinue).onClick = _callContinue;
					}
					if (null != m_uiBtnLevel)
					{
						UIEventListener.Get(m_uiBtnLevel).onClick = OnClickLevel;
					}
					if (null != m_uiBtnSkill)
					{
						UIEventListener.Get(m_uiBtnSkill).onClick = OnClickSkill;
					}
					if (null != m_uiBtnEquip)
					{
						UIEventListener.Get(m_uiBtnEquip).onClick = OnClickEquip;
					}
					if (null != m_uiBtnMount)
					{
						UIEventListener.Get(m_uiBtnMount).onClick = OnClickMount;
					}
				}

				void OnClickMount(GameObject go)
				{
					if (null != EventClickToUi)
					{
						EventClickToUi(E_UIForType.MountMain);
					}
				}

				void OnClickEquip(GameObject go)
				{
					if (null != EventClickToUi)
					{
						EventClickToUi(E_UIForType.UI_Equip);
					}
				}

				void OnClickSkill(GameObject go)
				{
					if (null != EventClickToUi)
					{
						EventClickToUi(E_UIForType.UI_Skill);
					}
				}

				void OnClickLevel(GameObject go)
				{
					if (null != EventClickToUi)
					{
						EventClickToUi(E_UIForType.InstancewallFind);
					}
				}

                public void Release(UiAcupunctureResultFinishLogic logic)
				{
                    // Uses the same effect ID as SetUp.
                    if (m_aUiInstanceResultFinishDesigner != null && m_uiLoseEffect != null)
                    {
                        m_aUiInstanceResultFinishDesigner.RemoveUiEffect(91100963, m_uiLoseEffect.transform, ref EffectKey);
                    }

				}
			}
			/// <summary>
			/// Countdown length in seconds used by UpdateBtnTime.
			/// </summary>
			const int nEndInstanceTime = 60;
			[SerializeField]
			[Header("胜利相关Ui")]
            InstAnceResultWin m_uiResultWin;
			[SerializeField]
			[Header("失败相关Ui")]
            InstAnceResultLose m_uiResultLose;


			UiAcupunctureResultFinishLogic m_iUiLogic;
			/// <summary>
			/// Key object passed to every TimeCallBack call here, so starting and stopping the
			/// countdown refer to the same timers.
			/// </summary>
			object aTime = new object();
			#region 基本

            public override void Init()
			{
				base.Init();
                // Links both sections back to this designer before they are shown, because their
                // effect calls depend on it.
                m_iUiLogic = UiLogic as UiAcupunctureResultFinishLogic;
				if (null != m_uiResultWin)
				{
					m_uiResultWin.m_aUiInstanceResultFinishDesigner = this;
				}
				if (null != m_uiResultLose)
				{
					m_uiResultLose.m_aUiInstanceResultFinishDesigner = this;
				}
			}

			public override void Release()
			{
				if(null != m_uiResultWin)
				{
					m_uiResultWin.Release(m_iUiLogic);
				}
				if (null != m_uiResultLose)
				{
					m_uiResultLose.Release(m_iUiLogic);
				}
				// Stops the countdown so it cannot send quit after the window is released.
				TimeCallBack.StopAllSelf(aTime);
				base.Release();
			}
			#endregion

            //打开时调用
            public override void ShowFinished()
            {
                base.ShowFinished();
                if (null != m_iUiLogic)
                {
                    // InitUi reads ResultModel, so nothing is filled in when the cast in Init gave
                    // null.
                    InitUi();
                }
            }

            //初始化UI
			void InitUi()
			{
				if (null != m_iUiLogic.ResultModel)
				{
					// Both sections are toggled, but only the one matching the result is set up
					// and given click handlers.
					bool bIsWin = m_iUiLogic.ResultModel.bWin;
					if (null != m_uiResultWin)
					{
						m_uiResultWin.SetActive(bIsWin);
						if(bIsWin)
						{
							m_uiResultWin.SetUp(m_iUiLogic.ResultModel, m_iUiLogic, UpdateBtnTime);
							m_uiResultWin.AddEvent(OnClickLookAwardDetails, OnClickContinueInstanceBtn, OnClickQuitInstanceBtn);
						}
					}
					if (null != m_uiResultLose)
					{
						m_uiResultLose.SetActive(!bIsWin);
						if (!bIsWin)
						{
							m_uiResultLose.SetUp(m_iUiLogic.ResultModel, UpdateBtnTime);
							m_uiResultLose.AddEvent(OnClickQuitInstanceBtn, OnClickContinueInstanceBtn, OnClickUpPower);
						}
					}
				}
			}

			void OnClickUpPower(E_UIForType eType)
			{
				m_iUiLogic.OnClickUpPower(eType);
			}

			void OnClickLookAwardDetails(GameObject go)
			{
				m_iUiLogic.OnClickLookAwardDetails();
			}

			/// <summary>
			/// Receives the active section's residue-time label. The label shows 60 at once and
			/// then counts down each second to 0. On the next tick nTime is -1, so it is reset to
			/// 0, the countdown stops and the quit message is sent, about 61 seconds after opening.
			/// </summary>
			void UpdateBtnTime(UILabel uiLabel)
			{
				// Stops any earlier countdown, which is keyed on aTime like the one below.
				TimeCallBack.StopAllSelf(aTime);
				// Captured by the closure, so every tick decrements the same counter.
				int nTime = nEndInstanceTime;
				TimeCallBack.DelegateNormalCallBack _callBack = (object obj) =>
				{
					if (nTime < 0)
					{
						nTime = 0;
						TimeCallBack.StopAllSelf(aTime);
						OnClickQuitInstanceBtn(null);
					}
					if (null != uiLabel)
					{
						// The formatter takes milliseconds, hence nTime * 1000.
						uiLabel.text = CTools.GetTextByStrID(90096437, CTools.Get00_00TimeFormat(nTime * 1000));
					}
					--nTime;
				};
				// Called once directly so the label shows the full time before the first
				// one-second tick.
				_callBack(null);
				TimeCallBack.BeginForNormalCallBack(aTime, 1.0f, _callBack, TimeCallBack.E_Style.E_Style_Repeat);
			}

			void OnClickContinueInstanceBtn(GameObject go)
			{
				if (null != m_iUiLogic)
				{
					// The continue buttons of both sections land here.
					m_iUiLogic.MoudlePlay.FindAcupointLogic.LeaderInstanceContinueFindAcupoint();
				}
			}

			void OnClickQuitInstanceBtn(GameObject go)
			{
				if (null != m_iUiLogic)
				{
					// Reached by either leave button and by the countdown running out, which
					// passes null as the object.
					m_iUiLogic.MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
				}
			}
		}
	}
}
