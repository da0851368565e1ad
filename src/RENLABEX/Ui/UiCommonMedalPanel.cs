/*
 * Shows a ladder medal's icon and passes clicks on the medal button to the EventOnClick delegate.
 * Both SetUp overloads set the icon from the medal data's nIcon and hook the click; the id
 * overload first looks the id up in the LadderMedalData table and leaves the icon as it was when
 * the id is absent.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
	public class UiCommonMedalPanel : NGUIPanelBase 
	{
		//图标BG
		[SerializeField]
		[Tooltip("图标BG")]
		UISprite m_uiIconBG;
		//图标
		[SerializeField]
		[Tooltip("图标")]
		UISprite m_uiIcon;
		//勋章点击
		[SerializeField]
		[Tooltip("勋章点击")]
		GameObject m_BtnMedal;
        public UIEventListener.VoidDelegate EventOnClick;

		public void SetUp(int medalId)
		{
			if (m_uiIcon  != null)
			{
				LadderMedalData data = null;
				if (AData<LadderMedalData>.Dict.TryGetValue(medalId,out data))
				{
					SetIcon(m_uiIcon ,data.nIcon);
				}
			}

			if (m_BtnMedal != null)
			{
				// Assigning onClick replaces any earlier handler, so calling SetUp again does not
				// stack handlers.
				UIEventListener.Get(m_BtnMedal ).onClick = OnClickMedal;
			}

		}

        public void SetUp(LadderMedalData data)
        {
            if (m_uiIcon != null && data!=null)
            {
                SetIcon(m_uiIcon, data.nIcon);
            }

            if (m_BtnMedal != null)
            {
                UIEventListener.Get(m_BtnMedal).onClick = OnClickMedal;
            }

        }

		 
		 void OnClickMedal(GameObject go)
		 {
            
           if(EventOnClick!=null)
             EventOnClick(go);
            
		 }
	}

}
