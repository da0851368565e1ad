/*
 * Builds another player's business card and runs the voice features of the social logic. A card
 * request starts a chain in which each server reply handler sends the next request: basic info,
 * then equipment, then properties, then avatar, filling the shared m_OtherPlayerBasicInfo and
 * ending with OnMessageFinish. Friend comparers, a red-point check and favor and gift notices work
 * from friend data and text tables. The voice half records, uploads, downloads and plays
 * push-to-talk clips through ITMGContext. It also runs team and union rooms with a small state
 * machine of joining, current, quitting, stopped and next-to-join room records, so that only one
 * room change is in progress at a time.
 */
namespace RENLABEX.Game
{
    #region namespaces
    using RENLABEX.Data;
    using RENLABEX.Engine;
    using RENLABEX.Net;
    using message;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;
    using LiteCommon;
    using TencentMobileGaming;
    #endregion

    /// <summary>
    /// 社交子系统想逻辑类
    /// </summary>
    public partial class CLogicSocial : CLogicBase
    {
        #region Glamour
        /// <summary>
        /// Passes the new glamour value from the server message to EventUpdateGlamourValue; with no
        /// subscriber the message is dropped.
        /// </summary>
        private void HandleSUpdateGlamourMsg1597(SUpdateGlamourMsg1597 _msg)
        {
            if (EventUpdateGlamourValue != null)
            {
                EventUpdateGlamourValue(_msg.glamour);
            }
        }
        #endregion

