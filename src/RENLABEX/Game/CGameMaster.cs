using System;
using System.Collections.Generic;
using System.IO;
using LiteCommon;
using message;
using UnityEngine;
using LitJson;
using LiteNet;
using RENLABEX.Engine;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.SDK;

namespace RENLABEX.Game {
    public class CGameMaster {
        
        private static CGameMaster m_aInstance;

        public bool DebugLogin;

        public bool m_isOpenJoyAdjustTool;

        public bool m_bUpdateResources;

        public bool m_bShowRedPointLog;

        public bool m_bCloseGuide;

        private bool m_bIosReviewSvr;         bool          m_bIosReviewDny;         public bool           IsInJumpOverServer;         public static CGameMaster Instance {
            get {
                if (m_aInstance == null) {
                    m_aInstance = new CGameMaster();
                }
                return m_aInstance;
            }
        }

        CGameMaster() {
        }

        public void OnApplicationPause(bool paused) {
            if (CurMoudle != null) {
                CurMoudle.OnApplicationPause(paused);
            }
        }

        public CServerInfo ServerInfo {
            get { return m_aServerInfo; }
            set { m_aServerInfo = value; }
        }

        public CAreaInfo AreaInfo {
            get {
                if (m_aAreaInfo == null) {
                    m_aAreaInfo = new CAreaInfo();
                }
                return m_aAreaInfo;
            }
        }

        public delegate void DelegateLoginOut();

        public CGameMaster.DelegateLoginOut EventLoginOut;

        UiLoadingLogic m_iUiLoadingLogic;

        UiCommonNoticeLogic m_uiCommonNotice;

        UiMiniTxtWindowLogic m_uiMiniWindow;

        UiWaitingLogic m_iUiWaitingLogic;

        CLogicAudioPlay m_aLogicAudioPlay;

        UiSettingLogic m_iSettingLogic;

        QuickLoadingLogic m_uiQuickLoading;

        CLogicReConnect m_iLogicReConnect;

        UiShadeLogic m_aUiShadeLogic;

        UiLoginNoticeLogic m_aUiLoginNoticeLogic;

        int m_nOtherFullLevelRoleCount = 0;

        public int OtherFullLevelRoleCount {
            get { return m_nOtherFullLevelRoleCount; }
            set { m_nOtherFullLevelRoleCount = value; }
        }

        GameInputWithEngineEvt m_aGameInput;

        string m_loginKey;

        public string loginKey {
            get { return m_loginKey; }
            set { m_loginKey = value; }
        }

        IMoudle m_iCurMoudle;

        CMoudleInitGame m_iMoudleInitGame;

        CMoudleLogin m_iMoudleLogin;

        CMoudlePlay m_iMoudlePlay;

        public class NetPending {
            public int nPending;
            public int nFrame;
            public int nTime;
        }

        Client m_netGame;

        public delegate void DelegateNetGameDisconnect();

        public CGameMaster.DelegateNetGameDisconnect EventOnNetGameDisconnect;

        public struct GameInfo {
            public Version iVersion;

            public ServerHttp iHttpUrl;

            public string strPsw;

            public string strUserName;

            public static LitJson.JsonData JSData = null;

            int m_nUpgrade;
            public int UPGRADE {
                get {
                    int.TryParse(CGameMaster.GameInfo.GetData("upgrade"), out m_nUpgrade);
                    return m_nUpgrade;
                }
            }

            bool m_nShowLogCached;
            bool m_nShowLog;
            public bool SHOWLOG {
                get {
                    if (!m_nShowLogCached) {
                        if (!bool.TryParse(CGameMaster.GameInfo.GetData("showlog"), out m_nShowLog)) {
                            m_nShowLog = false;
                        }
                        m_nShowLogCached = true;
                    }

                    return m_nShowLog;
                }
                set {
                    m_nShowLog = value;
                    CGameMaster.GameInfo.SetData("showlog", m_nShowLog.ToString());
                }
            }

            bool m_nLanguageTypeCached;
            int m_nLanguageType;
            public E_Language LANGUAGETYPE {
                get {
                    if (!m_nLanguageTypeCached) {
                        if (!int.TryParse(CGameMaster.GameInfo.GetData("language"), out m_nLanguageType)) {
                            m_nLanguageType = -1;
                        }
                        m_nLanguageTypeCached = true;
                    }

                    return (E_Language)m_nLanguageType;
                }
                set {
                    m_nLanguageType = (int)value;
                    CGameMaster.GameInfo.SetData("language", m_nLanguageType.ToString());
                }
            }
            bool m_nMemoryWarningCached;
            bool m_nMemoryWarning;
            public bool MEMORY_WARNING {
                get {
                    if (!m_nMemoryWarningCached) {
                        if (!bool.TryParse(CGameMaster.GameInfo.GetData("memory_warning"), out m_nMemoryWarning)) {
                            m_nMemoryWarning = false;
                        }
                        m_nMemoryWarningCached = true;
                    }

                    return m_nMemoryWarning;
                }
                set {
                    m_nMemoryWarning = value;
                    CGameMaster.GameInfo.SetData("memory_warning", m_nMemoryWarning.ToString());
                }
            }
            bool m_nIgnoreGuideCached;
            bool m_nIgnoreGuide;
            public bool IGNORE_GUIDE {
                get {
                    if (!m_nIgnoreGuideCached) {
                        if (!bool.TryParse(CGameMaster.GameInfo.GetData("ignore_guide"), out m_nIgnoreGuide)) {
                            m_nIgnoreGuide = false;
                        }
                        m_nIgnoreGuideCached = true;
                    }
                    return m_nIgnoreGuide;
                }
                set {
                    m_nIgnoreGuide = value;
                    CGameMaster.GameInfo.SetData("ignore_guide", m_nIgnoreGuide.ToString());
                }
            }

            bool m_nBaleTypeCached;
            E_SelectBaleType m_nBaleType;
            public E_SelectBaleType BALE_TYPE {
                get {
                    if (!m_nBaleTypeCached) {
                        if (string.IsNullOrEmpty(CGameMaster.GameInfo.GetData("bale_type")))
                        {
                            BLog.E("GetData bale_type is null");
                            m_nBaleType = E_SelectBaleType.Debug;
                        }
                        else
                        {
                            m_nBaleType = (E_SelectBaleType)System.Enum.Parse(typeof(E_SelectBaleType), CGameMaster.GameInfo.GetData("bale_type"));
                        }
                        
                        m_nBaleTypeCached = true;
                    }

                    return m_nBaleType;
                }
                set {
                    m_nBaleType = value;
                    CGameMaster.GameInfo.SetData("bale_type", m_nBaleType.ToString());
                }
            }

            bool m_nRedPointLogCached;
            bool m_nRedPointLog;
            public bool REDPOINT_LOG
            {
                get
                {
                    if (!m_nRedPointLogCached)
                    {
                        if (!bool.TryParse(CGameMaster.GameInfo.GetData("redpointlog"), out m_nRedPointLog))
                        {
                            m_nRedPointLog = false;
                        }
                        m_nRedPointLogCached = true;
                    }

                    return m_nRedPointLog;
                }
                set
                {
                    m_nRedPointLog = value;
                    CGameMaster.GameInfo.SetData("redpointlog", m_nRedPointLog.ToString());
                }
            }

