/*
 * Fills one row of the social list from a FriendInfo and wires that row's buttons to the social
 * logic according to the list type it sits in. SetData first calls Reset, which detaches the click
 * handlers, hides the type-specific buttons and clears the stored info, logic and type. It then
 * writes the labels, shows the buttons for the given type and attaches their handlers. The
 * handlers read the info and type stored by SetData and send requests through the logic's
 * LogicSocial. Release runs Reset before the base release.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using LiteExtra;

public class UiFriendListItemPanel : NGUIPanelBase {

    //显示列表
    public UISprite m_uiSpriteIcon;
    public UILabel m_uiLabelName;
    public UILabel m_uiLabelPeaklevel;
    public UILabel m_uiLabelLevel;
    public UILabel m_uiLabelVip;
    public UILabel m_uiLabelPower;
    public UILabel m_uiLabelOnLine;

    public UISprite m_uiSpriteFamilyIcon;
    public UILabel m_uiLabelFamilyName;

    public GameObject m_goObjClickArea;

    //好友 1.聊天
    public UIButton m_uiButtonFriendList_Chat;
    //黑名单 2.删除
    public UIButton m_uiButtonBlacklist_Del;

    public UIButton m_uiButtonRecommendList_Add;
    public UISprite m_uiButtonRecommendList_HasApply;


    public Transform m_TransAddAndDel;
    public UIButton m_uiButtonApplyList_Add;
    public UIButton m_uiButtonApplyList_Del;

    UiFriendLogic m_iLogic = null;
    FriendInfo m_iFriendInfo = null;
    /// <summary>
    /// A value of -1 means no data is bound; Reset puts it back after each unbind.
    /// </summary>
    private CLogicSocial.E_FriendType m_friendType = (CLogicSocial.E_FriendType)(-1);

    public void SetData(FriendInfo info, CLogicSocial.E_FriendType friendType)
    {
        // Handlers are added with +=, so without this Reset a second SetData on the same row would
        // attach each handler again and one click would send the request twice.
        Reset();
        // If UiLogic is not a UiFriendLogic this stays null, and every click handler below then
        // does nothing because each one checks m_iLogic first.
        m_iLogic = UiLogic as UiFriendLogic;
        m_iFriendInfo = info;
        m_friendType = friendType;


		if(m_uiSpriteIcon != null)
		{
		    // Careers missing from the RoleBase table show no portrait, so the row never keeps the
		    // previous player's head icon.
		    m_uiSpriteIcon.spriteName = string.Empty;
		    if(AData<RoleBase>.Dict.ContainsKey(m_iFriendInfo.Career))
		    { 
			    RoleBase cfg = null;
			    if (AData<RoleBase>.Dict.TryGetValue(m_iFriendInfo.Career, out cfg))
			    {
				    SetIcon(m_uiSpriteIcon, cfg.GetHeadIconBySex((E_Sex)info.Sex), null);
			    }
           	}
		}
		
		if (m_uiLabelName != null)
        {
            m_uiLabelName.text = m_iFriendInfo.Name;
        }

        if (m_uiLabelPeaklevel != null)
        {
            m_uiLabelPeaklevel.text = m_iFriendInfo.Peaklevel.ToString();
        }
        
        if (m_uiLabelLevel != null)
        {
            m_uiLabelLevel.text = m_iFriendInfo.Level.ToString();
        }

        if (m_uiLabelVip != null)
        {
            m_uiLabelVip.text = m_iFriendInfo.Viplevel.ToString();
        }

        if (m_uiLabelPower != null)
        {
            m_uiLabelPower.text = m_iFriendInfo.Power.ToString();
        }

        if (m_uiLabelOnLine != null)
        {
            // Online players get an empty label; offline players get the localized text for that
            // string ID.
            m_uiLabelOnLine.text = m_iFriendInfo.IsOnline == true ? string.Empty : CTools.GetTextByStrID(90090446);
        }

        if (m_uiSpriteFamilyIcon != null)
        {

        }

        if (m_uiLabelFamilyName != null)
        {
            m_uiLabelFamilyName.text = m_iFriendInfo.HomeName;
        }

        if (m_goObjClickArea != null)
        {
            // The row-wide click area opens the pop-up menu in every list type, unlike the buttons
            // below, which depend on friendType.
            UIEventListener.Get(m_goObjClickArea).onClick += OnMenuList;
        }

        // Only one branch runs: FriendList shows chat, Blacklist shows delete, and RecommendList
        // shows either the add button or the applied sprite.
        if (friendType == CLogicSocial.E_FriendType.FriendList)
        {
            if (m_uiButtonFriendList_Chat != null)
            {
                m_uiButtonFriendList_Chat.gameObject.SetActive(true);
                UIEventListener.Get(m_uiButtonFriendList_Chat.gameObject).onClick += OnFriendListChatClick;
            }
        }
        else if (friendType == CLogicSocial.E_FriendType.Blacklist)
        {
            if (m_uiButtonBlacklist_Del != null)
            {
                m_uiButtonBlacklist_Del.gameObject.SetActive(true);
                UIEventListener.Get(m_uiButtonBlacklist_Del.gameObject).onClick += OnBlacklistDelClick;
            }
        }
        else if (friendType == CLogicSocial.E_FriendType.RecommendList)
        {
            // An applied recommendation shows the applied sprite and gets no add handler, so the
            // request cannot be sent twice from this row.
            if (info.bIsApplyFriend == true)
            {
                if (m_uiButtonRecommendList_Add != null)
                {
                    m_uiButtonRecommendList_Add.gameObject.SetActive(false);
                }
                if (m_uiButtonRecommendList_HasApply != null)
                {
                    m_uiButtonRecommendList_HasApply.gameObject.SetActive(true);
                }
            }
            else
            {
                if (m_uiButtonRecommendList_Add != null)
                {
                    m_uiButtonRecommendList_Add.gameObject.SetActive(true);
                    UIEventListener.Get(m_uiButtonRecommendList_Add.gameObject).onClick += OnRecommendListAddClick;
                }
                if (m_uiButtonRecommendList_HasApply != null)
                {
                    m_uiButtonRecommendList_HasApply.gameObject.SetActive(false);
                }
            }

        }
        else if (m_TransAddAndDel != null)
        {
            // Reached for any type other than the three above, including -1. The add/delete group
            // is shown and wired only when both buttons exist.
            if (m_uiButtonApplyList_Add != null
                && m_uiButtonApplyList_Del != null)
            {
                m_TransAddAndDel.gameObject.SetActive(true);
                UIEventListener.Get(m_uiButtonApplyList_Add.gameObject).onClick += OnApplyListAddClick;
                UIEventListener.Get(m_uiButtonApplyList_Del.gameObject).onClick += OnApplyListDelClick;
            }
        }
    }

    void OnMenuList(GameObject go)
    {
        // EventPopUpMenuList is a delegate that may be unset, so it is checked before being called
        // with this row's info and list type.
        if (m_iLogic != null && m_iLogic.LogicSocial != null && m_iLogic.LogicSocial.EventPopUpMenuList != null)
        {
            m_iLogic.LogicSocial.EventPopUpMenuList(m_iFriendInfo, m_friendType);
        }
    }

    void OnFriendListChatClick(GameObject go)
    {
        if (m_iLogic != null && m_iFriendInfo != null)
        {
            // Only role id, name, power and team id come from the friend. The remaining arguments
            // are null or zero, and the VIP level is set after construction.
            MenuListInfo info = new MenuListInfo(m_iFriendInfo.RoleId, m_iFriendInfo.Name, m_iFriendInfo.Power, m_iFriendInfo.TeamId, null, 0, 0, 0, 0,0,0);
            info.nVipLv = m_iFriendInfo.Viplevel;
            m_iLogic.MoudlePlay.SocialLogic.ChatToRole(info);
            // After the chat with this role is opened, the friend UI is closed through its logic.
            m_iLogic.Close();
        }
    }

    void OnBlacklistDelClick(GameObject go)
    {
        if (m_iLogic != null && m_iFriendInfo != null)
        {
            // Only the role id is sent. Removing the row from the blacklist display is left to
            // whatever handles the reply.
            m_iLogic.LogicSocial.SendCRemoveBlackMsg(m_iFriendInfo.RoleId);
        }
    }

    void OnRecommendListAddClick(GameObject go)
    {
        if (m_iLogic != null && m_iFriendInfo != null)
        {
            m_iLogic.LogicSocial.SendApplyFriendMsg(m_iFriendInfo.RoleId);
        }
    }

    void OnApplyListDelClick(GameObject go)
    {
        if (m_iLogic != null && m_iFriendInfo != null)
        {
            // Delete and accept send the same message for the same role id and differ only in the
            // second argument, 2 here and 1 in OnApplyListAddClick.
            m_iLogic.LogicSocial.SendHandleApplyMsg(m_iFriendInfo.RoleId, 2);
        }
    }

    void OnApplyListAddClick(GameObject go)
    {
        if (m_iLogic != null && m_iFriendInfo != null)
        {
            m_iLogic.LogicSocial.SendHandleApplyMsg(m_iFriendInfo.RoleId, 1);
        }
    }


    void Reset()
    {
        if (m_uiButtonFriendList_Chat != null)
        {
            UIEventListener.Get(m_uiButtonFriendList_Chat.gameObject).onClick -= OnFriendListChatClick;
            m_uiButtonFriendList_Chat.gameObject.SetActive(false);
        }

        if (m_uiButtonBlacklist_Del != null)
        {
            UIEventListener.Get(m_uiButtonBlacklist_Del.gameObject).onClick -= OnBlacklistDelClick;
            m_uiButtonBlacklist_Del.gameObject.SetActive(false);
        }

        if (m_uiButtonRecommendList_Add != null)
        {
            UIEventListener.Get(m_uiButtonRecommendList_Add.gameObject).onClick -= OnRecommendListAddClick;
            m_uiButtonRecommendList_Add.gameObject.SetActive(false);
        }

        if (m_uiButtonRecommendList_HasApply != null)
        {
            m_uiButtonRecommendList_HasApply.gameObject.SetActive(false);
        }

        if (m_goObjClickArea != null)
        {
            UIEventListener.Get(m_goObjClickArea).onClick -= OnMenuList;
        }

        if (m_TransAddAndDel != null)
        {
            // These removals mirror the apply-list branch of SetData, which attaches both handlers
            // together.
            UIEventListener.Get(m_uiButtonApplyList_Add.gameObject).onClick -= OnApplyListAddClick;
            UIEventListener.Get(m_uiButtonApplyList_Del.gameObject).onClick -= OnApplyListDelClick;
            m_TransAddAndDel.gameObject.SetActive(false);
        }

        // Clearing these makes any handler that fires after an unbind fail its null checks instead
        // of acting on the previous player's data.
        m_iLogic = null;
        m_iFriendInfo = null;
        m_friendType = (CLogicSocial.E_FriendType)(-1);
    }

    public override void Release()
    {
        // Reset runs first so the click handlers on the child buttons are detached and the
        // references cleared before the base panel releases.
        Reset();
        base.Release();
    }
}
