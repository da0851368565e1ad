/*
 * Drives one card in the marriage screens, showing either an empty add slot or one player taken
 * from the friend list or from a received express application. SetData fills the card through
 * InitTheFriendItem, which draws the head, level, name, sex and honor icons and then calls
 * ShowOperateBtn. ShowOperateBtn picks the button group for the current LoveItemShowType and reads
 * membership lists on MarryLogic to decide the hearts, the express and gift buttons and the
 * countdown. Express-result and favor-change events redraw the card only when they name its role
 * id, and Release unsubscribes them. Once a countdown start is stored, Update refreshes the
 * remaining-time label every ten seconds until the window ends, then drops the application or
 * calls AskForCanExpressList.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteCommon;
    using LiteExtra;
    using message;
    using System;
    using UnityEngine;

    /// <summary>
    /// A card holds one player at a time from one of two sources, friendinfo or applyinfo; handlers
    /// that need a role id check friendinfo first and fall back to applyinfo.
    /// </summary>
    public class UiMarriageLoveItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("添加用的空面板节点")]
        private GameObject AddEmptyRoot;
        [SerializeField, Header("添加用加号按钮")]
        private GameObject AddPlusBtn;
        [SerializeField, Header("头像")]
        private RenlabexUISprite headIcon;
        [SerializeField, Header("暗恋界面按钮节点")]
        private GameObject SecretOperateRoot;
        [SerializeField, Header("找情侣按钮节点")]
        private GameObject FindLoveOperateRoot;
        [SerializeField, Header("可交往按钮节点")]
        private GameObject ExpressOperateRoot;
        [SerializeField, Header("正常有内容的节点")]
        private GameObject ContentRoot;
        [SerializeField, Header("头衔")]
        private UISprite theCampIcon;
        [SerializeField, Header("名字")]
        private UILabel theName_label;
        [SerializeField, Header("性别")]
        private UISprite theSex;
        [SerializeField, Header("等级")]
        private UILabel level_Label;
        [SerializeField, Header("离线提示")]
        private GameObject NotOnLine_obj;
        [SerializeField, Header("名字和性别Tabel")]
        private UITable theName_Sex_tabel;
        [SerializeField, Header("好友度显示")]
        private UILabel the_friend_ship;
        [SerializeField, Header("巅峰等级图标")]
        private GameObject thePkLevel_Icon;
        /// <summary>
        /// Used both as the gift click target wired in SetData and as a button whose visibility
        /// ShowOperateBtn decides for find-mate cards.
        /// </summary>
        [SerializeField, Header("送礼物")]
        private GameObject SendGift;
        [SerializeField, Header("暗恋列表-单心暗恋按钮-可点击")]
        private GameObject SingeHeartFavorObj;
        [SerializeField, Header("暗恋列表-头像处的双心")]
        private GameObject DoubleHeartFavorObj;
        [SerializeField, Header("操作处的-双心标志")]
        private GameObject BothFavorObj;
        [SerializeField, Header("操作处的-单心标志")]
        private GameObject MyFavorObj;
        [SerializeField, Header("操作按钮-删除")]
        private GameObject DeleteObj;
        [SerializeField, Header("操作按钮-查看")]
        private GameObject ViewObj;
        [SerializeField, Header("操作按钮-求交往")]
        private GameObject ExpressObj;
        [SerializeField, Header("操作按钮-已交往")]
        private GameObject HadExpressedObj;
        [SerializeField, Header("一句话的提示")]
        private UILabel DesLabel;
        [SerializeField, Header("有效期根节点")]
        private GameObject TimeCDRoot;
        [SerializeField, Header("有效期")]
        private UILabel TimeCDLabel;
        /// <summary>
        /// Set by ShowOperateBtn from the online list that matches the show type and read by
        /// RefreshOnline; if the show type matches no branch it keeps its previous value.
        /// </summary>
        private bool bOnline;
        /// <summary>
        /// Chooses which operate group ShowOperateBtn shows and what an expired countdown does;
        /// both SetData overloads set it before anything is drawn.
        /// </summary>
        private LoveItemShowType curShowType;
        /// <summary>
        /// Seconds gathered by Update since the last timed refresh; reset to zero when a countdown
        /// ends and when the card is released.
        /// </summary>
        private float fCDTime;
        /// <summary>
        /// Friend-list entry for the role given to the role-id SetData; null for application cards
        /// and when the id is not in the friend list.
        /// </summary>
        private FriendInfo friendinfo;
        /// <summary>
        /// Countdown start in the millisecond form read by CTools.ConvertIntMsDateTime; any value
        /// above zero keeps Update polling, and zero stops it.
        /// </summary>
        private long lApplyTime;
        /// <summary>
        /// Received application shown by the second SetData overload; friend-only actions such as
        /// gifting and expressing check friendinfo and do nothing for it.
        /// </summary>
        private MarryApplyInfo applyinfo;

        /// <summary>
        /// Invoked when a countdown on an express-to-me card runs out, after its entry has been
        /// removed from ltRecieveExpressInfo, so the owner can rebuild its list.
        /// </summary>
        public Action EventTimeEnd;

        /// <summary>
        /// Clears the callback, the express-result and favor subscriptions and the cached data so a
        /// pooled card does not react to or show an earlier player.
        /// </summary>
        public override void Release()
        {
            this.EventTimeEnd = null;
            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventExpressResultNotify -= new Action<int, bool>(this.RefreshOperateBtn);
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeFavor -= new Action<int, int>(this.OnChangeFavorValue);
            this.friendinfo = null;
            this.applyinfo = null;
            this.lApplyTime = 0L;
            this.fCDTime = 0f;
            base.Release();
        }

        /// <summary>
        /// Fills the card for a role id: zero or a negative id shows the add slot, whose plus
        /// button opens the friend window, and a positive id looks the player up in the friend
        /// list. If the id is not found, friendinfo is null and InitTheFriendItem draws nothing, so
        /// the content root stays visible with whatever it showed before. The favor subscription is
        /// made in both cases.
        /// </summary>
        public void SetData(int _Roleid, LoveItemShowType _ShowType)
        {
            this.curShowType = _ShowType;
            // The one-line hint is hidden first; only ShowOperateBtn turns it back on, and only
            // when a dated message applies.
            ToolsForUI.FastSetActive(this.DesLabel, false);
            ToolsForUI.FastSetActive(this.AddEmptyRoot, _Roleid <= 0);
            ToolsForUI.FastSetActive(this.ContentRoot, _Roleid > 0);
            if (_Roleid > 0)
            {
                if (this.SendGift != null)
                {
                    // Assigning onClick replaces any earlier handler, so repeated calls do not
                    // stack gift clicks.
                    UIEventListener.Get(this.SendGift).onClick = new UIEventListener.VoidDelegate(this.SendGiftButton);
                }
                ToolsForUI.AddClickEvent(this.headIcon, new UIEventListener.VoidDelegate(this.ClickHeadIcon));
                // The friend list is reached through MarryLogic.m_iMoudlePlay, and the first entry
                // whose RoleId matches is used.
                this.friendinfo = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.m_iMoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == _Roleid);
                this.InitTheFriendItem(this.friendinfo);
                // Removing before adding keeps exactly one express-result handler when SetData is
                // called again; Release undoes it.
                CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventExpressResultNotify -= new Action<int, bool>(this.RefreshOperateBtn);
                CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventExpressResultNotify += new Action<int, bool>(this.RefreshOperateBtn);
            }
            else
            {
                ToolsForUI.AddClickEvent(this.AddPlusBtn, new UIEventListener.VoidDelegate(this.ClickAddPlusBtn));
            }
            // The favor handler is detached and re-attached the same way, so even an empty card
            // holds exactly one subscription until Release.
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeFavor -= new Action<int, int>(this.OnChangeFavorValue);
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeFavor += new Action<int, int>(this.OnChangeFavorValue);
        }

        /// <summary>
        /// Fills the card from a received application, so the content root is always shown.
        /// applyinfo must be assigned before InitTheFriendItem runs, because that method reads
        /// this.applyinfo for its favor lookup. friendinfo is not touched here, so a pooled card
        /// depends on Release having cleared it; otherwise handlers would still prefer the old
        /// friend.
        /// </summary>
        public void SetData(MarryApplyInfo _applyinfo, LoveItemShowType _ShowType)
        {
            this.curShowType = _ShowType;
            ToolsForUI.FastSetActive(this.DesLabel, false);
            ToolsForUI.FastSetActive(this.AddEmptyRoot, false);
            ToolsForUI.FastSetActive(this.ContentRoot, true);
            ToolsForUI.AddClickEvent(this.headIcon, new UIEventListener.VoidDelegate(this.ClickHeadIcon));
            this.applyinfo = _applyinfo;
            this.InitTheFriendItem(_applyinfo);
            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventExpressResultNotify -= new Action<int, bool>(this.RefreshOperateBtn);
            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventExpressResultNotify += new Action<int, bool>(this.RefreshOperateBtn);
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeFavor -= new Action<int, int>(this.OnChangeFavorValue);
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeFavor += new Action<int, int>(this.OnChangeFavorValue);
        }

        /// <summary>
        /// Favor changes arrive for every role; only a change for this card's friend or applicant
        /// rewrites the favor label, using the value carried by the event.
        /// </summary>
        private void OnChangeFavorValue(int _roleid, int _favorvalue)
        {
            if ((this.friendinfo != null) && (this.friendinfo.RoleId == _roleid))
            {
                this.RefreshTheFriendShip(_favorvalue);
            }
            else if ((this.applyinfo != null) && (this.applyinfo.basicInfo.roleId == _roleid))
            {
                this.RefreshTheFriendShip(_favorvalue);
            }
        }

        /// <summary>
        /// Draws the fixed parts of a friend card. Reaching player_max_level switches both the
        /// peak-level icon and the level label: with a max level of 100, a friend at level 100
        /// shows Peaklevel and one at 99 shows Level. The head icon is set only when the career has
        /// a RoleBase entry, so an unknown career keeps the previous head.
        /// </summary>
        private void InitTheFriendItem(FriendInfo _info)
        {
            if (_info != null)
            {
                CTools.SetActive(this.thePkLevel_Icon, _info.Level >= GameConfigData.Get().player_max_level);
                if (AData<RoleBase>.Dict.ContainsKey(_info.Career))
                {
                    RoleBase source = null;
                    if (AData<RoleBase>.Dict.TryGetValue(_info.Career, out source))
                    {
                        this.SetUISprite(this.headIcon, source.GetHeadIconBySex((E_Sex)_info.Sex));
                    }
                }
                if (_info.Level >= GameConfigData.Get().player_max_level)
                {
                    this.SetUIlabel(this.level_Label, _info.Peaklevel.ToString());
                }
                else
                {
                    this.SetUIlabel(this.level_Label, _info.Level.ToString());
                }
                this.SetUIlabel(this.theName_label, _info.Name);
                if (this.theSex != null)
                {
                    ToolsForUI.FastSetActive(this.theSex, true);
                }
                // Sex 0 picks the first sprite id, and every other value picks the second.
                if (_info.Sex == 0)
                {
                    this.SetUISprite(this.theSex, 91202386);
                }
                else
                {
                    this.SetUISprite(this.theSex, 91202387);
                }
                // The honor icon is made visible before SetHonorIconByID and hidden again when
                // that call returns false, so it ends up shown only when an honor icon was set.
                if (this.theCampIcon != null)
                {
                    ToolsForUI.FastSetActive(this.theCampIcon, true);
                }
                if (!this.SetHonorIconByID(this.theCampIcon, _info.nHonorLevel, _info.Career) && (this.theCampIcon != null))
                {
                    ToolsForUI.FastSetActive(this.theCampIcon, false);
                }
                this.RefreshTheFriendShip(_info.nFavor);
                // The table is repositioned after the name and sex change, because their sizes
                // decide the layout.
                if (this.theName_Sex_tabel != null)
                {
                    this.theName_Sex_tabel.Reposition();
                }
                // ShowOperateBtn then decides the buttons, hint and countdown from MarryLogic's
                // lists for this role.
                this.ShowOperateBtn(_info.RoleId);
            }
        }

        /// <summary>
        /// Same drawing as the friend version, taken from the application's basicInfo, with the
        /// honor icon driven by powerRankLevel. The favor value comes from the friend list: the
        /// applicant's nFavor if they are a friend, otherwise 0.
        /// </summary>
        private void InitTheFriendItem(MarryApplyInfo _info)
        {
            if (_info != null)
            {
                CTools.SetActive(this.thePkLevel_Icon, _info.basicInfo.level >= GameConfigData.Get().player_max_level);
                if (AData<RoleBase>.Dict.ContainsKey(_info.basicInfo.career))
                {
                    RoleBase source = null;
                    if (AData<RoleBase>.Dict.TryGetValue(_info.basicInfo.career, out source))
                    {
                        this.SetUISprite(this.headIcon, source.GetHeadIconBySex((E_Sex)_info.basicInfo.sex));
                    }
                }
                if (_info.basicInfo.level >= GameConfigData.Get().player_max_level)
                {
                    this.SetUIlabel(this.level_Label, _info.basicInfo.peaklevel.ToString());
                }
                else
                {
                    this.SetUIlabel(this.level_Label, _info.basicInfo.level.ToString());
                }
                this.SetUIlabel(this.theName_label, _info.basicInfo.name);
                if (this.theSex != null)
                {
                    ToolsForUI.FastSetActive(this.theSex, true);
                }
                if (_info.basicInfo.sex == 0)
                {
                    this.SetUISprite(this.theSex, 91202386);
                }
                else
                {
                    this.SetUISprite(this.theSex, 91202387);
                }
                if (this.theCampIcon != null)
                {
                    ToolsForUI.FastSetActive(this.theCampIcon, true);
                }
                if (!this.SetHonorIconByID(this.theCampIcon, _info.basicInfo.powerRankLevel, _info.basicInfo.career) && (this.theCampIcon != null))
                {
                    ToolsForUI.FastSetActive(this.theCampIcon, false);
                }
                FriendInfo info = CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == this.applyinfo.basicInfo.roleId);
                if (info != null)
                {
                    this.RefreshTheFriendShip(info.nFavor);
                }
                else
                {
                    this.RefreshTheFriendShip(0);
                }
                if (this.theName_Sex_tabel != null)
                {
                    this.theName_Sex_tabel.Reposition();
                }
                this.ShowOperateBtn(_info.basicInfo.roleId);
            }
            else
            {
                // A null application is only logged, and the card keeps its earlier contents.
                BLog.E(this, "DEV:应该是我的好友才对哦");
            }
        }

        /// <summary>
        /// Handler for MarryLogic's express-result event. The success flag is not read; the card
        /// redraws its buttons only when the result names its friend or applicant.
        /// </summary>
        private void RefreshOperateBtn(int _roleid, bool _bOk)
        {
            if ((this.friendinfo != null) && (this.friendinfo.RoleId == _roleid))
            {
                this.ShowOperateBtn(_roleid);
            }
            if ((this.applyinfo != null) && (this.applyinfo.basicInfo.roleId == _roleid))
            {
                this.ShowOperateBtn(_roleid);
            }
        }

        /// <summary>
        /// Builds the action area for one role. The show type turns on at most one of the three
        /// operate roots, both heart markers start hidden, and the role's presence in
        /// ltEnoughtFriendId or ltLessFriendId decides which friend-only buttons may appear. Each
        /// branch sets bOnline from its own online list, and RefreshOnline applies it at the end.
        /// </summary>
        private void ShowOperateBtn(int _roleid)
        {
            ToolsForUI.FastSetActive(this.ExpressOperateRoot, this.curShowType == LoveItemShowType.eExpressToMe);
            ToolsForUI.FastSetActive(this.FindLoveOperateRoot, this.curShowType == LoveItemShowType.eFindMate);
            ToolsForUI.FastSetActive(this.SecretOperateRoot, this.curShowType == LoveItemShowType.eSecrectLove);
            ToolsForUI.FastSetActive(this.BothFavorObj, false);
            ToolsForUI.FastSetActive(this.MyFavorObj, false);
            SimpleFriendData data = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltEnoughtFriendId.Find(p => p.friend == _roleid);
            bool bEnoughFriend = data != null;
            SimpleFriendData data2 = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltLessFriendId.Find(p => p.friend == _roleid);
            bool bLessFriend = data2 != null;
            // Find-mate cards: an unexpressed role in the enough list gets the express button, an
            // unexpressed role in the less list gets the gift button, and an expressed role shows
            // the expressed mark and the countdown root.
            if (this.curShowType == LoveItemShowType.eFindMate)
            {
                this.bOnline = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltFindMateOnlineRole.Contains(_roleid);
                bool bBothFavor = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltFindMateBothFavor.Contains(_roleid);
                bool bMyFavor = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltFindMateMyFavor.Contains(_roleid);
                bool bHadExpressed = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.IsHadExpressed(_roleid);
                ToolsForUI.FastSetActive(this.BothFavorObj, bBothFavor);
                ToolsForUI.FastSetActive(this.MyFavorObj, bMyFavor);
                ToolsForUI.FastSetActive(this.ExpressObj, !bHadExpressed && bEnoughFriend);
                ToolsForUI.FastSetActive(this.SendGift, !bHadExpressed && bLessFriend);
                ToolsForUI.AddClickEvent(this.ExpressObj, new UIEventListener.VoidDelegate(this.OnClickExpress));
                ToolsForUI.FastSetActive(this.HadExpressedObj, bHadExpressed);
                ToolsForUI.FastSetActive(this.TimeCDRoot, bHadExpressed);
                // A countdown starts only when the role is expressed, is in the enough list and
                // has remaining time. Its first label is written at once rather than ten seconds
                // later by Update.
                if ((bHadExpressed && (data != null)) && (data.remainApplyTime > 0L))
                {
                    this.lApplyTime = data.remainApplyTime;
                    this.RefreshCDTime();
                }
                // The dated hint needs both a time above zero and a message id. A both-favor role
                // uses secretLoveTime and a my-favor role uses secretLoveOtherTime, each with a
                // message chosen by the friend's sex being 1 or 0. Any other sex leaves the id at
                // 0, and the hint stays hidden.
                long lFavorTime = 0L;
                int strMsgid = 0;
                if (data != null)
                {
                    if (bBothFavor)
                    {
                        lFavorTime = data.secretLoveTime;
                        if (this.friendinfo.Sex == 1)
                        {
                            strMsgid = 90161559;
                        }
                        else if (this.friendinfo.Sex == 0)
                        {
                            strMsgid = 90161558;
                        }
                    }
                    else if (bMyFavor)
                    {
                        lFavorTime = data.secretLoveOtherTime;
                        if (this.friendinfo.Sex == 1)
                        {
                            strMsgid = 90161561;
                        }
                        else if (this.friendinfo.Sex == 0)
                        {
                            strMsgid = 90161560;
                        }
                    }
                }
                else if (data2 != null)
                {
                    lFavorTime = data2.secretLoveTime;
                }
                if ((lFavorTime > 0L) && (strMsgid > 0))
                {
                    ToolsForUI.FastSetActive(this.DesLabel, true);
                    DateTime time = CTools.ConvertIntMsDateTime(lFavorTime);
                    // The stored millisecond time is shown as a calendar date in yyyy-MM-dd form
                    // inside the chosen message.
                    this.SetUIlabel(this.DesLabel, CTools.GetTextByStrID(strMsgid, new object[] { time.ToString("yyyy-MM-dd") }));
                }
            }
            else if (this.curShowType == LoveItemShowType.eExpressToMe)
            {
                // Express-to-me cards read their online and heart state from the secret-love lists
                // and wire the delete and view buttons; everything after that depends on
                // applyinfo.
                this.bOnline = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltExpressMeOnlineRole.Contains(_roleid);
                bool bBothFavor = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltSerectBothFavorInfo.Contains(_roleid);
                bool bMyFavor = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltSerectMyFavor.Contains(_roleid);
                ToolsForUI.FastSetActive(this.BothFavorObj, bBothFavor);
                ToolsForUI.AddClickEvent(this.DeleteObj, new UIEventListener.VoidDelegate(this.ClickDeleteBtn));
                ToolsForUI.AddClickEvent(this.ViewObj, new UIEventListener.VoidDelegate(this.ClickView));
                // The application time is used twice: as the date in the hint, chosen by sex and
                // heart state as in the find-mate branch, and as the countdown start.
                long lWhenApply = 0L;
                if (this.applyinfo != null)
                {
                    lWhenApply = this.applyinfo.whenApply;
                    int nMsgId = 0;
                    if (bBothFavor)
                    {
                        if (this.applyinfo.basicInfo.sex == 1)
                        {
                            nMsgId = 90161736;
                        }
                        else if (this.applyinfo.basicInfo.sex == 0)
                        {
                            nMsgId = 90161735;
                        }
                    }
                    else if (bMyFavor)
                    {
                        if (this.applyinfo.basicInfo.sex == 1)
                        {
                            nMsgId = 90161738;
                        }
                        else if (this.applyinfo.basicInfo.sex == 0)
                        {
                            nMsgId = 90161737;
                        }
                    }
                    if ((lWhenApply > 0L) && (nMsgId > 0))
                    {
                        ToolsForUI.FastSetActive(this.DesLabel, true);
                        DateTime time2 = CTools.ConvertIntMsDateTime(lWhenApply);
                        this.SetUIlabel(this.DesLabel, CTools.GetTextByStrID(nMsgId, new object[] { time2.ToString("yyyy-MM-dd") }));
                    }
                    // The countdown root is shown for every application, even when whenApply is
                    // zero and no countdown starts.
                    ToolsForUI.FastSetActive(this.TimeCDRoot, true);
                    if ((this.applyinfo != null) && (this.applyinfo.whenApply > 0L))
                    {
                        this.lApplyTime = this.applyinfo.whenApply;
                        this.RefreshCDTime();
                    }
                }
            }
            else if (this.curShowType == LoveItemShowType.eSecrectLove)
            {
                // Secret-love cards show only heart markers. The clickable single heart, which
                // sends SendCancelFoverPlayer, appears when the role is in ltSerectMyFavor, and
                // the double heart appears when it is in ltSerectBothFavorInfo.
                this.bOnline = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltSerectOnlineRole.Contains(_roleid);
                bool bBothFavor = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltSerectBothFavorInfo.Contains(_roleid);
                bool bMyFavor = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltSerectMyFavor.Contains(_roleid);
                ToolsForUI.AddClickEvent(this.SingeHeartFavorObj, new UIEventListener.VoidDelegate(this.OnClickHeart));
                ToolsForUI.FastSetActive(this.SingeHeartFavorObj, bMyFavor);
                ToolsForUI.FastSetActive(this.DoubleHeartFavorObj, bBothFavor);
            }
            this.RefreshOnline();
        }

        /// <summary>
        /// Both the offline marker and the gray head icon follow bOnline.
        /// </summary>
        private void RefreshOnline()
        {
            CTools.SetActive(this.NotOnLine_obj, !this.bOnline);
            if (this.headIcon != null)
            {
                this.headIcon.gray = !this.bOnline;
            }
        }

        /// <summary>
        /// Writes the time left in a window that lasts for_friends_times seconds from lApplyTime,
        /// measured against server time. Time left in hours is the window length in hours minus the
        /// elapsed hours. For an 86400-second window with 20.5 hours elapsed, 24 - 20.5 = 3.5, and
        /// the integer 3 goes into the first message; with 0.75 hours left, 45 goes into the
        /// second. Values are truncated, not rounded.
        /// </summary>
        private void RefreshCDTime()
        {
            if (this.lApplyTime > 0L)
            {
                DateTime time = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                DateTime time2 = CTools.ConvertIntMsDateTime(this.lApplyTime);
                // The comparison includes the end instant, so a window that ends exactly now still
                // takes this branch and shows 0 in the second message.
                if (time2.AddSeconds((double) MarryConfigData.Get().for_friends_times) >= time)
                {
                    float actualTime = (MarryConfigData.Get().for_friends_times / 3600f) - ((float) (time - time2).TotalHours);
                    string str = string.Empty;
                    if (actualTime >= 1f)
                    {
                        str = CTools.GetTextByStrID(90090410, new object[] { (int) actualTime });
                    }
                    else
                    {
                        float fMinutes = actualTime * 60f;
                        str = CTools.GetTextByStrID(90090411, new object[] { (int) fMinutes });
                    }
                    string content = CTools.GetTextByStrID(90161761, new object[] { str });
                    this.SetUIlabel(this.TimeCDLabel, content);
                }
                else
                {
                    // Past the window, the label gets the countdown message with a fixed zero
                    // value. What follows depends on the show type: an express-to-me card removes
                    // its application from ltRecieveExpressInfo and raises EventTimeEnd, and a
                    // find-mate card calls AskForCanExpressList.
                    this.fCDTime = 0f;
                    string str3 = CTools.GetTextByStrID(90161761, new object[] { "0分钟" });
                    this.SetUIlabel(this.TimeCDLabel, str3);
                    if (this.curShowType == LoveItemShowType.eExpressToMe)
                    {
                        // The role id comes from friendinfo first, then applyinfo. The entry is
                        // removed only if one matches, so a second expiry for the same role
                        // removes nothing.
                        int nRoleId = 0;
                        if (this.friendinfo != null)
                        {
                            nRoleId = this.friendinfo.RoleId;
                        }
                        else if (this.applyinfo != null)
                        {
                            nRoleId = this.applyinfo.basicInfo.roleId;
                        }
                        int index = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltRecieveExpressInfo.FindIndex(p => p.basicInfo.roleId == nRoleId);
                        if (index > -1)
                        {
                            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltRecieveExpressInfo.RemoveAt(index);
                        }
                        if (this.EventTimeEnd != null)
                        {
                            this.EventTimeEnd();
                        }
                    }
                    else if (this.curShowType == LoveItemShowType.eFindMate)
                    {
                        CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.AskForCanExpressList();
                    }
                    // Clearing lApplyTime stops Update from polling, so the expiry steps run once
                    // per countdown.
                    this.lApplyTime = 0L;
                }
            }
        }

        /// <summary>
        /// Public so other code can push a favor value; the number is inserted into the favor
        /// message.
        /// </summary>
        public void RefreshTheFriendShip(int _friendShipValue)
        {
            this.SetUIlabel(this.the_friend_ship, CTools.GetTextByStrID(90161769, new object[] { _friendShipValue }));
        }

        /// <summary>
        /// Runs every frame but refreshes the label only every ten seconds while a countdown is
        /// active. Subtracting 10 instead of zeroing keeps the overshoot: at 9.98 plus a
        /// 0.05-second frame the total is 10.03, so the next frame refreshes and 0.03 carries over.
        /// </summary>
        private void Update()
        {
            if (this.lApplyTime > 0L)
            {
                if (this.fCDTime < 10f)
                {
                    this.fCDTime += Time.deltaTime;
                }
                else
                {
                    this.fCDTime -= 10f;
                    this.RefreshCDTime();
                }
            }
        }

        /// <summary>
        /// A null label or null message leaves the label untouched, so the previous text stays.
        /// </summary>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if ((m_label != null) && (_msg != null))
            {
                m_label.text = _msg;
            }
        }

        /// <summary>
        /// Reads the sprite source by id through the dictionary indexer and applies it only when
        /// the entry and its path are not null.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                SourceData source = AData<SourceData>.Dict[sourceID];
                if ((source != null) && (source.SourcePath != null))
                {
                    this.SetIcon(m_sprite, source.SourcePath, null, false);
                }
            }
        }

        /// <summary>
        /// Applies a ready SourceData's path; a null sprite or source changes nothing.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, SourceData source)
        {
            if ((m_sprite != null) && (source != null))
            {
                this.SetIcon(m_sprite, source.SourcePath, null, false);
            }
        }

        /// <summary>
        /// Applies a sprite path directly; a null sprite or path changes nothing.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, string path)
        {
            if ((m_sprite != null) && (path != null))
            {
                this.SetIcon(m_sprite, path, null, false);
            }
        }

        /// <summary>
        /// An id that is not in SourceData leaves the texture unchanged.
        /// </summary>
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData source;
            if (AData<SourceData>.Dict.TryGetValue(soureID, out source))
            {
                this.SetTexture(m_texture, source);
            }
        }

        /// <summary>
        /// The plus button on an empty slot opens the Marriage_Friend window with zero and empty
        /// arguments.
        /// </summary>
        private void ClickAddPlusBtn(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.m_iMoudlePlay.OpenUiForType(E_UIForType.Marriage_Friend, 0, 0, string.Empty, new object[0]);
        }

        /// <summary>
        /// Gifting needs a friend's id and name; an application card only logs an error.
        /// </summary>
        private void SendGiftButton(GameObject go)
        {
            if (this.friendinfo != null)
            {
                CGameMaster.Instance.MoudlePlay.GiftLogic.OpenGiftSendItemsLogic(this.friendinfo.RoleId, this.friendinfo.Name);
            }
            else
            {
                BLog.E(this, "DEV:不应该出现赠送礼物的按钮");
            }
        }

        /// <summary>
        /// The single heart sends SendCancelFoverPlayer for the friend; application cards do
        /// nothing.
        /// </summary>
        private void OnClickHeart(GameObject go)
        {
            if (this.friendinfo != null)
            {
                CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.SendCancelFoverPlayer(this.friendinfo.RoleId);
            }
        }

        /// <summary>
        /// Sends SendPreExpressToOther with the friend's id and name; this handler is wired only on
        /// find-mate cards.
        /// </summary>
        private void OnClickExpress(GameObject go)
        {
            if (this.friendinfo != null)
            {
                CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.SendPreExpressToOther(this.friendinfo.RoleId, this.friendinfo.Name);
            }
        }

        /// <summary>
        /// Opens the friend menu for the card's player. An applicant known only through basicInfo
        /// is wrapped in a new FriendInfo built from a FriendData with the id, career, home, level,
        /// name, peak level, power and sex copied over; other FriendData fields keep their
        /// defaults.
        /// </summary>
        private void ClickHeadIcon(GameObject go)
        {
            if (this.friendinfo != null)
            {
                CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.OpenTheFriendMenuBtn(this.friendinfo);
            }
            else if (this.applyinfo != null)
            {
                CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.OpenTheFriendMenuBtn(new FriendInfo(new FriendData { 
                    roleId = this.applyinfo.basicInfo.roleId,
                    career = this.applyinfo.basicInfo.career,
                    homeId = this.applyinfo.basicInfo.homeId,
                    homeName = this.applyinfo.basicInfo.homeName,
                    level = this.applyinfo.basicInfo.level,
                    name = this.applyinfo.basicInfo.name,
                    peaklevel = this.applyinfo.basicInfo.peaklevel,
                    power = this.applyinfo.basicInfo.power,
                    sex = this.applyinfo.basicInfo.sex
                }));
            }
        }

        /// <summary>
        /// roleid comes from friendinfo or applyinfo and is captured by the confirm lambda, so the
        /// request uses the id read at click time. With no player, roleid stays 0 and no box opens.
        /// Confirming sends SendExpressMeLetterOperate with operation code 1.
        /// </summary>
        private void ClickDeleteBtn(GameObject go)
        {
            int roleid = 0;
            if (this.friendinfo != null)
            {
                roleid = this.friendinfo.RoleId;
            }
            else if (this.applyinfo != null)
            {
                roleid = this.applyinfo.basicInfo.roleId;
            }
            if (roleid > 0)
            {
                UiMessageBoxLogic logic = new UiMessageBoxLogic();
                UiMessageBoxLogic.DelegateBtnCallBack cb = () => CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.SendExpressMeLetterOperate(roleid, 1);
                logic.OpenAskBox(CTools.GetTextByStrID(90161811), cb, string.Empty);
            }
        }

        /// <summary>
        /// Finds the card's application in ltRecieveExpressInfo by role id and opens the
        /// express-to-me window with it. A miss is only logged, and the lookup result is passed on
        /// either way.
        /// </summary>
        private void ClickView(GameObject go)
        {
            int roleid = 0;
            if (this.friendinfo != null)
            {
                roleid = this.friendinfo.RoleId;
            }
            else if (this.applyinfo != null)
            {
                roleid = this.applyinfo.basicInfo.roleId;
            }
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltRecieveExpressInfo != null)
            {
                MarryApplyInfo applyinfo = CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ltRecieveExpressInfo.Find(p => p.basicInfo.roleId == roleid);
                if (applyinfo == null)
                {
                    BLog.E(this, "DEV:找不到对应的信息");
                }
                CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.OpenExpressToMeEffectWindow(applyinfo);
            }
        }
    }
}
