/*
 * Client side of the partner feature: it sends marriage and courtship requests through ATPackage
 * on the module's NetGame connection and keeps the replies as local state. That state covers my
 * crush list, mutual crushes, letters received, the find-partner candidate lists, the partner
 * snapshot in MyMate and the badge counters. Create must run first: it registers the reply
 * handlers, subscribes to social, item and coin events, and sends the opening count, list and
 * partner requests. Release removes the same registrations and resets the state. Most public
 * actions only send a request; the matching handler then changes the lists, often asking for a
 * list again so the local copy follows the server's. Changes reach listeners through the public
 * Action fields and reach UI window logic objects that lazy properties create on first read, while
 * Update polls the letter count every 30 seconds.
 */
using System;
using System.Collections.Generic;
using message;
using RENLABEX.Engine;
using RENLABEX.Net;
using LiteCommon;
using RENLABEX.SDK;
using RENLABEX.Ui;
using LiteExtra;
using RENLABEX.Data;
using Object = UnityEngine.Object;

namespace RENLABEX.Game
{
    /// <summary>
    /// Owns the partner state for the module passed to the constructor. Nothing works until Create
    /// has run, because until then no reply handler is registered and every list stays empty. Most
    /// requests go through the module's Master.NetGame connection, and most notices and badges go
    /// through the same module.
    /// </summary>
    public class CMarriageLogic
    {
        //结婚系统的主角用来拷贝的原ID
        private int MainSpriteId = 0;
        //结婚系统的副角用来拷贝的原ID
        private int ViceSpriteId = 0;
                
        /// <summary>
        /// Set once by the constructor and never replaced. Release reads its SocialLogic, ItemLogic
        /// and UiMainNoticeLogic members, so the module must still exist when Release runs.
        /// </summary>
        public CMoudlePlay m_iMoudlePlay { get; private set; }

        //自己暗恋的角色列表
        public List<int> ltSerectMyFavor = new List<int>();
        //两个表白其中的列表
        public List<int> ltSerectBothFavorInfo = new List<int>();
		// 在线暗恋者列表
		public List<int> ltSerectOnlineRole = new List<int>();
        //已经表白过的角色列表
        public List<int> ltHadExpressed = new List<int>();
        //双向暗恋的列表
        public List<int> ltBothFavorInfo = new List<int>();
        //寻找伴侣我暗恋的队友列表
        public List<int> ltFindMateMyFavor = new List<int>();
        //寻找伴侣 双向暗恋的队友列表
        public List<int> ltFindMateBothFavor = new List<int>();
        //寻找伴侣 在线数据
        public List<int> ltFindMateOnlineRole = new List<int>();
        //刚刚收到的表白信列表，收到就要检测
        public List<MarryApplyInfo> ltRecieveExpressInfo = new List<MarryApplyInfo>();
		// 在线表白者列表
		public List<int> ltExpressMeOnlineRole = new List<int>();



        //可表白的列表
        public List<SimpleFriendData> ltEnoughtFriendId = new List<SimpleFriendData>();
        //不可表白的列表，因为情义值不足
        public List<SimpleFriendData> ltLessFriendId = new List<SimpleFriendData>();



        /// <summary>
        /// Only stores the module. No handler is registered and nothing is sent until Create is
        /// called, so an instance that is constructed but never created ignores all server traffic.
        /// </summary>
        public CMarriageLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// Registers every network handler before the first requests are sent, so the replies to
        /// the three count/list requests below have a handler. Release must unregister the same
        /// set.
        /// </summary>
        public void Create()
        {            
            // Friend removal keeps the crush sets consistent. Material and coin changes trigger a
            // recount of the equipment red dot, since either can change whether an upgrade is
            // affordable.
            m_iMoudlePlay.SocialLogic.EventRemoveFriend += RemoveFriend;
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial += OnUpdateMaterial;
            m_iMoudlePlay.EventCoinNumChanged += UpdateItemMaterial;
            // Each handler is registered by message number and type. Release unregisters the same
            // 24 pairs. A handler added here without a matching line in Release would stay
            // registered after shutdown.
            ATPackage.Instance.RegistResponseCallback<SRspSecretLoveMsg1601>(1601, OnRecieveFavorResult);                        //收到暗恋的表白信息
            ATPackage.Instance.RegistResponseCallback<SRspCancelSecretLoveMsg1603>(1603, OnRecieveCancelFavorResult);      // 收到取消暗恋的结果
            ATPackage.Instance.RegistResponseCallback<SRspContactMsg1605>(1605, OnRecieveExpressToOtherResult);               // 收到表白的结果反馈
            ATPackage.Instance.RegistResponseCallback<SRspContactApplyMsg1607>(1607, OnRecieveExpressMeList);                  // 收到表白我的列表信息
            ATPackage.Instance.RegistResponseCallback<SNoticeNewContactMsg1608>(1608, OnRecieveExpressToMeNotify);               // 收到表白给我的通知
            ATPackage.Instance.RegistResponseCallback<SRspSecretLoveList1610>(1610, OnRecieveMySercetLoveList);              // 收到我暗恋列表的通知
            ATPackage.Instance.RegistResponseCallback<SRspCanContactList1612>(1612, OnRecieveCanExpressLoveList);             // 收到了玩家可表白的通知
            ATPackage.Instance.RegistResponseCallback<SRspMarryMainMsg1619>(1619, OnRecieveMainUIInfo);                       // 收到伴侣照片通知
            ATPackage.Instance.RegistResponseCallback<SRspHandleMarryApply1621>(1621, OnRecieveOtherExpressFeedBack);        // 收到别人对我的表白结果反馈
            ATPackage.Instance.RegistResponseCallback<SRspSecretLoveEachOtherList1615>(1615, OnRecieveBothFavorList);    // 收到双向暗恋列表
            ATPackage.Instance.RegistResponseCallback<SNoticeSecretLoveEachOther1613>(1613, OnRecieveBothFavorNotify);     // 收到双向悲恋通知
            ATPackage.Instance.RegistResponseCallback<SMarryPartMsg1654>(1654, OnRecieveBreakupResult);                            // 收到这就已经分手了
            ATPackage.Instance.RegistResponseCallback<BContactNoticeBroadcast1655>(1655, OnRecieveExpressWorldNotify);  // 收到恋爱世界广播`
            ATPackage.Instance.RegistResponseCallback<SRspSecretLoveEachOtherNum1657>(1657, OnRecieveBothFavorNum);
            ATPackage.Instance.RegistResponseCallback<SRspContactApplyNum1659>(1659, OnRecieveExpressMeNum);
            ATPackage.Instance.RegistResponseCallback<SCheckReqContactValidRsp1678>(1678, OnRecieveCanExpressResult);
            ATPackage.Instance.RegistResponseCallback<SMarryRingState2590>(2590, OnMarryRingState);
            ATPackage.Instance.RegistResponseCallback<SMarrySouvenirWeek2611>(2611, OnMarrySouvenirWeek2611);
            ATPackage.Instance.RegistResponseCallback<SOffLineLoginRingExchangeTips2592>(2592, OnOffLineLoginRingExchangeTips);
            ATPackage.Instance.RegistResponseCallback<SMarry_EquipBox2615>(2615, OnMarryEquipBox); 
            ATPackage.Instance.RegistResponseCallback<SMarryEquipBoxUpdate2616>(2616, OnMarryEquipBoxUpdate);
            ATPackage.Instance.RegistResponseCallback<SMarrySkillInfoMsg2605>(2605,OnSMarrySkillInfoMsg2605);
            ATPackage.Instance.RegistResponseCallback<SUnlockMarrySkillPositionMsg2607>(2607,OnSUnlockMarrySkillPositionMsg2607);
            ATPackage.Instance.RegistResponseCallback<SUseMarrySkillMsg2609>(2609,OnSUseMarrySkillMsg2609);
            // 发送请求己方亲密友好数                 
            CReqSecretLoveEachOtherNum1656 msg = new CReqSecretLoveEachOtherNum1656();
            // The 1657 reply sets HaveBothFavorNum and the mutual-crush badge, so the red dot is
            // right before any window is opened.
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            //发送请求己方邀请我的好友数
            CReqContactApplyNum1658 msg1 = new CReqContactApplyNum1658();
            // The 1659 reply supplies the total and the unread letter counts. Update sends this
            // same request again every 30 seconds.
            ATPackage.Instance.SendToServer(msg1, m_iMoudlePlay.Master.NetGame);
            // Fetches my crush list at start. Its 1610 reply fills ltSerectMyFavor and
            // ltSerectBothFavorInfo, which SendFoverPlayer uses for its limit check and
            // SendCancelFoverPlayer uses for the cost it shows.
            CReqSecretLoveList1609 msg2 = new CReqSecretLoveList1609();
            ATPackage.Instance.SendToServer(msg2, m_iMoudlePlay.Master.NetGame);

            // Lets a friend move from the not-eligible to the eligible find-partner list as soon
            // as favor rises, without waiting for another 1612 list.
            m_iMoudlePlay.SocialLogic.OnChangeFavor += OnChangeFriendFavorValue;
            // MyMate stays null, and IsHaveMate stays false, until the 1619 reply reports a
            // partner.
            AskMainUIInfo();
        }
        /// <summary>
        /// Mirrors Create. ItemLogic is checked for null here because it may already be released
        /// during shutdown. The windows are closed and every list and counter is reset, so state
        /// from one session does not carry into the next.
        /// </summary>
        public void Release()
        {
            // Unsubscribes the four events subscribed in Create. OnChangeFavor is removed here
            // along with EventRemoveFriend, although Create subscribes it last.
            m_iMoudlePlay.SocialLogic.EventRemoveFriend -= RemoveFriend;
            m_iMoudlePlay.SocialLogic.OnChangeFavor -= OnChangeFriendFavorValue;
            
            if (m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateMaterial;    
            }
            
            m_iMoudlePlay.EventCoinNumChanged -= UpdateItemMaterial;
            ATPackage.Instance.UnregistResponseCallBack<SRspSecretLoveMsg1601>(1601, OnRecieveFavorResult);
            ATPackage.Instance.UnregistResponseCallBack<SRspCancelSecretLoveMsg1603>(1603, OnRecieveCancelFavorResult);
            ATPackage.Instance.UnregistResponseCallBack<SRspContactMsg1605>(1605, OnRecieveExpressToOtherResult);
            ATPackage.Instance.UnregistResponseCallBack<SRspContactApplyMsg1607>(1607, OnRecieveExpressMeList);
            ATPackage.Instance.UnregistResponseCallBack<SNoticeNewContactMsg1608>(1608, OnRecieveExpressToMeNotify);
            ATPackage.Instance.UnregistResponseCallBack<SRspSecretLoveList1610>(1610, OnRecieveMySercetLoveList);
            ATPackage.Instance.UnregistResponseCallBack<SRspCanContactList1612>(1612, OnRecieveCanExpressLoveList);
            ATPackage.Instance.UnregistResponseCallBack<SRspMarryMainMsg1619>(1619, OnRecieveMainUIInfo);
            ATPackage.Instance.UnregistResponseCallBack<SRspHandleMarryApply1621>(1621, OnRecieveOtherExpressFeedBack);
            ATPackage.Instance.UnregistResponseCallBack<SRspSecretLoveEachOtherList1615>(1615, OnRecieveBothFavorList);
            ATPackage.Instance.UnregistResponseCallBack<SNoticeSecretLoveEachOther1613>(1613, OnRecieveBothFavorNotify);
            ATPackage.Instance.UnregistResponseCallBack<SMarryPartMsg1654>(1654, OnRecieveBreakupResult);
            ATPackage.Instance.UnregistResponseCallBack<BContactNoticeBroadcast1655>(1655, OnRecieveExpressWorldNotify);
            ATPackage.Instance.UnregistResponseCallBack<SRspSecretLoveEachOtherNum1657>(1657, OnRecieveBothFavorNum);
            ATPackage.Instance.UnregistResponseCallBack<SRspContactApplyNum1659>(1659, OnRecieveExpressMeNum);
            ATPackage.Instance.UnregistResponseCallBack<SCheckReqContactValidRsp1678>(1678, OnRecieveCanExpressResult);
            ATPackage.Instance.UnregistResponseCallBack<SMarryRingState2590>(2590, OnMarryRingState);
            ATPackage.Instance.UnregistResponseCallBack<SMarrySouvenirWeek2611>(2611, OnMarrySouvenirWeek2611);
            ATPackage.Instance.UnregistResponseCallBack<SOffLineLoginRingExchangeTips2592>(2592, OnOffLineLoginRingExchangeTips);
            ATPackage.Instance.UnregistResponseCallBack<SMarry_EquipBox2615>(2615, OnMarryEquipBox);
            ATPackage.Instance.UnregistResponseCallBack<SMarryEquipBoxUpdate2616>(2616, OnMarryEquipBoxUpdate);
            ATPackage.Instance.UnregistResponseCallBack<SMarrySkillInfoMsg2605>(2605,OnSMarrySkillInfoMsg2605);
            ATPackage.Instance.UnregistResponseCallBack<SUnlockMarrySkillPositionMsg2607>(2607,OnSUnlockMarrySkillPositionMsg2607);
            ATPackage.Instance.UnregistResponseCallBack<SUseMarrySkillMsg2609>(2609,OnSUseMarrySkillMsg2609);

            // Window logic objects are closed and set to null. If a lazy property is read again
            // later, it builds a fresh object instead of reusing one from this session.
            if (_mUiMarriageLogic != null)
            {
                this._mUiMarriageLogic.Close();
                _mUiMarriageLogic = null;
            }
            if (_UiExpressToMeListLogic != null)
            {
                this._UiExpressToMeListLogic.Close();
                _UiExpressToMeListLogic = null;
            }
            if (_UiExpressMeLetterLogic != null)
            {
                this._UiExpressMeLetterLogic.Close();
                _UiExpressMeLetterLogic = null;
            }
            if (_UiExpressOtherLetterLogic != null)
            {
                this._UiExpressOtherLetterLogic.Close();
                _UiExpressOtherLetterLogic = null;
            }
            if (mFindMateLogic != null)
            {
                this.mFindMateLogic.Close();
                mFindMateLogic = null;
            }

            // Clearing MyMate makes IsHaveMate and IsMyMate return false until a new 1619 reply
            // arrives.
            if (MyMate != null)
            {
                MyMate = null;
            }
            if (ltRecieveExpressInfo != null)
            {
                ltRecieveExpressInfo.Clear();
            }
            if (ltBothFavorInfo != null)
            {
                ltBothFavorInfo.Clear();
            }
            if (ltSerectMyFavor != null)
            {
                ltSerectMyFavor.Clear();
            }
            if (ltHadExpressed != null)
            {
                ltHadExpressed.Clear();
            }
            if (ltEnoughtFriendId != null)
            {
                ltEnoughtFriendId.Clear();
            }
            if (ltLessFriendId != null)
            {
                ltLessFriendId.Clear();
            }
            // These two lists are cleared without a null check. This class only clears them and
            // adds to them and never assigns a new list.
            ltFindMateMyFavor.Clear();
            ltFindMateBothFavor.Clear();
            //收到的表白信数量
            HaveExpressNoReadMeNum = 0;
            //婚书数量
            HaveExpressMeNum = 0;
            //双向暗恋的数量
            HaveBothFavorNum = 0;
            // Reset to false. No other line in this class assigns this property.
            ShowChangeLetterDesigner = false;
        }

