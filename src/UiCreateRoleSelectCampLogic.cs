/*
 * Camp-selection popup used during role creation: Open queues its prefab, and SendRoleCampToSever
 * passes the chosen camp on to the stored master's MoudlePlay.SendRoleToSever.
 */
using message;
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;

public class UiCreateRoleSelectCampLogic : RENLABEX.Ui.BomberUiLogicBase
{
    const string const_strSelectCampUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SelectCampWindow/ui_SelectCampWindow.prefab";

    /// <summary>
    /// This master is set by the constructor; SendRoleCampToSever reaches MoudlePlay through it, so
    /// it must not be null.
    /// </summary>
    RENLABEX.Game.CGameMaster m_iMaster;

    public UiCreateRoleSelectCampLogic(RENLABEX.Game.CGameMaster m_iGameMaster)
    {
        m_iMaster = m_iGameMaster;
    }

    public override void Open()
    {
        // A showing popup is closed before its prefab is queued again.
        if (IsShowing)
        {
            Close();
        }
        AddNeedResources(const_strSelectCampUiPath, TUiResourceType.EUi, false);
        base.Open();
    }


    /// <summary>
    /// 发送创建阵营信息请求给服务端
    /// </summary>
    /// <param name="eCamp">选择的阵营</param>
    public void SendRoleCampToSever(E_Camp eCamp)
    {
        m_iMaster.MoudlePlay.SendRoleToSever(eCamp);
    }

    public override void Close()
    {
        base.Close();
    }

    public RENLABEX.Game.CGameMaster Master
    {
        get { return m_iMaster; }
    }

    /// <summary>
    /// Reports the popup window level to the UI base.
    /// </summary>
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_PopUI;
    }

}
