/*
 * Boots the game as a Unity component and then drives the game master every frame. Awake records
 * the singleton, reads channel config and startup prefs, clears patches on a first start outside
 * the editor, and starts the SDK on devices; in the editor SDK init is treated as already done.
 * Start sets bLogicDone and the SDK callback sets bSdkInitDone; CheckGoGame is called from both
 * and starts the logo coroutine only once both flags are true. Update and LateUpdate forward to
 * CGameMaster, run optional memory warnings and report network reachability changes. UI camera
 * press and drag events pass through ProcessInput to the master's input receiver, and pause or
 * resume hands notification scheduling to the Android linker.
 */
using RENLABEX.Engine;
using RENLABEX.SDK;
using LiteCommon;
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using LitJson;
using System.IO;

public class Main : MonoBehaviour
{
    public delegate CGameInputData DelegateGetUICameraCurrentTouch();
    /// <summary>
    /// ProcessInput calls this to read the current touch; a null result makes it drop the event.
    /// </summary>
    public static Main.DelegateGetUICameraCurrentTouch EventGetUICameraCurrentTouch;

    [SerializeField, Header("是否开启热更新")]
    public bool bUpdateResources;

    public float MaxFlash = 0.3f;
    public float const_fWhiteTimeBegin = 0.06f;
    public float const_fWhiteTimeKeep = 0.04f;
    public float const_fWhiteTimeEnd = 0.09f;

    /// <summary>
    /// Elapsed time and frame count accumulate in UpdateFPS until about one second has passed; then
    /// m_FPS is recomputed and both are reset.
    /// </summary>
    float m_FPSElpasedTime = 0f;
    float m_FPSWarnTime = 0f;
    int m_FPSTickCount = 0;
    float m_FPS = 0;
    /// <summary>
    /// Starts at 30, above CheckMemory's threshold of 8, so the first call to CheckMemory already
    /// queries memory instead of waiting.
    /// </summary>
    float m_MemoryWarnIntervalTime = 30f;

    public bool m_bUseUiSpriteColor = false;
    public bool m_bUseUiTextureColor = false;

    public Color m_cUiSprite = Color.white;
    public Color m_cUiTexture = Color.white;

    [NonSerialized, Header("特定的全屏界面开启时屏蔽摄像机")]
    public bool HideAllOnFullscreen = true;

    #region NGUIHandler
    NGUIHandler _nguiHandler = null;

    public NGUIHandler NGUIHandler { get { return _nguiHandler; } }

    public void SetNGUIHandler(NGUIHandler handler)
    {
        _nguiHandler = handler;
    }
    #endregion
    protected virtual void Init(CGameMaster aGameMaster)
    {

    }

    [Header("")]
    public E_SelectBaleType ESelectBaleType = E_SelectBaleType.Debug;
    public static Main Instance;

    /// <summary>
    /// Captured from CGameMaster.Instance when the component is constructed, so every method here
    /// works on that same master object.
    /// </summary>
    private CGameMaster m_iMaster = CGameMaster.Instance;

    public E_GameNameType GameNameType
    {
        get { return _gameNameType; }
    }
    /// <summary>
    /// Set by Start; CheckGoGame needs this and bSdkInitDone both true, and clears both once it
    /// starts the logo.
    /// </summary>
    private bool bLogicDone = false;

    private bool bSdkInitDone = false;

    private E_GameNameType _gameNameType = E_GameNameType.None;

    /// <summary>
    /// True when no role id was ever saved, because PlayerPrefs.GetInt returns the -1 default for a
    /// missing key.
    /// </summary>
    public bool bSendLoginKPNewClient { get; private set; }

    NetworkReachability m_eCurrNewWorkType;
    public delegate void DelegateOnChangeNewworkType();
    public DelegateOnChangeNewworkType OnChangeNetworkType;

