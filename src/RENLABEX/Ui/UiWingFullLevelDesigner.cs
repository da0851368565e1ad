/*
 * Shows a wing model with either a full-level effect or a surface-activation effect, and reveals
 * the close button after a delay. Init builds a CSpriteModel, applies the wing data's
 * nFullLevelSourceIntermMaxspeId as its body avatar, and shows one of the two effect hooks
 * depending on whether the wing type is Full; the close button starts hidden. When the model
 * finishes loading, it is attached to the model hook. ShowFinished starts the coroutine that later
 * shows the close button.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon.Coroutine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiWingFullLevelDesigner : NGUIDesignerBase
	{
		[SerializeField]
		[Header("模型挂点")]
		private Transform m_trsModelHook;

		[SerializeField]
		[Header("关闭按钮")]
		private GameObject m_objClose;

		[SerializeField]
		[Header("满级铸魂特效挂点（默认显示）")]
		private GameObject m_objFullLevel;

		[SerializeField]
		[Header("激活外观特效挂点（默认隐藏）")]
		private GameObject m_objGetSurface;

		/// <summary>
		/// Owned by this designer: created in Init, then destroyed and set to null in Release.
		/// </summary>
		private CSpriteModel m_aModel;

		/// <summary>
		/// Seconds the effect plays; DoFullLevel uses it to time when the close button appears.
		/// </summary>
		[SerializeField]
		[Header("满级特效时长")]
		private float m_fFullLevelEffectTime = 3f;

		/// <summary>
		/// 初始化
		/// </summary>
		public override void Init()
		{
			base.Init();
			AddClickEvent(m_objClose, OnClickClose);
			m_aModel = new CSpriteModel(null);
			m_aModel.Create("WingFullLevel");
			m_aModel.EventOnModelFinish = OnEventOnModelFinish;
			// Requires UiLogic to be a UiWingFullLevelLogic with non-null WingData; otherwise the
			// cast yields null and the field read throws.
			WingsData wingsData = (UiLogic as UiWingFullLevelLogic).WingData;
			CAvatar avatar = new CAvatar
			{
				aBody = new CAvatarPart()
				{
					thePart_Type = TheAvatarType.Body,
					m_nAcatarID = wingsData.nFullLevelSourceIntermMaxspeId
				}
			};
			CTools.SetActive(m_objFullLevel, wingsData.Type == WingsData.E_WingType.Full);
			CTools.SetActive(m_objGetSurface, wingsData.Type != WingsData.E_WingType.Full);
			CAvatar.ChangeAvatar(m_aModel, avatar, CAvatar.E_AvatarApplyType.AvatarApplyType_Wing);
			if (m_objClose)
			{
				m_objClose.SetActive(false);
			}
		}

		private void OnClickClose(GameObject go)
		{
			base.UiLogic.Close();
		}

		/// <summary>
		/// 释放
		/// </summary>
		public override void Release()
		{
			if (m_aModel != null)
			{
				m_aModel.Destroy();
				m_aModel = null;
			}
			base.Release();
		}

		public override void ShowFinished()
		{
			base.ShowFinished();
			// The close-button timer starts when the show animation has finished, not at Init.
			CoroutineManager.Instance.StartCoroutineSingle(DoFullLevel());
		}

		private IEnumerator DoFullLevel()
		{
			// The two waits add up: with the default 3 seconds, 2.9 plus 0.5 shows the button 3.4
			// seconds after ShowFinished.
			yield return new WaitForSeconds(m_fFullLevelEffectTime - 0.1f);
			yield return new WaitForSeconds(0.5f);
			if (m_objClose)
			{
				m_objClose.SetActive(true);
			}
		}
		
		private void OnEventOnModelFinish()
		{
			// Attaches only while the logic, model and hook all exist, so a load that finishes
			// after Release has cleared m_aModel does nothing.
			if (UiLogic != null && m_aModel != null && m_trsModelHook)
			{
				BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aModel, m_trsModelHook);
			}
		}
	}
}
