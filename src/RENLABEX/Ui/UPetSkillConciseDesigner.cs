/*
 * Shows a selected pet's current skills beside its concise result, lets the player mark one skill
 * slot, and charges a configured item for concise, save and cancel actions. Init subscribes three
 * handlers to events on the logic's play module, and Release removes the same three, so the two
 * calls must stay paired. ShowFinished builds the pet details, wires the buttons and sets the cost
 * icon. Later pet updates reach UpdatePetComplete, which picks a display state for InitSkill.
 * InitSkill rebuilds the slot panels, toggles switches and power labels, and recomputes the cost
 * that the click handlers check before calling the logic.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UPetSkillConciseDesigner : NGUIDesignerBase
	{
		[Tooltip("宠物详情的挂点")]
		[SerializeField] private Transform m_uiPetDetailsTraPoint = null;
		[Tooltip("宠物详情")]
		[SerializeField] private UiPetDetailsInfoPanel m_uiPetDetails = null;
		[Tooltip("洗练前的技能挂点")]
		[SerializeField] private UITable m_uiSkillConciseAgoTable = null;
		[Tooltip("洗练后的技能挂点")]
		[SerializeField] private UITable m_uiSkillConciseLaterTable = null;
		[Tooltip("洗练技能需要的金钱图标")]
		[SerializeField] private UISprite m_uiConciseSkillNeedMoneyIcon = null;
		[Tooltip("洗练技能需要的金钱数量")]
		[SerializeField] private UILabel m_uiConciseSkillNeedMoneyNum = null;

		[Header("开关")]
		[Tooltip("保存和取消技能的开关")]
		[SerializeField] private GameObject m_uiSaveSkillSwitch = null;
		[Tooltip("洗练的开关")]
		[SerializeField] private GameObject m_uiConciseSkillSwitch = null;
		[Tooltip("没有洗练技能的时候显示的UI")]
		[SerializeField] private GameObject m_uiUnConciseSkillSwitch = null;
		[Header("按钮")]
		[Tooltip("关闭按钮")]
		[SerializeField] private GameObject m_uiBtnClose = null;
		[Tooltip("洗练按钮")]
		[SerializeField] private GameObject m_uiBtnConcise = null;
		[Tooltip("保存按钮")]
		[SerializeField] private GameObject m_uiBtnSave = null;
		[Tooltip("取消按钮")]
		[SerializeField] private GameObject m_uiBtnCancel = null;
		[Tooltip("向左按钮")]
		[SerializeField] private GameObject m_uiBtnLeft = null;
		[Tooltip("向右按钮")]
		[SerializeField] private GameObject m_uiBtnRight = null;
		[Tooltip("帮助按钮")]
		[SerializeField] private GameObject m_uiBtnHelp = null;

		[Header("新增")]
		[Tooltip("鬼宠之前的战力")]
		[SerializeField]
		private UILabel m_uiPetAgeFight = null;

		[Tooltip("鬼宠技能保存后的战力")]
		[SerializeField]
		private UILabel m_uiPetLaterFight = null;

		[Tooltip("战力的变化箭头")]
		[SerializeField]
		private UISprite m_uiPetFightUpIcon = null;

		/// <summary>
		/// Current-skill panels in the left table and result panels in the right table; InitSkill
		/// clears and refills each list in place.
		/// </summary>
		private List<UiPetSkillModelPanel> m_arrNowSkill = null;
		private List<UiPetSkillModelPanel> m_arrLaterSkill = null;
		private UiPetSkillConciseLogic m_aUiLogic = null;
		private E_PetSkillConcoseType eSkillConcoseType = E_PetSkillConcoseType.Default;
		/// <summary>
		/// Panel whose skill position matched nSelectLockPos during the last InitSkill; when set,
		/// its position goes to the logic and the lock cost is added in UpdateConciseMoney.
		/// </summary>
		private UiPetSkillModelPanel aSelectLockSkill = null;
		/// <summary>
		/// Compared with each skill's nSkillPos while slots are built, so the matching slot gets
		/// the CanelLock state.
		/// </summary>
		private int nSelectLockPos = -1;
		private ItemBaseData aNeedMoneyItemData = null;
		/// <summary>
		/// Both start at -1, so until UpdateConciseMoney runs, the shortage test in the click
		/// handlers (-1 &lt; -1) is false.
		/// </summary>
		private int nHasMoney = -1;
		private int nNeedMoney = -1;

		public override void Init()
		{
			// The as-cast gives null when the logic is another type, and event subscription is
			// then skipped.
			m_aUiLogic = UiLogic as UiPetSkillConciseLogic;
			if (m_aUiLogic != null)
			{
				m_aUiLogic.MoudlePlay.PetLogic.EventUpdatePetCompleteParam += UpdatePetComplete;
				m_aUiLogic.MoudlePlay.EventCoinNumChanged += RefreshCoinNumChanged;
				m_aUiLogic.MoudlePlay.PetLogic.EventRefreshPetSkillConciseSetUpLoc += RefreshPetSkillConciseSetUpLoc;
			}

			base.Init();
		}

		/// <summary>
		/// Resets the lock, cost and state fields so a reopened panel starts with no slot marked.
		/// </summary>
		public override void Release()
		{
			aNeedMoneyItemData = null;
			nHasMoney = -1;
			nNeedMoney = -1;
			nSelectLockPos = -1;
			aSelectLockSkill = null;
			eSkillConcoseType = E_PetSkillConcoseType.Default;
                        
			if (m_uiPetDetails != null)
			{
				m_uiPetDetails.Release();
			}

			if (m_aUiLogic != null)
			{
				m_aUiLogic.MoudlePlay.PetLogic.EventUpdatePetCompleteParam -= UpdatePetComplete;
				m_aUiLogic.MoudlePlay.EventCoinNumChanged -= RefreshCoinNumChanged;
				m_aUiLogic.MoudlePlay.PetLogic.EventRefreshPetSkillConciseSetUpLoc -= RefreshPetSkillConciseSetUpLoc;
			}

			base.Release();
		}

		/// <summary>
		/// Refreshes the cost label only when lastValue is below newValue. Equal or larger values return
		/// early and leave the label as it was.
		/// </summary>
		private void RefreshCoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
		{
			if (lastValue >= newValue)
			{
				return;
			}

			UpdateConciseMoney();
		}

		/// <summary>
		/// Acts only for the pet on screen; it drops the old lock panel so InitSkill can find the
		/// new one from the freshly read lock position.
		/// </summary>
		private void RefreshPetSkillConciseSetUpLoc(string strPetSpriteId)
		{
			if (m_aUiLogic.aSelectPetModel != null && m_aUiLogic.aSelectPetModel.SpriteID.Equals(strPetSpriteId))
			{
				aSelectLockSkill = null;
				nSelectLockPos = m_aUiLogic.aSelectPetModel.PetSkillManage.nPetSkillConciseLockPos;

				InitSkill(E_PetSkillConcoseType.Default);

				UpdateConciseMoney();
			}
		}



		/// <summary>
		/// Ignores updates for pets that are not selected. It stops the repeating slot animation
		/// first, so the timer no longer steps through a list that InitSkill is about to rebuild.
		/// </summary>
		private void UpdatePetComplete(string strSpriteID, E_PetUpdateParamType eType)
		{

			if (m_aUiLogic.aSelectPetModel != null && m_aUiLogic.aSelectPetModel.SpriteID.Equals(strSpriteID))
			{
				StopEffect();

				// A lock change rebuilds both columns in the Default state from the model's stored
				// lock position.
				if (eType == E_PetUpdateParamType.PetSkillConciseLockOn)
				{
					aSelectLockSkill = null;
					nSelectLockPos = -1;

					nSelectLockPos = m_aUiLogic.aSelectPetModel.PetSkillManage.nPetSkillConciseLockPos;
					InitSkill(E_PetSkillConcoseType.Default);
				}
				else if (eType == E_PetUpdateParamType.PetSkillConciseStart)
				{
					// A started concise rebuilds only the result column and animates it; the
					// current column is left as it is.
					InitSkill(E_PetSkillConcoseType.SkillConcoseing);
				}
				else if (eType == E_PetUpdateParamType.PetSkillChange)
				{
					// A changed skill rebuilds only the current column, then plays the effect on
					// each slot that holds a skill or a lock button.
					InitSkill(E_PetSkillConcoseType.SkillConcoseEnd);

					if (m_arrNowSkill != null)
					{
						for (int i = 0; i < m_arrNowSkill.Count; i++)
						{
							if (m_arrNowSkill[i] != null)
							{
								if (m_arrNowSkill[i].m_ePetType == E_PetSkillState.Equip || m_arrNowSkill[i].m_ePetType == E_PetSkillState.SetUpLock)
								{
									m_arrNowSkill[i].PlayEffect();
								}
							}
						}
					}

					// This callback is owned by this rather than objPlayEffect, so StopEffect does
					// not cancel it. The null check covers the 0.5 second gap before it fires.
					TimeCallBack.BeginForNormalCallBack(this, 0.5f, delegate (object obj)
					{
						if (m_aUiLogic != null)
						{
							m_aUiLogic.OpenRefreshGsValueUi();
						}
					});

				}
			}
		}

		public override void ShowFinished()
		{
			if (m_aUiLogic != null)
			{
				UpdatePetParam();
				InitBtn();
				InitUi();

				

			}

			base.ShowFinished();
		}

		private void InitUi()
		{
			if (m_uiConciseSkillNeedMoneyIcon != null)
			{
				aNeedMoneyItemData = null;

				// aNeedMoneyItemData stays null when the configured item id is not in the
				// dictionary, and the icon is then left unchanged.
				if (ItemBaseData.Dict.TryGetValue(PetConfigData.Get().nPetConciseNeedItem, out aNeedMoneyItemData))
				{
					SetIcon(m_uiConciseSkillNeedMoneyIcon, aNeedMoneyItemData.icon);
				}
			}
		}

		private void InitBtn()
		{
			if (m_uiBtnLeft != null)
			{
				// Assigning onClick with = replaces any earlier handler, so showing the panel
				// again does not stack duplicate clicks.
				UIEventListener.Get(m_uiBtnLeft).onClick = OnClickLeft;
			}

			if (m_uiBtnRight != null)
			{
				UIEventListener.Get(m_uiBtnRight).onClick = OnClickRight;
			}

			if (m_uiBtnClose != null)
			{
				UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
			}

			if (m_uiBtnHelp != null)
			{
				UIEventListener.Get(m_uiBtnHelp).onClick = OnClickHelp;
			}

			if (m_uiBtnConcise != null)
			{
				UIEventListener.Get(m_uiBtnConcise).onClick = OnClickConcise;
			}

			if (m_uiBtnSave != null)
			{
				UIEventListener.Get(m_uiBtnSave).onClick = OnClickSave;
			}

			if (m_uiBtnCancel != null)
			{
				UIEventListener.Get(m_uiBtnCancel).onClick = OnClickCancel;
			}
		}

		/// <summary>
		/// Runs on show and after a successful arrow click, so the details, the model's parameters
		/// and the arrow visibility follow the selected pet.
		/// </summary>
		private void UpdatePetParam()
		{
			InitPetModel();

			if (m_aUiLogic.aSelectPetModel != null)
			{
				m_aUiLogic.aSelectPetModel.UpdatePetCompleteParam();
			}

			UpdateBtnShow();
		}

		private void UpdateBtnShow()
		{
			bool bShowLeft = false, bShowRight = false;
			m_aUiLogic.UpdateArrows(ref bShowLeft, ref bShowRight);

			CommonDesigner.SetObjectVisable(m_uiBtnLeft, bShowLeft);
			CommonDesigner.SetObjectVisable(m_uiBtnRight, bShowRight);
		}

		/// <summary>
		/// Creates the details panel once, under its anchor. If the prefab lacks the component, it
		/// is removed and the field stays null, so the next call tries again. Init and SetUp run on
		/// every call with the current pet.
		/// </summary>
		private void InitPetModel()
		{
			if (m_uiPetDetails == null)
			{
				if (m_uiPetDetailsTraPoint == null)
				{
					return;
				}

				GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_leftPetShow.prefab", m_uiPetDetailsTraPoint);
				if (obj == null)
				{
					return;
				}

				m_uiPetDetails = obj.GetComponent<UiPetDetailsInfoPanel>();
				if (m_uiPetDetails == null)
				{
					UiLogic.RemovePanel(obj);
					return;
				}
			}


			m_uiPetDetails.UiLogic = UiLogic;
			m_uiPetDetails.Init();
			m_uiPetDetails.SetUp(m_aUiLogic.aSelectPetModel);
		}

		private void OnClickHelp(GameObject go)
		{
			if (m_aUiLogic != null)
			{
				m_aUiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Pet_AIComputer);
			}
		}

		private void OnClickClose(GameObject go)
		{
			StopEffect();

			if (m_aUiLogic != null)
			{
				m_aUiLogic.Close();
			}
		}

		private void OnClickRight(GameObject go)
		{
			if (m_aUiLogic != null)
			{
				// Refreshes only when the logic reports true from the switch.
				if (m_aUiLogic.OnClickRight())
				{
					UpdatePetParam();
				}
			}
		}

		private void OnClickLeft(GameObject go)
		{
			if (m_aUiLogic != null)
			{
				if (m_aUiLogic.OnClickLeft())
				{
					UpdatePetParam();
				}
			}
		}

		/// <summary>
		/// Sends position 0 when no slot is marked. When the cached amount is short,
		/// IsConsumeItemEnough is called with the item and amount, and the handler returns without
		/// calling the logic.
		/// </summary>
		private void OnClickCancel(GameObject go)
		{
			if (m_aUiLogic != null)
			{
				int nSelectPos = 0;
				if (aSelectLockSkill != null && aSelectLockSkill.aPetSkillModel != null)
				{
					nSelectPos = aSelectLockSkill.aPetSkillModel.nSkillPos;
				}

				if (nHasMoney < nNeedMoney)
				{
					m_aUiLogic.MoudlePlay.ItemLogic.IsConsumeItemEnough(aNeedMoneyItemData.iId, nNeedMoney);
					return;
				}

				m_aUiLogic.OnClickCancel(nSelectPos);
			}
		}

		private void OnClickSave(GameObject go)
		{
			if (m_aUiLogic != null)
			{
				StopEffect();

				m_aUiLogic.OnClickSave();
			}
		}

		/// <summary>
		/// Stops the slot animation, then applies the same position lookup and shortage check as
		/// the cancel handler before calling the logic.
		/// </summary>
		private void OnClickConcise(GameObject go)
		{
			StopEffect();

			if (m_aUiLogic != null)
			{
				int nSelectPos = 0;
				if (aSelectLockSkill != null && aSelectLockSkill.aPetSkillModel != null)
				{
					nSelectPos = aSelectLockSkill.aPetSkillModel.nSkillPos;
				}

				if(nHasMoney < nNeedMoney)
				{
					m_aUiLogic.MoudlePlay.ItemLogic.IsConsumeItemEnough(aNeedMoneyItemData.iId, nNeedMoney);
					return;
				}

				m_aUiLogic.OnClickCancel(nSelectPos);
			}

		}


		/// <summary>
		/// Always shows 6 slots, and only the first GetPetUnlockSkillNum slots can hold skills.
		/// Default rebuilds both columns, Concoseing rebuilds only the result column, and
		/// SkillConcoseEnd rebuilds only the current column. The cost is recomputed last because
		/// the marked slot may have changed.
		/// </summary>
		private void InitSkill(E_PetSkillConcoseType eType)
		{
			int nMaxShowSkillNum = 6;
			int nMaxLockSkillNum = m_aUiLogic.aSelectPetModel.GetPetUnlockSkillNum();

			switch (eType)
			{
				case E_PetSkillConcoseType.Default:

					{
						global::ToolsForUI.ClearPanelList<UiPetSkillModelPanel>(ref m_arrNowSkill, UiLogic);
						global::ToolsForUI.ClearPanelList<UiPetSkillModelPanel>(ref m_arrLaterSkill, UiLogic);

						if (m_aUiLogic.aSelectPetModel.bHasPetSkillConciseResult)
						{
							// 设置开关
							SetUpConciseSkillSwitch(false);

							// 设置战力
							SetUpPetFight(m_aUiLogic.aSelectPetModel.aPetSkillConciseResult.nPetSkillOffset, m_aUiLogic.aSelectPetModel);

							//隐藏未洗练
							CommonDesigner.SetObjectVisable(m_uiUnConciseSkillSwitch, false);

							// Result slots get no lock buttons, so each unlocked slot there is
							// drawn as Equip.
							InitSkill(m_uiSkillConciseLaterTable, m_aUiLogic.aSelectPetModel.aPetSkillConciseResult.aPetSkill, nMaxShowSkillNum, nMaxLockSkillNum, false, out m_arrLaterSkill);
						}
						else
						{
							SetUpConciseSkillSwitch(true);

							//显示未洗练
							CommonDesigner.SetObjectVisable(m_uiUnConciseSkillSwitch, true);
						}

						// The current column is built in both branches and carries the lock
						// buttons.
						InitSkill(m_uiSkillConciseAgoTable, m_aUiLogic.aSelectPetModel.PetSkillManage.aPetSkill, nMaxShowSkillNum, nMaxLockSkillNum, true, out m_arrNowSkill);

					}
					break;
				case E_PetSkillConcoseType.SkillConcoseing:
					//清理界面
					{
						global::ToolsForUI.ClearPanelList<UiPetSkillModelPanel>(ref m_arrLaterSkill, UiLogic);

						//设置战力
						if (m_aUiLogic.aSelectPetModel.bHasPetSkillConciseResult)
						{
							// 设置开关
							SetUpConciseSkillSwitch(false);

							// 设置战力
							SetUpPetFight(m_aUiLogic.aSelectPetModel.aPetSkillConciseResult.nPetSkillOffset, m_aUiLogic.aSelectPetModel);

							InitSkill(m_uiSkillConciseLaterTable, m_aUiLogic.aSelectPetModel.aPetSkillConciseResult.aPetSkill, nMaxShowSkillNum, nMaxLockSkillNum, false, out m_arrLaterSkill);
						}

						//做动画
						PlayEffect(m_arrLaterSkill);

						//隐藏未洗练
						CommonDesigner.SetObjectVisable(m_uiUnConciseSkillSwitch, false);
					}
					break;
				case E_PetSkillConcoseType.SkillConcoseEnd:
					{
						global::ToolsForUI.ClearPanelList<UiPetSkillModelPanel>(ref m_arrNowSkill, UiLogic);
						global::ToolsForUI.ClearPanelList<UiPetSkillModelPanel>(ref m_arrLaterSkill, UiLogic);
						SetUpConciseSkillSwitch(true);
						InitSkill(m_uiSkillConciseAgoTable, m_aUiLogic.aSelectPetModel.PetSkillManage.aPetSkill, nMaxShowSkillNum, nMaxLockSkillNum, true, out m_arrNowSkill);

						//显示未洗练
						CommonDesigner.SetObjectVisable(m_uiUnConciseSkillSwitch, true);
					}
					break;
			}

			UpdateConciseMoney();
		}

		/// <summary>
		/// Example with 6 slots, 4 unlocked, 3 skills, bShowLock true and nSelectLockPos matching
		/// skill 1: slot 0 is SetUpLock, slot 1 is CanelLock and becomes aSelectLockSkill, slot 2
		/// is SetUpLock, slot 3 is Equip with no skill, and slots 4 and 5 are Lock. The out list is
		/// always new, even when it returns early.
		/// </summary>
		private void InitSkill(UITable traPoint, List<CPetSkillModel> arrSkill, int nMaxSkillNum, int nMaxLockNum, bool bShowLock, out List<UiPetSkillModelPanel> arrPanel)
		{
			arrPanel = new List<UiPetSkillModelPanel>();
			if (traPoint == null || arrSkill == null)
			{
				return;
			}

			GameObject obj = null;
			UiPetSkillModelPanel penl = null;

			bool bHasSkill = false;
			E_PetSkillState eType = E_PetSkillState.None;

			System.Action<UiPetSkillModelPanel> action = null;
			if (bShowLock)
			{
				action = OnClickSetUpLock;
			}

			for (int i = 0; i < nMaxSkillNum; i++)
			{
				obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetSkillItemModel.prefab", traPoint.transform);

				if (obj == null)
				{
					continue;
				}

				penl = obj.GetComponent<UiPetSkillModelPanel>();
				if (penl == null)
				{
					UiLogic.RemovePanel(obj);
				}
				else
				{
					penl.UiLogic = UiLogic;
					penl.Init();

					bHasSkill = i < arrSkill.Count;
					if (i < nMaxLockNum)
					{
						// A skill id of 0 counts as an empty slot and is drawn as Equip, without a
						// lock button.
						if (i < arrSkill.Count && arrSkill[i].nSkillId != 0 && bShowLock)
						{ 
							if (arrSkill[i] != null && arrSkill[i].nSkillPos == nSelectLockPos)
							{ 
								eType = E_PetSkillState.CanelLock;
								aSelectLockSkill = penl;
							}
							else
							{
								eType = E_PetSkillState.SetUpLock;
							}
						}
						else
						{
							eType = E_PetSkillState.Equip;
						}
					}
					else
					{
						eType = E_PetSkillState.Lock;
					}

					// Only slots that hold a skill receive the click action, and that action is
					// null unless bShowLock is set.
					penl.SetUpSkill(m_aUiLogic.aSelectPetModel, bHasSkill ? arrSkill[i] : null, eType, bHasSkill ? action : null);
					arrPanel.Add(penl);
				}

			}

			traPoint.Reposition();
		}

		/// <summary>
		/// Owner key for the animation timer, so StopEffect cancels only the slot reveal and no
		/// other callbacks.
		/// </summary>
		private object objPlayEffect = new object();
		/// <summary>
		/// Seconds between revealing one slot and the next.
		/// </summary>
		private float nPlayEffectTimer = 0.2f;

		private int nPleyEffectIndex = 0;
		private List<UiPetSkillModelPanel> ltPleyEffectSkillPane = null;

		private void StopEffect()
		{
			TimeCallBack.StopAllSelf(objPlayEffect);
		}

		/// <summary>
		/// Hides the leading run of Equip slots, stopping at the first slot that is not Equip. It
		/// reveals the first slot at once and then one more each tick. With 4 unlocked result
		/// slots, slots 0 to 3 appear at 0, 0.2, 0.4 and 0.6 seconds, and the next tick reaches a
		/// Lock slot and stops the timer.
		/// </summary>
		private void PlayEffect(List<UiPetSkillModelPanel> ltSkillPane)
		{
			if(ltSkillPane == null)
			{
				return;
			}

			ltPleyEffectSkillPane = ltSkillPane;
			nPleyEffectIndex = 0;

			if (ltPleyEffectSkillPane != null)
			{
				for(int i = 0; i < ltPleyEffectSkillPane.Count; i++)
				{
					if(ltPleyEffectSkillPane[i] != null)
					{
						if(ltPleyEffectSkillPane[i].m_ePetType == E_PetSkillState.Equip)
						{
							ltPleyEffectSkillPane[i].SetShowSwitch(E_PetSkillState.Null);
						}
						else
						{
							break;
						}
					}
				}
			}

			PlayEffectForLoop(null);

			TimeCallBack.BeginForNormalCallBack(objPlayEffect, nPlayEffectTimer, PlayEffectForLoop, TimeCallBack.E_Style.E_Style_Repeat);
		}

		/// <summary>
		/// Stops the timer and drops the list once the index passes the end or reaches a slot that
		/// is not Equip.
		/// </summary>
		private void PlayEffectForLoop(object iTarget)
		{
			if(ltPleyEffectSkillPane == null || ltPleyEffectSkillPane.Count <= nPleyEffectIndex)
			{
				TimeCallBack.StopAllSelf(objPlayEffect);
				ltPleyEffectSkillPane = null;
				return;
			}

			if (ltPleyEffectSkillPane[nPleyEffectIndex] != null)
			{
				if (ltPleyEffectSkillPane[nPleyEffectIndex].m_ePetType != E_PetSkillState.Equip)
				{
					TimeCallBack.StopAllSelf(objPlayEffect);
					ltPleyEffectSkillPane = null;
					return;
				}
			}

			ltPleyEffectSkillPane[nPleyEffectIndex].PlayEffect();
			ltPleyEffectSkillPane[nPleyEffectIndex].SetShowSwitch(E_PetSkillState.None);

			nPleyEffectIndex++;


		}


		/// <summary>
		/// Refuses with a notice when the pet has one skill or fewer. Clicking the already marked
		/// panel sends false, and any other panel sends true with its position.
		/// </summary>
		private void OnClickSetUpLock(UiPetSkillModelPanel panel)
		{
			if (m_aUiLogic != null && m_aUiLogic.aSelectPetModel != null)
			{
				if (m_aUiLogic.aSelectPetModel.GetSkillNum() <= 1)
				{
					m_aUiLogic.MoudlePlay.ShowNotice(90098092);
					return;
				}
			}

			int nSkillPos = 0;
			if (panel.aPetSkillModel != null)
			{
				nSkillPos = panel.aPetSkillModel.nSkillPos;
			}

			bool nLockType = true;
			if (aSelectLockSkill == panel)
			{
				nLockType = false;
			}
			m_aUiLogic.OnClickSetUpLockSkill(nSkillPos, nLockType);

		}

		/// <summary>
		/// The save/cancel group and the concise group are shown so that exactly one of them is
		/// visible.
		/// </summary>
		private void SetUpConciseSkillSwitch(bool bCOnciseSkillSwitch)
		{
			CommonDesigner.SetObjectVisable(m_uiSaveSkillSwitch, !bCOnciseSkillSwitch);
			CommonDesigner.SetObjectVisable(m_uiConciseSkillSwitch, bCOnciseSkillSwitch);
		}

		/// <summary>
		/// With PetFight 1000 and an offset of 50, the labels read 1000 and a color tag plus 1050,
		/// with the first icon id unrotated. An offset of -30 gives 970 with the other tag and the
		/// second icon rotated -180 on z. An offset of 0 adds no tag and hides the arrow.
		/// </summary>
		private void SetUpPetFight(int nOffsetFight, CPetModel aPetInfo)
		{
			if(aPetInfo != null)
			{
				bool bUp = nOffsetFight > 0;
				bool bEqule = nOffsetFight == 0;

				if(m_uiPetAgeFight != null)
				{
					m_uiPetAgeFight.text = aPetInfo.PetFight.ToString();
				}

				if(m_uiPetLaterFight != null)
				{
					string str = bEqule ? string.Empty : (bUp ? "[00ff00]" : "[ff0000]");

					m_uiPetLaterFight.text = str + (nOffsetFight + aPetInfo.PetFight).ToString();
				}

				SetIcon(m_uiPetFightUpIcon, bUp == true ? 91202307 : 91202308);

				if (m_uiPetFightUpIcon != null)
				{
					CommonDesigner.SetObjectVisable(m_uiPetFightUpIcon.gameObject, !bEqule);
					m_uiPetFightUpIcon.transform.eulerAngles = bUp ? Vector3.zero : new Vector3(0.0f, 0.0f, -180.0f);
				}
			}
		}

		/// <summary>
		/// The need is the concise cost, plus the lock cost when a slot is marked. The have is the
		/// configured item's count. With have 3 and need 5, the label wraps the formatted 3 in a
		/// color tag closed by [-] and appends /5. The cached values update only when the label
		/// exists.
		/// </summary>
		private void UpdateConciseMoney()
		{
			if (m_uiConciseSkillNeedMoneyNum != null)
			{
				nNeedMoney = m_aUiLogic.aSelectPetModel.GetPetSkillConciseConsume();
				if (aSelectLockSkill != null)
				{
					nNeedMoney += m_aUiLogic.aSelectPetModel.GetPetSkillLockConsume();
				}

				nHasMoney = m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(PetConfigData.Get().nPetConciseNeedItem, true);
				m_uiConciseSkillNeedMoneyNum.text = (nHasMoney >= nNeedMoney ? CTools.ShowWPipecesOver(nHasMoney)  :  "[ff0000]" + CTools.ShowWPipecesOver(nHasMoney) + "[-]") + "/" + nNeedMoney.ToString();
			}
		}

		/// <summary>
		/// Display states that InitSkill switches on.
		/// </summary>
		public enum E_PetSkillConcoseType
		{
			Default = 0, // 默认
			SkillConcoseing = 1, // 正在洗练
			SkillConcoseEnd = 2, // 洗练完成
		}
	}
}