        #region BusinessCard
        #region send receive
        /// <summary>
        /// 发送请求获得名片信息
        /// </summary>
        public void SendGetBusinessCardInfo(int nSpriteId)
        {
            // First step of the card chain: sends the role id, and the reply goes to
            // OnReceiveGetBusinessCardInfo.
            CGetRoleVisitingCardInfoMsg225 _SendData = new CGetRoleVisitingCardInfoMsg225();

            _SendData.roleId = nSpriteId;

            ATPackage.Instance.SendToServer(_SendData, m_iMoudlePlay.Master.NetGame);
        }
        private void OnReceiveGetBusinessCardInfo(SRoleVisitingCardInfoMsg226 _GameData)
        {
            // An id of -1 is the failure reply: an open personal info window is closed and
            // listeners get false, and no further requests are sent.
            if (_GameData.id == -1)
            {
                if (CGameMaster.Instance.MoudlePlay.PersonalInfoLogic.IsShowing) {
                    CGameMaster.Instance.MoudlePlay.PersonalInfoLogic.Close();
                }
                if(OnMessageFinish != null)
                {
                    OnMessageFinish(false);
                }
                return;
            }
            // A new OtherPlayerBasicInfo replaces the previous one, so every later step of the
            // chain fills this object.
            m_OtherPlayerBasicInfo = new OtherPlayerBasicInfo(_GameData);
            //请求获得角色装备信息
            RequestTheEquipmentInfo();
        }
        /// <summary>
        /// 发送请求获得装备信息
        /// </summary>
        public void RequestTheEquipmentInfo()
        {
            // Uses the sprite id stored by the basic-info step, so m_OtherPlayerBasicInfo must
            // already be set before this is called.
            CGetRoleEquipsInfoMsg227 _SendData = new CGetRoleEquipsInfoMsg227();

            _SendData.roleId = m_OtherPlayerBasicInfo.spriteId;

            ATPackage.Instance.SendToServer(_SendData, m_iMoudlePlay.Master.NetGame);
        }
        private void OnReceiveGetEquipInfo(SRoleEquipsInfoMsg228 _GameData)
        {
            // An equipment reply that arrives before any basic info has been stored is ignored.
            if (m_OtherPlayerBasicInfo == null)
            {
                return;
            }
            m_OtherPlayerBasicInfo.spriteId = _GameData.roleId;
            // The equipment list is created only when missing; items are appended to whatever the
            // list already holds.
            if (m_OtherPlayerBasicInfo.ltEquipIteminfos == null)
                m_OtherPlayerBasicInfo.ltEquipIteminfos = new List<CEquipItemInfo>();
            for (int i = 0; i < _GameData.equips.Count; i++)
            {
                // Each equipment entry becomes an item info and a cell placed at the item's
                // position; later steps match inlay and strengthen data to these cells by
                // position.
                CEquipItemInfo _Item = new CEquipItemInfo(_GameData.equips[i]);
               
                m_OtherPlayerBasicInfo.ltEquipIteminfos.Add(_Item);
                var _equipItemCell = new CEquipItemCell(_Item.Position);
                if (_equipItemCell != null)
                {
                    _equipItemCell.SetItem(_Item);
                    m_OtherPlayerBasicInfo.m_ltEquipCells.Add(_equipItemCell);
                }
            }

            if(_GameData.posInlayInfos!=null)
            {
                 for(int j=0;j<_GameData.posInlayInfos.Count;j++)
                {
                    // Turns the inlay slot id into a cell position by subtracting the constant
                    // base and adding one, so a posId equal to the base maps to position 1 and
                    // base + 4 maps to position 5.
                    int nCellID = _GameData.posInlayInfos[j].posId - 19020001 + 1;

                    // Every cell at the matching position gets the inlay data; a slot with no
                    // equipped cell at that position is skipped.
                    for (int k =0 ; k< m_OtherPlayerBasicInfo.m_ltEquipCells .Count ; k++)
                    {
                         if(nCellID == m_OtherPlayerBasicInfo.m_ltEquipCells[k].position)  {                                          
                          CEquipItemCell _CurrItemCell = m_OtherPlayerBasicInfo.m_ltEquipCells[k];
                             if (_CurrItemCell != null)
                            {
                                _CurrItemCell.RefreshJewelServerData(_GameData.posInlayInfos[j]);
                             }
                         }
                     }
                }
            }
            //赋值强化等级
            for (int i = 0; i < _GameData.posLevels.Count; i++)
            {
                // Strengthen levels are copied by matching pos to the cell position; a level for
                // an empty position changes nothing.
                for (int j = 0; j < m_OtherPlayerBasicInfo.m_ltEquipCells.Count; j++)
                {
                    if (m_OtherPlayerBasicInfo.m_ltEquipCells[j].position == _GameData.posLevels[i].pos)
                    {
                        m_OtherPlayerBasicInfo.m_ltEquipCells[j].strengthenLevel = _GameData.posLevels[i].level;
                    }
                }
            }
            //赋值强化等级
            for (int i = 0; i < m_OtherPlayerBasicInfo.ltEquipIteminfos.Count; i++)
            {
                // The same levels are copied again onto the item infos by Position, so the cells
                // and the item list report the same level.
                for (int j = 0; j < _GameData.posLevels.Count; j++)
                {
                    if (m_OtherPlayerBasicInfo.ltEquipIteminfos[i].Position == _GameData.posLevels[j].pos)
                    {
                        m_OtherPlayerBasicInfo.ltEquipIteminfos[i].nStrengthenLevel  = _GameData.posLevels[j].level;
                    }
                }
            }
            // The five equipment totals from the reply are stored by property type; the dictionary
            // is created only if missing.
            if (m_OtherPlayerBasicInfo.DicEquipProperty == null) {
                m_OtherPlayerBasicInfo.DicEquipProperty = new MELRATRADictionary<CPropertyFightMechanism.TPropertyType, int>();
            }
            m_OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_Health, _GameData.health);
            m_OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_AttackMinAdd, _GameData.attackMin);
            m_OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_AttackMaxAdd, _GameData.attackMax);
            m_OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_Defense, _GameData.defense);
            m_OtherPlayerBasicInfo.DicEquipProperty.Add(CPropertyFightMechanism.TPropertyType.E_Armor, _GameData.armor);

            // Marks equipment as loaded, then sends the property request; star levels are set up
            // after that request has gone out.
            m_OtherPlayerBasicInfo.bIsInitEquip = true;
            //获得角色属性
            GetPropertyInfo();

            //赋值星力
            m_OtherPlayerBasicInfo.SetupLings(_GameData.starLevels);
        }

        private void GetPropertyInfo()
        {
            // Third request of the chain, keyed by the same sprite id; the reply is handled by
            // OnReceiveGetPropertyInfo.
            CGetRolePropsInfoMsg229 GData = new CGetRolePropsInfoMsg229();
            GData.roleId = m_OtherPlayerBasicInfo.spriteId ;
            ATPackage.Instance.SendToServer(GData, m_iMoudlePlay.Master.NetGame);
        }

        private void OnReceiveGetPropertyInfo(SRolePropsInfoMsg230 _GameData)
        {
            // Each property id in the reply is cast to TPropertyType and used as the index into
            // the fight property mechanism, overwriting any earlier value for that type.
            if (m_OtherPlayerBasicInfo.MechPropertyFight == null) {
                m_OtherPlayerBasicInfo.MechPropertyFight = new CPropertyFightMechanism();
            }
            for (int i = 0; i < _GameData.props.Count; i++)
            {
                m_OtherPlayerBasicInfo.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)_GameData.props[i].propId] = _GameData.props[i].propVal;
            }
            // The property group layout is fetched from the UI logic only once and kept for later
            // replies.
            if (m_OtherPlayerBasicInfo.ltPropGroup == null) {
                m_OtherPlayerBasicInfo.ltPropGroup = m_iMoudlePlay.LogicUi.GetRoleInfoWndPropertyGroup(new int[]{-1});
            }
            // Marks properties as loaded and moves on to the avatar request, the last step of the
            // chain.
            m_OtherPlayerBasicInfo.bIsInitProperty = true;

            GetTheRoleInfo();
        }
        private void GetTheRoleInfo()
        {
            // Requests the appearance of the same sprite; the reply goes to OnReceiveGetImageInfo.
            CGetRoleAvatarMsg252 GData = new CGetRoleAvatarMsg252();
            GData.spriteId = m_OtherPlayerBasicInfo.spriteId;
            ATPackage.Instance.SendToServer(GData, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 得到角色的外观信息
        /// </summary>
        /// <param name="_GameData"></param>
        private void OnReceiveGetImageInfo(SRoleAvatorMsg253 _GameData)
        {
            // Builds the avatar from the message, stores it and marks the image as loaded; this
            // ends the chain with a refresh of the designer view and OnMessageFinish(true).
            CAvatar mAvatar = new CAvatar();
            mAvatar.GetAvatarListByMessage(_GameData.avatar);
            m_OtherPlayerBasicInfo.cAvatar = mAvatar;
            m_OtherPlayerBasicInfo.bIsInitImage = true;
            if(m_iMoudlePlay.PersonalInfoLogic.RefreshTheDesigner != null)
            {
                m_iMoudlePlay.PersonalInfoLogic.RefreshTheDesigner();
            }
            if(OnMessageFinish != null)
            {
                OnMessageFinish(true);
            }
           
            
        }
        #endregion
        #endregion

        #region Social
        #region 好友系统
        #region Comparer
        /// <summary>
        /// 在线优先
        /// </summary>
        public int OnLineSort(FriendInfo a, FriendInfo b)
        {
            // Online friends come before offline ones, and within each group higher favor comes
            // first. Equal favor returns 0.
            if (a.IsOnline && !b.IsOnline)
                return -1;
            else if (!a.IsOnline && b.IsOnline)
                return 1;

            // Favor is the tie-breaker inside the online and offline groups, higher favor sorting
            // first.
            if (a.nFavor > b.nFavor)
                return -1;
            else if (a.nFavor < b.nFavor)
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// 好友度优先
        /// </summary>
        public int FavorSort(FriendInfo a, FriendInfo b)
        {
            // Comparison for sorting by favor, highest first; friends with equal favor compare as
            // 0.
            if (a.nFavor > b.nFavor)
                return -1;
            else if (a.nFavor < b.nFavor)
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// 最近聊天优先
        /// </summary>
        public int LastTimeSort(FriendInfo a, FriendInfo b)
        {
            // Larger lastTime sorts first, so the friend chatted with most recently comes first;
            // equal times compare as 0.
            if (a.lastTime > b.lastTime)
                return -1;
            else if (a.lastTime < b.lastTime)
                return 1;
            else
                return 0;
        }
        #endregion

        #region 逻辑
        /// <summary>
        /// 获取是否显示社交红点的时候:
        /// 当有申请好友的时候；
        /// 或者有好友系统的任务的时候
        /// </summary>
        /// <returns></returns>
        public bool IsNeedShowTheRedPoint()
        {
            // The red point shows when at least one friend application is pending or the task
            // logic's task list holds any entry; both empty gives false.
            if (ApplyFriendList.Count > 0)
            {
                return true;
            }

            if (CGameMaster.Instance.MoudlePlay.LogicTask.ltTaskInfoList.Count > 0)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// 好友度变化推送--通知
        /// </summary>
        /// <param name="_gamedata"></param>
        void OnSUpdateFriendFavor(SUpdateFriendFavorMsg705 _gamedata)
        {
            // Type 0 is a friendship favor change, type 1 an enemy point update handed to
            // OnHandleUpdateEnemyPoint; any other type is ignored.
            if (_gamedata.type == 0)
            {
                // 提升 弹tips
                string _oldstr = null, str = null, colorStr = null, stageStr = null;
                int need = 0;
                // Both the old and the new favor are turned into a stage name; only the names are
                // compared, the other outputs are filled but not used for the tip.
                FriendShipData.GetTheFriendShipInfo(_gamedata.oldFavor, ref _oldstr, ref stageStr, ref need);
                FriendShipData.GetTheFriendShipInfo(_gamedata.nowFavor, ref str, ref colorStr, ref need);
                // The tip appears only when the favor crosses into another stage, for example when
                // the old and new favor fall in different stages; a rise within one stage shows
                // nothing.
                if (_oldstr != str)
                {
                    Data.TxtData tipString;
                    if (LiteExtra.AData<Data.TxtData>.Dict.TryGetValue(90094835, out tipString))
                    {
                        string stringTips = string.Format(tipString.Txt,
                                          _gamedata.friendName, str);
                        CGameMaster.Instance.MoudlePlay.ShowNotice(stringTips, 0);
                    }
                }

                // OnChangeFavor is raised for every type 0 change, whether or not a tip was shown.
                if (OnChangeFavor != null)
                    OnChangeFavor(_gamedata.friendId, _gamedata.nowFavor);
            }
            else if (_gamedata.type == 1)
            {
                OnHandleUpdateEnemyPoint(_gamedata);
            }
        }
        /// <summary>
        /// 获取当前角色关系的名称
        /// </summary>
        /// <returns></returns>
        private string GetCurrentRelationName(FriendInfo m_aFriendInfo = null)
        {
            string str = "";
            switch (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType)
            {
                case E_FriendType.Base:
                    if (null == m_aFriendInfo) return null;
                    GameConfigData.Get().aRelationshipGroup.GetCurrentRelationship(m_aFriendInfo.nFavor);
                    break;
            }
            return str;
        }
        #endregion
        #endregion

        #region 赠送礼物
        /// <summary> 增加好友度后消息通知 </summary>
        void OnSendGetGiftMsg(SSendGetGiftMsg708 _gamedata)
        {
            Data.TxtData tipString;

            // The gift tip is shown only when its text entry exists in the text table.
            if (LiteExtra.AData<Data.TxtData>.Dict.TryGetValue(90094836, out tipString))
            {
                string playerName = "";
                // The friend name stays empty when the sender is not in FriendList.
                if (CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == _gamedata.friendId) != null)
                {
                    playerName = CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == _gamedata.friendId).Name;
                }

                string itemName = "";
                string num ="" ;

                if (LiteExtra.AData<Data.GiftData>.Dict[_gamedata.giftId] != null)
                {
                    Data.ItemBaseData temp;
                    if (LiteExtra.AData<Data.ItemBaseData>.Dict.TryGetValue(LiteExtra.AData<Data.GiftData>.Dict[_gamedata.giftId].item_id, out temp))
                    {
                        itemName = temp.name;
                    }
                    // The favor gained is the gift's per-item favor times the count, for example 5
                    // per item and a count of 3 shows 15; the item name stays empty when the item
                    // id is not in the item table.
                    num = (LiteExtra.AData<Data.GiftData>.Dict[_gamedata.giftId].add_value_friend * _gamedata.num).ToString();
                }
                // The format arguments are, in order, friend name, item name, gift count and total
                // favor gained.
                string tipstring = string.Format(tipString.Txt, playerName, itemName, _gamedata.num, num);
                CGameMaster.Instance.MoudlePlay.ShowNotice(tipstring, 0);
            }

        }
        #endregion
        #endregion

        #region  declare
        /// <summary>
        /// Read-only access to the stored local path of the current record.
        /// </summary>
        public string CurRecordLocalPath
        {
            get
            {
                return m_strCurRecordLocalPath;
            }
        }
        #endregion

        /// <summary>
        /// 开始录音
        /// </summary>
        public String StartRecord()
        {
            // Recording only starts once the voice engine is initialized; otherwise an empty
            // string is returned and nothing is recorded.
            if (m_bVoiceengineInit)
            {
                // Sets the voice mode to Message while recording; ResetRoomType later returns it
                // to the team or union mode.
                m_eVoiceType = E_VoiceType.Message;
                // The file name comes from the current time in Windows file-time ticks with an
                // .amr extension, placed under CloudVoicePath.
                m_strRecordFilePath = string.Format("{0}{1}{2}", CloudVoicePath, Path.DirectorySeparatorChar, DateTime.Now.ToFileTime() + ".amr");
                BLog.E(this, "m_strRecordFilePath=" + m_strRecordFilePath);
                int nRet = ITMGContext.GetInstance().GetPttCtrl().StartRecording(m_strRecordFilePath);
                if (nRet != 0)
                {
                    BLog.E(this, "StartRecording ret" + nRet);
                }
                else
                {
                    BLog.E(this, "StartRecording failed");
                }
                // The path is returned whatever StartRecording returned, so callers get the same
                // path the later upload uses.
                return m_strRecordFilePath;
            }
            else
            {
                BLog.E(this, "m_bVoiceengineInit is false");
                return "";
            }
        }

        /// <summary>
        /// Puts the voice mode back to match the current room and reapplies the stored mic and
        /// speaker settings; with no current room nothing changes.
        /// </summary>
        void ResetRoomType()
        {
            if (m_CurrTMGRoomData != null)
            {
                BLog.E(this, "resetroomType");
                // Only Team and Union rooms change the mode; any other room type leaves
                // m_eVoiceType as it was.
                if (m_CurrTMGRoomData.eRoomType == E_RoomType.Team)
                {
                    m_eVoiceType = E_VoiceType.Team;
                }
                else if (m_CurrTMGRoomData.eRoomType == E_RoomType.Union)
                {
                    m_eVoiceType = E_VoiceType.Union;
                }
                if (BMic)
                {
                    OpenMic();
                }
                else
                {
                    CloseMic();
                }
                if (BSpeaker)
                {
                    OpenSpeaker();
                }
                else
                {
                    CloseSpeaker();
                }
            }

        }


        /// <summary>
        /// 结束录音
        /// </summary>
        public void StopRecord(bool bCancel)
        {
            // Stops the pending record timer first, so its callback cannot fire after the
            // recording has ended.
            if (m_bVoiceengineInit)
            {
                if (m_aRecordCallBackInfo != null)
                {
                    TimeCallBack.Stop(m_aRecordCallBackInfo);
                    m_aRecordCallBackInfo = null;
                }
                BLog.E("Voice:停止录音");
                ITMGContext.GetInstance().GetPttCtrl().StopRecording();
                // When not cancelled the recorded file is uploaded; a zero upload return resets
                // nothing here, so the recording state stays set.
                if (!bCancel)
                {
                    BLog.E("Voice:上传录音文件");
                    int nRet = ITMGContext.GetInstance().GetPttCtrl().UploadRecordedFile(m_strRecordFilePath);
                    BLog.E("Voice:上传录音文件返回值：" + nRet);
                    // A nonzero upload return restores the room mode, clears the recording and
                    // upload state and reports true to EventVoiceUpload.
                    if (nRet != 0)
                    {
                        ResetRoomType();
                        m_bIsRecording = false;
                        m_aCurrUploadInfo = null;
                        if (EventVoiceUpload != null)
                        {
                            EventVoiceUpload(true);
                        }

                    }
                }
                else
                {
                    // A cancelled recording is not uploaded; the state is cleared and
                    // EventVoiceUpload gets true, the same as a failed upload.
                    ResetRoomType();
                    m_bIsRecording = false;
                    m_aCurrUploadInfo = null;
                    if (EventVoiceUpload != null)
                    {
                        EventVoiceUpload(true);
                    }

                }
            }
            else
            {
                BLog.E(this, "m_bVoiceengineInit is false");
            }

        }
        /// <summary>
        /// 离开房间
        /// </summary>
        public void LeaveRoom()
        {
            // Does nothing before the voice engine is initialized.
            if (!m_bVoiceengineInit)
            {
                return;
            }
            // The queued join is dropped first, so leaving does not rejoin a queued room once the
            // quit completes.
            m_NextJoinTMGRoomData = null;
            if (m_CurrTMGRoomData != null)
            {
                QuitRoom(m_CurrTMGRoomData.relationId);
            }
        }

        public void CheckJoinTeamRoomFromJoinTeamEvt()
        {

            // A team join event joins the team room unless voice is in Union mode, in which case
            // it only logs and stays in the union room.
            if (m_eVoiceType != E_VoiceType.Union)

            {
                JoinCurrTeamRoom();
                return;
            }
            else
            {
                BLog.E(this, "Voice:当前是" + m_eVoiceType + "状态，不进入组队频道");
            }
        }

        public void RefreshMyVoiceRoleType()
        {
            // The role is refreshed only when the engine is initialized, the union logic and the
            // player's union info exist, and the current room is a Union room.
            if (!m_bVoiceengineInit)
            {
                return;
            }
            if (m_iMoudlePlay.LogicUnion == null)
            {
                return;
            }
            if (m_iMoudlePlay.LogicUnion.playerUnionInfo == null)
            {
                return;
            }
            // Union anchors get the ANCHOR role and everyone else AUDIENCE.
            E_VoiceRole myVoiceRole = m_iMoudlePlay.LogicUnion.playerUnionInfo.IAmAnchor ? E_VoiceRole.ANCHOR : E_VoiceRole.AUDIENCE;
            if (m_CurrTMGRoomData == null)
                return;
            if (m_CurrTMGRoomData.eRoomType != E_RoomType.Union)
                return;
            // When the role changed, the mic setting follows it: open for an anchor, closed for an
            // audience member, and the new value is stored through BMic.
            if (m_CurrTMGRoomData.eRoleType != myVoiceRole)
            {
                BLog.E(this, "Voice:我当前的角色状态是:" + myVoiceRole);
                m_CurrTMGRoomData.eRoleType = myVoiceRole;
                BMic = m_CurrTMGRoomData.eRoleType == E_VoiceRole.ANCHOR ? true : false;
                if (BMic)
                {
                    OpenMic();
                }
                else
                {
                    CloseMic();
                }
            }

        }
        /// <summary>
        /// 加入组队语音房间
        /// </summary>
        public void JoinCurrTeamRoom()
        {

            // Joins the team's voice room by its voice id with the default ANCHOR role; without a
            // team a notice is shown instead.
            if (m_iMoudlePlay.TeamLogic.MyTeamInfo != null)
            {
                // Outside the editor, mic permission is requested through the Android linker when
                // it exists before joining.
                if (!Application.isEditor && AndroidFunctionLinker.Instance != null)
                    AndroidFunctionLinker.Instance.RequireMicPermission();
                BLog.E(this, "Voice:进入组队语音房间");
                JoinTMGVoiceRoom(m_iMoudlePlay.TeamLogic.MyTeamInfo.strTeamVoiceId, E_RoomType.Team);
            }
            else
            {
                BLog.E(this, "Voice:没有队伍");
                CGameMaster.Instance.MoudlePlay.ShowNotice(90098956, 0);
            }

        }
        /// <summary>
        /// 加入公会语音房间
        /// </summary>
        public void JoinCurrUnionRoom()
        {

            // Without union info a notice is shown; with union info but an empty voice id nothing
            // happens at all.
            if (m_iMoudlePlay.LogicUnion.playerUnionInfo != null)
            {
                if (!string.IsNullOrEmpty(m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionVoiceId))
                {
                    if (!Application.isEditor && AndroidFunctionLinker.Instance != null)
                        AndroidFunctionLinker.Instance.RequireMicPermission();
                    // The room role comes from whether the player is a union anchor.
                    E_VoiceRole MyRoomType = m_iMoudlePlay.LogicUnion.playerUnionInfo.IAmAnchor ? E_VoiceRole.ANCHOR : E_VoiceRole.AUDIENCE;
                    BLog.E(this, "Voice:进入公会语音房间");
                    JoinTMGVoiceRoom(m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionVoiceId, E_RoomType.Union, MyRoomType);
                }

            }
            else
            {
                BLog.E(this, "Voice:没有公会");
                CGameMaster.Instance.MoudlePlay.ShowNotice(90098957, 0);
            }
        }

        /// <summary>
        /// Reads pairs from members: even index is a member id, the next index its voice state.
        /// </summary>
        private void MemberVoiceHandler(int[] members, int count)
        {

            // Only used while in a Team room; member states reported in any other room are
            // ignored.
            if (null != m_CurrTMGRoomData && m_CurrTMGRoomData.eRoomType == E_RoomType.Team)
            {
                // The index steps by two and stops when it reaches count or when no full pair is
                // left; for example members {101, s1, 205, s2} with count 4 checks member 101 with
                // state s1, then 205 with s2.
                for (int i = 0; i < count && (i + 1) < members.Length; i++, ++i)
                {

                    if (m_iMoudlePlay.TeamLogic.MyTeamInfo != null)
                    {
                        for (int j = 0; j < m_iMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList.Count; ++j)
                        {
                            if (m_iMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList[j].nMemberId == members[i])
                            {
                                // A state equal to E_VoiceState.NONE marks the member silent, any
                                // other value speaking.
                                if (members[i + 1] == (int)E_VoiceState.NONE)
                                {
                                    m_iMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList[j].bspeak = false;
                                }
                                else
                                {
                                    m_iMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList[j].bspeak = true;
                                }

                                if (null != OnMemberVoice)
                                {
                                    // Listeners get the member's sprite id, not the id used in the
                                    // match; the search stops at the first matching member.
                                    OnMemberVoice(m_iMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList[j].nSpriteID);
                                }

                                break;
                            }
                        }
                    }
                }
            }
        }
        public bool CheckInTeamVoice()
        {

            // Checks the room being joined first, then the current room.
            return GetCurrRoomType().Equals(E_RoomType.Team);
        }
        public bool CheckInUnionVoice()
        {
            return GetCurrRoomType().Equals(E_RoomType.Union);
        }
        public E_RoomType GetCurrRoomType()
        {
            // A room still being joined takes precedence over the room already entered; with
            // neither, None is returned.
            if (m_CurrJoiningTMGRoomData != null)
            {
                return m_CurrJoiningTMGRoomData.eRoomType;
            }
            if (m_CurrTMGRoomData != null)
            {
                return m_CurrTMGRoomData.eRoomType;
            }

            return E_RoomType.None;
        }
        public bool GetMicState()
        {
            return BMic;
        }
        public bool GetSpeaker()
        {
            return BSpeaker;
        }

        /// <summary>
        /// The mic setting is kept in local settings under local_mic, default false; the setter
        /// writes every time but raises OnChangeMicAndSpeakerState only when the value actually
        /// changes.
        /// </summary>
        private bool BMic
        {
            set
            {
                if (BMic != value)
                {
                    LocalSettingHelper.SetBool("local_mic", value);
                    if (OnChangeMicAndSpeakerState != null)
                    {
                        OnChangeMicAndSpeakerState();
                    }
                }
                else
                {
                    LocalSettingHelper.SetBool("local_mic", value);
                }
            }
            get
            {
                return LocalSettingHelper.GetBool("local_mic", false);
            }
        }
        /// <summary>
        /// Same as BMic but under local_speaker with default true, so the speaker is on until
        /// turned off.
        /// </summary>
        private bool BSpeaker
        {
            set
            {
                if (BSpeaker != value)
                {
                    LocalSettingHelper.SetBool("local_speaker", value);
                    if (OnChangeMicAndSpeakerState != null)
                    {
                        OnChangeMicAndSpeakerState();
                    }
                }
                else
                {
                    LocalSettingHelper.SetBool("local_speaker", value);
                }

            }
            get
            {
                return LocalSettingHelper.GetBool("local_speaker", true);
            }
        }
        /// <summary>
        /// Reverse lookup of m_FileIdDic by scanning every entry; returns an empty string when no
        /// file id has that index.
        /// </summary>
        private string GetFileIdByIndex(int nIndex)
        {
            foreach (var _kv in m_FileIdDic)
            {
                if (_kv.Value == nIndex)
                {
                    return _kv.Key;
                }
            }
            return "";
        }

        /// <summary>
        /// Gives each new file id the next index from m_nFileIdIndex and returns the stored one on
        /// later calls, so a file id always maps to the same index.
        /// </summary>
        private int GetIndexByFileId(string strFileId)
        {
            if (!m_FileIdDic.ContainsKey(strFileId))
            {
                m_FileIdDic.Add(strFileId, m_nFileIdIndex++);
            }
            return m_FileIdDic[strFileId];
        }
        /// <summary>
        /// 播放录音（本地路径）
        /// </summary>
        /// <param name="strRecordLocalPath"></param>
        public void PlayRecordFromLocal(string strRecordLocalPath)
        {

            // Playback only runs once the voice engine is initialized.
            if (!m_bVoiceengineInit)
            {
                BLog.E(this, "Voice:m_bVoiceengineInit is false");
                return;
            }
            // Any pending delayed start is cancelled before a new one is scheduled, so quick
            // repeated taps play only the last clip, 0.5 seconds after the last call.
            TimeCallBack.StopAllSelf(delayPlayRecordFromLocal);
            TimeCallBack.BeginForNormalCallBack(delayPlayRecordFromLocal, 0.5f, delegate (object temp)
            {
                // A nonzero play return ends playback at once through OnPlaySoundEnd.
                if (ITMGContext.GetInstance().GetPttCtrl().PlayRecordedFile(strRecordLocalPath) != 0)
                {
                    OnPlaySoundEnd();
                }
                else
                {
                    // The previous end timer is stopped so only one end callback is pending.
                    if (null != m_aPlayInfo)
                    {
                        TimeCallBack.Stop(m_aPlayInfo);
                        m_aPlayInfo = null;
                    }

                    TimeCallBack.DelegateNormalCallBack _normalCallBack = (a) =>
                    {
                        TimeCallBack.Stop(m_aPlayInfo);

                        m_aPlayInfo = null;
                        OnPlaySoundEnd();
                    };

                    // The end timer runs only when the path matches the downloaded file of the
                    // current sound; it fires after the sound's length plus one second, for
                    // example 4 seconds for a 3-second clip. Any other path ends playback at once.
                    if (m_aCurrPlaySound != null && m_aCurrPlaySound.m_aDownloadInfo != null && m_aCurrPlaySound.m_aDownloadInfo.m_strPath == strRecordLocalPath)
                    {
                        m_aPlayInfo = TimeCallBack.BeginForNormalCallBack(this, m_aCurrPlaySound.m_nSoundSeconds + 1, _normalCallBack, TimeCallBack.E_Style.E_Style_Once);
                    }
                    else
                    {
                        m_aPlayInfo = null;
                        OnPlaySoundEnd();
                    }
                }
            }
             , TimeCallBack.E_Style.E_Style_Once);

        }
        /// <summary>
        /// 取消播放
        /// </summary>
        public void StopPlayRecord()
        {
            // Does nothing before the voice engine is initialized.
            if (!m_bVoiceengineInit)
            {
                return;
            }
            // Cancels a delayed start as well as the file in play, then restores the room mode and
            // mic and speaker settings.
            TimeCallBack.StopAllSelf(delayPlayRecordFromLocal);
            ITMGContext.GetInstance().GetPttCtrl().StopPlayFile();
            ResetRoomType();
        }




        /// <summary>
        /// 语音识别
        /// </summary>
        /// <param name="strFileId"></param>
        public void SpeechRecord(string strFileId)
        {
            if (!m_bVoiceengineInit)
            {
                BLog.E(this, "Voice:m_bVoiceengineInit is false");
                return;
            }
            BLog.E(this, "Voice:语音识别" + strFileId);
            // Speech is recognised with the LANGUAGE_TW_ID language. On failure, the upload state
            // is reset here because no result callback will arrive.
            int nRet = ITMGContext.GetInstance().GetPttCtrl().SpeechToText(strFileId, LANGUAGE_TW_ID);
            // A nonzero return is treated as a failure and reported as false to EventVoiceUpload,
            // after restoring the room mode and clearing the recording state.
            if (nRet != 0)
            {
                BLog.E(this, "Voice:语音识别失败");
                ResetRoomType();
                m_bIsRecording = false;
                m_aCurrUploadInfo = null;
                if (EventVoiceUpload != null)
                {
                    EventVoiceUpload(false);
                }
                return;
            }

        }

        /// <summary>
        /// 面前数据录音发送消息
        /// </summary>
        void ResolveCurrUploadInfo()
        {
            BLog.E(this, "Voice:ResolveCurrUploadInfo");
            // The voice message goes to the server only when the upload info has both a file id
            // and recognised content; otherwise only a log line is written.
            if (m_aCurrUploadInfo != null && m_aCurrUploadInfo.m_strId != null && m_aCurrUploadInfo.m_strContent != null)
            {
                {
                    BLog.E(this, "Voice:向服务器发送语音消息");
                    // Sends the stored message type, content, target role and file id together
                    // with m_nRecordTime.
                    SendMessage(m_aCurrUploadInfo.m_eType, m_aCurrUploadInfo.m_strContent, m_aCurrUploadInfo.m_nToRole, m_aCurrUploadInfo.m_strId, m_nRecordTime);
                }
            }
            else
            {
                BLog.E(this, "Voice:未向服务器提交消息");
            }
            // Whether sent or not, the recording and upload state is cleared and EventVoiceUpload
            // gets false.
            m_bIsRecording = false;
            m_aCurrUploadInfo = null;
            if (EventVoiceUpload != null)
            {
                EventVoiceUpload(false);
            }

        }

        /// <summary>
        /// 下载录音数据
        /// </summary>
        /// <param name="strFileId"></param>
        public void DownloadRecord(string strFileId)
        {
            // Downloads only once the voice engine is initialized.
            if (!m_bVoiceengineInit)
            {
                BLog.E(this, "m_bVoiceengineInit is false");
                return;
            }
            // The local file name is the file id's index, so downloading the same file id again
            // writes to the same path under CloudVoicePath.
            int nIndex = GetIndexByFileId(strFileId);
            string strFilePath = string.Format("{0}{1}{2}", CloudVoicePath, Path.DirectorySeparatorChar, nIndex + ".amr");
            // A nonzero return from the download call ends playback through OnPlaySoundEnd.
            if (ITMGContext.GetInstance().GetPttCtrl().DownloadRecordedFile(strFileId, strFilePath) != 0)
            {
                OnPlaySoundEnd();
            }
        }

        /// <summary>
        /// 加入TMGVoice房间
        /// </summary>
        private void JoinTMGVoiceRoom(string relationId, E_RoomType eRoomType, E_VoiceRole roleType = E_VoiceRole.ANCHOR)
        {
            // Ignored when the engine is not initialized or the relation id is null or empty.
            if (!m_bVoiceengineInit)
            {
                BLog.E(this, "Voice:m_bVoiceengineInit is false");
                return;
            }
            if (string.IsNullOrEmpty(relationId))
            {
                BLog.E(this, "Voice:relationId is null");
                return;
            }
            // The relation id must parse to a nonzero integer; a non-numeric id or "0" is
            // rejected.
            int nRelation = 0;
            int.TryParse(relationId, out nRelation);
            if (nRelation == 0)
            {
                BLog.E(this, "Voice:relationId parse failed ... relation:" + relationId);
                return;
            }
            //进入一个正在被打断的房间
            if (m_CurrStopTMGRoomData != null && m_CurrStopTMGRoomData.EqualsRoomRelationId(relationId))
            {
                BLog.E(this, "Voice:进入一个被打断的房间，取消打断");
                m_CurrStopTMGRoomData = null;
                return;
            }
            //正在退出此房间命令
            if (m_CurrQuitTMGRoomData != null && m_CurrQuitTMGRoomData.EqualsRoomRelationId(relationId))
            {
                BLog.E(this, "Voice:要进入的房间正在被退出，缓存一会儿再进吧");
                m_NextJoinTMGRoomData = new TMGVoiceRoomData { relationId = nRelation.ToString(), eRoomType = eRoomType, eRoleType = roleType };
                return;
            }
            //需要的房间与当前房间一致
            if (m_CurrTMGRoomData != null && m_CurrTMGRoomData.EqualsRoomRelationId(relationId))
            {
                BLog.E(this, "Voice:已经在此房间");
                return;
            }
            //需要的房间与正在进入的房间一致
            if (m_CurrJoiningTMGRoomData != null && m_CurrJoiningTMGRoomData.EqualsRoomRelationId(relationId))
            {
                BLog.E(this, "Voice:正在进入此房间");
                return;
            }
            //正在进入一个房间 
            if (m_CurrJoiningTMGRoomData != null)
            {
                BLog.E(this, "Voice:正在进入" + m_CurrJoiningTMGRoomData.relationId + "缓存起来" + relationId);
                m_NextJoinTMGRoomData = new TMGVoiceRoomData { relationId = nRelation.ToString(), eRoomType = eRoomType, eRoleType = roleType };

                return;
            }

            //已经在房间中
            if (m_CurrTMGRoomData != null)
            {
                BLog.E(this, "Voice:已经在房间" + m_CurrTMGRoomData.relationId + "先退出");
                m_NextJoinTMGRoomData = new TMGVoiceRoomData { relationId = nRelation.ToString(), eRoomType = eRoomType, eRoleType = roleType };
                QuitRoom(m_CurrTMGRoomData.relationId.ToString());
                return;
            }

            // With no room busy, the voice mode is set from the room type; a type other than Team
            // or Union only logs and leaves the mode unchanged.
            if (eRoomType == E_RoomType.Team)
            {
                m_eVoiceType = E_VoiceType.Team;
            }
            else if (eRoomType == E_RoomType.Union)
            {
                m_eVoiceType = E_VoiceType.Union;
            }
            else
            {
                BLog.E(this, "Voice:获取房间类型错误");
            }
            /*正在进入房间 */
            m_CurrJoiningTMGRoomData = new TMGVoiceRoomData { relationId = nRelation.ToString(), eRoomType = eRoomType, eRoleType = roleType };

            BLog.E(this, "Voice:向服务器提交VoiceId:" + relationId);
            // The join itself starts by sending the voice id to the server with type 1; this
            // method does not enter the room.
            CVoiceId1331 _SendPara = new CVoiceId1331();
            _SendPara.id = relationId;
            _SendPara.type = 1;
            ATPackage.Instance.SendToServer(_SendPara, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 退出目前房间
        /// </summary>
        public void QuitRoom(string relationId, bool bFromInit = false)
        {
            // Quitting does nothing before the voice engine is initialized.
            if (!m_bVoiceengineInit)
            {
                BLog.E(this, "Voice:m_bVoiceengineInit is false");
                return;
            }
            //退出一个等待退出的房间
            if (m_NextJoinTMGRoomData != null && m_NextJoinTMGRoomData.EqualsRoomRelationId(relationId))
            {
                BLog.E(this, "Voice:想要退出的房间是正在等待进入的房间");
                m_NextJoinTMGRoomData = null;
                if (m_CurrJoiningTMGRoomData != null && !m_CurrJoiningTMGRoomData.EqualsRoomRelationId(relationId))
                {
                    m_CurrStopTMGRoomData = m_CurrJoiningTMGRoomData;
                }
                return;
            }
            //已经在退出的房间
            if (m_CurrQuitTMGRoomData != null && m_CurrQuitTMGRoomData.EqualsRoomRelationId(relationId))
            {
                BLog.E(this, "Voice:正在退出" + relationId + "不能重复退出");
                return;
            }
            //退出一个正在等待进入的房间
            if (m_CurrJoiningTMGRoomData != null && m_CurrJoiningTMGRoomData.EqualsRoomRelationId(relationId))
            {
                BLog.E(this, "Voice:退出一个正在等待进入的放假 relationid :" + relationId);
                m_CurrStopTMGRoomData = m_CurrJoiningTMGRoomData;
                return;
            }


            BLog.E(this, "Voice:正在执行退出，房间id:" + relationId);
            // Records the quit in progress, which makes later joins of this room queue up, then
            // asks the voice context to exit the room.
            m_CurrQuitTMGRoomData = new TMGVoiceRoomData { eRoomType = E_RoomType.None, relationId = relationId };

            ITMGContext.GetInstance().ExitRoom();
        }

    }

}
