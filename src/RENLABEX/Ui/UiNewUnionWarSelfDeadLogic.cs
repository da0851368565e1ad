/*
 * Window logic for the screen shown when the local player dies in union war. Open(string) records
 * the killer's name for display; the base Open loads the prefab unless the window is already
 * showing. SendReliveMsg sends a revive request over the play module's network game, and Close
 * clears the killer name.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 军团战战中自己死亡，控制自己复活逻辑
    /// </summary>
    public class UiNewUnionWarSelfDeadLogic:BomberUiLogicBase
    {
        /// <summary>
        /// 主窗口路径
        /// </summary>
        private const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionBattlefieldResurrectionWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public string KillerName { get { return m_killerName; } }
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        /// <summary>
        /// Converts the configured resurrection delay from milliseconds to whole seconds by integer
        /// division, so 10500 becomes 10.
        /// </summary>
        public int DeathCD { get { return NewUnionWarConfigData.GetData().resurrection_cd / 1000; } }
        /// <summary>
        /// 击杀该角色的玩家名称
        /// </summary>
        private string m_killerName = string.Empty;

        public UiNewUnionWarSelfDeadLogic(CMoudlePlay aCMoudlePlay) 
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        public void Open(string killerName)
        {
            // The name is stored even when the window is already showing; Open then returns early,
            // so the visible window keeps running with the new name.
            m_killerName = killerName;
            Open();
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                return;
            }

            AddNeedResources(strMainPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }
      
        /// <summary>
        /// Requests a revive of the RELIVE_BY_BTL type; the message is sent through the play
        /// module's master network game connection.
        /// </summary>
        public void SendReliveMsg()
        {
            CRoleReliveMsg39 msg = new CRoleReliveMsg39();
            msg.reliveType = (int)ERoleReliveType.RELIVE_BY_BTL;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            m_killerName = string.Empty;
            base.Close();
        }
    }
}
