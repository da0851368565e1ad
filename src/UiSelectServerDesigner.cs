/*
 * Server-selection panel that shows the current server's name and state icon, taken from
 * GameMaster.ServerInfo, and enters that server when login is clicked. Init subscribes
 * RefreshServerInfo to the logic's EventRefreshServerInfo, so later server changes update the name
 * label. It also wires the list and login clicks and fills the labels. Release removes the list
 * click and the subscription. Login passes ServerInfo.ServerId to MoudleLogin.EnterToGame.
 */
using UnityEngine;
using RENLABEX.Ui;
using LiteCommon;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Data;

public class UiSelectServerDesigner : NGUIDesignerBase
{
    [SerializeField]
    [Tooltip("选择区服")]
    private GameObject m_objSelectServerList;

    [SerializeField]
    [Tooltip("选择区服名字")]
    private UILabel m_uiLabelServerAreaName;

    [SerializeField]
    [Tooltip("服务器状态")]
    private RenlabexUISprite m_uiSpriteServerState;

    [SerializeField]
    [Tooltip("服务器名称")]
    private UILabel m_uiLabelServerName;

    [SerializeField]
    [Tooltip("登录游戏按钮")]
    private UIButton m_uiButtonLogin;

    UiSelectServerLogic m_iUiLogic;

    /// <summary>
    /// 进入到游戏服务器id值
    /// </summary>
    int m_nServerId;

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        if (UiLogic != null)
        {
            m_iUiLogic = (UiSelectServerLogic)UiLogic;
            // Any earlier subscription is removed first, so there is only ever one subscription.
            m_iUiLogic.EventRefreshServerInfo -= RefreshServerInfo;
            m_iUiLogic.EventRefreshServerInfo += RefreshServerInfo;
        }

        if (m_objSelectServerList != null)
        {
            UIEventListener.Get(m_objSelectServerList.gameObject).onClick = OnClickOpenServerList;
        }

        if (m_uiButtonLogin != null)
        {
            UIEventListener.Get(m_uiButtonLogin.gameObject).onClick = OnClickLogin;
        }

        // A null or empty server name leaves the label's existing text in place.
        if (m_uiLabelServerName != null && m_iUiLogic.GameMaster.ServerInfo != null && !string.IsNullOrEmpty(m_iUiLogic.GameMaster.ServerInfo.strServerName))
        {
            m_uiLabelServerName.text = m_iUiLogic.GameMaster.ServerInfo.strServerName;
        }

        if (m_uiLabelServerAreaName != null)
        {
            // The area name label is always blanked on Init; nothing else in this class sets it.
            m_uiLabelServerAreaName.text = string.Empty;
        }

        if (m_uiSpriteServerState != null && m_iUiLogic.GameMaster.ServerInfo != null)
        {
            // StateId is cast to E_LoginStateType to look up sprite data. When the lookup returns
            // null, the sprite keeps its previous icon.
            SourceData sdServerState = ToolsForUI.GetLoginStateType((E_LoginStateType)m_iUiLogic.GameMaster.ServerInfo.StateId);
            if (sdServerState != null)
            {
                SetIcon(m_uiSpriteServerState, sdServerState);
            }
        }

        base.Init();
    }

    /// <summary>
    /// 刷新一下服务器信息
    /// </summary>
    void RefreshServerInfo()
    {
        // Like Init, this skips an empty name, so a server with no name keeps whatever text was
        // last shown.
        if (m_iUiLogic.GameMaster.ServerInfo != null && !string.IsNullOrEmpty(m_iUiLogic.GameMaster.ServerInfo.strServerName))
        {
            m_uiLabelServerName.text = m_iUiLogic.GameMaster.ServerInfo.strServerName;
        }
    }

    /// <summary>
    /// 放逻辑
    /// </summary>
    public override void Release()
    {
        if (m_objSelectServerList != null)
        {
            UIEventListener.Get(m_objSelectServerList.gameObject).onClick = null;
        }

        if (m_iUiLogic != null)
        {
            // Unsubscribing stops the logic from calling back into this designer after release.
            m_iUiLogic.EventRefreshServerInfo -= RefreshServerInfo;
        }

        base.Release();
    }

    /// <summary>
    /// 打开选择服务器切换列表
    /// </summary>
    /// <param name="go"></param>
    void OnClickOpenServerList(GameObject go)
    {

    }

    /// <summary>
    /// 按钮响应方法点击登陆
    /// </summary>
    /// <param name="go"></param>
    void OnClickLogin(GameObject go)
    {
        if (m_iUiLogic.GameMaster.ServerInfo != null)
        {
            // When ServerInfo is null the click does nothing, and nothing is logged.
            m_iUiLogic.GameMaster.MoudleLogin.EnterToGame(m_iUiLogic.GameMaster.ServerInfo.ServerId);
        }
    }
}
