/*
 * Server-selection panel driven by UiSelectLoginLogic. It shows the selected server's name and
 * state icon, opens the server list, and enters the game on login. Init caches the logic and wires
 * the list and login clicks. SetServerInfo and RefreshServerInfo copy values from
 * m_iUiLogic.ServerInfo into the widgets. The exit button is wired to log out by platform but is
 * hidden each time this class touches it.
 */
using UnityEngine;
using RENLABEX.Ui;
using LiteCommon;
using RENLABEX.Engine;
using RENLABEX.Data;
using RENLABEX.Game;

public class UiSelectServerPanel : NGUIPanelBase
{
    [SerializeField]
    [Tooltip("选择区服")]
    private GameObject m_objSelectServerList;

    [SerializeField]
    [Tooltip("服务器名称")]
    private UILabel m_uiLabelServerName;

    [SerializeField]
    [Tooltip("选中服务器状态")]
    private UISprite m_uiSelectSpriteServerState;

    [SerializeField]
    [Tooltip("登录游戏按钮")]
    private UIButton m_uiButtonLogin;

    [SerializeField]
    [Tooltip("登出按钮")]
    private UIButton m_uiButtonExit;

    [SerializeField]
    [Tooltip("大区服名称")]
    private UILabel m_uiLabelAreaName;

    UiSelectLoginLogic m_iUiLogic;

    public override void Init()
    {
        if (UiLogic != null)
        {
            // When UiLogic is null the field keeps its earlier value, which on first Init is null;
            // the list-click handler then does nothing.
            m_iUiLogic = (UiSelectLoginLogic)UiLogic;
        }

        if (m_objSelectServerList != null)
        {
            UIEventListener.Get(m_objSelectServerList.gameObject).onClick = OnClickOpenServerList;
        }

        if (m_uiButtonLogin != null)
        {
            UIEventListener.Get(m_uiButtonLogin.gameObject).onClick = OnClickLogin;
        }

        if (m_uiButtonExit != null)
        {
            m_uiButtonExit.gameObject.SetActive(false);
        }
        base.Init();
    }

    public void SetServerInfo()
    {
        if(m_uiLabelServerName != null && m_iUiLogic != null && m_iUiLogic.ServerInfo != null && !string.IsNullOrEmpty(m_iUiLogic.ServerInfo.strServerName))
        {
            m_uiLabelServerName.text = m_iUiLogic.ServerInfo.strServerName;
        }

        if (m_uiButtonExit != null)
        {
            m_uiButtonExit.gameObject.SetActive(false);
            // The handler is attached while the button is hidden, so it can fire only after the
            // button is activated outside this class.
            UIEventListener.Get(m_uiButtonExit.gameObject).onClick = OnClickExit;
        }
    }

    public void SetExitBtn()
    {
        if (m_uiButtonExit != null)
        {
            m_uiButtonExit.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 刷新一下服务器信息
    /// </summary>
    public void RefreshServerInfo()
    {
        if (m_iUiLogic.ServerInfo != null)
        {
            if(m_uiSelectSpriteServerState != null)
            {
                SourceData sdServerState = ToolsForUI.GetLoginStateType((E_LoginStateType)m_iUiLogic.ServerInfo.StateId);
                if(sdServerState != null)
                {
                    SetIcon(m_uiSelectSpriteServerState, sdServerState);
                }
            }

            // An empty name falls back to the localized text with ID 90190186, whereas
            // SetServerInfo leaves the label untouched in that case.
            if (!string.IsNullOrEmpty(m_iUiLogic.ServerInfo.strServerName))
            {
                m_uiLabelServerName.text = m_iUiLogic.ServerInfo.strServerName;
            }
            else
            {
                m_uiLabelServerName.text = CTools.GetTextByStrID(90190186);
            }
        }
    }
    //放逻辑
    public override void Release()
    {
        if (m_objSelectServerList != null)
        {
            UIEventListener.Get(m_objSelectServerList.gameObject).onClick = null;
        }

        base.Release();
    }


    /// <summary>
    /// 打开选择服务器切换列表
    /// </summary>
    /// <param name="go"></param>
    void OnClickOpenServerList(GameObject go)
    {
        if (m_iUiLogic != null)
        {
            // Asks the logic to show the server list, passing true.
            m_iUiLogic.OpenServerList(true);
        }       
    }


    void OnClickExit(GameObject go)
    {
        // JudgeBelongPlatform is checked first. The phone branch also sets bChangeAccount before
        // logging out. When neither check passes, the click does nothing.
        if(ToolsForUI.JudgeBelongPlatform())
        {
            CGameMaster.Instance.Logout();
        }
        else if(ToolsForUI.JudgeBelongPhonePlatform())
        {
            CGameMaster.Instance.bChangeAccount = true;
            CGameMaster.Instance.Logout();
        }              
    }

    /// <summary>
    /// 按钮响应方法点击登陆
    /// </summary>
    /// <param name="go"></param>
    void OnClickLogin(GameObject go)
    {
        // A missing ServerInfo logs an error instead of entering the game.
        if(m_iUiLogic.ServerInfo != null)
        {
            m_iUiLogic.GameMaster.MoudleLogin.EnterToGame(m_iUiLogic.ServerInfo.ServerId);
        }
        else
        {
            BLog.E("Get Server Info Is NULL!!!");
        }     
    }
}
