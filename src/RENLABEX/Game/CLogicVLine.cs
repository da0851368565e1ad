/*
 * Keeps the client's view of the current world's lines: the line the player is on, its state, and
 * the state of every line. Create registers four server-message handlers and Release removes the
 * same four, so the two calls must be paired. Incoming messages overwrite the stored fields and
 * then fire the matching delegate so listeners can redraw. SendVLineInfo asks for the line list,
 * and SenCSwitchVLine asks to move to another line after local checks. A switch-start message from
 * the server clears the world's sprites.
 */
using System.Collections.Generic;

using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Net;

using LiteCommon;
using LiteExtra;

using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// V线
    /// </summary>
    public class CLogicVLine : CLogicBase
    {
        private CMoudlePlay m_aMoudlePlay = null;
		//v线线路信息
        public List<int> m_listLineStates = new List<int>();
        public CMoudlePlay MoudlePlay{
            get { return m_aMoudlePlay; }
        }

        public CLogicVLine(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        public override void Create()
        {
            // Handlers are registered before base.Create runs, and each protocol id is paired with
            // one handler.
            ATPackage.Instance.RegistResponseCallback<message.SEnterVLineMsg1318>((int)ProtocolId.Server.SEnterVLineMsg1318, EnterVLineMsg1318);
            ATPackage.Instance.RegistResponseCallback<message.SVLineInfoMsg1317>((int)ProtocolId.Server.SVLineInfoMsg1317, VLineInfoMsg1317);
            ATPackage.Instance.RegistResponseCallback<message.BUpdateCurrVLineStateMsg1339>((int)ProtocolId.Server.BUpdateCurrVLineStateMsg1339, UpdateCurrVLineStateMsg1339);
            ATPackage.Instance.RegistResponseCallback<message.SStartSwitchVLineMsg1354>((int)ProtocolId.Server.SStartSwitchVLineMsg1354, StartSwitchVLineMsg1354);
            base.Create();
        }

        public override void Release()
        {
            // Uses the same ids and method groups as Create, so each registration is removed.
            ATPackage.Instance.UnregistResponseCallBack<message.SEnterVLineMsg1318>((int)ProtocolId.Server.SEnterVLineMsg1318, EnterVLineMsg1318);
            ATPackage.Instance.UnregistResponseCallBack<message.SVLineInfoMsg1317>((int)ProtocolId.Server.SVLineInfoMsg1317, VLineInfoMsg1317);
            ATPackage.Instance.UnregistResponseCallBack<message.BUpdateCurrVLineStateMsg1339>((int)ProtocolId.Server.BUpdateCurrVLineStateMsg1339, UpdateCurrVLineStateMsg1339);
            ATPackage.Instance.UnregistResponseCallBack<message.SStartSwitchVLineMsg1354>((int)ProtocolId.Server.SStartSwitchVLineMsg1354, StartSwitchVLineMsg1354);
            base.Release();
        }

        /// <summary>
        /// 服务器推送
        /// 开始切线监测
        /// </summary>
        /// <param name="obj"></param>
        private void StartSwitchVLineMsg1354(SStartSwitchVLineMsg1354 obj)
        {
            m_aMoudlePlay.World.ClearAllSprite(false);
        }

        //v线线上线路同步刷新
        private void UpdateCurrVLineStateMsg1339(message.BUpdateCurrVLineStateMsg1339 obj)
        {
            // Only the state changes here. The current line number stays as last set by
            // EnterVLineMsg1318, and EventLineStateUpData fires rather than EventLineStateRefresh.
            m_nVLineState = obj.state;
            // The null check is needed because invoking a delegate with no subscribers throws.
            if (EventLineStateUpData != null)
            {
                EventLineStateUpData();
            }
        }

        /// <summary>
        /// V线当前线与状态
        /// </summary>
        public int m_nCurrVLine = 0;
        public int m_nVLineState = 0;

        /// <summary>
		/// 服务器推送
		/// 进入切线界面
		/// </summary>
        private void EnterVLineMsg1318(SEnterVLineMsg1318 obj)
        {
            // Sets line and state and notifies listeners. It then releases the field boss
            // call-scroll info, sets IsStartCallBoss, and raises EventCallBossExit if it has
            // subscribers.
            m_nCurrVLine = obj.currVLine;
            m_nVLineState = obj.lineState;
            if (EventLineStateRefresh != null)
            {
                EventLineStateRefresh();
            }
            CGameMaster.Instance.MoudlePlay.LogicFieldBoss.CallScrollInfo.Relese();
            CGameMaster.Instance.MoudlePlay.LogicFieldBoss.IsStartCallBoss = true;
            if (CGameMaster.Instance.MoudlePlay.LogicFieldBoss.EventCallBossExit != null)
            {
                CGameMaster.Instance.MoudlePlay.LogicFieldBoss.EventCallBossExit();
            }

        }

        /// <summary>
        /// 客户端向服务器发送当前世界线路请求
        /// </summary>
        public void SendVLineInfo()
        {
            // 只有世界类型为1时才请求线路信息
            if (MoudlePlay.World.DatWorldTemplate.world_type != 1)
            {
                return;
            }

            CGetVLineInfoMsg1316 msg = new CGetVLineInfoMsg1316();

            // The request carries only the current world id; the answer arrives in
            // VLineInfoMsg1317.
            msg.worldId = MoudlePlay.CurWorldId;

            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
        }


        /// <summary>
        /// 服务器返回当前世界的线路状态信
        /// </summary>
        /// <param name="obj"></param>
        private void VLineInfoMsg1317(SVLineInfoMsg1317 obj)
        {
            m_listLineStates = obj.states;

            if (EventAllLineStatesRefresh != null)
            {
                EventAllLineStatesRefresh();
            }
        }


        /// <summary>
        /// 切线请求
        /// </summary>
        /// <param name="indexLine"></param>
        public void SenCSwitchVLine(int indexLine)
        {
            // 战队跟随状态不能切线
            if(null !=  MoudlePlay.TeamLogic.MyTeamInfo && CLogicTeam.E_FollowedState.None !=  MoudlePlay.TeamLogic.TeamFollowed)
            {
                MoudlePlay.ShowNotice(90097597, 0);
                return;
            }
            // 检测打怪，跑商等
            if (MoudlePlay.bInBattleServer || MoudlePlay.World.Self.IsFighting || MoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating) || MoudlePlay.LogicUnion.UnionEscort.IsDoingEscort() || MoudlePlay.World.IsInMirroring())
            {
                MoudlePlay.ShowNotice(90098892, 0);
                return;
            }

            CSwitchVLineMsg1319 msg = new CSwitchVLineMsg1319();
            // indexLine is sent as given, with no range check against m_listLineStates here.
            msg.lineIndex = indexLine;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
        }

      
        /// <summary>
        /// 刷新显示线路信息
        /// </summary>
        public delegate void DelegateLineStateRefresh();
        /// <summary>
        /// These are public delegate fields, so assigning with = instead of += drops every other
        /// subscriber.
        /// </summary>
        public DelegateLineStateRefresh EventLineStateRefresh;//刷新当前线路号 状态

        public DelegateLineStateRefresh EventLineStateUpData;

        /// <summary>
        /// 所有状态刷新
        /// </summary>
        public DelegateLineStateRefresh EventAllLineStatesRefresh;
    };
}