            bool m_bResourceRefLogCached;
            bool m_bResourceRefLog;
            public bool RESOURCEREF_LOG
            {
                get
                {
                    if (!m_bResourceRefLogCached)
                    {
                        if (!bool.TryParse(CGameMaster.GameInfo.GetData("resource_ref_log"), out m_bResourceRefLog))
                        {
                            m_bResourceRefLog = false;
                        }
                        m_bResourceRefLogCached = true;
                    }

                    return m_bResourceRefLog;
                }
                set
                {
                    m_bResourceRefLog = value;
                    CGameMaster.GameInfo.SetData("resource_ref_log", m_bResourceRefLog.ToString());
                }
            }
            bool m_bUseKeyBoardCached;
            bool m_bUseKeyBoard;
            public bool USE_KEYBOARD
            {
                get
                {
                    if (!m_bUseKeyBoardCached)
                    {
                        if (!bool.TryParse(CGameMaster.GameInfo.GetData("usekeyboard"), out m_bUseKeyBoard))
                        {
                            m_bUseKeyBoard = false;
                        }

                        m_bUseKeyBoardCached = true;
                    }

                    return m_bUseKeyBoard;
                }
                set
                {
                    m_bUseKeyBoard = value;
                    CGameMaster.GameInfo.SetData("usekeyboard", m_bUseKeyBoard.ToString());
                }
            }

            public void ClearCache() {
                m_nShowLogCached = false;
                m_nMemoryWarningCached = false;
                m_nIgnoreGuideCached = false;
                m_nBaleTypeCached = false;
                m_nRedPointLogCached = false;
                m_bResourceRefLogCached = false;
                m_bUseKeyBoardCached = false;
            }

            public struct ServerHttp {
                string m_SERVERLISTHTTP;
                public string SERVERLISTHTTP {
                    get {
                        if (string.IsNullOrEmpty(m_SERVERLISTHTTP)) {
                            m_SERVERLISTHTTP = CGameMaster.GameInfo.GetData("serverlisthttp");
                        }
                        return m_SERVERLISTHTTP;
                    }
                }

                string m_SERVERLISTHTTPDEBUG;
                public string SERVERLISTHTTPDEBUG {
                    get {
                        if (string.IsNullOrEmpty(m_SERVERLISTHTTPDEBUG)) {
                            m_SERVERLISTHTTPDEBUG = CGameMaster.GameInfo.GetData("serverlisthttpdebug");
                        }
                        return m_SERVERLISTHTTPDEBUG;
                    }
                }

                string    m_strRepairVersionInfoHttp;
                public string REPAIR_VERSION_HTTP {
                    get {
                        if (string.IsNullOrEmpty(m_strRepairVersionInfoHttp)) {
                            m_strRepairVersionInfoHttp = CGameMaster.GameInfo.GetData("repairversionhttp");
                        }
                        return m_strRepairVersionInfoHttp;
                    }
                }

                string    m_strVersionInfoHttp;
                public string VERSION_INFO_HTTP
                {
                    get {
                        if (string.IsNullOrEmpty(m_strVersionInfoHttp)) {
                            m_strVersionInfoHttp = CGameMaster.GameInfo.GetData("versioninfohttp");
                        }
                        return m_strVersionInfoHttp;
                    }
                }

                string m_strNoticeInfoHttp;
                public string NOTICE_INFO_HTTP
                {
                    get
                    {
                        if (string.IsNullOrEmpty(m_strNoticeInfoHttp))
                        {
                            m_strNoticeInfoHttp = CGameMaster.GameInfo.GetData("noticeinfohttp");
                        }
                        return m_strNoticeInfoHttp;
                    }
                }


                string  m_strServerRoleInfoHttp;
                public string ServerRole_INFO_HTTP {
                    get {
                        if (string.IsNullOrEmpty(m_strServerRoleInfoHttp)) {
                            m_strServerRoleInfoHttp = CGameMaster.GameInfo.GetData("serverrolelisthttp");
                        }
                        return m_strServerRoleInfoHttp;
                    }
                }

                string m_strServerRoleInfoHttpDebug;
                public string ServerRole_INFO_HTTP_Debug {
                    get {
                        if (string.IsNullOrEmpty(m_strServerRoleInfoHttpDebug)) {
                            m_strServerRoleInfoHttpDebug = CGameMaster.GameInfo.GetData("serverrolelisthttpdebug");
                        }
                        return m_strServerRoleInfoHttpDebug;
                    }
                }
            }

            public struct Version {
                public string m_major;
                public string major {
                    get {
                        if (string.IsNullOrEmpty(m_major)) {
                            m_major = CGameMaster.GameInfo.GetData("version", "major");
                        }
                        return m_major;
                    }
                }

                public string m_minor;
                public string minor {
                    get {
                        if (string.IsNullOrEmpty(m_minor)) {
                            m_minor = CGameMaster.GameInfo.GetData("version", "minor");
                        }
                        return m_minor;
                    }
                }

                public override string ToString() {
                    return major + "." + minor;
                }
            }            

            public static string GetData(string _Okey, string _Skey = "", string _Tkey = "") {
                return GetData(JSData, _Okey, _Skey, _Tkey);
            }

            static string GetData(LitJson.JsonData _jsondata, string _Okey, string _Skey = "", string _Tkey = "") { 
                string rs = "";
                if (string.IsNullOrEmpty(_Okey)) {
                    Debug.LogError("主key为空");
                    return rs;
                }
                if (_jsondata != null) {
                    if (!_jsondata.Keys.Contains(_Okey)) {
                        Debug.LogError("不存在的key: " + (_Okey ?? ""));
                    }
                    else {
                        if (!_jsondata[_Okey].IsObject) {
                            rs = _jsondata[_Okey].ToString(); 
                        }
                        else {
                            rs = GetData(_jsondata[_Okey], _Skey, _Tkey);
                        }
                    }
                       
                }
                else
                { 
                    Debug.LogError("jsondata is null");
                }

                return rs;
            }

            public static void SetData(string _Okey, string _OValue) {
                SetData(JSData, _Okey, _OValue);
            }

            public static void SetData(LitJson.JsonData _jsondata, string _Okey, string _Value) {
                if (string.IsNullOrEmpty(_Okey)) {
                    Debug.LogError("主key为空");
                }

                if (_jsondata != null) {
                    _jsondata[_Okey] = _Value;
                }
            }

            public class Address {
                public int nId = -1;
                public int port = -1;
                public string ip = "";
                public int state = -1;
                public string name = "";

                public void Clear() {
                    port = -1;
                    ip = "";
                    state = -1;
                    name = "";
                }
            }
        }

        public GameInfo DatGameInfo;

        CLogicLogReport m_LogReport;

        //得到游戏推送日志记录操作连接
        public CLogicLogReport LogReport {
            get {
                if (m_LogReport == null) {
                    m_LogReport = new CLogicLogReport(this);
                }
                return m_LogReport;
            }

        }

        public bool BeIosReviewSvr
        {
            get { return m_bIosReviewSvr; }
            set
            {
                m_bIosReviewSvr = value;
                if (m_bIosReviewSvr)
                {
                    Main.Instance.m_bUseUiSpriteColor = true;
                    Main.Instance.m_bUseUiTextureColor = true;
                }
            }
        }

