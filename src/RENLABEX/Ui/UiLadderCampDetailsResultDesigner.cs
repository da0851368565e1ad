/*
 * Fills the camp arena settlement window with one ranking row per entry in the logic's
 * LadderResult, copies the player's own entry into a separate panel, and lays out the close and
 * next-game buttons. ShowFinished runs SetUp only when the cast in Init succeeded. Rows are kept
 * in m_ltRoleParamPanel and cleared before each rebuild and on Release.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiLadderCampDetailsResultDesigner : NGUIDesignerBase
	{		
		private const string m_strLadderCampPlayerDetailPanelModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CampArenaSettlementWindow/CampArenaSettlement_ranklistModel.prefab";
		[SerializeField]
		[Tooltip("取消按钮")]
		private GameObject m_BtnClose;
		[SerializeField]
		[Tooltip("再来一局按钮")]
		private GameObject m_BtnNextGame;
		[SerializeField]
		[Tooltip("排行人员的挂点")]
		private UITable m_uiRoleInfoPoint;
		[SerializeField]
		[Tooltip("排行人员的Scrollview")]
		private UIScrollView m_uiRoleInfoScrollview;
		[SerializeField]
		[Tooltip("自己的面板")]
		private UiLadderCampPlayerDetailPanel m_uiUseDetailPanel;
		private UiLadderCampDetailsResultLogic m_iUiLogic;
		private List<GameObject> m_ltRoleParamPanel;
		/// <summary>
		/// The close button's starting local position is cached on first use, so repeated SetUp
		/// calls centre it from the same point instead of drifting.
		/// </summary>
		private Vector3? m_vCloseOriginPos;

		public override void Init ()
		{
			m_iUiLogic = UiLogic as UiLadderCampDetailsResultLogic;
			base.Init ();
		}

		public override void ShowFinished ()
		{
			if (m_iUiLogic != null) {
				SetUp ();
			}
			base.ShowFinished ();
		}

		private void SetUp()
		{
			LadderResultBase pResult = m_iUiLogic.LadderResult;
			if (pResult != null && pResult.ltLanderPoint != null && m_uiRoleInfoPoint != null) {
				GameObject go = null;
				UiLadderCampPlayerDetailPanel aPanel = null;
				// Removes rows left by any earlier SetUp before new ones are built.
				ToolsForUI.ClearObjList(ref m_ltRoleParamPanel,m_iUiLogic);
				m_ltRoleParamPanel = new List<GameObject> ();
				var roleId = m_iUiLogic.MoudlePlay.RoleInfo.RoleId;   // 用户自己的roleId
				for (int i = 0; i < pResult.ltLanderPoint.Count; ++i) {
					go = m_iUiLogic.AddPanelWithPathAndLoacalData(m_strLadderCampPlayerDetailPanelModelPath,m_uiRoleInfoPoint.transform);
					if (go != null) {
						aPanel = go.GetComponent<UiLadderCampPlayerDetailPanel> ();
						if (aPanel != null) {
							aPanel.UiLogic = m_iUiLogic;
							aPanel.SetUp (pResult.ltLanderPoint [i], OnClickMedal);

							// The row whose spriteId equals the player's roleId is also shown in
							// the fixed own-player panel. With no match, that panel keeps whatever
							// it showed before.
							if (pResult.ltLanderPoint [i].spriteId == roleId && m_uiUseDetailPanel != null) {
								m_uiUseDetailPanel.UiLogic = m_iUiLogic;
								m_uiUseDetailPanel.SetUp (pResult.ltLanderPoint [i], OnClickMedal);
							}
						}
						// A row is tracked even when it lacks the panel component, so Release
						// still clears it.
						m_ltRoleParamPanel.Add(go);
					}
				}
				if (m_uiRoleInfoScrollview != null) {
					m_uiRoleInfoScrollview.ResetPosition ();
				}
				m_uiRoleInfoPoint.Reposition ();
				if (pResult.bisFirstEnter && m_BtnClose != null && m_BtnNextGame != null) {
					if (m_vCloseOriginPos == null) {
						m_vCloseOriginPos = m_BtnClose.transform.localPosition;
					}
					// On first entry the close button moves to the midpoint between its original
					// spot and the next-game button, which is hidden below. For example, close at
					// (-100,0,0) and next-game at (100,0,0) put close at (0,0,0).
					m_BtnClose.transform.localPosition = (m_vCloseOriginPos.Value + m_BtnNextGame.transform.localPosition)*0.5f;
				}
				CommonDesigner.SetObjectVisable(m_BtnNextGame, !pResult.bisFirstEnter);
			}
			if (m_BtnClose != null) {
				// The click handlers are bound even when there is no result data.
				UIEventListener.Get (m_BtnClose).onClick = OnClickClose;
			}
			if (m_BtnNextGame != null) {
				UIEventListener.Get (m_BtnNextGame).onClick = OnClickNextGame;
			}
		}

		private void OnClickMedal(GameObject go)
		{
			m_iUiLogic.OpenMedalInstructionsWindow ();
		}

		private void OnClickNextGame(GameObject go)
		{
			m_iUiLogic.OnClickNextGame ();
		}

		private void OnClickClose(GameObject go)
		{
			m_iUiLogic.OnClickClose ();
		}

		public override void Release ()
		{
			if (m_iUiLogic != null) {
				ToolsForUI.ClearObjList(ref m_ltRoleParamPanel,m_iUiLogic);
			}
			base.Release ();
		}
	}
}
