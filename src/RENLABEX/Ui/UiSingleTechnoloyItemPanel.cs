/*
 * Shows one technology entry as a clickable toggle row. SetData registers the click handler,
 * stores the info, draws it through RefreshUi and resets the toggle to unselected. A click passes
 * the stored info to OnItemClick, so the owner must assign that callback before clicks do
 * anything. ShowLevelUp and Release drive the level-up effect.
 */
using System;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	public class UiSingleTechnoloyItemPanel:NGUIPanelBase {

		[SerializeField]
		[Header("科技名称")]
		private UILabel tec_name;

		[SerializeField]
		[Header("科技等级")]
		private UILabel tec_level;

		[SerializeField]
		[Header("科技图片")]
		private RenlabexUISprite tec_Icon;

		[SerializeField]
		[Header("会长推荐标志")]
		private GameObject tec_notice;

		[SerializeField]
		[Header("红点儿")]
		private GameObject tec_redpoint;

		[SerializeField]
		[Header("点击Toggle")]
		private UIToggle tec_switch;

		[SerializeField]
		[Header( "升级特效" )]
		private UiEffectLoadPanel m_uiLevelupEffect;

		public SingleTechnologyInfo Item_Info;//该科技信息

		/// <summary>
		/// Called with Item_Info when the toggle is clicked; while this is null, clicks are
		/// ignored.
		/// </summary>
		public Action<SingleTechnologyInfo> OnItemClick;


		/// <summary>
		/// Item_Info must be set before RefreshUi, which returns early on null. The click handler
		/// reads Item_Info at click time, so registering it first is harmless.
		/// </summary>
		public void SetData(SingleTechnologyInfo _theInfo){

			if(tec_switch !=null){
				ToolsForUI.AddClickEvent(tec_switch.gameObject, OnClickSelfItem);
			}

			Item_Info = _theInfo;

			RefreshUi ();//刷新UI；

			SetSelectState(false);
		}

		public void RefreshUi(){//刷新UI元素
			if (Item_Info == null) {
				return;
			}

			SetUIlabel (tec_name, Item_Info.m_technology_name);//设置名字

			SetIcon (tec_Icon, Item_Info.m_iconPath, null, false);//设置图标数据

			// Gray needs both conditions. For example, level 2 with isCanStudy false is not gray
			// and gets the level text.
			bool isGray = (!Item_Info.isCanStudy && Item_Info.m_level==0);//判断图片是否置灰

			if(tec_Icon !=null){
				tec_Icon.gray=isGray;
			}

			string tempLevelText = string.Empty;

			// The three texts exclude each other. Gray wins over level 0, and any level above zero
			// is passed as a string argument to the formatted text.
			if (isGray) {
				tempLevelText = CTools.GetTextByStrID (90161149);//会长尚未开启 无法学习

			} else if (Item_Info.m_level == 0) {
				tempLevelText = CTools.GetTextByStrID (90161148);//尚未学习科技

			} else {
				tempLevelText = CTools.GetTextByStrID (90096443,Item_Info.m_level.ToString());//具体科技等级描述
			}

			SetUIlabel (tec_level, tempLevelText);//设置等级文字文字显示

			// Both the notice mark and the red point are hidden on every refresh, whatever the
			// info holds.
			CTools.SetActive (tec_notice, false);

			CTools.SetActive (tec_redpoint, false);

		}

		public void SetSelectState(bool isSelect){
			if(tec_switch !=null){

				tec_switch.Set (isSelect);

			}
		}

		public void ShowLevelUp()
		{
			if( null != m_uiLevelupEffect )
				m_uiLevelupEffect.SetActive( true );
		}


		public override void Release ()
		{
			// After this, RefreshUi returns early and a click would pass null to OnItemClick.
			Item_Info = null;

			if( null != m_uiLevelupEffect )
				m_uiLevelupEffect.Release();

			base.Release ();
		}

		#region private opreations

		private void SetUIlabel(UILabel m_label,string _msg){
			// A null message keeps the label's previous text instead of blanking it.
			if(m_label != null && _msg != null){
				m_label.text = _msg;
			}
		}

		private void OnClickSelfItem(GameObject go){
			if(OnItemClick !=null){
				OnItemClick(Item_Info);
			}
		}
		#endregion
	}
}
