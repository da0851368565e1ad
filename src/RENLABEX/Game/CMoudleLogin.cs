/*
 * Runs the client login flow as a game-master module, from the account and server windows to
 * handing a chosen role to the play module. EnterToGame fetches server connection info over HTTP,
 * connects the game socket, sends a pre-login and, after an optional queue, the login message. A
 * successful login reply loads the role scene and then opens create-role or select-role. Camp
 * choice and enter-scene requests follow, and the enter-scene reply switches to the play module.
 * The single m_eLoginState field gates which network step may run next. Create registers the
 * response handlers and master events, and Release removes them and resets the state.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using RENLABEX.SDK;
using RENLABEX.Ui;
using LiteCommon;
using LiteCommon.Coroutine;
using LiteCommon.Package;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using LiteExtra;
using System;
using System.Linq;
using message;
namespace RENLABEX.Game
{
    /// <summary>
    /// Module lifetime runs from Create to Release; the UI logic fields are built lazily and closed
    /// in Release, so one instance can be created again by a later Create.
    /// </summary>
    public class CMoudleLogin : IMoudle
    {
        /// <summary>
        /// Scene loaded by OnGotoCreateOrSelect after a successful login; InitLoginScene expects
        /// its main camera to carry a LoginSceneHelperBase component.
        /// </summary>
        const string LOGIN_SCENE_NAME = "MT_CreatRole.unity";

        private CGameMaster m_iMaster = null;
        private UiLoginLogic m_uiLogin = null;
        private UiCreateRoleLogic m_uiCreateRole = null;
        private UiSelectRoleLogic m_uiSelectRole = null;
        private UiCreateRoleSelectCampLogic m_uiSelectCamp = null;
        private UiSelectLoginLogic m_uiSelectLoginLogic = null;
        private RENLABEX.Ui.UiLoginResultTipLogic m_LoginResultTipLogic = null;
        private RENLABEX.Ui.UiAppearanceSettingsLogic m_uiApperanceSettingsLogic = null;
        /// <summary>
        /// Built on first access; Release closes it and nulls the field, so the next access builds
        /// a fresh instance.
        /// </summary>
        public RENLABEX.Ui.UiLoginLogic UiLogicLogic
        {
            get
            {
                if (m_uiLogin == null)
                {
                    m_uiLogin = new RENLABEX.Ui.UiLoginLogic(this);
                }
                return m_uiLogin;
            }
        }
        /// <summary>
        /// Built on first access like UiLogicLogic, but Release never closes or clears it, so the
        /// same instance survives a Release.
        /// </summary>
        public UiLoginResultTipLogic LoginResultTipLogic
        {
            get
            {
                if (m_LoginResultTipLogic == null)
                {
                    m_LoginResultTipLogic = new RENLABEX.Ui.UiLoginResultTipLogic();
                }
                return m_LoginResultTipLogic;
            }
        }


        private int m_nRemainLoading = 0;		//创建角色加载资源个数
        private List<CSpriteModel> m_ltModel;

        /// 基础信息
        ///    
        private List<CLoginRoleInfo> m_ltRoleInfo = new List<CLoginRoleInfo>();
        /// <summary>
        /// Role that camp selection and the camp result act on; set by a successful create-role
        /// reply or by OpenUiSelectCamp.
        /// </summary>
        private int m_nRoleId = 0;
        /// <summary>
        /// True from the moment the role scene load is requested until OnLevelLoaded handles its
        /// completion; OnLevelLoaded ignores calls while it is false.
        /// </summary>
        private bool m_bLoadingScene = false;
        /// <summary>
        /// Set only by OnComplate when the Login preload finishes; GotoCreateOrSelectRole waits for
        /// it.
        /// </summary>
        private bool m_bAheadLoadFinish = false;
        /// <summary>
        /// Camp picked in SendRoleToSever, passed to MoudlePlay.Init on entering the scene; stays
        /// -1 when no camp was chosen in this module's lifetime.
        /// </summary>
        int theCampID_firstSelect = -1;
        public int NRoleID
        {
            get { return m_nRoleId; }
        }
        /// <summary>
        /// Found on the main camera by InitLoginScene and released in Release; null until the role
        /// scene is initialised.
        /// </summary>
        private LoginSceneHelperBase m_loginSceneHelper = null;
        public LoginSceneHelperBase LoginSceneHelper
        {
            get { return m_loginSceneHelper; }
            private set { m_loginSceneHelper = value; }
        }
        public CGameMaster Master
        {
            get { return m_iMaster; }
        }
        bool m_bFirstCreate = true;
        public List<CLoginRoleInfo> LtRoleInfo
        {
            get { return m_ltRoleInfo; }
        }
        public CMoudleLogin(CGameMaster iMaster)
        {
            m_iMaster = iMaster;
        }

        //-------------------------------------------------------------------------
        public void OnApplicationPause(bool paused)
        {


        }
        /// <summary>
        /// All response handlers are registered before anything is sent, and the loading-finished
        /// event is subscribed before the loading window opens. LoadingOpenFinish is the only path
        /// shown from here to the account window. The BeforeLogin preload starts here; the Login
        /// preload starts only later, in OnLevelLoaded.
        /// </summary>
        public void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SLoginMsg11>(11, HandleMsgLoginReturn);
            ATPackage.Instance.RegistResponseCallback<SCreateRoleResultMsg13>(13, HandleMsgCreateRoleReturn);
            ATPackage.Instance.RegistResponseCallback<SResponseRoleEnterSceneMsg15>(15, HandleMsgEnterSceneReturn);
            ATPackage.Instance.RegistResponseCallback<SRoleSelectCampResult445>(445, HandleMsgSelectCampResult);
            ATPackage.Instance.RegistResponseCallback<SSwitchToBattleServerMsg616>(616, HandleSwitchServer);

            ATPackage.Instance.RegistResponseCallback<SPreLoginResult2>(2, HandlePreLogin);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionInfoMsg347>(347, HandleUnionInfoDelegate);
            // Resets per-session flags so a module created again after Release starts with no camp
            // picked and the create button usable.
            theCampID_firstSelect = -1;
            isCanClickAgain = true;
            m_iMaster.EventUpdateAccount += UpdateAccount;
            m_iMaster.EventLoadingUIOpenFinish += LoadingOpenFinish;
            Master.UiShade.Open();
            Master.UICommonNotice.Open();
            Master.OpenLoadingWnd(0, "", 0, false, true, false, true, true);
            AheadLoadManager.GetInstance().Action(AheadLoadManager.E_HeadLoadType.BeforeLogin, this);

            // Resources.Load returns null when the asset is absent, so the warm-up is simply
            // skipped in that build.
            ShaderVariantCollection shaderVariants = Resources.Load<ShaderVariantCollection>("MELRATRAShaderVariants");
            if (shaderVariants)
            {
                shaderVariants.WarmUp();
            }
            CGameMaster.Instance.EventOnNetGameDisconnect += OnGameSvDisconnect;
            RequestNotice();
        }

        /// <summary>
        /// Fetches the notice shown on the register screen. pid and gid fall back to "-1" when
        /// empty, so the query always has both parameters. An HTTP error or an empty body is logged
        /// and ends the coroutine. JSON parsing and field reads sit inside a try, so a malformed
        /// reply is logged instead of escaping the coroutine.
        /// </summary>
        private IEnumerator CoroRequestNotice()
        {
            string pid = "-1";
            string gid = "-1";
            if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.pid))
            {
                pid = CGameMaster.Instance.Account.aLoginInfo.pid;
            }
            if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.gid))
            {
                gid = CGameMaster.Instance.Account.aLoginInfo.gid;
            }
            var url = m_iMaster.DatGameInfo.iHttpUrl.NOTICE_INFO_HTTP + "?pid=" + pid + "&gid=" + gid;
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                BLog.E("request notice url:" + url);
                BLog.E("request notice errror:" + www.error);
                yield break;
            }
            if (string.IsNullOrEmpty(www.text))
            {
                BLog.E("request notice is null:");
                yield break;
            }
            try
            {
                JsonData theENov_Info = JsonMapper.ToObject(www.text);


                ICollection<string> keys = theENov_Info.Keys;
                // The notice is set only when both keys exist; a reply missing either key leaves
                // the current notice untouched without logging.
                if (keys != null && keys.Count > 0 && keys.Contains("ggtitle") && keys.Contains("ggcontext"))
                {
                    // JsonData's explicit string conversion throws when the field is not a string,
                    // and the catch below turns that into a logged error.
                    var title = (String)theENov_Info["ggtitle"];
                    var content = (String)theENov_Info["ggcontext"];
                    m_iMaster.UIRegisterNoticeLogic.SetRegisterNotice(new RegisterNoticeInfo(title, content));
                }
            }
            catch (Exception e)
            {
                BLog.E("parse notice errror:" + e.Message);
            }
        }
        /// <summary>
        /// The module does not derive from MonoBehaviour, so its coroutines run through
        /// CoroutineManager.
        /// </summary>
        void RequestNotice()
        {
            CoroutineManager.Instance.StartCoroutine(CoroRequestNotice());
        }



        /// <summary>
        /// Tears down in roughly the reverse order of Create: it closes the windows, clears the
        /// role list and releases the scene helper. It then resets the login state and scene flags
        /// and removes every handler and event subscription. The Complate unsubscription covers a
        /// release made after the scene loaded but before the Login preload finished.
        /// </summary>
        public void Release()
        {
            if (m_uiLogin != null)
            {
                m_uiLogin.Close();
                m_uiLogin = null;
            }
            if (m_uiCreateRole != null)
            {
                m_uiCreateRole.Close();
                m_uiCreateRole = null;
            }
            if (m_uiSelectRole != null)
            {
                m_uiSelectRole.Close();
                m_uiSelectRole = null;
            }
            if (m_uiApperanceSettingsLogic != null)
            { m_uiApperanceSettingsLogic.Close(); }
            if (m_uiSelectCamp != null)
            {
                m_uiSelectCamp.Close();
                m_uiSelectCamp = null;
            }
            if (m_uiLoginQueueLogic != null)
            {
                m_uiLoginQueueLogic.Close();
                m_uiLoginQueueLogic = null;
            }
            // Clears the list in place, so a caller holding LtRoleInfo sees it empty as well.
            m_ltRoleInfo.Clear();

            if (LoginSceneHelper != null)
            {
                LoginSceneHelper.Release();
                LoginSceneHelper = null;
            }


            Master.AudioPlay.StopBGMForce();

            // Clearing the server id and state means the next EnterToGame treats any server as a
            // new choice and starts from None.
            m_nServerId = 0;
            m_eLoginState = E_LoginState.None;
            m_bLoadingScene = false;
            m_bAheadLoadFinish = false;
            m_bLoginSceneInited = false;
            AheadLoadManager.GetInstance().Complate -= OnComplate;
            m_iMaster.EventLoadingUIOpenFinish -= LoadingOpenFinish;
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionInfoMsg347>(347, HandleUnionInfoDelegate);
            ATPackage.Instance.UnregistResponseCallBack<SLoginMsg11>(11, HandleMsgLoginReturn);
            ATPackage.Instance.UnregistResponseCallBack<SCreateRoleResultMsg13>(13, HandleMsgCreateRoleReturn);
            ATPackage.Instance.UnregistResponseCallBack<SResponseRoleEnterSceneMsg15>(15, HandleMsgEnterSceneReturn);
            ATPackage.Instance.UnregistResponseCallBack<SRoleSelectCampResult445>(445, HandleMsgSelectCampResult);
            ATPackage.Instance.UnregistResponseCallBack<SSwitchToBattleServerMsg616>(616, HandleSwitchServer);
            ATPackage.Instance.UnregistResponseCallBack<SPreLoginResult2>(2, HandlePreLogin);
            m_iMaster.EventUpdateAccount -= UpdateAccount;
            AheadLoadManager.GetInstance().Stop();
            // StopAllSelf cancels every timer registered with this module, including the repeating
            // role-deletion countdown and the OnAni one-shot.
            ResourceManager.Instance.ClearResourceByType(ResourceManager.E_ResourcePersistType.PersistMoudle);
            TimeCallBack.StopAllSelf(this);
            CGameMaster.Instance.EventOnNetGameDisconnect -= OnGameSvDisconnect;
        }

        /// <summary>
        /// Only stores the reply in the shared DataCommon under a fixed key; nothing else happens
        /// on receipt.
        /// </summary>
        void HandleUnionInfoDelegate(SResponseUnionInfoMsg347 obj)
        {
            CGameMaster.Instance.DataCommon.Set("UnionInfoPreCache", obj);
        }

        /// <summary>
        /// 关闭默认的加载界面回调
        /// </summary>
        public void OnLevelLoaded()
        {
            // Only a scene load started by this module counts. Complate is subscribed before
            // Action starts the Login preload, so a completion fired during Action is not missed.
            // The loading flag is cleared before the GC callback runs, so GotoCreateOrSelectRole's
            // guard can pass.
            if (m_bLoadingScene)//加载完成,切换到创建或者选择界面
            {
                PackageLoader.UnLoadUnUsedAssetBundles();
                AheadLoadManager.GetInstance().Complate += OnComplate;
                AheadLoadManager.GetInstance().Action(AheadLoadManager.E_HeadLoadType.Login, this);
                m_bLoadingScene = false;

                PackageLoader.AsyncSystemGC(() => { GotoCreateOrSelectRole(); });
            }
        }

        /// <summary>
        /// Called from both the post-GC callback and OnComplate. It returns early while the scene
        /// is still loading or the Login preload has not completed, so the role window opens only
        /// after both have happened.
        /// </summary>
        private void GotoCreateOrSelectRole()
        {
            if (m_bLoadingScene || !m_bAheadLoadFinish)
            {
                return;
            }
            // An account with no roles gets the create path. The full-screen movie plays only for
            // the two listed game types; any other type goes straight to the create window.
            if (m_ltRoleInfo.Count <= 0)
            {
                m_iMaster.LogReport.CheckSendKeyPoint(EKeyPoint.PlayCG, true);
                switch (Main.Instance.GameNameType)
                {
                    case E_GameNameType.Youlong:
                        Handheld.PlayFullScreenMovie("Cg.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
                        break;
                    case E_GameNameType.GuiYu:
                        Handheld.PlayFullScreenMovie("Cg1.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
                        break;
                }
                OpenUiCreateRole();
            }
            else
            {
                OpenUiSelectRole();
            }
        }
        /// <summary>
        /// Unsubscribes itself, so completion is handled once per OnLevelLoaded.
        /// </summary>
        void OnComplate()
        {
            m_bAheadLoadFinish = true;
            AheadLoadManager.GetInstance().Complate -= OnComplate;
            GotoCreateOrSelectRole();
        }

        //-------------------------------------------------------------------------
        public void Update(float fDeltaTime)
        {
            if (EventCall != null)
            {
                EventCall();
                EventCall = null;
            }
            if (bNetConnected == true)
            {
                bNetConnected = false;
                CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.CONNECT_SERVER_SUC, "_ok");
            }
            if (bSendMsg1 == true)
            {
                bSendMsg1 = false;
                CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.SEND_MSG1, "_ok");
            }
        }
        //-------------------------------------------------------------------------
        public void LateUpdate()
        {
        }

        //-------------------------------------------------------------------------
        public void HandleInput(InputData iInputData)
        {
        }
        /// <summary>
        /// Keeps helper initialisation to once per module lifetime; Release resets it.
        /// </summary>
        bool m_bLoginSceneInited = false;
        /// <summary>
        /// The scene type passed on the first successful call is the only one sent to EnterScene.
        /// For example, OpenUiCreateRole then OpenUiSelectRole leaves the helper in the create-role
        /// scene. A missing camera or helper returns before the flag is set, so a later call tries
        /// again.
        /// </summary>
        void InitLoginScene(LoginSceneHelperBase.EnterSceneType type)
        {
            if (m_bLoginSceneInited)
            {
                return;
            }
            if (Camera.main == null)
            {
                BLog.E("no main camera in login scene!!!");
                return;
            }
            LoginSceneHelper = Camera.main.GetComponent<LoginSceneHelperBase>();
            if (LoginSceneHelper == null)
            {
                BLog.E("no LoginSceneHelperBase in login scene!!!");
                return;
            }
            LoginSceneHelper.Init();
            m_bLoginSceneInited = true;
            m_loginSceneHelper.EnterScene(type);
            Master.AudioPlay.Play(91900899, CLogicAudioPlay.AudioType.Background);
        }

        /// <summary>
        /// On success it stores account, voice and jump-server values and rebuilds the role list.
        /// It counts roles at or above level 30 into OtherFullLevelRoleCount, stores the login key,
        /// starts loading the role scene and creates the reconnect logic. It then starts a
        /// one-second repeating countdown for roles being deleted. On failure it shows the server
        /// text when there is one and resets the network.
        /// </summary>
        void HandleMsgLoginReturn(SLoginMsg11 msg)
        {
            if (msg.succ)
            {
                m_eLoginState = E_LoginState.None;//发完登录包，悔恨回复空闲状态，因为有可能要切换游戏服，以后如果有个强制退回账号登录窗口的操作也可以放在这里
                CGameMaster.Instance.Account.aLoginInfo.accId = msg.accid;
                CGameMaster.Instance.Account.aLoginInfo.voiceId = msg.vid;
                CGameMaster.Instance.Account.aLoginInfo.voiceTag = msg.vvtag;
                CGameMaster.Instance.IsInJumpOverServer = msg.isJumpNewInstance;
                m_iMaster.LogReport.CheckSendKeyPoint(EKeyPoint.LoginSuc, true);
                const int MIN_LEVE_LIMIT = 30;
                // A null roles field replaces the list with a new empty one instead of clearing
                // it; a non-null field rebuilds the existing list in place.
                if (msg.roles != null)
                {
                    m_ltRoleInfo.Clear();
                    for (int i = 0; i < msg.roles.Count; i++)
                    {
                        m_ltRoleInfo.Add(new CLoginRoleInfo(msg.roles[i]));
                    }
                }
                else
                {
                    m_ltRoleInfo = new List<CLoginRoleInfo>();
                }
                // Adds to the master's existing count without resetting it first; for example
                // roles at levels 12, 30 and 45 raise it by 2.
                if (m_ltRoleInfo != null)
                {
                    for (int i = 0; i < m_ltRoleInfo.Count; i++)
                    {
                        if (m_ltRoleInfo[i] != null && m_ltRoleInfo[i].level >= MIN_LEVE_LIMIT)
                        {
                            m_iMaster.OtherFullLevelRoleCount++;
                        }
                    }
                }
                Master.loginKey = msg.loginKey;
                OnGotoCreateOrSelect();

                m_iMaster.CreateReconnect();


                if (AndroidFunctionLinker.Instance != null)
                {
                    AndroidFunctionLinker.Instance.RegisterXgSDKWithAccount(msg.accid);
                }

                // Repeats every second until Release stops all timers owned by this module.
                TimeCallBack.BeginForNormalCallBack(this, 1f, RefreshDelingRoleTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            else
            {
                if (!string.IsNullOrEmpty(msg.errMsg))
                {
                    CGameMaster.Instance.UICommonNotice.ShowNotice(msg.errMsg);
                }

                m_eLoginState = E_LoginState.None;//登录失败，恢复空闲状态
                m_iMaster.ResetNet();
            }
        }
        /// <summary>
        /// The window closes and the loading screen opens before the scene load is requested. The
        /// flag set afterwards tells OnLevelLoaded that the completion belongs to this load.
        /// </summary>
        void OnGotoCreateOrSelect()
        {
            CloseLogin();
            m_iMaster.OpenLoadingWnd(0, "", 0, true, false, true, true, false);

            PackageLoader.Instance.LoadScene(LOGIN_SCENE_NAME, null, null, null);
            m_bLoadingScene = true;
        }


        ///处理游戏服务端发回的创建角色消息
        ///如果成功则：
        ///     记录新角色并通知创建完成
        void HandleMsgCreateRoleReturn(SCreateRoleResultMsg13 msg)
        {
            // A reply for a roleId already in the list does not add a second entry. m_nRoleId is
            // updated either way, so the camp selection that follows targets the new role.
            if (msg.success)
            {
                if (m_ltRoleInfo.Find((p) => { return p.roleId == msg.info.roleId; }) == null)
                {
                    m_ltRoleInfo.Add(new CLoginRoleInfo(msg.info));
                }

                m_nRoleId = msg.info.roleId;
                AppsFlyersCreateRole();
                // Role data goes to the platform SDK only in player builds that are not Debug
                // packages and only when the Android linker exists.
                if (!UnityEngine.Application.isEditor && Main.Instance.ESelectBaleType != E_SelectBaleType.Debug)
                {
                    if (AndroidFunctionLinker.Instance != null)
                    {
                        CSDKRoleInfo roleinfo = new CSDKRoleInfo();
                        roleinfo.iType = 0;
                        roleinfo.sid = msg.info.roleId.ToString();
                        roleinfo.sname = msg.info.roleName;
                        roleinfo.sctime = msg.info.roleCTime.ToString();
                        roleinfo.uploadtype = 2;
                        AndroidFunctionLinker.Instance.SetRoleInfo(roleinfo);
                    }
                }
            }
            else
            {
                // A failed create reopens the create button through isCanClickAgain; errorTxtId 0
                // or below shows no text.
                if (msg.errorTxtId > 0)
                {
                    Master.UICommonNotice.ShowNotice(CTools.GetTextByStrID(msg.errorTxtId));
                }
                isCanClickAgain = true;
            }

            // Raised for both outcomes, so listeners must read the success flag.
            if (EventCreateRoleComplete != null)
            {
                EventCreateRoleComplete(msg.success);
            }

        }

        /// <summary>
        /// Sends an event with a fixed name and value key through the Android linker; in the editor
        /// nothing is sent.
        /// </summary>
        private void AppsFlyersCreateRole()
        {
            CSDKAppsFlyerInfo info = new CSDKAppsFlyerInfo();
            info.strEventName = "custom_loss";
            info.strEventValuesKey = "role_create_end";
            if (!UnityEngine.Application.isEditor)
            {
                AndroidFunctionLinker.Instance.AppsFlyerEvent(info);
            }
        }
        ///处理游戏服务端发回的进入场景消息
        ///如果成功则：
        ///     查找对应的本地角色并进入游戏
        void HandleMsgEnterSceneReturn(SResponseRoleEnterSceneMsg15 msg)
        {
            // The camp window closes on success even if the role lookup below fails; an unknown
            // roleId only closes the quick-loading screen and stays on the login module.
            if (msg.success)
            {
                CloseSelectCamp();
                int nMaxLevel = GameConfigData.Get().player_max_level;
                var xRoleInfo = LtRoleInfo.Find(p => { return p.roleId == msg.roleId; });

                if (xRoleInfo == null)
                {
                    m_iMaster.CloseQuickLoading();
                    return;
                }
                if (!UnityEngine.Application.isEditor && Main.Instance.ESelectBaleType != E_SelectBaleType.Debug)
                {
                    if (AndroidFunctionLinker.Instance != null)
                    {
                        CSDKRoleInfo roleinfo = new CSDKRoleInfo();
                        roleinfo.iType = 1;
                        roleinfo.sid = xRoleInfo.roleId.ToString();
                        roleinfo.sname = xRoleInfo.roleName;
                        roleinfo.slevel = xRoleInfo.level.ToString();
                        // Unset values are sent as "-1"; for example a peakLevel of 0 becomes "-1"
                        // while 5 becomes "5", and roleLevelMTime follows the same rule.
                        roleinfo.speaklevel = xRoleInfo.peakLevel > 0 ? xRoleInfo.peakLevel.ToString() : "-1";
                        roleinfo.smoney = xRoleInfo.roleCoinNum.ToString();
                        roleinfo.sunion = xRoleInfo.unionName;
                        roleinfo.sctime = xRoleInfo.roleCTime.ToString();
                        roleinfo.sleveluptime = xRoleInfo.roleLevelMTime > 0 ? xRoleInfo.roleLevelMTime.ToString() : "-1";
                        roleinfo.uploadtype = 0;
                        AndroidFunctionLinker.Instance.SetRoleInfo(roleinfo);
                    }
                }

                // Entering with a role at the configured maximum level resets the count that
                // HandleMsgLoginReturn accumulated.
                if (xRoleInfo.level >= nMaxLevel)
                {
                    m_iMaster.OtherFullLevelRoleCount = 0;
                }



                // Init and ChangeMap are called on MoudlePlay only after the master has switched
                // to the play module.
                m_iMaster.GoToPlayMoudle();
                m_iMaster.MoudlePlay.Init(xRoleInfo, theCampID_firstSelect);
                m_iMaster.MoudlePlay.ChangeMap(msg.mapId, msg.position, 0, "");
            }
            else
            {
                m_iMaster.CloseQuickLoading();
                if (msg.errMsgId > 0)
                {
                    CGameMaster.Instance.UICommonNotice.ShowNotice(CTools.GetTextByStrID(msg.errMsgId));
                }
            }
        }

        /// <summary>
        /// The role id comes from the "RoleId" entry written by SyncToServerEnterScene. A failed
        /// connect closes all windows and returns to the login module. A successful one defers the
        /// switch into EventCall, so it runs on the next Update: enter the battle server, start the
        /// play module with no camp, send the battle login with the given token, and load union
        /// info from the cache.
        /// </summary>
        void HandleSwitchServer(SSwitchToBattleServerMsg616 msg)
        {
            int cacheroleid = (int)CGameMaster.Instance.DataCommon.Get("RoleId");
            CLoginRoleInfo aRole = LtRoleInfo.Find(p => p.roleId == cacheroleid);
            Client aBattleClient = new Client();
            aBattleClient.ToConnect(msg.serverIp, msg.serverPort, (bResult) =>
            {
                if (!bResult)
                {
                    UILogicManager.Instance.CloseAllLogic();
                    m_iMaster.GoToLoginMoudle();
                }
                else
                {
                    EventCall = () =>
                    {
                        m_iMaster.EnterBattleServer(aBattleClient);
                        m_iMaster.GoToPlayMoudle();
                        m_iMaster.MoudlePlay.Init(aRole, -1);
                        message.CBattleServerLogin502 aMsg = new message.CBattleServerLogin502();
                        aMsg.roleId = aRole.roleId;
                        aMsg.strparams = msg.token;
                        ATPackage.Instance.SendToServer(aMsg, aBattleClient);
                        m_iMaster.MoudlePlay.LogicUnion.InitUnionInfoByCache();

                    };
                }
            });
        }


        void HandleMsgSelectCampResult(SRoleSelectCampResult445 _GameData)
        {
            // Only a positive result moves on to entering the scene with m_nRoleId; a negative
            // result is ignored without any message.
            if (_GameData.result)
                SyncToServerEnterScene(m_nRoleId);
        }

        /// <summary>
        /// Sends the create-role request; the reply arrives in HandleMsgCreateRoleReturn. A
        /// non-null colour list replaces the message's list entry by entry, while null leaves the
        /// message's own list as it was.
        /// </summary>
        public void SetupRoleInfo(E_Sex eSex, int nJobId, string strNameValue, List<NewColorInfo> _theCreatInfo = null)
        {
            CCreateRoleMsg12 aMsg = new CCreateRoleMsg12();
            aMsg.sex = (int)eSex;
            aMsg.careerId = nJobId;
            aMsg.name = strNameValue;
            if (_theCreatInfo != null)
            {
                aMsg.newColorInfo.Clear();
                for (int i = 0; i < _theCreatInfo.Count; i++)
                {
                    aMsg.newColorInfo.Add(_theCreatInfo[i]);
                }
            }
            ATPackage.Instance.SendToServer(aMsg, m_iMaster.NetGame);
        }
        /// <summary>
        /// Records the camp before sending, so the enter-scene reply that follows a positive camp
        /// result can pass it to the play module.
        /// </summary>
        public void SendRoleToSever(E_Camp eCamp)
        {
            CRoleSelectCampMsg444 aMsg = new CRoleSelectCampMsg444();
            aMsg.roleId = m_nRoleId;
            aMsg.camp = (int)eCamp;
            theCampID_firstSelect = (int)eCamp;
            ATPackage.Instance.SendToServer(aMsg, m_iMaster.NetGame);
        }

        /// <summary>
        /// 创建角色界面
        /// </summary>
        public void OpenUiCreateRole()
        {
            // The scene helper is initialised before the window opens, and the create button is
            // made usable again for each opening.
            if (m_uiCreateRole == null)
            {
                m_uiCreateRole = new UiCreateRoleLogic(Master);
            }
            InitLoginScene(LoginSceneHelperBase.EnterSceneType.SCENE_CREATEROLE);
            isCanClickAgain = true;
            m_uiCreateRole.Open();
            m_iMaster.LogReport.CheckSendKeyPoint(EKeyPoint.CreateRole, true);
        }
        /// <summary>
        /// 选择角色界面
        /// </summary>
        public void OpenUiSelectRole()
        {
            // The window instance is kept across openings; only Release discards it.
            if (m_uiSelectRole == null)
            {
                m_uiSelectRole = new UiSelectRoleLogic(this);
            }
            InitLoginScene(LoginSceneHelperBase.EnterSceneType.SCENE_SELECTROLE);
            m_uiSelectRole.Open();
        }
        /// <summary>
        /// 关闭选择角色界面
        /// </summary>
        public void CloseSelectRoleWnd()
        {
            // Closes without nulling, so the next OpenUiSelectRole reuses the same window.
            if (m_uiSelectRole != null)
            {
                m_uiSelectRole.Close();
            }
        }
        public void OpenUiSelectCamp(int nRoleId)
        {
            // Sets the role that SendRoleToSever and the camp result will act on, then shows the
            // camp window.
            m_nRoleId = nRoleId;
            OpenSelectCamp();
        }

        /// <summary>
        /// 打开选阵营界面
        /// </summary>
        public void OpenSelectCamp(bool bIsCreateRole = false)
        {
            // Passing true dereferences m_uiCreateRole without a null check, so the create-role
            // window must have been opened first.
            if (bIsCreateRole)
            {
                m_uiCreateRole.Close();
                CloseSelectRoleWnd();
            }
            else
            {
                CloseSelectRoleWnd();
            }
            if (m_uiSelectCamp == null)
            {
                m_uiSelectCamp = new UiCreateRoleSelectCampLogic(Master);
            }
            m_uiSelectCamp.Open();
            // Schedules OnAni once after 0.1 seconds; the timer is owned by this module and
            // cancelled by Release if still pending.
            TimeCallBack.BeginForNormalCallBack(this, 0.1f, OnAni, TimeCallBack.E_Style.E_Style_Once);
        }
        void OnAni(object iTarget)
        {
        }
        /// <summary>
        /// 关闭阵营选择界面
        /// </summary>
        public void CloseSelectCamp()
        {
            if (m_uiSelectCamp != null)
            {
                m_uiSelectCamp.Close();
            }
        }
        public void LoadingOpenFinish()
        {
            // Unsubscribes itself, so later loading windows do not reopen the account window.
            m_iMaster.EventLoadingUIOpenFinish -= LoadingOpenFinish;
            OpenLoinOrSelectServer();
        }

        //切换角色
        public void SyncToServerEnterScene(int nRoleId, bool bLeaveBattle = false)
        {
            // Caches the role id for HandleSwitchServer, sends the enter request handled by
            // HandleMsgEnterSceneReturn, and remembers the last chosen role in local settings. It
            // also starts a low-quality avatar preload when the role and its avatar are known.
            CGameMaster.Instance.DataCommon.Set("RoleId", nRoleId);
            message.CRequestEnterSceneMsg14 aMsg = new message.CRequestEnterSceneMsg14();
            aMsg.roleId = nRoleId;
            aMsg.isBattleLeave = bLeaveBattle;
            ATPackage.Instance.SendToServer(aMsg, Master.NetGame);

            LocalSettingHelper.SetInt("Laskt_Select_RoleID", nRoleId);

            var lr = LtRoleInfo.Find((p) => { return p.roleId == nRoleId; });
            if (lr != null && lr.avatar != null)
            {
                AheadLoadManager.GetInstance().PerformPlayer(lr.avatar, AheadLoadManager.E_AvatarLoadType.Game_Low);
            }
        }

        // -------------------------------------------------

        private void UpdateAccount(E_AccountUPType eType, E_LoginErrorType nErrorType = E_LoginErrorType.None)
        {
            // Any update type closes the quick-loading screen. Only the three listed types raise
            // EventOpenLoginOrServer, and only LoginError passes the error type on; other types do
            // nothing more.
            if (m_iMaster == null)
                return;
            m_iMaster.CloseQuickLoading();
            switch (eType)
            {
                case E_AccountUPType.Login:
                    // 登录成功  OpenSelectServer
                    if (EventOpenLoginOrServer != null)
                        EventOpenLoginOrServer(E_LoginType.SelectServer);

                    break;
                case E_AccountUPType.LoginError:
                    // 登录失败
                    if (EventOpenLoginOrServer != null)
                        EventOpenLoginOrServer(E_LoginType.LoginError, nErrorType);
                    break;
                case E_AccountUPType.Logout:
                    // 已经登出
                    if (EventOpenLoginOrServer != null)
                        EventOpenLoginOrServer(E_LoginType.SelectLogin);
                    break;
            }
        }

        public void OpenLoinOrSelectServer()
        {
            // The server window opens directly only for an SDK login whose switch-account flag is
            // set. The flag is cleared, so the next call falls back to the account window.
            if (CGameMaster.Instance.Account.aLoginInfo.bSdkLogin)
            {
                if (AndroidFunctionLinker.Instance != null && AndroidFunctionLinker.Instance.bSDKWindowSwitchAccount == true)
                {
                    AndroidFunctionLinker.Instance.bSDKWindowSwitchAccount = false;
                    OpenLogin(E_LoginType.SelectServer);
                }
                else
                    OpenLogin(E_LoginType.SelectLogin);
            }
            else
                OpenLogin(E_LoginType.SelectLogin);
        }





        // --------------------------登录，断旧连新，随机名，选阵营，创建人物-----------------



        public DelegateOpenLoginOrServer EventOpenLoginOrServer = null;
        public Action<bool> EventCreateRoleComplete = null;
        public Action<UiLoginQueueLogic.QueueWaitType, int> EventOpenQueue = null;

        #region Login
        /// <summary>
        /// Set true by Create, OpenUiCreateRole and a failed create-role reply.
        /// </summary>
        public bool isCanClickAgain;
        delegate void DelegateCall();
        /// <summary>
        /// One pending action at a time; a second assignment before Update runs replaces the first.
        /// </summary>
        DelegateCall EventCall = null;
        
        UiSelectLoginLogic m_aUiLogin = null;

        /// <summary>
        /// Zero means no server chosen; EnterToGame compares against it to detect a change of
        /// server.
        /// </summary>
        int m_nServerId = 0;//当前正在登录的SERVERID
        UiLoginQueueLogic m_uiLoginQueueLogic = null;
        private RENLABEX.Ui.CLoginQueueInfo aLoginQueueInfo = null;
        public OnRefreshLloginQueueInfo EventOnRefreshLoginQueueInfo = null;
        /// <summary>
        /// Handle of the running ToConnectGameSV coroutine, kept so a server change or CancelQueue
        /// can stop it.
        /// </summary>
        private Coroutine m_aRequest = null;
        /// <summary>
        /// Advanced by the connect and pre-login steps and returned to None on most failures and on
        /// a successful login reply; see E_LoginState.
        /// </summary>
        E_LoginState m_eLoginState = E_LoginState.None;
        /// <summary>
        /// Built lazily; CloseLogin nulls it, so the next call builds a fresh window.
        /// </summary>
        public void OpenLogin(E_LoginType eType)
        {
            if (m_aUiLogin == null)
            {
                m_aUiLogin = new UiSelectLoginLogic(m_iMaster);
            }
            m_aUiLogin.Open(eType);
        }
        private void CloseLogin()
        {
            if (m_aUiLogin != null)
            {
                m_aUiLogin.Close();
                m_aUiLogin = null;
            }
        }
        private void OpenLoginQueue()
        {
            if (m_uiLoginQueueLogic == null)
            {
                m_uiLoginQueueLogic = new UiLoginQueueLogic(m_iMaster);
            }
            // Repeated queue replies call this each time, so the window opens only when it is not
            // already showing.
            if (!m_uiLoginQueueLogic.IsShowing)
            {
                m_uiLoginQueueLogic.Open();
            }
        }


        private void CloseLoginQueue()
        {
            // Nulls the field, so the next queue reply builds a new window.
            if (m_uiLoginQueueLogic != null)
            {
                m_uiLoginQueueLogic.Close();
                m_uiLoginQueueLogic = null;
            }
        }
        /// <summary>
        /// Ids of 0 or below are ignored after logging. Choosing a different server resets the
        /// network, the state and any running fetch. An already-connected state resends only the
        /// pre-login, and an idle state starts the HTTP fetch. Any in-progress state ignores the
        /// click: clicking server 5 twice finds GetServerInfo on the second click and does nothing.
        /// Clicking 7 during that fetch restarts everything for 7.
        /// </summary>
        public void EnterToGame(int nSvId)
        {
            CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONCLICK_LOGINBTN, "serverid=" + nSvId);
            if (nSvId <= 0)
                return;
            if (m_nServerId != nSvId)
            {
                m_iMaster.ResetNet();
                m_eLoginState = E_LoginState.None;
                if (m_aRequest != null)
                {
                    CoroutineManager.Instance.StopCoroutine(m_aRequest);
                    m_aRequest = null;
                }
                m_nServerId = nSvId;
            }
            if (m_eLoginState == E_LoginState.ConnectToServerSuccess)
            {
                RequestQueue();
                return;
            }
            else if (m_eLoginState == E_LoginState.None)
            {
                m_eLoginState = E_LoginState.GetServerInfo;
                m_aRequest = CoroutineManager.Instance.StartCoroutine(ToConnectGameSV(nSvId));
            }
        }

        public E_LoginState LoginState
        {
            get { return m_eLoginState; }
        }

        /// <summary>
        /// Chooses the server-list host by package type; an unknown type, or no account info,
        /// leaves the URL empty and the coroutine returns to None. The reply either rejects the
        /// server, which shows its message and refreshes that server's entry in the window, or
        /// gives an ip and port to connect to. Casts on the ip and port sit in a try, and any throw
        /// resets state and network.
        /// </summary>
        IEnumerator ToConnectGameSV(int nSvId)
        {
            string serverListUrl = "";
            if (CGameMaster.Instance.Account != null && CGameMaster.Instance.Account.aLoginInfo != null)
            {
                if (CGameMaster.Instance.SelectBaleType == E_SelectBaleType.Debug || CGameMaster.Instance.SelectBaleType == E_SelectBaleType.DebugSDK)
                {
                    serverListUrl = CGameMaster.Instance.DatGameInfo.iHttpUrl.SERVERLISTHTTPDEBUG;
                }
                else if (CGameMaster.Instance.SelectBaleType == E_SelectBaleType.Prerelease
                    || CGameMaster.Instance.SelectBaleType == E_SelectBaleType.Formal
                    || CGameMaster.Instance.SelectBaleType == E_SelectBaleType.IOS_ZX_XLCS)
                {
                    serverListUrl = CGameMaster.Instance.DatGameInfo.iHttpUrl.SERVERLISTHTTP;
                }
                else
                {
                    m_eLoginState = E_LoginState.None;
                    BLog.E(this, "獲取登陸類型錯誤:" + CGameMaster.Instance.SelectBaleType);
                }

            }
            if (string.IsNullOrEmpty(serverListUrl))
            {
                m_eLoginState = E_LoginState.None;
                yield break;
            }


            // pid stays -1 only when empty; a non-numeric pid makes TryParse write 0 into uid.
            int uid = -1;
            string gid = "-1";
            if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.pid))
            {
                int.TryParse(CGameMaster.Instance.Account.aLoginInfo.pid, out uid);
            }
            if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.gid))
            {
                gid = CGameMaster.Instance.Account.aLoginInfo.gid;
            }

            string imei = "";
            // IMEI is read from the Android linker only outside the editor; in the editor it stays
            // empty.
            if (!UnityEngine.Application.isEditor)
            {
                imei = AndroidFunctionLinker.Instance.IMEI;
            }

            // 审核专用代码,人为加取1
            string type = "";

            type = "1";
            
            int nLanguageType = (int)CGameMaster.Instance.CurLanguage;
            string rest = serverListUrl + "/login/newgetserverinfo?serverId=" + nSvId + "&pid=" + uid + "&gid=" + gid + "&language=" + nLanguageType + "&clientversion=" + RENLABEXGameVersion.BundleVersion + "&imei=" + imei + "&type=" + type;
            WWW www = new WWW(rest);
            yield return www;
            if (www.error != null)
            {
                Debug.LogError("request server state error!!!");
                CGameMaster.Instance.UICommonNotice.ShowNotice(90190183);//ALARM_SERVER_NOT_OPEN
                m_eLoginState = E_LoginState.None;
                CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONRECIEVE_LOGINSERVER, "serverid=" + nSvId + "error_" + www.error);
                yield break;
            }
            if (string.IsNullOrEmpty(www.text))
            {
                Debug.LogError("server state info is null!!!");
                CGameMaster.Instance.UICommonNotice.ShowNotice(90190183);//ALARM_SERVER_NOT_OPEN
                m_eLoginState = E_LoginState.None;
                CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONRECIEVE_LOGINSERVER, "serverid=" + nSvId + "_serverstateinfoisnull");
                yield break;
            }
            JsonData theENov_Info = JsonMapper.ToObject(www.text);

            // A rejection needs both a msgstate other than 1 and a "msg" key; a non-1 state
            // without "msg" falls through to the connect step below.
            if (((int)theENov_Info["msgstate"] != 1 && theENov_Info.Keys.Contains("msg")))
            {
                string msg = ((object)theENov_Info["msg"]).ToString();
                m_iMaster.UICommonNotice.ShowNotice(msg);
                BLog.OutputLogs(msg);
                CServerInfo serverInfo = new CServerInfo();
                serverInfo.ServerId = (int)theENov_Info["serverId"];
                serverInfo.strServerName = (string)theENov_Info["name"];
                serverInfo.StateId = (int)theENov_Info["stateId"];
                m_aUiLogin.SetupSelectServer(serverInfo);
                m_aUiLogin.ShowLastServerInfo();
                m_eLoginState = E_LoginState.None;
                CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONRECIEVE_LOGINSERVER, "serverid=" + nSvId + "_"+msg);
                yield break;
            }

            try
            {
                CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONRECIEVE_LOGINSERVER, "serverid=" + nSvId + "_OK");
                string strServerIp = (String)theENov_Info["serverIp"];
                int nServerPort = (int)theENov_Info["serverPort"];
                // State becomes ConnectToServer before connecting, so EnterToGame ignores clicks
                // until OnConnected reports.
                m_eLoginState = E_LoginState.ConnectToServer;
                m_iMaster.NetGame.ToConnect(strServerIp, nServerPort, OnConnected);
            }
            catch (Exception)
            {
                m_eLoginState = E_LoginState.None;
                m_iMaster.ResetNet();
            }
        }

        void OnGameSvDisconnect()
        {

        }

        bool bNetConnected = false;
        bool bSendMsg1 = false;
        /// <summary>
        /// Success marks the socket ready, syncs time and immediately sends the pre-login; failure
        /// returns to None and resets the network.
        /// </summary>
        private void OnConnected(bool _Result)
        {
            if (_Result)
            {
                bNetConnected = true;
                m_eLoginState = E_LoginState.ConnectToServerSuccess;
                m_iMaster.SyncTime();
                RequestQueue();
            }
            else
            {
                m_eLoginState = E_LoginState.None;
                m_iMaster.ResetNet();
            }
        }
        /// <summary>
        /// Sends the pre-login, whose reply is handled by HandlePreLogin. It does nothing unless
        /// the socket is connected and idle. EnterToGame reuses it to retry after a rejected token.
        /// </summary>
        private void RequestQueue()
        {
            if (m_eLoginState != E_LoginState.ConnectToServerSuccess)
                return;
            CPreLogin1 aMsg1 = new CPreLogin1();
            var testLanguage = Main.Instance.ESelectBaleType;

            /// 单独处理IOS某个渠道,这个渠道的账户和token传反了.
            if (testLanguage == E_SelectBaleType.IOS_ZX_XLCS)
            {
                aMsg1.usr = m_iMaster.Account.aLoginInfo.token;
                aMsg1.token = m_iMaster.Account.aLoginInfo.user;
            }
            else
            {
                aMsg1.usr = m_iMaster.Account.aLoginInfo.user;
                aMsg1.token = m_iMaster.Account.aLoginInfo.token;
            }

            aMsg1.pid = m_iMaster.Account.aLoginInfo.pid;
            aMsg1.gid = m_iMaster.Account.aLoginInfo.gid;
            aMsg1.loginType = m_iMaster.Account.aLoginInfo.ChannelType();
            aMsg1.timeStamp = m_iMaster.Account.aLoginInfo.timestamp;
            aMsg1.languageType = (int)CGameMaster.Instance.CurLanguage;
            ATPackage.Instance.SendToServer(aMsg1, m_iMaster.NetGame);
            // Picked up by Update, which reports the send once.
            bSendMsg1 = true;

            BLog.E("Login_____user:" + m_iMaster.Account.aLoginInfo.user
                + "loginType:"+ m_iMaster.Account.aLoginInfo.ChannelType() 
                + " timestamp:" + m_iMaster.Account.aLoginInfo.timestamp);
        }
        /// <summary>
        /// The quit-queue message goes out before ResetNet so it still has a connection. The fetch
        /// coroutine is stopped if one is running.
        /// </summary>
        public void CancelQueue()
        {
            SendQuitQueueMsg();
            m_nServerId = 0;
            m_iMaster.ResetNet();
            m_eLoginState = E_LoginState.None;
            if (m_aRequest != null)
            {
                CoroutineManager.Instance.StopCoroutine(m_aRequest);
            }
        }

        public void SendQuitQueueMsg()
        {
            // Reads the name from local settings; an empty name sends nothing.
            string strUserName = LocalSettingHelper.GetString("userName", "");
            if (!string.IsNullOrEmpty(strUserName))
            {
                CQuitLoginQueueMsg610 aMasg = new CQuitLoginQueueMsg610();
                aMasg.usr = strUserName;
                ATPackage.Instance.SendToServer(aMasg, m_iMaster.NetGame);
            }
        }

        void HandlePreLogin(SPreLoginResult2 result)
        {
            CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONRECIEVE_LOGINMSG2, m_eLoginState.ToString());
            // Replies arriving in any other state, such as after a cancel, are dropped after being
            // reported.
            if (m_eLoginState != E_LoginState.ConnectToServerSuccess && m_eLoginState != E_LoginState.LoginQueue && m_eLoginState != E_LoginState.PreEnter)
                return;
            BLog.E("Login_____ local user:" + CGameMaster.Instance.Account.aLoginInfo.user + "msg2_user:" + result.usr);
            BLog.E("Login_____result successful user:" + result.usr + " " + m_aUiLogin.ServerInfo.strServerName + "  preResult:" + result.preResult);
            // The user name and game token from this reply replace the account's values, and the
            // server id and name are taken from the server selected in the login window.
            CGameMaster.Instance.DataCommon.Set("userName", result.usr);
            CGameMaster.Instance.Account.aLoginInfo.user = result.usr;
            CGameMaster.Instance.Account.aLoginInfo.gameToken = result.gameToken;
            CGameMaster.Instance.Account.aLoginInfo.serverid = m_aUiLogin.ServerInfo.ServerId;
            CGameMaster.Instance.Account.aLoginInfo.servername = m_aUiLogin.ServerInfo.strServerName;
            
            // Values 0 and 3 go straight to the login message, 1 enters or updates the queue, and
            // 2 and 4 show a notice. Any other value changes nothing.
            if (result.preResult == 0 || result.preResult == 3)
            {
                if (m_aUiLogin.ServerInfo != null 
                    && !UnityEngine.Application.isEditor 
                    && Main.Instance.ESelectBaleType != E_SelectBaleType.Debug 
                    && AndroidFunctionLinker.Instance != null)
                {
                    AndroidFunctionLinker.Instance.SetCurServerInfo(m_aUiLogin.ServerInfo.ServerId.ToString(), m_aUiLogin.ServerInfo.strServerName);
                }
                SendLoginMsg();//不需要排队
            }
            else if (result.preResult == 1)
            {
                // Each queue reply creates the queue info once and then updates it, and
                // subscribers to EventOnRefreshLoginQueueInfo are told each time.
                m_eLoginState = E_LoginState.LoginQueue;
                OpenLoginQueue();
                if (aLoginQueueInfo == null)
                {
                    if (m_aUiLogin.ServerInfo != null)
                    {
                        aLoginQueueInfo = new RENLABEX.Ui.CLoginQueueInfo(m_aUiLogin.ServerInfo.strServerName, result.curNum, result.queueNum, result.leftTime);
                    }
                }
                else
                {
                    if (m_aUiLogin.ServerInfo != null)
                    {
                        aLoginQueueInfo.UpdateLoginQueueInfo(m_aUiLogin.ServerInfo.strServerName, result.curNum, result.queueNum, result.leftTime);
                    }
                }
                if (aLoginQueueInfo != null)
                {
                    if (EventOnRefreshLoginQueueInfo != null)
                    {
                        EventOnRefreshLoginQueueInfo(aLoginQueueInfo);
                    }
                }
            }
            else if (result.preResult == 2)
            {
                BLog.E("token验证错误");
                CGameMaster.Instance.UICommonNotice.ShowNotice("token validation is invalid");
                // Falling back to ConnectToServerSuccess keeps the socket, so the next EnterToGame
                // resends only the pre-login.
                m_eLoginState = E_LoginState.ConnectToServerSuccess;//token验证失败，恢复空闲状态
            }
            else if (result.preResult == 4)
            {
                CGameMaster.Instance.UICommonNotice.ShowNotice(CTools.GetTextByStrID(result.errMsgId));
                m_eLoginState = E_LoginState.ConnectToServerSuccess;//token验证失败，恢复空闲状态
            }

        }
        /// <summary>
        /// Accepted only while connected or queued. Moving to PreEnter means a further 0 or 3
        /// pre-login reply, which HandlePreLogin still accepts in PreEnter, does not send a second
        /// login. The reply is handled by HandleMsgLoginReturn.
        /// </summary>
        void SendLoginMsg()
        {
            CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.SEND_LOGINMSG10, m_eLoginState.ToString());
            if (m_eLoginState != E_LoginState.ConnectToServerSuccess && m_eLoginState != E_LoginState.LoginQueue)
            {
                return;
            }
            m_eLoginState = E_LoginState.PreEnter;

            // Closing here covers the queued case; for a direct login no queue window exists and
            // nothing happens.
            CloseLoginQueue();
            if (m_iMaster.Account != null && m_iMaster.Account.aLoginInfo != null)
            {
                CLoginMsg10 aCLoginMsg10 = new CLoginMsg10();
                aCLoginMsg10.usr = m_iMaster.Account.aLoginInfo.user;
                aCLoginMsg10.pwd = m_iMaster.Account.aLoginInfo.pwd;
                aCLoginMsg10.loginType = m_iMaster.Account.aLoginInfo.ChannelType(); ;
                // The token sent is the game token from the pre-login reply, not the account token
                // sent in the pre-login.
                aCLoginMsg10.token = m_iMaster.Account.aLoginInfo.gameToken;
                aCLoginMsg10.loginServerId = m_iMaster.Account.aLoginInfo.serverid;
                aCLoginMsg10.clientVersion = RENLABEXGameVersion.FullVersion;
                aCLoginMsg10.systemSoftWare = UnityEngine.SystemInfo.operatingSystem;
                aCLoginMsg10.systemHardware = UnityEngine.SystemInfo.deviceName;
                aCLoginMsg10.cpuHardware = UnityEngine.SystemInfo.deviceModel;
                aCLoginMsg10.screenWidth = UnityEngine.Screen.width;
                aCLoginMsg10.screenHight = UnityEngine.Screen.height;
                aCLoginMsg10.density = 0.0f;
                aCLoginMsg10.deviceId = UnityEngine.SystemInfo.deviceUniqueIdentifier;
                aCLoginMsg10.memory = UnityEngine.SystemInfo.systemMemorySize;
                aCLoginMsg10.glRender = UnityEngine.SystemInfo.graphicsDeviceName;
                aCLoginMsg10.glVersion = UnityEngine.SystemInfo.graphicsDeviceVersion;
                aCLoginMsg10.network = Application.internetReachability.ToString();
                aCLoginMsg10.telecomOper = Application.internetReachability.ToString();
                aCLoginMsg10.languageType = (int)CGameMaster.Instance.CurLanguage;
                if (CGameMaster.Instance.AreaInfo != null)
                {
                    aCLoginMsg10.europeAmerica = m_iMaster.AreaInfo.europeAmerica;
                    aCLoginMsg10.ipContinent = m_iMaster.AreaInfo.ipContinent;
                }

                if (AndroidFunctionLinker.Instance != null)
                {
                    aCLoginMsg10.xgToken = AndroidFunctionLinker.Instance.GetToken();
                }

                ATPackage.Instance.SendToServer(aCLoginMsg10, m_iMaster.NetGame);
            }
            else
            {
                // Without account info the login cannot be built, so the connection is dropped and
                // the state returns to None.
                m_iMaster.ResetNet();
                m_eLoginState = E_LoginState.None;
            }
        }

        #endregion Login

        /// <summary>
        /// Driven by the one-second repeat started on login. Each tick lowers dateDue by 1000 for
        /// roles whose roleState is 1: 60000 becomes 59000. Other roles are untouched.
        /// </summary>
        private void RefreshDelingRoleTime(object _obj)
        {
            if (LtRoleInfo != null)
            {
                for (int i = 0; i < LtRoleInfo.Count; i++)
                {
                    if (LtRoleInfo[i].roleState == 1)
                    {
                        LtRoleInfo[i].dateDue -= 1000;
                    }
                }
            }
        }

        #region UI_Camera

        /// <summary>
        /// 创建人物和外观编辑界面
        /// </summary>
        #region Setting UI
        public abstract class theCompomentInfo
        {
            public int TheCompomentID;
            public List<int> AllColors_Part1 = new List<int>();
            public List<int> AllColors_Part2 = new List<int>();
            public List<int> CurSelectColor = new List<int>();
            public List<int> theColor_a_Parts = new List<int>();
            public TheDyeState theCurColorState = TheDyeState.Cannot_dye;
        }
        public class TheClothesInfo : theCompomentInfo { }
        public class TheWeaponInfo : theCompomentInfo { }

        /// <summary>
        /// The alias members share values with the first three, so Error equals Cannot_dye, OnePart
        /// equals Have_one and TwoPart equals Have_two.
        /// </summary>
        public enum TheDyeState
        {
            Cannot_dye = -1,
            Have_one = 1,
            Have_two = 2,
            Error = Cannot_dye,
            OnePart = Have_one,
            TwoPart = Have_two,
        }

        /// <summary>
        /// The Cur lists hold every component for the role, including the look items, while the
        /// Look lists hold only the look items. A look item is the same object in both lists, so a
        /// change through one shows in the other.
        /// </summary>
        public class ApparenceSettingInfo
        {
            public int CurRoleID;
            public E_Sex theCurSex;
            public List<TheClothesInfo> CurClotherInfo = null;
            public List<TheClothesInfo> LookClotherInfo = null;
            public List<TheWeaponInfo> CurWeaponInfo = null;
            public List<TheWeaponInfo> LookWeaponInfo = null;

            /// <summary>
            /// Linear search returning the first component with the id; null when the list is null
            /// or has no match.
            /// </summary>
            public TheClothesInfo GetClothesInfoById(int nId)
            {
                if (CurClotherInfo != null)
                {
                    for (int i = 0; i < CurClotherInfo.Count; i++)
                    {
                        if (CurClotherInfo[i].TheCompomentID == nId)
                        {
                            return CurClotherInfo[i];
                        }
                    }
                }
                return null;
            }

            public TheClothesInfo GetLookClothesInfoById(int nId)
            {
                if (LookClotherInfo != null)
                {
                    for (int i = 0; i < LookClotherInfo.Count; i++)
                    {
                        if (LookClotherInfo[i].TheCompomentID == nId)
                        {
                            return LookClotherInfo[i];
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Drops all four lists and the role id, but keeps theCurSex.
            /// </summary>
            public void ClearSettingInfo()
            {
                CurRoleID = 0;
                if (CurClotherInfo != null)
                {
                    CurClotherInfo.Clear();
                    CurClotherInfo = null;
                }
                if (LookClotherInfo != null)
                {
                    LookClotherInfo.Clear();
                    LookClotherInfo = null;
                }
                if (CurWeaponInfo != null)
                {
                    CurWeaponInfo.Clear();
                    CurWeaponInfo = null;
                }
                if (LookWeaponInfo != null)
                {
                    LookWeaponInfo.Clear();
                    LookWeaponInfo = null;
                }
            }
        }
        /// <summary>
        /// Reused across openings; InitTheEquimentData gives it new lists each time.
        /// </summary>
        public ApparenceSettingInfo theLoginCacheInfo = new ApparenceSettingInfo();

        /// <summary>
        /// Role id and sex are stored first because InitTheEquimentData reads them from the cache
        /// rather than from its parameters.
        /// </summary>
        void InitTheNeedInfo(int _roleID, E_Sex thESex)
        {
            theLoginCacheInfo.CurRoleID = _roleID;
            theLoginCacheInfo.theCurSex = thESex;
            InitTheEquimentData();

            InitTheAvatarData(theLoginCacheInfo.CurRoleID, theLoginCacheInfo.theCurSex);

        }
        /// <summary>
        /// Rebuilt on every InitTheAvatarData call; stays empty of parts when the role is not in
        /// the table.
        /// </summary>
        public CAvatar theCurSelectcAvatar = null;
        /// <summary>
        /// The body avatar id comes from the first default clothes entry for the sex (guise_clothes
        /// for boys, guise_clothes_w otherwise). outlook_param index 0 is used for boy fashion, 1
        /// for girl fashion, and by the requested sex otherwise. For example, sex-neutral fashion
        /// on a girl uses index 1. Both the clothes and weapon arrays are read at index 0, so they
        /// must not be empty.
        /// </summary>
        void InitTheAvatarData(int _roldID, E_Sex thESex)
        {
            theCurSelectcAvatar = new CAvatar();
            RoleBase mRoleInfo;
            if (AData<RoleBase>.Dict.TryGetValue(_roldID, out mRoleInfo))
            {
                CAvatarPart RoleBody = new CAvatarPart();
                CAvatarPart RoleWeapon = new CAvatarPart();

                if (thESex == E_Sex.E_Sex_Boy)
                {
                    FashionData theCompData;
                    if (AData<FashionData>.Dict.TryGetValue(mRoleInfo.guise_clothes[0].theClothesID, out theCompData))
                    {
                        if (theCompData.sex == (int)E_Sex.E_Sex_Boy)
                        {
                            RoleBody.m_nAcatarID = theCompData.outlook_param[0];
                        }
                        else if (theCompData.sex == (int)E_Sex.E_Sex_Girl)
                        {
                            RoleBody.m_nAcatarID = theCompData.outlook_param[1];
                        }
                        else
                        {
                            if (thESex == E_Sex.E_Sex_Boy)
                            {
                                RoleBody.m_nAcatarID = theCompData.outlook_param[0];
                            }
                            else
                            {
                                RoleBody.m_nAcatarID = theCompData.outlook_param[1];
                            }
                        }
                    }
                }
                else
                {
                    FashionData theCompData;
                    if (AData<FashionData>.Dict.TryGetValue(mRoleInfo.guise_clothes_w[0].theClothesID, out theCompData))
                    {
                        if (theCompData.sex == (int)E_Sex.E_Sex_Boy)
                        {
                            RoleBody.m_nAcatarID = theCompData.outlook_param[0];
                        }
                        else if (theCompData.sex == (int)E_Sex.E_Sex_Girl)
                        {
                            RoleBody.m_nAcatarID = theCompData.outlook_param[1];
                        }
                        else
                        {
                            if (thESex == E_Sex.E_Sex_Boy)
                            {
                                RoleBody.m_nAcatarID = theCompData.outlook_param[0];
                            }
                            else
                            {
                                RoleBody.m_nAcatarID = theCompData.outlook_param[1];
                            }
                        }
                    }
                }
                theCurSelectcAvatar.aBody = RoleBody;

                // The weapon starts as the raw table id and is replaced by an outlook parameter
                // only when the weapon table has that id.
                RoleWeapon = new CAvatarPart();
                RoleWeapon.m_nAcatarID = mRoleInfo.guise_weapon[0];

                WeaponData theCompDataWeapon;
                if (AData<WeaponData>.Dict.TryGetValue(mRoleInfo.guise_weapon[0], out theCompDataWeapon))
                {
                    if (theCompDataWeapon.sex == (int)E_Sex.E_Sex_Boy)
                    {
                        RoleWeapon.m_nAcatarID = theCompDataWeapon.outlook_param[0];

                    }
                    else if (theCompDataWeapon.sex == (int)E_Sex.E_Sex_Girl)
                    {
                        RoleWeapon.m_nAcatarID = theCompDataWeapon.outlook_param[0];

                    }
                    else
                    {
                        if (thESex == E_Sex.E_Sex_Boy)
                        {
                            RoleWeapon.m_nAcatarID = theCompDataWeapon.outlook_param[0];

                        }
                        else
                        {
                            RoleWeapon.m_nAcatarID = theCompDataWeapon.outlook_param[1];

                        }
                    }
                }
                theCurSelectcAvatar.ltWeapons = RoleWeapon;

            }
        }

        /// <summary>
        /// Builds the cache lists from the role table for the cached sex. Each clothes entry gets
        /// its colours from the role table and its initial colours, alpha values and dye state from
        /// the fashion table when the id is found there. Look clothes and look weapons go into both
        /// the Cur and Look lists. Weapons carry only their id.
        /// </summary>
        void InitTheEquimentData()
        {
            theLoginCacheInfo.CurClotherInfo = new List<TheClothesInfo>();
            theLoginCacheInfo.LookClotherInfo = new List<TheClothesInfo>();
            theLoginCacheInfo.CurWeaponInfo = new List<TheWeaponInfo>();
            theLoginCacheInfo.LookWeaponInfo = new List<TheWeaponInfo>();
            RoleBase mRoleInfo;
            if (AData<RoleBase>.Dict.TryGetValue(theLoginCacheInfo.CurRoleID, out mRoleInfo))
            {
                // Empty defaults are replaced by the sex-specific arrays below, so the null checks
                // only matter when the table itself holds null.
                RoleBase.TheClothesInfo[] theOldResourceClothes = new RoleBase.TheClothesInfo[0];
                RoleBase.TheClothesInfo[] theOldResourceLookClothes = new RoleBase.TheClothesInfo[0];

                if (theLoginCacheInfo.theCurSex == E_Sex.E_Sex_Boy)
                {
                    theOldResourceClothes = mRoleInfo.guise_clothes;
                    theOldResourceLookClothes = mRoleInfo.guise_clothes_look;
                }
                else
                {
                    theOldResourceClothes = mRoleInfo.guise_clothes_w;
                    theOldResourceLookClothes = mRoleInfo.guise_clothes_look_nv;
                }
                if (theOldResourceClothes != null)
                {
                    for (int i = 0; i < theOldResourceClothes.Length; i++)
                    {
                        TheClothesInfo theNewCompment = new TheClothesInfo();
                        theNewCompment.TheCompomentID = theOldResourceClothes[i].theClothesID;
                        theNewCompment.AllColors_Part1 = theOldResourceClothes[i].theColors_Party_1.ToList();
                        theNewCompment.AllColors_Part2 = theOldResourceClothes[i].theColors_Party_2.ToList();

                        FashionData theCompData;
                        if (AData<FashionData>.Dict.TryGetValue(theNewCompment.TheCompomentID, out theCompData))
                        {
                            theNewCompment.theColor_a_Parts = theCompData.A_value.ToList();

                            if (theCompData.tone_initial != null)
                            {
                                for (int j = 0; j < theCompData.tone_initial.Length; j++)
                                {
                                    theNewCompment.CurSelectColor.Add(theCompData.tone_initial[j]);
                                }
                            }
                            // A can_dyed value other than -1, 1 or 2 leaves the default
                            // Cannot_dye.
                            switch (theCompData.can_dyed)
                            {
                                case -1:
                                    theNewCompment.theCurColorState = TheDyeState.Cannot_dye;
                                    break;
                                case 1:
                                    theNewCompment.theCurColorState = TheDyeState.Have_one;
                                    break;
                                case 2:
                                    theNewCompment.theCurColorState = TheDyeState.Have_two;
                                    break;
                            }
                        }
                        theLoginCacheInfo.CurClotherInfo.Add(theNewCompment);
                    }

                    // Nested in the clothes null check, so look clothes are added only when the
                    // base clothes array exists.
                    if (theOldResourceLookClothes != null)
                    {
                        for (int i = 0; i < theOldResourceLookClothes.Length; i++)
                        {
                            TheClothesInfo theNewCompment = new TheClothesInfo();
                            theNewCompment.TheCompomentID = theOldResourceLookClothes[i].theClothesID;
                            theNewCompment.AllColors_Part1 = theOldResourceLookClothes[i].theColors_Party_1.ToList();
                            theNewCompment.AllColors_Part2 = theOldResourceLookClothes[i].theColors_Party_2.ToList();

                            FashionData theCompData;
                            if (AData<FashionData>.Dict.TryGetValue(theNewCompment.TheCompomentID, out theCompData))
                            {
                                theNewCompment.theColor_a_Parts = theCompData.A_value.ToList();
                                if (theCompData.tone_initial != null)
                                {
                                    for (int j = 0; j < theCompData.tone_initial.Length; j++)
                                    {
                                        theNewCompment.CurSelectColor.Add(theCompData.tone_initial[j]);
                                    }
                                }
                                switch (theCompData.can_dyed)
                                {
                                    case -1:
                                        theNewCompment.theCurColorState = TheDyeState.Cannot_dye;
                                        break;
                                    case 1:
                                        theNewCompment.theCurColorState = TheDyeState.Have_one;
                                        break;
                                    case 2:
                                        theNewCompment.theCurColorState = TheDyeState.Have_two;
                                        break;
                                }

                            }
                            theLoginCacheInfo.CurClotherInfo.Add(theNewCompment);
                            theLoginCacheInfo.LookClotherInfo.Add(theNewCompment);
                        }
                    }
                }


                for (int i = 0; i < mRoleInfo.guise_weapon.Length; i++)
                {
                    TheWeaponInfo theNewCompment = new TheWeaponInfo();
                    theNewCompment.TheCompomentID = mRoleInfo.guise_weapon[i];
                    theLoginCacheInfo.CurWeaponInfo.Add(theNewCompment);
                }

                if (mRoleInfo.guise_weapon_look.Length > 0)
                {
                    for (int i = 0; i < mRoleInfo.guise_weapon_look.Length; i++)
                    {
                        TheWeaponInfo theNewCompment = new TheWeaponInfo();
                        theNewCompment.TheCompomentID = mRoleInfo.guise_weapon_look[i];
                        theLoginCacheInfo.CurWeaponInfo.Add(theNewCompment);
                        theLoginCacheInfo.LookWeaponInfo.Add(theNewCompment);
                    }
                }


            }
        }

        /// <summary>
        /// Closes the editor window but keeps its instance and the cached appearance data.
        /// </summary>
        void ReleaseTheInfo()
        { if (m_uiApperanceSettingsLogic != null)
            { m_uiApperanceSettingsLogic.Close(); }
        }




        #endregion



        /// <summary>
        /// The cache is filled before the window opens so the window can read it. LoginSceneHelper
        /// is dereferenced without a check, so InitLoginScene must already have succeeded.
        /// </summary>
        public void OpenTheApparenceSettings(int _roleID, E_Sex thESex)
        {
            InitTheNeedInfo(_roleID, thESex);
            if (m_uiApperanceSettingsLogic == null)
            {
                m_uiApperanceSettingsLogic = new UiAppearanceSettingsLogic();
            }
            LoginSceneHelper.EnterScene(LoginSceneHelperBase.EnterSceneType.SCENE_SELECTCLOTHES);
            m_uiApperanceSettingsLogic.Open();
        }
        public void StartGame()
        { ReleaseTheInfo(); }
        /// <summary>
        /// InitLoginScene inside OpenUiSelectRole returns early once the scene is set up, so the
        /// helper's EnterScene is not called again on the way back.
        /// </summary>
        public void ReturnToTheSelectRole()
        {
            ReleaseTheInfo();
            OpenUiSelectRole();
        }
        #endregion UI_Camera

        /// <summary>
        /// None is the idle state. EnterToGame moves it to GetServerInfo, the fetch to
        /// ConnectToServer, and OnConnected to ConnectToServerSuccess. HandlePreLogin moves it to
        /// LoginQueue, and SendLoginMsg to PreEnter. The login reply and most failures return it to
        /// None.
        /// </summary>
        public enum E_LoginState
        {
            None,            //0:无进行中的请求登录的操作
            GetServerInfo,   //1:正在请求服务器连接信息
            ConnectToServer, //2:上一步请求接收完毕，正在尝试连接服务器
            ConnectToServerSuccess,//3:服务器连接成功
            LoginQueue,//4:正在登录排队
            PreEnter,//5:正在进行预进入
            EnterSuccess,//6:进入游戏成功
        }

        /// <summary>
        /// The error type defaults to None, so callers for the non-error cases pass only the window
        /// type.
        /// </summary>
        public delegate void DelegateOpenLoginOrServer(E_LoginType eType, E_LoginErrorType eErrorType = E_LoginErrorType.None);
        public delegate void OnRefreshLloginQueueInfo(RENLABEX.Ui.CLoginQueueInfo aLoginQueueInfo);
    }
}