    void Awake()
    {
        Debug.Log("Main Awake Enter!!");
        // Set first so the later reads of Instance.ESelectBaleType in Awake refer to this
        // component.
        Instance = this;
        _gameNameType = GetGameNameConfig();
        try
        {
            bSendLoginKPNewClient = (PlayerPrefs.GetInt("Laskt_Select_RoleID", -1) == -1);
            RENLABEXGameVersion.SaveStartDllVersion();
        }
        catch (Exception e)
        {
            BLog.E(this, e.ToString());
        }
        // SDK login applies only on device builds that are not Debug. It is computed before
        // GameCloud is remapped below, so GameCloud counts as SDK login too.
        bool bSDKLogin = (Application.isEditor == false && Instance.ESelectBaleType != E_SelectBaleType.Debug);
        CGameMaster.Instance.Account.aLoginInfo.bSdkLogin = bSDKLogin;

        Debug.Log("Main ESelectBaleType == " + ESelectBaleType);
        m_bUseUiSpriteColor = false;
        m_bUseUiTextureColor = false;

        // After this remap, GameCloud passes the Formal checks that follow, such as the pid and
        // gid fetch.
        if (ESelectBaleType == E_SelectBaleType.GameCloud)
        {
            ESelectBaleType = E_SelectBaleType.Formal;
        }

        if(Application.isEditor == false)
        {
            // On a first start the data init flag is reset, all patches are cleared and the
            // first-start flag is cleared, then settings are saved.
            if(RENLABEXGameVersion.CheckFirstStart())
            {
                BLog.E(this, "安装后首次启动,若同版本覆盖安装会检测不到!!");
                LocalSettingHelper.SetInt("MELRATRA_DATA_INIT", 0);
                MELRATRAUpgradeManager.GetInstance().ClearAllPatch();
                LocalSettingHelper.SetBool("renlabex_game_firststart", false); 
                LocalSettingHelper.Save();
            }
            else if (LocalSettingHelper.GetBool("renlabex_game_firststart",false))
            {
                //游龙同版本问题
                MELRATRAUpgradeManager.GetInstance().ClearAllPatch();
                // Clearing the flag means this branch runs again only if something sets it true
                // once more.
                LocalSettingHelper.SetBool("renlabex_game_firststart", false);
                LocalSettingHelper.Save();
            }
        }

        // Keeps the device screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        m_iMaster.InitGameInfoData();

        // The log console is created only on Debug or DebugSDK builds, and only when the game info
        // enables SHOWLOG.
        if (ESelectBaleType == E_SelectBaleType.Debug || ESelectBaleType == E_SelectBaleType.DebugSDK) 
        {
            if(m_iMaster.DatGameInfo.SHOWLOG)
            {
                CreateLogConsole();
            }
        }

        if (!Application.isEditor)
        {
            AndroidFunctionLinker.Create();
            if (AndroidFunctionLinker.Instance != null && AndroidFunctionLinker.Instance.SDKInterface != null)
            {
                // The callback is assigned before Init is called, so Init's result can reach
                // OnSdkInitSuccess.
                AndroidFunctionLinker.Instance.SDKInterface.OnSdkInitSuccessNotify = OnSdkInitSuccess;
                AndroidFunctionLinker.Instance.Init();
            }
        }
        else
        {
            // The editor has no SDK step, so this flag is set directly; CheckGoGame then waits
            // only for Start.
            bSdkInitDone = true;
            CPlayerSelfSprite.m_bUseKeyBoard = m_iMaster.DatGameInfo.USE_KEYBOARD;
        }

        if (!Application.isEditor)
        {
                // The pid and gid come from the device for Formal builds (including remapped
                // GameCloud) and for DebugSDK; other builds keep the existing values logged below.
                if (Instance.ESelectBaleType == E_SelectBaleType.Formal || Instance.ESelectBaleType == E_SelectBaleType.DebugSDK)
                {
                    CGameMaster.Instance.Account.aLoginInfo.pid = AndroidFunctionLinker.Instance.AndroidGetPid();
                    CGameMaster.Instance.Account.aLoginInfo.gid = AndroidFunctionLinker.Instance.AndroidGetGid();
                }
        }

        m_iMaster.InitLanguageInfo();

        Debug.Log("AUTOUPDATE_pid:" + CGameMaster.Instance.Account.aLoginInfo.pid + "  gid:" + CGameMaster.Instance.Account.aLoginInfo.gid);
    }

