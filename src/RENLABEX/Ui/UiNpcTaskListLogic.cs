/*
 * Drives the NPC selection window. Open(list, type) stores the caller's sprite list and sprite
 * type for the view to read, then loads the selection prefab and the per-NPC button prefab before
 * the base open. Choosing an NPC goes through TaskNpc to the play module's NPC logic.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using UnityEngine;
using message;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
	public class UiNpcTaskListLogic:BomberUiLogicBase
	{
		public List<CSprite> arrNpcSprite
		{
			get{
				return m_arrNpcSprite;
			}
		}

		public static string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InteractionButtonWindow/ui_NPCTalkSelect.prefab";
		public static string const_StrbuttonPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InteractionButtonWindow/NPCTalkSelect_NPCmodel.prefab";

		CMoudlePlay m_aMoudlePlay;

		public CMoudlePlay MoudlePlay 
		{ 
			get 
			{
				return m_aMoudlePlay;
			}
		}

		CSprite.ESpriteType m_eSpriteType;

		private List<CSprite> m_arrNpcSprite = new List<CSprite>();

		public UiNpcTaskListLogic (CMoudlePlay aMoudlePlay)
		{
			m_aMoudlePlay = aMoudlePlay;
		}
		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_MainUI ;
		}
		public CSprite.ESpriteType eSpriteType
		{
			get
			{
				return m_eSpriteType;
			}
		}
		public void Open(List<CSprite> Arr,CSprite.ESpriteType SpriteType = CSprite.ESpriteType.None)
		{
			// The list reference is stored, not copied, so later changes the caller makes to that
			// list show up here.
			m_arrNpcSprite = Arr;
			m_eSpriteType = SpriteType;
			Open();
		}
		public override void Open()
		{
			AddNeedResources(const_StrUiPath,TUiResourceType.EUi,false);
			AddNeedResources(const_StrbuttonPath,TUiResourceType.EPanel,false);
			base.Open();
		}
		public void TaskNpc(CNpcSprite npcsp)
		{
			// Without a play module the choice is ignored.
			if(m_aMoudlePlay != null)
			{
				m_aMoudlePlay.LogicNpc.NpcTask(npcsp);
			}
		}
		public override void Close ()
		{
			base.Close ();
		}
	}
}
