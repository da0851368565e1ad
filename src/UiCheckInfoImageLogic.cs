/*
 * Opens the appearance view for another player's profile only once that player's avatar data and
 * equipment data are both cached on SocialLogic.OtherPlayerBasicInfo. VerifyOpen checks the two
 * init flags. If either flag is unset, it sends only the missing requests and returns false. Each
 * reply handler stores its data, sets its own flag and calls ChangeOpen if the other flag is
 * already set, so the window opens on whichever reply arrives second. Close clears the open flag
 * and unregisters both reply callbacks, and a later VerifyOpen decides again from the cached
 * flags.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using System.Collections.Generic;

/// <summary>
/// 查看外形界面
/// </summary>
public class UiCheckInfoImageLogic : RENLABEX.Ui.UiFrameViewLogic
{
    /// <summary>
    /// Open queues this prefab as the window's only resource.
    /// </summary>
    public const string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PersonalDetailsWindow/ui_RoleCompareImageWindow.prefab";
    
    /// <summary>
    /// Every access to player data and the network connection goes through this module, so
    /// VerifyOpen and both reply handlers need it to be set.
    /// </summary>
    RENLABEX.Game.CMoudlePlay m_MoudlePlay = null;

    /// <summary>
    /// 窗口是否已经打开
    /// </summary>
    bool m_bIsOpenWindow;

    public UiCheckInfoImageLogic(RENLABEX.Game.CMoudlePlay moudlePlay)
    {
        m_MoudlePlay = moudlePlay;
    }

    /// <summary>
    /// If the view is already showing, Close runs first, which resets the open flag and drops the
    /// reply callbacks before the resources are queued again.
    /// </summary>
    public override void Open()
    {
        if (IsShowing)
        {
            Close();
        }

        AddNeedResources(const_StrUiPath, TUiResourceType.EUi, false);
        base.Open();
    }

    public override E_UIForType UIType()
    {
        return E_UIForType.UI_Image;
    }

    public override void Close()
    {
        // With the flag reset, the next VerifyOpen can only succeed when both cache flags are
        // true.
        m_bIsOpenWindow = false;
        ATPackage.Instance.UnregistResponseCallBack<SRoleEquipsInfoMsg228>(228, OnReceiveGetEquipInfo);
        ATPackage.Instance.UnregistResponseCallBack<SRoleAvatorMsg253>(253, OnReceiveGetImageInfo);
        base.Close();
    }
    public override bool VerifyOpen()
    {
        // When both halves are cached, for example when the same player's profile is reopened
        // after both replies arrived, the window opens at once without any request.
        if (!m_bIsOpenWindow && m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bIsInitImage && m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bIsInitEquip)
        {
            m_bIsOpenWindow = true;
        }

        // If the window cannot open yet, the needed requests are sent and false is returned; the
        // frame switch happens later from a reply handler through ChangeOpen.
        if (!m_bIsOpenWindow)
        {
            GetImageInfo();
        }
        return m_bIsOpenWindow;
    }

    /// <summary>
    /// 获得外形数据
    /// </summary>
    void GetImageInfo()
    {
        // Each half is requested only when its init flag is unset, so a half that is already
        // cached is not fetched again.
        if (m_MoudlePlay != null)
        {
            //如果没有拉取过外形数据
            if (!m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bIsInitImage)
            {
                //请求获得外形数据
                ATPackage.Instance.RegistResponseCallback<SRoleAvatorMsg253>(253, OnReceiveGetImageInfo);
                // The avatar request is keyed by the viewed player's spriteId.
                CGetRoleAvatarMsg252 cGetRoleAvatarMsg252 = new CGetRoleAvatarMsg252();
                cGetRoleAvatarMsg252.spriteId = m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.spriteId;
                ATPackage.Instance.SendToServer(cGetRoleAvatarMsg252, m_MoudlePlay.Master.NetGame);
            }
            //如果没有拉取过装备数据
            if (!m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bIsInitEquip)
            {
                GetEquipInfo(m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.spriteId); //获得装备数据
            }
        }
    }

    /// <summary>
    /// 收到服务端返回外形数据
    /// </summary>
    void OnReceiveGetImageInfo(SRoleAvatorMsg253 _GameData)
    {
        CAvatar cAvatar = new CAvatar();
        // The avatar list is built from the reply's avatar field and then stored on the shared
        // player info.
        cAvatar.GetAvatarListByMessage(_GameData.avatar);
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.cAvatar = cAvatar;
        // The flag is set before the other flag is checked, so the equipment handler also sees it
        // if its reply comes later.
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bIsInitImage = true;
        if (m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bIsInitEquip)  //如果两个面板都拉取成功了
        {
            ChangeOpen();// 执行打开逻辑               
        }
    }

    /// <summary>
    /// 请求角色装备信息
    /// </summary>
    /// <param name="spriteId"></param>
    void GetEquipInfo(int spriteId)
    {
        // The reply callback is registered before the request is sent, so a handler is in place
        // when the reply arrives.
        ATPackage.Instance.RegistResponseCallback<SRoleEquipsInfoMsg228>(228, OnReceiveGetEquipInfo);
        CGetRoleEquipsInfoMsg227 cGetRoleEquipInfoMsg227 = new CGetRoleEquipsInfoMsg227();
        // The viewed player's spriteId is sent as the roleId of the equipment request.
        cGetRoleEquipInfoMsg227.roleId = spriteId;
        ATPackage.Instance.SendToServer(cGetRoleEquipInfoMsg227, m_MoudlePlay.Master.NetGame);
    }

    /// <summary>
    /// 接受角色装备信息
    /// </summary>
    /// <param name="_GameData"></param>
    void OnReceiveGetEquipInfo(SRoleEquipsInfoMsg228 _GameData)
    {
        // The list is created only when it is null; each equipment entry in the reply is then
        // appended after any entries already in it.
        if (m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltEquipIteminfos == null)
        {
            m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltEquipIteminfos = new List<CEquipItemInfo>();
        }
        for (int i = 0; i < _GameData.equips.Count; i++)
        {
            CEquipItemInfo item = new CEquipItemInfo(_GameData.equips[i]);
            m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltEquipIteminfos.Add(item);
        }
        //装备属性信息初始化
        if (m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty == null)
        {
            // The dictionary is created only when missing; the five totals from the reply are then
            // added under their property keys.
            m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty = new MELRATRADictionary<CPropertyFightMechanism.TPropertyType, int>();
        }
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_Health, _GameData.health);
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_AttackMinAdd, _GameData.attackMin);
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_AttackMaxAdd, _GameData.attackMax);
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_Defense, _GameData.defense);
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_Armor, _GameData.armor);

        //设置升阶信息用
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.SetupLings( _GameData.starLevels);

        // The equipment flag is set after all equipment data is stored, so the image handler sees
        // complete data when it checks this flag.
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bIsInitEquip = true;
        // Like the avatar handler this opens only once bIsInitImage is also set, so a lone equipment
        // reply does not switch frames.
        if (m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bIsInitImage)
        {
            ChangeOpen(); // 执行打开逻辑               
        }
    }

    
    /// <summary>
    /// 执行打开逻辑
    /// </summary>
    void ChangeOpen()
    {
        // Setting the open flag makes a later VerifyOpen return true; the parent frame is switched
        // by the int value of UI_Image, the same type UIType reports.
        m_bIsOpenWindow = true;
        if (ParentLogic != null) (ParentLogic as RENLABEX.Ui.UiMainFrameLogic).ChangeToFrame((int)E_UIForType.UI_Image);// 执行打开逻辑      
    }

    public RENLABEX.Game.CMoudlePlay MoudlePlay
    {
        get { return m_MoudlePlay; }
    }



}