        /// <summary>
        /// 获取主角色身外化身（复制）
        /// </summary>
        public CSpriteModel GetWeddingMainSpriteCopy()
        {
            // Needs both the module and its world. Without either, or without a sprite for the
            // local player, the method returns null and no model is built.
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null)
            {
                // Read again on each call from the current self sprite, so the copy follows
                // whatever sprite id the world reports now.
                MainSpriteId = m_iMoudlePlay.World.Self.SpriteId;
                CSprite cSprite = m_iMoudlePlay.World.GetSprite(this.MainSpriteId);
                if (cSprite != null)
                {
                    // A separate model is built from the live sprite under the name
                    // PlayerWeddingMain and given the live sprite's avatar. This class keeps no
                    // reference to it, so the caller is the only holder of the copy.
                    CSpriteModel newCSpriteModel = new CSpriteModel(cSprite);
                    newCSpriteModel.Create("PlayerWeddingMain", false, 0, true, true);                    
                    CAvatar.ChangeAvatar(newCSpriteModel, cSprite.ModelComponent.Avatar, CAvatar.E_AvatarApplyType.GameScene);
                    return newCSpriteModel;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取副角色身外化身（复制）
        /// </summary>
        public CSpriteModel GetWeddingViceSpriteCopy()
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null)
            {
                // The partner's role id is used as the sprite id. With no partner it is 0, and the
                // method returns a copy only if the world gives a sprite for that id.
                ViceSpriteId = MyMate != null ? MyMate.nRoleId : 0;
                CSprite cSprite = m_iMoudlePlay.World.GetSprite(this.ViceSpriteId);
                if (cSprite != null)
                {
                    // Same steps as the main copy, under the name PlayerWeddingVice. The partner's
                    // sprite must be loaded in the world at call time, or null comes back.
                    CSpriteModel newCSpriteModel = new CSpriteModel(cSprite);
                    newCSpriteModel.Create("PlayerWeddingVice", false, 0, true, true);
                    CAvatar.ChangeAvatar(newCSpriteModel, cSprite.ModelComponent.Avatar, CAvatar.E_AvatarApplyType.GameScene);
                    return newCSpriteModel;
                }
            }
            return null;
        }

        #region 婚姻系统相关

        /// <summary>
        /// My own charm, taken from the latest 1619 reply. It is not changed anywhere else in this
        /// class.
        /// </summary>
        public int mCharmValue { get; private set; }
        /// <summary>
        /// Count of players with a crush on me. The 1610, 1612 and 1619 replies each overwrite it,
        /// so the last reply to arrive wins.
        /// </summary>
        public int SecretLoveMeNum { get; private set; }
        /// <summary>
        /// Only Release assigns this property, and it sets it to false.
        /// </summary>
        public bool ShowChangeLetterDesigner { get; private set; }
        /// <summary>
        /// Snapshot of the partner. Accepting in the 1621 handler creates it with nRoleId only.
        /// OnRecieveMainUIInfo fills the avatar, mount, start time and charm from the 1619 reply,
        /// or drops the snapshot when that reply has type 0.
        /// </summary>
        public class CMateInfo
        {
            public int nRoleId = 0;
            public int MountDataId;
            public CAvatar cAvatar;
            // 情侣开始的时间
            public long StartTime = 0;

            public int Charm = 0;
        }

        /// <summary>
        /// Backing fields for the lazy window properties below. Where this class closes one of
        /// these windows it also sets the field to null, so the next read creates a new object.
        /// </summary>
        private UiMarriageMainLogic _mUiMarriageLogic = null;
        private UiMarriageExpressToMeListLogic _UiExpressToMeListLogic = null;
        private UiMarriageExpressOtherLetterLogic _UiExpressOtherLetterLogic = null;
        private UiMarriageExpressMeLetterLogic _UiExpressMeLetterLogic = null;
        private UiMarriageBothFavorNotifyLogic _UiMarriageBothFavorNotifyLogic = null;
        private UiMarriageSkillMainLogic m_UiMarriageSkillMainLogic = null;
        private UiMarriageSkillUnLockLogic m_UiMarriageSkillUnLockLogic = null;

        /// <summary>
        /// Created on first read. ReconnectSuccess reads this property, so on reconnect it can
        /// create the object only to close it.
        /// </summary>
        public UiMarriageMainLogic UiMarriageLogic
        {
            get
            {
                if (_mUiMarriageLogic == null)
                {
                    _mUiMarriageLogic = new UiMarriageMainLogic(m_iMoudlePlay);
                }
                return _mUiMarriageLogic;
            }
        }

        public UiMarriageExpressToMeListLogic UiExpressToMeListLogic
        {
            get
            {
                if (_UiExpressToMeListLogic == null)
                {
                    _UiExpressToMeListLogic = new UiMarriageExpressToMeListLogic(m_iMoudlePlay);
                }
                return _UiExpressToMeListLogic;
            }
        }

        /// <summary>
        /// The letter windows and the mutual-crush notice get this class as their owner. The main,
        /// list and skill windows get the module instead.
        /// </summary>
        public UiMarriageExpressOtherLetterLogic UiExpressOtherLetterLogic
        {
            get
            {
                if (_UiExpressOtherLetterLogic == null)
                {
                    _UiExpressOtherLetterLogic = new UiMarriageExpressOtherLetterLogic(this);
                }
                return _UiExpressOtherLetterLogic;
            }
        }

        public UiMarriageExpressMeLetterLogic UiExpressMeLetterLogic
        {
            get
            {
                if (_UiExpressMeLetterLogic == null)
                {
                    _UiExpressMeLetterLogic = new UiMarriageExpressMeLetterLogic(this);
                }
                return _UiExpressMeLetterLogic;
            }
        }

        public UiMarriageBothFavorNotifyLogic UiBothFavorNotifyLogic
        {
            get
            {
                if (_UiMarriageBothFavorNotifyLogic == null)
                {
                    _UiMarriageBothFavorNotifyLogic = new UiMarriageBothFavorNotifyLogic(this);
                }
                return _UiMarriageBothFavorNotifyLogic;
            }
        }

        /// <summary>
        /// The 2605, 2607 and 2609 handlers read this property, so a skill message creates the
        /// skill window logic if it does not exist yet, even when no skill window was opened.
        /// </summary>
        public UiMarriageSkillMainLogic UiMarriageSkillMainLogic
        {
            get
            {
                if (m_UiMarriageSkillMainLogic == null)
                {
                    m_UiMarriageSkillMainLogic = new UiMarriageSkillMainLogic(m_iMoudlePlay);
                }
                return m_UiMarriageSkillMainLogic;
            }
        }

