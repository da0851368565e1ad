/*
 * Shows the parkour revive window with the killer's name and closes it when the local player is
 * revived. Open(killerName) subscribes SelfRelive to the fight logic's dead-or-relive event,
 * stores the name and queues the prefab. SendReliveMsg sends a revive request of the chosen type.
 * SelfRelive closes the window only on a true value, and Close removes the subscription.
 */
using message;
using RENLABEX.Net;
using Game = RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiParkourReliveLogic : BomberUiLogicBase
    {
        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ParkourWindow/ui_Parkou_Resurrectionwindow.prefab";//复活界面路径

        public Game.CMoudlePlay MoudlePlay { get; private set; }

        public UiParkourReliveLogic(Game.CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }

        public string KillerName { get; private set; }

        /// <summary>
        /// 给复活界面传递参数
        /// </summary>
        /// <param name="killerName"></param>
        public void Open(string killerName)
        {
            // Remove then add keeps a single subscription even if this runs while the window is
            // already open.
            MoudlePlay.FightLogic.EventSelfDeadOrRelive -= SelfRelive;
            MoudlePlay.FightLogic.EventSelfDeadOrRelive += SelfRelive;
            // The name is updated even when the window is already showing, because the
            // parameterless Open then returns without reloading.
            this.KillerName = killerName;
            Open();
        }

        public override void Open()
        {
            if (IsShowing) return;
            AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            MoudlePlay.FightLogic.EventSelfDeadOrRelive -= SelfRelive;
            base.Close();
        }

        /// <summary>
        /// 发送复活协议
        /// </summary>
        /// <param name="eType"></param>
        public void SendReliveMsg(T_ReliveType eType)
        {
            CRoleReliveMsg39 reliMsg = new CRoleReliveMsg39();
            // The revive type is sent as its integer value.
            reliMsg.reliveType = (int)eType;
            ATPackage.Instance.SendToServer(reliMsg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 复活成功时关闭界面
        /// </summary>
        /// <param name="bRelive"></param>
        void SelfRelive(bool bRelive)
        {
            // A false value leaves the window open.
            if (bRelive)
                Close();
        }
    }
}
