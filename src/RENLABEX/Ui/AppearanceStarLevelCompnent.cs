using UnityEngine;
using RENLABEX.Ui;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui{
	public class AppearanceStarLevelCompnent : NGUIPanelBase {

		[Header("星星们")]
		public UITable startTable;

		public RenlabexUISprite[] starts;

		[Header("属性名(可选)")]
		public UILabel propName;

		[Header("属性值(可选)")]
		public UILabel propValue;


		[Header("next激活的属性标志")]
		public RenlabexUISprite m_uiSpriteNextCanActivive;

		/// <summary>
		/// 星星闪特效挂点
		/// </summary>
		[SerializeField,Tooltip("星星闪特效挂点")]
		public GameObject m_objStarEffectRoot;

		/// <summary>
		/// 属性闪光根节点
		/// </summary>
		[SerializeField,Tooltip("属性闪光特效")]
		public GameObject m_objPropEffectRoot;

		[SerializeField,Header("属性开启时刷新特效")]
		UiEffectLoadPanel m_uiOpenEffect;

		public override void Release ()
		{
			if (m_uiOpenEffect != null) {
				m_uiOpenEffect.Release();
			}
			base.Release ();
		}

		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="prop">Property.</param>
		public void SetProperty(PropertyTag prop){			
			if (propName != null) {
				propName.text = prop.property.clt_show;
			}		
			
			if (propValue != null) {
				propValue.text = prop.value.ToString();
			}
		}

		/// <summary>
		/// 设置灰色状态
		/// </summary>
		/// <param name="gray">If set to <c>true</c> gray.</param>
		public void SetGray(bool gray){				
			// starts may be null; the star loop is then skipped and only the labels are updated.
			for (int i = 0; starts != null && i < starts.Length; i++) {
				if (starts[i] != null) {
					starts[i].gray = gray;
				}
			}
			
			if (propName != null) {
				propName.color = gray ? Color.gray : Color.white;
			}
			
			if (propValue != null) {
				propValue.color = gray ? Color.gray : Color.white;
			}
		}
		

		/// <summary>
		/// Sets the only stars.
		/// </summary>
		/// <param name="starData">Star data.</param>
		public void SetOnlyStars(List<IdAndIntValue> starData){
			if (this.starts == null) {
				return;
			}

			// The component is shown even when there is no star data, so an empty list leaves the
			// row visible with every star hidden.
			CommonDesigner.SetObjectVisable (this, true);
			
			if (starData == null || starData.Count == 0) {
				
				for (int i = 0 ; i < this.starts.Length ; i++) {					
					CommonDesigner.SetObjectVisable (starts [i], false);
				}
				
				return;
			}
			
			SetGray(false);
			
			// Each entry adds nID stars of icon nValue in list order; entries {2,a},{1,b} fill
			// stars a,a,b. Zero marks an unused slot.
			int[] array = new int[this.starts.Length];
			int index = 0;
			
			for (int i = 0; i < starData.Count; i++) {
				
				IdAndIntValue id = starData [i];
				
				// A total nID above the number of stars overruns the array and throws.
				for (int j = 0 ; j < id.nID ; j++) {					
					array[index] = id.nValue;
					
					index ++;
				}	
			}
			
			for (int i = 0; i < this.starts.Length; i++) {
				
				// Slots never written keep zero and their stars are hidden.
				int serverId = array[i];
				
				if (serverId == 0) {		
					
					CommonDesigner.SetObjectVisable (starts [i], false);
					
				} else {
					
					CommonDesigner.SetObjectVisable (starts [i], true);
					
					SetIcon(starts[i], serverId);
				}
			}
		}

		/// <summary>
		/// 设置数据
		/// </summary>
		/// <param name="propertyTag">Property.</param>
		/// <param name="bIsActive">If set to <c>true</c> the property is active.</param>
		/// <param name="bIsNext">If set to <c>true</c> the property is the next to activate.</param>
		/// <param name="starData">Star data.</param>
		public void SetData(PropertyTag propertyTag, bool bIsActive, bool bIsNext, List<IdAndIntValue> starData){			
			if (starts != null) {
				
				CommonDesigner.SetObjectVisable(this, true);

				// Only the first entry is used: its nID is the visible star count and its nValue
				// the icon for each.
				IdAndIntValue value = null;

				if (starData != null && starData.Count > 0)
				{
					value = starData[0];
				}

				for (int i = 0; i < this.starts.Length; i++) {					
					if (value != null && value.nID > i) {	
						
						CommonDesigner.SetObjectVisable (starts[i], true);		
						
						SetIcon(starts[i], value.nValue);
						
					} else {						
						CommonDesigner.SetObjectVisable (starts[i], false);
					}
				}
			}
			
			SetProperty (propertyTag);
			
			// An inactive property greys both its stars and labels.
			SetGray (!bIsActive);

			//设置是下一个能激活的进度
			CommonDesigner.SetObjectVisable(m_uiSpriteNextCanActivive, bIsNext);
			
			if (m_uiOpenEffect != null) {
				// The open effect is always switched off here; RefreshOpenEffect must be called
				// afterwards to show it.
				m_uiOpenEffect.SetActive(false);
			}
		}

		/// <summary>
		/// 刷新开启的特效显示
		/// </summary>
		/// <param name="bIsShow">If set to <c>true</c> b is show.</param>
		public void RefreshOpenEffect(bool bIsShow)
		{
			if (m_uiOpenEffect != null) {
				
				m_uiOpenEffect.SetActive(bIsShow);
			}
		}
	}
}
