/*
 * Shows one CArmItemInfo as a bag cell, with its icon, quality frame, tag text, level label and a
 * check mark for selection. SetItem either fills these widgets from the item or blanks them when
 * there is no item or model data. It then sets Selected from the bInArmBag flag and turns off the
 * UIToggle on the first child through Reset. Init sends clicks on that first child to OnClickItem,
 * which raises the owner's two callbacks only while an item is bound. Release clears the item, the
 * callbacks, the selection flag and the toggle so the panel can be bound again.
 */
using UnityEngine;
using System;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiSkillArmBagItemPanel : NGUIPanelBase
	{
		
		[SerializeField ]
		[Tooltip ("物品图标")]
		public UISprite				itemIcon;
		[SerializeField ]
		[Tooltip ("物品品质框")]
		public UISprite				itemQuality;
		[SerializeField ]
		[Tooltip ("选中时显示的对号")]
		public GameObject				selectedObj;
		[SerializeField ]
		[Tooltip ("选中时显示的外框")]
		public GameObject				selectedFram;
		[SerializeField ]
		[Tooltip ("物品阶数")]
		public UILabel				itemStageNum;
		
		[SerializeField]
		[Header ("特效")]
		private GameObject m_uiEffect;
		[SerializeField ]
		[Tooltip ("物品标签")]
		public UILabel				itemTag;
		[SerializeField]
		[Tooltip ("升级箭头")]
		public UISprite				levelUpIcon;
		
		/// <summary>
		/// Found lazily on the same GameObject; while it is null the getter calls GetComponent
		/// again on every access.
		/// </summary>
		private UiCommonRedPointPanel m_aCommonRedPoint;
		public UiCommonRedPointPanel GetCommonRedPoint
		{
			get{
				if(m_aCommonRedPoint == null)
				{
					m_aCommonRedPoint = gameObject.GetComponent<UiCommonRedPointPanel>();
				}
				return m_aCommonRedPoint;
			}
		}
		
		private CArmItemInfo m_armInfo;

		
		public CArmItemInfo ArmItemInfo
		{
			get{ return m_armInfo;}
		}

		/// <summary>
		/// Set by the owner and receives the bound item data; OnClickItemPanelEvt below receives
		/// this panel instead. Release clears both.
		/// </summary>
		public Action<CArmItemInfo> OnClickEvt;

		public Action<UiSkillArmBagItemPanel> OnClickItemPanelEvt;
		
		
		/// <summary>
		/// Needs at least one child: the click is hooked on child 0, the same child whose UIToggle
		/// Reset clears.
		/// </summary>
		public override void Init ()
		{
			
			ToolsForUI.AddClickEvent (gameObject.transform.GetChild(0).gameObject,this.OnClickItem);
			
			base.Init ();
		}
		
		public override void Release ()
		{
			m_armInfo = null;
			OnClickEvt = null;
			OnClickItemPanelEvt = null;
			// Writes the backing field, not the property, so selectedObj's visibility is not
			// changed here.
			selected = false;
			Reset();
			base.Release ();
		}
		
		public void Reset()
		{
			UIToggle tmp = gameObject.transform.GetChild(0).GetComponent<UIToggle>();
			if(tmp !=null)
			{
				tmp.Set(false);
			}
		}
		
		
		/// <summary>
		/// With a null info or null AModelData the cell shows as empty: icon hidden, quality frame
		/// set to quality 1, both labels hidden, unselected. The level-up arrow is hidden in both
		/// cases.
		/// </summary>
		public void SetItem(CArmItemInfo info,bool bInArmBag = false)
		{
			m_armInfo = info;
			if(levelUpIcon != null)
			{
				CommonDesigner.SetObjectVisable(levelUpIcon,false);
			}
			if(info != null && info.AModelData != null)
			{
				if(itemIcon != null)
				{
					itemIcon.gameObject.SetActive(true);
					SetIcon(itemIcon ,info.AModelData.icon); 
				}
				
				if(itemQuality != null)
				{
					SetQualityIcon(itemQuality , info.nQuality);
				}
				
				if(itemTag != null)
				{
					CommonDesigner.SetObjectVisable(itemTag,true);
					itemTag.text = info.ArmGadData.TagName;
				}
				
				if(itemStageNum != null)
				{
					CommonDesigner.SetObjectVisable(itemStageNum,true);
					// For example, an nLevel of 3 shows "Lv.3".
					itemStageNum.text = "Lv."+info.nLevel.ToString();
				}
				
				// True marks the cell selected and shows selectedObj; selectedFram is not touched
				// anywhere in this method.
				if(bInArmBag)
				{
					if(levelUpIcon != null)
					{
						CommonDesigner.SetObjectVisable(levelUpIcon,false);
					}
					
					Selected = true;
				}
				else
				{
					Selected = false;
				}
				
				
			}
			else
			{
				if(itemIcon != null)
				{
					itemIcon.gameObject.SetActive(false);
				}
				
				if(itemQuality != null)
				{
					SetQualityIcon(itemQuality,1);
				}
				
				if(itemStageNum != null)
				{
					CommonDesigner.SetObjectVisable(itemStageNum,false);
				}
				
				if(itemTag != null)
				{
					CommonDesigner.SetObjectVisable(itemTag,false);
				}
				
				Selected = false;
				
			}
			
			// Runs in both branches, so the first child's toggle is always off after binding.
			// Selection shows only through selectedObj.
			Reset ();
			
		}
		
		private bool selected;
		/// <summary>
		/// The setter stores the flag and shows or hides selectedObj, so assigning through the
		/// property keeps the two in step.
		/// </summary>
		public bool Selected
		{
			get
			{
				return selected;
			}
			set
			{
				selected = value;
				CommonDesigner.SetObjectVisable(selectedObj,selected);
			}
		}

		/// <summary>
		/// A click on an empty cell does nothing. When an item is bound, OnClickEvt fires before
		/// OnClickItemPanelEvt.
		/// </summary>
		private void OnClickItem (GameObject go)
		{
			if(OnClickEvt != null && m_armInfo != null)
			{
				OnClickEvt(m_armInfo);
			}

			if(OnClickItemPanelEvt != null && m_armInfo != null)
			{
				OnClickItemPanelEvt(this);
			}
			
		}
		
		
	}
}
