/*
 * Detects a lost server connection through a heartbeat and drives the reconnect dialog, the retry
 * countdown and the return to the start module. Update sends a heartbeat every few seconds and
 * counts the time since the last reply. A long gap first shows a notice and then forces the
 * disconnect path. ReConnect either sends the reconnect request at once or starts a one-second
 * repeating timer; its ticks retry the socket and, when the total countdown runs out, ask for
 * confirmation and then go back to the start module. The server's reconnect result resets all
 * timing state and either restores the play session or clears the UI.
 */
using RENLABEX.Game.Manager;
using RENLABEX.Ui;
using RENLABEX.Net;
using LitJson;
using message;
using RENLABEX.Data;
using LiteNet;
using static RENLABEX.Net.Client;

namespace RENLABEX.Game
{
    /**
     *  断线重连管理类
     */


    public class CLogicReConnect : CLogicBase
    {
        //关于断线重连的逻辑都放在这.
        private CGameMaster m_iGameMaster;
        /// <summary>
        /// Created on first use by the UiReConnectLogic property.
        /// </summary>
        private UiDisConnecReConnecLogic m_uiReConnectLogic;
        /// <summary>
        /// Set when a reconnect result arrives; the next Update consumes it to stop timers and
        /// close the dialog.
        /// </summary>
        private bool m_bReConnect;

        //心跳    发用Update方法   接受用接口协议     发心跳和接受都放在一起  20秒为一个断线判断时间
        private float m_fHeartBeatReceive;  //用来计算心跳消息接受间隔时间
        private float m_fHeartSendSpace;    //用来计算心跳消息发送间隔时间
        /// <summary>
        /// One heartbeat message instance is reused for every send.
        /// </summary>
        private CHeartBeatMsg400 aHeartBeat = new CHeartBeatMsg400();
        /// <summary>
        /// Seconds without a heartbeat reply before the disconnect path is forced; heartbeats are
        /// sent every Const_MaxSendHeartMsgSpaceTime seconds.
        /// </summary>
        private const float Const_MaxBeatTimeOut = 20; //20s
        private const float Const_MaxSendHeartMsgSpaceTime = 3;
        /// <summary>
        /// True from the forced timeout or ReConnect until a reconnect result arrives. While it is
        /// true, Update neither sends heartbeats nor counts toward the timeout.
        /// </summary>
        bool m_bReConnecting;
        private const float CONST_WEAK_NET_TIME_CHCECK = 16f;    // 判定网络超时的时间
        private bool m_bNetTimeTips = false;    //  true已弹出网络超时提示

        //重连次数倒计时相关
        private int m_cd;
        /// <summary>
        /// m_cd counts down to the next retry and m_totalcd to the end of the whole attempt;
        /// ReConnect sets both, and each timer tick decrements them.
        /// </summary>
        private int m_totalcd;
        /// <summary>
        /// Marks that the confirm prompt was already raised once; the next expiry of the total
        /// countdown goes back to the start module instead.
        /// </summary>
        private bool m_bGotoLogin = false;

        //重连倒计时相关
        public delegate void DelegateShowReConnectCD(int cd);
        public event DelegateShowReConnectCD EventDelegateShowReConnectCD;

        //重连点击确认事件
        public delegate void DelegateShowReConnectConfirm();
        public event DelegateShowReConnectConfirm EventDelegateShowReConnectConfirms;

        //断线事件
        public delegate void DelegateOnDisConnect();
        public event DelegateOnDisConnect EventDelegateDisConnect;

        public CGameMaster GameMaster
        {
            get
            {
                return m_iGameMaster;
            }
        }

        public UiDisConnecReConnecLogic UiReConnectLogic
        {
            get
            {
                if (m_uiReConnectLogic == null)
                {
                    m_uiReConnectLogic = new UiDisConnecReConnecLogic(m_iGameMaster);
                }
                return m_uiReConnectLogic;
            }
        }

        public CLogicReConnect(CGameMaster iMaster)
        {
            m_iGameMaster = iMaster;
        }

