/*
 * Shows a player's info card, for either the local player or another one. Open(int) subscribes
 * LoadPlayerParamFinish to the social logic's OnMessageFinish and sends a card info request. When
 * that event reports success, the handler unsubscribes and calls Open(), which loads the prefabs,
 * opens the title icon logic and shows the window. Open(bool, int) skips the request and opens
 * straight away. A successful gift result message (id 1596) requests the card again, and Close
 * removes that message callback, closes child logics and drops the event subscription.
 */
using System;
using RENLABEX.Net;
using RENLABEX.Game;
using message;
using LiteExtra;
namespace RENLABEX.Ui
{
    public class UiPersonalInfoLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_PlayerInfo_MainWindow.prefab";
        public const string StrAttrPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/PlayerInfo_propertytitleModel.prefab";
        public const string StrSkillPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/PlayerInfo_skillpropertytitleModel.prefab";
        public const string m_strAttrItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/PlayerInfo_propertyModel.prefab";
        public const string m_strSkillItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/PlayerInfo_skillpropertyModel.prefab";
        //记录当前的玩家id
        private int theCurSpriteID;
        private CAvatar m_showSprite;
        //客户端自己更新界面
        public Action RefreshTheDesigner;
        //标记是关闭界面刷新还是需要消息的返回刷新
        public bool isOpenWhenMessageReturn;
        //是否是自己
        private bool m_isSelf;
        //UiOtherTitleIconLogic逻辑
        UiOtherTitleIconLogic m_UiOtherTitleIconLogic;

        private UiPersonalFightCompareLogic m_uiPersonalFightCompareLogic;

        public override void Open()
        {
            // Example: if the window shows sprite 5 and the social info now describes sprite 7,
            // the old window closes before reopening; for the same sprite it is not closed first.
            if (IsShowing && theCurSpriteID != CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.spriteId)
            {
                Close();
            }

            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);
            AddNeedResources(StrAttrPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(StrSkillPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(m_strAttrItem, TUiResourceType.EPanel, false);
            AddNeedResources(m_strSkillItem, TUiResourceType.EPanel, false);

            // The property creates the title icon logic on first use, so it opens together with
            // this window.
            if (UiOtherTitleIconLogic != null)
            {
                UiOtherTitleIconLogic.Open();
            }

            base.Open();
        }

        public override void InitLogic()
        {
            // Gift results for message id 1596 are handled from setup onward, and Close
            // unregisters the same handler.
            ATPackage.Instance.RegistResponseCallback<SGiveAsPresentResultMsg1596>(1596, HandleSGiveAsPresentResultMsg);
            base.InitLogic();
        }

        private void HandleSGiveAsPresentResultMsg(SGiveAsPresentResultMsg1596 msg)
        {
            // Only a successful gift refreshes the card, by requesting it again for the current
            // sprite.
            if (msg.result)
            {
                RequestThePersonalInfo();
            }
        }

        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<SGiveAsPresentResultMsg1596>(1596, HandleSGiveAsPresentResultMsg);

            if (UiOtherTitleIconLogic!=null)
            { 
                UiOtherTitleIconLogic.Close();
            }

            // The compare logic is dropped after closing, so OpenFightCompare builds a new one
            // next time.
            if (m_uiPersonalFightCompareLogic != null)

            { 
                m_uiPersonalFightCompareLogic.Close();
                m_uiPersonalFightCompareLogic = null;
            }

            if (CGameMaster.Instance.MoudlePlay.SocialLogic.OnMessageFinish != null)
            {
                CGameMaster.Instance.MoudlePlay.SocialLogic.OnMessageFinish -= LoadPlayerParamFinish;
            }
            base.Close();
        }

        public void Open(int _spriteID)
        {
            if (IsShowing)
            {
                Close();
            }

            // Removing the handler before adding it keeps repeated calls to this method from
            // stacking it on OnMessageFinish.
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.OnMessageFinish != null)
            {
                CGameMaster.Instance.MoudlePlay.SocialLogic.OnMessageFinish -= LoadPlayerParamFinish;
            }
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnMessageFinish += LoadPlayerParamFinish;

