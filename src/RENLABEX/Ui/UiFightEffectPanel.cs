/*
 * Shows one fight property as an icon with an optional number, and shows that property's
 * description while its background is pressed. Setup either looks the property up by id or takes
 * it directly, and stores it with the play module. Init wires press and drag on the "skill_BG"
 * child to the module's LogicUi show and hide calls. Setup must therefore run before the first
 * press or drag, because both handlers read the stored module and property.
 */
using LiteExtra;

using UnityEngine;
using LiteCommon;
using RENLABEX.Engine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	//战斗特效
	public class UiFightEffectPanel : NGUIPanelBase
	{
        public UISprite m_uiSpriteIcon;
        public UILabel m_uiLabelValue;

        private PropertyData m_aPropData;
        private CMoudlePlay m_aMoudlePlay;



        public override void Init()
		{
			base.Init();

            // The prefab must contain a direct child named "skill_BG", because the result of Find
            // is dereferenced at once.
            GameObject skillBg = gameObject.transform.Find("skill_BG").gameObject;
            UIEventListener.Get(skillBg).onPress = OnPressMe;
            // Starting a drag hides the description in the same way as releasing the press.
            UIEventListener.Get(skillBg).onDragStart = OnDragStart;
        }

		public override void Release()
		{
			UiLogic 		= null;		
            this.m_aPropData = null;
			base.Release();
		}
		public void Setup(CMoudlePlay aMoudlePlay, int nPropId, int nValue = -1)
		{
			PropertyData aPropData = null;
			// An id missing from the property table leaves the panel exactly as it was.
			if (AData<PropertyData>.Dict.TryGetValue(nPropId, out aPropData))
			{
				Setup(aMoudlePlay, aPropData, nValue);
			}
		}
		public void Setup(CMoudlePlay aMoudlePlay, PropertyData aPropData, int nValue = -1)
		{
            // Null input returns before any field is written, so the previous property and module
            // stay bound.
            if (aPropData == null || aMoudlePlay == null)
			{
				return;
			}
			
            m_aPropData = aPropData;
            m_aMoudlePlay = aMoudlePlay;
            if (this.m_uiLabelValue != null)
			{
				// The default of -1 hides the label, while 0 is still shown as the text "0".
				if (nValue >= 0)
				{
                    m_uiLabelValue.gameObject.SetActive(true);
                    m_uiLabelValue.text = nValue.ToString();
				}
				else
				{
                    m_uiLabelValue.gameObject.SetActive(false);
				}
            }
            if (this.m_uiSpriteIcon != null)
            {
                SetIcon(this.m_uiSpriteIcon, m_aPropData.icon_id);
            }
        }

        private void OnDragStart(GameObject go)
        {
            m_aMoudlePlay.LogicUi.HideRoleInfoAttrDesc();
        }

        private void OnPressMe(GameObject go, bool state)
        {
            if (state)
            {
                // The description is placed at the pressed object's world position.
                m_aMoudlePlay.LogicUi.ShowRoleInfoAttrDesc(m_aPropData, go.transform.position);
            }
            else
            {
                m_aMoudlePlay.LogicUi.HideRoleInfoAttrDesc();
            }
        }
    }
}