    void Start()
    {
        // Keeps this component alive across scene loads, since it drives the master every frame.
        DontDestroyOnLoad(this);
        CreateFontRebuildObj();
        Create();
        SetBaleType();

        // In the editor bSdkInitDone is already true, so the call below starts the logo at once;
        // on a device it waits for the SDK callback.
        bLogicDone = true;

        CheckGoGame();
    }

    bool m_bLebianAPK = false;
    public bool LebianAPK
    {
        get { return m_bLebianAPK; }
    }

    /// <summary>
    /// Runs only on devices. It counts the lines of origSize.txt in streaming assets: a count of 1
    /// or 2 sets m_bLebianAPK, while 0, 3 or more leave it false. For example, a two-line file
    /// gives lineCnt 2 and the flag becomes true. Any exception is logged and the flag is left
    /// unchanged.
    /// </summary>
    private void LoadLebianOrigSize()
    {
        if (!Application.isEditor)
        {
            try
            {
                string _jarpath = Application.streamingAssetsPath + "/origSize.txt";

                Debug.Log("origSize path=" + _jarpath);
                WWW aWww = new WWW(_jarpath);
                int _loadStartTime = CTools.TickCount();
                string _loadError = "";

                // Polls isDone without yielding, so the call blocks until the load ends or more
                // than 3000 has elapsed by CTools.TickCount.
                while (!aWww.isDone)
                {
                    if (CTools.TickCount() - _loadStartTime > 3000)
                    {
                        _loadError = "timeout";

                        break;
                    }
                }

                // Stays 0 when the load reports an error or the wait timed out, so the flag is not
                // set.
                int lineCnt = 0;
                Debug.Log("origSize isDone=" + aWww.isDone + ",error=" + aWww.error + ",loadError=" + _loadError);
                if (string.IsNullOrEmpty(aWww.error) && string.IsNullOrEmpty(_loadError))
                {
                    StringReader sr = new StringReader(aWww.text);
                    while (sr.ReadLine() != null)
                    {
                        lineCnt++;
                    }
                    sr.Close();
                }


                else
                {
                    BLog.E(this, "www.error=" + aWww.error + " ,loadError=" + _loadError);
                }

                if (lineCnt != 0)
                {
                    if (lineCnt == 1)
                    {
                        m_bLebianAPK = true;
                    }
                    else if (lineCnt == 2)
                    {
                        m_bLebianAPK = true;
                    }
                }
                Debug.Log("乐变包类型=" + lineCnt);

            }
            catch (Exception e)
            {
                BLog.E(this, "读取origSize异常!!" + e.ToString());
            }
        }
    }

    void OnSdkInitSuccess(bool _bsuc, string _msg)
    {
        // A failed init leaves the flag false, so CheckGoGame is not reached from this path and
        // the logo never starts.
        bSdkInitDone = _bsuc;
        if (bSdkInitDone)
        {
            bool bSDKLogin;

            if (Application.isEditor == false)
            {
                bSDKLogin = (Instance.ESelectBaleType != E_SelectBaleType.Debug);

            }
            else
            {
                bSDKLogin = false;
            }

            // The origSize file is read only after a successful SDK init, just before the startup
            // gate is checked.
            LoadLebianOrigSize();

            CheckGoGame();
        }
        else
        {
            BLog.E(this, "JMN:SDK 初始化错误");
        }
    }

    void CheckGoGame()
    {
        if (bLogicDone && bSdkInitDone)
        {
            // Both flags are cleared before the coroutine starts, so a repeated call from Start or
            // the SDK callback cannot launch a second logo.
            bLogicDone = false;
            bSdkInitDone = false;
            StartCoroutine(PlayLogo());
        }
    }

