/*
 * Login screen for choosing a server. It remembers the login type it was opened with, forwards the
 * login module's open-login-or-server event to its view, and shows the registered notice when the
 * logic initialises or the screen switches to select-login. GetServerInfo runs a coroutine that
 * asks the server-list HTTP endpoint about the last-used server id. The coroutine handles
 * transport errors, forced reinitialisation and a minimum dll version, then stores the returned
 * server through SetupSelectServer. Close removes the subscription, stops the request and saves
 * the chosen id both as the last-loaded server and at the front of a comma-separated recent list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon;
using LiteCommon.Coroutine;
using LitJson;
using UnityEngine;

namespace RENLABEX.Ui {
    public class UiSelectLoginLogic : BomberUiLogicBase {
        public const string const_StrSelectLoginMainPaty = "Assets/Source_UI/UISource/Source_Prefab/package_ui_QQlogingwindow/ui_QQlogingwindow.prefab";
        RENLABEX.Game.CGameMaster m_aGameMaster;

        public delegate void DelegateRefreshServerInfo();

        /// <summary>
        /// Raised by both ShowLastServerInfo and SetupSelectServer, so views redraw from ServerInfo
        /// either way.
        /// </summary>
        public DelegateRefreshServerInfo EventRefreshServerInfo;
        public delegate void DelegateOpenLoginOrServer(E_LoginType eType,RENLABEX.Game.E_LoginErrorType eErrorType = RENLABEX.Game.E_LoginErrorType.None);
        public DelegateOpenLoginOrServer EventOpenLoginOrServer;

        public delegate void DelegateLastServerInfo();

        public DelegateLastServerInfo EventLastServerInfo;

        /// <summary>
        /// Set only by Open(E_LoginType); plain Open keeps the previous value.
        /// </summary>
        E_LoginType m_eLoginType;

        public UiSelectLoginLogic(RENLABEX.Game.CGameMaster iGameMaster) {
            m_aGameMaster = iGameMaster;
        }

        public RENLABEX.Game.CGameMaster GameMaster {
            get {
                return m_aGameMaster;
            }
        }
        /// <summary>
        /// The one tracked request; it is stopped before a new one starts and on Close, so only the
        /// latest response updates the screen.
        /// </summary>
        Coroutine m_aServerCoroutine;

        /// <summary>
        /// Replaced by each non-null SetupSelectServer call; Close reads its ServerId to save the
        /// choice.
        /// </summary>
        RENLABEX.Ui.CServerInfo m_aServerInfo = new RENLABEX.Ui.CServerInfo();


        public E_LoginType eLoginType {
            get {
                return m_eLoginType;
            }
        }

        public class CServerSimpleInfo {
            public int ServerId;
            public string ServerName;
        }

        public RENLABEX.Ui.CServerInfo ServerInfo {
            get {
                return m_aServerInfo;
            }
        }
        public override void Open() {
            // Closing first also removes the handler, so the += below never leaves two
            // subscriptions.
            if (IsShowing) {
                Close();
            }
            AddNeedResources(const_StrSelectLoginMainPaty, BomberUiLogicBase.TUiResourceType.EUi, false);
            m_aGameMaster.MoudleLogin.EventOpenLoginOrServer += OnOpenLoginOrServer;
            base.Open();
        }

        public override void InitLogic() {
            base.InitLogic();
            // Runs after base initialisation, so a registered notice pops up as the screen first
            // appears.
            OpenLoginNoticeList();
        }

        /// <summary>
        /// Listeners hear the type first. Only SelectLogin then also reopens the notice.
        /// </summary>
        void OnOpenLoginOrServer(E_LoginType eType, RENLABEX.Game.E_LoginErrorType eErrorType = RENLABEX.Game.E_LoginErrorType.None) {
            if (EventOpenLoginOrServer != null) {
                EventOpenLoginOrServer(eType, eErrorType);
            }
			if (eType == E_LoginType.SelectLogin) {
				OpenLoginNoticeList();
			}
        }
        public void Open(E_LoginType LoginType) {
            // The type is stored before Open so the view can read it while building.
            m_eLoginType = LoginType;
            Open();
        }
        public void GetServerInfo() {
            if (m_aServerCoroutine != null) {
                CoroutineManager.Instance.StopCoroutine(m_aServerCoroutine);
            }
            // -1 means no server has been saved yet; RequestServerState treats that id as the
            // trigger for entering the game directly.
            int nServerId = LocalSettingHelper.GetInt("lastLoadedSvrId", -1);
            m_aServerCoroutine = CoroutineManager.Instance.StartCoroutine(RequestServerState(nServerId));
        }

        public override void Close() {
            m_aGameMaster.MoudleLogin.EventOpenLoginOrServer -= OnOpenLoginOrServer;
            if (m_aServerCoroutine != null) {
                CoroutineManager.Instance.StopCoroutine(m_aServerCoroutine);
            }
            // Saving happens only with a non-zero id. In the recent list, an entry that fails to
            // parse reads as 0 and so never matches. Example: stored "5,3,7," with id 3 splits to
            // [5,3,7], drops 3, inserts it at the front and saves "3,5,7,".
            if (m_aServerInfo != null && m_aServerInfo.ServerId != 0) {
                LocalSettingHelper.SetInt("lastLoadedSvrId", m_aServerInfo.ServerId);
                //保存选择的服务器到本地
                String[] lastSelectServerIds = LocalSettingHelper.GetString("recentlyServerList").Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (lastSelectServerIds != null) {
                    List<string> lastSelectServerList = lastSelectServerIds.ToList<string>();
                    // With no saved history the list simply becomes the current id.
                    if (lastSelectServerList.Count == 0) {
                        lastSelectServerList.Add(m_aServerInfo.ServerId.ToString());
                    }
                    else {
                        int serverId = -1;
                        for (int i = 0; i < lastSelectServerList.Count; i++) {
                            int.TryParse(lastSelectServerList[i], out serverId);
                            if (serverId == m_aServerInfo.ServerId) {
                                lastSelectServerList.Remove(lastSelectServerList[i]);
                            }
                        }
                        lastSelectServerList.Insert(0, m_aServerInfo.ServerId.ToString());
                    }
                    // Building starts from null, which string concatenation treats as empty. The
                    // trailing comma this leaves is dropped by RemoveEmptyEntries on the next
                    // read.
                    string strSetRecentlyServer = null;
                    if (lastSelectServerList != null) {
                        for (int i = 0; i < lastSelectServerList.Count; i++) {
                            strSetRecentlyServer = strSetRecentlyServer + lastSelectServerList[i] + ",";
                        }
                    }
                    LocalSettingHelper.SetString("recentlyServerList",strSetRecentlyServer);
                }
            }
			// The registered-notice pop-up is closed together with the login screen.
			if (GameMaster.UIRegisterNoticeLogic.IsShowing) {
				GameMaster.UIRegisterNoticeLogic.Close();
			}
            base.Close();
        }

		/// <summary>
		/// 打开次级窗口 公告(登陆界面服务器右上角查看公告按钮)
		/// </summary>
		public void OpenSystemNotice()
		{
			OpenLoginNoticeList();
		}

        /// <summary>
        /// The endpoint is picked by package type. Debug and DebugSDK use the debug list URL;
        /// Prerelease, Formal and IOS_ZX_XLCS use the release URL. Any other type is only logged
        /// and leaves the URL empty, and so does a missing account or login info.
        /// </summary>
        IEnumerator RequestServerState(int nServerId) {
            string strIp = "";
            if (CGameMaster.Instance.Account != null && CGameMaster.Instance.Account.aLoginInfo != null) {
                if (CGameMaster.Instance.SelectBaleType == E_SelectBaleType.Debug || CGameMaster.Instance.SelectBaleType == E_SelectBaleType.DebugSDK) {
                    strIp = CGameMaster.Instance.DatGameInfo.iHttpUrl.SERVERLISTHTTPDEBUG;
                }
                else if ( CGameMaster.Instance.SelectBaleType == E_SelectBaleType.Prerelease ||
                    CGameMaster.Instance.SelectBaleType == E_SelectBaleType.Formal ||
                    CGameMaster.Instance.SelectBaleType == E_SelectBaleType.IOS_ZX_XLCS ) {
                    strIp = CGameMaster.Instance.DatGameInfo.iHttpUrl.SERVERLISTHTTP;
                }
                else {
                    LiteCommon.BLog.E(this,"獲取登陸類型錯誤:" + Main.Instance.ESelectBaleType);
                }
            }
            // Without a URL, no request is sent and the view is redrawn from the server info
            // already held.
            if (string.IsNullOrEmpty(strIp)) {
                Debug.LogError("serverIp is null!!!");
                ShowLastServerInfo();
                yield break;
            }

            // Defaults for logins that carry no pid or gid. A pid that does not parse becomes 0,
            // because TryParse sets its out value to 0 on failure.
            int pid = -1;
            string groupId = "-1";
            //如果不是渠道登录,app_id没有值
            if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.pid)) {
                int.TryParse(CGameMaster.Instance.Account.aLoginInfo.pid, out pid);
            }
            if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.gid)) {
                groupId = CGameMaster.Instance.Account.aLoginInfo.gid;
            }

            string strIdfa = "";
            // The device id is sent only on device builds; in the editor it stays empty.
            if (!Application.isEditor) {
                strIdfa = AndroidFunctionLinker.Instance.IMEI;
            }

			// The type parameter is always "1". For the default id the query reads serverId=-1
			// together with the pid, gid, language index, bundle version, device id and user.
			string strType = "";
			strType = "1";

			//国服不需要sid
            string strServerUrl = strIp + "/login/newgetserverinfo?serverId=" + nServerId + "&pid=" + pid + 
                "&gid=" + groupId + "&language="+(int)CGameMaster.Instance.CurLanguage + 
                "&clientversion=" + RENLABEXGameVersion.BundleVersion + "&imei=" + strIdfa + "&type="+strType 
                + "&uid=" + CGameMaster.Instance.Account.aLoginInfo.user;
			LiteCommon.BLog.E ("SelectLoginLogic strUrl=" + strServerUrl);
            // The using block disposes the request when the coroutine runs to its end or leaves by
            // any of the yield breaks below.
            using (WWW www = new WWW(strServerUrl)) {
            yield return www;
            // A transport error opens the login error tip and reports the error text with the
            // server id.
            if (www.error != null) {
                ShowLoginErrorWindow();
                CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONRECIEVE_RECOMMENDSERVER, "serverid=" + nServerId + "_" + www.error);
                yield break;
            }

            // An empty body redraws the view from the current info and reports it.
            if (string.IsNullOrEmpty(www.text)) {
                ShowLastServerInfo();
                CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONRECIEVE_RECOMMENDSERVER, "serverid=" + nServerId + "_serverinfonull");
                yield break;
            }
            LitJson.JsonData data = JsonMapper.ToObject(www.text);
			LiteCommon.BLog.E ("SelectLoginLogic text=" + www.text);
            // The two reinitialisation checks run only on device builds.
            if (!Application.isEditor) {
                int verState = -1;
                if (data.Keys.Contains("state")) {
                    verState = (int)data["state"];
                }
                // A state of 1 sends the game back to the init module.
                if (verState == 1) {
					LiteCommon.BLog.E ("SelectLoginLogic GoToInitMoudle1");
                    CGameMaster.Instance.GoToInitMoudle();
                    CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONRECIEVE_RECOMMENDSERVER, "serverid=" + nServerId + "_GoToInitMoudle1");
                    yield break;
                }
                int minDllVersion = -1;
                if (data.Keys.Contains("mindllversion")) {
                    // The value is read through ToString and int.Parse, which accepts it as a JSON
                    // number or a numeric string.
                    minDllVersion = int.Parse(data["mindllversion"].ToString());
                }
                // Example: StartDllVersion 3 with mindllversion 4 gives 3 < 4, so the game
                // reinitialises. A missing key keeps -1, which is below any non-negative version.
                if (RENLABEXGameVersion.StartDllVersion < minDllVersion) {
                    Debug.Log("SelectLoginLogic GoToInitMoudle2");
                    CGameMaster.Instance.GoToInitMoudle();
                    CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONRECIEVE_RECOMMENDSERVER, "serverid=" + nServerId + "_GoToInitMoudle2");
                    yield break;
                }
            }
            // Any missing or mistyped required field throws into the catch below, which skips the
            // server update and the auto-enter.
            try {
                // When msgstate is not 1, the message is shown and reported, but parsing still
                // goes on.
                int msgState = (int)data["msgstate"];
                if (msgState != 1) {
                    if (data.Keys.Contains("msg")) {
                        string msg = data["msg"].ToString();
                        Debug.LogError("[UiSelectLoginLogic]server is not available now!!! [[" + msg);
                        m_aGameMaster.UICommonNotice.ShowNotice(msg);
                        BLog.OutputLogs(msg);
                        CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONRECIEVE_RECOMMENDSERVER, "serverid=" + nServerId + "_" + msg);
                    }
                }
                else {
                    CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONRECIEVE_RECOMMENDSERVER, "serverid=" + nServerId + "_ok");
                }
                RENLABEX.Ui.CServerInfo aServerInfo = new RENLABEX.Ui.CServerInfo();
                // serverId, name and stateId are required; they replace the screen's server info
                // only once all three are read.
                aServerInfo.ServerId = (int)data["serverId"];
                aServerInfo.strServerName = (string)data["name"];
                aServerInfo.StateId = (int)data["stateId"];

                SetupSelectServer(aServerInfo);
                // The two area fields are optional, and each failure is logged on its own without
                // stopping the rest.
                try {
                    CGameMaster.Instance.AreaInfo.europeAmerica = (int)data["europeAmerica"];
                }
                catch (Exception) {
                    LiteCommon.BLog.E("parse areaInfo fail!!! field:europeAmerica");
                }
                try {
                    CGameMaster.Instance.AreaInfo.ipContinent = (string)data["ipContinent"];
                }
                catch (Exception) {
                    LiteCommon.BLog.E("parse areaInfo  fail!!! field:ipContinent");
                }
                
                LiteCommon.BLog.E("SelectLogic 欧美服标记：" + CGameMaster.Instance.AreaInfo.europeAmerica);

                ShowLastServerInfo();
                // Enters the game directly only when no server was saved (-1), the server reports
                // msgstate 1 and gives a positive id. For example, a first launch that gets back
                // serverId 12 enters server 12.
                if (nServerId == -1 && (msgState == 1 && aServerInfo.ServerId > 0)) {
                    GameMaster.MoudleLogin.EnterToGame(aServerInfo.ServerId);
                }
            }
			catch (Exception e) {
                UnityEngine.Debug.LogError("parse serverinfo fail!!!"+e);
            }
            }
        }

        void ShowLoginErrorWindow() {
            m_aGameMaster.MoudleLogin.LoginResultTipLogic.Open();
        }

        /// <summary>
        /// 刷新最后登陆的服务器信息
        /// </summary>
        public void ShowLastServerInfo() {
            if (EventRefreshServerInfo != null) {
                EventRefreshServerInfo();
            }
        }
        
        /// <summary>
        /// 刷新选择登陆的服务器信息
        /// </summary>
        public void SetupSelectServer(RENLABEX.Ui.CServerInfo aServerInfo) {
            // A null argument is logged and the previous server info is kept.
            if (aServerInfo != null) {
                m_aServerInfo = aServerInfo;
                if (EventRefreshServerInfo != null) {
                    EventRefreshServerInfo();
                }
            }
            else {
                LiteCommon.BLog.E("CServerInfo is null");
            }
        }
        public void OpenServerList(bool IsShowClose = true) {
            // A new list window is built on every call, with this logic as its owner.
            UiServerListLogic logic = new UiServerListLogic(this);
            if (logic != null) {
                logic.Open();
            }
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel() {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        private void OpenLoginNoticeList() {
            // OpenRegisterNotice itself does nothing until a notice has been set.
            if (GameMaster.UIRegisterNoticeLogic != null) {
                GameMaster.UIRegisterNoticeLogic.OpenRegisterNotice();
            }
        }
    }
}
