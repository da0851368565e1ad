/*
 * Runs the login screen, switching between a PC login panel, a server select panel and a timed
 * error label according to E_LoginType. Init picks the title logo by game name type and language,
 * subscribes to three logic events, hooks the SDK login callback, prepares the child panels and
 * buttons and starts the login music. It then opens the view named by the logic's eLoginType.
 * Logic events, the SDK callback and the login click all funnel into OpenPanelByType. Release
 * undoes the subscriptions, so it needs the m_iUiLogic that Init set.
 */
using System.Collections.Generic;
using UnityEngine;

using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Engine;

public class UiSelectLoginDesigner : NGUIDesignerBase
{
    [SerializeField, Tooltip("通用背景图")]
    private UITexture m_uiUIBG;

    [SerializeField, Tooltip("pc登录的panel")]
    private UiSelectPCLoginPanel m_uiSelectPcLoginPanel;

    [SerializeField, Tooltip("公告按钮")]
    private UIButton m_uiButtonLoginNotice;

    [SerializeField, Tooltip("选服界面")]
    private UiSelectServerPanel m_uiSelectServerPanel;

    [SerializeField, Tooltip("错误提示")]
    private UILabel m_uiLabelError;

    [SerializeField, Tooltip("游龙LOGO -1")]
    private GameObject m_uiLogoYoulong;

    [SerializeField, Tooltip("鬼语LOGO -0")]
    private GameObject m_uiLogoGuiyu;

    [SerializeField, Tooltip("只有版号没标题 -2")]
    private GameObject m_uiOnlyPlateNumber;

    [SerializeField, Header("IOS-LOGO")]
    private UITexture m_uiIOSGuiYu;

    [SerializeField, Header("用户中心按钮")]
    private GameObject m_uiButtonUserCenter;

    [SerializeField, Header("越南18禁logo")]
    private GameObject m_uiYNLogo;

    [SerializeField,Header("用户协议按键")]
    private GameObject m_UserAgreement;

    [SerializeField, Tooltip("年满周岁提示")]
    private UILabel m_uiLabelAge;

    [SerializeField, Tooltip("上方宽BG")]
    private GameObject m_uiAgeBg;

    [SerializeField, Tooltip("上方窄BG")]
    private GameObject m_uiAgeHideBg;

    /// <summary>
    /// Build type values for which the age tip is shown; each is compared with GetBuildType in
    /// Init.
    /// </summary>
    [SerializeField, Tooltip("年满周岁显示包类型")]
    private List<int> m_ltShowAgeTip;

    private UiSelectLoginLogic m_iUiLogic;

