// ********************************************************************
//  登陆界面
// ********************************************************************
using System;
using System.Collections;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteCommon;
using LiteCommon.Coroutine;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Login window logic. On open it requests the server info for the last-used server id. Login
    /// then uses that address to connect, and once connected the login send is scheduled through
    /// Update.
    /// </summary>
    public class UiLoginLogic : BomberUiLogicBase
    {
        private CMoudleLogin m_iMoudleLogin = null;

        /// <summary>
        /// Saved together with the password to local settings and shared data on Close.
        /// </summary>
        public string strUserName = "";
        public string strPassWord = "";

        /// <summary>
        /// Starts true, so Login refuses until the first server-info request has finished, whether
        /// or not it succeeded.
        /// </summary>
        private bool m_bRequestingServerInfo = true;
        /// <summary>
        /// Created on the first usable response and cleared before each parse. An
        /// unavailable-server reply therefore leaves it empty rather than null.
        /// </summary>
        private CGameMaster.GameInfo.Address m_iServerAddress = null;

        /// <summary>
        /// 刷新服务器名称时的回调函数
        /// </summary>
        public DelRefreshServerName delRefreshServerName;
        public string strServerName = "";

        public delegate void DelRefreshServerName(string strName);

        /// <summary>
        /// Set by the connect callback and consumed in Update, so the send is scheduled from the UI
        /// update rather than inside the network callback.
        /// </summary>
        private bool m_bNeedSendLogin = false;
        private bool m_bIsConnecting = false;

        public CMoudleLogin MoudleLogin
        {
            get
            {
                return m_iMoudleLogin;
            }
        }

        public CGameMaster.GameInfo.Address ServerInfo
        {
            get
            {
                return m_iServerAddress;
            }
        }

        public UiLoginLogic(CMoudleLogin iMoudleLogin)
        {
            m_iMoudleLogin = iMoudleLogin;
        }

        /// <summary>
        /// 获取界面层级
        /// </summary>
        /// <returns></returns>
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public override void Open()
        {
            // The network is reset first, even before a showing window is closed.
            MoudleLogin.Master.ResetNet();

            if (IsShowing)
            {
                Close();
            }

            m_iMoudleLogin.Master.OpenQuickLoading(false);

            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_loginwindow/ui_logingwindow.prefab", TUiResourceType.EUi, false);

            base.Open();

            // -1 is used when no server id has been saved yet.
            int nLastServerId = LocalSettingHelper.GetInt("lastLoadedSvrId", -1);
            CoroutineManager.Instance.StartCoroutine(RequestServerState(nLastServerId));

            m_iMoudleLogin.Master.AudioPlay.Play(GameConfigData.Get().bgm_login, CLogicAudioPlay.AudioType.Background);
            // 加入亮度调整
            UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(0.21568628f, 0.23921569f, 0.44705883f);
            UnityEngine.RenderSettings.haloStrength = 0.5f;
            UnityEngine.RenderSettings.flareStrength = 1;
            UnityEngine.RenderSettings.flareFadeSpeed = 3;
        }

        private IEnumerator RequestServerState(int nServerId)
        {
            m_bRequestingServerInfo = true;
            UnityEngine.WWW www = new UnityEngine.WWW("http://203.0.113.10:9090/login/getserverinfo?areaid=" + nServerId);
            yield return www;
            // Cleared as soon as the response arrives and before any error check, so Login is
            // unblocked even when the request fails.
            m_bRequestingServerInfo = false;
            if (null != www.error)
            {
                UnityEngine.Debug.LogError("request server state error!!!");
                yield break;
            }

            if (string.IsNullOrEmpty(www.text))
            {
                UnityEngine.Debug.LogError("server state info is null!!!");
                yield break;
            }

            if (null == m_iServerAddress)
            {
                m_iServerAddress = new CGameMaster.GameInfo.Address();
            }

            m_iServerAddress.Clear();

            LitJson.JsonData loJsonData = LitJson.JsonMapper.ToObject(www.text);

            // A state other than 1 aborts only when a msg field is present; without one, parsing
            // continues and that state is stored.
            if ((int)loJsonData["stat"] != 1 && loJsonData.Keys.Contains("msg"))
            {
                UnityEngine.Debug.LogError("server is not available now!!!");
                BLog.OutputLogs(loJsonData["msg"].ToString());
                yield break;
            }

            // If a lookup or cast fails, the fields read before the failure keep their values and
            // the name callback is skipped.
            try
            {
                m_iServerAddress.nId = (int)loJsonData["id"];
                m_iServerAddress.state = (int)loJsonData["stat"];
                m_iServerAddress.ip = (string)loJsonData["ip"];
                m_iServerAddress.port = (int)loJsonData["port"];
                m_iServerAddress.name = (string)loJsonData["name"];

                if (this.delRefreshServerName != null)
                {
                    delRefreshServerName(m_iServerAddress.name);
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("parse serverinfo fail!!!" + e.ToString());
                yield break;
            }
        }

        /// <summary>
        /// 关闭登陆界面
        /// </summary>
        public override void Close()
        {
            // The server id is saved only when an address object exists.
            if (null != m_iServerAddress)
            {
                LocalSettingHelper.SetInt("lastLoadedSvrId", m_iServerAddress.nId);
            }
            
            m_iMoudleLogin.Master.CloseQuickLoading(false);

            m_bNeedSendLogin = false;
            LocalSettingHelper.SetString("userName", strUserName);
            LocalSettingHelper.SetString("passWord", strPassWord);
            m_iMoudleLogin.Master.DataCommon.Set("userName", strUserName);
            m_iMoudleLogin.Master.DataCommon.Set("passWord", strPassWord);

            // Cancels a delayed login send that Update may have scheduled.
            TimeCallBack.StopAllSelf(this);
            base.Close();
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            // The send runs once 0.1 seconds later. The flag is cleared in the same frame, so only
            // one callback is scheduled.
            if (m_bNeedSendLogin)
            {
                TimeCallBack.BeginForNormalCallBack(this, 0.1f, DelaySendLoginMsg, TimeCallBack.E_Style.E_Style_Once);
                
                m_bNeedSendLogin = false;
            }
        }

        /// <summary>
        /// 设计师登陆界面加载成功或者失败后回调函数
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();

            m_iMoudleLogin.Master.CloseQuickLoading(false);
        }

        /// <summary>
        /// 刷新服务器信息
        /// </summary>
        /// <param name="nServerId"></param>
        public void RefreshServerInfo(int nServerId)
        {
            CoroutineManager.Instance.StartCoroutine(RequestServerState(nServerId));
        }

        /// <summary>
        /// 登陆操作
        /// </summary>
        /// <param name="_UserName"></param>
        /// <param name="_Password"></param>
        public bool Login(string _UserName, string _Password)
        {
            // Returns false without other effects while a connection or a server-info request is
            // in progress.
            if (m_bIsConnecting)
            {
                BLog.E("正在建立连接，不要着急，急也没用~");
                return false;
            }

            if (m_bRequestingServerInfo)
            {
                return false;
            }

            strUserName = _UserName;
            
            strPassWord = _Password;

            m_iMoudleLogin.Master.DatGameInfo.strUserName = strUserName;
            m_iMoudleLogin.Master.DatGameInfo.strPsw = strPassWord;

            // for notice test
            if (m_iServerAddress == null)
            {
                int nLastServerId = LocalSettingHelper.GetInt("lastLoadedSvrId", -1);
                RefreshServerInfo(nLastServerId);

                if (LiteExtra.AData<TxtData>.Dict.ContainsKey(90091161))
                {
                    m_iMoudleLogin.Master.UICommonNotice.ShowNotice(90091161, 0, true, false);
                }
                return false;
            }
            // end

            if (string.IsNullOrEmpty(m_iServerAddress.ip))
            {
                BLog.E("server ip is null!!!");
                return false;
            }

            // When already connected, the send happens immediately. Otherwise the connect callback
            // clears the connecting flag and, on success, sets m_bNeedSendLogin for Update.
            if (m_iMoudleLogin.Master.NetGame.Connected)
            {
                SendLoginMsg();
            }
            else
            {
                Client.OnConnectDelegate delegateConnect = delegate(bool bResult)
                {
                    m_bIsConnecting = false;
                    if (!bResult)
                    {
                        return;
                    }

                    m_bNeedSendLogin = true;
                };

                m_iMoudleLogin.Master.NetGame.ToConnect(m_iServerAddress.ip, m_iServerAddress.port, delegateConnect);
                m_bIsConnecting = true;
            }

            // True means a send or a connection was started, not that the login succeeded.
            return true;
        }

        private void DelaySendLoginMsg(object iTarget)
        {
            SendLoginMsg();
        }

        public void SendLoginMsg()
        {
        }
    }

    /// <summary>
    /// Plain data holder for a first-level UI entry: its type, icon and title ids, the extra
    /// currencies to show, and its frame logics with their parameters.
    /// </summary>
    public class CFramePara
    {
        public E_UIForType eUiType;//eUiType
        public string nIconId;//eUiType对应的图标ID
        public string nTitleId;//eUiType对应的标题ID
        public string nFrameIconId;//framelogic图标ID
        public string nFrameSelectIconId;//framelogic被选中图标ID
        public List<E_CoinType> ltShowCurrency;//firstVeiw需要额外显示的货币类型
        public UiFrameViewLogic[] arrFrames;//属于该一级界面的frameLogics
        public List<object> arrFrameNeedParas;//framelogic需要的参数
    }
}
