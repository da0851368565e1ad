/*
 * Window logic for the guild teaching member list. Open closes the window if it is showing, asks
 * the union logic of the play module given to the constructor for the trainer list, then queues
 * the list window and its row prefab and shows the window.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionTeachMemberListLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/ui_GuildTeach_MemberlistWindow.prefab";
        public const string strMemberPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/GuildTeach_MemberListModel.prefab";

        public UiUnionTeachMemberListLogic(CMoudlePlay _iMoudle)
        {
            this.m_iMoudlePlay = _iMoudle;
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Open()
        {
            if (base.IsShowing)
            {
                this.Close();
            }
            // The trainer list is requested on every Open, before the resources are queued.
            this.m_iMoudlePlay.LogicUnion.GetTranerInfoList();
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/ui_GuildTeach_MemberlistWindow.prefab", TUiResourceType.EUi, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/GuildTeach_MemberListModel.prefab", TUiResourceType.EPanel, false);
            base.Open();
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }
    }
}
