/*
 * Opens the equipment window for another player and fetches that player's equipment from the
 * server when it is not cached yet. VerifyOpen checks the cached flag on
 * SocialLogic.OtherPlayerBasicInfo. If the data is missing, it registers a callback for message
 * 228, sends request 227 and returns false. The reply handler fills the shared
 * OtherPlayerBasicInfo with equip items and five combat stats, marks it as initialised, and then
 * asks the parent main frame to switch frames so the window appears. Close resets the flag and
 * removes the callback.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;
using message;
using RENLABEX.Ui;
using RENLABEX.Net;

public class UiCheckInfoEquipLogic : UiFrameViewLogic
{
    public const string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PersonalDetailsWindow/ui_EquipmentWindow.prefab";

    private CMoudlePlay m_MoudlePlay;
    /// <summary>
    /// 如果已经收到了服务器返回 没必要一定关闭客户端,直接打开即可..
    /// </summary>
    private bool m_bIsOpenWindow = false;
    public UiCheckInfoEquipLogic(CMoudlePlay moudlePlay)
    {
        m_MoudlePlay = moudlePlay;
    }
    public override void Open()
    {
        if (IsShowing)
        {
            Close();
        }
        AddNeedResources(const_StrUiPath, RENLABEX.Ui.BomberUiLogicBase.TUiResourceType.EUi, false);
        base.Open();
    }

    public override E_UIForType UIType()
    {
        return E_UIForType.UI_Equip;
    }

    public override void Close()
    {
        // Clearing the flag makes the next VerifyOpen check the cache again.
        m_bIsOpenWindow = false;
        // Removing the callback on close means a reply that arrives later cannot fill data or
        // switch frames for a closed window.
        ATPackage.Instance.UnregistResponseCallBack<SRoleEquipsInfoMsg228>(228, OnReceiveGetEquipInfo);
        base.Close();
    }

    /// <summary>
    /// Returns true at once when equipment is cached or a reply has already arrived. Otherwise it
    /// starts a request and returns false, and the reply handler opens the window later.
    /// </summary>
    public override bool VerifyOpen()
    {
        if (m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bIsInitEquip)
        {
            m_bIsOpenWindow = true;
        }
        if (!m_bIsOpenWindow)
        {
            GetEquipInfo();
        }
        return m_bIsOpenWindow;
    }

    public CMoudlePlay MoudlePlay
    {
        get { return m_MoudlePlay; }
    }

    private void GetEquipInfo()
    {
        // The callback is registered before the request is sent, so the reply has a handler when
        // it arrives.
        ATPackage.Instance.RegistResponseCallback<SRoleEquipsInfoMsg228>(228, OnReceiveGetEquipInfo);
        CGetRoleEquipsInfoMsg227 cGetRoleEquipsInfoMsg227 = new CGetRoleEquipsInfoMsg227();
        // The request targets the player whose id is stored in OtherPlayerBasicInfo.spriteId.
        cGetRoleEquipsInfoMsg227.roleId = m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.spriteId;
        ATPackage.Instance.SendToServer(cGetRoleEquipsInfoMsg227, m_MoudlePlay.Master.NetGame, null);
    }

    private void OnReceiveGetEquipInfo(SRoleEquipsInfoMsg228 _GameData)
    {
        OtherPlayerBasicInfo tempBasicInfo = m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo;
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.spriteId = _GameData.roleId;
        //装备..
        if (m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltEquipIteminfos == null)
        {
            m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltEquipIteminfos = new List<CEquipItemInfo>();
        }
        // Each equip entry from the reply is wrapped in a CEquipItemInfo and appended to the list.
        for (int i = 0; i < _GameData.equips.Count; i++)
        {
            CEquipItemInfo cequipItemInfo = new CEquipItemInfo(_GameData.equips[i]);
            m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltEquipIteminfos.Add(cequipItemInfo);
        }
        if (m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty == null)
        {
            m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty =
                new MELRATRADictionary<CPropertyFightMechanism.TPropertyType, int>();
        }
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_Health, _GameData.health);
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_AttackMinAdd, _GameData.attackMin);
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_AttackMaxAdd, _GameData.attackMax);
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_Defense, _GameData.defense);
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_Armor, _GameData.armor);
        // Marks the data as cached, so later VerifyOpen calls open the window without a new
        // request.
        m_MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bIsInitEquip = true;

        tempBasicInfo.SetupLings(_GameData.starLevels);
        m_bIsOpenWindow = true;
        // When the window is hosted in a parent, the parent is treated as UiMainFrameLogic and
        // switched to frame 2, which shows the window now that its data has arrived.
        if (ParentLogic != null)
        {
            (ParentLogic as UiMainFrameLogic).ChangeToFrame(2);
        }
    }
}
