/*
 * Shows one property row, made up of icon, name, current value and a pending "+n" increase, and
 * tracks that increase in two fields. SetUpAddValue sets both fields together, while
 * SetUpAddOffsetValue replaces the shown increase but adds to nAddRealityValue.
 * RefreshPropertyValue and PlaySetPropertyAnimator clear the increase and show a new value.
 */
namespace RENLABEX.Ui {
	using RENLABEX.Game;
	using UnityEngine;
	public class UiPropertyDetailsPanel : NGUIPanelBase {
		public int nPropertyID;
		public float nAddValue;
		public float nAddRealityValue;
		
		[SerializeField]
		[TooltipAttribute("属性的Icon")]
		private UISprite m_uiPropertyIcon;
		
		[SerializeField]
		[TooltipAttribute("属性的名字")]
		private UILabel m_uiPropertyName;
		
		[SerializeField]
		[TooltipAttribute("属性的当前值")]
		private UILabel m_uiPropertyValue;
		
		[SerializeField]
		[TooltipAttribute("属性的增长值")]
		private UILabel m_uiPropertyAddValue;

		[SerializeField]
		[TooltipAttribute("加点成功后的特效挂点")]
		public Transform m_uiEffectPar;
		
		public void Setup(CPropertyInfo aPropertyInfo) {
			if (aPropertyInfo == null || aPropertyInfo.Template == null) {
				//这里不应该为空
				return;
			}
			this.nPropertyID = aPropertyInfo.nPropertyId;
			this.SetIcon(this.m_uiPropertyIcon, aPropertyInfo.Template.icon_id, null);
			if (this.m_uiPropertyName != null) {
				this.m_uiPropertyName.text = CTools.GetTextByStrID(aPropertyInfo.Template.n_clt_show);
			}
			if (this.m_uiPropertyValue != null) {
				// Values are truncated to int for display, so 12.9 shows as 12.
				this.m_uiPropertyValue.text = ((int)aPropertyInfo.fPropertyValue).ToString();
			}
			if (this.m_uiPropertyAddValue != null) {
				// A new setup clears the increase text but leaves nAddValue and nAddRealityValue
				// unchanged.
				this.m_uiPropertyAddValue.text = string.Empty;
			}
		}
		
		public void RefreshPropertyValue(float nValue) {
			this.SetUpAddValue(0);
			
			if (this.m_uiPropertyValue != null) {
				this.m_uiPropertyValue.text = ((int)nValue).ToString();
			}
		}
		
		public void SetUpAddValue(float nValue) {
			this.nAddValue = nValue;
			this.nAddRealityValue = nValue;
			
			if (this.m_uiPropertyAddValue != null) {
				// Zero shows nothing; other values are truncated, so 2.7 shows "+2".
				this.m_uiPropertyAddValue.text = this.nAddValue == 0 ? string.Empty : "+" + ((int)this.nAddValue).ToString();
			}
		}
		
		public void SetUpAddOffsetValue(float nValue, float _nAddRealityValue) {	
			this.nAddValue = nValue;
			// For example, after SetUpAddValue(2), calling SetUpAddOffsetValue(5, 3) gives
			// nAddValue 5 and nAddRealityValue 5, and the label shows "+5".
			this.nAddRealityValue += _nAddRealityValue; 
			if (this.m_uiPropertyAddValue != null) {
				this.m_uiPropertyAddValue.text = this.nAddValue == 0 ? string.Empty : "+" + ((int)this.nAddValue).ToString();
			}
		}
		
		/// <summary>
		/// 播放成功加点的动画，会给按钮后加上对应的特效
		/// </summary>
		public void PlaySetPropertyAnimator (Transform traEffect, float nValue) {
			// The effect is parented under m_uiEffectPar, or under this panel when that is unset;
			// with a null effect only the value is refreshed.
			if (traEffect != null) {
				if (this.m_uiEffectPar != null) {
					traEffect.parent = this.m_uiEffectPar;
				} else {
					traEffect.parent = this.transform;
				}
			}
			this.RefreshPropertyValue(nValue);
		}
	}
}
