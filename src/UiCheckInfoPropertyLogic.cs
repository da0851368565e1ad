/*
 * Shows the attribute page for another player's profile, using a cached flag on
 * SocialLogic.OtherPlayerBasicInfo to avoid fetching twice. VerifyOpen returns true at once when
 * bIsInitProperty is set. Otherwise it sends the property request and returns false. The reply
 * handler copies each property id/value pair into the player's CPropertyFightMechanism, builds the
 * property group list if it is absent, sets the flag and switches the parent frame to the
 * attribute tab. Open queues the window prefab and four panel prefabs, and the page reads their
 * paths through the string properties.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using System.Collections.Generic;

/// <summary>
/// 查看属性界面
/// </summary>
public class UiCheckInfoPropertyLogic : RENLABEX.Ui.UiFrameViewLogic
{
    public const string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PersonalDetailsWindow/ui_attributeWindow.prefab";
    public const string const_strAttrPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttribut_attribute_Model.prefab";
    public const string const_strSkillPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttribut_SkillList_Model.prefab";
    /// <summary>
    /// These prefabs are for single attribute rows and single skill rows; StrAttrItem and
    /// StrSkillItem return them.
    /// </summary>
    public const string m_strAttrItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/Role_attribute_MODEL.prefab";
    public const string m_strSkillItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttribut_Skill_Model.prefab";

    /// <summary>
    /// VerifyOpen, the request and the reply handler all reach player data and the connection
    /// through this module.
    /// </summary>
    RENLABEX.Game.CMoudlePlay m_MoudlePlay = null;   

    /// <summary>
    /// 属性列表组
    /// </summary>
    List<List<RENLABEX.Data.PropertyData>> m_ltSelfPropGroup;
    /// <summary>
    /// 窗口是否已经打开
    /// </summary>
    bool m_bIsOpenWindow;

    public UiCheckInfoPropertyLogic(RENLABEX.Game.CMoudlePlay moudlePlay)
    {
        m_MoudlePlay = moudlePlay;
    }

    public override void Open()
    {
        // A showing window is closed first, which resets the open flag and unregisters the reply
        // callback before the resources are queued again.
        if (IsShowing)
        {
            Close();
        }

        // The window is queued as EUi; the two panel prefabs and the two item prefabs are queued
        // as EPanel.
        AddNeedResources(const_StrUiPath, TUiResourceType.EUi, false);
        AddNeedResources(const_strAttrPanelPath, TUiResourceType.EPanel, false);
        AddNeedResources(const_strSkillPanelPath, TUiResourceType.EPanel, false);
        AddNeedResources(m_strAttrItem, TUiResourceType.EPanel, false);
        AddNeedResources(m_strSkillItem, TUiResourceType.EPanel, false);

        base.Open();
    }

    public override E_UIForType UIType()
    {
        return E_UIForType.UI_Attribute;
    }
    public override void Close()
    {
        // With the flag reset, the next VerifyOpen decides from bIsInitProperty alone.
        m_bIsOpenWindow = false;
        ATPackage.Instance.UnregistResponseCallBack<SRolePropsInfoMsg230>(230, OnReceiveGetPropertyInfo);
        base.Close();
    }

    public override bool VerifyOpen()
    {
        // The cached flag alone opens the window, whatever m_bIsOpenWindow held before.
        if (m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bIsInitProperty)
        {
            m_bIsOpenWindow = true;
        }

        if (!m_bIsOpenWindow)
        {
            // The request is sent only while the window is not open; the frame switch then comes
            // from OnReceiveGetPropertyInfo.
            GetPropertyInfo();
        }

        return m_bIsOpenWindow;
    }

    public RENLABEX.Game.CMoudlePlay MoudlePlay
    {
        get { return m_MoudlePlay; }
    }

    /// <summary>
    /// 属性界面
    /// </summary>
    public string StrAttrPanelPath
    {
        get { return const_strAttrPanelPath; }
    }
    /// <summary>
    /// 技能界面
    /// </summary>
    public string StrSkillPanelPath
    {
        get { return const_strSkillPanelPath; }
    }
    /// <summary>
    /// 属性列表
    /// </summary>
    public string StrAttrItem { get { return m_strAttrItem; } }
    /// <summary>
    /// 技能列表
    /// </summary>
    public string StrSkillItem { get { return m_strSkillItem; } }

    /// <summary>
    /// 自身的属性组
    /// </summary>
    public List<List<RENLABEX.Data.PropertyData>> PropGroup
    {
        get 
        {
            // The group is built on first read by calling GetRoleInfoWndPropertyGroup(-1); later
            // reads return the same stored list.
            if (m_ltSelfPropGroup == null)
            {
                m_ltSelfPropGroup = m_MoudlePlay.LogicUi.GetRoleInfoWndPropertyGroup(-1);
            }
            return m_ltSelfPropGroup; 
        }
    }
    #region 获得属性数据

    /// <summary>
    /// 获得属性数据
    /// </summary>
    void GetPropertyInfo()
    {
        // The callback is registered before sending, so the reply has a handler.
        ATPackage.Instance.RegistResponseCallback<SRolePropsInfoMsg230>(230, OnReceiveGetPropertyInfo);
        CGetRolePropsInfoMsg229 cGetRolePropsInfoMsg229 = new CGetRolePropsInfoMsg229();
        // The viewed player's spriteId is sent as the roleId.
        cGetRolePropsInfoMsg229.roleId = m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.spriteId;
        ATPackage.Instance.SendToServer(cGetRolePropsInfoMsg229, m_MoudlePlay.Master.NetGame);
    }

    /// <summary>
    /// 收到服务端返回的角色属性信息
    /// </summary>
    void OnReceiveGetPropertyInfo(SRolePropsInfoMsg230 _GameData)
    {
        //基础角色属性
        if (m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.MechPropertyFight == null)
        {
            // The mechanism is created only when missing, so values from an earlier reply stay
            // unless this reply overwrites them.
            m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.MechPropertyFight = new CPropertyFightMechanism();
        }
        for (int i = 0; i < _GameData.props.Count; i++)
        {
            // Each propId is cast to TPropertyType and used as the indexer key; if two entries
            // share an id, the later one wins.
            m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)_GameData.props[i].propId] = _GameData.props[i].propVal;
        }

        if (m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltPropGroup == null)
        {
            // The group is built only when null, with the same -1 argument that PropGroup uses,
            // but it is stored on the shared player info.
            m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltPropGroup = m_MoudlePlay.LogicUi.GetRoleInfoWndPropertyGroup(-1);
        }
        
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bIsInitProperty = true;

        // Every reply marks the window open and switches the parent frame to the attribute tab by
        // the int value of UI_Attribute.
        m_bIsOpenWindow = true;
        if (ParentLogic != null) (ParentLogic as RENLABEX.Ui.UiMainFrameLogic).ChangeToFrame((int)E_UIForType.UI_Attribute);// 执行打开逻辑
    }

    #endregion
}
