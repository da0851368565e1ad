/*
 * Shows one attribute row, with a name, an icon and a value, for the PropertyData found by ID,
 * plus a tooltip shown while the row is pressed. One Setup overload takes an integer value and
 * shows it as plain text. The other takes a float and shows it as a percentage. Both store the
 * property data and CMoudlePlay only after a successful lookup, and the press handler uses them to
 * show the tooltip on press and hide it on release.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
	public class UiPropPanel : NGUIPanelBase
	{
		public Transform m_trsTipPositio;
		public UISprite m_uiSpriteIcon;
		public UILabel m_uiLabelName;
		public UILabel m_uiLabelValue;
		private PropertyData m_aPropData;
		private CMoudlePlay m_aMoudlePlay;

		public override void Init()
		{
			base.Init();
			if(m_trsTipPositio!=null)
			{
				// onPress reports true on touch down and false on touch up, so one handler both
				// shows and hides the tooltip.
				UIEventListener.Get(m_trsTipPositio.gameObject).onPress = OnClickAttrTip;
			}
		}

		private void OnClickAttrTip(GameObject go, bool state)
		{
			// Presses are ignored until a Setup has found property data.
			if(m_aPropData==null)
			{
				return;
			}
			if(m_aMoudlePlay!=null)
			{
				if(state)
				{
                    // The tooltip is anchored at this panel's position, not at the tip node.
                    m_aMoudlePlay.LogicUi.ShowRoleInfoAttrDesc(m_aPropData, this.transform.position);
				}
				else
				{
					m_aMoudlePlay.LogicUi.HideRoleInfoAttrDesc();
				}
			}
		}

		public void Setup(IdAndIntValue aIdAndValue,CMoudlePlay aMoudlePlay)
		{
			 if(aIdAndValue==null)
			{
				return;
			}
			PropertyData aPropData = null;
			AData<PropertyData>.Dict.TryGetValue(aIdAndValue.nID, out aPropData);

			// An ID missing from the PropertyData table leaves the previous display and stored
			// data unchanged.
			if(aPropData==null)
			{
				return;
			}
			if(m_uiLabelName!=null&& aPropData.clt_show!=null)
			{
				m_uiLabelName.text = aPropData.clt_show;
			}
			if(m_uiSpriteIcon!=null)
			{
				SetIcon(m_uiSpriteIcon, aPropData.icon_id);
			}
			if(m_uiLabelValue!=null)
			{
				m_uiLabelValue.text = aIdAndValue.nValue.ToString();
			}
			m_aPropData = aPropData;
			m_aMoudlePlay = aMoudlePlay;
		}

		public void Setup(IdAndFloatValue aIdAndValue, CMoudlePlay aMoudlePlay)
		{
			if (aIdAndValue == null)
			{
				return;
			}
			PropertyData aPropData = null;
			AData<PropertyData>.Dict.TryGetValue(aIdAndValue.nID, out aPropData);

			if (aPropData == null)
			{
				return;
			}
			if (m_uiLabelName != null && aPropData.clt_show != null)
			{
				m_uiLabelName.text = aPropData.clt_show;
			}
			if (m_uiSpriteIcon != null)
			{
				SetIcon(m_uiSpriteIcon, aPropData.icon_id);
			}
			if (m_uiLabelValue != null)
			{
                // Whole numbers print without decimals, so 12.0 gives "12%". Other values print
                // with one rounded decimal: 12.34 gives "12.3%" and 12.96 gives "13.0%".
                int nValueCeild = Mathf.CeilToInt(aIdAndValue.fValue);
                int nValueFloored = Mathf.FloorToInt(aIdAndValue.fValue);
                if (nValueCeild == nValueFloored)
                {
                    m_uiLabelValue.text = nValueCeild + "%";
                }
                else
                {
                    m_uiLabelValue.text = aIdAndValue.fValue.ToString("0.0") + "%";
                }
			}
			m_aPropData = aPropData;
			m_aMoudlePlay = aMoudlePlay;
		}

		public override void Release()
		{
			// Clearing these makes later presses do nothing.
			m_aPropData = null;
			m_aMoudlePlay = null;
			base.Release();
		}
	}
}
