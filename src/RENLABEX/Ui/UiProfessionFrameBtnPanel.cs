/*
 * Implements one tab button of a menu frame. Setup stores the button's index and module, copies
 * the name into both the normal and selected labels, and picks a red-point type from the UI type
 * the button opens. A click or Set(true) turns the toggle on and raises EventClick with the index;
 * SetToggleValue changes only the visual state. Release resets the index to -1, switches the
 * toggle off and releases the red point.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui{
	public class UiProfessionFrameBtnPanel : NGUIPanelBase {

		public delegate void DelegateClick(int index);
		public DelegateClick EventClick;

		public UIToggle m_uiToggle;
		public UILabel m_uiLabelName;
		public UILabel m_uiLabelNameSelect;

		/// <summary>
		/// The module is only passed on to the red point's Init.
		/// </summary>
		private CMoudlePlay m_iMoudlePlay = null;
		private UiCommonRedPointPanel m_aRedPointPanel = null;

		private int index = 0;

		public override void Init ()
		{
			base.Init ();

			if(m_uiToggle != null){
				m_uiToggle.gameObject.AddClickEvent(OnClickToggle);
			}
		}

		void OnClickToggle(GameObject go){
			Set(true);
		}

		public override void Release ()
		{
			// An index of -1 marks a released button until the next Setup.
			index = -1;
			if(m_uiToggle != null){
				m_uiToggle.Set(false);
			}
			if(m_aRedPointPanel != null){
				m_aRedPointPanel.Release(true);
			}
			base.Release ();
		}

		public void Setup(CMoudlePlay aMoudlePlay,int index,MeunButtonData data)
		{
			if(aMoudlePlay == null)
			{
				// With a null module, Setup changes nothing: the labels, index and red point keep
				// their previous values. data itself is not checked.
				return;
			}

			m_iMoudlePlay = aMoudlePlay;

			this.index = index;

			if(m_uiLabelName != null)
			{
				// The text id field is shown as the label text directly.
				m_uiLabelName.text = data.c_name_text_id;
			}

			if(m_uiLabelNameSelect != null)
			{
				m_uiLabelNameSelect.text = data.c_name_text_id;	
			}

			SetRedPoint(data.go_serial.eToUiType);
		}

		private void SetRedPoint(E_UIForType eUiType)
		{
			// UI types not listed fall to default and get None, which hides the red point. Placing
			// default among the other cases does not change which case matches.
			switch(eUiType)
			{
			case E_UIForType.PROFESSION_MANUAL:
				SetComRedPointType(RedPointFunctionType.PROFESSION_MAIN);
				break;
			case E_UIForType.PROFESSION_POTION:
				SetComRedPointType(RedPointFunctionType.PROFESSION_MAIN_1);
				break;
			case E_UIForType.PROFESSION_RUNE:
				SetComRedPointType(RedPointFunctionType.PROFESSION_MAIN_2);
				break;
			case E_UIForType.ALCHEMY:
				SetComRedPointType(RedPointFunctionType.PROFESSION_MAIN_3);
				break;
			case E_UIForType.PROFESSION_SMALLEST://副本任务
				SetComRedPointType(RedPointFunctionType.PROFESSION_MAIN_FRAME_4);
				break;
			case E_UIForType.CLUB://部族
				SetComRedPointType(RedPointFunctionType.PROFESSION_MAIN_FRAME_5);
				break;
			case E_UIForType.CITYCORE://回城
				SetComRedPointType(RedPointFunctionType.PROFESSION_MAIN_FRAME_6);
				break;
			case E_UIForType.TEAM://组队
				SetComRedPointType(RedPointFunctionType.PROFESSION_MAIN_FRAME_7);
				break;
			case E_UIForType.UI_Mail://邮件
				SetComRedPointType(RedPointFunctionType.MAIL_ENTRY);
				break;
			case E_UIForType.UI_Mall://商店
				SetComRedPointType(RedPointFunctionType.Mall);
				break;
			case E_UIForType.CampWar:
				SetComRedPointType(RedPointFunctionType.CampWar_Level);
				break;
			case E_UIForType.FrontierGuard:
				SetComRedPointType(RedPointFunctionType.FrontierGuard);
				break;
			case E_UIForType.RIDE:   //骑乘
				SetComRedPointType(RedPointFunctionType.CarerRidePanel_Ride);
				break;
			case E_UIForType.UiMountTransform:  //外形
				SetComRedPointType(RedPointFunctionType.CarerRidePanel_Shape);
				break;
			default:
				SetComRedPointType(RedPointFunctionType.None);
				break;

			case E_UIForType.LIVINGSKILL:   //生活技能
				SetComRedPointType(RedPointFunctionType.CarerView_LifeSkill);
				break;
			case E_UIForType.BACKPACK://背包
				SetComRedPointType(RedPointFunctionType.PackageMain_Entry);
				break;

			case E_UIForType.RewardMainPanel://招财猫
				SetComRedPointType(RedPointFunctionType.ReceivingCat_Entry);
				break;

			case E_UIForType.ADVENTUREKIT:  //冒险工具背包
				SetComRedPointType(RedPointFunctionType.CommonShortcutBtn);
				break;

			case E_UIForType.FamilyHome:   //家园
				SetComRedPointType(RedPointFunctionType.IP_HOME_EXPPOOL);
				break;
			}
		}

		private void SetComRedPointType(RedPointFunctionType aType)
		{
			if(m_uiToggle != null)
			{
				// The red-point component is read from the toggle's object on each call. If it is
				// absent, the field stays null and Release skips it.
				m_aRedPointPanel = m_uiToggle.GetComponent<UiCommonRedPointPanel>();

				if(m_aRedPointPanel != null)
				{
					if(aType == RedPointFunctionType.None)
					{
						// None only switches the dot off and skips Init, so there is nothing for
						// it to track.
						m_aRedPointPanel.RedPointStateChange(false);

						return;
					}

					m_aRedPointPanel.Init(m_iMoudlePlay, aType);
				}
			}
		}

		public void Set(bool bSet)
		{
			if(m_uiToggle != null){
				m_uiToggle.Set(bSet);
			}
			// Only Set(true) raises EventClick; Set(false) just clears the toggle.
			if(bSet && EventClick != null){
				EventClick(index);
			}
		}

		/// <summary>
		/// This updates the visual state without raising EventClick, for syncing tabs from outside.
		/// </summary>
		public void SetToggleValue(bool bSet)
		{
			if(m_uiToggle != null){
				m_uiToggle.Set(bSet);
			}
		}
	}
}
