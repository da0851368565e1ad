/*
 * Fills one row of a social list from either a player contact (FriendInfo, used for friend and
 * enemy rows) or a delegation NPC (CConsignerInfo), and routes the row's clicks to callbacks set
 * by the owning list. A SetData overload stores the row type and data, builds the widgets through
 * InitTheFriendItem or InitTheDelegateItem, then calls SetupMateState, which subscribes friend
 * rows to three MarryLogic events. Release must be called before the row is dropped, because it
 * removes those subscriptions and clears the stored data. State shared across the methods is
 * m_type, m_showType and the two data references. In batch-delete mode
 * (FriendPanelShowType.Delete) most action handlers show a notice and return.
 */
using UnityEngine;
using System;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Each instance shows one contact, and m_type decides which data field is read. Each SetData
    /// overload assigns only its own data field, so m_aFriendInfo and m_aConsignerInfo are both
    /// non-null only if the row was set up both ways.
    /// </summary>
    [BomberUiPanelEditor]
	public class UiFriendSystemItemPanel : NGUIPanelBase 
	{
        //初始化方法,动态添加好友的方法有点不同,PS:朋友比敌人多一个Favor值的显示

        //--------------------------------------------------界面组件----------------------------------
        #region  界面组件

        //头像
        [SerializeField]
        [Header("头像")]
        private global::RenlabexUISprite headIcon;

        //等级
        [SerializeField]
        [Header("等级")]
        private UILabel level_Label;

        //头衔
        [SerializeField]
        [Header("头衔")]
        private global::UISprite theCampIcon;

        //名字
        [SerializeField]
        [Header("名字")]
        private UILabel theName_label;

        //性别
        [SerializeField]
        [Header("性别")]
        private global::UISprite theSex;

        //红点
        [SerializeField]
        [Header("红点")]
        private GameObject theRedPoint;

        //红点数量
        [SerializeField]
        [Header("红点数量")]
        private UILabel theRedPoint_num;

        //离线提示
        [SerializeField]
        [Header("离线提示")]
        private GameObject NotOnLine_obj;

        //名字和性别Tabel
        [SerializeField]
        [Header("名字和性别Tabel")]
        private global::UITable theName_Sex_tabel;

        //公会
        [SerializeField]
        [Header("公会")]
        private UILabel the_Home_name;

        //好友度显示
        [SerializeField]
        [Header("好友度显示")]
        private UILabel the_friend_ship;

        //开关
        [SerializeField]
        [Header("开关")]
        private UIToggle theToggle;

        //巅峰等级图标
        [SerializeField]
        [Header("巅峰等级图标")]
        private GameObject thePkLevel_Icon;

        //送礼物
        [SerializeField]
        [Header("送礼物")]
        private GameObject SendGift;
        /// <summary>
        /// Shown only on friend rows whose contact is not in ltSerectMyFavor. A click sends a favor
        /// request, but only while the local favor list is under the configured limit.
        /// </summary>
        [SerializeField]
        [Header("暗恋")]
        private GameObject FavorBtn;

        /// <summary>
        /// Shown instead of FavorBtn when the contact is already in ltSerectMyFavor.
        /// RefreshFavorState keeps the two buttons mutually exclusive on friend rows.
        /// </summary>
        [SerializeField]
        [Header("取消暗恋")]
        private GameObject CancelFavorBtn;

        /// <summary>
        /// Active when the contact's RoleId is in ltSerectBothFavorInfo. Both RefreshBothFavor and
        /// RefreshFavorState update it.
        /// </summary>
        [SerializeField]
        [Header("头像处的双心")]
        private GameObject BothFavorMark;

        /// <summary>
        /// Active when MarryLogic.IsMyMate is true for the contact. SetupMateState hides it first,
        /// and RefreshMateState and SetSelect can turn it back on.
        /// </summary>
        [SerializeField]
        [Header("恋人的底图")]
        private GameObject MateBgObj;

        /// <summary>
        /// Add-friend button, visible only for friend rows with nFavor below 1 in Normal mode. A
        /// click sends a friend application.
        /// </summary>
        [SerializeField]
        [Header("陌生人加好友按钮")]
        private GameObject AddStranger;

        /// <summary>
        /// InitTheFriendItem moves this root to m_vNormal or m_vDelete, depending on whether the
        /// row uses the batch-delete layout.
        /// </summary>
        [SerializeField]
        [Header("会移动的信息root")]
        private Transform m_traInfoRoot;

        [SerializeField]
        [Header("正常情况下信息root的Pos")]
        private Vector3 m_vNormal = Vector3.zero;

        [SerializeField]
        [Header("批量删除情况下信息root的Pos")]
        private Vector3 m_vDelete = Vector3.zero;

        [SerializeField]
        [Header("批量删除Toggle")]
        private UIToggle m_uiDeleteToggle;

        /// <summary>
        /// VIP badge. Release hides it, and InitTheFriendItem shows it only when VipData maps the
        /// level to an icon id above zero.
        /// </summary>
        [SerializeField]
        [Header("Vip图标")]
        private UISprite m_spVip;

        #endregion

        //---------------------------------------------------成员变量----------------------------------
        #region 成员变量

        //本Item的类型
        private theFriendItemType m_type = theFriendItemType.theDelegation;

        //是否在批量删除
        private FriendPanelShowType m_showType;

        //朋友的信息
        public FriendInfo m_aFriendInfo;

        //委托NPC的信息
        CConsignerInfo m_aConsignerInfo;

        //-----------委托ui中,点击回调-----
        //点击了敌人的回调
        public Action<FriendInfo> ShowEnemyInfo;

        //点击朋友的回调
        public Action<FriendInfo> ShowMyFriendInfo;

        //点击委托的回调
        public Action<CConsignerInfo> ShowTheNpcInfo;

        //点击朋友的头像的回调
        public Action<FriendInfo> ClickTheHeadIcon;

        //点击委托的头像的回调
        public Action<CConsignerInfo> ClickTheNpcInfo;
        //-------------------------------------

        //-------------------------------------
        //送礼物界面的回调
        public Action<GameObject> RemoveChatAttachment;
        //-------------------------------------

        //id==110　为委托机器人
        public const int const_RoboFriendId = 110;

        #endregion

        //---------------------------------------------------各种方法----------------------------------
        #region  各种方法

        //复原方法
        public override void Release()
        {
            // Resetting to Normal means a later use of this row starts outside batch-delete mode
            // until SetData sets the mode again.
            this.m_showType = FriendPanelShowType.Normal;
            // These removals balance the += calls in SetupMateState. Without them, the shared
            // MarryLogic events would keep calling into this released row.
            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventOnFavorPlayer -= this.RefreshFavorState;
            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventRefreshMySercetLoveList -= this.RefreshBothFavor;
            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventRefreshMateState -= this.RefreshMateState;
            // Clearing both references makes the null checks in the refresh and click handlers
            // skip their work until new data is set.
            m_aConsignerInfo = null;
            m_aFriendInfo = null;

            if (m_spVip != null)
            {
                m_spVip.gameObject.SetActive(false);
            }

            base.Release();
        }

        /// <summary>
        /// 设置委托的NPC引用!
        /// </summary>
        public void SetData(theFriendItemType _curType, CConsignerInfo aConsignerInfo)
        {
            // An NPC row never shows the mate background, the gift button or the add-stranger
            // button, so all three are hidden here before the row is built.
            ToolsForUI.FastSetActive(MateBgObj, false);
            // The toggle is disabled and its active sprite made transparent, so selection appears
            // only when SetSelect changes that alpha.
            this.theToggle.enabled = false;
            this.theToggle.activeSprite.alpha = 0;

            if (SendGift != null)
            {
                SendGift.gameObject.SetActive(false);
            }

            if (AddStranger != null)
            {
                AddStranger.gameObject.SetActive(false);
            }

            // m_type must be set before SetupMateState reads it. For a delegation row, no
            // MarryLogic events are subscribed.
            this.m_type = _curType;
            this.m_aConsignerInfo = aConsignerInfo;
            this.InitTheDelegateItem(aConsignerInfo);

            this.SetupMateState();
        }
        //设置朋友和敌人的引用
        public void SetData(theFriendItemType _curType, FriendInfo aFriendInfo, FriendPanelShowType showType = FriendPanelShowType.Normal)
        {
            // m_showType is stored first because the button visibility below and InitTheFriendItem
            // both read it.
            m_showType = showType;
            this.theToggle.enabled = false;
            this.theToggle.activeSprite.alpha = 0;

            if (SendGift != null)
            {
                // onClick is assigned rather than added, so calling SetData again on the same row
                // replaces this handler instead of stacking a second one.
                UIEventListener.Get(SendGift).onClick = SendGiftButton;
            }
            ToolsForUI.AddClickEvent(FavorBtn, ClickFavorBtn);
            ToolsForUI.AddClickEvent(CancelFavorBtn, ClickCancelFavorBtn);
            ToolsForUI.AddClickEvent(m_uiDeleteToggle, OnClickDeleteToggle);
            if (AddStranger != null)
            {
                UIEventListener.Get(AddStranger).onClick = AddStrangerButton;
            }
            //权宜之计
            if (_curType == theFriendItemType.theFriend && aFriendInfo != null)
            {
                // The gift button shows for friends with positive favor in Normal mode; the robot
                // contact (RoleId 110, equal to const_RoboFriendId) keeps it even in Delete mode.
                // For example, nFavor 5 in Delete mode hides it for RoleId 200 but shows it for
                // RoleId 110.
                CTools.SetActive(SendGift, aFriendInfo.nFavor > 0 && (m_showType == FriendPanelShowType.Normal || aFriendInfo.RoleId == 110));
                if (AddStranger != null)
                {
                    // This is the complement on favor: nFavor 0 or below in Normal mode shows the
                    // add button. Because gift needs nFavor above 0, a row never shows both
                    // buttons.
                    AddStranger.gameObject.SetActive(aFriendInfo.nFavor < 1 && m_showType == FriendPanelShowType.Normal);
                }
            }
            else
            {
                // Enemy and delegation rows, and friend rows with null data, show neither button.
                if (SendGift != null)
                {
                    SendGift.gameObject.SetActive(false);
                }
                if (AddStranger != null)
                {
                    AddStranger.gameObject.SetActive(false);
                }
            }

            this.m_type = _curType;
            this.m_aFriendInfo = aFriendInfo;
            // Assignment must come first, because InitTheFriendItem reads the field m_aFriendInfo
            // directly for the honor, VIP and delete-selection values, not only its parameter.
            this.InitTheFriendItem(aFriendInfo);
            this.SetupMateState();
        }

        /// <summary>
        /// Handler for EventRefreshMySercetLoveList. It re-reads the mutual-favor list for this
        /// row's RoleId and does nothing once Release has cleared the data.
        /// </summary>
        public void RefreshBothFavor()
        {
            if (m_aFriendInfo != null)
            {
                ToolsForUI.FastSetActive(BothFavorMark, CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltSerectBothFavorInfo.Contains(m_aFriendInfo.RoleId));
            }
        }

        /// <summary>
        /// Handler for EventRefreshMateState. It shows the mate background when IsMyMate is true
        /// for this row's RoleId.
        /// </summary>
        public void RefreshMateState()
        {
            if (m_aFriendInfo != null)
            {
                ToolsForUI.FastSetActive(MateBgObj, CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.IsMyMate(m_aFriendInfo.RoleId));
            }
        }

        /// <summary>
        /// Event handler for any favor change. It does not compare _roleid with this row's contact,
        /// so every subscribed row re-reads its own state from the favor lists, and _state is not
        /// used. When this row's contact is not a friend, both favor buttons on this row are hidden.
        /// </summary>
        public void RefreshFavorState(int _roleid, bool _state)
        {

            if (m_aFriendInfo != null && !CGameMaster.Instance.MoudlePlay.SocialLogic.IsMyFriend(m_aFriendInfo.RoleId))
            {
                ToolsForUI.FastSetActive(CancelFavorBtn, false);
                ToolsForUI.FastSetActive(FavorBtn, false);

            }
            else
            {
                if (m_aFriendInfo != null)
                {
                    // When isFavor is true, Cancel is shown and Favor hidden; when false, the
                    // reverse. A friend row therefore shows exactly one of the pair.
                    bool isFavor = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltSerectMyFavor.Contains(m_aFriendInfo.RoleId);
                    if (isFavor)
                    {
                        ToolsForUI.FastSetActive(FavorBtn, !isFavor);
                        ToolsForUI.FastSetActive(CancelFavorBtn, isFavor);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(FavorBtn, true);
                        ToolsForUI.FastSetActive(CancelFavorBtn, false);
                    }
                    // The mutual-favor mark is refreshed here too, so a favor change updates it
                    // without waiting for the love-list event.
                    ToolsForUI.FastSetActive(BothFavorMark, CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltSerectBothFavorInfo.Contains(m_aFriendInfo.RoleId));
                }
            }
        }

        private void AddStrangerButton(GameObject go)
        {
            // Like the other action handlers here, a click in batch-delete mode only shows the
            // same notice and returns.
            if (m_showType == FriendPanelShowType.Delete)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90162995);
                return;
            }

            if (m_aFriendInfo != null)
            {
                // After the application is sent, the first RecommendList entry with the same
                // RoleId is flagged bIsApplyFriend. Later duplicates with that id are left
                // unflagged.
                CGameMaster.Instance.MoudlePlay.SocialLogic.SendApplyFriendMsg(m_aFriendInfo.RoleId);

                for (int i = 0; i < CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList.Count; i++)
                {
                    if (CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList[i].RoleId == m_aFriendInfo.RoleId)
                    {
                        CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList[i].bIsApplyFriend = true;
                        break;
                    }
                }
            }

            // The owner callback receives the clicked button even when m_aFriendInfo is null.
            if (RemoveChatAttachment != null)
            {
                RemoveChatAttachment(go);
            }
        }
        private void ClickFavorBtn(GameObject go)
        {
            if (m_showType == FriendPanelShowType.Delete)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90162995);
                return;
            }

            if (m_aFriendInfo != null)
            {
                // The limit is checked against the local favor list's count. For example, with
                // max_unrequited_love 3 and three entries, the notice formatted with 3 is shown
                // and no request is sent.
                if (CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltSerectMyFavor.Count >= RENLABEX.Data.MarryConfigData.Get().max_unrequited_love)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90161572, RENLABEX.Data.MarryConfigData.Get().max_unrequited_love));
                }
                else
                {
                    // This handler does not change any button itself; the buttons change only when
                    // RefreshFavorState runs from EventOnFavorPlayer.
                    CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.SendFoverPlayer(m_aFriendInfo.RoleId);
                }

            }
        }
        private void ClickCancelFavorBtn(GameObject go)
        {
            if (m_showType == FriendPanelShowType.Delete)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90162995);
                return;
            }

            if (m_aFriendInfo != null)
            {
                // As with the favor request, button visibility is left to RefreshFavorState.
                CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.SendCancelFoverPlayer(m_aFriendInfo.RoleId);
            }
        }
        //送礼功能
        private void SendGiftButton(GameObject go)
        {
            if (m_showType == FriendPanelShowType.Delete)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90162995);
                return;
            }

            if (m_aFriendInfo != null)
            {
                // The action depends on the panel-wide CurrentFriendType, not this row's m_type.
                // Friend opens the gift dialog with the contact's id and name, Solitude shows a
                // notice, and any other type does nothing.
                if (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType == CLogicSocial.E_FriendType.Friend)
                {
                    CGameMaster.Instance.MoudlePlay.GiftLogic.OpenGiftSendItemsLogic(m_aFriendInfo.RoleId, m_aFriendInfo.Name);
                }
                else if (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType == CLogicSocial.E_FriendType.Solitude)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190104), spriteId: 0);
                }
            }
            // As in AddStrangerButton, every click outside Delete mode ends by calling the owner
            // callback.
            if (RemoveChatAttachment != null)
            {
                RemoveChatAttachment(go);
            }
        }

        //设置开关
        public void SetSelect(bool isShow)
        {
            // Selection is drawn only by setting the active sprite's alpha to 1 or 0. Selecting
            // also re-checks the mate background; deselecting leaves that background as it is.
            if (this.theToggle != null)
            {
                if (isShow)
                {
                    this.theToggle.activeSprite.alpha = 1;
                    if (m_aFriendInfo != null)
                    {
                        ToolsForUI.FastSetActive(MateBgObj, CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.IsMyMate(m_aFriendInfo.RoleId));
                    }
                }
                else
                    this.theToggle.activeSprite.alpha = 0;
            }
        }

        //刷新好友度,下限值为　0 即为陌生人
        public void RefreshTheFriendShip(int _friendShipValue)
        {
            //好友界面
            if (this.m_type == theFriendItemType.theFriend)
            {
                // Favor of 0 or below shows the stranger text and returns early, so FriendShipData
                // is queried only with positive values.
                if (_friendShipValue <= 0)
                {
                    if (this.the_friend_ship != null)
                    {
                        this.the_friend_ship.text = CTools.GetTextByStrID(90090909);//陌生人
                    }
                    return;
                }

                string info = null;
                string infoPath = null;
                int infoFriendship = 0;

                //获得好友信息
                FriendShipData.GetTheFriendShipInfo(_friendShipValue, ref info, ref infoPath, ref infoFriendship);
                // GetTheFriendShipInfo fills info through ref. If info stays null, SetUIlabel
                // leaves the label's previous text.
                this.SetUIlabel(the_friend_ship, info);
            }
            else if (this.m_type == theFriendItemType.theEnemy)
            {
                // Enemy rows show the raw value formatted into localized text. Delegation rows get
                // their label from InitTheDelegateItem instead.
                this.SetUIlabel(this.the_friend_ship, CTools.GetTextByStrID(90098121, _friendShipValue));
            }

        }

        //复位
        public void RevertItem()
        {

        }

        #endregion

        //初始化一个朋友item
        private void InitTheFriendItem(FriendInfo aFriendInfo)
        {
            // With null data, the per-field setup is skipped, but the friendship text (with favor
            // 0), the table layout, the info position and the delete toggle below still run.
            if (aFriendInfo != null)
            {
                //是否在线
                CTools.SetActive(thePkLevel_Icon, aFriendInfo.Level >= GameConfigData.Get().player_max_level);
                CTools.SetActive(NotOnLine_obj, !aFriendInfo.IsOnline);
                // The unread count comes from the recent-contacts list, matched by RoleId. If
                // m_RecentFriendInfo is null, the red point keeps whatever state it had.
                if (CGameMaster.Instance.MoudlePlay.SocialLogic.m_RecentFriendInfo != null)
                {
                    FriendInfo info = CGameMaster.Instance.MoudlePlay.SocialLogic.m_RecentFriendInfo.Find(p => p.RoleId == aFriendInfo.RoleId);
                    if (info != null) // 在最近联系人中找到了查找着
                    {
                        int iRedkeyNum = info.PrivateMsgRedKey;
                        if (iRedkeyNum > 0)
                        {
                            CTools.SetActive(theRedPoint, true);
                            if (theRedPoint_num != null)
                            {
                                theRedPoint_num.text = iRedkeyNum.ToString();
                            }
                        }
                        else
                        {
                            CTools.SetActive(theRedPoint, false);
                        }
                    }
                    else
                    {
                        CTools.SetActive(theRedPoint, false);
                    }

                }

                //头像
                if (this.headIcon != null && aFriendInfo.RoleId == const_RoboFriendId)
                {
                    // The robot contact gets a fixed head icon instead of the career lookup, and
                    // it is grayed when offline, like player heads.
                    SetUISprite(this.headIcon, 91203504);
                    headIcon.gray = !aFriendInfo.IsOnline;
                }
                else if (AData<RoleBase>.Dict.ContainsKey(aFriendInfo.Career))
                {
                    RoleBase aRoleBase = null;
                    // A Career missing from RoleBase leaves the head icon unchanged from its
                    // previous contact.
                    if (AData<RoleBase>.Dict.TryGetValue(aFriendInfo.Career, out aRoleBase))
                    {
                        this.SetUISprite(this.headIcon, aRoleBase.GetHeadIconBySex((E_Sex)aFriendInfo.Sex));
                        if (this.headIcon != null)
                        {
                            this.headIcon.gray = !aFriendInfo.IsOnline;
                        }

                    }

                }
                //等级
                if (aFriendInfo.Level >= GameConfigData.Get().player_max_level)
                {
                    // This uses the same threshold as the peak-level icon: at or above
                    // player_max_level, Peaklevel is shown instead of Level. For example, with a
                    // maximum of 100, a Level 100 player shows Peaklevel.
                    SetUIlabel(level_Label, aFriendInfo.Peaklevel.ToString());
                }
                else
                {
                    SetUIlabel(level_Label, aFriendInfo.Level.ToString());
                }

                //名字
                SetUIlabel(this.theName_label, aFriendInfo.Name);
                //性别
                if (this.theSex != null)
                {
                    // The sex icon is re-enabled on each setup. A Sex of 0 selects one icon and
                    // any other value selects the second.
                    ToolsForUI.FastSetActive(this.theSex, true);
                }
                if (aFriendInfo.Sex == 0)
                {
                    SetUISprite(this.theSex, 91202386);
                }
                else
                {
                    SetUISprite(this.theSex, 91202387);
                }

                //调整性别标示的位置                                                            坐标的移动的距离(非全部)
                if (this.theSex != null && this.theName_label != null)
                {
                    // The sex icon is placed at the name label's x plus its width plus 20, on the
                    // label's y and z. For example, a label at x 10 with width 80 puts the icon at
                    // x 110.
                    this.theSex.transform.localPosition = new Vector3(this.theName_label.width + this.theName_label.transform.localPosition.x + 20,
                                                             this.theName_label.transform.localPosition.y,
                                                             this.theName_label.transform.localPosition.z);
                }

                //头衔
                if (this.theCampIcon != null)
                {
                    ToolsForUI.FastSetActive(this.theCampIcon, true);
                }
                // The honor icon is shown first, then hidden again if SetHonorIconByID reports
                // failure for this honor level and career. It reads m_aFriendInfo, so SetData must
                // assign that field before this runs.
                if (!this.SetHonorIconByID(this.theCampIcon, m_aFriendInfo.nHonorLevel, m_aFriendInfo.Career))
                {
                    if (this.theCampIcon != null)
                    {
                        ToolsForUI.FastSetActive(this.theCampIcon, false);
                    }
                }
                if (m_spVip != null)
                {
                    // VipData turns the VIP level into an icon id; an id of 0 or below means no
                    // badge.
                    int viplv = VipData.GetIconIdByVipLv(m_aFriendInfo.Viplevel);
                    if (viplv > 0)
                    {
                        m_spVip.gameObject.SetActive(true);
                        SetIcon(m_spVip, viplv);
                    }
                    else
                    {
                        m_spVip.gameObject.SetActive(false);
                    }
                }
            }
            //好友度
            this.RefreshTheFriendShip(aFriendInfo != null ? aFriendInfo.nFavor : 0);
            if (this.theName_Sex_tabel != null)
            {
                // Reposition re-lays out the name/sex table after the label text and icon position
                // changed.
                this.theName_Sex_tabel.Reposition();
            }


            // isNormal is true in Normal mode and also for the robot contact, so the robot row
            // never uses the delete layout or shows the checkbox. For example, Delete mode with
            // RoleId 110 still counts as normal.
            bool isNormal = (m_showType == FriendPanelShowType.Normal || (aFriendInfo != null && aFriendInfo.RoleId == const_RoboFriendId));

            if (m_traInfoRoot != null)
            {
                //根据情况设置
                m_traInfoRoot.localPosition = isNormal ? m_vNormal : m_vDelete;
            }

            //设置Toggle
            if (m_uiDeleteToggle != null)
            {
                CommonDesigner.SetObjectVisable(m_uiDeleteToggle, !isNormal);

                //批量删除模式下
                if (isNormal == false && aFriendInfo != null)
                {
                    // The toggle is restored from the contact's stored bIsSelectDelete, so a
                    // rebuilt row keeps its selection. OnClickDeleteToggle writes that value back.
                    m_uiDeleteToggle.Set(m_aFriendInfo.bIsSelectDelete);
                }
            }
        }

        //初始化一个Npc item
        private void InitTheDelegateItem(CConsignerInfo m_aConsignerInfo)
        {
            // Null consigner data leaves every widget as it was.
            if (m_aConsignerInfo != null)
            {
                // The offline marker is always hidden for NPC rows.
                if (this.NotOnLine_obj != null)
                {
                    //NPC是否在线 好感度是否提示界面
                    this.NotOnLine_obj.SetActive(false);
                }
                //npc id
                NpcData aNpcData = null;
                // An NPC id missing from NpcData keeps the previous head, level, name and red
                // point.
                if (AData<NpcData>.Dict.TryGetValue(m_aConsignerInfo.nNpcId, out aNpcData))
                {
                    this.SetNpcInfo(aNpcData);
                }
                if (this.theName_Sex_tabel != null)
                {
                    this.theName_Sex_tabel.Reposition();
                }
                // Only the consigner is passed, so a name is produced only when CurrentFriendType
                // is Manipulator. Friend type returns null, which leaves the label unchanged, and
                // other types return an empty string, which clears it.
                this.SetUIlabel(this.the_friend_ship, this.GetCurrentRelationName(m_aConsignerInfo));

            }
        }

        //设置NPC的相关信息
        private void SetNpcInfo(NpcData aNpcData)
        {
            //头像
            this.SetUISprite(this.headIcon, aNpcData.npc_icon);
            if (this.headIcon != null)
            {
                // NPC heads are never grayed, unlike offline player heads.
                this.headIcon.gray = false;
            }

            //等级
            this.SetUIlabel(this.level_Label, aNpcData.npc_level.ToString());

            //名字
            this.SetUIlabel(this.theName_label, aNpcData.name);

            //头衔
            if (this.theCampIcon != null)
            {
                ToolsForUI.FastSetActive(this.theCampIcon, false);
            }


            //性别
            if (this.theSex != null)
            {
                ToolsForUI.FastSetActive(this.theSex, true);
            }
            if (aNpcData.sex_id == 1)
            {
                // sex_id 1 and 2 select the two sex icons. Any other value keeps the icon visible
                // with whatever sprite it already had.
                this.SetUISprite(this.theSex, 91202386);

            }
            else if (aNpcData.sex_id == 2)
            {
                this.SetUISprite(this.theSex, 91202387);

            }
            else
            {
            }

            //调整性别标示的位置                                                            坐标的移动的距离(非全部)
            if (this.theSex != null && this.theName_label != null)
            {
                this.theSex.transform.localPosition = new Vector3(this.theName_label.width + this.theName_label.transform.localPosition.x + 20,
                                                         this.theName_label.transform.localPosition.y,
                                                         this.theName_label.transform.localPosition.z);
            }

            //是否需要红点
            int iNum = CGameMaster.Instance.MoudlePlay.LogicTask.GetNoReceiveTaskCountByNpcId(this.m_aConsignerInfo.nNpcId);
            // Counts tasks from this NPC that have not been received yet. It reads the field
            // m_aConsignerInfo, which SetData assigns before InitTheDelegateItem runs.
            if (theRedPoint != null)
            {
                this.theRedPoint.SetActive(iNum > 0 ? true : false);
            }
            if (this.theRedPoint_num != null)
            {
                // The count text is written even when it is zero, but the red point is hidden in
                // that case.
                this.theRedPoint_num.text = iNum.ToString();
            }

        }

        /// <summary>
        /// Finds the relationship tier for a favor value. At the top tier, it returns the previous
        /// tier's name by looking up nMinFavor - 1. For example, if the top tier starts at 1000 and
        /// the value is 1200, the name of the tier containing 999 is returned.
        /// </summary>
        private string GetCurrentRelationName(CConsignerInfo m_aConsignerInfo = null, FriendInfo m_aFriendInfo = null)
        {

            string reSult = string.Empty;
            bool isMaxLevel = false;
            Relationship _curRelationShip = null;

            //取得好友关系
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType == CLogicSocial.E_FriendType.Manipulator)
            {
                // Manipulator type needs consigner data and Friend type needs friend data; when
                // either is missing, the result is null. Any other type returns an empty string.
                if (m_aConsignerInfo == null)
                {
                    return null;
                }

                NpcData mNpcData = null;
                if (AData<NpcData>.Dict.TryGetValue(m_aConsignerInfo.nNpcId, out mNpcData))
                {
                    // NPC tiers come from each NPC's own relationship group, keyed by
                    // nFriendPoint.
                    _curRelationShip = mNpcData.aRelationshipGroup.GetCurrentRelationship(m_aConsignerInfo.nFriendPoint);
                    isMaxLevel = mNpcData.aRelationshipGroup.IsMaxLevel(m_aConsignerInfo.nFriendPoint);
                    reSult = _curRelationShip.strName;
                    if (isMaxLevel)
                    {
                        reSult = mNpcData.aRelationshipGroup.GetCurrentRelationship(_curRelationShip.nMinFavor - 1).strName;
                    }
                }
            }
            else if (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType == CLogicSocial.E_FriendType.Friend)
            {
                if (m_aFriendInfo == null)
                {
                    return null;
                }
                // Player tiers come from the global relationship group in GameConfigData, keyed by
                // nFavor, with the same top-tier rule as the NPC path.
                _curRelationShip = GameConfigData.Get().aRelationshipGroup.GetCurrentRelationship(m_aFriendInfo.nFavor);
                isMaxLevel = GameConfigData.Get().aRelationshipGroup.IsMaxLevel(m_aFriendInfo.nFavor);
                reSult = _curRelationShip.strName;
                if (isMaxLevel)
                {
                    reSult = GameConfigData.Get().aRelationshipGroup.GetCurrentRelationship(_curRelationShip.nMinFavor - 1).strName;
                }
            }

            return reSult;
        }

        void SetupMateState()
        {
            // All four favor and mate widgets are hidden first, so enemy and delegation rows, and
            // friend rows without data, show none of them.
            ToolsForUI.FastSetActive(FavorBtn, false);
            ToolsForUI.FastSetActive(CancelFavorBtn, false);
            ToolsForUI.FastSetActive(BothFavorMark, false);
            ToolsForUI.FastSetActive(MateBgObj, false);
            if (m_type == theFriendItemType.theFriend)
            {
                if (m_aFriendInfo != null)
                {
                    // Runs the handler once now to set the initial button state, before
                    // subscribing it for later changes.
                    RefreshFavorState(m_aFriendInfo.RoleId, CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltSerectMyFavor.Contains(m_aFriendInfo.RoleId));
                    // Removing each handler before adding it keeps at most one subscription per
                    // handler when SetData is called again on the same row. Release removes them.
                    CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventOnFavorPlayer -= this.RefreshFavorState;
                    CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventOnFavorPlayer += this.RefreshFavorState;

                    CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventRefreshMySercetLoveList -= this.RefreshBothFavor;
                    CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventRefreshMySercetLoveList += this.RefreshBothFavor;

                    CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventRefreshMateState -= this.RefreshMateState;
                    CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventRefreshMateState += this.RefreshMateState;
                }
            }

        }

        #region  工具类方法


        //设置一个UilaBel的文字_Msg 设置进去的文本就显示 
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            // A null label or null text leaves the UI untouched, while an empty string does clear
            // the label.
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
                else
                {
                }
            }
            else
            {
            }

        }

        //设置一个UiSprite的图片为sourceID_
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                // The entry is read through the indexer. A found entry with a null SourcePath
                // leaves the sprite unchanged.
                if (AData<SourceData>.Dict[sourceID] != null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }

        private void SetUISprite(UISprite m_sprite, SourceData source)
        {
            if (m_sprite != null)
            {
                // A null source or null sprite is ignored, so the sprite keeps its previous image.
                if (source != null)
                {
                    SetIcon(m_sprite, source.SourcePath);
                }
            }
            else
            {
            }
        }

        //用路径设置
        private void SetUISprite(UISprite m_sprite, string path)
        {
            // A null sprite or path is ignored.
            if (m_sprite != null && path != null)
            {
                SetIcon(m_sprite, path);
            }
        }

        //设置一个UiTexture的图片为sourceID_
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData aSourceData = null;
            // An id missing from SourceData leaves the texture unchanged.
            if (AData<SourceData>.Dict.TryGetValue(soureID, out aSourceData))
            {
                this.SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
            }
            else
            {
            }
        }




        #endregion

        //----------------------------------------------------显示相关---------------------------------
        #region  显示相关

        //点击了Item后的回调         委托机器人Id = 110
        [BomberUiMethodEditor]
        private void OnClickTheItem()
        {
            // A row click dispatches on m_type to one of three owner callbacks. Unlike the
            // buttons, it is not blocked in Delete mode.
            if (this.m_type == theFriendItemType.theFriend)
            {
                if (this.ShowMyFriendInfo != null)
                {
                    this.ShowMyFriendInfo(this.m_aFriendInfo);
                }
            }
            else if (this.m_type == theFriendItemType.theDelegation)
            {
                if (this.ShowTheNpcInfo != null)
                {
                    this.ShowTheNpcInfo(this.m_aConsignerInfo);
                }
            }
            else if (this.m_type == theFriendItemType.theEnemy)
            {
                if (this.ShowEnemyInfo != null)
                {
                    this.ShowEnemyInfo(this.m_aFriendInfo);
                }
            }
        }

        //点击了Item后的回调         委托机器人Id = 110
        [BomberUiMethodEditor]
        private void OnClickTheHeaIcon()
        {
            // Head clicks are blocked in Delete mode. Enemy rows have no head-click callback, so
            // their head clicks do nothing.
            if (m_showType == FriendPanelShowType.Delete)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90162995);
                return;
            }

            if (this.m_type == theFriendItemType.theFriend)
            {
                if (this.ClickTheHeadIcon != null)
                {
                    this.ClickTheHeadIcon(this.m_aFriendInfo);
                }
            }
            else if (this.m_type == theFriendItemType.theDelegation)
            {
                if (this.ClickTheNpcInfo != null)
                {
                    this.ClickTheNpcInfo(this.m_aConsignerInfo);
                }
            }
        }

        //点击了toggle
        void OnClickDeleteToggle(GameObject go)
        {
            // Copies the toggle's value into the contact's bIsSelectDelete, the same field
            // InitTheFriendItem reads when the row is rebuilt.
            if (m_aFriendInfo != null && m_uiDeleteToggle != null)
            {
                m_aFriendInfo.bIsSelectDelete = m_uiDeleteToggle.value;
            }
        }


        #endregion

    }
}
