/*
 * One cell in the help-request list. SetData fills the title, head icon, name and item description
 * from a NewMouthCardHelpInfo and stores a callback. The help button calls that callback with the
 * request's helpID and the info's spriteId, which the list designer compares with the player's own
 * role ID. Release clears the stored info, item and callback.
 */
using UnityEngine;
using System;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;
using RENLABEX.Engine;

namespace RENLABEX
{
	namespace Ui
	{
		public class UiNewMouthCardHelpItemPanel : NGUIPanelBase
		{
			[SerializeField]
			[TooltipAttribute("头衔图片")]
			public UISprite m_sprTitle;
			[SerializeField]
			[TooltipAttribute("头像")]
			public RenlabexUISprite m_sprHeadIcon;
			[SerializeField]
			[TooltipAttribute("角色名字")]
			public UILabel m_labName;
			[SerializeField]
			[TooltipAttribute("介绍")]
			public UILabel m_labDesc;
			[SerializeField]
			[TooltipAttribute("助力按钮")]
			public GameObject m_objOK;
			
			/// <summary>
			/// Set by SetData and cleared by Release; while it is null, clicks do nothing.
			/// </summary>
			Action<int, int> EventSkillUse;

			NewMouthCardHelpInfo m_info = null;
			ItemBaseData Itemdata;

			public override void Init ()
			{
				ToolsForUI.AddClickEvent (m_objOK, OnClickUse);
				base.Init();
			}

			public override void Release ()
			{
				Itemdata = null;
				EventSkillUse = null;
				m_info = null;
				base.Release ();
			}

			void OnClickUse(GameObject go)
			{
				if (EventSkillUse != null) {
					EventSkillUse (m_info.helpID, m_info.info.spriteId);
				}
			}

			public void SetData(NewMouthCardHelpInfo _info, Action<int,int> _action)
			{
				m_info = _info;
				// For null info the method returns before storing the callback, and the widgets
				// keep their earlier content.
				if (m_info == null) {
					
					return;
				}
				EventSkillUse = _action;
				SetHonorIconByID (m_sprTitle, m_info.info.camp, m_info.info.careerId);

				RoleBase roleData;
				if (RoleBase.Dict.TryGetValue (m_info.info.careerId, out roleData)) {
					// The head icon is taken from the career's RoleBase row and picked by the
					// info's sex value, and is set only when that career is found.
					SetIcon (m_sprHeadIcon, roleData.GetHeadIconBySex ((E_Sex)m_info.info.sex),null,false);
				}
				if (m_labName != null) {
					m_labName.text = CTools.GetTextByStrID(90201066, m_info.info.roleName);
				}
				if (m_labDesc != null) {
					// The item lookup runs only when the description label exists, and an item
					// missing from the table leaves the old text.
					Itemdata = null;
					if (ItemBaseData.Dict.TryGetValue(m_info.itemID, out Itemdata)) {
						m_labDesc.text = CTools.GetTextByStrID(90201067, Itemdata.name);
					}
				}
			}
		}
	}
}
