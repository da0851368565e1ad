/*
 * Tips popup for a single door, placed at the roll-message window level. ShowTips makes the view
 * visible and passes the door and position to EventShowEightDoorTips when a handler is attached;
 * HideTips only hides the view.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	public class UiEightDoorTipsLogic : BomberUiLogicBase
	{
		public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/BaGuaMain_TipsModel.prefab";
		readonly CMoudlePlay m_iMoudlePlay;
		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_RollMsg;
		}
		public CMoudlePlay MoudlePlay
		{
			get { return m_iMoudlePlay; }
		}

		public delegate void DelegateShowEightDoorTips(DoorInfo door, Vector3 v3Pos);
		public DelegateShowEightDoorTips EventShowEightDoorTips;

		public UiEightDoorTipsLogic(CMoudlePlay moudlePlay)
        {
			m_iMoudlePlay = moudlePlay;
		}
        public override void Open()
        {
			// Reopening while already shown closes first, so the prefab is queued and opened from
			// a closed state each time.
			if (this.IsShowing)
			{
				this.Close();
			}
			AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
			base.Open();
		}
        public override void Close()
        {
            base.Close();
        }
		public void ShowTips(DoorInfo door, Vector3 v3Pos)
		{
			this.SetVisible(true);
            if (EventShowEightDoorTips != null)
            {
                EventShowEightDoorTips(door, v3Pos);
            }
		}
		public void HideTips()
		{
			this.SetVisible(false);
		}

    }
}