        public override void Create()
        {
            // Each response callback registered below is unregistered in Release with the same id
            // and handler.
            base.Create();


            //处理收到的重连协议结果
            ATPackage.Instance.RegistResponseCallback<SReconnectResultMsg330>(330, HandleReceiveReConnectResult);

            //处理收到的断线协议结果
            ATPackage.Instance.RegistResponseCallback<SFirstEnterEndMsg23>(23, HandelReConnectSuccessDone);

            //处理接受到的心跳消息结果
            ATPackage.Instance.RegistResponseCallback<SHeartBeatResultMsg401>(401, HandleSHeartBeatResultMsg);

            //添加断线监听
            m_iGameMaster.EventOnNetGameDisconnect += HandelDisConnectResult;
            // Both timers and flags start cleared, so the first timeout is measured from Create.
            m_fHeartSendSpace = 0;
            m_fHeartBeatReceive = 0;

            m_bReConnect = false;
            m_bReConnecting = false;

        }

        public override void Release()
        {
            //释放倒数计时
            TimeCallBack.StopAllSelf(this);
            // After stopping this instance's countdown timers, Release removes the disconnect
            // handler and the three callbacks Create registered.
            m_iGameMaster.EventOnNetGameDisconnect -= HandelDisConnectResult;
            ATPackage.Instance.UnregistResponseCallBack<SReconnectResultMsg330>(330, HandleReceiveReConnectResult);
            ATPackage.Instance.UnregistResponseCallBack<SFirstEnterEndMsg23>(23, HandelReConnectSuccessDone);
            ATPackage.Instance.UnregistResponseCallBack<SHeartBeatResultMsg401>(401, HandleSHeartBeatResultMsg);

            m_fHeartSendSpace = 0;
            m_fHeartBeatReceive = 0;
            m_bReConnect = false;
            m_bReConnecting = false;

            base.Release();
        }



        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            // Heartbeat work pauses during loading and while a reconnect is in progress, so a long
            // load does not count toward the timeout.
            if (!UILogicManager.Instance.LoadingStatus && !m_bReConnecting)
            {
                //发送并接受心跳
                m_fHeartSendSpace += fDeltaTime;
                // Each send also calls PingNetWork(true); the matching PingNetWork(false) happens
                // when the reply arrives.
                if (m_fHeartSendSpace >= Const_MaxSendHeartMsgSpaceTime)
                {
                    m_fHeartSendSpace = 0;
                    ATPackage.Instance.SendToServer(aHeartBeat, CGameMaster.Instance.NetGame);
                    m_iGameMaster.PingNetWork(true);
                }

                //接受——判断收到的心跳包离上次的心跳时间是否大于20s 如果大于说明已经断线 则走关于断线的流程
                m_fHeartBeatReceive += fDeltaTime;

                // Example: with replies stopped, the notice appears once the gap passes 16 s and
                // the forced disconnect follows after 20 s. A reply resets the gap and re-arms the
                // notice.
                if (m_fHeartBeatReceive > CONST_WEAK_NET_TIME_CHCECK)      // 超时弹出提示
                {
                    if (!m_bNetTimeTips && CGameMaster.Instance.MoudlePlay != null)
                    {
                        CGameMaster.Instance.MoudlePlay.ShowNotice(90161150, 0);
                        m_bNetTimeTips = true;      // 已经弹了之后就改为true
                    }
                    if (m_fHeartBeatReceive > Const_MaxBeatTimeOut)
                    {
                        m_bReConnecting = true;
                        // A socket that is still connected is disconnected through LiteNet; when
                        // it is already down, the disconnect handling is called directly.
                        if (m_iGameMaster.NetGame.Connected)
                        {
                            m_iGameMaster.NetGame.GetLiteNet().ToDisconnect(null);
                        }
                        else
                        {
                            HandelDisConnectResult();
                        }
                    }
                }
                else
                {
                    m_bNetTimeTips = false;      // 超时恢复之后改为false
                }

            }


            if (m_bReConnect)//关闭断线界面 关闭一切和时间相关的计时器
            {
                m_bReConnect = false;
                //关闭计时器
                TimeCallBack.StopAllSelf(this);
                if (UiReConnectLogic.IsShowing)
                {
                    UiReConnectLogic.Close();
                }
            }

        }