    /// <summary>
    /// One timer is shared by the error tip and the logging-in tip; each start stops it first, so
    /// only one two-second hide is ever pending.
    /// </summary>
    private TimeCallBack.Timer m_uiTimer = new TimeCallBack.Timer();
    public override void Init()
    {
        if (UiLogic != null)
        {
            // All three logos are hidden first so that only the one picked by the switch shows; an
            // unlisted game name type leaves all of them hidden.
            CommonDesigner.SetObjectVisable(m_uiLogoGuiyu, false);
            CommonDesigner.SetObjectVisable(m_uiLogoYoulong, false);
            CommonDesigner.SetObjectVisable(m_uiOnlyPlateNumber, false);
            CommonDesigner.SetObjectVisable(m_uiYNLogo, CGameMaster.Instance.CurLanguage == E_Language.E_Vietnamese);
            ToolsForUI.FastSetActive(m_uiIOSGuiYu, false);
            switch (Main.Instance.GameNameType)
            {
                case E_GameNameType.GuiYu:
                    CommonDesigner.SetObjectVisable(m_uiLogoGuiyu, true);
                    break;
                case E_GameNameType.Youlong:
                    CommonDesigner.SetObjectVisable(m_uiLogoYoulong, true);
                    break;
                case E_GameNameType.OnlyPlateNumber:
                    CommonDesigner.SetObjectVisable(m_uiOnlyPlateNumber, true);
                    break;
                default:
                    break;
            }

            m_iUiLogic = (UiSelectLoginLogic)UiLogic;
            m_iUiLogic.EventOpenLoginOrServer += OnRefreshLoginOrServer;
            // Removing before adding keeps OnShowLastServerInfo from being attached twice if Init
            // runs again.
            m_iUiLogic.EventLastServerInfo -= OnShowLastServerInfo;
            m_iUiLogic.EventLastServerInfo += OnShowLastServerInfo;
            m_iUiLogic.EventRefreshServerInfo += RefreshServerInfo;
        }

        // The SDK callback is hooked only for SDK login with a live SDK interface; otherwise
        // SDKLoginCallBack is never reached from here.
        if (CGameMaster.Instance.Account.aLoginInfo.bSdkLogin && AndroidFunctionLinker.Instance != null && AndroidFunctionLinker.Instance.SDKInterface != null)
        {
            AndroidFunctionLinker.Instance.SDKInterface.OnSdkLoginNotify = SDKLoginCallBack;
        }

        if (m_uiSelectServerPanel != null)
        {
            m_uiSelectServerPanel.UiLogic = UiLogic;
            m_uiSelectServerPanel.Init();
        }

        if (m_uiLabelError != null)
        {
            m_uiLabelError.gameObject.SetActive(false);
        }

        // Relies on m_iUiLogic set above, so Init needs a UiLogic to get this far.
        OpenPanelByType(m_iUiLogic.eLoginType);

        if (m_uiButtonLoginNotice != null)
        {
            UIEventListener.Get(m_uiButtonLoginNotice.gameObject).onClick = OnOpenNotice;
        }

        if(m_uiButtonUserCenter != null)
        {
            UIEventListener.Get(m_uiButtonUserCenter).onClick = OnClickUserCenter;
        }

        if (m_UserAgreement != null)
        {
            CTools.SetActive(m_UserAgreement, false);
            // The agreement button stays hidden unless a linker exists and reports a nonzero build
            // type.
            if(AndroidFunctionLinker.Instance != null && AndroidFunctionLinker.Instance.GetBuildType() != 0)
            {
                CTools.SetActive(m_UserAgreement, true);
                ToolsForUI.AddClickEvent(m_UserAgreement, OnClickUserAgreement);
            }
        }

        // Example: build type 3 with a list of {3, 5} gives true, showing the age label and the
        // wide background and hiding the narrow one. No linker, or a null or empty list, gives
        // false, which shows only the narrow background.
        bool bIsShowAgeTip = false;
        if (AndroidFunctionLinker.Instance != null)
        {
            int currentBuildType = AndroidFunctionLinker.Instance.GetBuildType();

            if(m_ltShowAgeTip != null && m_ltShowAgeTip.Count > 0)
            {
                bIsShowAgeTip = m_ltShowAgeTip.Exists(p => p == currentBuildType);
            }
        }

        CommonDesigner.SetObjectVisable(m_uiLabelAge, bIsShowAgeTip);
        CommonDesigner.SetObjectVisable(m_uiAgeBg, bIsShowAgeTip);
        CommonDesigner.SetObjectVisable(m_uiAgeHideBg, !bIsShowAgeTip);
        if (m_uiSelectPcLoginPanel != null)
        {
            m_uiSelectPcLoginPanel.UiLogic = UiLogic;
            m_uiSelectPcLoginPanel.InitLogic(m_iUiLogic);
        }

        SetLoginAudio();
        base.Init();

    }

    void SetLoginAudio()
    {
        // Force-stopping first keeps a second Init from layering another music track on the one
        // already playing.
        DestoryLoginAudio();
        CGameMaster.Instance.AudioPlay.Play(91900873, CLogicAudioPlay.AudioType.BGM, null);
    }

    void DestoryLoginAudio()
    {
        CGameMaster.Instance.AudioPlay.StopBGMForce();
    }

    /// <summary>
    /// Raised through EventRefreshServerInfo; it makes the server panel visible before refreshing
    /// its contents.
    /// </summary>
    void RefreshServerInfo()
    {
        if (m_uiSelectServerPanel != null)
        {
            m_uiSelectServerPanel.gameObject.SetActive(true);

            m_uiSelectServerPanel.RefreshServerInfo();
        }
    }
    /// <summary>
    /// With SDK login, this starts either a fresh SDK login or an in-game account change, depending
    /// on bChangeAccount. In every case it hides the server panel, shows the PC login panel and
    /// routes its login click to OnClickLogin.
    /// </summary>
    void OpenLogin()
    {
        if(CGameMaster.Instance.Account.aLoginInfo.bSdkLogin && AndroidFunctionLinker.Instance != null && AndroidFunctionLinker.Instance.SDKInterface != null)
        {
            if(!CGameMaster.Instance.bChangeAccount)
                AndroidFunctionLinker.Instance.LoginIn();
            else
                AndroidFunctionLinker.Instance.ChangeAccountInGame();
        }


        if (m_uiSelectServerPanel != null)
        {
            m_uiSelectServerPanel.gameObject.SetActive(false);
            m_uiSelectServerPanel.SetExitBtn();
        }

        if (m_uiSelectPcLoginPanel != null)
        {
            m_uiSelectPcLoginPanel.gameObject.SetActive(true);
            m_uiSelectPcLoginPanel.EventOnClickLogin = OnClickLogin;
        }
    }

