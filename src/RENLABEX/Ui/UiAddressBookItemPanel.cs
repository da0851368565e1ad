/*
 * Fills and drives one row of the address book, which shows either a player from a FriendInfo or
 * an NPC from a CConsignerInfo. SetupFriendInfo and SetupConsignerInfo store the data and the row
 * kind, fill the kind-specific labels and the relationship bar, and both finish with
 * SetCommonInfo. SetCommonInfo reads the stored kind and data to switch the amity or stranger
 * area, the close button, the apply icon, the task count and the button caption. The bar shows
 * progress inside the current tier: points above the tier minimum over the gap to the next tier's
 * minimum. Clicks are forwarded to the owner through public events; Init must run first so
 * m_aUiLogic is set.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using UnityEngine;

    public class UiAddressBookItemPanel : NGUIPanelBase
    {
        public GameObject m_objBgClickArea;

        /// <summary>
        ///     角色头像。
        /// </summary>
        public GameObject m_objHead;

        /// <summary>
        ///     角色头像。
        /// </summary>
        public RenlabexUISprite m_renlabexUiSpriteIcon;

        /// <summary>
        ///     巅峰等级(整数)标签。
        /// </summary>
        public UILabel m_uiLabelPeakLevel;

        /// <summary>
        ///     VIP等级标签。
        /// </summary>
        public UILabel m_uiLabelVipLevel;

        /// <summary>
        ///     VIP等级容器。
        /// </summary>
        public GameObject m_objVipLevelRoot;

        /// <summary>
        ///     NPC区域。
        /// </summary>
        public GameObject m_objNpcInfo;

        /// <summary>
        ///     NPC等级标签。
        /// </summary>
        public UILabel m_uiLabelNpcLevel;

        /// <summary>
        ///     NPC名称。
        /// </summary>
        public UILabel m_uiLabelNpcName;

        /// <summary>
        ///     NPC所在位置。
        /// </summary>
        public UILabel m_uiLabelNpcPlace;

        /// <summary>
        ///     NPC特殊关系名称。
        /// </summary>
        public UILabel m_uiLabelNpcSpecialRelation;

        /// <summary>
        ///     NPC所在地点图标。
        /// </summary>
        public RenlabexUISprite m_renlabexUiSpriteNpcPlaceIcon;

        /// <summary>
        ///     玩家角色区域。
        /// </summary>
        public GameObject m_objPlayerInfo;

        /// <summary>
        ///     好友名称背景条。
        /// </summary>
        public RenlabexUISprite m_renlabexUiSpriteFriendNameBgBar;

        /// <summary>
        ///     角色等级标签。
        /// </summary>
        public UILabel m_uiLabelPlayerLevel;

        /// <summary>
        ///     角色名称。
        /// </summary>
        public UILabel m_uiLabelPlayerName;

        /// <summary>
        ///     角色在线状态。
        /// </summary>
        public UILabel m_uiLabelOnline;

        /// <summary>
        ///     角色特殊关系名称。
        /// </summary>
        public UILabel m_uiLabelPlayerSpecialRelation;

        /// <summary>
        ///     恩爱区域。
        /// </summary>
        public GameObject m_objAmityFriend;

        /// <summary>
        ///     当前恩爱。
        /// </summary>
        public UILabel m_uiLabelCurrentAmity;

        /// <summary>
        ///     当前恩爱标签图。
        /// </summary>
        public UISprite m_uiSpriteCurrentAmityTag;

        /// <summary>
        ///     下一个恩爱，当当前恩爱为满级状态时用。
        /// </summary>
        public UILabel m_uiLabelNextAmity;

        /// <summary>
        ///     下一个恩爱标签背景图，当当前恩爱为满级状态时用。
        /// </summary>
        public UISprite m_uiSpriteNextAmityTag;

        /// <summary>
        ///     恩爱值条。
        /// </summary>
        public RenlabexUISprite m_renlabexUiSpriteFavorBar;

        /// <summary>
        ///     点击可看恩爱区域介绍区域。
        /// </summary>
        public GameObject m_objFavorArea;

        /// <summary>
        ///     恩爱值数值标签。
        /// </summary>
        public UILabel m_uiLabelFavoreValue;

        /// <summary>
        ///     Strange区域。
        /// </summary>
        public GameObject m_objAmityStrange;

        /// <summary>
        ///     帮派称号标签。
        /// </summary>
        public UILabel m_uiLabelFamilyTitle;

        /// <summary>
        ///     帮派标签。
        /// </summary>
        public UILabel m_uiLabelFamily;

        /// <summary>
        ///     战力(芽豆值)数值。
        /// </summary>
        public UILabel m_uiLabelGsValue;

        /// <summary>
        ///     交互按钮，用来响应各个不同按钮的回调事件。
        /// </summary>
        public UIButton m_uiButtonInteraction;

        /// <summary>
        ///     交互按钮标签。
        /// </summary>
        public UILabel m_uiLabelInteractionButton;

        /// <summary>
        ///     好友请求图标。
        /// </summary>
        public UISprite m_uiSpriteHasApplyIcon;

        /// <summary>
        ///     委派任务个数背景条。
        /// </summary>
        public GameObject m_objDelegationNum;

        /// <summary>
        ///     委派任务个数标签。
        /// </summary>
        public UILabel m_uiLabelDelegationNum;

        /// <summary>
        ///     关闭按钮。
        /// </summary>
        public UIButton m_uiButtonClose;

        /// <summary>
        /// Obtained in Init by casting the base UiLogic, so it is null when that logic is of
        /// another type. SetCommonInfo needs it for trustee rows, and the click handlers use it for
        /// notices and message boxes.
        /// </summary>
        private UiAddressBookLogic m_aUiLogic;

        /// <summary>
        /// Set only by SetupFriendInfo; SetupConsignerInfo leaves it as it was. Whether this or
        /// m_aConsignerInfo is the current data therefore depends on m_eFriendType.
        /// </summary>
        private FriendInfo m_aFriendInfo;

        /// <summary>
        /// Set only by SetupConsignerInfo, and read wherever m_eFriendType is E_Trustee.
        /// </summary>
        private CConsignerInfo m_aConsignerInfo;

        /// <summary>
        /// Raised with this row when the interaction button is clicked. For trustee rows it is
        /// raised only when the NPC has at least one unreceived delegated task.
        /// </summary>
        public DelegateClickInteractionButton EventClickInteractionButton;

        /// <summary>
        /// Raised with this row from the close button, which SetCommonInfo shows only on Apply
        /// rows.
        /// </summary>
        public System.Action<UiAddressBookItemPanel> EventClickCloseButton;

        /// <summary>
        /// Raised on head clicks for every row kind except trustee, carrying the friend data, the
        /// row kind and the head's world position.
        /// </summary>
        public System.Action<FriendInfo, CLogicSocial.E_FriendType, Vector3> EventFriendPopupMenuList;

        /// <summary>
        /// Raised on head clicks for trustee rows, in place of EventFriendPopupMenuList.
        /// </summary>
        public System.Action<CConsignerInfo, CLogicSocial.E_FriendType, Vector3> EventConsignerPopupMenuList;

        /// <summary>
        /// Starts as None. SetupConsignerInfo forces E_Trustee, while SetupFriendInfo takes the
        /// caller's kind; SetCommonInfo, the caption and the click handlers all branch on it.
        /// </summary>
        private CLogicSocial.E_FriendType m_eFriendType = CLogicSocial.E_FriendType.None;

        public CLogicSocial.E_FriendType FriendType
        {
            get {
                return this.m_eFriendType;
            }
        }

        public FriendInfo FriendInfo
        {
            get {
                return this.m_aFriendInfo;
            }
        }

        public CConsignerInfo ConsignerInfo
        {
            get {
                return this.m_aConsignerInfo;
            }
        }

        /// <summary>
        /// Each subscription here has a matching removal in Release, and a missing widget is
        /// skipped both times.
        /// </summary>
        public override void Init()
        {
            base.Init();

            this.m_aUiLogic = base.UiLogic as UiAddressBookLogic;

            if (this.m_uiButtonInteraction != null)
            {
                UIEventListener.Get(this.m_uiButtonInteraction.gameObject).onClick += this.OnClickInteractionButton;
            }

            if (this.m_objHead != null)
            {
                UIEventListener.Get(this.m_objHead).onClick += this.OnClickHead;
            }

            if (this.m_uiButtonClose != null)
            {
                UIEventListener.Get(this.m_uiButtonClose.gameObject).onClick += this.OnClickClose;
            }

            if (this.m_objFavorArea != null)
            {
                UIEventListener.Get(this.m_objFavorArea.gameObject).onClick += this.OnClickFavorArea;
            }
        }

        /// <summary>
        /// Removes the four click handlers added in Init and clears all four public events, so the
        /// owner's handlers are neither kept alive nor called after release.
        /// </summary>
        public override void Release()
        {
            if (this.m_uiButtonInteraction != null)
            {
                UIEventListener.Get(this.m_uiButtonInteraction.gameObject).onClick -= this.OnClickInteractionButton;
            }

            if (this.m_objHead != null)
            {
                UIEventListener.Get(this.m_objHead).onClick -= this.OnClickHead;
            }

            if (this.m_uiButtonClose != null)
            {
                UIEventListener.Get(this.m_uiButtonClose.gameObject).onClick -= this.OnClickClose;
            }

            if (this.m_objFavorArea != null)
            {
                UIEventListener.Get(this.m_objFavorArea.gameObject).onClick -= this.OnClickFavorArea;
            }

            this.EventClickInteractionButton = null;
            this.EventClickCloseButton = null;
            this.EventFriendPopupMenuList = null;
            this.EventConsignerPopupMenuList = null;

            base.Release();
        }

        /// <summary>
        /// A null friend only hides the row. Nothing else is updated, so the row keeps its old
        /// labels until it is set again.
        /// </summary>
        public void SetupFriendInfo(FriendInfo aFriendInfo, CLogicSocial.E_FriendType eFriendType)
        {
            this.m_aFriendInfo = aFriendInfo;
            this.m_eFriendType = eFriendType;

            if (this.m_aFriendInfo != null)
            {
                this.gameObject.SetActive(true);

                // The head icon is replaced only when the career id exists in the role table;
                // otherwise the previous icon stays.
                if (this.m_renlabexUiSpriteIcon != null
                    && LiteExtra.AData<Data.RoleBase>.Dict.ContainsKey(this.m_aFriendInfo.Career))
                {
                    Data.RoleBase roleBase = null;
                    if (LiteExtra.AData<Data.RoleBase>.Dict.TryGetValue(
                        this.m_aFriendInfo.Career, out roleBase))
                    {
                        this.SetIcon(
                            this.m_renlabexUiSpriteIcon,
                            roleBase.GetHeadIconBySex((E_Sex)this.m_aFriendInfo.Sex),
                            null
                        );
                    }
                }

                // title值。
                if (this.m_uiLabelPeakLevel != null)
                {
                    // Peak level is shown as a plain integer; SetNpcInfo writes the NPC's value
                    // into the same label.
                    this.m_uiLabelPeakLevel.text = this.m_aFriendInfo.Peaklevel.ToString();
                }

                if (this.m_objVipLevelRoot != null)
                {
                    // The VIP container is hidden for VIP level 0, but the label below is still
                    // written.
                    this.m_objVipLevelRoot.SetActive(aFriendInfo.Viplevel != 0);
                }

                if (this.m_uiLabelVipLevel != null)
                {
                    this.m_uiLabelVipLevel.text = this.m_aFriendInfo.Viplevel.ToString();
                }

                if (this.m_objNpcInfo != null)
                {
                    // The NPC area is switched off and the player area on, reversing what
                    // SetupConsignerInfo and SetNpcInfo switch when this row last showed an NPC.
                    this.m_objNpcInfo.SetActive(false);
                }

                if (this.m_objPlayerInfo != null)
                {
                    this.m_objPlayerInfo.SetActive(true);
                }

                if (this.m_uiLabelPlayerLevel != null)
                {
                    // The level is put into a localized format string, the same one SetNpcInfo
                    // uses for NPC levels.
                    this.m_uiLabelPlayerLevel.text = string.Format(
                        CTools.GetTextByStrID(90090623), this.m_aFriendInfo.Level);
                }

                if (this.m_uiLabelPlayerName != null)
                {
                    this.m_uiLabelPlayerName.text = this.m_aFriendInfo.Name;
                }

                if (this.m_uiLabelOnline != null)
                {
                    this.m_uiLabelOnline.gameObject.SetActive(true);
                    // The online label is forced visible because SetNpcInfo hides it.
                    this.m_uiLabelOnline.text = this.m_aFriendInfo.IsOnline
                                                    ? CTools.GetTextByStrID(90090445)
                                                    : CTools.GetTextByStrID(90090446);
                }

                if (this.m_renlabexUiSpriteFriendNameBgBar != null)
                {
                    // The name bar is grayed when the friend is offline; SetNpcInfo always clears
                    // the gray.
                    this.m_renlabexUiSpriteFriendNameBgBar.gray = !this.m_aFriendInfo.IsOnline;
                }

                if (this.m_uiLabelPlayerSpecialRelation != null)
                {
                    this.m_uiLabelPlayerSpecialRelation.text = string.Empty;
                }

                // 普通好友关系相关。
                if (this.m_eFriendType == CLogicSocial.E_FriendType.FriendList)
                {
                    Data.Relationship currentRelationship
                        = Data.GameConfigData.Get().aRelationshipGroup.GetCurrentRelationship(aFriendInfo.nFavor);
                    Data.Relationship nextRelationship
                        = Data.GameConfigData.Get().aRelationshipGroup.GetNextRelationship(aFriendInfo.nFavor);

                    // When the current and next tiers have the same level, the bar is drawn full
                    // and the division below is skipped.
                    bool bLevelEqual = currentRelationship.nLevel == nextRelationship.nLevel ? true : false;

                    // Example: if the current tier's minimum is 100, the next tier's is 300 and
                    // the favor is 150, then value is 50, sum is 200, the bar fills to 0.25 and
                    // the label reads 50/200.
                    int value = this.m_aFriendInfo.nFavor - currentRelationship.nMinFavor;
                    int sum = nextRelationship.nMinFavor - currentRelationship.nMinFavor;

                    if (this.m_uiLabelCurrentAmity != null)
                    {
                        this.m_uiLabelCurrentAmity.text = this.GetCurrentRelationName();
                    }

                    if (this.m_uiLabelNextAmity != null)
                    {
                        this.m_uiLabelNextAmity.text = nextRelationship.strName;
                    }

                    if (this.m_renlabexUiSpriteFavorBar != null)
                    {
                        float fillAmount = 1.0f;
                        if (!bLevelEqual)
                        {
                            fillAmount = (float)value / (float)sum;
                        }
                        this.m_renlabexUiSpriteFavorBar.fillAmount = fillAmount;
                    }

                    if (this.m_uiLabelFavoreValue != null)
                    {
                        this.m_uiLabelFavoreValue.text = value + "/" + sum;
                    }
                }

                // Player rows put one localized title here and show the home name; NPC rows use
                // another title and show the NPC title.
                if (this.m_uiLabelFamilyTitle != null)
                {
                    this.m_uiLabelFamilyTitle.text = CTools.GetTextByStrID(90091205);
                }

                if (this.m_uiLabelFamily != null)
                {
                    this.m_uiLabelFamily.text = this.m_aFriendInfo.HomeName;
                }

                if (this.m_uiLabelGsValue != null)
                {
                    this.m_uiLabelGsValue.text = this.m_aFriendInfo.Power.ToString();
                }

                // Must come after m_eFriendType and m_aFriendInfo are set, since SetCommonInfo
                // reads both.
                this.SetCommonInfo();
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Always marks the row as E_Trustee, which routes SetCommonInfo, the caption and head
        /// clicks to the consigner data.
        /// </summary>
        public void SetupConsignerInfo(CConsignerInfo aConsignerInfo)
        {
            this.m_aConsignerInfo = aConsignerInfo;
            this.m_eFriendType = CLogicSocial.E_FriendType.E_Trustee;

            if (this.m_aConsignerInfo != null)
            {
                this.gameObject.SetActive(true);

                if (this.m_objPlayerInfo != null)
                {
                    // The player area is hidden here; the NPC area is shown by SetNpcInfo.
                    this.m_objPlayerInfo.SetActive(false);
                }

                Data.NpcData npcData = null;
                // NPC data is looked up by the consigner's NPC id, and SetNpcInfo runs only when
                // that id is found.
                if (LiteExtra.AData<Data.NpcData>.Dict.TryGetValue(this.m_aConsignerInfo.nNpcId, out npcData))
                {
                    this.SetNpcInfo(npcData);
                }

                // Tiers come from the NPC's own relationship group and the consigner's friend
                // points, not from the global group used for players. The bar arithmetic is the
                // same as in SetupFriendInfo.
                Data.Relationship currentRelationship = npcData.aRelationshipGroup.GetCurrentRelationship(
                    this.m_aConsignerInfo.nFriendPoint);
                Data.Relationship nextRelationship = npcData.aRelationshipGroup.GetNextRelationship(
                    this.m_aConsignerInfo.nFriendPoint);

                bool bLevelEqual = currentRelationship.nLevel == nextRelationship.nLevel ? true : false;

                int value = this.m_aConsignerInfo.nFriendPoint - currentRelationship.nMinFavor;
                int sum = nextRelationship.nMinFavor - currentRelationship.nMinFavor;

                if (this.m_uiLabelCurrentAmity != null)
                {
                    this.m_uiLabelCurrentAmity.text = this.GetCurrentRelationName();
                }

                if (this.m_uiLabelNextAmity != null)
                {
                    this.m_uiLabelNextAmity.text = nextRelationship.strName;
                }

                if (this.m_renlabexUiSpriteFavorBar != null)
                {
                    float fillAmount = 1.0f;
                    if (!bLevelEqual)
                    {
                        fillAmount = (float)value / (float)sum;
                    }
                    this.m_renlabexUiSpriteFavorBar.fillAmount = fillAmount;
                }

                if (this.m_uiLabelFavoreValue != null)
                {
                    this.m_uiLabelFavoreValue.text = value + "/" + sum;
                }

                // Shared finishing step; it reads m_aConsignerInfo and the E_Trustee kind set
                // above.
                this.SetCommonInfo();
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills the NPC side of the row. It hides the VIP container and the online label and
        /// ungrays the name bar, so values left from a player row do not show.
        /// </summary>
        private void SetNpcInfo(Data.NpcData aNpcData)
        {
            if (this.m_objNpcInfo != null)
            {
                this.m_objNpcInfo.SetActive(true);
            }

            if (this.m_renlabexUiSpriteIcon != null)
            {
                this.SetIcon(this.m_renlabexUiSpriteIcon, aNpcData.npc_icon, null);
            }

            if (this.m_objVipLevelRoot != null)
            {
                this.m_objVipLevelRoot.SetActive(false);
            }

            if (this.m_uiLabelPeakLevel != null)
            {
                this.m_uiLabelPeakLevel.text = aNpcData.npc_peak_level.ToString();
            }

            if (this.m_uiLabelNpcLevel != null)
            {
                this.m_uiLabelNpcLevel.text = string.Format(
                    CTools.GetTextByStrID(90090623), aNpcData.npc_level);
            }

            if (this.m_uiLabelOnline != null)
            {
                this.m_uiLabelOnline.gameObject.SetActive(false);
            }

            if (this.m_uiLabelNpcName != null)
            {
                this.m_uiLabelNpcName.text = aNpcData.name;
            }

            if (this.m_renlabexUiSpriteFriendNameBgBar != null)
            {
                this.m_renlabexUiSpriteFriendNameBgBar.gray = false;
            }

            if (this.m_uiLabelNpcPlace != null)
            {
                // A single map shows that world's name, or an empty label if the map id is not in
                // the world table. Several maps show one localized text instead of a name, and no
                // maps give an empty label.
                if (aNpcData.npcMapIds.Length == 1)
                {
                    Data.WorldData worldData = null;
                    LiteExtra.AData<Data.WorldData>.Dict.TryGetValue(aNpcData.npcMapIds[0], out worldData);

                    this.m_uiLabelNpcPlace.text = worldData != null ? worldData.name : string.Empty;
                }
                else if (aNpcData.npcMapIds.Length > 1)
                {
                    this.m_uiLabelNpcPlace.text = CTools.GetTextByStrID(90091271);
                }
                else
                {
                    this.m_uiLabelNpcPlace.text = string.Empty;
                }
            }

            if (this.m_uiLabelNpcSpecialRelation != null)
            {
                this.m_uiLabelNpcSpecialRelation.text = string.Empty;
            }

            if (this.m_uiLabelFamilyTitle != null)
            {
                // NPC rows use a different title text from player rows and show the NPC title,
                // with null turned into an empty string.
                this.m_uiLabelFamilyTitle.text = CTools.GetTextByStrID(90091206);
            }

            if (this.m_uiLabelFamily != null)
            {
                this.m_uiLabelFamily.text = aNpcData.title != null ? aNpcData.title : string.Empty;
            }

            if (this.m_uiLabelGsValue != null)
            {
                this.m_uiLabelGsValue.text = aNpcData.npc_power.ToString();
            }
        }

        /// <summary>
        /// Shared tail of both setups. It toggles the max-level tags, then the amity or stranger
        /// area, then the close button. Finally it resets the interaction controls to a default
        /// state before the stranger and trustee cases adjust them.
        /// </summary>
        private void SetCommonInfo()
        {
            // Stays false for kinds other than E_Trustee and FriendList, and for a trustee whose
            // NPC id is not in the NPC table.
            bool bIsMaxLevel = false;

            if (this.m_eFriendType == CLogicSocial.E_FriendType.E_Trustee)
            {
                Data.NpcData npcData = null;
                if (LiteExtra.AData<Data.NpcData>.Dict.TryGetValue(
                    this.m_aConsignerInfo.nNpcId, out npcData))
                {
                    bIsMaxLevel = npcData.aRelationshipGroup.IsMaxLevel(this.m_aConsignerInfo.nFriendPoint);
                }
            }
            else if (this.m_eFriendType == CLogicSocial.E_FriendType.FriendList)
            {
                bIsMaxLevel = Data.GameConfigData.Get().aRelationshipGroup.IsMaxLevel(this.m_aFriendInfo.nFavor);
            }

            // Exactly one tag shows: the current one below max level, and the next one at max
            // level.
            if (this.m_uiSpriteCurrentAmityTag != null)
            {
                this.m_uiSpriteCurrentAmityTag.gameObject.SetActive(!bIsMaxLevel);
            }

            if (this.m_uiSpriteNextAmityTag != null)
            {
                this.m_uiSpriteNextAmityTag.gameObject.SetActive(bIsMaxLevel);
            }

            // Trustee and FriendList rows show the amity area; every other kind, such as Shield,
            // Apply or stranger, shows the stranger area.
            if (this.m_eFriendType == CLogicSocial.E_FriendType.E_Trustee
                || this.m_eFriendType == CLogicSocial.E_FriendType.FriendList)
            {
                if (this.m_objAmityFriend != null)
                {
                    this.m_objAmityFriend.SetActive(true);
                }

                if (this.m_objAmityStrange != null)
                {
                    this.m_objAmityStrange.SetActive(false);
                }
            }
            else
            {
                if (this.m_objAmityFriend != null)
                {
                    this.m_objAmityFriend.SetActive(false);
                }

                if (this.m_objAmityStrange != null)
                {
                    this.m_objAmityStrange.SetActive(true);
                }
            }

            if (this.m_uiButtonClose != null)
            {
                // The close button appears only on Apply rows.
                if (this.m_eFriendType == CLogicSocial.E_FriendType.Apply)
                {
                    this.m_uiButtonClose.gameObject.SetActive(true);
                }
                else
                {
                    this.m_uiButtonClose.gameObject.SetActive(false);
                }
            }

            #region 交互按钮一般设置

            // The apply icon and task count are cleared first, so nothing carries over from this
            // row's previous setup.
            if (this.m_uiSpriteHasApplyIcon != null)
            {
                this.m_uiSpriteHasApplyIcon.gameObject.SetActive(false);
            }

            if (this.m_objDelegationNum != null)
            {
                this.m_objDelegationNum.SetActive(false);
            }

            if (this.m_uiLabelDelegationNum != null)
            {
                this.m_uiLabelDelegationNum.text = string.Empty;
            }

            if (this.m_uiButtonInteraction != null)
            {
                this.m_uiButtonInteraction.gameObject.SetActive(true);
            }

            // 陌生人交互按钮需要特殊处理。
            if (this.m_eFriendType == CLogicSocial.E_FriendType.E_Stanger)
            {
                // For strangers the button and the apply icon exclude each other: once
                // bIsApplyFriend is true, the button hides and the icon shows.
                if (this.m_uiButtonInteraction != null)
                {
                    this.m_uiButtonInteraction.gameObject.SetActive(!this.m_aFriendInfo.bIsApplyFriend);
                }

                if (this.m_uiSpriteHasApplyIcon != null)
                {
                    this.m_uiSpriteHasApplyIcon.gameObject.SetActive(this.m_aFriendInfo.bIsApplyFriend);
                }
            }
            else if (this.m_eFriendType == CLogicSocial.E_FriendType.E_Trustee)
            {
                // Takes the NPC's unreceived task count from the task-phone logic; the badge shows
                // only above 0, so 3 shows a badge reading 3 and 0 hides it.
                int nTempCount = this.m_aUiLogic.ModulePlay.LogicTask.UiTaskPhoneLogic.GetNoReceiveTaskCountByNpcId(
                    this.m_aConsignerInfo.nNpcId);

                if (this.m_objDelegationNum != null)
                {
                    this.m_objDelegationNum.SetActive(nTempCount > 0 ? true : false);
                }

                if (this.m_uiLabelDelegationNum != null)
                {
                    // The label is written even when the badge is hidden.
                    this.m_uiLabelDelegationNum.text = nTempCount.ToString();
                }
            }

            if (this.m_uiLabelInteractionButton != null)
            {
                this.m_uiLabelInteractionButton.text = this.GetInteractionButtonText();
            }

            #endregion
        }

        /// <summary>
        /// Gives the name for the current-tier label. Below max level it is the name of the tier
        /// found for the points. At max level it is the name of the tier that
        /// GetCurrentRelationship returns for one point below the current tier's minimum. Other
        /// kinds, and a trustee with an unknown NPC id, give an empty string.
        /// </summary>
        private string GetCurrentRelationName()
        {
            string strName = string.Empty;
            bool bIsMaxLevel = false;

            Data.Relationship currentRelationship = null;
            if (this.m_eFriendType == CLogicSocial.E_FriendType.E_Trustee)
            {
                Data.NpcData npcData = null;
                if (LiteExtra.AData<Data.NpcData>.Dict.TryGetValue(
                    this.m_aConsignerInfo.nNpcId, out npcData))
                {
                    currentRelationship = npcData.aRelationshipGroup.GetCurrentRelationship(
                        this.m_aConsignerInfo.nFriendPoint);
                    bIsMaxLevel = npcData.aRelationshipGroup.IsMaxLevel(this.m_aConsignerInfo.nFriendPoint);

                    // 如果是满级状态就显示满级的关系度。
                    strName = currentRelationship.strName;
                    if (bIsMaxLevel)
                    {
                        strName = npcData.aRelationshipGroup.GetCurrentRelationship(
                            currentRelationship.nMinFavor - 1).strName;
                    }
                }
            }
            else if (this.m_eFriendType == CLogicSocial.E_FriendType.FriendList)
            {
                currentRelationship = Data.GameConfigData.Get().aRelationshipGroup.GetCurrentRelationship(
                    this.m_aFriendInfo.nFavor);
                bIsMaxLevel = Data.GameConfigData.Get().aRelationshipGroup.IsMaxLevel(this.m_aFriendInfo.nFavor);

                // 如果是满级状态就显示满级的关系度。
                strName = currentRelationship.strName;
                if (bIsMaxLevel)
                {
                    strName
                        = Data.GameConfigData.Get().aRelationshipGroup.GetCurrentRelationship(
                            currentRelationship.nMinFavor - 1).strName;
                }
            }

            return strName;
        }

        /// <summary>
        /// One localized caption per row kind; None and any kind not listed give an empty caption.
        /// </summary>
        private string GetInteractionButtonText()
        {
            string strButtonText = string.Empty;
            switch (this.m_eFriendType)
            {
                case CLogicSocial.E_FriendType.E_Trustee:
                {
                    strButtonText = CTools.GetTextByStrID(90091200);
                    break;
                }
                case CLogicSocial.E_FriendType.FriendList:
                {
                    strButtonText = CTools.GetTextByStrID(90090560);
                    break;
                }
                case CLogicSocial.E_FriendType.E_Shield:
                {
                    strButtonText = CTools.GetTextByStrID(90091202);
                    break;
                }
                case CLogicSocial.E_FriendType.Apply:
                {
                    strButtonText = CTools.GetTextByStrID(90091203);
                    break;
                }
                case CLogicSocial.E_FriendType.E_Stanger:
                {
                    strButtonText = CTools.GetTextByStrID(90091204);
                    break;
                }
            }

            return strButtonText;
        }

        #region UI事件

        /// <summary>
        /// Does nothing without a handler. For trustee rows the task count is checked again at
        /// click time, so if it has dropped to 0 since setup, a notice is shown instead of raising
        /// the event.
        /// </summary>
        private void OnClickInteractionButton(GameObject go)
        {
            if (this.EventClickInteractionButton != null)
            {
                // 临时加的处理(为什么把此功能提示说明放在 UiTaskPhoneLogic 类中?)。
                if (this.m_eFriendType == CLogicSocial.E_FriendType.E_Trustee)
                {
                    int nTempCount = this.m_aUiLogic.ModulePlay.LogicTask.UiTaskPhoneLogic.
                        GetNoReceiveTaskCountByNpcId(this.m_aConsignerInfo.nNpcId);
                    if (nTempCount <= 0)
                    {
                        this.m_aUiLogic.ModulePlay.ShowNotice(90091217);
                        return;
                    }
                }

                this.EventClickInteractionButton(this);
            }
        }

        private void OnClickClose(GameObject go)
        {
            if (this.EventClickCloseButton != null)
            {
                this.EventClickCloseButton(this);
            }
        }

        private void OnClickHead(GameObject go)
        {
            // The clicked head's world position is passed along with the popup event.
            Vector3 vPos = go.transform.position;

            if (this.m_eFriendType == CLogicSocial.E_FriendType.E_Trustee)
            {
                if (this.EventConsignerPopupMenuList != null)
                {
                    this.EventConsignerPopupMenuList(this.m_aConsignerInfo, this.m_eFriendType, vPos);
                }
            }
            else
            {
                if (this.EventFriendPopupMenuList != null)
                {
                    this.EventFriendPopupMenuList(this.m_aFriendInfo, this.m_eFriendType, vPos);
                }
            }
        }

        /// <summary>
        /// Builds the favor help text from one localized line, a newline, then seven localized
        /// parts joined by spaces, and shows it in a single-button message box. The text does not
        /// depend on this row's data.
        /// </summary>
        private void OnClickFavorArea(GameObject go)
        {
            string strContent = string.Empty;
            strContent += CTools.GetTextByStrID(90091207) + "\n";
            strContent += CTools.GetTextByStrID(90091191) + " ";
            strContent += CTools.GetTextByStrID(90091192) + " ";
            strContent += CTools.GetTextByStrID(90091193) + " ";
            strContent += CTools.GetTextByStrID(90091194) + " ";
            strContent += CTools.GetTextByStrID(90091195) + " ";
            strContent += CTools.GetTextByStrID(90091196) + " ";
            strContent += CTools.GetTextByStrID(90091197);

            this.m_aUiLogic.ModulePlay.UiMessageBoxLogic.OpenSingleBtnBox(strContent);
        }

        #endregion

        /// <summary>
        /// Signature of EventClickInteractionButton. The handler receives the whole row and can
        /// read FriendType, FriendInfo or ConsignerInfo from it.
        /// </summary>
        public delegate void DelegateClickInteractionButton(UiAddressBookItemPanel item);
    }
}