            // Reset here; it becomes true only when the requested data arrives and
            // LoadPlayerParamFinish opens the window.
            isOpenWhenMessageReturn = false;
            m_isSelf = _spriteID == CGameMaster.Instance.MoudlePlay.World.Self.SpriteId;
            theCurSpriteID = _spriteID;

            //这里是首次的请求界面状态
            RequestThePersonalInfo();
        }

        void LoadPlayerParamFinish(bool bFinish)
        {
            // The handler removes itself first, so it runs once per subscription. On failure the
            // window is not opened.
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnMessageFinish -= LoadPlayerParamFinish;
            if (bFinish)
            {
                isOpenWhenMessageReturn = true;
                Open();
            }
        }

        public void Open(bool isOpenWithMessage, int _spriteID)
        {
            // Opens directly with the caller's flag and sprite id, without subscribing to the
            // event or sending a request.
            isOpenWhenMessageReturn = isOpenWithMessage;
            m_isSelf = _spriteID == CGameMaster.Instance.MoudlePlay.World.Self.SpriteId;
            theCurSpriteID = _spriteID;

            Open();
        }


        public CAvatar ShowSprite
        {
            get { return m_showSprite; }
        }

        public void RequestThePersonalInfo()
        {
            CGameMaster.Instance.MoudlePlay.SocialLogic.SendGetBusinessCardInfo(theCurSpriteID);
        }



        #region +++++++++ 操作方法+++++++++++++++++
        public bool IsSelf
        {
            get
            {
                return m_isSelf;
            }

        }
        /// <summary>
        /// 点击加好友
        /// </summary>
        public void OnClcikAddFriend()
        {
            CGameMaster.Instance.MoudlePlay.SocialLogic.SendApplyFriendMsg(theCurSpriteID);
        }

        public void OnClickLookObtainGiftDetails()
        {
            OtherPlayerBasicInfo tempInfo = CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo;
            // Gift details open only if the cached other-player info belongs to the sprite shown
            // here; otherwise the click does nothing.
            if (tempInfo != null && tempInfo.spriteId == theCurSpriteID)
            {
                CGameMaster.Instance.MoudlePlay.PlayerObtainGiftDetailsLogic.Open(theCurSpriteID, tempInfo.Name);
            }
        }
        public void OnClickMakeTeam()
        {
            // The invitation is sent only when the local player leads the team, and the notice is
            // shown just before it.
            if (CGameMaster.Instance.MoudlePlay.TeamLogic.SelfIsLeader())
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90096459, 0);
                CGameMaster.Instance.MoudlePlay.TeamLogic.SendInvitationAddTeam(theCurSpriteID);
            }
        }
        public void OnClickChat()
        {
            // The chat target comes from the menu list logic's stored info, not from
            // theCurSpriteID; with no info stored, the window stays open.
            if (CGameMaster.Instance.MoudlePlay.UiMenuListLogic.m_aMenuListInfo == null)
                return;
            CGameMaster.Instance.MoudlePlay.SocialLogic.ChatToRole(CGameMaster.Instance.MoudlePlay.UiMenuListLogic.m_aMenuListInfo);
            Close();
        }


        /// <summary>
        /// 获取UiOtherTitleIconLogic
        /// </summary>
        /// <value>The UI other title icon logic.</value>
        public UiOtherTitleIconLogic UiOtherTitleIconLogic
        {
            // Created on first read and kept for the life of this object, so the getter never
            // returns null.
            get
            {
                if (m_UiOtherTitleIconLogic == null)
                {
                    m_UiOtherTitleIconLogic = new UiOtherTitleIconLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiOtherTitleIconLogic;
            }
        }


        public void OpenFightCompare()
        {
            // Created on first use and reused until Close clears it.
            if (null == m_uiPersonalFightCompareLogic)
            {
                m_uiPersonalFightCompareLogic = new UiPersonalFightCompareLogic(CGameMaster.Instance.MoudlePlay);
            }
            m_uiPersonalFightCompareLogic.Open();
        }
        #endregion +++++操作方法+++++++++
    }
}