    /// <summary>
    /// On success the arguments are read in order as token, user and timestamp, each only if
    /// present. For example, two arguments set token and user and leave timestamp as it was.
    /// Success also clears bChangeAccount and moves on to server selection.
    /// </summary>
    void SDKLoginCallBack(bool _bSuc, params string[] _args)
    {
        if (_bSuc)
        {
            if (_args != null && _args.Length > 0)
                CGameMaster.Instance.Account.aLoginInfo.token = _args[0];
            if (_args != null && _args.Length > 1)
                CGameMaster.Instance.Account.aLoginInfo.user = _args[1];
            if (_args != null && _args.Length > 2)
                CGameMaster.Instance.Account.aLoginInfo.timestamp = _args[2];

            Debug.Log ("loginCallback user" + CGameMaster.Instance.Account.aLoginInfo.user + "timestamp" + CGameMaster.Instance.Account.aLoginInfo.timestamp);

            CGameMaster.Instance.bChangeAccount = false;

            OpenPanelByType(E_LoginType.SelectServer);
        }
        else
        {
            if (_args != null && _args.Length > 3)
            {
                string strTextID = _args[3];
            }
        }
    }

    void OnRefreshLoginOrServer(E_LoginType eType, E_LoginErrorType eErrorType = E_LoginErrorType.None)
    {
        OpenPanelByType(eType, eErrorType);
    }