    /// <summary>
    /// Plays the logo.
    /// </summary>
    System.Collections.IEnumerator PlayLogo()
    {
        // Waits one frame before showing anything.
        yield return null;
        // On platforms other than iPhone the logo prefab is shown for 4.5 seconds and then
        // destroyed.
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            UnityEngine.Object oObject = Resources.Load("Logo/UiRoot_Logo");
            GameObject logo = Instantiate(oObject) as GameObject;
            yield return new WaitForSeconds(4.5f);
            if (logo != null)
            {
                Destroy(logo);
            }
        }
        // This colour, RGB 41, 32, 74 scaled to 0–1, is the background behind the full-screen
        // movie.
        Color logoColor = new Color(41.0f / 255f, 32.0f / 255f, 74.0f / 255f);
        string musicPath = Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar + "Melratra_Logo.mp4";
        // A movie file in persistentDataPath takes priority; otherwise the bundled name is played.
        if (System.IO.File.Exists(musicPath))
        {
            Handheld.PlayFullScreenMovie(musicPath, logoColor, FullScreenMovieControlMode.Hidden);
        }
        else
        {
            Handheld.PlayFullScreenMovie("Melratra_Logo.mp4", logoColor, FullScreenMovieControlMode.Hidden);
        }
        // Runs after the movie call, which ends the startup sequence and moves the master to its
        // init module.
        m_iMaster.GoToInitMoudle();
    }

    void Exit()
    {
        Application.Quit();
    }

    void SetBaleType()
    {
        if (m_iMaster != null)
        {
            m_iMaster.SelectBaleType = ESelectBaleType;
        }
    }

    void OnDestroy()
    {
        if (m_iMaster != null && m_iMaster.MoudlePlay != null && m_iMaster.MoudlePlay.SocialLogic != null)
        {
            m_iMaster.MoudlePlay.SocialLogic.LeaveRoom();
        }
    }

    /// <summary>
    /// A plain method rather than a Unity callback. It destroys the font rebuild object immediately
    /// and clears the reference.
    /// </summary>
    void Destroy()
    {
        if (m_oFontRebuildObj != null)
        {
            DestroyImmediate(m_oFontRebuildObj);
            m_oFontRebuildObj = null;
        }
    }

    void Create()
    {
        // Inspector flags are copied before m_iMaster.Create runs, while the joystick tool flag is
        // copied only afterwards.
        m_iMaster.m_bUpdateResources = bUpdateResources;
        m_iMaster.m_bCloseGuide = bCloseGuide;
        m_iMaster.Create();
        m_iMaster.m_isOpenJoyAdjustTool = isOpenJoyAdjustTool;
    }

    void Update()
    {
        m_iMaster.Update(Time.deltaTime);

        if (FpsAndMemoryWarn)
        {
            CheckMemory();
        }

        // The field starts at NetworkReachability's default, NotReachable, so the first frame with
        // any connection already fires OnChangeNetworkType.
        if (m_eCurrNewWorkType != Application.internetReachability)
        {
            m_eCurrNewWorkType = Application.internetReachability;
            if (OnChangeNetworkType != null)
            {
                OnChangeNetworkType();
            }
        }
    }

    void LateUpdate()
    {
        m_iMaster.LateUpdate();
    }

    /// <summary>
    /// The memory check also runs on each level load, and the master is then told that the level
    /// has loaded.
    /// </summary>
    void OnLevelWasLoaded(int nouse)
    {
        if (FpsAndMemoryWarn)
        {
            CheckMemory();
        }
        m_iMaster.OnLevelLoaded();
    }

    Vector2 mScroll = Vector2.zero;
    int m_slectDebugLog = -1;
    string IsOpenName = "DebugLog开启";

    /// <summary>
    /// Draws a clear button and then one button per log entry, showing at most the first 60
    /// characters. For example, a 100-character entry shows 60, and a 20-character entry shows all
    /// 20. Clicking an entry selects its index, sets ShowDebugLog and sets _timer to 5000 past the
    /// current tick count.
    /// </summary>
    private void OnClickDebugLog()
    {
        if (GUILayout.Button("清空DebugLog"))
        {
            m_iMaster.DebugLogInfo.Clear();
        }
        mScroll = GUILayout.BeginScrollView(mScroll);
        for (int i = 0; i < m_iMaster.DebugLogInfo.Count; i++)
        {
            GUI.color = Color.red;
            GUI.backgroundColor = Color.gray;
            int StringLength = 60;
            if (m_iMaster.DebugLogInfo[i].Length < StringLength)
            {
                StringLength = m_iMaster.DebugLogInfo[i].Length;
            }
            if (GUILayout.Button(m_iMaster.DebugLogInfo[i].Substring(0, StringLength)))
            {
                ShowDebugLog = true;
                m_slectDebugLog = i;
                _timer = CTools.TickCount() + 5000;
            }
            GUILayout.Space(5f);
        }
        GUILayout.EndScrollView();
    }

    //使UICamera监听的事件传递给iMaster  2015-3-14
    Vector2 m_v2InputLastMousePos = new Vector2(-1f, -1f);

    /// <summary>
    /// These overloads unwrap a RefValueType and forward to the plain-value overload.
    /// </summary>
    void OnPress(RefValueType<bool> refValue)
    {
        OnPress(refValue.ToValue());
    }

    void OnPress(bool isPressed)
    {
        ProcessInput(isPressed ? UnityEngine.EventType.MouseDown : UnityEngine.EventType.MouseUp);
    }

    #region test
    void OnClick()
    {
        ProcessInput(UnityEngine.EventType.MouseUp);
    }

    void OnDrag(RefValueType<Vector2> refValue)
    {
        OnDrag(refValue.ToValue());
    }

    void OnDrag(Vector2 delta)
    {
        ProcessInput(UnityEngine.EventType.MouseDrag);
    }
    #endregion

    /// <summary>
    /// Input is ignored until the master and its receiver exist. The drag delta is the current
    /// position minus the last one, after which the stored position moves on. For example, a press
    /// at (100,200) and a drag to (110,195) gives a delta of (10,-5). MouseUp does not update the
    /// stored position.
    /// </summary>
    void ProcessInput(UnityEngine.EventType eType)
    {
        if (m_iMaster != null && m_iMaster.InputReceiver != null)
        {
            CGameInputData inputData = EventGetUICameraCurrentTouch();
            if (inputData == null)
            {
                return;
            }

            switch (eType)
            {
                case UnityEngine.EventType.MouseDown:
                    m_v2InputLastMousePos = inputData.pos;
                    m_iMaster.InputReceiver.OnMouseDown(inputData);
                    break;
                case UnityEngine.EventType.MouseDrag:
                    m_iMaster.InputReceiver.OnMouseDrag(inputData, inputData.pos - m_v2InputLastMousePos);
                    m_v2InputLastMousePos = inputData.pos;
                    break;
                case UnityEngine.EventType.MouseUp:
                    m_iMaster.InputReceiver.OnMouseUp(inputData);
                    break;
            }
        }
    }

    void OnSpawnOne(Transform aInstance)
    {
        if (aInstance == null)
        {
            return;
        }
        m_iMaster.Log(aInstance.name);
    }

    /// <summary>
    /// Counts frames until the elapsed time reaches one second, then sets m_FPS to count divided by
    /// elapsed. For example, 29 frames over 1.02 seconds gives about 28.4. The warning line is 18
    /// with Normal graphics and 25 otherwise. Time below the line accumulates, and once more than 2
    /// seconds have accumulated a notice is shown and the counter resets. Any frame at or above the
    /// line resets it too.
    /// </summary>
    void UpdateFPS()
    {
        m_FPSElpasedTime += Time.deltaTime;
        if (m_FPSElpasedTime < 1)
        {
            m_FPSTickCount++;
        }
        else
        {
            m_FPS = ((float)m_FPSTickCount) / m_FPSElpasedTime;
            m_FPSElpasedTime = 0f;
            m_FPSTickCount = 0;
        }

        int fWarningLineFPS = PerformanceDeviceManager.GetInstance().GetGraphicType() == E_GraphicsType.Normal ? 18 : 25;
        if (m_FPS < fWarningLineFPS)
        {
            if (m_FPSWarnTime < 2)
            {
                m_FPSWarnTime += Time.deltaTime;
            }
            else
            {
                if (m_iMaster != null)
                {
                    m_iMaster.UICommonNotice.ShowNotice("--------FPS " + m_FPS + " Under " + fWarningLineFPS + "-------", 0, true, false);
                }
                m_FPSWarnTime = 0f;
            }
        }
        else
        {
            m_FPSWarnTime = 0f;
        }
    }

    /// <summary>
    /// Queries memory about once every 8 seconds. The reading is divided by 1024 and shown with an
    /// mb label when it reaches 450. For example, a reading of 471040 gives 460 and raises the
    /// notice.
    /// </summary>
    void CheckMemory()
    {
        if (m_MemoryWarnIntervalTime < 8)
        {
            m_MemoryWarnIntervalTime += Time.deltaTime;
        }
        else
        {
            m_MemoryWarnIntervalTime = 0f;
            float fMem = AndroidFunctionLinker.Instance.CheckMemoryUse() / 1024f;
            if (fMem >= 450 && m_iMaster != null)
            {
                m_iMaster.UICommonNotice.ShowNotice("******** Memory Use [ff0000]" + fMem + "mb[-] *******", 0, true, false);
            }
        }
    }

    GameObject m_oFontRebuildObj;

    void CreateFontRebuildObj()
    {
        ResourceManager.Instance.LoadResource(
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_FontRebuildCallBackWindow/ui_FontRebuildCallBackWindow.prefab",
            ResourceManager.E_ResourcePersistType.PersistGame,
            HandleUIResourceOK);
    }

    private void HandleUIResourceOK(string strPath, UnityEngine.Object objResource)
    {
        // The null check means only the first successful load creates an instance; it is then kept
        // across scene loads.
        if (m_oFontRebuildObj == null && objResource != null)
        {
            m_oFontRebuildObj = Instantiate<GameObject>((GameObject)objResource);
            DontDestroyOnLoad(m_oFontRebuildObj);
        }
    }

    #region 新增DebugLog开关
    public bool ShowDebugLog = false;
    int _timer;
    bool bOpen;
    #endregion

    #region Game Channel
    public bool OpenDebug = false;
    [Header("开启FPS和内存警报")]
    public bool FpsAndMemoryWarn = false;

    [Header("开启Log界面")]
    public bool ShowLog = false;

    [Header("爸比，我不想做引导啦～求关掉～")]
    public bool bCloseGuide = false;

    [Header("红点log开关")]
    public bool OpenRedPointLog = false;
    public bool OpenFlashDebug = false;

    GameObject m_oLogConsoleObj;

    public bool IsOpenDebugLog = false;

    public bool isOpenJoyAdjustTool = false;//摇杆调整工具是否打开。

    /// <summary>
    /// 打开一个LogConsole，用来收集Log
    /// </summary>
    public void CreateLogConsole()
    {
        // Returns early if a console already exists, so repeated calls create only one.
        if (m_oLogConsoleObj != null) return;
        UnityEngine.Object oObject = Resources.Load("Tools/LogConsole");

        m_oLogConsoleObj = Instantiate(oObject) as GameObject;
        if (m_oLogConsoleObj != null)
        {
            DontDestroyOnLoad(m_oLogConsoleObj);
            m_oLogConsoleObj.SetActive(true);
            oObject = null;
        }
    }

    public bool SimpleColliderDebugDraw = false;

    /// <summary>
    /// 关闭一个LogConsole
    /// </summary>
    private void DestoryLogConsole()
    {
        if (m_oLogConsoleObj != null)
        {
            Destroy(m_oLogConsoleObj);
            m_oLogConsoleObj = null;
        }
    }
    #endregion

    #region 推送相关
    /// <summary>
    /// On resume the push service is re-initialised, local notifications are cleared and fixed-time
    /// notifications are added. On pause the pending notifications are collected and written to the
    /// SDK. In both cases the master is told afterwards.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (AndroidFunctionLinker.Instance != null)
        {
            if (!paused)
            {
                AndroidFunctionLinker.Instance.InitXG();
                AndroidFunctionLinker.Instance.ClearLocalNotification();
                AndroidFunctionLinker.Instance.AddFixedTimeNotify();
            }	
            else
            {
                AndroidFunctionLinker.Instance.CollectNeedAddNotify();
                AndroidFunctionLinker.Instance.WriteToSDK();
            }
        }

        if (m_iMaster != null)
        {
            m_iMaster.OnApplicationPause(paused);
        }
    }

    #endregion

    /// <summary>
    /// A missing or empty config yields None. Otherwise the whole text is parsed as an integer and
    /// cast, so text "1" becomes the enum value 1.
    /// </summary>
    private E_GameNameType GetGameNameConfig()
    {
        TextAsset ta = (TextAsset)Resources.Load(strChannelConfigPath);
        if (ta == null || string.IsNullOrEmpty(ta.text))
        {
            BLog.EI("检查 Resources/GameNameConfig/gameNameConfig  文件  1-鬼语  0- 游龙 -1 没有标题 2 有版号没标题");
            return E_GameNameType.None;
        }
        return (E_GameNameType)int.Parse(ta.text);
    }

    private const string strChannelConfigPath = "GameNameConfig/gameNameConfig";
    public CIOSTextureInfo curIOSTextureInfo = null;

    private const string strIOSTextureConfig = "GameNameConfig/IOSTextureConfig";
    public class CIOSTextureInfo
    {
        public int nLogoId = 0;
        public int nLoginBgId = 0;
        public int nLoadingBgId = 0;
    }

    /// <summary>
    /// The JSON is keyed by the enum's integer value as a string, and each entry needs logo,
    /// loginbg and loading ids all above 0. For example, type 2 with
    /// {"2":{"logo":5,"loginbg":6,"loading":7}} yields ids 5, 6 and 7. A missing, unparsable or
    /// zero id leaves that id at 0, so the method logs and returns null.
    /// </summary>
    private CIOSTextureInfo GetIOSTextureConfig(E_GameNameType _IOSType)
    {
        TextAsset ta = (TextAsset)Resources.Load(strIOSTextureConfig);
        if (ta == null || string.IsNullOrEmpty(ta.text))
        {
            BLog.EI("检查 Resources/GameNameConfig/IOSTextureConfig.json  文件");
            return null;
        }
        string iosType = ((int)_IOSType).ToString();
        JsonData jdata = JsonMapper.ToObject(ta.text);
        ICollection<string> _keyCollection = jdata.Keys;
        if (_keyCollection != null && _keyCollection.Count > 0 && _keyCollection.Contains(iosType))
        {
            JsonData _subData = jdata[iosType];
            _keyCollection = _subData.Keys;
            if (_keyCollection != null && _keyCollection.Count > 0)
            {
                int logoID = 0;
                if (_keyCollection.Contains("logo"))
                    int.TryParse(_subData["logo"].ToString(), out logoID);

                int loginBgID = 0;
                if (_keyCollection.Contains("loginbg"))
                    int.TryParse(_subData["loginbg"].ToString(), out loginBgID);

                int loadingID = 0;
                if (_keyCollection.Contains("loading"))
                    int.TryParse(_subData["loading"].ToString(), out loadingID);

                if (logoID > 0 && loginBgID > 0 && loadingID > 0)
                {
                    return new CIOSTextureInfo() { nLogoId = logoID, nLoginBgId = loginBgID, nLoadingBgId = loadingID };
                }

                BLog.EI("读取的sourceid 不正确");
            }
        }
        return null;
    }
}
