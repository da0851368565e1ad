/*
 * Shows one property's display name and integer value, tinting both labels gray or white;
 * SetUsingColor changes only the tint without rewriting the text.
 */
using UnityEngine;
using RENLABEX.Ui;

namespace RENLABEX.Ui{
	public class AppearanceBasePropertyItemPanel : NGUIPanelBase {
		[Header("属性名")]
		public UILabel propName;

		[Header("属性值")]
		public UILabel propValue;

		public void SetProperty(RENLABEX.Data.PropertyData propdata, int _value, bool _bGray){
			// With null propdata the name keeps its old text and tint, while the value is still
			// written.
			if (propName != null && propdata != null) {
				propName.text = propdata.clt_show;
			
				propName.color = _bGray ? Color.gray : Color.white;
			}
			
			if (propValue != null) {
				propValue.text = _value.ToString();
				
				propValue.color = _bGray ? Color.gray : Color.white;
			}
		}
		
		public void SetUsingColor(bool _bGray){
			if (propName != null) {
			
				propName.color = _bGray ? Color.gray : Color.white;
			}
			
			if (propValue != null) {
				
				propValue.color = _bGray ? Color.gray : Color.white;
			}
		}

	}
}
