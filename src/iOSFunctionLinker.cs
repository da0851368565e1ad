/*
 * Mirrors the Android linker's surface for iOS as a single persistent component, though most
 * methods here are empty or return fixed values. Only login goes through the SDK object created in
 * Awake, while logout and memory warnings act on CGameMaster and ResourceManager directly.
 * OnLogout shares the bSdkLogoutState guard and the loading-screen deferral used on Android, and
 * it always sets bChangeAccount to true.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.SDK;

public class iOSFunctionLinker : MonoBehaviour
{
    public static new iOSFunctionLinker Instance;
    RENLABEX.SDK.CSDKInterface m_aSdkInterface;
    public bool bSdkBackToLogin = false;

    public RENLABEX.SDK.CSDKInterface SDKInterface
    {
        get { return m_aSdkInterface; }
    }

    /// <summary>
    /// Returns the host unchanged and does not use the port.
    /// </summary>
    public static string iOSGetIP(string mHost, string mPort)
    {
        Debug.LogError("------ipv4------");
        return mHost;
    }

    void Awake ()
    {
        Instance = this;
        // Unlike the Android version, the SDK object is built without an activity and is created
        // in the editor too.
        if (m_aSdkInterface == null)
        {
            m_aSdkInterface = new RENLABEX.SDK.SDK_teltatix();
        }
    }
    
    public static void Create()
    {
        if (iOSFunctionLinker.Instance != null)
        {
            LiteCommon.BLog.E("TWV:iOSFunctionLinkerCreateAgain");
            return;
        }
        
        GameObject hGO = new GameObject("iOSFunctionLinker");
        hGO.AddComponent<iOSFunctionLinker>();
        GameObject.DontDestroyOnLoad(hGO);
    }

    public void Pay(RENLABEX.SDK.CSDKiOSPayInfo _info)
    {
    }

    public void AppsFlyerEvent(CSDKAppsFlyerInfo _info)
    {
    }



    void OnInitSuccess(string _Info)
    {

    }

    void OnInitFailed(string _Info)
    {

    }

    void ReInitSDK()
    {

    }

    public void Init()
    {

    }       

    public void LoginIn()
    {
        if (SDKInterface != null)
        {
            SDKInterface.LoginIn();
        }
    }

    public void SetRoleInfo(CSDKiOSRoleInfo _roleinfo)
    {

    }

    void OnLoginFinish(string _Info)
    {
        Debug.LogError("----------------ios login finish---------------");
        // Clears bSdkLogoutState so a later OnLogout is acted on again.
        CGameMaster.Instance.bSdkLogoutState = false;

        if (SDKInterface != null)
        {
            SDKInterface.LoginCallback(true, _Info);
        }
    }

    void OnLoginFailed(string _Info)
    {
        CGameMaster.Instance.UICommonNotice.ShowNotice("SDK Login Error:" + _Info, 0, true, false);
    }

    public void OnLogout(string strInfo)
    {
        // Ignored while a logout is already under way. If a loading screen is showing, the logout
        // is put off until it closes, and removing before adding keeps a single subscription.
        if (CGameMaster.Instance.bSdkLogoutState) return;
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
            CGameMaster.Instance.bChangeAccount = true;
            CGameMaster.Instance.LoginOutInGame();
        }
    }

    /// <summary>
    /// Unsubscribes itself and logs out 0.1 seconds later through a one-shot TimeCallBack.
    /// </summary>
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

    public void ChangeAccountInGame()
    {

    }

    /// <summary>
    /// Always reports level 0 to ResourceManager.
    /// </summary>
    public void OnMemoryWarning()
    {
        Debug.LogError("----------------iOS Memory Warning----------------");
        ResourceManager.Instance.OnLowMemoryWarning(0);
    }
    
    /// <summary>
    /// Fixed at 100; no battery level is read.
    /// </summary>
    public int GetCurBattery()
    {
        return 100;
    }
    
    public void CopyTextToClipboard(string text)
    {
        
    }

    public void OpenUserCenter()
    {

    }
    
    public void SharedUiImage(byte[] bytes, int channelType)
    {
        
    }
}
