/*
 * Shows a shared frame around an instance screen: the player's power value, a title sprite chosen
 * by the logic's frame type, and a close button. Init subscribes to the role info's GS refresh
 * event and to the button's click, and Release removes both. The two calls must therefore be
 * paired. ShowFinished fills the label and the sprite and then calls the logic's ShowFrame.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	public class UiCommonMainFrameDesigner : NGUIDesignerBase
	{
		[SerializeField]
		UISprite m_aCopyNameSprite;

		[SerializeField]
		UILabel m_aPlayerPowerLabel;

		[SerializeField]
		GameObject m_aCurrencyParentObj;
		
		[SerializeField]
		UIButton m_aCloseBtn;

		UiCommonMainFrameLogic m_iUiLogic;

		UiCurrencyDesigner m_currencyDesignerPanel = null;
		
		//! 界面实例化的时候会执行这个方法
		//! Method Description: Init Ui
		public override void Init()
		{
			base.Init();

			// Unlike the list window, this class casts after base.Init. The cast throws
			// InvalidCastException if UiLogic is of another type.
			m_iUiLogic = (UiCommonMainFrameLogic)UiLogic;

			CRoleInfo iRoleInfoModel = m_iUiLogic.MoudlePlay.RoleInfo;
			// This must be matched by the -= in Release. Otherwise the role info keeps a reference
			// to this designer and keeps calling refreshRoleGsValue.
			iRoleInfoModel.EventRefreshGsValue += refreshRoleGsValue;

			if (null != m_aCloseBtn)
			{
				UIEventListener.Get(m_aCloseBtn.gameObject).onClick += OnClickCloseMe;
			}
		}

		//! 界面删除的时候会调用这个方法
		//! Method Description: Release Ui
		public override void Release()
		{
			CRoleInfo iRoleInfoModel = m_iUiLogic.MoudlePlay.RoleInfo;
			iRoleInfoModel.EventRefreshGsValue -= refreshRoleGsValue;
			
			if (null != m_aCloseBtn)
			{
				UIEventListener.Get(m_aCloseBtn.gameObject).onClick -= OnClickCloseMe;
			}

			if (null != m_currencyDesignerPanel)
			{
				m_currencyDesignerPanel.Release();
				m_iUiLogic.RemovePanel(m_currencyDesignerPanel.gameObject);
			}
			
			base.Release();
		}

		public override void ShowFinished()
		{
			if (null != m_aPlayerPowerLabel)
			{
				m_aPlayerPowerLabel.text = m_iUiLogic.MoudlePlay.RoleInfo.GsValue.ToString();
			}
			
			if (null != m_aCopyNameSprite)
			{
				// Each frame type maps to one SourceData key. The sprite is set only when that key
				// exists in the dictionary. A frame type that is not listed, or a missing key,
				// leaves the sprite unchanged.
				if (m_iUiLogic.CurInstanceFrameType == E_UICopyFrameType.Instacne
				    && AData<SourceData>.Dict.ContainsKey(91201284))
				{
					SetIcon(m_aCopyNameSprite, AData<SourceData>.Dict[91201284]);
				}
				else if (m_iUiLogic.CurInstanceFrameType == E_UICopyFrameType.Challenge
				    && AData<SourceData>.Dict.ContainsKey(91201285))
				{
					SetIcon(m_aCopyNameSprite, AData<SourceData>.Dict[91201285]);
				}
				else if (m_iUiLogic.CurInstanceFrameType == E_UICopyFrameType.Story
				         && AData<SourceData>.Dict.ContainsKey(91201286))
				{
					SetIcon(m_aCopyNameSprite, AData<SourceData>.Dict[91201286]);
				}
				else if (m_iUiLogic.CurInstanceFrameType == E_UICopyFrameType.ExpFate
				         && AData<SourceData>.Dict.ContainsKey(91201287))
				{
					SetIcon(m_aCopyNameSprite, AData<SourceData>.Dict[91201287]);
				}
			}
            m_iUiLogic.ShowFrame();
		}

		/// <summary>
		/// Both arguments are ignored. The label always reads the current GsValue from the role
		/// info.
		/// </summary>
		void refreshRoleGsValue(int oldNum, int newNum)
		{
			if (null != m_aPlayerPowerLabel)
			{
				m_aPlayerPowerLabel.text = m_iUiLogic.MoudlePlay.RoleInfo.GsValue.ToString();
			}
			if (null != m_currencyDesignerPanel)
			{
				m_currencyDesignerPanel.FreshResourceNumber();
			}
		}

		//关闭按钮；
		void OnClickCloseMe(GameObject go)
		{
			// Guards against a click that arrives before Init has set the logic.
			if (null != m_iUiLogic)
			{
				m_iUiLogic.Close();
			}
		}
	}
}
