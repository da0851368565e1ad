/*
 * Drives one row of an equipment refining property list. Setup stores a slot index, the equipment
 * and one of its properties, then fills the title, value text, progress bars and red point, or
 * shows the empty look through Clear when any input is missing. The Selected setter swaps the
 * selected and unselected roots and redraws the text, which in the selected state previews the
 * gain from one more refining step. Clicks report the slot index through OnClickItemEvt,
 * PlayRefineEffect restarts the effect, and Release unloads it and resets the row for reuse.
 */
using System;

using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	internal class UiEquipRefiningPropertyItem : NGUIPanelBase
	{
		[Tooltip("炼化进度[多个]")]
		public		UISlider[]					progress;
		[Tooltip("炼化标题 [多个]")]
		public		UILabel[]					propTitle;
		[Tooltip("炼化进度值[多个]")]
		public		UILabel[]					progressLabel;

		[Tooltip("选中时的根节点")]
		public		GameObject					selectedRoot;
		[Tooltip("未选中时的根节点")]
		public		GameObject					unselectedRoot;
		[Tooltip("无显示时的根节点")]
		public		GameObject					emptyRoot;
		[Tooltip("炼化特效")]
		public		GameObject					refineEffect;

		/// <summary>
		/// LoadUiEffect and RemoveUiEffect take this flag by ref, so it carries the effect's loaded
		/// state from PlayRefineEffect to Release.
		/// </summary>
		private		bool						fineEffectKey					= false;

		public		Action<int>					OnClickItemEvt;

		private		CEquipItemPropInfo			propInfo;
		private		CEquipItemInfo				equip;
		/// <summary>
		/// -1 marks the row as empty, and both the Selected setter and OnClickItem check it.
		/// </summary>
		private		int							index							= -1;
		private		UiCommonRedPointPanel		aRedPoint;
		private		bool						selected;
		public		bool						Selected
		{
			get { return selected; }
			set
			{
				selected						= value;

				if (index != -1)
				{
					if (selectedRoot != null)
					{
						selectedRoot.SetActive	(selected);
					}

					if (unselectedRoot != null)
					{
						unselectedRoot.SetActive(!selected);
					}
				}
				else
				{
					if (selectedRoot != null)
					{
						selectedRoot.SetActive	(false);
					}

					if (unselectedRoot != null)
					{
						unselectedRoot.SetActive(false);
					}
				}

				// The text is redrawn here because the selected state decides whether the
				// next-step preview is shown.
				if (equip != null && propInfo != null) {
					RefreshPropertyText (equip,propInfo);
				}
			}
		}

		#region base

		public override void Release()
		{
			OnClickItemEvt				= null;
			index						= -1;
			propInfo					= null;
			equip						= null;

			if (refineEffect != null) {
				RemoveUiEffect			(91101179, refineEffect.transform, ref fineEffectKey);
			}

			base.Release				();
		}
		public void Setup(int index, CEquipItemInfo equip, CEquipItemPropInfo propInfo)
		{
			this.index					= index;
			this.propInfo				= propInfo;
			this.equip					= equip;

			// The arguments are stored before this check, but Clear sets index back to -1, so
			// clicks on the emptied row are ignored.
			if (index == -1 || equip == null || propInfo == null)
			{
				Clear					();
				return;
			}
			if (emptyRoot != null)
			{
				emptyRoot.SetActive		(false);
			}
			if (refineEffect != null) {
				refineEffect.SetActive	(false);
			}

			if (propInfo != null)
			{
				RefreshPropertyText			(equip,propInfo);
				ShowQualityProgress			(equip, propInfo);
			}

			// The red point component is fetched once and kept for later Setup calls.
			if (aRedPoint == null)
			{
				aRedPoint					= gameObject.GetComponent<UiCommonRedPointPanel>();
			}

			if (aRedPoint != null)
			{
				aRedPoint.RedPointStateChange(propInfo.RefiningRedPoint);
			}
		}

		private void RefreshPropertyText(CEquipItemInfo equip, CEquipItemPropInfo propInfo)
		{
			PropertyData				aPropertyData	= null;

			if (AData<PropertyData>.Dict.ContainsKey(propInfo.nPropId))
			{
				aPropertyData			= AData<PropertyData>.Dict[propInfo.nPropId];
			}
			if (aPropertyData != null)
			{
				if (propTitle != null && aPropertyData.clt_show != null)
				{
					for (int i = 0; i < propTitle.Length; i++)
					{
						propTitle[i].text	= ToolsForUI.GetColorByQuality(propInfo.nPropQuility, aPropertyData.clt_show);
					}
				}
				// The default text is the bare value, and it is replaced only when the preview
				// below applies.
				string		text			= (string.Empty + propInfo.fPropValue);
				if (Selected)
				{
					CEquipItemPropInfo aItem		= new CEquipItemPropInfo(propInfo);
					aItem.nPropRefining++;
					// The preview works on a copy, so propInfo is left unchanged, and it applies
					// only while the refining count is below the level count; for example, max
					// 100, min 40 and count 6 give a step of RoundToInt(60 / 6) = 10, so the label
					// shows the current value and a gain of 10.
					if (propInfo.nPropRefining < equip.aModelData.equip.refining_color_level_count && aItem.randData != null)
					{
						aItem.fPropValue			+= Mathf.RoundToInt((aItem.randData.propMax - aItem.randData.propMin) / equip.aModelData.equip.refining_color_level_count);
						text		= CTools.GetTextByStrID(90095602,
							ToolsForUI.GetColorByQuality(propInfo.nPropQuility, (int)propInfo.fPropValue + string.Empty),
							(int)(aItem.fPropValue - propInfo.fPropValue) + string.Empty
							);
					}
				}

				for (int i = 0; i < progressLabel.Length; i++)
				{
					progressLabel[i].text	= text;
				}
			}
		}

		public void Clear()
		{
			index							= -1;

			if (selectedRoot != null)
			{
				selectedRoot.SetActive		(false);
			}
			if (unselectedRoot != null)
			{
				unselectedRoot.SetActive	(false);
			}
			if (emptyRoot != null)
			{
				emptyRoot.SetActive			(true);
			}
		}

		[BomberUiMethodEditor]
		private void OnClickItem()
		{
			if (index != -1 && propInfo != null && OnClickItemEvt != null)
			{
				OnClickItemEvt				(index);
			}

		}

		private void ShowQualityProgress(CEquipItemInfo equip, CEquipItemPropInfo propInfo)
		{
			float per 							= 1;
			int aQuality 						= propInfo.nPropRefining;
			if (equip.aModelData.equip.refining_color_level != null)
			{
				// The fill is the refining count over the level count, so 3 of 6 gives 0.5;
				// without refining_color_level data the bars stay full at 1.
				per 							= ((float)aQuality /(float)equip.aModelData.equip.refining_color_level_count);
			}

			if (progress != null)
			{
				for (int i = 0; i < progress.Length; i++)
				{
					progress[i].value			= per;
				}
			}
		}

		public void PlayRefineEffect()
		{
			if (refineEffect != null)
			{
				// Turning the effect off before loading and back on afterward makes it play again
				// from the start.
				refineEffect.SetActive		(false);
				LoadUiEffect				(91101179, refineEffect.transform, ref fineEffectKey);
				refineEffect.SetActive		(true);
			}
		}
		#endregion
	}
}
