/*
 * Shows one piece of equipment as a small icon cell. Setup fills the icon, the quality frame, the
 * equipped and bound markers and the strengthen level from the equipment info. A click either
 * turns on the cell's toggle and passes the equipment to EventOnClick, or, after
 * EnableClick(false), skips selection and passes the cell itself to EventOnClickUnActive. Release
 * clears both callbacks and restores the enabled, unselected state so the cell can be reused.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 界面：装备小头像
	/// </summary>
	[BomberUiPanelEditor]
	public class UiEquipSmallItem : NGUIPanelBase
	{
		public		DelegateOnClick							EventOnClick;
		public		DelegateOnClickUnActive					EventOnClickUnActive;
		public		UISprite								m_uiSpriteIcon;
		public		UISprite								m_uiSpriteQuality;
		public		UILabel									m_uiLabelStar;
		public		UIToggle								m_uiToggle;
		public		GameObject								m_objEquiped;
		public		GameObject 								m_objBind;
		public		int										nIndex;

		private		CEquipItemInfo							m_aEquipItemInfo;
		private		bool									m_bEnabled						= true;

		public delegate void DelegateOnClick(CEquipItemInfo aEquipItemInfo);
		public delegate void DelegateOnClickUnActive(UiEquipSmallItem aEquipSmallPanel);

		#region public method
		public override void Init()
		{
			base.Init				();
		}

		public CEquipItemInfo EquipItemInfo
		{
			get { return m_aEquipItemInfo; }
		}

		public void Setup(CEquipItemInfo aEquipItemInfo)
		{
			m_aEquipItemInfo		= aEquipItemInfo;

			// With null info the icon and quality sprites keep their previous images, while the
			// markers are hidden and the star label is emptied.
			if (m_aEquipItemInfo != null)
			{
				if (m_uiSpriteIcon != null)
				{
					SetIcon			(m_uiSpriteIcon, m_aEquipItemInfo.aModelData.icon);
				}
				if (m_uiSpriteQuality != null)
				{
					SetQualityIcon	(m_uiSpriteQuality, m_aEquipItemInfo.aModelData.quality);
				}
			}
			if (m_objEquiped != null)
			{
				m_objEquiped.SetActive(aEquipItemInfo != null && aEquipItemInfo.bIsEquiped);
			}
			if(m_objBind)
			{
				m_objBind.SetActive(aEquipItemInfo != null && aEquipItemInfo.bIsBind);
			}
			if (m_uiLabelStar)
			{
				m_uiLabelStar.text 	= aEquipItemInfo != null ? "" + aEquipItemInfo.nStrengthenLevel : "";
			}
		}

        [BomberUiMethodEditor]
		public void OnClickItem()
		{
			if (!m_bEnabled)
			{
				if (EventOnClickUnActive != null)
				{
					EventOnClickUnActive(this);
				}
				return;
			}

			// Selection is applied before the callback runs, so handlers see the toggle already
			// on.
			SetSelect				(true);
			if (EventOnClick != null)
			{
				EventOnClick		(m_aEquipItemInfo);
			}
		}

		public override void Release()
		{
            nIndex                      = -1;
			m_bEnabled					= true;
			if (m_uiToggle != null)
			{
				m_uiToggle.enabled		= true;
				m_uiToggle.Set			(false);
			}
			EventOnClick				= null;
			EventOnClickUnActive		= null;
			base.Release				();
		}

		public void EnableClick(bool bEnable)
		{
			m_bEnabled					= bEnable;

			// Disabling the toggle component as well keeps a blocked click from changing its
			// state.
			if (m_uiToggle != null)
			{
				m_uiToggle.enabled		= bEnable;
			}
		}

		public void SetSelect(bool bSelect)
		{
			if (m_uiToggle != null)
			{
				// Allowing no option lets a toggle that belongs to a group be switched off when
				// bSelect is false.
				m_uiToggle.optionCanBeNone	= true;
				m_uiToggle.value		 	= bSelect;
			}
		}

		#endregion
	}
}