    /// <summary>
    /// The error label is hidden first so that every view switch starts without a stale message.
    /// </summary>
    void OpenPanelByType(E_LoginType eType, E_LoginErrorType eErrorType = E_LoginErrorType.None)
    {
        if (m_uiLabelError != null)
        {
            m_uiLabelError.gameObject.SetActive(false);
        }

        switch (eType)
        {
            case E_LoginType.SelectLogin:
                OpenLogin();
                break;
            case E_LoginType.SelectServer:
                OpenServer();
                break;
            // Picks the message by error type: username, password, or a generic text for any other
            // value. It then restarts the two-second hide timer and returns to the login view,
            // which happens even when the label is missing.
            case E_LoginType.LoginError:
                {
                    if (m_uiLabelError != null)
                    {
                        m_uiLabelError.gameObject.SetActive(true);
                        string labTxt = string.Empty;
                        if (eErrorType == E_LoginErrorType.E_Error_UserName)
                        {
                            labTxt = CTools.GetTextByStrID(90190182);
                        }
                        else if (eErrorType == E_LoginErrorType.E_Error_Pwd)
                        {
                            labTxt = CTools.GetTextByStrID(90094742);
                        }
                        else
                        {
                            labTxt = CTools.GetTextByStrID(90190183);
                        }

                        m_uiLabelError.text = labTxt;
                        TimeCallBack.StopAllSelf(m_uiTimer); ;
                        TimeCallBack.BeginForNormalCallBack(m_uiTimer, 2.0f, CloseTipsError);
                    }
                    OpenLogin();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Timer callback; the target argument is ignored and the shared timer is stopped before the
    /// label is hidden.
    /// </summary>
    void CloseTipsError(object iTarget)
    {
        if(m_uiLabelError != null)
        {
            TimeCallBack.StopAllSelf(m_uiTimer); ;
            m_uiLabelError.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the PC panel and asks the logic for server info; this method does not show the server
    /// panel, since RefreshServerInfo and OnShowLastServerInfo do that.
    /// </summary>
    void OpenServer()
    {
        if (m_iUiLogic != null)
        {
            if (m_uiSelectPcLoginPanel != null)
            {
                m_uiSelectPcLoginPanel.gameObject.SetActive(false);
            }

            if (m_uiSelectServerPanel != null)
            {
                m_iUiLogic.GetServerInfo();
            }
        }
    }

    void OnShowLastServerInfo()
    {
        if (m_uiSelectPcLoginPanel != null)
        {
            m_uiSelectPcLoginPanel.gameObject.SetActive(false);
        }

        if (m_uiSelectServerPanel != null)
        {
            m_uiSelectServerPanel.gameObject.SetActive(true);
            m_uiSelectServerPanel.SetServerInfo();
        }
    }

    void OnOpenNotice(GameObject go)
    {
        if (m_iUiLogic != null)
        {
            m_iUiLogic.OpenSystemNotice();
        }
    }

    /// <summary>
    /// Shows the logging-in text for two seconds using the same timer and hide callback as the
    /// error tip.
    /// </summary>
    void SetLoginingTips()
    {
        if (m_uiLabelError != null)
        {
            m_uiLabelError.gameObject.SetActive(true);
            m_uiLabelError.text = CTools.GetTextByStrID(90190184);

            TimeCallBack.StopAllSelf(m_uiTimer); ;
            TimeCallBack.BeginForNormalCallBack(m_uiTimer, 2.0f, CloseTipsError);
        }
    }

    /// <summary>
    /// Stores the credentials in the account login info, in LocalSettingHelper and in DataCommon
    /// under the keys userName and passWord. SDK login then goes through the linker, doing nothing
    /// if it is absent, while other logins go straight to server selection.
    /// </summary>
    void OnClickLogin(string strUserName, string strPwd)
    {
        CGameMaster.Instance.Account.aLoginInfo.user = strUserName;
        CGameMaster.Instance.Account.aLoginInfo.pwd = strPwd;

        LocalSettingHelper.SetString("userName", strUserName);
        LocalSettingHelper.SetString("passWord", strPwd);

        CGameMaster.Instance.DataCommon.Set("userName", strUserName);
        CGameMaster.Instance.DataCommon.Set("passWord", strPwd);

        if (CGameMaster.Instance.Account.aLoginInfo.bSdkLogin)
        {
            if (AndroidFunctionLinker.Instance != null)
            {
                if (!CGameMaster.Instance.bChangeAccount)
                {
			    // The key point report is sent only for a normal login, not for an account change.
			    CGameMaster.Instance.LogReport.SendLoginLocalKeyPoint(ELOCAL_KEYPOINT.ONCLICK_RELOGININ, "ONCLICK_RELOGININ");
                    AndroidFunctionLinker.Instance.LoginIn();
                }
                else
                    AndroidFunctionLinker.Instance.ChangeAccountInGame();
            }
        }
        else
        {
            OnRefreshLoginOrServer(E_LoginType.SelectServer);
        }
    }

    /// <summary>
    /// Removes the notice listener, stops the music, releases the server panel, stops the tip timer
    /// and unsubscribes the three logic events attached in Init.
    /// </summary>
    public override void Release()
    {
        if (m_uiButtonLoginNotice != null)
        {
            UIEventListener.Get(m_uiButtonLoginNotice.gameObject).onClick = null;
        }

        DestoryLoginAudio();

        if (m_uiSelectServerPanel != null)
            m_uiSelectServerPanel.Release();

        TimeCallBack.StopAllSelf(m_uiTimer);

        m_iUiLogic.EventOpenLoginOrServer -= OnRefreshLoginOrServer;
        m_iUiLogic.EventLastServerInfo -= OnShowLastServerInfo;
        m_iUiLogic.EventRefreshServerInfo -= RefreshServerInfo;
        m_iUiLogic = null;
        base.Release();
    }

    void OnClickUserCenter(GameObject go)
    {
        if (AndroidFunctionLinker.Instance != null)
            AndroidFunctionLinker.Instance.OpenUserCenter();
    }

    /// <summary>
    /// Opens one of two agreement pages chosen by build type: type 1 gets the second page and every
    /// other type the first.
    /// </summary>
    void OnClickUserAgreement(GameObject go)
    {
        if(AndroidFunctionLinker.Instance != null)
        {
            int buildType = AndroidFunctionLinker.Instance.GetBuildType();
            if (buildType != 1)
            {
                string url = "https://agreement-one.example/uagree/tk.html";
                AndroidFunctionLinker.Instance.OpenWeb(url);
            }
            else
            {
                string url = "http://agreement-two.example/user_agreement.html";
                AndroidFunctionLinker.Instance.OpenWeb(url);
            }

        }
    }
}
