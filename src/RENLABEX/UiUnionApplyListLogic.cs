/*
 * Opens the union application-list window and routes menu actions for one applicant. Open closes a
 * showing instance, registers the window prefab as EUi and the list-item prefab as EPanel, sends
 * the apply-list request through LogicUnion, then calls base.Open. OnOpenApplyListMenuList turns
 * an application into a MenuListInfo and opens the shared menu list, whose chosen item comes back
 * to OnClickMenuListItem and is passed on to ExecuteAction.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Ui;

namespace RENLABEX
{
    public class UiUnionApplyListLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Set only by the constructor; Open and OnOpenApplyListMenuList use it without a null
        /// check.
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;
        private const string const_strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ui_Union_DisposeApplyWindow.prefab";
        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionDisposeApply_ApplylistModel.prefab";

        public UiUnionApplyListLogic(CMoudlePlay aMoudlePlay)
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
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ui_Union_DisposeApplyWindow.prefab", TUiResourceType.EUi, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionDisposeApply_ApplylistModel.prefab", TUiResourceType.EPanel, false);
            // The list is requested on every Open, before base.Open.
            this.m_aMoudlePlay.LogicUnion.SendRequestUnionApplyList();
            base.Open();
        }

        public void OnOpenApplyListMenuList(CUnionApplyInfo applyInfo)
        {
            if (applyInfo != null)
            {
                // The constructor fills id, name and power; the next lines overwrite career, sex,
                // level and peak level from the application.
                MenuListInfo info = new MenuListInfo(applyInfo.RoleId, applyInfo.RoleName, applyInfo.RolePower, 0, null, 0, 0, 0, E_Sex.E_Sex_Boy, 0, 0);
                info.nCarrer = applyInfo.RoleCareer;
                info.eSex = (E_Sex) applyInfo.RoleSex;
                info.LevelNum = applyInfo.RoleLvl;
                info.PeakLevel = applyInfo.RolePeakLvl;
                // Buttons are added to info by reference before the menu is opened with it.
                this.MoudlePlay.UiMenuListLogic.GetGeneralButtonMenuList(ref info, true);
                this.MoudlePlay.UiMenuListLogic.OpenMenuList(info, new Action<E_MenuButtonListItemType>(this.OnClickMenuListItem));
            }
        }

        private void OnClickMenuListItem(E_MenuButtonListItemType eMenuItemType)
        {
            // A null module makes the click do nothing.
            if (this.MoudlePlay != null)
            {
                this.MoudlePlay.UiMenuListLogic.ExecuteAction(eMenuItemType);
            }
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
