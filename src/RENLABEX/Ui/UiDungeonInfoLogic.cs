/*
 * Shows the detail window for one dungeon and guides the player to its entrance.
 * OpenWithDungeonInfo stores the dungeon, the play module and the window level, then opens; Open
 * does nothing without dungeon data and registers the handler for response 167. FindWay sends
 * request 166 with the dungeon id. The 167 reply path-finds the player's controller to the
 * returned position, then closes the item message box and this window. Close restores the default
 * level, clears the dungeon and unregisters the handler, so each reopen needs OpenWithDungeonInfo
 * again.
 */
using RENLABEX.Game;
using UnityEngine;
using message;
using RENLABEX.Data;
using System.Collections.Generic;
using RENLABEX.Net;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 副本信息界面
    /// </summary>
    public class UiDungeonInfoLogic : BomberUiLogicBase
    {
        private const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongDetailWindow/ui_DigongDetailWindow.prefab";
        private UiDungeonSelectLogic.DungeonData m_aDungeonInfo;

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiDungeonSelectLogic.DungeonData DungeonInfo
        {
            get { return m_aDungeonInfo; }
        }

        private E_UIWindow_Level m_eWindowLevel = E_UIWindow_Level.E_UIWindow_Level_PopUI;

        public override E_UIWindow_Level UIWindowLevel()
        {
            return m_eWindowLevel;
        }

        /// <summary>
        /// 南瓜传送门ID
        /// </summary>
        public int NPortalItemId
        {
            get { return 50000021; }
        }

        public override void Open()
        {
            if (m_aDungeonInfo == null)
            {
                return;
            }

            AddNeedResources(const_strUiPath, TUiResourceType.EUi, false);

            // Registered here and unregistered in Close, so the reply handler lives only as long
            // as the window stays open.
            ATPackage.Instance.RegistResponseCallback<SDungeonEntryPosMsg167>(167, OnReceive);

            base.Open();
        }

        private void OnReceive(SDungeonEntryPosMsg167 _aGameData)
        {
            // A worldId of -1 skips path-finding but still closes the windows. Otherwise the
            // reply's pos.x and pos.y become the target's x and z, with y set to 0.
            if (_aGameData.worldId != -1)
            {
                if (m_iMoudlePlay != null && m_iMoudlePlay.World.SelfController != null)
                {
                    if (m_aDungeonInfo != null && m_aDungeonInfo.aDungeonData != null)
                    {
                        CSPFindPath aPath = new CSPFindPath(_aGameData.worldId, E_FindPathLevel.User, new UnityEngine.Vector3(_aGameData.pos.x, 0, _aGameData.pos.y));
                        m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, new object[] { aPath });
                    }
                }
            }

            CloseMessageAndMe();
        }

        /// <summary>
        /// 使用给定的副本信息打开界面
        /// </summary>
        /// <param name="iMoudlePlay"></param>
        /// <param name="aDungeonInfo"></param>
        public void OpenWithDungeonInfo(CMoudlePlay iMoudlePlay, UiDungeonSelectLogic.DungeonData aDungeonInfo, E_UIWindow_Level eWindowLevel = E_UIWindow_Level.E_UIWindow_Level_PopUI)
        {
            m_eWindowLevel = eWindowLevel;

            m_iMoudlePlay = iMoudlePlay;

            m_aDungeonInfo = aDungeonInfo;

            Open();
        }

        public override void Close()
        {
            m_eWindowLevel = E_UIWindow_Level.E_UIWindow_Level_PopUI;

            m_aDungeonInfo = null;

            ATPackage.Instance.UnregistResponseCallBack<SDungeonEntryPosMsg167>(167, OnReceive);

            base.Close();
        }

        /// <summary>
        /// 展示传送确认框
        /// </summary>
        /// <param name="EventLeftCallBack"></param>
        /// <param name="EventRightCallBack"></param>
        public void OpenDungeonAskBox(UiMessageBoxWithItemLogic.DelegateBtnCallback EventLeftCallBack, UiMessageBoxWithItemLogic.DelegateBtnCallback EventRightCallBack)
        {
            // Builds a confirm box showing one portal item needed against the player's count
            // ignoring bind. The left callback goes on the cancel button and the right callback on
            // the OK button. Without the play module or dungeon data, nothing is shown.
            if (m_iMoudlePlay != null && m_aDungeonInfo != null && m_aDungeonInfo.aDungeonData != null)
            {
                List<UiMessageBoxWithItemLogic.ItemDisplayInfo> itemDisplayInfos = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();
                itemDisplayInfos.Add(new UiMessageBoxWithItemLogic.ItemDisplayInfo()
                 {
                     aItem = ItemBaseData.Dict[NPortalItemId],
                     eShowType = UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn,
                     nNeed = 1,
                     nOwn = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(NPortalItemId)
                 });

                UiMessageBoxWithItemLogic.BtnDesc aCancelInfo = new UiMessageBoxWithItemLogic.BtnDesc() { strBtnText = TxtData.Dict[90090099].Txt, EventCallback = EventLeftCallBack };
                UiMessageBoxWithItemLogic.BtnDesc aOKInfo = new UiMessageBoxWithItemLogic.BtnDesc() { strBtnText = TxtData.Dict[90090088].Txt, EventCallback = EventRightCallBack };

                string textBox = CTools.GetTextByStrID(90091317);
                if (!string.IsNullOrEmpty(textBox) && null != m_aDungeonInfo.aDungeonData && null != m_aDungeonInfo.aDungeonData.strName)
                {
                    // The dungeon name fills the message text.
                    textBox = string.Format(textBox, m_aDungeonInfo.aDungeonData.strName);
                }

                string aTitle = CTools.GetTextByStrID(90090151);
                string aLeftBtnTxt = CTools.GetTextByStrID(90090087);
                m_iMoudlePlay.ShowMessageWithItems_String(aTitle, textBox, aLeftBtnTxt, itemDisplayInfos.ToArray(), aOKInfo, aCancelInfo);
            }
        }


        public void FindWay()
        {
            CRequestDungeonEntryPosMsg166 aMsg = new CRequestDungeonEntryPosMsg166();
            // Relies on OpenWithDungeonInfo having set the dungeon and play module; the server's
            // reply arrives in OnReceive.
            aMsg.dungeonId = m_aDungeonInfo.aDungeonData.iId;

            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame, null);
        }

        private void CloseMessageAndMe()
        {
            // This window closes only when the message-box logic exists; without it, both stay as
            // they are.
            if (m_iMoudlePlay != null && m_iMoudlePlay.MessageBoxWithItemLogic != null)
            {
                m_iMoudlePlay.MessageBoxWithItemLogic.Close();
                Close();
            }
        }
    }
}
