/*
 * Opens the union invitation window: Open closes a showing instance, registers the window prefab
 * as EUi and the invite-list item prefab as EPanel, then calls base.Open. The module passed to the
 * constructor is exposed through MoudlePlay.
 */
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX
{
    public class UiUnionInvitationListLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_aMoudlePlay;
        private const string const_strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionInviteWindow/ui_UnionInviteWindow.prefab";
        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionInviteWindow/UnionInviteWindow_InviteList.prefab";
        /// <summary>
        /// A plain field, not an event, so assigning it replaces every handler already attached.
        /// </summary>
        public DelegateOpenMenuButtonList EventOpenUnionOtherInfo;

        public delegate void DelegateOpenMenuButtonList(CUnionInvitationInfo cInvitationInfo);

        public UiUnionInvitationListLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public override void Close()
        {
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        public override void Open()
        {
            if (base.IsShowing)
            {
                this.Close();
            }
            // These literals equal const_strPath and const_strItemPath.
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionInviteWindow/ui_UnionInviteWindow.prefab", TUiResourceType.EUi, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionInviteWindow/UnionInviteWindow_InviteList.prefab", TUiResourceType.EPanel, false);
            base.Open();
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_aMoudlePlay;
            }
        }
    }
}
