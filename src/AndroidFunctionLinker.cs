/*
 * Bridges the game to the Android activity and to an SDK object built around it, as one persistent
 * component. Public methods either forward to the SDK object, skipping the call when it was never
 * created, or call Java methods on the current activity, returning a fixed fallback when no
 * activity was obtained, as happens in the editor. The private one-string handlers are not called
 * from C# here; their shape fits Unity's UnitySendMessage, which finds the receiver by the
 * GameObject name Create assigns. Login, logout and account-switch handlers share CGameMaster
 * flags, and they put off logging out until a showing loading screen closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Net;
using LiteCommon;
using RENLABEX.SDK;

public class AndroidFunctionLinker : MonoBehaviour
{
    public delegate void DelegateOnChangeRigerMode();
    public DelegateOnChangeRigerMode OnChangeRigerModeEvt;
    /// <summary>
    /// Raised with 1 for volume up and 2 for volume down; the string passed to the volume handlers
    /// is ignored.
    /// </summary>
    public delegate void DelegateOnClickVolumeBtn(int nUpOrDown);
    public DelegateOnClickVolumeBtn OnClickVolumeBtnEvt;

    /// <summary>
    /// Set in Awake, which Unity runs inside AddComponent, so it is already non-null when Create
    /// returns.
    /// </summary>
    public static new AndroidFunctionLinker Instance;

    /// <summary>
    /// Stays null in the editor; every direct Java call site either checks it or catches the
    /// exception that a null activity causes.
    /// </summary>
    AndroidJavaObject mainActivity;

    /// <summary>
    /// Created once in Awake outside the editor and left null in the editor.
    /// </summary>
    RENLABEX.SDK.CSDKInterface sdkInterface;
    public RENLABEX.SDK.CSDKInterface SDKInterface
    {
        get { return sdkInterface; }
    }

    /// <summary>
    /// Set just before LoginOutInGame when an SDK logout or a back-to-login request sends the
    /// player out of the game.
    /// </summary>
    public bool bSdkBackToLogin = false;

    RENLABEX.Ui.UiMessageBoxLogic NoNetTipBox = null;
    GameObject tipcamera = null;

    /// <summary>
    /// Set instead of bSdkBackToLogin when the logout comes from SwitchAccountEvtSuccess or its
    /// deferred callback.
    /// </summary>
    public bool bSDKWindowSwitchAccount = false;

    private List<RENLABEX.SDK.CGameNotifyData> lt_GameNotify = new List<RENLABEX.SDK.CGameNotifyData>();
    RENLABEX.SDK.XGSDK NotifySdk = null;

    /// <summary>
    /// Refuses a second instance and logs it, and DontDestroyOnLoad keeps the single linker alive
    /// across scene loads.
    /// </summary>
    public static void Create()
    {
        if (AndroidFunctionLinker.Instance != null)
        {
            BLog.E("XQZ:AndroidFunctionLinkerCreateAgain");
            return;
        }

        GameObject hGO = new GameObject("AndroidFunctionLinker");
        hGO.AddComponent<AndroidFunctionLinker>();
        GameObject.DontDestroyOnLoad(hGO);
    }

    public string GetClipboardText()
    {
        String s = "";
        // A null activity makes Call throw NullReferenceException, which the catch turns into an
        // empty string, so callers get "" in the editor or on any Java failure.
        try
        {
            s = mainActivity.Call<string>("GetClipboardText");
        }
        catch (Exception e)
        {
            BLog.E(this, e.ToString());
        }
        return s;
    }

    public void CopyTextToClipboard(string _str)
    {
        // Failures, including a missing activity, are only logged and nothing is copied.
        try
        {
            mainActivity.Call("SetTextToClipboard", _str);
        }
        catch (Exception e)
        {
            BLog.E(this, e.ToString());
        }
    }

    void Awake()
    {
        Instance = this;
        if (!Application.isEditor)
        {
            // currentActivity is the Unity player's activity, and it is handed to the SDK object
            // so both use the same activity.
            AndroidJavaClass hUnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            mainActivity = hUnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
            if (null == sdkInterface)
            {
                sdkInterface = new RENLABEX.SDK.SDK_teltatix(mainActivity);
            }
            else
            {
                BLog.E(this, "XQZ:new sdk again!");
            }
        }
    }

    /// <summary>
    /// Clearing EventClose before Close keeps the closing box from calling ReInitSDK and starting
    /// another init. The camera is destroyed but the field is not cleared; a destroyed Unity object
    /// compares equal to null, so a later failure still builds a new camera.
    /// </summary>
    void OnInitSuccess(string _Info)
    {
        if (NoNetTipBox != null)
        {
            NoNetTipBox.EventClose = null;
            NoNetTipBox.Close();
            NoNetTipBox = null;
        }
        if (tipcamera != null)
        {
            tipcamera.SetActive(false);
            GameObject.Destroy(tipcamera.gameObject);
        }
        sdkInterface.InitSuccessCallback(true, _Info);
    }

    /// <summary>
    /// Each failure reuses any existing camera and box and rebinds EventClose to ReInitSDK, so
    /// dismissing the box retries init, and this repeats until OnInitSuccess tears both down.
    /// </summary>
    void OnInitFailed(string _Info)
    {
        if (tipcamera == null)
        {
            tipcamera = new GameObject("tipcamera");
            Camera tipc = tipcamera.AddComponent<Camera>();
            // Depth -10000 renders it behind other cameras, filling the screen with black behind
            // the message box.
            tipc.depth = -10000;
            tipc.clearFlags = CameraClearFlags.Color;
            tipc.backgroundColor = Color.black;
        }
        if (NoNetTipBox == null)
        {
            NoNetTipBox = new RENLABEX.Ui.UiMessageBoxLogic();
        }
        NoNetTipBox.EventClose = ReInitSDK;
        NoNetTipBox.OpenAskBox(CTools.GetTextByStrID(90161061), null, "");
    }

    /// <summary>
    /// Unhooks EventClose first so closing the box does not re-enter this method, then drops the
    /// box so the next failure creates a fresh one.
    /// </summary>
    void ReInitSDK()
    {
        if (NoNetTipBox != null)
        {
            NoNetTipBox.EventClose = null;
            NoNetTipBox.Close();
            NoNetTipBox = null;
        }
        Init();
    }

    public void Init()
    {
        sdkInterface.Init();
    }

    void OnLoginSuccess(string _Info)
    {
        // Clearing bSdkLogoutState re-arms the logout handlers, which ignore repeats while it is
        // set.
        CGameMaster.Instance.bSdkLogoutState = false;

        if (sdkInterface != null)
        {
            sdkInterface.LoginCallback(true, _Info);
        }

        CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.SDK_LOGIN_SUCCESS, "sdkloginsuc");
    }

    void OnloginFailed(string _Info)
    {
        CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.SDK_LOGIN_FAILED, "error_" + _Info);
    }

    public void LoginIn()
    {
        if (sdkInterface != null)
        {
            sdkInterface.LoginIn();
        }
    }

    void OnInGameLogoutSucc(string _Info)
    {
        // bSdkLogoutState turns repeated logout notices into no-ops until a login or account
        // change succeeds, and only SDK-based logins are logged out.
        if (CGameMaster.Instance.bSdkLogoutState) return ;
        CGameMaster.Instance.bSdkLogoutState = true;

        if (CGameMaster.Instance.Account.aLoginInfo.bSdkLogin)
        {
            // While a loading screen shows, the logout waits for it to close; removing the handler
            // before adding it keeps at most one subscription.
            if (CGameMaster.Instance.UiLoading != null && CGameMaster.Instance.UiLoading.IsShowing)
            {
                CGameMaster.Instance.UiLoading.EventClose -= OnLogoutWaitLoading;
                CGameMaster.Instance.UiLoading.EventClose += OnLogoutWaitLoading;
                return ;
            }

            bSdkBackToLogin = true;
            // bChangeAccount false separates this path from BackToGameLoginEvt, which sets it
            // true.
            CGameMaster.Instance.bChangeAccount = false;
            CGameMaster.Instance.LoginOutInGame();
        }
    }

    /// <summary>
    /// Runs once per deferral: it unsubscribes itself, then logs out 0.1 seconds later through a
    /// one-shot TimeCallBack instead of inside the loading screen's close event.
    /// </summary>
    void OnLogoutWaitLoading()
    {
        if (CGameMaster.Instance.UiLoading != null)
        {
            CGameMaster.Instance.UiLoading.EventClose -= OnLogoutWaitLoading;
        }
        TimeCallBack.DelegateNormalCallBack hDelegateCallBack = delegate(object go)
        {
            bSdkBackToLogin = true;
            CGameMaster.Instance.bChangeAccount = false;
            CGameMaster.Instance.LoginOutInGame();
        };
        TimeCallBack.BeginForNormalCallBack(this, 0.1f, hDelegateCallBack, TimeCallBack.E_Style.E_Style_Once);
    }

    /// <summary>
    /// A failed change simply starts the account change through the SDK object again.
    /// </summary>
    void OnChangeAccountFailed(string _Info)
    {
        if (sdkInterface != null)
        {
            sdkInterface.ChangeAccount();
        }
    }

    void OnChangeAccountSuccess(string _Info)
    {
        CGameMaster.Instance.bSdkLogoutState = false;
        if (sdkInterface != null)
        {
            sdkInterface.LoginCallback(true, _Info);
        }
    }

    public void ChangeAccountInGame()
    {
        if (sdkInterface != null)
        {
            sdkInterface.ChangeAccount();
        }
    }
  
    public void SwitchAccountEvtSuccess(string str)
    {
        // Expects colon-separated token, gid, pid and a fourth field; "tok:g1:p1:t" gives four
        // parts. Empty entries are dropped, so "tok::p1:t" yields three parts, fails the check and
        // is only logged, leaving the stored login info unchanged.
        String[] parts = str.Split((":").ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length >= 4)
        {
            CGameMaster.Instance.Account.aLoginInfo.token = parts[0];
            CGameMaster.Instance.Account.aLoginInfo.gid = parts[1];
            CGameMaster.Instance.Account.aLoginInfo.pid = parts[2];
            if (parts.Length >= 4)
            {
                CGameMaster.Instance.Account.aLoginInfo.tencentType = parts[3];
            }
            CGameMaster.Instance.bChangeAccount = false;
        }
        else
        {
            BLog.E(this, "XQZ:teltatix sdk登陆返回参数格式不正确");
        }

        // Runs whether or not parsing succeeded, and unlike the logout handlers it neither checks
        // nor sets bSdkLogoutState.
        if (CGameMaster.Instance.Account.aLoginInfo.bSdkLogin)
        {
            if (CGameMaster.Instance.UiLoading != null && CGameMaster.Instance.UiLoading.IsShowing)
            {
                CGameMaster.Instance.UiLoading.EventClose -= SwitchAccountLoadingAgain;
                CGameMaster.Instance.UiLoading.EventClose += SwitchAccountLoadingAgain;
                return;
            }
            bSDKWindowSwitchAccount = true;
            CGameMaster.Instance.LoginOutInGame();
        }
    }

    public void SwitchAccountEvtFailed(string _str)
    {
        BLog.E(this, "XQZ悬浮窗切换失败:" + _str);
    }

    /// <summary>
    /// Same deferral as OnLogoutWaitLoading, but the delayed logout sets the switch-account flag.
    /// </summary>
    void SwitchAccountLoadingAgain()
    {
        if (CGameMaster.Instance.UiLoading != null)
        {
            CGameMaster.Instance.UiLoading.EventClose -= SwitchAccountLoadingAgain;
        }
        TimeCallBack.DelegateNormalCallBack hDelegateCallBack = delegate(object go)
        {
            bSDKWindowSwitchAccount = true;
            CGameMaster.Instance.LoginOutInGame();
        };
        TimeCallBack.BeginForNormalCallBack(this, 0.1f, hDelegateCallBack, TimeCallBack.E_Style.E_Style_Once);
    }

    void BackToGameLoginEvt(string _Info)
    {
        // Goes on only when the info is exactly "1"; any other value is ignored.
        if (_Info.CompareTo("1") != 0) return;

        if (CGameMaster.Instance.bSdkLogoutState) return ;
        CGameMaster.Instance.bSdkLogoutState = true;

        if (CGameMaster.Instance.Account.aLoginInfo.bSdkLogin)
        {
            if (CGameMaster.Instance.UiLoading != null && CGameMaster.Instance.UiLoading.IsShowing)
            {
                CGameMaster.Instance.UiLoading.EventClose -= LoadingAgain;
                CGameMaster.Instance.UiLoading.EventClose += LoadingAgain;
                return;
            }
            bSdkBackToLogin = true;
            // Unlike OnInGameLogoutSucc, this path marks the logout as an account change.
            CGameMaster.Instance.bChangeAccount = true;
            CGameMaster.Instance.LoginOutInGame();
        }
    }

    void LoadingAgain()
    {
        if (CGameMaster.Instance.UiLoading != null)
        {
            CGameMaster.Instance.UiLoading.EventClose -= LoadingAgain;
        }
        TimeCallBack.DelegateNormalCallBack hDelegateCallBack = delegate(object go)
        {
            bSdkBackToLogin = true;
            CGameMaster.Instance.bChangeAccount = true;
            CGameMaster.Instance.LoginOutInGame();
        };
        TimeCallBack.BeginForNormalCallBack(this, 0.1f, hDelegateCallBack, TimeCallBack.E_Style.E_Style_Once);
    }

    void SetPressBackKeyCodeEvt()
    {
        Application.Quit();
    }

    public void ShowPersonal()
    {
        if (sdkInterface != null)
            sdkInterface.SQPersonal();
    }

    public void SetCurServerInfo(string _ServerId, string _ServerName)
    {
        if (sdkInterface != null)
            sdkInterface.SetSDKServerInfo(_ServerId, _ServerName);
    }

    public void SetRoleInfo(CSDKRoleInfo _roleinfo)
    {
        if (sdkInterface != null)
            sdkInterface.SetSDKRoleInfo(_roleinfo);
    }

    /// <summary>
    /// TryParse sets the out value to 0 on failure, so it is reset to 100: "abc" yields 100 and
    /// "57" yields 57. Without an activity the result is also 100.
    /// </summary>
    public int GetCurBattery()
    {
        int CurrBattery = 100;
        if (mainActivity != null)
        {
            string receiveMsg = mainActivity.Call<string>("MonitorBatteryState");
            bool test = int.TryParse(receiveMsg, out CurrBattery);

            if (!test)
            {
                CurrBattery = 100;
            }
            return CurrBattery;
        }
        return CurrBattery;
    }

    /// <summary>
    /// Returns the activity's integer unchanged, or 0 without an activity.
    /// </summary>
    public int CheckMemoryUse()
    {
        if (mainActivity != null)
        {
            return mainActivity.Call<int>("getRunningAppProcessInfo");
        }
        return 0;
    }

    void OnLowMemoryWarning(string strLevel)
    {
        // TryParse overwrites the -1 even on failure, so an unparsable level reaches
        // ResourceManager as 0; "2" passes 2.
        int nLevel = -1;
        int.TryParse(strLevel, out nLevel);

        ResourceManager.Instance.OnLowMemoryWarning(nLevel);
    }

    void OnPayBackSuccess(string _info)
    {
        BLog.E(this, "XQZ:OnPayBackSuccess" + _info);
    }

    void OnPayBackFailed(string _info)
    {
        // Splits on ';', then shows the text after the first ':' of the second part:
        // "e1;msg:Cancelled" shows "Cancelled", while "e1;msg:a:b" shows only "a". The
        // cancel-recharge message goes to the server whether or not a notice was shown.
        String[] parts = _info.Split((";").ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length >= 2)
        {
            String[] parts2 = parts[1].Split((":").ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            if (parts2.Length >= 2)
            {
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ShowNotice(parts2[1], 0, true, false);
            }
        }
        BLog.E(this, "XQZ:OnPayBackFailed!" + _info);

        message.CRoleCancelRechargeMsg1115 msg = new message.CRoleCancelRechargeMsg1115();
        ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
    }

    public void Pay(CSDKPayInfo _info)
    {
        if (sdkInterface != null)
        {
            sdkInterface.Pay(_info);
        }
    }

    public void AppsFlyerEvent(CSDKAppsFlyerInfo _info)
    {
        if (sdkInterface != null)
        {
            sdkInterface.AppsFlyerEvent(_info);
        }
    }

    /// <summary>
    /// Codes 1 to 4 map to Chinese, English, Thai and Vietnamese; any other code, or no activity,
    /// gives Chinese.
    /// </summary>
    public E_Language AndroidSystemLanguage()
    {
        if (mainActivity != null)
        {
            int nLanguage = mainActivity.Call<int>("GetSystemLanguage");
            try
            {
                switch (nLanguage)
                {
                    case 1:
                        return E_Language.E_Chinese;
                    case 2:
                        return E_Language.E_English;
                    case 3:
                        return E_Language.E_ThaiLanguage;
                    case 4:
                        return E_Language.E_Vietnamese;
                    default:
                        return E_Language.E_Chinese;
                }
            }
            catch (Exception e)
            {
                BLog.E(this, e.ToString());
                return E_Language.E_Chinese;
            }
        }
        else
        {
            return E_Language.E_Chinese;
        }
    }


    void OnShareWXSuccess(string _info)
    {

    }

    void OnShareWXFailed(string _info)
    {

    }

    public void ShareWX(CSDKShareInfo _info)
    {
        if (sdkInterface != null)
        {
            sdkInterface.ShareWX(_info);
        }
    }

    public void OpenWeb(string _url)
    {
        if (sdkInterface != null)
        {
            sdkInterface.OpenWeb(_url);
        }
    }

    void OnXgRegisterSuc(string _strToken)
    {

    }

    public void InitXG()
    {

    }

    public void RegisterXgSDKWithAccount(string _account)
    {
    }
    public string GetToken()
    {
        return "";
    }
    public void ClearLocalNotification()
    {
    }

    public void AddLocalNotification(EPushFunctionId _id, int _TargetDelayMin, string _SingleMark)
    {
    }

    public void WriteToSDK()
    {
    }

    public void AddFixedTimeNotify()
    {
    }

    public void CollectNeedAddNotify()
    {
    }

    /// <summary>
    /// Logs each call, then forwards the name to the activity method of the same name.
    /// </summary>
    public void YSDKImmersiveIconApiPerform(string func)
    {
        BLog.E(this, "Unity Call YSDKImmersiveIconApiPerform(" + func + ")");
        if (mainActivity != null)
        {
            mainActivity.Call("YSDKImmersiveIconApiPerform", func);
            return;
        }
        BLog.E(this, "YSDKImmersiveIconApiPerform mainActivity is null");
    }

    public void QueryUpdate(string strTag = "")
    {
        if (mainActivity != null)
        {
            mainActivity.Call("QueryUpdate", strTag);
            return;
        }
        BLog.E(this, "QueryUpdate mainActivity is null");
    }

    public void OnClickVolumeUp(string strClickUp)
    {
        if (OnClickVolumeBtnEvt != null)
        {
            OnClickVolumeBtnEvt(1);
        }
    }

    public void OnClickVolumeDown(string strClickDown)
    {
        if (OnClickVolumeBtnEvt != null)
        {
            OnClickVolumeBtnEvt(2);
        }
    }

    public void OnChangeRigerMode(string str)
    {
        if (OnChangeRigerModeEvt != null)
        {
            OnChangeRigerModeEvt();
        }
    }

    /// <summary>
    /// Returns false when there is no activity.
    /// </summary>
    public bool GetCurrRingerNormal()
    {
        bool isNormal = false;
        if (mainActivity != null)
        {
            isNormal = mainActivity.Call<bool>("GetCurrRingerNormal");
        }
        else
        {
            BLog.E(this, "GetCurrRingerNormal mainActivity is null");
        }

        return isNormal;
    }

    /// <summary>
    /// Returns 0 when there is no activity.
    /// </summary>
    public int GetCurrMixVolume()
    {
        int nVolume = 0;
        if (mainActivity != null)
        {
            nVolume = mainActivity.Call<int>("GetCurrMixVolume");
        }
        else
        {
            BLog.E(this, "GetCurrRingerNormal mainActivity is null");
        }

        return nVolume;
    }

    public void Restart()
    {
        if (mainActivity != null)
        {
            BLog.E(this, "restart app");
            mainActivity.Call("restartApplication");
        }
    }

    public void DownloadOtherResource()
    {
        try
        {
            if (mainActivity != null)
            {
                BLog.E(this, "lebian openDownload");
                mainActivity.Call("openDownload");
            }
        }
        catch (Exception e)
        {
            BLog.E(this, e.ToString());
        }
    }

    public void StopDownload()
    {
        try
        {
            if (mainActivity != null)
            {
                BLog.E(this, "lebian closeDownload");
                mainActivity.Call("closeDownload");
            }
        }
        catch (Exception e)
        {
            BLog.E(this, e.ToString());
        }
    }
    /// <summary>
    /// Reports finished when there is no activity or the call throws, so a device without this Java
    /// support counts as complete.
    /// </summary>
    public bool IsDownloadFinished()
    {
        try
        {
            if(mainActivity!= null)
            {
                return mainActivity.Call<bool>("isDownloadFinished");
            }
        }
        catch (Exception e)
        {
            BLog.E(this, e.ToString());
        }
        return true;
    }
    /// <summary>
    /// Returns -1 when there is no activity or the call throws.
    /// </summary>
    public int GetDownloadProgress()
    {
        try
        {
            if(mainActivity != null)
            {
                return mainActivity.Call<int>("getDownloadProgress");
            }
        }
        catch (Exception e)
        {
            BLog.E(this, e.ToString());
        }

        return -1;
    }

    public string IMEI
    {
        get
        {
            return "";
        }
    }

    /// <summary>
    /// This and AndroidGetGid return the text "-1" when no activity is present.
    /// </summary>
    public string AndroidGetPid()
    {
        if (mainActivity != null)
        {
            return mainActivity.Call<string>("GetPid");
        }
        return "-1";
    }

    public string AndroidGetGid()
    {
        if (mainActivity != null)
        {
            return mainActivity.Call<string>("GetGid");
        }
        return "-1";
    }

    public void OpenUserCenter()
    {
        if (sdkInterface != null)
        {
            sdkInterface.OpenUserCenter();
        }
    }

    public void ScreenCapture()
    {
        StartCoroutine(SavePicture());
    }

    private Texture2D picture;
    /// <summary>
    /// Waits for the end of the frame so ReadPixels copies a fully rendered screen. The previous
    /// capture is destroyed first, and the newest texture stays in picture until the next capture.
    /// The JPEG bytes go to the activity only when one exists, yet the capture still runs in the
    /// editor.
    /// </summary>
    IEnumerator SavePicture()
    {
        yield return new WaitForEndOfFrame();

        if (picture != null)
        {
            Destroy(picture);
        }
        picture = new Texture2D(Screen.width, Screen.height);
        picture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        picture.Apply();
        byte[] bytes = picture.EncodeToJPG();

        if (mainActivity != null)
        {
            BLog.E(this, "ScreenCapture");
            mainActivity.Call("CaptureCameraResult", bytes);
        }
    }

    /// <summary>
    /// The try covers both a failed Java call and a non-numeric result, and either one falls back
    /// to the integer text of the gameNameConfig resource, with -1 when that is missing or empty.
    /// Without an activity the method logs and returns 1 without reading the resource.
    /// </summary>
    public int GetBuildType()
    {
        try
        {
            if (mainActivity != null)
            {
                return int.Parse(mainActivity.Call<string>("GetBuildType"));
            }
            else
            {
                BLog.E("mainActivity is null");
            }
        }
        catch (Exception)
        {
            BLog.E("Catch ......GetBuildType");

            TextAsset jsonFile = (TextAsset)Resources.Load("GameNameConfig/gameNameConfig");
            if (!jsonFile || string.IsNullOrEmpty(jsonFile.text))
            {
                BLog.EI("检查 Resources/GameNameConfig/gameNameConfig ");
                return -1;
            }
            return int.Parse(jsonFile.text);
        }

        return 1;
    }

    public void RequireMicPermission()
    {
    }

    /// <summary>
    /// Returns true when no activity exists or the call throws.
    /// </summary>
    public bool IsMicPermissionGranted()
    {
        try
        {
            if (mainActivity != null)
            {
                return mainActivity.Call<bool>("isMicPermissionGranted");
            }
        }
        catch (Exception e)
        {
            BLog.E(this, e.ToString());
        }

        return true;
    }

    private bool m_bIsMicPermissionGranted = false;
    private bool m_bIsRequireMicException = false;

    /**
 * 分享截图（原生版本）
 */
    public void SharedUiImage(string picPath)
    {
        if (mainActivity != null)
        {
            mainActivity.Call("SharedUiImage", picPath);
        }
    }
}
