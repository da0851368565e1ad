/*
 * Drives a field boss window: a scrolling list of bosses on the left, and for the selected boss
 * its reward items, name, intro text, a 3D model, a revival countdown and a button that path-finds
 * the player to it. Init wires the buttons and subscribes UpDataSelectedID to
 * LogicFieldBoss.EventUpDataSelectedID. ShowFinished then loads the boss data, picks a starting
 * index, writes it into LogicFieldBoss.SelectedBoss and builds the list cells through OnSetupCell.
 * Whenever that event fires, SetDownItem rebuilds the lower details for SelectedBoss and the cells
 * are redrawn. The model is created only when the shown boss changes, and it is destroyed on
 * go-to, back and Release; Update ticks the countdown while the shown boss has BossBlood of zero.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 藏宝阁-挑战boss
	/// </summary>
	public class UiTreasureFieldBossDesigner : NGUIDesignerBase
	{
		/// <summary>
		/// 左侧列表挂点
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("左侧列表挂点")]
		private RENLABEXListControl m_uiBossList;
		/// <summary>
		/// 3D模型挂点
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("3D模型挂点")]
		private GameObject m_ui3dModelAttach;
		/// <summary>
		/// 说明按钮挂点
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("说明按钮挂点")]
		private GameObject m_uiDescriptionButton;
		/// <summary>
		/// 前往按钮
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("前往按钮")]
		private GameObject m_uiGoToButton;
		/// <summary>
		/// boss描述
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("boss描述")]
		private UILabel m_uiBossDescription;
		/// <summary>
		/// boss名字
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("boss名字")]
		private UILabel m_uiBossName;
		/// <summary>
		/// 参与奖励挂点
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("参与奖励挂点")]
		private UITable m_uiParticipateTable;
		/// <summary>
		/// 上轮战况按钮
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("上轮战况按钮")]
		private GameObject m_uiKOButton;
		/// <summary>
		/// 上轮战况挂点
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("上轮战况挂点")]
		private GameObject m_uiKOMenuPoint;
		/// <summary>
		/// 返回按钮
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("返回按钮")]
		private GameObject m_uiBack;
		/// <summary>
		/// 倒计时
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("倒计时")]
		private UILabel m_uiCountdown;
		/// <summary>
		/// 倒计时隐藏挂点
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("倒计时隐藏挂点")]
		private GameObject m_uiCountdownRoot;
		/// <summary>
		/// 帮助按钮
		/// </summary>
		[Tooltip("帮助按钮")]
		[SerializeField]
		private GameObject helpBtnObj;
		/// <summary>
		/// itemlabel组件
		/// </summary>
		private List<UinonBossRewardItemPanel> m_arrItemCommonPanel = new List<UinonBossRewardItemPanel>();
		/// <summary>
		/// 前往按钮说明
		/// </summary>
		[Tooltip("前往按钮说明")]
		[SerializeField]
		private UILabel GotoBossDescription;
		/// <summary>
		/// Boss model owned by this window; every path that replaces it or leaves the window calls
		/// Destroy and nulls it first.
		/// </summary>
		private CSpriteModel m_aSpriteModel;
		private UiTreasureFieldBossLogic m_aFieldBossLogic;
		private List<BossData> m_arrBossData;
		/// <summary>
		/// Boss currently shown in the lower area; SetDownItem compares against it so that the
		/// model is rebuilt only when a different boss arrives.
		/// </summary>
		private BossData m_aBossData;
		/// <summary>
		/// Starting selection picked in ShowFinished; OnSetupCell also uses it to decide which cell
		/// gets the recommend marker.
		/// </summary>
		private int aBossDataindex;
		/// <summary>
		/// Seconds left on the countdown, copied from LogicFieldBoss.m_NextTime in SetDownItem and
		/// decremented every frame by Update.
		/// </summary>
		private float NextTime;
		public override void Init()
		{
			base.Init();
			// A direct cast, so a UiLogic of any other type throws InvalidCastException here.
			m_aFieldBossLogic = (UiTreasureFieldBossLogic)UiLogic;
			// Removing the handler before adding it keeps one subscription even if Init runs
			// again.
			m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.EventUpDataSelectedID -= UpDataSelectedID;
			m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.EventUpDataSelectedID += UpDataSelectedID;
			if (m_uiGoToButton != null)
			{
				UIEventListener.Get(m_uiGoToButton).onClick = GoToButton;
			}
			if (m_uiDescriptionButton != null)
			{
				UIEventListener.Get(m_uiDescriptionButton).onClick = DescriptionButton;
			}
			if (m_uiKOButton != null)
			{
				UIEventListener.Get(m_uiKOButton).onClick = KOButton;
			}
			ToolsForUI.AddClickEvent(helpBtnObj, OnClickHelpBtn);
		}
		/// <summary>
		/// Loads the last-round results panel under m_uiKOMenuPoint, resets its transform and hands
		/// it the boss currently shown; it does nothing until SetDownItem has set m_aBossData.
		/// </summary>
		private void KOButton(GameObject go)
		{
			if (m_aBossData != null && m_uiKOMenuPoint != null)
			{
				GameObject val = m_aFieldBossLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuMuXiongXieWindow/GuMuXiongXieWindow_Tips.prefab", m_uiKOMenuPoint.transform);
				if (val != null)
				{
					val.transform.localScale = Vector3.one;
					val.transform.localPosition = Vector3.zero;
					UiFieldBossKOPanel component = val.GetComponent<UiFieldBossKOPanel>();
					if (component != null)
					{
						component.SetData(m_aBossData);
					}
				}
			}
		}
		private void DescriptionButton(GameObject go)
		{
			m_aFieldBossLogic.MoudlePlay.UICommonExplainLogic.Open(95000043);
		}
		/// <summary>
		/// Destroys the model, starts cross-scene path-finding to the selected boss's scene and
		/// coordinates, then closes this window and the chapter progress window.
		/// </summary>
		private void GoToButton(GameObject go)
		{
			if (m_aSpriteModel != null)
			{
				m_aSpriteModel.Destroy();
				m_aSpriteModel = null;
			}
			if (m_aFieldBossLogic != null)
			{
				Vector3 vt3boss_coord = m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.SelectedBoss.aFieldBossData.vt3boss_coord;
				CSPFindPath val = new CSPFindPath(m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.SelectedBoss.aFieldBossData.boss_scene, E_FindPathLevel.CrossScene, vt3boss_coord);
				m_aFieldBossLogic.MoudlePlay.m_nVLineID = 1;
				m_aFieldBossLogic.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, val);
				m_aFieldBossLogic.Close();
				m_aFieldBossLogic.MoudlePlay.ChapterProgressMainLogic.Close();
			}
		}
		/// <summary>
		/// EventSetupObj must be assigned before RefreshCellCount, because the list builds each
		/// cell through it.
		/// </summary>
		public override void ShowFinished()
		{
			base.ShowFinished();
			m_uiBossList.EventSetupObj = OnSetupCell;
			m_arrBossData = m_aFieldBossLogic.GetBossDatas();
			aBossDataindex = 0;
			// With a requested boss id, the matching index is used; if no boss matches, the index
			// stays 0.
			if (m_aFieldBossLogic.OpenedShowBossId != 0)
			{
				for (int i = 0; i < m_arrBossData.Count; i++)
				{
					if (m_arrBossData[i].ID == m_aFieldBossLogic.OpenedShowBossId)
					{
						aBossDataindex = i;
						break;
					}
				}
			}
			else
			{
				// Otherwise each boss's level is mapped to a value and compared with RoleLevel +
				// RolePeakLevel. Because the loop never breaks, the last qualifying boss in list
				// order wins, and the index stays 0 if none qualifies. Example: nLevel 20 gives
				// 40, and nLevel 32 gives 60 + 2*7 = 74; a total of 50 keeps the first boss but
				// not the second.
				for (int j = 0; j < m_arrBossData.Count; j++)
				{
					int num = 0;
					if (m_arrBossData[j].aFieldBossData.bossMonster.nLevel <= 30)
					{
						num = m_arrBossData[j].aFieldBossData.bossMonster.nLevel * 2;
					}
					else
					{
						num = 60 + (m_arrBossData[j].aFieldBossData.bossMonster.nLevel - 30) * 7;
					}
					if (num <= m_aFieldBossLogic.MoudlePlay.RoleInfo.RoleLevel + m_aFieldBossLogic.MoudlePlay.RoleInfo.RolePeakLevel)
					{
						aBossDataindex = j;
					}
				}
			}
			// Guards the indexing, because an empty list has no entry at index 0.
			if (m_arrBossData.Count > 0)
			{
				m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.SelectedBoss = m_arrBossData[aBossDataindex];
			}
			if (m_arrBossData == null)
			{
				return;
			}
			if (m_uiBossList != null)
			{
				m_uiBossList.RefreshCellCount(m_arrBossData.Count, true, true);
				// Scrolls the list so the starting boss is visible.
				m_uiBossList.GotoIndex(aBossDataindex);
			}
			UIEventListener.Get(m_uiBack).onClick = ClickBack;
		}
		/// <summary>
		/// Handler for a selection change: it refills the lower details for the new SelectedBoss
		/// and then redraws the existing cells.
		/// </summary>
		private void UpDataSelectedID()
		{
			SetDownItem(m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.SelectedBoss);
			ShowFinishedData();
		}
		private void ClickBack(GameObject go)
		{
			if (m_aSpriteModel != null)
			{
				m_aSpriteModel.Destroy();
				m_aSpriteModel = null;
			}
			if (m_aFieldBossLogic != null)
			{
				m_aFieldBossLogic.Close();
			}
		}
		/// <summary>
		/// Reuses a queued cell when one is available and otherwise loads the cell prefab. A prefab
		/// without UiTreasureFieldBossPanel is removed and null is returned.
		/// </summary>
		private GameObject OnSetupCell(int nIndex)
		{
			GameObject val = null;
			if (m_uiBossList != null && m_uiBossList.CellQueue.Count > 0)
			{
				val = m_uiBossList.CellQueue.Dequeue();
			}
			if (val == null)
			{
				val = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/GuMuXiongXieWindow_GuMuModel_new.prefab", m_uiBossList.transform);
			}
			if (val != null)
			{
				UiTreasureFieldBossPanel component = val.GetComponent<UiTreasureFieldBossPanel>();
				if (component == null)
				{
					UiLogic.RemovePanel(val);
					return null;
				}
				component.UiLogic = UiLogic;
				component.Init();
				// Only the cell at the starting index shows the recommend marker.
				component.SetData(m_arrBossData[nIndex], nIndex == aBossDataindex);
			}
			return val;
		}
		private void ShowFinishedData()
		{
			m_arrBossData = m_aFieldBossLogic.GetBossDatas();
			if (m_arrBossData == null)
			{
				return;
			}
			if (m_uiBossList != null)
			{
				// Refresh(false) redraws the cells that already exist instead of rebuilding the
				// count.
				m_uiBossList.Refresh(false);
			}
		}
		public void SetDownItem(BossData aBossData)
		{
			// On any missing piece the method returns before touching the UI, so the previous
			// boss's details stay on screen.
			if (aBossData == null || aBossData.aFieldBossData == null || aBossData.aFieldBossData.award_show == null)
			{
				return;
			}
			if (m_arrItemCommonPanel == null)
			{
				m_arrItemCommonPanel = new List<UinonBossRewardItemPanel>();
			}
			// Reward panels from the previous boss are removed before new ones are added, so the
			// table only holds the current boss's items.
			for (int i = 0; i < m_arrItemCommonPanel.Count; i++)
			{
				m_aFieldBossLogic.RemovePanel(m_arrItemCommonPanel[i].gameObject);
			}
			m_arrItemCommonPanel.Clear();
			int num = aBossData.aFieldBossData.award_show.Length;
			// At most six reward items are shown, whatever the length of award_show.
			if (num >= 6)
			{
				num = 6;
			}
			for (int j = 0; j < num; j++)
			{
				if (m_uiParticipateTable != null)
				{
					AddPanel(m_uiParticipateTable, aBossData.aFieldBossData.award_show[j].itemBase, aBossData.aFieldBossData.award_show[j].index);
				}
			}
			MonsterData bossMonster = aBossData.aFieldBossData.bossMonster;
			if (bossMonster != null)
			{
				// A boss is locked when nLevel minus the configured fieldboss_level exceeds the
				// server level. A locked boss shows a formatted requirement text and hides both
				// the go button and the countdown. Example: nLevel 80, fieldboss_level 10 and
				// server level 60 give 70 > 60, which is locked; since 70 > 30 the value shown is
				// (70 - 30) * 7 = 280.
				if (bossMonster.nLevel - GameConfigData.Get().fieldboss_level > m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.m_SeverLevel)
				{
					string value = string.Empty;
					if (bossMonster.nLevel - GameConfigData.Get().fieldboss_level <= 30)
					{
						value = CTools.GetTextByStrID(90098421, ((bossMonster.nLevel - GameConfigData.Get().fieldboss_level) * 2).ToString());
					}
					else
					{
						value = CTools.GetTextByStrID(90098422, ((bossMonster.nLevel - GameConfigData.Get().fieldboss_level - 30) * 7).ToString());
					}
					if (GotoBossDescription != null)
					{
						GotoBossDescription.text = CTools.GetTextByStrID(90160877, value);
					}
					if (m_uiGoToButton != null)
					{
						m_uiGoToButton.SetActive(false);
					}
					if (m_uiCountdownRoot != null)
					{
						m_uiCountdownRoot.gameObject.SetActive(false);
					}
				}
				else
				{
					if (GotoBossDescription != null)
					{
						GotoBossDescription.text = CTools.GetTextByStrID(90160423);
					}
					if (m_uiGoToButton != null)
					{
						m_uiGoToButton.SetActive(true);
					}
					if (m_uiCountdownRoot != null)
					{
						// The countdown is shown only when the boss has no blood left.
						m_uiCountdownRoot.gameObject.SetActive(aBossData.BossBlood == 0);
					}
				}
			}
			else
			{
				// Without monster data the boss is treated as unlocked.
				if (GotoBossDescription != null)
				{
					GotoBossDescription.text = CTools.GetTextByStrID(90160423);
				}
				if (m_uiGoToButton != null)
				{
					m_uiGoToButton.SetActive(true);
				}
				if (m_uiCountdownRoot != null)
				{
					m_uiCountdownRoot.gameObject.SetActive(aBossData.BossBlood == 0);
				}
			}
			if (m_uiBossDescription != null)
			{
				m_uiBossDescription.text = CTools.GetTextByStrID(aBossData.aFieldBossData.boss_intro);
			}
			if (m_uiBossName != null)
			{
				m_uiBossName.text = bossMonster != null ? bossMonster.name : string.Empty;
			}
			if (m_uiCountdown != null && aBossData.BossBlood == 0)
			{
				// The countdown restarts from the logic's value on every call, and Update
				// continues from here. The float is truncated to whole seconds before being
				// multiplied by 1000 for formatting.
				NextTime = m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.m_NextTime;
				m_uiCountdown.text = CTools.Get00TimeFormat((int)m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.m_NextTime * 1000);
			}
			if (m_aBossData != aBossData)
			{
				m_aBossData = aBossData;
				if (m_ui3dModelAttach != null)
				{
					// Resets the attach point's rotation to 180 degrees on Y, so every new boss
					// starts from the same facing.
					m_ui3dModelAttach.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
				}
				if (m_aSpriteModel != null)
				{
					m_aSpriteModel.Destroy();
					m_aSpriteModel = null;
				}
				if (m_ui3dModelAttach != null)
				{
					// Applies boss_size_chapter as a uniform scale to the attach point, not to the
					// model itself.
					m_ui3dModelAttach.transform.localScale = new Vector3((float)aBossData.aFieldBossData.boss_size_chapter, (float)aBossData.aFieldBossData.boss_size_chapter, (float)aBossData.aFieldBossData.boss_size_chapter);
					if (aBossData.aFieldBossData.boss_model != null && aBossData.aFieldBossData.boss_model != string.Empty)
					{
						m_aSpriteModel = new CSpriteModel((CSprite)null);
						m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Never;
						// Subscribing before Create lets OnModelFinish start the stand animation
						// once the model has loaded.
						m_aSpriteModel.EventOnModelFinish += OnModelFinish;
						m_aSpriteModel.Create("6666", aBossData.aFieldBossData.boss_model, true, 0);
						if (m_aSpriteModel != null)
						{
							m_aSpriteModel.ChangeLayer(12);
							BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_ui3dModelAttach.transform, true);
						}
					}
				}
			}
		}
		/// <summary>
		/// Runs only while the shown boss has BossBlood of zero. At 60 seconds or less a fixed text
		/// replaces the time; for example, NextTime 125.7 is formatted from (int)125 * 1000 =
		/// 125000.
		/// </summary>
		private void Update()
		{
			if (m_uiCountdown != null && m_aBossData != null && m_aBossData.BossBlood == 0)
			{
				NextTime -= Time.deltaTime;
				if (NextTime <= 60f)
				{
					m_uiCountdown.text = CTools.GetTextByStrID(90098409);
				}
				else
				{
					m_uiCountdown.text = CTools.Get00TimeFormat((int)NextTime * 1000);
				}
			}
		}
		private void OnModelFinish()
		{
			if (m_aSpriteModel != null)
			{
				m_aSpriteModel.AnimatorPlay("stand", 1f);
			}
		}
		/// <summary>
		/// Each created reward panel is recorded in m_arrItemCommonPanel so that the next
		/// SetDownItem can remove it; the table is repositioned after every add.
		/// </summary>
		private void AddPanel(UITable aUITable, ItemBaseData aItemBaseData, int index)
		{
			if (aUITable != null)
			{
				GameObject val = m_aFieldBossLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/GuMuXiongXieWindow_RewardModel_New.prefab", aUITable.gameObject.transform);
				if (val != null)
				{
					val.transform.localScale = Vector3.one;
					val.transform.localPosition = Vector3.zero;
					UinonBossRewardItemPanel component = val.GetComponent<UinonBossRewardItemPanel>();
					if (component != null)
					{
						component.SetData(aItemBaseData, index, 0);
						m_arrItemCommonPanel.Add(component);
					}
				}
				aUITable.Reposition();
			}
		}
		/// <summary>
		/// Opens the item tip for the clicked item panel's meta data.
		/// </summary>
		private void OnClickSelectedItem(UiItemCommonPanel panel)
		{
			m_aFieldBossLogic.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemInfo(panel.CellData.Meta, (BomberUiLogicBase)null, (Transform)null, false, true, false, false, true);
		}
		/// <summary>
		/// Cells are released through OnReleasePanel before the event is unsubscribed. Clearing
		/// m_aBossData makes the next SetDownItem rebuild the model.
		/// </summary>
		public override void Release()
		{
			if (m_uiBossList != null)
			{
				m_uiBossList.Release(OnReleasePanel);
			}
			m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.EventUpDataSelectedID -= UpDataSelectedID;
			if (m_aSpriteModel != null)
			{
				m_aSpriteModel.Destroy();
				m_aSpriteModel = null;
			}
			m_aBossData = null;
			base.Release();
		}
		/// <summary>
		/// Lets the cell drop its own event subscription before its GameObject is removed.
		/// </summary>
		private void OnReleasePanel(GameObject aObj)
		{
			UiTreasureFieldBossPanel component = aObj.GetComponent<UiTreasureFieldBossPanel>();
			if (component != null)
			{
				component.Release();
			}
			UiLogic.RemovePanel(aObj);
		}
		private void OnClickHelpBtn(GameObject go)
		{
			m_aFieldBossLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.FieldBoss);
		}
	}
}