        /// <summary>
        /// 重连按钮点击后, 中间需要有5秒的间隔, 否则玩家会在两个界面间跳转
        /// </summary>
        public void ReConnect()
        {
            // Marking the reconnect as in progress stops Update from forcing another disconnect
            // meanwhile.
            m_bReConnecting = true;
            m_fHeartBeatReceive = 0;
            // If the socket is still up, only the reconnect request is needed; otherwise a
            // countdown starts.
            if (m_iGameMaster.NetGame.Connected)
            {
                SendReConnectMsg();
            }
            else
            {
                m_cd = 5;
                m_totalcd = 30;     // 倒计时30s
                if (EventDelegateShowReConnectCD != null)
                {
                    EventDelegateShowReConnectCD(m_cd);
                }

                // Ticks every second until stopped, running TryToReConnect on each tick.
                TimeCallBack.BeginForNormalCallBack(this, 1f, new TimeCallBack.DelegateNormalCallBack(this.TryToReConnect), TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        /// <summary>
        /// 定时尝试重连
        /// </summary>
        /// <param name="iTarget"></param>
        private void TryToReConnect(object iTarget)
        {
            // Trace from ReConnect: m_cd goes from 5 to 1 on the 4th tick, which tries the socket
            // and resets m_cd to 6. Later tries come every 5 ticks (4, 9, 14, 19, 24), and on tick
            // 29 m_totalcd reaches 1 and the retries end.
            m_cd--;
            m_totalcd--;        // 总计时也需要减少

            // The total countdown ends in two stages. The first expiry raises the confirm event
            // and stops the timer; if ReConnect runs again and that countdown also expires, the
            // game returns to the start module.
            if (m_totalcd == 1)
            {
                // 如果总倒计时结束, 则不再尝试连接, 告诉玩家需要重启程序
                if (m_bGotoLogin)
                {
                    m_bGotoLogin = false;
                    TimeCallBack.StopAllSelf(this);
                    if (UiReConnectLogic.IsShowing)
                    {
                        UiReConnectLogic.Close();
                    }

                    UILogicManager.Instance.CloseAllLogic();
                    m_iGameMaster.GoToInitMoudle();     // 回主界面
                }
                else
                {
                    if (EventDelegateShowReConnectConfirms != null)
                    {
                        EventDelegateShowReConnectConfirms();
                    }
                    TimeCallBack.StopAllSelf(this);
                    m_bGotoLogin = true;        // 重新弹出确认框
                }

            }

            // 如果还没有超时 则继续做连接动作
            else
            {
                if (EventDelegateShowReConnectCD != null)
                {
                    EventDelegateShowReConnectCD(m_cd);
                }
                if (m_cd == 1)
                {
                    // In the login module there is no session to restore, so the game goes back to
                    // the start module.
                    if (m_iGameMaster.CurMoudle is CMoudleLogin)
                    {
                        TimeCallBack.StopAllSelf(this);
                        if (UiReConnectLogic.IsShowing)
                        {
                            UiReConnectLogic.Close();
                        }

                        UILogicManager.Instance.CloseAllLogic();
                        m_iGameMaster.GoToInitMoudle();
                    }

                    else if (m_iGameMaster.CurMoudle is CMoudlePlay)
                    {
                        // Attempts a socket reconnect; reveiveConnectRes receives the outcome
                        // while the timer keeps ticking.
                        m_iGameMaster.NetGame.ReConnect(reveiveConnectRes);
                        m_cd = 6;
                    }
                }
            }
        }

        /// <summary>
        /// 处理收到重连链接结果
        /// </summary>
        /// <param name="bResult"></param>
        private void reveiveConnectRes(bool bResult)
        {
            // A failed socket attempt does nothing here; the timer's next retry or the end of the
            // total countdown takes over.
            if (bResult)
            {
                SendReConnectMsg();
            }
        }

        /// <summary>
        /// 发送断线消息
        /// </summary>
        private void SendReConnectMsg()
        {
            // Reads the role, scene, login key and account name, so MoudlePlay.World, its Self and
            // its DatWorldTemplate must be set when this runs.
            CReconnectServerMsg329 msg = new CReconnectServerMsg329();
            //角色编号
            msg.roleId = m_iGameMaster.MoudlePlay.World.Self.SpriteId;
            //场景编号
            msg.sceneId = m_iGameMaster.MoudlePlay.World.DatWorldTemplate.iId;
            //登陆key
            msg.connectKey = m_iGameMaster.loginKey;
            // 账户名
            msg.userName = GameMaster.Account.aLoginInfo.user;
            ATPackage.Instance.SendToServer(msg, m_iGameMaster.NetGame);
        }

        /// <summary>
        /// 处理重连返回
        /// </summary>
        /// <param name="msg"></param>
        private void HandleReceiveReConnectResult(SReconnectResultMsg330 msg)
        {
            // Any result ends the reconnect attempt: timers and flags are reset, and m_bReConnect
            // lets the next Update stop the countdown and close the dialog.
            m_bReConnect = true;
            m_fHeartBeatReceive = 0;
            m_fHeartSendSpace = 0;
            m_bReConnecting = false;
            m_bGotoLogin = false;

            if (m_iGameMaster.MoudlePlay != null && m_iGameMaster.MoudlePlay.World != null)
            {
                m_iGameMaster.MoudlePlay.World.ResetOrganOprateWait(true);
            }
            //已经重连成功
            if (1 == msg.result)
            {
                CloseGuide();
                m_iGameMaster.MoudlePlay.World.ExitEnvironment(true);
                if (msg.changeScene)//切换场景
                {
                    //切换场景后的表现部分不再继续,写在进入场景消息中
                    m_iGameMaster.MoudlePlay.SetIsFirstEnterScene(true);      // 重新进入场景
                }
                else
                {
                    //由于玩家有双层链接 切换位置时  无法进入第一人称的链接 所以需要重新切换相关状态

                    CFirstEnterOk22 aMsgOk = new CFirstEnterOk22();
                    ATPackage.Instance.SendToServer(aMsgOk, m_iGameMaster.NetGame);

                    // Without a scene change, the play module and then every logic get their
                    // reconnect hook after the first-enter confirmation is sent.
                    m_iGameMaster.MoudlePlay.ReconnectSuccess();
                    CLogicBase.ReconnectSuccessAll();
                }
            }
            else       // 重连失败
            {
                if (UiReConnectLogic.IsShowing)
                {
                    UiReConnectLogic.Close();
                }
                // The error notice is shown only for a positive message id.
                if (msg.errMsgId > 0)
                {
                    CGameMaster.Instance.UICommonNotice.ShowNotice(CTools.GetTextByStrID(msg.errMsgId), 0, true, false);
                }


                // On failure, all UI is closed and cleared and the game returns to the start
                // module.
                UILogicManager.Instance.CloseAllLogic();

                //清除所有ui
                UILogicManager.Instance.ClearAllGroup();
                m_iGameMaster.GoToInitMoudle();     // 回到首页
            }
        }



        /// <summary>
        /// 处理玩家手机断线结果
        /// </summary>
        private void HandelDisConnectResult()
        {
            // Listeners are notified first, before the dialog opens or the game returns to the
            // start module.
            if (EventDelegateDisConnect != null)
            {
                EventDelegateDisConnect();
            }
            // 如果信息不全就直接跳转没有重连界面
            if (m_iGameMaster.MoudlePlay == null || m_iGameMaster.MoudlePlay.World == null || m_iGameMaster.MoudlePlay.World.Self == null)
            {
                // Without a play world and its own sprite there is nothing to restore, so the game
                // returns to the start module without a dialog.
                UILogicManager.Instance.CloseAllLogic();
                m_iGameMaster.GoToInitMoudle();
            }
            else
            {
                // Only the dialog opens here; retries start when ReConnect is called.
                UiReConnectLogic.Open();

                if (m_iGameMaster.MoudlePlay != null && m_iGameMaster.MoudlePlay.SocialLogic != null)
                {
                    m_iGameMaster.MoudlePlay.SocialLogic.LeaveRoom();
                }
            }
        }

        /// <summary>
        /// 断线重连关闭引导
        /// </summary>
        public void CloseGuide()
        {
            // Releases the popup manager every time, and the guide UI only when it is showing.
            PopupManager.aPopupManager.Release();
            if (m_iGameMaster != null && m_iGameMaster.MoudlePlay != null &&
                m_iGameMaster.MoudlePlay.UIGuideLogic != null &&
                m_iGameMaster.MoudlePlay.UIGuideLogic.IsShowing)
            {
                m_iGameMaster.MoudlePlay.UIGuideLogic.Release();
            }
        }

        /// <summary>
        /// 分开写, 便于以后修改
        /// </summary>
        private void HandelReConnectSuccessDone(SFirstEnterEndMsg23 msg)
        {
            // Runs on every SFirstEnterEndMsg23: closes guides and refreshes the UI logics.
            CloseGuide();
            UILogicManager.Instance.ReconnectRefreshLogic();
        }

        /// <summary>
        /// //开始玩游戏的时候就计时 收到消息则清0
        /// </summary>
        private void HandleSHeartBeatResultMsg(SHeartBeatResultMsg401 msg)
        {
            // Any reply resets the timeout gap, which also re-arms the timeout notice on the next
            // Update.
            m_fHeartBeatReceive = 0;
            m_iGameMaster.PingNetWork(false);
        }
    }
}