        public bool BeIosReviewDny {
            get { return m_bIosReviewDny; }
            set {
                m_bIosReviewDny = value;
                if (m_bIosReviewDny) {
                    Main.Instance.m_bUseUiSpriteColor = true;
                    Main.Instance.m_bUseUiTextureColor = true;
                }
            }
        }

        public void PlayBullet(string strScript) {
            if (m_aBulletControl == null) {
                return;
            }
            m_aBulletControl.Play(strScript);
        }

        public void AddBulletLock(bool Key) {
            if (m_aBulletControl == null) {
                return;
            }
            m_aBulletControl.AddLock(Key);
        }
        BulletTime m_aBulletControl;

        public enum E_LEBIAN_AWARD_STATE {
            None,
            Underway,
            Complate,
            KLQ = Complate,
            E_LEBIAN_AWARD_NO_OBTAIN = Underway,
        }


        //0表示当前领取正在进行，没有标记领取状态，如果网络中断，必须要到游戏结束之后进行该表示的清空
        //1表示当前领取已领取，如果网络中断，必须要到游戏结束之后进行该表示的清空，因为服务器暂时不会提供时间点，如果返回的是已领取那么就认为程序跨天了
        //如果用户自动压后台然后进行退出到首页之后会自动跨天清空该值该值2表示今天内未领取
        public E_LEBIAN_AWARD_STATE m_eLebianAwardState = E_LEBIAN_AWARD_STATE.None;



        /// <summary>
        /// 初始化网络
        /// </summary>
        public void Create() {

            m_aResourceManager = ResourceManager.Instance;

            m_aBulletControl = new GameObject("BulletControl").AddComponent<BulletTime>();
            GameObject.DontDestroyOnLoad(m_aBulletControl.gameObject);

            m_aGameInput = new GameInputWithEngineEvt();

            Net.ATPackage.Instance.RegistResponseCallback<STimeSyncMsg516>(516, HandleTimeSync);
            Net.ATPackage.Instance.RegistResponseCallback<SRoleInitInfoMsg1533>(1533, HandleAddRoleInfo);

            Net.ATPackage.Instance.RegistResponseCallback<SRoleUpdateGameSourceGiftStateMsg1554>(1554, OnSRoleUpdateGameSourceGiftStateMsg1554);
            InitNet();

        }

        void OnSRoleUpdateGameSourceGiftStateMsg1554(SRoleUpdateGameSourceGiftStateMsg1554 msg)
        {
            if(msg.state == 0)
            {
                m_eLebianAwardState = E_LEBIAN_AWARD_STATE.Underway;
            }
            else if (msg.state == 1)
            {
                m_eLebianAwardState = E_LEBIAN_AWARD_STATE.Complate;
            }
            
        }

        public string GetFullStreamingAssetsFilePath(string _FileName) {

            //判断持久化目录有这个文件没有 有就返回 这个文件      

            if (File.Exists(Application.persistentDataPath + "/" + _FileName))
                return Application.persistentDataPath + "/" + _FileName;

            return Application.streamingAssetsPath + "/" + _FileName;
        }


        public LiteNet.LiteClient ALiteNet {
            get {
                return aLiteNet;
            }
        }

        public List<NetPending> NetPendingInfo {
            get {
                return ltPending;
            }
        }

		public int NetPendingCount{
			get{
				if (aLiteNet != null) {
					return aLiteNet.PendingDataCount;
				}
				return 0;
			}
		}

        public void Update(float fDeltaTime) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                UILogicManager.Instance.CloseTopPopUi();
            }
            if (m_iCurMoudle == null) {
                return;
            }

            //处理延时消息
            MessageDispatcher.Instance.DispatchDelayMessage();

            //处理BomberUIKeyfull
            BomberUiManager.Instance.Update();

            RENLABEX.Game.Manager.PopupManager.aPopupManager.Update();

            // 连服的逻辑 , 需要进行 客户端的重连
            if (bNeedConnectToGameServer) {
                ConnectToGameServer();
            }
            m_iCurMoudle.Update(fDeltaTime);
            bool _bIsLoading = (m_iUiLoadingLogic != null && m_iUiLoadingLogic.IsShowing);
            if (!_bIsLoading) {
                if (NetGame != null && !bPauseNetClient) {
                    NetGame.Tick(fDeltaTime);
                    if (bOpenRecordNet && aLiteNet != null) {
                        int nPending = aLiteNet.PendingDataCount;
                        if (nPending != nLastPendingCount) {
                            NetPending _np = new NetPending();
                            _np.nPending = nPending;
                            _np.nTime = CTools.TickCount();
                            _np.nFrame = Time.frameCount;
                            ltPending.Add(_np);
                            nLastPendingCount = nPending;
                        }
                    }
                }
            }
            UILogicManager.Instance.Update(fDeltaTime);

            if (m_iLogicReConnect != null) {
                m_iLogicReConnect.Update(fDeltaTime);
            }

            // 资源处理
            m_aResourceManager.Update();

            HandleGameInput(); 


            #region 乐变SDK相关

            m_fTempDeltaTime += fDeltaTime;

            if (LebianDownloading && m_fTempDeltaTime > 0.3f)
            {
                m_fTempDeltaTime = 0;
                if (m_nLebianDownloadProgress < 100)
                {
                    if (!Application.isEditor)
                    {
                        m_nLebianDownloadProgress =  AndroidFunctionLinker.Instance.GetDownloadProgress();
                    }

                    if (m_nLebianDownloadProgress >= 100)
                    {
                        if (OnLebianDownloadFInish != null)
                        {
                            OnLebianDownloadFInish();
                        }
                    }
                }
            }
            if (m_eCurrNewWorkType != Application.internetReachability)
            {
                if (Application.internetReachability != NetworkReachability.NotReachable && (Application.internetReachability != NetworkReachability.ReachableViaCarrierDataNetwork || m_bLebian4GDownload))
                {
                    if (m_bLebian4GDownload || m_bLebianAutoDownload)
                    {
                        if (!Application.isEditor)
                        {
                            AndroidFunctionLinker.Instance.DownloadOtherResource();
                        }
                    }
                }
                m_eCurrNewWorkType = Application.internetReachability;
                if (OnChangeNetworkType != null)
                {
                    OnChangeNetworkType();
                }
            }


