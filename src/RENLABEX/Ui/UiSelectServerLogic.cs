/*
 * A second server-selection window. It writes the chosen server into the game master's ServerInfo
 * rather than keeping its own. Open, ignored while showing, starts an untracked request for the
 * last-loaded server id. The response goes through the same state and dll-version checks as the
 * login screen; on success it stores a recommended-server view entry and the server info and
 * raises EventRefreshServerInfo. Close saves the game master's server id as the last-loaded one.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon;
using LiteCommon.Coroutine;
using LitJson;
using System;
using System.Collections;
using UnityEngine;

namespace RENLABEX.Ui {
    public class UiSelectServerLogic : BomberUiLogicBase {
        public class CServerSimpleInfo {
            public int ServerId;
            public string ServerName;
        }
        const string const_StrSelectServerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_QQlogingwindow/ui_QQlogingwindow.prefab";
        /// <summary>
        /// Filled only through SetRecommServerList, which ignores null, so it keeps the last
        /// non-null entry.
        /// </summary>
        public CServerViewInfo ServerViewInfo = null;

        RENLABEX.Game.CGameMaster m_aGameMaster;

        public delegate void DelegateRefreshServerInfo();

        public DelegateRefreshServerInfo EventRefreshServerInfo;

        public override void Open() {
            if (IsShowing) {
                return;
            }
            AddNeedResources(const_StrSelectServerPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            int nServerId = LocalSettingHelper.GetInt("lastLoadedSvrId", -1);
            // The coroutine handle is not kept, so Close cannot stop this request, and a response
            // that arrives later still goes on to update the game master's ServerInfo.
            CoroutineManager.Instance.StartCoroutine(RequestServerState(nServerId));
            base.Open();
        }

        public RENLABEX.Game.CGameMaster GameMaster {
            get {
                return m_aGameMaster;
            }
        }

        public UiSelectServerLogic(RENLABEX.Game.CGameMaster iGameMaster) {
            m_aGameMaster = iGameMaster;
        }

        public override void Close() {
            // The id is saved whenever ServerInfo exists, including an id of 0.
            if (m_aGameMaster.ServerInfo != null) {
                LocalSettingHelper.SetInt("lastLoadedSvrId", m_aGameMaster.ServerInfo.ServerId);
            }
            base.Close();
        }

        public void SetRecommServerList(CServerViewInfo aServerViewInfo) {
            if (aServerViewInfo != null) {
                ServerViewInfo = aServerViewInfo;
            }
        }

        /// <summary>
        /// 刷新选择登陆的服务器信息
        /// </summary>
        public void SetupSelectServer(RENLABEX.Ui.CServerInfo aServerInfo) {
            if (aServerInfo != null) {
                m_aGameMaster.ServerInfo = aServerInfo;
                if (EventRefreshServerInfo != null) {
                    EventRefreshServerInfo();
                }
            }
            else {
                LiteCommon.BLog.E("CServerInfo is null");
            }
        }

        IEnumerator RequestServerState(int nServerId) {
            string strIp = "";
            if (CGameMaster.Instance.Account != null && CGameMaster.Instance.Account.aLoginInfo != null) {
                // Debug and DebugSDK use the debug list URL; every other package type uses the
                // release URL.
                if (Main.Instance.ESelectBaleType == E_SelectBaleType.Debug || CGameMaster.Instance.SelectBaleType == E_SelectBaleType.DebugSDK) {
                    strIp = CGameMaster.Instance.DatGameInfo.iHttpUrl.SERVERLISTHTTPDEBUG;
                }
                else {

                    strIp = CGameMaster.Instance.DatGameInfo.iHttpUrl.SERVERLISTHTTP;
                }
            }
            // Without a URL the request is dropped with only a log, and listeners are not
            // notified.
            if (string.IsNullOrEmpty(strIp)) {
                Debug.LogError("serverIp is null!!!");
                yield break;
            }

            // Same defaults as the login screen: pid -1 and gid "-1" when absent, and pid 0 when
            // pid does not parse.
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
            if (!Application.isEditor) {
                strIdfa = AndroidFunctionLinker.Instance.IMEI;
            }

            // This query carries only the server id, pid, gid, bundle version and device id.
            string strServerUrl = strIp + "/login/newgetserverinfo?serverId=" + nServerId + "&pid=" + pid + "&gid="
                + groupId + "&clientversion=" + RENLABEXGameVersion.BundleVersion + "&imei=" + strIdfa;
            UnityEngine.Debug.Log("strUrl=" + strServerUrl);
            using (WWW www = new WWW(strServerUrl)) {
            yield return www;
            // Transport errors and empty bodies are only logged; no window opens and the server
            // info is left unchanged.
            if (www.error != null) {
                Debug.LogError("request server state error!!!");
                yield break;
            }

            if (string.IsNullOrEmpty(www.text)) {
                Debug.LogError("server state info is null!!!");
                yield break;
            }
            LitJson.JsonData data = JsonMapper.ToObject(www.text);
            if (!Application.isEditor) {
                int verState = -1;
                if (data.Keys.Contains("state")) {
                    verState = (int)data["state"];
                }
                Debug.Log("verState=" + verState);
                if (verState == 1) {
                    Debug.Log("GoToInitMoudle3");
                    CGameMaster.Instance.GoToInitMoudle();
                    yield break;
                }
                int minDllVersion = -1;
                if (data.Keys.Contains("mindllversion")) {
                    // This is a direct cast, so mindllversion has to be a JSON integer here.
                    minDllVersion = (int)data["mindllversion"];
                }
                Debug.Log("RENLABEXGameVersion.StartDllVersion=" + RENLABEXGameVersion.StartDllVersion + ",minDllVersion=" + minDllVersion);
                // Example: StartDllVersion 3 with minDllVersion 4 gives 3 < 4, so the game
                // reinitialises; a missing key keeps -1.
                if (RENLABEXGameVersion.StartDllVersion < minDllVersion) {
                    Debug.Log("GoToInitMoudle4");
                    CGameMaster.Instance.GoToInitMoudle();
                    yield break;
                }
            }
            int msgState = (int)data["msgstate"];
            // The request stops only when msgstate is not 1 and a message is present; a failing
            // state without a message still goes on to the server update.
            if (msgState != 1 && data.Keys.Contains("msg")) {
                Debug.LogError("server is not available now!!!");
                BLog.OutputLogs(data["msg"].ToString());
                yield break;
            }
            try {
                CServerViewInfo aServerViewInfo = new CServerViewInfo();
                // The recommended entry gets its label from a text id and is stored before the
                // server info.
                aServerViewInfo.strName = CTools.GetTextByStrID(90041731);
                SetRecommServerList(aServerViewInfo);
                RENLABEX.Ui.CServerInfo aServerInfo = new RENLABEX.Ui.CServerInfo();
                aServerInfo.ServerId = (int)data["serverId"];
                aServerInfo.strServerName = (string)data["name"];
                aServerInfo.StateId = (int)data["stateId"];
                // A failure on any of the three required fields is caught below, and ServerInfo
                // keeps its previous value.
                SetupSelectServer(aServerInfo);
            }
            catch (Exception e) {
                UnityEngine.Debug.LogError("parse serverinfo fail!!!" + e);
            }
            }
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel() {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }
}
