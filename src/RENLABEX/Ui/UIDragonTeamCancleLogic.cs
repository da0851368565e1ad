/*
 * Backs a tips popup for a dragon team and sends one of two cancel messages to the server.
 * Open(string) stores the team name for the view and then opens the window, which registers the
 * tips prefab before base.Open loads it. Each UpMsg method builds a message with no fields set and
 * sends it through the play module's network game.
 */
using UnityEngine;
using message;
using RENLABEX.Game;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UIDragonTeamCancleLogic : BomberUiLogicBase
    {
        #region 成员变量

        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_GoldTeam_TipsWindow.prefab";

        public CMoudlePlay MoudlePlay { get; private set; }
        #endregion

        #region 成员构造函数

        public UIDragonTeamCancleLogic(CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }

        #endregion

        #region 接口方法成员

        /// <summary>
        /// 团队名称
        /// </summary>
        public string TeamName { get; set; }

        /// <summary>
        /// 打开界面
        /// </summary>
        /// <param name="strName">团队名称</param>
        public void Open(string strName)
        {
            // The name is set before Open, so it is already in place when the window builds.
            this.TeamName = strName;
            Open();
        }

        #endregion

        #region 成员函数

        public override void Open()
        {
            AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// No field of the message is filled, so TeamName is not part of the request.
        /// </summary>
        public void CancleCreateUpMsg()
        {
            CCancelCreateDragonGroup757 aCancleCreateClass = new CCancelCreateDragonGroup757();
            ATPackage.Instance.SendToServer(aCancleCreateClass, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Same pattern with the other message type; neither method closes the window itself.
        /// </summary>
        public void CancleResponseUpMsg()
        {
            CCancelResp755 aResponseClass = new CCancelResp755();
            ATPackage.Instance.SendToServer(aResponseClass, MoudlePlay.Master.NetGame);
        }


        #endregion
    }
}
