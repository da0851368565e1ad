/*
 * Logic for the common activity window and its buttons. Open does nothing when the window is
 * already showing or the operate-activity logic has no general activity data, and it picks the
 * larger holiday prefab when the template's if_holi equals 1. Button clicks go through
 * GotoActivity, which dispatches on the button's jump type to a menu-table lookup, a direct UI
 * open, or path-finding for the player's own character.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiGeneralActivityLogic : BomberUiLogicBase
    {
        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainIconWindow/ui_MainIcon_CommonWindow.prefab";
        public const string strUiPathBig = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainIconWindow/ui_MainIcon_CommonWindow_Dajiri.prefab";

        //! world引用
        public CMoudlePlay MoudlePlay { get; private set; }
        //! 底层通用活动数据
        public CLogicOperateActivity.CGeneralActivityInfo ActivityData { get { return MoudlePlay.LogicOperateActivity.GeneralActivityInfo; } }

        //! 设置模型数据
        public UiGeneralActivityLogic(CMoudlePlay aMoudlePlay)
        {
            this.MoudlePlay = aMoudlePlay;
        }

        //! 打开窗口
        public override void Open()
        {
            if (IsShowing == true)
                return;

            if (this.ActivityData == null)
                return;

            // 设置表
            if (this.ActivityData.TemplateData.if_holi == 1)
                AddNeedResources(strUiPathBig, TUiResourceType.EUi, false);
            else
                AddNeedResources(strUiPath, TUiResourceType.EUi, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();

        }

        /// <summary>
        /// 通用活动按钮点击处理
        /// </summary>
        public void GotoActivity(GeneralActivityButtonData buttonData)
        {
            // Jump types other than the three handled cases do nothing.
            switch (buttonData.button_type.eActivityJumpType)
            {
                case GeneralActivityButtonData.E_GeneralActivityJumpType.Function:
                    {
                        // For Function, par1 is a menu button ID resolved through OnClickGoWindow.
                        OnClickGoWindow(buttonData.button_type.par1);
                    }
                    break;
                case GeneralActivityButtonData.E_GeneralActivityJumpType.UiJump:
                    {
                        // For UiJump, par1 is cast directly to the UI type, and par2 and par3 are
                        // its parameters.
                        MoudlePlay.OpenUiForType((E_UIForType)buttonData.button_type.par1, buttonData.button_type.par2, buttonData.button_type.par3);
                    }
                    break;
                case GeneralActivityButtonData.E_GeneralActivityJumpType.WayFinding:
                    {
                        // For WayFinding, par2 to par4 form the target position and par1 goes to
                        // the path request as its first argument. The request is applied to the
                        // world's self controller as a user-level find-path control.
                        Vector3 tarPos = new Vector3(buttonData.button_type.par2, buttonData.button_type.par3, buttonData.button_type.par4);
                        CSPFindPath aPath = new CSPFindPath(buttonData.button_type.par1, E_FindPathLevel.User, tarPos);
                        MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aPath);
                    }
                    break;
            }
        }

        /// <summary>
        /// 打开系统公告界面
        /// </summary>
        public void OpenSystemNotice()
        {
            if (CGameMaster.Instance.UIRegisterNoticeLogic != null)
            {
                CGameMaster.Instance.UIRegisterNoticeLogic.OpenRegisterNotice();
            }
        }

        /// <summary>
        /// 按钮点击响应
        /// </summary>
        public void OnClickGoWindow(int functionId)
        {
            MeunButtonData btnData = null;
            // TryGetValue leaves btnData null for an unknown ID, and the check below then skips
            // the open, so an unknown ID is silently ignored.
            AData<MeunButtonData>.Dict.TryGetValue(functionId, out btnData);

            if (MoudlePlay != null && btnData != null && btnData.go_serial != null)
            {
                MoudlePlay.OpenUiForType(btnData.go_serial.eToUiType, btnData.go_serial.nPara1, btnData.go_serial.nPara2);
            }
        }
    }
}