            #endregion
        }

        #region 乐变SDK相关

        public bool m_bLebianAutoDownload;

        /// <summary>
        /// //统计上一帧的时间
        /// </summary>
        float m_fTempDeltaTime;

        /// <summary>
        /// 是否开启4G下下载乐变资源 
        /// </summary>
        public bool m_bLebian4GDownload;

        /// <summary>
        /// //当前网络状况枚举
        /// </summary>
        NetworkReachability m_eCurrNewWorkType;

        public delegate void DelegateOnChangeNewworkType();

        /// <summary>
        /// 当网络链接值发生改变时执行的共同事件
        /// </summary>
        public DelegateOnChangeNewworkType OnChangeNetworkType;


        public delegate void DelegateOnChange4GDownloadState(bool bDownload);

        /// <summary>
        /// 当4G下的下载设置发生改变时触发的共同时间
        /// </summary>
        public DelegateOnChange4GDownloadState OnChange4GDownloadState;

        public delegate void DelegateOnDownloadFinish();

        public DelegateOnDownloadFinish OnLebianDownloadFInish;

        /// <summary>
        /// 当前乐变资源下载的进度
        /// </summary>
        public int m_nLebianDownloadProgress;


        //处于下载状态指的是WIFI下或者 是设置了4G下开立载情况
        public bool LebianDownloading
        {
            get
            {
                return CHeckCurrentNetWorkIsWIFI() || m_bLebian4GDownload;
            }
        }

        public int GetLebianDownloadProgress()
        {
            if (!Application.isEditor)
            {
                m_nLebianDownloadProgress = AndroidFunctionLinker.Instance.GetDownloadProgress();
            }
            return m_nLebianDownloadProgress;
        }


        public bool CHeckCurrentNetWorkIsWIFI()
        {
            return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        public bool LebianNeedDownload()
        {
            int nProgress = m_nLebianDownloadProgress;
            bool bFinished = false;
            if (!Application.isEditor)
            {
                bFinished = AndroidFunctionLinker.Instance.IsDownloadFinished();
                nProgress = AndroidFunctionLinker.Instance.GetDownloadProgress();
            }
            if (bFinished)
            {
                return false;
            }

            if (nProgress >= 100)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 开启4G下载
        /// </summary>
        public void LebianOpenDownload()
        {
            LocalSettingHelper.SetBool("renlabex_aheaddownload", true);
            LocalSettingHelper.Save();

            m_bLebian4GDownload = true;

            //如果是处于外网环境开始强制开启4G下下载
            if (!Application.isEditor)
            {
                AndroidFunctionLinker.Instance.DownloadOtherResource();
            }

            if (OnChange4GDownloadState != null)
            {
                OnChange4GDownloadState(true);
            }
        }

        /// <summary>
        /// 关闭4G下载
        /// </summary>
        public void LebianCloseDownload()
        {
            LocalSettingHelper.SetBool("renlabex_aheaddownload", false);
            LocalSettingHelper.Save();
            m_bLebian4GDownload = false;
            if (!Application.isEditor)
            {
                AndroidFunctionLinker.Instance.StopDownload();
            }
            if (OnChange4GDownloadState != null)
            {
                OnChange4GDownloadState(false);
            }
        }
        #endregion

        public void LateUpdate() {
            if (m_iCurMoudle == null) {
                return;
            }
            m_iCurMoudle.LateUpdate();
        }


        void HandleGameInput() {
            // 输入处理 , 目前放这里 , 因为要等登陆. 
            // 应该有更好的方法
            if (m_aGameInput == null) {
                return;
            }

            m_aGameInput.Update();

            while (m_aGameInput.HaveInputEventForHandle()) {
                InputData aIn = m_aGameInput.GetInput();
                if (m_iCurMoudle != null) {
                    m_iCurMoudle.HandleInput(aIn);
                }
            }
        }

        //--------------------------------------------
        public void OnLevelLoaded() {
            m_iCurMoudle.OnLevelLoaded();
        }

        //---------------------------------------------
        public void GoToInitMoudle() {

            try
            {
                m_aAccount.aLoginInfo.Release();
                if (m_iCurMoudle != null)
                {
                    m_iCurMoudle.Release();
                }
            }
            catch (Exception ex)
            {

                BLog.E(ex.StackTrace);
                BLog.E(ex.Message);
            }
          
            m_iCurMoudle = MoudleInitGame;
            m_iCurMoudle.Create();
            AudioPlay.Create();
        }

        public void GoToLoginMoudle() {

            try
            {
                if (m_iCurMoudle != null)
                {
                    m_iCurMoudle.Release();
                }

                if (m_iLogicReConnect != null)
                {
                    m_iLogicReConnect.Release();
                    m_iLogicReConnect = null;
                }
            }
            catch (Exception ex)
            {

                BLog.E(ex.StackTrace);
                BLog.E(ex.Message);
            }
          
            m_iCurMoudle = MoudleLogin;
            m_iCurMoudle.Create();
        }

        public void GoToPlayMoudle() {

            try
            {
                if (m_iCurMoudle != null) {
                    m_iCurMoudle.Release();
                }
            }
            catch (Exception ex)
            {

                BLog.E(ex.StackTrace);
                BLog.E(ex.Message);
            }
           

            m_iCurMoudle = MoudlePlay;
            m_iCurMoudle.Create();
        }

        //---------------------------------------------
        public void PrevLoadReourceFinish(string strPath, UnityEngine.Object objResource) {
            if (objResource == null) {
                BLog.E("PrevLoadReourceFinish Error : " + strPath);
            }
        }

        public void SendMessageToChat(UiCommonNoticeLogic.E_NoticePosition eArea, string strNotice, int nSprId, bool IsMiniChatKey = false) {
            if (m_iCurMoudle == m_iMoudlePlay) {
                if (nSprId <= 0) {
                    m_iMoudlePlay.SocialLogic.SendAreaNotice(eArea, strNotice, IsMiniChatKey);
                }
            }
        }

        public UiLoadingLogic UiLoading {
            get {
                return m_iUiLoadingLogic;
            }
        }

        /// <summary>
        /// 打开前的预加载准备
        /// </summary>
        public void OpenLoadingWnd(int loadingid, string tipTe = null,int worldId=0,bool bLoadScene = false,bool _bLoadEmpty = true, bool bResourceListen = true, bool bAheadListen = false, bool bShowQuatily=false) {
            if (m_iUiLoadingLogic == null) {
                m_iUiLoadingLogic = new UiLoadingLogic(this);
            }
            m_iUiLoadingLogic.SetupParas(new object[] { worldId});
            m_iUiLoadingLogic.Open(loadingid, tipTe,bLoadScene, _bLoadEmpty, bResourceListen, bAheadListen, bShowQuatily);
        }

        public void CloseMainSceneLoading(bool bSmooth = false) {
            if (m_iUiLoadingLogic == null) {
                return;
            }
            if (MoudlePlay != null && 
                MoudlePlay.World != null && MoudlePlay.World.IsFirstWorld())
            {
                // 第一章新手引导boss-翻牌界面吐词引导结束，点击宝箱特效 
                Data.AGodData.aAGodData.addTaskGod(7000313);

                UILogicManager.Instance.AddUiGroup(BomberUiLogicBase.E_UIGroup.Guide, MoudlePlay.LogicScript);
            }

            if (bSmooth) {
                UiLoading.fNowPercent = 1;
            }
            else {
                UiLoading.Close();
            }
        }

        #region 等待屏幕处理
        UiWaitingLogic UIWaitingLogic {
            get {
                if (m_iUiWaitingLogic == null) {
                    m_iUiWaitingLogic = new UiWaitingLogic();
                }
                return m_iUiWaitingLogic;
            }
        }
        public void OpenWaitingWindow() {
            if (UIWaitingLogic != null) {
                UIWaitingLogic.Open();
            }
        }

        public void CloseWaitingWindow() {
            if (UIWaitingLogic != null) {
                UIWaitingLogic.Close();
            }
        }

        #endregion 

        public CLogicAudioPlay AudioPlay {
            get {
                if (m_aLogicAudioPlay == null) {
                    m_aLogicAudioPlay = new CLogicAudioPlay(this);
                }
                return m_aLogicAudioPlay;
            }
        }
        //------------------------------------------------------------------------快速上阵等待界面操作
        public QuickLoadingLogic UiQuickLoading {
            get {
				if (m_uiQuickLoading == null) {
					m_uiQuickLoading = new QuickLoadingLogic();
				}
				return m_uiQuickLoading;
            }
        }

        public void OpenQuickLoading(bool bTransition = false)
        {
            if (UiQuickLoading != null) {
                UiQuickLoading.Open(bTransition);
            }
        }

        public void CloseQuickLoading(bool bFromLoading = false)
        {
            if (UiQuickLoading != null) {
                UiQuickLoading.Close(bFromLoading);
            }
        }

        public delegate void OnLoadingUIOpenFinish();

        public CGameMaster.OnLoadingUIOpenFinish EventLoadingUIOpenFinish;

        public void OpenLoadingUIFinish()
        {
            if (EventLoadingUIOpenFinish != null) {
                EventLoadingUIOpenFinish();
            }
        }

        public UiCommonNoticeLogic UICommonNotice {
			get {
				if (m_uiCommonNotice == null) {
					m_uiCommonNotice = new UiCommonNoticeLogic (this);
				}
				return m_uiCommonNotice;
			}
		}

        public UiMiniTxtWindowLogic UIMiniWindow {
            get {
                if (m_uiMiniWindow == null) {
                    m_uiMiniWindow = new UiMiniTxtWindowLogic();
                }
                return m_uiMiniWindow;
            }
        }

        public CMoudleInitGame MoudleInitGame {
            get {
                if (m_iMoudleInitGame == null) {
                    m_iMoudleInitGame = new CMoudleInitGame(this);
                }
                return m_iMoudleInitGame;
            }
        }

        public CMoudleLogin MoudleLogin {
            get {
                if (m_iMoudleLogin == null) {
                    m_iMoudleLogin = new CMoudleLogin(this);
                }
                return m_iMoudleLogin;
            }
        }

        public UiLoginNoticeLogic UIRegisterNoticeLogic {
            get {
                if (m_aUiLoginNoticeLogic == null) {
                    m_aUiLoginNoticeLogic = new UiLoginNoticeLogic();
                }
                return m_aUiLoginNoticeLogic;
            }
        }

        public CMoudlePlay MoudlePlay {
            get {
                if (m_iMoudlePlay == null)
                {
                    m_iMoudlePlay = new CMoudlePlay(this);
                }
                return m_iMoudlePlay;
            }
        }

        public UiSettingLogic LogicSetting {
            get {
                if (m_iSettingLogic == null) {
                    m_iSettingLogic = new UiSettingLogic(this);
                }
                return m_iSettingLogic;
            }
        }

        public CLogicReConnect LogicReConnect {
            get {
                if (m_iLogicReConnect == null) {
                    m_iLogicReConnect = new CLogicReConnect(this);
                }
                return m_iLogicReConnect;
            }
        }

        public UiShadeLogic UiShade {
            get {
                if (m_aUiShadeLogic == null) {
                    m_aUiShadeLogic = new UiShadeLogic();
                }
                return m_aUiShadeLogic;
            }
        }

        public IMoudle CurMoudle {
            get { return m_iCurMoudle; }
        }


        public Client NetGame {
            get {
                return m_netGame;
            }
        }

        LiteClient aLiteNet;
        int nLastPendingCount;
        List<NetPending> ltPending = new List<NetPending>();
        public IEngineInputReceiver InputReceiver {
            get {
                return m_aGameInput;
            }
        }
        public void ResetNet() {
            InitNet();
        }

        ResourceManager m_aResourceManager;

        public bool bOpenRecordNet;
        public bool bPauseNetClient;

        #region 网络相关
        void InitNet() {
            _ClearNet();
            m_netGame = new Client();
            _InitNet(m_netGame);
        }


        void OnDisConnect()
        {
            _NetWorkStrength = 0;
            if (EventOnNetGameDisconnect != null) {
                EventOnNetGameDisconnect();
            }
        }

        void _InitNet(Client aClient) {
            aLiteNet = aClient.GetLiteNet();
            aClient.EventOnDisconnect -= OnDisConnect;
            aClient.EventOnDisconnect += OnDisConnect;
        }

        void _ClearNet() {
            if (m_netGame == null) {
                return;
            }
            m_netGame.TurnOff();
            m_netGame.GetLiteNet().ToDisconnect(null);
        }

        //-------------------------------------------------------
        Client m_aGameClient;
        bool bNeedConnectToGameServer;

        /// <summary>
        /// 说明 , 这里的机制.
        /// 1.  连上 GameServer 之后 返回 message中的 ip & port .  
        /// 2.  GameSever 会 调用 EnterBattleServer (ip , port )  , ip port 是由 第一步 GameSever返回..
        ///     EnterBattleServer 会记录 第一步骤的 Client.  并 创建  第二步的 NetClient
        /// 3.  BattleServer  服务器会 发送 对应的PackID 给 NetClient ( Ps : 协议可以移动到 COMMON 服务啦)
        /// </summary>
        /// <param name="aBattleClient"></param>
        public void EnterBattleServer(Client aBattleClient) {
            if (aBattleClient == null) {
                return;
            }
            if (aBattleClient.Connected == false) {
                return;
            }

            _ClearNet();
            m_aGameClient = m_netGame;
            m_netGame = aBattleClient;
            _InitNet(aBattleClient);
        }

        /// <summary>
        /// 为 连接  GameServer.. 即 拿到了备份资料... .
        /// </summary>
        void ConnectToGameServer() {
            m_netGame = m_aGameClient;
            _InitNet(m_aGameClient);
            if (m_dlConnectToServer != null) {
                m_dlConnectToServer();
                m_dlConnectToServer = null;
            }
            bNeedConnectToGameServer = false;
        }

        public delegate void DelegateConnectedGameServer();        
        CGameMaster.DelegateConnectedGameServer m_dlConnectToServer;
        /// <summary>
        /// 战斗层面的ServerClient进来了设置为
        /// </summary>
        public void ExitBattleServer(CGameMaster.DelegateConnectedGameServer dl) {
            m_dlConnectToServer = dl;
            _ClearNet();
            m_netGame = null;
            TryReConnectGameServer();
        }

        void TryReConnectGameServer(int nCount = 0, int nMaxCount = 5) {
            m_aGameClient.ReConnect(delegate (bool bSuccess) {
                if (bSuccess) {
                    bNeedConnectToGameServer = true;
                    return;
                }
                if (nCount >= nMaxCount) {
                    BLog.E("连接游戏服务器失败!");
                    UILogicManager.Instance.CloseAllLogic();
                    GoToLoginMoudle();
                    return;
                }
                TryReConnectGameServer(++nCount , nMaxCount);
            });
        }
        #endregion



        public void InitGameInfoData() {
            Stream stream;
            LoadFile.SyncLoad("GameInfo/gameinfo.txt", out stream, false);
            if (stream != null) {
                CGameMaster.GameInfo.JSData = JsonMapper.ToObject((new StreamReader(stream)).ReadToEnd());
                stream.Close();
                stream = null;
                DatGameInfo.ClearCache();
            }
        }

        E_Language m_curLanguage = E_Language.E_Chinese;

        public E_Language CurLanguage
        {
            get { return m_curLanguage; }
        }

        public bool BIsSingleLanguage {
            get {
                return DatGameInfo.LANGUAGETYPE != E_Language.None;
            }
        }        

        public bool BIsSingleVieLanguage {
            get {
                return DatGameInfo.LANGUAGETYPE == E_Language.E_Vietnamese;
            }
        }


        public bool BIsEuropeAmerica
        {
            get
            {
                if (AreaInfo != null)
                {
                    if (AreaInfo.europeAmerica == 1)
                    {
                        return true;
                    }
                    else 
                    {
                        return false;
                    }
                }
                return false;
            }
        }

        CAreaInfo m_aAreaInfo = new CAreaInfo();

        /// <summary>
        /// 初始化语言类型信息 ，只有首次登陆的时候会自动获取当前使用的语言
        /// </summary>
        public void InitLanguageInfo() {
            int nLanguageType = LocalSettingHelper.GetInt("Cur_Language_ID");
            if (nLanguageType != 0 && nLanguageType < 100)
            {
                m_curLanguage = ((E_Language)nLanguageType);
            }
            else
            {
                CSDKAppsFlyerInfo rAppsInfo = new CSDKAppsFlyerInfo();
                rAppsInfo.strEventName = "custom_loss";
                rAppsInfo.strEventValuesKey = "launchgame_new_firsttime";
                if (!Application.isEditor)
                {
                    AndroidFunctionLinker.Instance.AppsFlyerEvent(rAppsInfo);


                    //这是正式代码 未知情况不要修改
                    m_curLanguage = AndroidFunctionLinker.Instance.AndroidSystemLanguage();
                }

                LocalSettingHelper.SetInt("Cur_Language_ID", (int)m_curLanguage);
                LocalSettingHelper.Save();
            }

            //如果当前构建版本设置了强制语言环境则改变客户端当前语言
            if (DatGameInfo.LANGUAGETYPE != E_Language.None) {
                m_curLanguage = DatGameInfo.LANGUAGETYPE;
                LocalSettingHelper.SetInt("Cur_Language_ID", (int)m_curLanguage);
                LocalSettingHelper.Save();
			}
		}

		public void ChangeLanguage(E_Language language) {
            if (m_curLanguage != language)
            {
                m_curLanguage = language;

                LocalSettingHelper.SetInt("Cur_Language_ID", (int)m_curLanguage);
                LocalSettingHelper.Save();

                Instance.LoginOutInGame();
            }
		}

        public void ChangeLanguageEditor(E_Language language)
        {
            if (m_curLanguage != language)
            {
                m_curLanguage = language;
            }
        }

        public void SaveGameInfoData() {
            Stream stream;
            LoadFile.SyncWrite("GameInfo/gameinfo.txt", out stream, false);
            if (stream != null) {
                string strData = JsonMapper.ToJson(CGameMaster.GameInfo.JSData);
                StreamWriter sw = new StreamWriter(stream);
                sw.Write(strData);
                sw.Flush();
                stream.Close();
                stream = null;
            }
        }


        //-------------------------------------------------------
        public delegate void DelegateLog(string strLog);

        event DelegateLog EventLog;
        public void Log(string strLog) {
            if (EventLog != null) {
                EventLog(strLog);
            }
            DebugLogInfo.Add(strLog);
        }

        public List<string> DebugLogInfo = new List<string>();

        public void AddLogListener(DelegateLog aListener) {
            EventLog += aListener;
        }

        public void DelLogListener(DelegateLog aListener) {
            EventLog -= aListener;
        }

        #region 时间同步
        public long CurrentUTCTime() {
            int nTickCount = CTools.TickCount();
            if (m_nUtcNowTicks == 0 || nTickCount < m_nSystemTickCount) {
                m_nUtcNowTicks = (DateTime.UtcNow.Ticks - 621355968000000000L) / 10000;
                m_nSystemTickCount = nTickCount;
            }
            return m_nUtcNowTicks + nTickCount - m_nSystemTickCount;
        }

        private long m_nUtcNowTicks;
        private int m_nSystemTickCount;
        long m_nTimeSyncBegin;
        bool bGetTime = false;
        public static long ServerTimezoneCalibrate = 0;

        CTimeSyncMsg515 aSyncTime = new CTimeSyncMsg515();

        public void SyncTime() {
            m_bTimeSynced = false;
            aSyncTime.stage = 1;
            m_nTimeSyncBegin = CurrentUTCTime();
            aSyncTime.time = m_nTimeSyncBegin;
            Net.ATPackage.Instance.SendToServer(aSyncTime, NetGame);
        }

        public void GetTime() {
            bGetTime = true;
            aSyncTime.stage = 1;
            aSyncTime.time = CurrentUTCTime();
            Net.ATPackage.Instance.SendToServer(aSyncTime, NetGame);
        }

        void HandleTimeSync(STimeSyncMsg516 msg) {
            if (bGetTime) {
                bGetTime = false;

            } else {
                if (m_nTimeSyncBegin == 0) {
                    return;
                }
                long LocalTimeBefore = CurrentUTCTime();
                long SeverTime = msg.time;
                ServerTimezoneCalibrate = msg.utcTime;
                m_nServerDt = ((SeverTime - m_nTimeSyncBegin) + (SeverTime - LocalTimeBefore)) / 2;

                m_bTimeSynced = true;
            }
        }

        long m_nServerDt;

        bool m_bTimeSynced;

        public bool TimeSynced {
            get {
                return m_bTimeSynced;
            }
        }

        public long CurServerTime {
            get {
                return (CurrentUTCTime() / 1000) + Convert.ToInt64((m_nServerDt / 1000));
            }
        }	
        public long CurServerTimeMS {
            get {
                return CurrentUTCTime() + Convert.ToInt64((m_nServerDt));
            }
        }
        #endregion

		#region 重连
        public void CreateReconnect() {
            if (m_iLogicReConnect == null) {
                m_iLogicReConnect = new CLogicReConnect(this);
            }
            m_iLogicReConnect.Create();
        }
		#endregion 

        public long CurServerTimeTick {
#if UNITY_EDITOR
            get {
                return System.DateTime.Now.Ticks + m_nServerDt * 10000;
            }
#else
        get {
                return System.DateTime.Now.Ticks + m_nServerDt * 10000;
            }
#endif
        }

        public class CLoginInfoBase {

            public string user;
            public string pwd;
            public string gameToken;
            public string accId;

            public string voiceId;
            public int voiceTag;

            public int serverid;
            public string servername;

            public bool bSdkLogin = true; 
            protected string channelType = "";

             
            
            public void SetChannelType(string setNewChannelType) {
                if (!string.IsNullOrEmpty(setNewChannelType))
                {
                    channelType = setNewChannelType;
                }
            }
            
            public virtual string ChannelType()
            {
                //如果没有设置则使用debug
                if (string.IsNullOrEmpty(channelType)) {
                    return "debug";
                }
                else
                {
                    return channelType;
                }
                
            }

            public virtual void Release() {
                user = "";
                pwd = "";
                gameToken = "";
                accId = "";
                voiceId = "";               
                serverid = 0;
                servername = "";
            }
        }


        /// <summary>
        /// 游戏中账号信息
        /// </summary>
        public class CLogin37Info : CLoginInfoBase {
            public string gid = "";
            string _pid = "";
            public string pid {
	            get { return _pid;}
	            set { _pid = value;}
            }
            string _tencentType = "";

            int changeIcon;
            /// <summary>
            /// 是否更换用户头像
            /// </summary>
            public int ChangeIcon
            {
                get { return changeIcon; }
                set { changeIcon = value; }
            }

            public string token = "";
            public string timestamp = "";
            public string tencentType
            {
                get { return _tencentType; }
                set { _tencentType = value; }
            }

            public override void Release() {
                Debug.Log("37loginInfo release");
                base.Release();
                }

            public override string ChannelType()
            {
                if (!string.IsNullOrEmpty(channelType))
                {
                    return channelType;
                }
                else
                {
                    if (Main.Instance.ESelectBaleType == E_SelectBaleType.Formal || Main.Instance.ESelectBaleType == E_SelectBaleType.Prerelease)
                    {
                        return "gat37";
                    }
                    else if(Main.Instance.ESelectBaleType == E_SelectBaleType.IOS_ZX_XLCS)
                    {
                        return "zx_xlcs";
                    }
                    else
                    {
                        return "debug";
                    }

                }
            }

            public E_Operate_ChannelType GetTheCurChannelType()
            {
                switch (ChannelType())
                {
                    case "debug":
                        return E_Operate_ChannelType.The_Default;
                }
                return E_Operate_ChannelType.The_Default;
            }
            }


        public class CAccountInfo {
            public CLogin37Info aLoginInfo = new CLogin37Info();
        }


        public CAccountInfo Account {
            get {
                return m_aAccount;
            }
        }


        CAccountInfo m_aAccount = new CAccountInfo();

        #region server
        CServerInfo m_aServerInfo = new CServerInfo();
        #endregion

        public delegate void DelegateAccountUpdate(E_AccountUPType eType, E_LoginErrorType nErrorType=E_LoginErrorType.None);
        public CGameMaster.DelegateAccountUpdate EventUpdateAccount;

        /// <summary>
        /// 安卓设置切换账号登陆标志位
        /// </summary>
        public bool bSdkLogoutState = false;

        public bool bChangeAccount = false;

        public CGameData DataCommon = new CGameData();

        public class CGameData {
            public void Set(string strKey, object objValue) {
                m_dicKV[strKey] = objValue;
            }

            public void Remove(string strKey) {
                if (m_dicKV.ContainsKey(strKey)) {
                    m_dicKV.Remove(strKey);
                }
            }

            public object Get(string strKey) {
                if (m_dicKV.ContainsKey(strKey)) {
                    return m_dicKV[strKey];
                }
                return null;
            }

            public void Clear() {
                m_dicKV.Clear();
            }

            Dictionary<string, object> m_dicKV = new Dictionary<string, object>();
        }

        /// <summary>
        /// 最简单的选包框调用方式
        /// </summary>
        public E_SelectBaleType SelectBaleType {
            get { return m_eSelectBaleType; }
            set { m_eSelectBaleType = value;}
        }
        E_SelectBaleType m_eSelectBaleType = E_SelectBaleType.Debug;


        /// <summary>
        /// 退出游戏
        /// </summary>
        public void BackToExitGame() {
            UiMessageBoxLogic m_uiMessageBoxLogic = new UiMessageBoxLogic();      
            if (m_uiMessageBoxLogic != null)
            {
                //根据当前是否在副本主界面内
                UiMessageBoxLogic.DelegateBtnCallBack rightBlock = 
                    new UiMessageBoxLogic.DelegateBtnCallBack(delegate ()
                    {
                        //调用单机的退出
                        Application.Quit();
                    });

                UiMessageBoxLogic.DelegateBtnCallBack leftBlock =
                    new UiMessageBoxLogic.DelegateBtnCallBack(delegate ()
                    {
                        m_uiMessageBoxLogic.Close();
                    });
                //第一章强制退出
                if (MoudlePlay != null && MoudlePlay.World != null && MoudlePlay.World.IsFirstWorld() || UILogicManager.Instance.RpgAniStatus)
                {
                    Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90192664));
                    return;
				}
				if (m_uiMessageBoxLogic != null) {
					m_uiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90192643), 
					                      CTools.GetTextByStrID(90192644), 
					                      CTools.GetTextByStrID(90090047), 
					                      //确认90090046
					                      //取消90090047
					                      CTools.GetTextByStrID(90090046), 
					                      leftBlock, 
					                      rightBlock);
				}
            }
        }

        //-------------------------------------------------------

        public void Logout() {
            m_aAccount.aLoginInfo.Release();
            if (EventLoginOut != null) {
                EventLoginOut();
            }
            GoToInitMoudle();
        }

        /// <summary>
        /// 单击按钮退出游戏，重新进入游戏界面
        /// </summary>
        public void LoginOutInGame() {
            ResetNet();
            UILogicManager.Instance.CloseAllLogic();
            Logout();
        }

        #region 游戏时间计数

        void HandleAddRoleInfo(SRoleInitInfoMsg1533 _msg) {
            CMoudleLogin kLogin = CurMoudle as CMoudleLogin;
            if (kLogin != null) {
                CLoginRoleInfo _Info = kLogin.LtRoleInfo.Find(p => p.roleId == _msg.roleId);
                if (_Info != null) {
                    _Info.AddRoleInfo(_msg);
                }
            }
            else {
                CMoudlePlay kMoudlePlay = CurMoudle as CMoudlePlay;
                if (kMoudlePlay != null) {
                    kMoudlePlay.AddRoleInfo(_msg);
                }
            }
        }        

        #endregion 

        /// <summary>
        /// 网络初始延时信号强度显示 全局参数
        /// </summary>
        private int _NetWorkStrength = 2;
        public int NetWorkStrength {
            get { return _NetWorkStrength; }
        }

        private int _LastCheckTick = 0;
        private bool _bPingSend = false;
        /// <summary>
        /// 发包与收包之间的延时  0-200ms为高  201-400ms为中  大于400为低
        /// </summary>
        /// <param name="_bSend">true为发包开始计时,false为收包计时结束</param>
        public void PingNetWork(bool _bSend) {
            if (!_bPingSend && _bSend) {
                _LastCheckTick = CTools.TickCount();
                _bPingSend = true;
                return;
            }

            if (_bPingSend) {
                if (!_bSend) {
                    int _NewTick = CTools.TickCount();
                    int backspaceTime = _NewTick - _LastCheckTick;
                    
                    #region 策划确认的最新信号强度检测算法
                    if (backspaceTime <= 200) {
                        _NetWorkStrength = 2;
                    } else if (backspaceTime <= 400) {
                        _NetWorkStrength = 1;
                    } else {
                        _NetWorkStrength = 0;
                    }
                    #endregion

                    _bPingSend = false;
                } else {
                    _NetWorkStrength = 0;
                }
            }
        }

        /// <summary>
        /// 检查message结构能否被Protobuf正常序列化
        /// 用来检测上线前发型的包
        /// </summary>
        void SerializeMsg() {
            CUseSkillMsg29 _Msg1 = new CUseSkillMsg29();
            _Msg1.targetPos = new Vector2Msg();
            _Msg1.shiftPos = new Vector2Msg();
            Net.ATPackage.Instance.BuildNetworkPacket(_Msg1);

            BBuffUpdateMsg34 _msg2 = new BBuffUpdateMsg34();
            byte[] bs2 = Net.ATPackage.Instance.BuildNetworkPacket(_msg2);
            if (bs2 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs2);
                var resultRecived2 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(BBuffUpdateMsg34));   
            }
                       

            BPropUpdateMsg33 _msg3 = new BPropUpdateMsg33();
            byte[] bs3 = Net.ATPackage.Instance.BuildNetworkPacket(_msg3);
            if (bs3 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs3);
                var resultRecived3 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(BPropUpdateMsg33));
            }


            SDamageMsg40 _msg4 = new SDamageMsg40();
            DamageInfo _info = new DamageInfo();
            _msg4.infos.Add(_info);
            byte[] bs4 = Net.ATPackage.Instance.BuildNetworkPacket(_msg4); 
            if (bs4 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs4);
                var resultRecived4 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(SDamageMsg40));
            }


            BUseSkillMsg31 _msg6 = new BUseSkillMsg31();
            byte[] bs6 = Net.ATPackage.Instance.BuildNetworkPacket(_msg6); 
            if (bs6 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs6);
                var resultRecived6 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(BUseSkillMsg31));
            }

            SUseSkillResultMsg30 _msg7 = new SUseSkillResultMsg30();
            byte[] bs7 = Net.ATPackage.Instance.BuildNetworkPacket(_msg7); 
            if (bs7 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs7);
                var resultRecived7 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(SUseSkillResultMsg30));
            }


            BRoleEnterMsg25 _msg8 = new BRoleEnterMsg25();
            PropPairMsg _msg8_1_1 = new PropPairMsg();
            _msg8.props.Add(_msg8_1_1);
            BuffInfo _msg8_2_1 = new BuffInfo();
            _msg8.buffs.Add(_msg8_2_1);
            _msg8.headInfo = new UnionHeadInfo();
            _msg8.mountState = new MountStateInfo();
            byte[] bs8 = Net.ATPackage.Instance.BuildNetworkPacket(_msg8);
            if (bs8 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs8);
                var result8 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(BRoleEnterMsg25));
            }


            BMonsterEnterMsg28 _msg9 = new BMonsterEnterMsg28();
            PropPairMsg _msg9_1 = new PropPairMsg();
            _msg9.props.Add(_msg9_1);
            _msg9.curPos = new Vector2Msg();
            BuffInfo _msg9_3 = new BuffInfo();
            _msg9.buffs.Add(_msg9_3);
            _msg9.bornEffectStartPos = new Vector2Msg();
            _msg9.randomBuffId.Add(0);
            _msg9.randomSkillId.Add(0);
            byte[] bs9 = Net.ATPackage.Instance.BuildNetworkPacket(_msg9);
            if (bs9 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs9);
                var result9 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(BMonsterEnterMsg28));
            }


            BNPCEnterMsg321 _msg10 = new BNPCEnterMsg321();
            BuffInfo _msg10_1 = new BuffInfo();
            _msg10.buffs.Add(_msg10_1);
            PropPairMsg _msg10_2 = new PropPairMsg();
            _msg10.props.Add(_msg10_2);
            _msg10.bornEffectStartPos = new Vector2Msg();
            _msg10.curPos = new Vector2Msg();
            byte[] bs10 = Net.ATPackage.Instance.BuildNetworkPacket(_msg10); 
            if (bs10 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs10);
                var result9 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(BNPCEnterMsg321));
            }


            BOrganEnterMsg90 _msg11 = new BOrganEnterMsg90();
            _msg11.bornEffectStartPos = new Vector2Msg();
            _msg11.curPos = new Vector3Msg();
            _msg11.mParams.Add(0);
            _msg11.normalJade.Add(0);
            _msg11.props.Add(new PropPairMsg());
            byte[] bs11 = Net.ATPackage.Instance.BuildNetworkPacket(_msg11); 
            if (bs11 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs11);
                var result9 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(BOrganEnterMsg90));
            }


            SUpdateTaskListMsg324 _msg12 = new SUpdateTaskListMsg324();
            _msg12.tasks.Add(new TaskInfo());
            byte[] bs12 = Net.ATPackage.Instance.BuildNetworkPacket(_msg12);
            if (bs12 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs12);
                var result12 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(SUpdateTaskListMsg324));
            }


            SConstructionAdvanceInfoMsg657 _msg13 = new SConstructionAdvanceInfoMsg657();
            byte[] bs13 = Net.ATPackage.Instance.BuildNetworkPacket(_msg13); 
            if (bs13 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs13);
                var result13 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(SConstructionAdvanceInfoMsg657));
            }


            SResponseFriendListMsg266 _msg14 = new SResponseFriendListMsg266();
            _msg14.friendData.Add(new FriendData());
            byte[] bs14 = Net.ATPackage.Instance.BuildNetworkPacket(_msg14);
            if (bs14 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs14);
                var result14 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(SResponseFriendListMsg266));
            }


            SRemoveBlackResultMsg279 _msg15 = new SRemoveBlackResultMsg279();
            byte[] bs15 = Net.ATPackage.Instance.BuildNetworkPacket(_msg15);
            if (bs15 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs15);
                var result15 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(SRemoveBlackResultMsg279));
            }


            SRoleExpInitMsg680 _msg16 = new SRoleExpInitMsg680();
            byte[] bs16 = Net.ATPackage.Instance.BuildNetworkPacket(_msg16);
            if (bs16 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs16);
                var result16 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(SRoleExpInitMsg680));
            }


            SRoleSkillUpdateMsg310 _msg17 = new SRoleSkillUpdateMsg310();
            _msg17.skills.Add(new SkillUpdateInfo());
            _msg17.skillPositionInfos.Add(new SkillPositionInfo());
            byte[] bs17 = Net.ATPackage.Instance.BuildNetworkPacket(_msg17); 
            if (bs17 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs17);
                var result17 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(SRoleSkillUpdateMsg310));
            }

            
            SSendMountInfoMsg522 _msg18 = new SSendMountInfoMsg522();
            _msg18.holeInfos.Add(new MountHoleInfo());
            _msg18.itemUseInfo.Add(new MountRideItemUseInfo());
            _msg18.mountInfos.Add(new MountInfo());
            byte[] bs18 = Net.ATPackage.Instance.BuildNetworkPacket(_msg18); 
            if (bs18 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs18);
                var result18 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(SSendMountInfoMsg522));
            }


            SUpdateRolePropByTypeMsg540 _msg19 = new SUpdateRolePropByTypeMsg540();
            _msg19.props.Add(new PropPairMsg());
            byte[] bs19 = Net.ATPackage.Instance.BuildNetworkPacket(_msg19); 
            if (bs19!= null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs19);
                var result19 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(SUpdateRolePropByTypeMsg540));
            }


            BTriggerOrganMsg153 _msg20 = new BTriggerOrganMsg153();
            byte[] bs20 = Net.ATPackage.Instance.BuildNetworkPacket(_msg20);
            if (bs20 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs20);
                var result20 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(BTriggerOrganMsg153));
            }


            SAddNormalItemResult116 _msg21 = new SAddNormalItemResult116();
            _msg21.itemInfo = new NormalItemInfo();
            byte[] bs21 = Net.ATPackage.Instance.BuildNetworkPacket(_msg21); 
            if (bs21 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs21);
                var result21 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(SAddNormalItemResult116));
            }


            BSkillSpriteEnterMsg104 _msg22 = new BSkillSpriteEnterMsg104();
            _msg22.currPos = new Vector2Msg();
            _msg22.bornStartPos = new Vector2Msg();
            byte[] bs22 = Net.ATPackage.Instance.BuildNetworkPacket(_msg22); 
            if (bs22 != null) {
                System.IO.MemoryStream _MS = new System.IO.MemoryStream(bs22);
                var result22 = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(_MS, null, typeof(BSkillSpriteEnterMsg104));
            }
        }
    }
}
