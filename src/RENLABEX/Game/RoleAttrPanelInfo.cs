/*
 * Bundles the UI logic, play module, fight property store and two item strings that a role
 * attribute panel is built from; Dispose nulls most of these references.
 */
using RENLABEX.Ui;

namespace RENLABEX.Game
{
	public class RoleAttrPanelInfo
	{
		public string StrSkillItem;

		public string StrAttrItem;

		public CMoudlePlay MoudlePlay;

		public BomberUiLogicBase UiLogic;

		public CPropertyFightMechanism MechPropertyFight;

		public RoleAttrPanelInfo(BomberUiLogicBase _UiLogic, CMoudlePlay _MoudlePlay, CPropertyFightMechanism _MechPropertyFight, string _StrSkillItem, string _StrAttrItem)
		{
			UiLogic = _UiLogic;
			MoudlePlay = _MoudlePlay;
			StrSkillItem = _StrSkillItem;
			StrAttrItem = _StrAttrItem;
			MechPropertyFight = _MechPropertyFight;
		}

		public void Dispose()
		{
			MechPropertyFight = null;
			MoudlePlay = null;
			StrSkillItem = null;
			UiLogic = null;
		}
	}
}