        public UiMarriageSkillUnLockLogic UiMarriageSkillUnLockLogic
        {
            get
            {
                if (m_UiMarriageSkillUnLockLogic == null)
                {
                    m_UiMarriageSkillUnLockLogic = new UiMarriageSkillUnLockLogic(m_iMoudlePlay);
                }
                return m_UiMarriageSkillUnLockLogic;
            }
        }

        // 结婚系统
        public CMateInfo MyMate { get; private set; }
        

        /// <summary>
        /// True as soon as MyMate is set. This includes the short gap after accepting a confession
        /// and before the 1619 reply fills the partner details.
        /// </summary>
        public bool IsHaveMate()
        {
            if (MyMate != null)
            {
                return true;
            }
            return false;
        }

        public bool IsMyMate(int _roleid)
        {
            return (MyMate != null && MyMate.nRoleId == _roleid);
        }

        /// <summary>
        /// Reads ltHadExpressed. The 1612 reply rebuilds that list from cooldown times, so the
        /// answer can change whenever a new can-express list arrives.
        /// </summary>
        public bool IsHadExpressed(int _roleid)
        {
            return this.ltHadExpressed.Contains(_roleid);
        }

        public System.Action<bool> EventShowMarriageNotify;

        public int nLoverItemId = 0;
        // 寻找真爱面板
        private UiMarriageFindMateLogic mFindMateLogic;
        // 投放暗恋
        public Action<int, bool> EventOnFavorPlayer;
        /// <summary>
        /// Raised with the target id and whether the 1605 reply reported success. Listeners hear
        /// both outcomes.
        /// </summary>
        public Action<int, bool> EventExpressResultNotify;
        public Action EventRefreshMateState;
        public Action EventRefreshMainUI;
        /// <summary>
        /// The bool tells whether letters to me remain. Some callers pass a count test, and the
        /// 1608 notice passes true.
        /// </summary>
        public Action<bool> EventRecieveExpressToMeNotify;
        public Action EventRefreshExpressMeList;
        public Action EventRefreshMySercetLoveList;
        /// <summary>
        /// The bool tells whether mutual-crush notices remain to be shown.
        /// </summary>
        public Action<bool> EventRecieveBothFavorNotify;
        public Action EventRefreshFindMateList;
        //30秒发一次请求
        public float fCDTime = 0.0f;
        /// <summary>
        /// Created on first read with this class as owner. Release closes it and sets it to null,
        /// while the 1621 handler only closes it and keeps the object.
        /// </summary>
        public UiMarriageFindMateLogic FindMateLogic
        {
            get
            {
                if (mFindMateLogic == null)
                {
                    mFindMateLogic = new UiMarriageFindMateLogic(this);
                }

                return mFindMateLogic;
            }
        }
        /// <summary>
        /// The max_for_friendnum limit is checked on the client against ltSerectMyFavor before the
        /// request is sent. At the limit, a notice is shown and nothing is sent.
        /// </summary>
        public void SendFoverPlayer(int _spriteid)
        {
            // For example, with max_for_friendnum 5 and five ids already listed, the notice is
            // shown and nothing is sent. At four ids the request goes out, and the list only grows
            // when the 1601 reply arrives.
            if (this.ltSerectMyFavor.Count >= MarryConfigData.Get().max_for_friendnum)
            {
                 m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90161572, MarryConfigData.Get().max_for_friendnum), 0);
                 return;
            }
            // Nothing local changes here. The role is added only by OnRecieveFavorResult after the
            // server accepts.
            CReqSecretLoveMsg1600 msg = new CReqSecretLoveMsg1600();
            msg.roleId = _spriteid;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// On success, the role is added locally and listeners are told. The full list is then
        /// requested again so the mutual and online data match the server. A role that is already
        /// present is only logged.
        /// </summary>
        private void OnRecieveFavorResult(SRspSecretLoveMsg1601 _msg)
        {
            // rst 0 means success. Any other value is logged with its code, and the list and
            // listeners stay untouched.
            if (_msg.rst == 0)
            {                                
                int otherid = _msg.roleId;
                if (ltSerectMyFavor.Contains(otherid))
                {
                    BLog.E(this, "MRG:@已经在我的暗恋表里了，肯定是有错误的 ");
                }
                else
                {
                    this.ltSerectMyFavor.Add(otherid);
                    if (this.EventOnFavorPlayer != null)
                    {
                        EventOnFavorPlayer(otherid, true);
                    }
                    // Asking for the list again puts the new role into its mutual or one-sided
                    // place and updates ltSerectOnlineRole and SecretLoveMeNum.
                    this.AskForMySecretLoveList();
                }
            }
            else
            {
                BLog.E(this, "MRG:@暗恋失败！原因 = "+_msg.rst);
            }
        }

        /// <summary>
        /// Cancelling a crush asks for confirmation first. A role that is not in my crush list is
        /// only logged, and no box opens.
        /// </summary>
        public void SendCancelFoverPlayer(int _spriteid)
        {
            if (!ltSerectMyFavor.Contains(_spriteid))
            {
                BLog.E(this, "MRG:@不在我的暗恋表里了，不应该发生的事情");
            }
            else
            {
                UiMessageBoxLogic mMessageLogic = new UiMessageBoxLogic();
                // The lambda captures _spriteid, so the request names the role chosen when the box
                // opened, even if the lists change before the player confirms.
                UiMessageBoxLogic.DelegateBtnCallBack cbok = () =>
                {
                    CReqCancelSecretLoveMsg1602 msg = new CReqCancelSecretLoveMsg1602();
                    msg.roleId = _spriteid;
                    ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
                    
                };
                // The confirm box shows love_eachother for a mutual crush and
                // unrequited_love_addnum for a one-sided one. The request is only sent when the
                // player confirms.
                int value = ltSerectBothFavorInfo.Contains(_spriteid) ? MarryConfigData.Get().love_eachother : MarryConfigData.Get().unrequited_love_addnum;
                // The confirm text, id 90161573, is formatted with the value chosen just above, so
                // it differs between a mutual crush and a one-sided one.
                mMessageLogic.OpenAskBox(CTools.GetTextByStrID(90161573, value), cbok);
            }
        }
        /// <summary>
        /// Also removes the role from the mutual set, so the cost shown for a later cancel does not
        /// use stale data.
        /// </summary>
        private void OnRecieveCancelFavorResult(SRspCancelSecretLoveMsg1603 _msg)
        {
            // On a non-zero rst only a log line is written. On success with a role not in the
            // list, the result is also only logged, and no event fires.
            if (_msg.rst == 0)
            {
                int otherid = _msg.roleId;
                if (ltSerectMyFavor.Contains(otherid))
                {
                    ltSerectMyFavor.Remove(otherid);
                    if (ltSerectBothFavorInfo.Contains(otherid))
                    {
                        ltSerectBothFavorInfo.Remove(otherid);
                    }
                    if (this.EventOnFavorPlayer != null)
                    {
                        this.EventOnFavorPlayer(otherid, false);
                    }
                    // Asking for the list again keeps the order, the online list and
                    // SecretLoveMeNum in step with the server after the removal.
                    this.AskForMySecretLoveList();
                }
                else
                {
					BLog.E(this, "MRG:@不在我的暗恋表里了，不应该发生的事情");
                }
            }
            else
            {
                BLog.E(this,"MRG:@取消暗恋失败！原因 = " + _msg.rst);
            }
        }
        /// <summary>
        /// 向对方表白
        /// </summary>
        /// <param name="_sprited">角色的ID（已经验证是双方互爱）</param>
        /// <param name="_itemid">表白用的道具</param>
        /// <param name="_content">表白的话语</param>
        public void ExpressToOther(int _sprited, int _itemid, string _content)
        {
            // A player who already has a partner cannot confess. The call logs and returns before
            // anything is sent.
            if (this.IsHaveMate())
            {
                BLog.E(this, "MRG:@已经有表白对象了");
                return;
            }

            // The reply comes back as 1605, handled by OnRecieveExpressToOtherResult. Content,
            // target and item id are sent unchanged.
            CReqContactMsg1604 msg = new CReqContactMsg1604();
            msg.contactWord = _content;
            msg.apply = _sprited;
            msg.ring = _itemid;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            // The analytics event is built on each call but is sent through the Android linker
            // only outside the Unity editor. It goes out right after the request, before the
            // server has answered.
            CSDKAppsFlyerInfo eventInfo = new CSDKAppsFlyerInfo();
            eventInfo.strEventName = "custom_social";
            eventInfo.strEventValuesKey = "seek_partner"; 
            if (!UnityEngine.Application.isEditor)
            {
                AndroidFunctionLinker.Instance.AppsFlyerEvent(eventInfo);
            }
        }
        /// <summary>
        /// On success a notice shows, the target is recorded as already confessed, listeners hear
        /// true, and the can-express list is requested again. On failure the code is logged and
        /// listeners hear false with the same target id.
        /// </summary>
        private void OnRecieveExpressToOtherResult(SRspContactMsg1605 _msg)
        {
            int otherid = _msg.apply;
            if (_msg.rst == 0)
            {
                m_iMoudlePlay.ShowNotice(90161770, 0);
                // If the target is already in the list, the code only logs, so the list never
                // holds the id twice.
                if (ltHadExpressed.Contains(otherid))
                {
                    BLog.E(this, "MRG:都已经表白过了， 咋还能表白呢");
                }
                else
                {
                    this.ltHadExpressed.Add(otherid);
                }
                if (this.EventExpressResultNotify != null)
                {
                    this.EventExpressResultNotify(otherid, true);
                }
                this.AskForCanExpressList();
            }
            else
            {
                BLog.E(this, "MRG:@表白失败原因 = " + _msg.rst);
                if (this.EventExpressResultNotify != null)
                {
                    this.EventExpressResultNotify(otherid, false);
                }
            }
        }
        /// <summary>
        /// Handles the answer to a confession. The branch depends on whether roleId equals my own
        /// role id. An acceptance in either branch clears every courtship list and counter and
        /// refreshes partner info. A refusal removes the matching letter. rst other than 0 is only
        /// logged.
        /// </summary>
        private void OnRecieveOtherExpressFeedBack(SRspHandleMarryApply1621 _msg)
        {
            int otherid = _msg.roleId;
            // A non-zero rst reaches only the final log line, so no list, counter or window
            // changes.
            if (_msg.rst == 0)
            {
                //自己的反馈
                if (otherid == m_iMoudlePlay.RoleInfo.RoleId)
                {
                    // handle 0 is the accepting path. Any other handle value takes the refusal
                    // path.
                    if (_msg.handle == 0)
                    {
                        //同意表白
                        //清除所有可表白的信息
                        ltSerectMyFavor.Clear();
                        ltSerectBothFavorInfo.Clear();
                        ltFindMateMyFavor.Clear();
                        ltFindMateBothFavor.Clear();
                        ltHadExpressed.Clear();
                        //清除表白信
                        ltBothFavorInfo.Clear();
                        ltRecieveExpressInfo.Clear();

                        ////大家的提示要消除
                        HaveBothFavorNum = 0;
                        HaveExpressMeNum = 0;

                        HaveExpressNoReadMeNum=0;

                        // Both badges are set to the counters that were just zeroed, which clears
                        // their red dots before the windows and listeners are updated.
                        m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.ExpressMeNotify, HaveExpressNoReadMeNum);
                        m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.BothFavorNotify, HaveBothFavorNum);

                        // The letters-to-me list is closed and set to null because its data was
                        // just cleared. A later read of the property builds a new, empty one.
                        if(this._UiExpressToMeListLogic!=null)
                        {
                            this._UiExpressToMeListLogic.Close();
                            _UiExpressToMeListLogic=null;
                        }

                        if (this.EventRecieveExpressToMeNotify != null)
                        {
                            this.EventRecieveExpressToMeNotify(false);
                        }
                        if (this.EventRecieveBothFavorNotify != null)
                        {
                            this.EventRecieveBothFavorNotify(false);
                        }

                        // If a partner is already set, this branch only logs. The closing success
                        // notice on the line after the block still shows.
                        if (this.MyMate != null)
                        {
                            BLog.E(this, "MRG:@已经有恋爱的人又收到了回应是不应该的");
                        }
                        else
                        {
                            // The name for the notice comes from the local friend list. If the
                            // role is not a friend, that notice is skipped while the partner
                            // record is still created.
                            FriendInfo fi = m_iMoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == otherid);
                            if (fi != null)
                            {
                                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90161576, fi.Name), 0);
                            }
                            // Only nRoleId is known at this point. Avatar, mount, start time and
                            // charm arrive with the 1619 reply that AskMainUIInfo requests.
                            MyMate = new CMateInfo();
                            MyMate.nRoleId = otherid;
                            
