/*
 * Login panel that reads a user name and password and passes them to whoever subscribed to
 * EventOnClickLogin. InitLogic hooks the start button, blanks the tip label and then calls Init.
 * Init re-reads the logic from UiLogic. For a non-SDK login it prefills the inputs from local
 * settings; for an SDK login it hides both inputs and the background. A click either checks the
 * typed credentials or, on the SDK path, raises the event with empty strings. Release blanks the
 * inputs.
 */
using UnityEngine;
using RENLABEX.Ui;
using LiteCommon;
using RENLABEX.Engine;
using RENLABEX.Game;

public class UiSelectPCLoginPanel : NGUIPanelBase
{

    /// <summary>
    /// 委托：开始游戏按钮
    /// </summary>
    /// <param name="strUserName">用户名</param>
    /// <param name="strPwd">密码</param>
    public delegate void DelegateOnSelectServer(string strUserName, string strPwd);

    [SerializeField]
    [Tooltip("用户名")]
    private UIInput m_uiInputUserName;

    [SerializeField]
    [Tooltip("密码")]
    private UIInput m_uiInputPsd;

    [SerializeField]
    [Tooltip("开始游戏按钮")]
    private UIButton m_uiButtonStartGame;

    [SerializeField]
    [Tooltip("登录的提示label")]
    private UILabel m_uiLabelLoginTips;

    [SerializeField]
    [Tooltip("背景框")]
    private GameObject m_bg;

    UiSelectLoginLogic m_iUiLogic;

    public DelegateOnSelectServer EventOnClickLogin;

    /// <summary>
    /// 初始化工作
    /// </summary>
    /// <param name="iUiLogic">UI逻辑模块</param>
    public void InitLogic(UiSelectLoginLogic iUiLogic)
    {
        // Init, called at the end of this method, overwrites this field with the cast of UiLogic,
        // so the parameter's value is replaced.
        m_iUiLogic = iUiLogic;

        if (m_uiButtonStartGame != null)
        {
            // Assigning onClick rather than adding to it replaces any earlier handler, so repeated
            // InitLogic calls leave one click handler.
            UIEventListener.Get(m_uiButtonStartGame.gameObject).onClick = OnClickLogin;
        }

        if (m_uiLabelLoginTips != null)
        {
            m_uiLabelLoginTips.text = string.Empty;
        }

        Init();
    }

    private void OnClickLogin(GameObject go)
    {
        // bSdkLogin picks the path. When it is false the typed credentials are validated; when it
        // is true the fields are not read.
        if (!CGameMaster.Instance.Account.aLoginInfo.bSdkLogin)
        {
            // 用户名
            string strUserName = this.GetUserName();

            // 密码
            string strPsd = this.GetPwd();

            // Both values must be non-empty. For example, name "abc" with an empty password shows
            // the tip and raises no event. The null returned when an input is unassigned counts as
            // empty too.
            if (!string.IsNullOrEmpty(strUserName) && !string.IsNullOrEmpty(strPsd))
            {
                if (this.EventOnClickLogin != null)
                {
                    this.EventOnClickLogin(strUserName, strPsd);
                }
            }
            else
            {
                if (null != this.m_uiLabelLoginTips)
                {
                    this.m_uiLabelLoginTips.text = CTools.GetTextByStrID(90190185);
                }
            }         
        }
        else
        {
            if (this.EventOnClickLogin != null)
            {
                // On the SDK path the event still fires, carrying empty user name and password.
                this.EventOnClickLogin(string.Empty, string.Empty);
            }
        }
    }


    public override void Release()
    {
        // The inputs are blanked on release, so on a later Init they hold only what local settings
        // supply.
        if (m_uiInputUserName != null)
        {
            m_uiInputUserName.value = string.Empty;
        }

        if (m_uiInputPsd != null)
        {
            m_uiInputPsd.value = string.Empty;
        }

        base.Release();
    }


    public override void Init()
    {
        base.Init();

        m_iUiLogic = (UiSelectLoginLogic)UiLogic;

        if (!CGameMaster.Instance.Account.aLoginInfo.bSdkLogin)
        {
            // Both keys default to an empty string when nothing is stored.
            string strName = LocalSettingHelper.GetString("userName", string.Empty);
            string strPwd = LocalSettingHelper.GetString("passWord", string.Empty);

            // The password is filled in only when a stored name exists. An empty stored name
            // leaves both inputs as they are.
            if (!string.IsNullOrEmpty(strName))
            {
                if (null != m_uiInputUserName)
                {
                    m_uiInputUserName.value = strName;
                }

                if (null != m_uiInputPsd)
                {
                    m_uiInputPsd.value = strPwd;
                }
            }
        }
        else
        {
            if (null != this.m_uiInputUserName)
            {
                this.m_uiInputUserName.gameObject.SetActive(false);
            }

            if (null != this.m_uiInputPsd)
            {
                this.m_uiInputPsd.gameObject.SetActive(false);
            }

            if (null != this.m_bg)
            {
                this.m_bg.SetActive(false);
            }
        }
    }

    private string GetUserName()
    {
        if (null != m_uiInputUserName)
        {
            return m_uiInputUserName.value;
        }

        // Returning null here, instead of throwing, lets OnClickLogin treat a missing input like
        // an empty one.
        return null;
    }

    private string GetPwd()
    {
        if (null != m_uiInputPsd)
        {
            return m_uiInputPsd.value;
        }

        return null;
    }
}