                            // FindMateLogic creates the panel if it does not exist yet. Checking
                            // IsShowing therefore always has a panel object to read.
                            if (FindMateLogic.IsShowing)
                            {
                                FindMateLogic.Close();
                            }

                            //获取主界面的信息
                            this.AskMainUIInfo();
                        }
                       
                        // This notice shows whether or not MyMate was created just above.
                        m_iMoudlePlay.ShowNotice(90161772, 0);
                    }
                    else
                    {
                        //表白失败了.
                        m_iMoudlePlay.ShowNotice(90161771, 0);
                        // The letter is found by the sender's role id. If no letter matches,
                        // nothing is removed, and the counters, badge and events stay as they
                        // were.
                        MarryApplyInfo frinfo = this.ltRecieveExpressInfo.Find(p => p.basicInfo.roleId == _msg.roleId);
                        if (frinfo != null)
                        {
                            this.ltRecieveExpressInfo.Remove(frinfo);

                            if (this.EventRecieveExpressToMeNotify != null)
                            {
                                this.EventRecieveExpressToMeNotify(ltRecieveExpressInfo.Count > 0);
                            }
                            
                            // HaveExpressMeNum becomes the number of letters left, and the badge
                            // is set to that same total.
                            HaveExpressMeNum = ltRecieveExpressInfo.Count;
                            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.ExpressMeNotify, HaveExpressMeNum);
                            if (this.EventRefreshExpressMeList != null)
                            {
                                EventRefreshExpressMeList();
                            }
                        }
                    }
                }
                else
                {
                    //这是好友的反馈
                    if (_msg.handle == 0)
                    {
                        // Same reset as the matching branch above, with one difference: MyMate is
                        // not created here. It is set only when the 1619 reply requested by
                        // AskMainUIInfo arrives.
                        if (_UiExpressToMeListLogic != null)
                        {
                            this._UiExpressToMeListLogic.Close();
                            _UiExpressToMeListLogic = null;
                        }
                        //清除所有可表白的信息
                        ltSerectMyFavor.Clear();
                        ltSerectBothFavorInfo.Clear();
                        ltFindMateMyFavor.Clear();
                        ltFindMateBothFavor.Clear();
                        ltHadExpressed.Clear();
                        //清除表白信
                        ltBothFavorInfo.Clear();
                        ltRecieveExpressInfo.Clear();
                        //大家的提示要消除
                        HaveBothFavorNum = 0;
                        HaveExpressMeNum = 0;

                        HaveExpressNoReadMeNum=0;

                        m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.ExpressMeNotify, HaveExpressNoReadMeNum);
                        m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.BothFavorNotify, HaveBothFavorNum);
                        if (this.EventRecieveExpressToMeNotify != null)
                        {
                            this.EventRecieveExpressToMeNotify(false);
                        }
                        if (this.EventRecieveBothFavorNotify != null)
                        {
                            this.EventRecieveBothFavorNotify(false);
                        }                     

                        m_iMoudlePlay.ShowNotice(90161774, 0);
                        if (FindMateLogic.IsShowing)
                        {
                            FindMateLogic.Close();
                        }
                        this.AskMainUIInfo();
                    }
                    else
                    {
                        // Same removal steps as the refusal in the other branch, under a different
                        // notice text.
                        m_iMoudlePlay.ShowNotice(90161773, 0);
                        MarryApplyInfo frinfo = this.ltRecieveExpressInfo.Find(p => p.basicInfo.roleId == _msg.roleId);
                        if (frinfo != null)
                        {
                            this.ltRecieveExpressInfo.Remove(frinfo);
                            
                            if (this.EventRecieveExpressToMeNotify != null)
                            {
                                this.EventRecieveExpressToMeNotify(ltRecieveExpressInfo.Count > 0);
                            }
                            
                            HaveExpressMeNum = ltRecieveExpressInfo.Count;
                            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.ExpressMeNotify, HaveExpressMeNum);
                            if (this.EventRefreshExpressMeList != null)
                            {
                                EventRefreshExpressMeList();
                            }
                        }
                    }
                }
            }
            else
            {
                BLog.E(this, "MRG:@回应表白操作失败了");
            }
        }
        /// <summary>
        /// Replaces the letters-to-me list with full entries plus simple entries. Simple entries
        /// are completed from the local friend list; a sender who is not a friend is logged and
        /// dropped. If only one unread letter is left, it opens directly; otherwise the list window
        /// opens. The unread count is then recomputed from readState.
        /// </summary>
        private void OnRecieveExpressMeList(SRspContactApplyMsg1607 _msg)
        {
            // The list field is initialized at construction and this class never replaces it, so
            // the check only guards the Clear call.
            if (this.ltRecieveExpressInfo != null)
            {
                this.ltRecieveExpressInfo.Clear();
            }
			ltExpressMeOnlineRole.Clear();
			// This replaces the field with the message's list object, the same way as in
			// OnRecieveMySercetLoveList.
			ltExpressMeOnlineRole = _msg.onlineList;
            // Full entries are added in server order, before any simple entry. Simple entries
            // therefore always follow them in the list the window shows.
            for (int i = 0; i < _msg.applyList.Count; i++)
            {
                this.ltRecieveExpressInfo.Add(_msg.applyList[i]);
            }
            for (int i = 0; i < _msg.simpleApplyList.Count; i++)
            {
                SimpleApplyInfo simple = _msg.simpleApplyList[i];
                // A simple entry has no profile of the sender. basicInfo is filled field by field
                // from the matching FriendInfo, and nHonorLevel goes into powerRankLevel.
                MarryApplyInfo info = new MarryApplyInfo();
                info.contactWord = simple.contactWord;
                info.ring = simple.ring;
                info.whenApply = simple.whenApply;
                info.whenSecretLove = simple.whenSecretLove;
                info.readState = simple.readState;
                //找到好友信息
                FriendInfo finfo = m_iMoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == simple.roleId);
                if (finfo != null)
                {
                    info.basicInfo = new MarryRoleBasicInfo();
                    info.basicInfo.career = finfo.Career;
                    info.basicInfo.homeId = finfo.HomeId;
                    info.basicInfo.homeName = finfo.HomeName;
                    info.basicInfo.level = finfo.Level;
                    info.basicInfo.name = finfo.Name;
                    info.basicInfo.peaklevel = finfo.Peaklevel;
                    info.basicInfo.power = finfo.Power;
                    info.basicInfo.powerRankLevel = finfo.nHonorLevel;
                    info.basicInfo.roleId = finfo.RoleId;
                    info.basicInfo.sex = finfo.Sex;
                    info.basicInfo.viplevel = finfo.Viplevel;

                    ltRecieveExpressInfo.Add(info);
                }
                else
                {
                    BLog.E(this, "MRG:竟然不在我的好友里，不正确的");
                }
            }

            // Opening the single letter sends a read operation (state 0) through
            // OpenExpressToMeEffectWindow. HaveExpressNoReadMeNum is recomputed just below, after
            // that call, so the count in the main-UI badge still includes this letter.
            if (ltRecieveExpressInfo.Count == 1 && ltRecieveExpressInfo[0].readState == 0)
            {
                this.OpenExpressToMeEffectWindow(ltRecieveExpressInfo[0]);
            }
            else
            {
                // This branch is taken for zero letters, for several letters, and for a single
                // letter that has already been read.
                UiExpressToMeListLogic.Open();
            }
            
            // Example: three letters with readState 0, 1, 0 give HaveExpressMeNum 3 and
            // HaveExpressNoReadMeNum 2, and the badge shows 2.
            HaveExpressMeNum = ltRecieveExpressInfo.Count;
            
            HaveExpressNoReadMeNum=0;
            for(int i=0;i<ltRecieveExpressInfo.Count;i++)
            {
                if(ltRecieveExpressInfo[i].readState==0)
                {
                    HaveExpressNoReadMeNum++;
                }
            }
            
            
            
            
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.ExpressMeNotify,HaveExpressNoReadMeNum );

            // Listeners hear true whenever at least one letter exists, read or unread.
            if (this.EventRecieveExpressToMeNotify != null)
            {
                this.EventRecieveExpressToMeNotify(HaveExpressMeNum > 0);
            }
        }
        /// <summary>
        /// A new letter notice only increments the counters; the letter list itself is not fetched.
        /// The main-UI badge is set to 1 here, while HaveExpressMeNum and HaveExpressNoReadMeNum
        /// each grow by one.
        /// </summary>
        private void OnRecieveExpressToMeNotify(SNoticeNewContactMsg1608 _msg)
        {
            //为了效率表白者信息列表不自动获取
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.ExpressMeNotify, 1);
            HaveExpressMeNum = HaveExpressMeNum + 1;
            
            HaveExpressNoReadMeNum=HaveExpressNoReadMeNum+1;
            if (this.EventRecieveExpressToMeNotify != null)
            {
                this.EventRecieveExpressToMeNotify(true);
            }
        }
        /// <summary>
        /// 查看别人表白自己的列表
        /// </summary>
        public void OpenExpressToMeWindow()
        {
            // Only sends 1606. The window opens when the 1607 reply reaches
            // OnRecieveExpressMeList, which chooses between the single-letter window and the list.
            CReqContactApplyListMsg1606 msg = new CReqContactApplyListMsg1606();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 打开被表白文书
        /// </summary>
        public void OpenExpressToMeEffectWindow(MarryApplyInfo _applyinfo)
        {
            // Null input does nothing. Before the letter window opens, the letter is marked read
            // on the server and locally through SendExpressMeLetterOperate with state 0.
            if (_applyinfo != null)
            {
                this.SendExpressMeLetterOperate(_applyinfo.basicInfo.roleId, 0);
                UiExpressMeLetterLogic.Open(_applyinfo);
            }
        }
        /// <summary>
        /// 收到表白的结果 type 0同意 1拒绝
        /// </summary>
        public void SendExpressMeLetterOperate(int _roleid, int state)
        {
            // state 1 removes the letter locally. Any other state keeps it and marks it read. The
            // request is sent before the local change, whatever the outcome turns out to be.
            CHandleContactMsg1617 msg = new CHandleContactMsg1617();
            msg.roleId = _roleid;
            msg.type = state;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            // The letter is looked up by sender id before the branch. If no letter matches, no
            // counter changes, but the counts and badge are still recomputed below.
            MarryApplyInfo fInfo = this.ltRecieveExpressInfo.Find(p => p.basicInfo.roleId == _roleid);
            // Example: two letters, one unread. Sending state 1 for the unread one removes it,
            // unread goes from 1 to 0, and HaveExpressMeNum becomes 1.
            if (state == 1)
            {
                if (fInfo != null)
                {
                    //如果没有读的话
                    if(fInfo.readState==0)
                    {
                        HaveExpressNoReadMeNum--;
                    }
                    this.ltRecieveExpressInfo.Remove(fInfo);
                    
                }
                if (this.EventRefreshExpressMeList != null)
                {
                    EventRefreshExpressMeList();
                }
            }
            else
            {
                //改变阅读状态
                if(fInfo!=null)
                {
                    //如果没有读的话
                    if(fInfo.readState==0)
                    {
                        HaveExpressNoReadMeNum--;
                    }
                    fInfo.readState=1;
                }
            }
            HaveExpressMeNum = this.ltRecieveExpressInfo.Count;
            // The badge shows the unread count after this change, while HaveExpressMeNum follows
            // the list length.
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.ExpressMeNotify, HaveExpressNoReadMeNum);

            if (this.EventRecieveExpressToMeNotify != null)
            {
                this.EventRecieveExpressToMeNotify(ltRecieveExpressInfo.Count > 0);
            }
            // When no letter is left, the list window is closed and set to null, so a later open
            // builds an empty one.
            if (HaveExpressMeNum <= 0)
            {
                if (this._UiExpressToMeListLogic != null)
                {
                    this._UiExpressToMeListLogic.Close();
                    this._UiExpressToMeListLogic = null;
                }
            }
        }

        /// <summary>
        /// 请求己方的暗恋列表
        /// </summary>
        public void AskForMySecretLoveList()
        {
            // The reply, 1610, goes to OnRecieveMySercetLoveList. Create, the favor and cancel
            // handlers, and the mutual-crush notice all call this method.
            CReqSecretLoveList1609 msg = new CReqSecretLoveList1609();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// Rebuilds my crush list with mutual crushes (type 1) first, followed by one-sided
        /// crushes. ltSerectBothFavorInfo keeps the mutual ids separately and is used for the
        /// cancel cost shown in SendCancelFoverPlayer.
        /// </summary>
        public void OnRecieveMySercetLoveList(SRspSecretLoveList1610 _msg)
        {
            if (this.ltSerectMyFavor != null)
            {
                this.ltSerectMyFavor.Clear();
            }
            ltSerectBothFavorInfo.Clear();
			ltSerectOnlineRole.Clear();
			// The list is cleared first, then the field is replaced by the message's own list.
			// Later changes to ltSerectOnlineRole therefore act on that list object.
			ltSerectOnlineRole = _msg.onlineList;
            // Overwritten on every 1610 reply, together with the online list above.
            SecretLoveMeNum = _msg.beSecretLoveNum;
            List<int> temp = new List<int>();
            List<int> temp1 = new List<int>();
            // Example: entries A with type 1, B with type 0 and C with type 1 give ltSerectMyFavor
            // [A, C, B] and ltSerectBothFavorInfo [A, C].
            for (int i = 0; i < _msg.secretLove.Count; i++)
            {
                int roleid = _msg.secretLove[i].roleId;
                // Any type other than 1 is counted as one-sided.
                if (_msg.secretLove[i].type == 1)
                {
                    // Only the mutual set is guarded against duplicates. temp and temp1 take every
                    // entry as sent.
                    if (!ltSerectBothFavorInfo.Contains(roleid))
                    {
                        ltSerectBothFavorInfo.Add(roleid);
                    }
                    temp.Add(roleid);
                }
                else
                {
                    temp1.Add(roleid);
                }
            }
            this.ltSerectMyFavor.AddRange(temp);
            this.ltSerectMyFavor.AddRange(temp1);

            if (this.EventRefreshMySercetLoveList != null)
            {
                EventRefreshMySercetLoveList();
            }
        }
        /// <summary>
        /// 请求能表白的列表，当被表白之后需要发起
        /// </summary>
        public void AskForCanExpressList()
        {
            // The reply, 1612, goes to OnRecieveCanExpressLoveList. A successful 1605 confession
            // also requests it.
            CReqCanContactList1611 msg = new CReqCanContactList1611();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Rebuilds the find-a-partner lists. Friends below the marriage feature's open level, or
        /// not in the local friend list, are skipped. Among the rest, favor at or above
        /// for_friends_value makes a friend eligible. Favor from screen_of_friend up to, but not
        /// including, for_friends_value makes a friend shown but not eligible. Favor below
        /// screen_of_friend is dropped. In each list, online friends come before offline ones.
        /// </summary>
        public void OnRecieveCanExpressLoveList(SRspCanContactList1612 _msg)
        {
            // Overwritten here as in the 1610 and 1619 replies, so the last reply to arrive sets
            // the count.
            SecretLoveMeNum = _msg.beSecretLoveNum;
			ltFindMateOnlineRole.Clear();
			// As in the other list handlers, the field now refers to the message's onlineList. The
			// online checks in the loop below read that list.
			ltFindMateOnlineRole = _msg.onlineList;
            // ltHadExpressed is rebuilt from the cooldown data below. Entries added by
            // OnRecieveExpressToOtherResult are therefore replaced once this list arrives.
            if (this.ltHadExpressed != null)
            {
                this.ltHadExpressed.Clear();
            }
            //可表白但是在线的列表
            List<SimpleFriendData> ltSatisfiedOnlineInfoList = new List<SimpleFriendData>();
            //可表白但是不在线的列表
            List<SimpleFriendData> ltSatisfiedOfflineInfoList = new List<SimpleFriendData>();
            //不可表白但是在线的列表
            List<SimpleFriendData> ltNoSatisfiedOnlineInfoList = new List<SimpleFriendData>();
            //不可表白但是不在线的列表
            List<SimpleFriendData> ltNoSatisfiedOfflineInfoList = new List<SimpleFriendData>();
            // Used as a number of seconds in the loop, where it is compared with the TotalSeconds
            // since each friend's apply time.
            long expressCdTime = MarryConfigData.Get().for_friends_times;
            // Server time is read once, so every friend in this reply is measured against the same
            // instant.
            DateTime servertime = CTools.ConvertIntMsDateTime(m_iMoudlePlay.Master.CurServerTimeMS);
            // If the marriage main UI has no function info, lv stays 0 and no friend is filtered
            // out by level.
            int lv = 0;

            // Supplies the level gate for the loop. A friend with a lower level than open_level is
            // left out of every list.
            CMainFuncinfo _mainfunc = m_iMoudlePlay.LogicUi.GetMainFuncinfo(E_UIForType.UI_MarriageMainUI);
            if (_mainfunc == null)
            {
                BLog.E(this, "MRG:情侣系统找不到");
            }
            else
            {
                lv = _mainfunc.MainFuncData.open_level;
            }
            // Example with for_friends_value 100 and screen_of_friend 20: favor 150 goes to the
            // eligible lists, favor 50 to the shown-but-not-eligible lists, and favor 10 is
            // dropped.
            for (int i = 0; i < _msg.friendData.Count; i++)
            {
                SimpleFriendData info = _msg.friendData[i];
                // 这里需要剔除等级不足的
                //需要判断的地方是其次的等级，情义值，是否好友
                FriendInfo fi = m_iMoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == info.friend);
                // A friend missing from FriendList is skipped before the cooldown check, so it
                // never enters ltHadExpressed either.
                if (fi != null && fi.Level >= lv)
                {

                    // A friend is marked as already confessed only while a positive
                    // remainApplyTime is less than for_friends_times seconds behind the current
                    // server time. For example, with a cooldown of 86400 and an apply time one
                    // hour ago, the friend is marked. A zero or negative value never marks the
                    // friend.
                    DateTime dt = CTools.ConvertIntMsDateTime(info.remainApplyTime);
                    //表白CD期间
                    if (info.remainApplyTime > 0)
                    {
                        if ((servertime - dt).TotalSeconds < expressCdTime)
                        {
                            ltHadExpressed.Add(info.friend);
                        }
                    }
                    if (info.favor >= MarryConfigData.Get().for_friends_value)
                    {
                        if (ltFindMateOnlineRole.Contains(info.friend))
                        {
                            ltSatisfiedOnlineInfoList.Add(info);
                        }
                        else
                        {
                            ltSatisfiedOfflineInfoList.Add(info);
                        }
                    }
                    else if(info.favor < MarryConfigData.Get().for_friends_value && info.favor >= MarryConfigData.Get().screen_of_friend)
                    {
                        if (ltFindMateOnlineRole.Contains(info.friend))
                        {
                            ltNoSatisfiedOnlineInfoList.Add(info);
                        }
                        else
                        {
                            ltNoSatisfiedOfflineInfoList.Add(info);
                        }
                    }
                }
            }
            // The crush sets must be rebuilt before the sorts below, because SortFindMateList
            // reads them to choose each friend's band.
            ltFindMateMyFavor.Clear();
            ltFindMateBothFavor.Clear();
            //处理 寻找伴侣的列表信息
            for (int i = 0; i < _msg.secretLove.Count; i++)
            {
				int roleID = _msg.secretLove[i].roleId;
                // Type 0 means a one-sided crush of mine and type 1 means mutual. Duplicate role
                // ids are ignored, and any other type is skipped.
                if(_msg.secretLove[i].type == 0 && !ltFindMateMyFavor.Contains(roleID))
                {
                    ltFindMateMyFavor.Add(roleID);
                }
                // 是否相互爱慕
                else if (_msg.secretLove[i].type == 1 && !ltFindMateBothFavor.Contains(roleID))
                {
                    ltFindMateBothFavor.Add(roleID);
                }
            }

            // Each favor group is sorted on its own, and online entries are then placed ahead of
            // offline ones. The bands therefore repeat within the online part and again within the
            // offline part.
            ltEnoughtFriendId.Clear();
            this.SortFindMateList(ref ltSatisfiedOnlineInfoList);
            this.SortFindMateList(ref ltSatisfiedOfflineInfoList);
           
            ltEnoughtFriendId.AddRange(ltSatisfiedOnlineInfoList);
            ltEnoughtFriendId.AddRange(ltSatisfiedOfflineInfoList);


            ltLessFriendId.Clear();
            this.SortFindMateList(ref ltNoSatisfiedOnlineInfoList);
            this.SortFindMateList(ref ltNoSatisfiedOfflineInfoList);
            ltLessFriendId.AddRange(ltNoSatisfiedOnlineInfoList);
            ltLessFriendId.AddRange(ltNoSatisfiedOfflineInfoList);
            
            // Both the crush-list and the find-partner listeners are notified, in that order.
            if (this.EventRefreshMySercetLoveList != null)
            {
                EventRefreshMySercetLoveList();
            }
            if (this.EventRefreshFindMateList != null)
            {
                EventRefreshFindMateList();
            }
        }
        /// <summary>
        /// Reorders the list in place into three bands: mutual crushes, my one-sided crushes, then
        /// everyone else, each band sorted by favor from high to low. Null entries are dropped.
        /// Example: A (mutual, 30), B (none, 90), C (mine, 50) and D (mutual, 60) come out as D, A,
        /// C, B.
        /// </summary>
        private void SortFindMateList(ref List<SimpleFriendData> _orginlist)
        {
            if (_orginlist != null)
            {
                //按照双向暗恋--我暗恋--系统推荐进行排序
                List<SimpleFriendData> temp = new List<SimpleFriendData>();
                //双向暗恋
                List<SimpleFriendData> temp1 = new List<SimpleFriendData>();
                //我暗恋的
                List<SimpleFriendData> temp2 = new List<SimpleFriendData>();
                //推荐的
                for (int i = 0; i < _orginlist.Count; i++)
                {
                    SimpleFriendData f = _orginlist[i];
                    if (f != null)
                    {
                        // The mutual set is checked first, so a role listed in both sets lands in
                        // the mutual band.
                        if (ltFindMateBothFavor.Contains(f.friend))
                        {
                            temp.Add(f);
                        }
                        else if (ltFindMateMyFavor.Contains(f.friend))
                        {
                            temp1.Add(f);
                        }
                        else
                        {
                            temp2.Add(f);
                        }
                    }
                }
                //按照情义值大小进行排序
                temp.Sort(this.CompFriendShipValue);
                temp1.Sort(this.CompFriendShipValue);
                temp2.Sort(this.CompFriendShipValue);
                _orginlist.Clear();
                _orginlist.AddRange(temp);
                _orginlist.AddRange(temp1);
                _orginlist.AddRange(temp2);
                temp.Clear();
                temp = null;
                temp1.Clear();
                temp1 = null;
                temp2.Clear();
                temp2 = null;
            }
        }

        /// <summary>
        /// List.Sort is not stable, so friends with equal favor can come out in any relative order.
        /// </summary>
        private int CompFriendShipValue(SimpleFriendData a, SimpleFriendData b)
        {
            if (a != null && b != null)
            {
                // Sorts by favor in descending order. For a.favor 80 and b.favor 120 this returns
                // 40, a positive number, so b is placed before a. A null entry compares equal to
                // everything.
                return b.favor - a.favor;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// The broadcast's two names are formatted into text 90161752 and shown as an ExpressLove
        /// record notice. No local list or counter changes.
        /// </summary>
        private void OnRecieveExpressWorldNotify(BContactNoticeBroadcast1655 _msg)
        {
            RecordNoticeClass noticclass = new RecordNoticeClass();
            noticclass.m_RecordNotice = RecordNotice.ExpressLove;
            noticclass.m_strContent = CTools.GetTextByStrID(90161752, _msg.mate1, _msg.mate2);
            m_iMoudlePlay.InstanceRecordNoticeLogic.Open(noticclass);
        }

        /// <summary>
        /// After the server confirms a confession is allowed, the mutual-crush notice window is
        /// closed, then the letter window is opened. The letter window opens only if the role is
        /// still in the friend list.
        /// </summary>
        private void OnRecieveCanExpressResult(SCheckReqContactValidRsp1678 _msg)
        {
            // A non-zero rst does nothing here, not even a log line.
            if (_msg.rst == 0)
            {
                if (this._UiMarriageBothFavorNotifyLogic != null)
                {
                    this._UiMarriageBothFavorNotifyLogic.Close();
                    _UiMarriageBothFavorNotifyLogic = null;
                }
                FriendInfo fInfo = m_iMoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == _msg.roleId);
                if (fInfo != null)
                {
                    OpenExpressOtherLetterWindow(_msg.roleId, fInfo.Name);
                }
            }						
        }

		/// <summary>
		/// The skill messages are passed to the skill window logic. Reading the property creates
		/// that logic on demand.
		/// </summary>
		private void OnSUseMarrySkillMsg2609(SUseMarrySkillMsg2609 obj)
		{
			UiMarriageSkillMainLogic.SetUseSkillPositionInfo(obj);
		}

		private void OnSUnlockMarrySkillPositionMsg2607(SUnlockMarrySkillPositionMsg2607 obj)
		{
			UiMarriageSkillMainLogic.SetUnLockSkillPositionInfo(obj);
		}

		private void OnSMarrySkillInfoMsg2605(SMarrySkillInfoMsg2605 obj)
		{
			UiMarriageSkillMainLogic.SetUseMarrySkillAllInfo(obj);
		}

        /// <summary>
        /// 判断是否可表白，主要是解决终端显示问题
        /// </summary>
        public void SendPreExpressToOther(int _roleid,string _name)
        {
            // Only the role id is sent. The letter window opens from the 1678 reply, using the
            // name taken from the friend list.
            CCheckReqContactValid1677 msg = new CCheckReqContactValid1677();
            msg.roleId = _roleid;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        private void OpenExpressOtherLetterWindow(int _roleid, string _name)
        {
            this.UiExpressOtherLetterLogic.Open(_roleid,_name);
        }

        /// <summary>
        /// Opens the letter-to-me window with no letter argument, unlike
        /// OpenExpressToMeEffectWindow, which passes one.
        /// </summary>
        public void OpenExpressMeLetterWindow()
        {
            this.UiExpressMeLetterLogic.Open();
        }

        

        // 请求结婚主界面
        public void AskMainUIInfo()
        {
            // The have-partner badge is removed before each request and is not set again by the
            // 1619 handler in this class.
            m_iMoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.HaveMate);
            CReqMarryMainMsg1618 msg = new CReqMarryMainMsg1618();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// type 0 means no partner and clears MyMate. Any other type creates or updates MyMate and
        /// clears all courtship lists, so a stale crush or letter is never shown next to a partner.
        /// </summary>
        private void OnRecieveMainUIInfo(SRspMarryMainMsg1619 _msg)
        {
            //表示未婚
            if (_msg.type == 0)
            {
                if (this.MyMate != null)
                {
                    this.MyMate = null;
                }
            }
            //表示有配偶
            else
            {
                if (this.MyMate == null)
                {
                    this.MyMate = new CMateInfo();
                }
                // The partner's avatar is rebuilt from the message on every reply, not updated in
                // place.
                CAvatar templeAvatarData = new CAvatar();
                templeAvatarData.GetAvatarListByMessage(_msg.mateAvatar);

                this.MyMate.cAvatar = templeAvatarData;

                this.MyMate.MountDataId = _msg.mount;
                this.MyMate.nRoleId = _msg.mateId;
                this.MyMate.StartTime = _msg.contactTime;
                this.MyMate.Charm = _msg.mateCharm;
                this.ltBothFavorInfo.Clear();
                this.ltSerectMyFavor.Clear();
                this.ltHadExpressed.Clear();
                this.ltRecieveExpressInfo.Clear();
                this.ltFindMateBothFavor.Clear();
                this.ltFindMateMyFavor.Clear();
            }
            // Both of these values are set whichever branch was taken above.
            SecretLoveMeNum = _msg.beSecretLoveNum;
            this.mCharmValue = _msg.charm;
            // Both events fire for either type, main UI first and then partner state.
            if (EventRefreshMainUI != null)
            {
                EventRefreshMainUI();
            }
            if (this.EventRefreshMateState != null)
            {
                this.EventRefreshMateState();
            }
        }
        /// <summary>
        /// A mutual-crush notice sets the badge to 1 right away. It then requests the real count
        /// (1656) and my crush list, so both get corrected by their replies.
        /// </summary>
        private void OnRecieveBothFavorNotify(SNoticeSecretLoveEachOther1613 _msg)
        {
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.BothFavorNotify, 1);
            if (this.EventRecieveBothFavorNotify != null)
            {
                this.EventRecieveBothFavorNotify(true);
            }
            //数量加一
            CReqSecretLoveEachOtherNum1656 msg = new CReqSecretLoveEachOtherNum1656();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            //请求我的列表信息
            this.AskForMySecretLoveList();
        }

        /// <summary>
        /// Shows only the first pending mutual-crush notice, tells the server it was read, and
        /// removes it locally. The badge and HaveBothFavorNum then follow the remaining count.
        /// Listeners are told false only once the list is empty.
        /// </summary>
        public void OpenBothFavorNotifyWindow()
        {
            if (ltBothFavorInfo != null)
            {
                if (this.ltBothFavorInfo.Count > 0)
                {
                    // Example: with pending [7, 9], id 7 is shown and reported read. The list
                    // becomes [9], the badge and HaveBothFavorNum become 1, and no false event
                    // fires.
                    this.UiBothFavorNotifyLogic.Open(ltBothFavorInfo[0]); ;
                    // 通知消息已读
                    CReadSecretLoveEachOther1616 msg = new CReadSecretLoveEachOther1616();
                    msg.roleId = ltBothFavorInfo[0];
                    ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
                    this.ltBothFavorInfo.RemoveAt(0);
                    m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.BothFavorNotify, ltBothFavorInfo.Count);

                    HaveBothFavorNum = ltBothFavorInfo.Count;

                    if (this.ltBothFavorInfo.Count == 0)
                    {
                        if (this.EventRecieveBothFavorNotify != null)
                        {
                            this.EventRecieveBothFavorNotify(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 询问双方暗恋列表
        /// </summary>
        public void AskForBothFavorList()
        {
            // The reply, 1615, replaces the pending list and immediately shows its first entry.
            CReqSecretLoveEachOtherList1614 msg = new CReqSecretLoveEachOtherList1614();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// Replaces the pending mutual-crush ids with the server list and at once shows the first
        /// one. An empty list opens nothing.
        /// </summary>
        private void OnRecieveBothFavorList(SRspSecretLoveEachOtherList1615 _msg)
        {
            if (this.ltBothFavorInfo != null)
            {
                this.ltBothFavorInfo.Clear();
            }
            // The badge is set to the full count here. OpenBothFavorNotifyWindow then removes the
            // first entry and lowers the badge by one.
            this.ltBothFavorInfo.AddRange(_msg.roleIdList);
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.BothFavorNotify, ltBothFavorInfo.Count);

            this.OpenBothFavorNotifyWindow();
        }

        /// <summary>
        /// 分手
        /// </summary>
        public void SendBreakupWithId(int _roleid)
        {
            // Sends 1653 with type 0. The 1654 reply triggers a new 1618 request, and a 1619 reply
            // of type 0 clears MyMate.
            CMarryPartMsg1653 msg = new CMarryPartMsg1653();
            msg.type = 0;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        private void OnRecieveBreakupResult(SMarryPartMsg1654 _msg)
        {
            if (_msg.rst == 0)
            {
                this.AskMainUIInfo();
            }
            else
            {
                BLog.E(this, "MRG:@分手失败了原因：" + _msg.rst);
            }
        }

        #region 红点控制
        /// <summary>
        /// Mutual-crush count. It is set from 1657 and from the pending list in
        /// OpenBothFavorNotifyWindow, and it is zeroed on acceptance and in Release.
        /// </summary>
        public int HaveBothFavorNum { get; private set; }
        /// <summary>
        /// The server count overwrites both the local counter and the badge. Listeners hear whether
        /// any mutual crush is pending.
        /// </summary>
        private void OnRecieveBothFavorNum(SRspSecretLoveEachOtherNum1657 _msg)
        {
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.BothFavorNotify, _msg.num);
            HaveBothFavorNum = _msg.num;
            if (this.EventRecieveBothFavorNotify != null)
            {
                this.EventRecieveBothFavorNotify(HaveBothFavorNum > 0);
            }
        }
        
        //收到的表白信数量
        public int HaveExpressMeNum { get; private set; }
        //未读的婚书数量
        public int HaveExpressNoReadMeNum { get; private set; }

        /// <summary>
        /// Both counters come straight from the server. The badge shows the unread count, while
        /// listeners hear whether any letter exists at all.
        /// </summary>
        private void OnRecieveExpressMeNum(SRspContactApplyNum1659 _msg)
        {
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.ExpressMeNotify, _msg.notReadNum);
            HaveExpressMeNum = _msg.totalNum;
            HaveExpressNoReadMeNum=_msg.notReadNum;
            if (this.EventRecieveExpressToMeNotify != null)
            {
                this.EventRecieveExpressToMeNotify(HaveExpressMeNum > 0);
            }
        }
        /// <summary>
        /// 移除好友时候需要进行的操作
        /// </summary>
        private void RemoveFriend(int _friendid)
        {
            // Only my two crush sets change here. Find-partner lists and received letters keep the
            // removed friend until their next refresh.
            if (ltSerectMyFavor != null && ltSerectMyFavor.Contains(_friendid))
            {
				ltSerectMyFavor.Remove(_friendid);
                if (this.EventOnFavorPlayer != null)
                {
                    EventOnFavorPlayer(_friendid, false);
                }
            }

            if (ltSerectBothFavorInfo != null && ltSerectBothFavorInfo.Contains(_friendid))
            {
                ltSerectBothFavorInfo.Remove(_friendid);
            }
        }
        #endregion

        /// <summary>
        /// Moves a friend from the not-eligible list to the eligible list once favor reaches
        /// for_friends_value. The friend is appended at the end, without re-sorting. Favor drops
        /// are ignored, and a friend already in the eligible list is not added again.
        /// </summary>
        private void OnChangeFriendFavorValue(int roleid, int _value)
        {
            // Example: with for_friends_value 100, a friend at 80 in ltLessFriendId who rises to
            // 100 is moved, and listeners are told. A friend who is not in ltLessFriendId is not
            // added anywhere.
            if (_value >= MarryConfigData.Get().for_friends_value)
            {
                if (ltLessFriendId != null)
                {
                    SimpleFriendData sdf = this.ltLessFriendId.Find(p => p.friend == roleid);
                    if (sdf != null)
                    {
                        ltLessFriendId.Remove(sdf);
                        if (this.ltEnoughtFriendId.Find(p => p.friend == roleid) == null)
                        {
                            ltEnoughtFriendId.Add(sdf);
                            if (this.EventRefreshFindMateList != null)
                            {
                                EventRefreshFindMateList();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 重连成功情况下进行的处理
        /// </summary>
        public void ReconnectSuccess()
        {
            //请求己方表白数量
            CReqSecretLoveEachOtherNum1656 msg = new CReqSecretLoveEachOtherNum1656();
            // Only the two counts are requested again. The crush, letter and partner lists are not
            // refetched here.
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            CReqContactApplyNum1658 msg2 = new CReqContactApplyNum1658();
            ATPackage.Instance.SendToServer(msg2, m_iMoudlePlay.Master.NetGame);

            //记得关掉设计界面
            if (this.MarriageEquipLogic != null)
            {
                this.MarriageEquipLogic.Close();
            }
            // Reading MarriageEquipLogic and UiMarriageLogic creates them if they are missing.
            // Both checks therefore pass, and Close runs even on an object created just now.
            if (this.UiMarriageLogic != null)
            {
                this.UiMarriageLogic.Close();
            }
        }

        /// <summary>
        /// Polls the count of love letters addressed to me every 30 seconds of accumulated frame
        /// time, except while on a cross-server battle server. Subtracting 30 instead of resetting
        /// to zero keeps the leftover time, so if fCDTime reaches 30.4 it restarts at 0.4 and the
        /// period does not drift with frame length.
        /// </summary>
        public void Update(float _fDeltaTime)
        {
            //跨服期间不请求
            if (!m_iMoudlePlay.bInBattleServer)
            {
                if (this.fCDTime < 30)
                {
                    this.fCDTime += _fDeltaTime;
                }
                else
                {
                    // Only one request is sent per frame even after a long stall. If fCDTime has
                    // grown to 95 it takes three more frames to work back under 30, sending one
                    // request in each.
                    this.fCDTime -= 30;
                    CReqContactApplyNum1658 msg2 = new CReqContactApplyNum1658();
                    ATPackage.Instance.SendToServer(msg2, m_iMoudlePlay.Master.NetGame);
                }
            }
        }

        #region 角色头像界面相关
        //明菜单-->好友信息-->右侧按钮
        public void OpenTheFriendMenuBtn(FriendInfo _info)
        {
            List<E_MenuButtonListItemType> _btnList = new List<E_MenuButtonListItemType>();
            _btnList.Add(E_MenuButtonListItemType.CheckInformation);
            _btnList.Add(E_MenuButtonListItemType.PrivateChat);
            _btnList.Add(E_MenuButtonListItemType.DeleteFriend);
            if (!CGameMaster.Instance.MoudlePlay.TeamLogic.HaveTeam || !CGameMaster.Instance.MoudlePlay.TeamLogic.IsExistTeam(_info.RoleId))
            {
                _btnList.Add(E_MenuButtonListItemType.InvitationAddTeam);
            }
            if (CGameMaster.Instance.MoudlePlay.LogicUnion.InUnion() && CGameMaster.Instance.MoudlePlay.LogicUnion.CanInviteOthers())
            {
                _btnList.Add(E_MenuButtonListItemType.InviteAddGuild);
            }
            _btnList.Add(E_MenuButtonListItemType.SendGift);
            // The placeholder sex and zero values given to the constructor are overwritten by the
            // assignments below.
            MenuListInfo mi = new MenuListInfo(_info.RoleId, _info.Name, _info.Power, 0, null,0,0,0, E_Sex.E_Sex_Boy, 0, 0);
            mi.bIsDefaultPosition = true;
            mi.AddMenuItemType(_btnList);
            mi.nTeamId = _info.TeamId;
            mi.HonorLevel = _info.nHonorLevel;
            // The head icon is set only when the career has a RoleBase entry. Otherwise strIcon
            // keeps whatever the constructor set.
            if (AData<RoleBase>.Dict.ContainsKey(_info.Career))
            {
                RoleBase _baseData = null;
                if (AData<RoleBase>.Dict.TryGetValue(_info.Career, out _baseData))
                {
                    mi.strIcon = _baseData.GetHeadIconBySex((E_Sex)_info.Sex);
                }
            }

            mi.eSex = (E_Sex)_info.Sex;
            mi.bIsOnLine = _info.IsOnline;
            mi.UnionName = _info.HomeName;
            mi.HonorLevel = _info.nHonorLevel;
            mi.PeakLevel = _info.Peaklevel;
            mi.LevelNum = _info.Level;
            mi.nCarrer = _info.Career;
            mi.nVipLv = _info.Viplevel;

            // Button clicks come back through OnClickFriendMenuListButon, which hands the chosen
            // type to the menu logic's ExecuteAction.
            m_iMoudlePlay.UiMenuListLogic.OpenMenuList(mi, OnClickFriendMenuListButon);
        }

        private void OnClickFriendMenuListButon(E_MenuButtonListItemType eItemType)
        {
            m_iMoudlePlay.UiMenuListLogic.ExecuteAction(eItemType);
        }
        #endregion

        #region 婚戒系统

        /// <summary>
        /// Created on first read with this class as owner. The 2590 handler and
        /// ShowHasChangedLetterTips both read it, so either one can create it.
        /// </summary>
        public UiMarriageChangeLetterLogic MarriageChangeLetterLogic
        {
            get
            {
                if (mMarriageChangeLetterLogic == null)
                {
                    mMarriageChangeLetterLogic = new UiMarriageChangeLetterLogic(this);
                }
                return mMarriageChangeLetterLogic;
            }
        }
        private UiMarriageChangeLetterLogic mMarriageChangeLetterLogic;

        public Action<bool> EventMarryRingState;

        /// <summary>
        /// Sends 2591 with no fields. Nothing local changes until a server message arrives.
        /// </summary>
        public void ReqMarryRingExchange()
        {
            CMarryRingExchange2591 msg = new CMarryRingExchange2591();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Passes exchangeState to listeners and fills the ring letter window with the letters
        /// before and after the exchange. Reading MarriageChangeLetterLogic creates that window
        /// logic on first use.
        /// </summary>
        void OnMarryRingState(SMarryRingState2590 msg)
        {
            if (EventMarryRingState != null)
            {
                EventMarryRingState(msg.exchangeState);
            }
            MarriageChangeLetterLogic.SetUpLetter(msg.excBefore, msg.excLast);
        }

        /// <summary>
        /// When tips is true, the title notice for itemId is shown. When it is false, nothing
        /// happens.
        /// </summary>
        void OnOffLineLoginRingExchangeTips(SOffLineLoginRingExchangeTips2592 msg)
        {
            if (msg.tips)//已经换过，不需要了
            {
                ShowHasChangedLetterTips(msg.itemId);
            }
        }

        public void OpenChangeLetterRingWindow()
        {
            MarriageChangeLetterLogic.Open();
        }

        /// <summary>
        /// title_name holds a numeric text id. Int32.Parse throws if the config value is not a
        /// number. If the title is missing from the table, nothing is shown.
        /// </summary>
        public void ShowHasChangedLetterTips(int letterId)
        {
            // The letter id is mapped to a title id by the change-letter window logic. That title
            // id is then looked up in the TitleData table.
            int titleId = MarriageChangeLetterLogic.GetMarryTitleByLetterId(letterId);

            TitleData data = null;
            AData<TitleData>.Dict.TryGetValue(titleId, out data);

            if (data != null)
            {
                int strId = Int32.Parse(data.title_name);
                // The title name is colored by title_color and inserted into text 90200957 for the
                // notice.
                string titleName = TxtData.GetItemNameFormatedByChatItemQuality(data.title_color, CTools.GetTextByStrID(strId));
                
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90200957, titleName), 0);
            }
        }
        #endregion

        #region 2611 [S->C] 结婚系统每周每日信物回复
        
        /// <summary>
        /// The three memorial-day window logics below are created on first read, each with this
        /// class as owner.
        /// </summary>
        public UiMarriageMemorialDayGiftLogic MarriageMemorialDayGiftLogic
        {
            get
            {
                if (mMarriageMemorialDayGiftLogic == null)
                {
                    mMarriageMemorialDayGiftLogic = new UiMarriageMemorialDayGiftLogic(this);
                }
                return mMarriageMemorialDayGiftLogic;
            }
        }
        public UiMarriageMemorialDayLogic MarriageMemorialDayLogic
        {
            get
            {
                if (mMarriageMemorialDayLogic == null)
                {
                    mMarriageMemorialDayLogic = new UiMarriageMemorialDayLogic(this);
                }
                return mMarriageMemorialDayLogic;
            }
        }
        public UiMarriageMemorialDayMonthLogic MarriageMemorialDayMonthLogic
        {
            get
            {
                if (mMarriageMemorialDayMonthLogic == null)
                {
                    mMarriageMemorialDayMonthLogic = new UiMarriageMemorialDayMonthLogic(this);
                }
                return mMarriageMemorialDayMonthLogic;
            }
        }

        private UiMarriageMemorialDayGiftLogic mMarriageMemorialDayGiftLogic;
        private UiMarriageMemorialDayLogic mMarriageMemorialDayLogic;
        private UiMarriageMemorialDayMonthLogic mMarriageMemorialDayMonthLogic;

        /// <summary>
        /// Raised at the end of every 2611 message, whatever parts it carried.
        /// </summary>
        public Action EventRefreshMarrySouvenirWeek;
        public Action<bool> EventShowMonth;
        
        
        /// <summary>
        /// The monthly gift box takes priority. When it is buyable and its purchase count is below
        /// gift_num, the weekly box is not offered, and the weekly info is set up with the month
        /// type. Otherwise the weekly box is offered only when its own count is below its gift_num.
        /// </summary>
        void OnMarrySouvenirWeek2611(SMarrySouvenirWeek2611 msg)
        {
            MarriageMemorialGiftType marriageMemorialGiftType = MarriageMemorialGiftType.None;
            if (msg.marrySouvenirMonth != null)
            {
                if (msg.marrySouvenirMonth.showBuyInfo)
                {
                    MarryGiftBoxMonthData giftMonthData = null;
                    bool isHave = AData<MarryGiftBoxMonthData>.Dict.TryGetValue(msg.marrySouvenirMonth.modelId, out giftMonthData);
                    // Buyable when fewer than gift_num were bought. For example, with gift_num 3,
                    // counts 0 to 2 offer the gift and 3 does not.
                    if (isHave && msg.marrySouvenirMonth.souvenirDayBuyNum < giftMonthData.gift_num)
                    {
                        marriageMemorialGiftType = MarriageMemorialGiftType.GiftType_Month;
                    }
                }
                // EventShowMonth fires whenever the month part is present, passing showPlayFace,
                // whatever the result of the buy checks.
                if (EventShowMonth != null)
                {
                    EventShowMonth(msg.marrySouvenirMonth.showPlayFace);
                }
                // The month info is set up only if the month window logic already has its info
                // object. Reading the property still creates the window logic itself.
                if (MarriageMemorialDayMonthLogic.MarriageMemorialMonthInfo != null)
                {
                    MarriageMemorialDayMonthLogic.MarriageMemorialMonthInfo.SetUp(msg.marrySouvenirMonth);
                }
            }

            if (msg.marrySouvenirWeek != null)
            {
                if (marriageMemorialGiftType != MarriageMemorialGiftType.GiftType_Month)
                {
                    if (msg.marrySouvenirWeek.showBuyInfo)
                    {
                        MarryGiftBoxWeekData giftWeekData = null;
                        // Example with week gift_num 2: purchase counts 0 and 1 give
                        // GiftType_Week, and 2 gives None. A model id missing from the table also
                        // gives None.
                        bool isHave = AData<MarryGiftBoxWeekData>.Dict.TryGetValue(msg.marrySouvenirWeek.modelId, out giftWeekData);
                        if (isHave)
                        {
                            if (msg.marrySouvenirWeek.souvenirDayBuyNum < giftWeekData.gift_num)
                            {
                                marriageMemorialGiftType = MarriageMemorialGiftType.GiftType_Week;
                            }
                            else
                            {
                                marriageMemorialGiftType = MarriageMemorialGiftType.None;
                            }
                        }
                        else
                        {
                            marriageMemorialGiftType = MarriageMemorialGiftType.None;
                        }
                    }
                    else
                    {
                        marriageMemorialGiftType = MarriageMemorialGiftType.None;
                    }
                }

                // Like the month part, SetUp runs only when the info object exists. It receives
                // the gift type decided above.
                if (MarriageMemorialDayLogic.MarriageMemorialDayInfo != null)
                {
                    MarriageMemorialDayLogic.MarriageMemorialDayInfo.SetUp(msg.marrySouvenirWeek, marriageMemorialGiftType);
                }
            }

            // Fires even when both parts were null and nothing was set up.
            if (EventRefreshMarrySouvenirWeek != null)
            {
                EventRefreshMarrySouvenirWeek();
            }
        }

        /// <summary>
        /// The window logic is released after closing, so the next access to the property builds a
        /// new one.
        /// </summary>
        public void CloseMarriageMemorialDayLogic()
        {
            MarriageMemorialDayLogic.Close();
            mMarriageMemorialDayLogic = null;
        }
        
        public void OpenMarriageMemorialDayGiftLogic(int modelId)
        {
            MarriageMemorialDayGiftLogic.Open(modelId);
        }

        /// <summary>
        /// 请求领取每日每周信物赠送权
        /// </summary>
        public void SendMarrySouvenirDayGetGift2613(int modelId, int getType, int getNum)
        {
            // The three values are sent unchanged, and nothing local changes here.
            CMarrySouvenirDayGetGift2613 msg = new CMarrySouvenirDayGetGift2613();
            msg.modelId = modelId;
            msg.getType = getType;
            msg.getNum = getNum;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        #endregion

        #region 婚姻装备相关
        /// <summary>
        /// Raised with the box id after a 2616 update found a matching box.
        /// </summary>
        public Action<int> EventMarryEquipBoxUpdate;

        public UiMarriageEquipLogic MarriageEquipLogic
        {
            get
            {
                if (mMarriageEquipLogic == null)
                {
                    mMarriageEquipLogic = new UiMarriageEquipLogic(this);
                }
                return mMarriageEquipLogic;
            }
        }
        private UiMarriageEquipLogic mMarriageEquipLogic;

        /// <summary>
        /// Replaces the shared equipment list with the server's boxes, sorts them, and recomputes
        /// the red dot. If the window logic's list is null, the message is ignored.
        /// </summary>
        void OnMarryEquipBox(SMarry_EquipBox2615 msg)
        {
            if (MarriageEquipLogic.ltCMarryEquipInfo != null)
            {
                // Clear runs only when there is something to clear. A null or empty marryEquipBox
                // leaves an empty list, which is still sorted and checked for the red dot.
                if (MarriageEquipLogic.ltCMarryEquipInfo.Count > 0)
                {
                    MarriageEquipLogic.ltCMarryEquipInfo.Clear();
                }
                if (msg.marryEquipBox != null && msg.marryEquipBox.Count > 0)
                {
                    for(int i = 0; i < msg.marryEquipBox.Count; i++)
                    {
                        MarryEquipInfo useInfo = new MarryEquipInfo();
                        useInfo.SetUp(msg.marryEquipBox[i]);
                        MarriageEquipLogic.ltCMarryEquipInfo.Add(useInfo);
                    }
                }
                // Sorting uses the window logic's own comparison, and the red dot is recomputed
                // from the new list.
                MarriageEquipLogic.ltCMarryEquipInfo.Sort(MarriageEquipLogic.Sort);
                MarriageEquipLogic.ReSetRedPoint();
            }
        }

        /// <summary>
        /// Updates only the box whose id matches, then recomputes the red dot and tells listeners.
        /// An id not in the list is ignored.
        /// </summary>
        void OnMarryEquipBoxUpdate(SMarryEquipBoxUpdate2616 msg)
        {
            if (msg.marryEquipBox != null)
            {
                if (MarriageEquipLogic.ltCMarryEquipInfo != null && MarriageEquipLogic.ltCMarryEquipInfo.Count > 0)
                {
                    for (int i = 0; i < MarriageEquipLogic.ltCMarryEquipInfo.Count; i++)
                    {
                        if (msg.marryEquipBox.marryEquipId == MarriageEquipLogic.ltCMarryEquipInfo[i].MarryEquipId)
                        {
                            MarriageEquipLogic.ltCMarryEquipInfo[i].UpdateInfo(msg.marryEquipBox);
                            MarriageEquipLogic.ReSetRedPoint();
                            if (EventMarryEquipBoxUpdate != null)
                            {
                                EventMarryEquipBoxUpdate(msg.marryEquipBox.marryEquipId);
                            }

                            // Stops at the first match, so only one box with a given id is
                            // updated.
                            break;
                        }
                    }
                }
                
            }
        }

        /// <summary>
        /// oneKeyStrengthen is sent unchanged, and nothing local changes until a server message
        /// arrives.
        /// </summary>
        public void SendMarryEuqipBoxStrengthen2617(int marryEquipId, bool oneKeyStrengthen)
        {
            CMarryEquipBoxStrengthen2617 msg = new CMarryEquipBoxStrengthen2617();
            msg.marryEquipId = marryEquipId;
            msg.oneKeyStrengthen = oneKeyStrengthen;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public void OpenEquipBoxWindown()
        {
            // Reading the property creates the logic if needed, so this check passes and Open
            // runs.
            if (MarriageEquipLogic != null)
            {
                MarriageEquipLogic.Open();
            }
        }

        /// <summary>
        /// Material and coin changes can change whether an upgrade is affordable, so the equipment
        /// red dot is recomputed.
        /// </summary>
        void OnUpdateMaterial(int nItemId)
        {
            MarriageEquipLogic.ReSetRedPoint();
        }

        void UpdateItemMaterial(E_CoinType coinType, int lastValue, int newValue)
        {
            MarriageEquipLogic.ReSetRedPoint();
        }

        #endregion

        #endregion
    }
}
