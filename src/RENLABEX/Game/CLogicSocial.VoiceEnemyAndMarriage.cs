/*
 * Handles voice-chat engine callbacks, the enemy and tracking list, received gifts and the
 * marriage instance for the social logic. Voice room state moves through slots: the room being
 * joined becomes the current room when the join completes, and a queued next room is joined once a
 * join or quit finishes. Mic and speaker flags are kept even outside a room and are reapplied
 * after a join. The enemy list keeps the tracked enemy at index 0, and Update counts its tracking
 * time down once per second until it is cleared. Gift and marriage-instance handlers store server
 * messages and raise events for the UI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;
using message;
using RENLABEX.Net;
using TencentMobileGaming;


namespace RENLABEX.Game
{
    /// <summary>
    /// 社交逻辑
    /// </summary>
    public partial class CLogicSocial : CLogicBase
    {
        /// <summary>进入语音房间完成</summary>
        private void JoinRoomCompleteHandler(int result, string error_info)
        {
            // Join results are ignored until the engine is marked initialised, and
            // QuitRoomCompleteHandler is where that flag gets set.
            if (!m_bVoiceengineInit)
            {
                BLog.E(this, "Voice:m_bVoiceengineInit is false");
                return;
            }
            // A non-zero result is a failed join, and the pending joining data is left as it is.
            if (result != 0)
            {
                BLog.E(this, "Voice:join room failed ,errInfo:" + error_info);
                return;
            }
            E_RoomType eRoomType;
            string curVoiceRoomId;
            E_VoiceRole eRoleType;
            // The joining slot is consumed here, so a second completion for the same join finds it
            // null and stops.
            if (m_CurrJoiningTMGRoomData != null)
            {
                eRoomType = m_CurrJoiningTMGRoomData.eRoomType;
                curVoiceRoomId = m_CurrJoiningTMGRoomData.relationId;
                eRoleType = m_CurrJoiningTMGRoomData.eRoleType;
                m_CurrJoiningTMGRoomData = null;
            }
            else
            {
                BLog.E(this, "Voice:找不到当前正在进入的房间信息");
                return;
            }
            // The current room is rebuilt from the joining data. The mic, speaker and disconnect
            // code all test this slot to decide whether the engine is in a room.
            m_CurrTMGRoomData = new TMGVoiceRoomData
            {
                eRoomType = eRoomType,
                relationId = curVoiceRoomId,
                eRoleType = eRoleType
            };
            // Listeners are told the room changed only after the current slot is set.
            if (null != OnChangeVoiceRoom)
            {
                OnChangeVoiceRoom();
            }
            BLog.E(this, "Voice:当前语音房间id:" + curVoiceRoomId + "请在别的终端加入这个房间进行通话  我当前身份状态是:" + eRoleType);
            // If another room was queued while this join was running, it is joined at once as
            // ANCHOR, and the mic, speaker and union steps below are skipped for this room.
            if (null != m_NextJoinTMGRoomData)
            {
                string relationId = m_NextJoinTMGRoomData.relationId.ToString();
                E_RoomType eRoomType2 = m_NextJoinTMGRoomData.eRoomType;
                m_NextJoinTMGRoomData = null;
                JoinTMGVoiceRoom(relationId, eRoomType2, E_VoiceRole.ANCHOR);
            }
            else
            {
                // BMic and BSpeaker keep the player's choice even while outside a room, so that
                // choice is applied to the engine here once a room exists.
                if (BMic)
                {
                    BLog.E(this, "Voice:打开麦克");
                    OpenMic();
                }
                if (BSpeaker)
                {
                    BLog.E(this, "Voice:打开扬声器");
                    OpenSpeaker();
                }

                // Entering a union room also tells the server through message 1441 with vtype 1,
                // while a team room only shows a notice.
                if(m_CurrTMGRoomData.eRoomType == E_RoomType.Union)
                {
                    CUnionVoiceInOrOut1441 msgRequest = new CUnionVoiceInOrOut1441();
                    msgRequest.vtype = 1;
                    ATPackage.Instance.SendToServer(msgRequest, MoudlePlay.Master.NetGame, null);
                    MoudlePlay.ShowNotice(90099424, 0);
                }
                else if(m_CurrTMGRoomData.eRoomType == E_RoomType.Team)
                {
                    MoudlePlay.ShowNotice(90099423, 0);
                }
            }
        }

        /// <summary>退出实时语音完成</summary>
        private void QuitRoomCompleteHandler()
        {
            BLog.E(this, "Voice:退出实时语音成功code=");
            // The room type is read before the current slot is cleared, because the union leave
            // step below depends on it.
            E_RoomType roomType = E_RoomType.None;
            if(m_CurrTMGRoomData!=null)
            {
                roomType = m_CurrTMGRoomData.eRoomType;
            }
            m_CurrTMGRoomData = null;
            m_CurrQuitTMGRoomData = null;
            // A quit completion also finishes engine start-up. The first one sets the initialised
            // flag and refreshes the mode, and after that JoinRoomCompleteHandler accepts results.
            if (!m_bVoiceengineInit)
            {
                m_bVoiceengineInit = true;
                RefreshRigerMode();
            }
            // A queued room turns the quit into a switch. It is joined as ANCHOR, and the voice
            // type and room-change notification are left to the join completion.
            if (m_NextJoinTMGRoomData != null)
            {
                E_RoomType eRoomType = m_NextJoinTMGRoomData.eRoomType;
                string curVoiceRoomId = m_NextJoinTMGRoomData.relationId.ToString();
                m_NextJoinTMGRoomData = null;
                JoinTMGVoiceRoom(curVoiceRoomId, eRoomType, E_VoiceRole.ANCHOR);
            }
            else
            {
                // Only when nothing is queued is the union told the player left voice, and the
                // voice type falls back to Message.
                if(roomType == E_RoomType.Union)
                {
                    MoudlePlay.LogicUnion.SendLeaveVoice();
                }
                m_eVoiceType = E_VoiceType.Message;
                if (null != OnChangeVoiceRoom)
                {
                    OnChangeVoiceRoom();
                }
                BLog.E(this, "Voice:没有等待进入的房间，结束");
            }
        }

        /// <summary>上传录音回调</summary>
        private void OnUploadRecordHandler(int code, string filepath, string fileid)
        {
            // A non-zero code, or any exception while moving the file, ends the recording state,
            // drops the upload info and reports failure through EventVoiceUpload(false).
            if (code == 0)
            {
                BLog.E(this, "Voice:上传录音回调");
                try
                {
                    int soundIndex = GetIndexByFileId(fileid);
                    // The recorded file is renamed after the index for this file id. For example,
                    // CloudVoicePath "voice" with index 3 gives "voice/3.amr", since backslashes
                    // are turned into forward slashes whatever DirectorySeparatorChar is.
                    string path = "{0}" + Path.DirectorySeparatorChar + "{1}.amr";
                    path = string.Format(path, CloudVoicePath, soundIndex.ToString());
                    FileInfo fileInfo = new FileInfo(m_strRecordFilePath);
                    path = path.Replace("\\", "/");
                    BLog.E(this, "Voice:path=" + path);
                    // MoveTo throws if the source file is missing or a file already exists at the
                    // destination, which sends control to the catch below.
                    fileInfo.MoveTo(path);

                    // The upload info gets the local path, the file id and a fixed content string
                    // before it is resolved. SpeechToTextHandler later replaces the content with
                    // the recognised text for the same id.
                    m_aCurrUploadInfo.m_strPath = path;
                    m_aCurrUploadInfo.m_strId = fileid;
                    BLog.E(this, "Voice:fileid=" + fileid);
                    m_aCurrUploadInfo.m_strContent = "111";
                    ResetRoomType();
                    ResolveCurrUploadInfo();

                }
                catch (Exception ex)
                {
                    BLog.E(this, ex.ToString());
                    m_bIsRecording = false;
                    m_aCurrUploadInfo = null;
                    if (EventVoiceUpload != null)
                    {
                        EventVoiceUpload(false);
                    }
                }
            }
            else
            {
                Debug.Log("OnUploadRecordHandler fail errorCode:" + code);
                m_bIsRecording = false;
                m_aCurrUploadInfo = null;
                if (EventVoiceUpload != null)
                {
                    EventVoiceUpload(false);
                }
            }
        }

        /// <summary>调用语音识别回调</summary>
        private void SpeechToTextHandler(int code, string fileID, string result)
        {
            BLog.E(this, "Voice:调用语音识别回调:code=" + code+" fileID="+fileID+" result="+result);
            // The room type is reset before the code is checked, so the reset happens on success
            // and on failure alike.
            ResetRoomType();
            if (code == 0)
            {
                // The recognised text is applied only when the callback's file id matches the
                // upload in progress. Results for any other id are logged and dropped without
                // ending the recording.
                if (m_aCurrUploadInfo.m_strId == fileID)
                {
                    m_aCurrUploadInfo.m_strContent = result;
                    ResolveCurrUploadInfo();
                }
                else
                {
                    BLog.E(this, "Voice:回调Id和本地存储Id不同");
                }
            }
            else
            {
                Debug.Log("Voice:SpeechToTextHandler fail,errorCode=" + code);
                m_bIsRecording = false;
                m_aCurrUploadInfo = null;
                if (EventVoiceUpload != null)
                {
                    EventVoiceUpload(false);
                }
            }
        }

        /// <summary>下载语音文件回调</summary>
        private void OnDownloadRecordFileHandler(int code, string filepath, string fileid)
        {
            try
            {
                // The finished file is removed from the pending download list whatever the code,
                // and only the first entry with this id is removed.
                for (int i = 0; i < m_ltDownloadList.Count; i++)
                {
                    if (m_ltDownloadList[i].m_strId.Equals(fileid))
                    {
                        m_ltDownloadList[i].m_strPath = filepath;
                        m_ltDownloadList.RemoveAt(i);
                        break;
                    }
                }

                // On success the file is played only if it is still the sound selected for
                // playback, compared by its file id. Otherwise the file just stays downloaded.
                if (code == 0)
                {
                    if(m_aCurrPlaySound != null)
                    {
                        if (m_aCurrPlaySound.m_strSoundUrl.Equals(fileid))
                        {
                            PlayRecordFromLocal(filepath);
                        }
                    }
                    else
                    {
                        BLog.E(this, "m_aCurrPlaySound is null!!");
                    }
                    
                }
                else
                {
                    // A failed download, or any exception above, ends the current playback through
                    // OnPlaySoundEnd.
                    OnPlaySoundEnd();
                }
            }
            catch (Exception ex)
            {
                BLog.E(this, ex.ToString());
                OnPlaySoundEnd();
            }
        }

        /// <summary>房间连接中断回调</summary>
        private void OnRoomDisconnectEvet(int result, string error_info)
        {
            // Without a current room there is nothing to rejoin.
            if (null == m_CurrTMGRoomData)
            {
                return;
            }
            string curVoiceRoomId = m_CurrTMGRoomData.relationId;
            E_RoomType eRoomType = m_CurrTMGRoomData.eRoomType;
            // The current room is cleared before rejoining, so until the join completes, the mic
            // and speaker calls treat the player as outside any room. The room is rejoined as
            // ANCHOR whatever role it had before.
            m_CurrTMGRoomData = null;
            JoinTMGVoiceRoom(curVoiceRoomId, eRoomType,E_VoiceRole.ANCHOR);
        }

        #region 外部控制有关接口
        /// <summary>打开扬声器</summary>
        public void OpenSpeaker()
        {
            // isSuccess holds the flag's old value. The flag is set even with no room, so
            // JoinRoomCompleteHandler can apply it later.
            bool isSuccess = BSpeaker;
            BSpeaker = true;
            if (null != m_CurrTMGRoomData)
            {
                ITMGContext.GetInstance().GetAudioCtrl().EnableSpeaker(BSpeaker);
            }
            else
            {
                // Outside a room, the notice appears only when the flag actually changed. With
                // BSpeaker false, the first call shows it and a repeated call does not.
                BLog.E(this,"Voice:不能开启Speaker，没在任何房间");
                if (isSuccess != BSpeaker)
                {
                    MoudlePlay.ShowNotice(90099425, 0);
                }
            }
            
        }

        /// <summary>打开麦克</summary>
        public void OpenMic()
        {
            bool isSuccess = BMic;
            BMic = true;
            // Mic changes inside a room also refresh the mode through RefreshRigerMode, which the
            // speaker methods do not do.
            if (null != m_CurrTMGRoomData)
            {
                ITMGContext.GetInstance().GetAudioCtrl().EnableMic(true);
                RefreshRigerMode();
            }
            else
            {
                BLog.E(this, "Voice:不能开启mic，没在任何房间");
                if (isSuccess != BMic)
                {
                    MoudlePlay.ShowNotice(90099427, 0);
                }
            }
        }

        /// <summary>关闭扬声器</summary>
        public void CloseSpeaker()
        {
            // Works like OpenSpeaker with the flag set to false, and shows its own notice id when
            // the flag changes outside a room.
            bool isSuccess = BSpeaker;
            BSpeaker = false;
            if (null != m_CurrTMGRoomData)
            {
                ITMGContext.GetInstance().GetAudioCtrl().EnableSpeaker(BSpeaker);
            }
            else
            {
                BLog.E(this,"Voice:不能关闭Speaker，没在任何房间");
                if (isSuccess != BSpeaker)
                {
                    MoudlePlay.ShowNotice(90099426, 0);
                }
            }
            
        }

        /// <summary>关闭麦克</summary>
        public void CloseMic()
        {
            // Works like OpenMic: the flag is stored first, and the engine and mode are updated
            // only inside a room.
            bool isSuccess = BMic;
            BMic = false;
            if (null != m_CurrTMGRoomData)
            {
                ITMGContext.GetInstance().GetAudioCtrl().EnableMic(false);
                RefreshRigerMode();
            }
            else
            {
                BLog.E(this,"Voice:不能关闭mic，没在任何房间");
                if (isSuccess != BMic)
                {
                    MoudlePlay.ShowNotice(90099428, 0);
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds the voice room auth buffer. appId must be a decimal integer string, because
        /// Int32.Parse throws otherwise, and the room id is passed on as its decimal string.
        /// </summary>
        private byte[] GetAuthBuffer(string appId, string key, string userId, int roomId)
        {
            return QAVAuthBuffer.GenAuthBuffer(Int32.Parse(appId), roomId.ToString(), userId, key);
        }

        public void OnApplicationPause(bool paused)
        {
            // Pausing the application pauses the voice engine context, and resuming it resumes the
            // context.
            if (false == paused)
            {
                ITMGContext.GetInstance().Resume();
            }
            else
            {
                ITMGContext.GetInstance().Pause();
            }
        }

        #region --public function

        /// <summary>
        /// Returns the live list, so any changes callers make are seen by the handlers below.
        /// </summary>
        public List<FriendInfo> ltEnemyList
        {
            get { return m_ltEnemyList; }
        }

        public bool IsHaveTrackEnemy()
        {
            return mTrackEnemy != null;
        }

        /// <summary>
        /// Returns false whenever nothing is tracked, so no role id matches in that case.
        /// </summary>
        public bool IsTrackEnemy(int _roleid)
        {
            if (!IsHaveTrackEnemy())
                return false;
            return _roleid == mTrackEnemy.EnemyId;
        }

        public void SetTrackEnemyInfo(int _roleid, long _millionSecond, int _mapid)
        {
            // A role id of zero or below leaves the tracking state unchanged.
            if (_roleid <= 0)
                return;
            if (mTrackEnemy == null)
                mTrackEnemy = new CEnemyInfo();
            mTrackEnemy.EnemyId = _roleid;
            mTrackEnemy.MapId = _mapid;
            // TrackTime is the remaining tracking time: the configured track_time minus the time
            // elapsed since _millionSecond, in the units of CurServerTimeMS. For example,
            // track_time 600000, server time 1000000 and _millionSecond 900000 give 600000 -
            // 100000 = 500000.
            long _pid = MoudlePlay.Master.CurServerTimeMS - _millionSecond;
            long _resttime = GameConfigData.Get().track_time - _pid;
            mTrackEnemy.TrackTime = _resttime;
            // The name comes from the enemy list. If the role is not in that list, EnemyName keeps
            // whatever value the object already had.
            for (int i = 0; i < m_ltEnemyList.Count; i++)
            {
                if (_roleid == m_ltEnemyList[i].RoleId)
                {
                    mTrackEnemy.EnemyName = m_ltEnemyList[i].Name;
                    return;
                }
            }
        }

        private void ClearTrackEnemy()
        {
            // Listeners receive the old enemy id with null info before the tracking object is
            // dropped.
            if (OnTrackEnemyNotify != null)
            {
                OnTrackEnemyNotify(mTrackEnemy.EnemyId, null);
            }
            mTrackEnemy = null;
        }

        public CEnemyInfo GetTrackEnemyInfo()
        {
            return mTrackEnemy;
        }

        #endregion

        #region --handler message --

        /* handler net message */
        public void RequestEnemyList()
        {
            CRequestFriendListMsg265 msgRequest = new CRequestFriendListMsg265();
            msgRequest.type = 1;
            ATPackage.Instance.SendToServer(msgRequest, MoudlePlay.Master.NetGame, null);
        }

        public void OnHandleRecvEnemyList(SResponseEnemyFriendListMsg1122 _GameData)
        {
            // The list is rebuilt from scratch on every full list message.
            m_ltEnemyList.Clear();
            FriendInfo selfinfo = null;
            for (int i = 0; i < _GameData.enemyData.Count; i++)
            {
                //过滤自己
                if (_GameData.enemyData[i] != null && _GameData.enemyData[i].roleId == _GameData.roleId)
                {
                    // The entry whose roleId equals the message's roleId is held back so it is not
                    // sorted with the others. This is the same id passed below to
                    // SetTrackEnemyInfo as the tracked enemy.
                    selfinfo = new FriendInfo(_GameData.enemyData[i]);
                }
                else
                {
                    FriendInfo _info = new FriendInfo(_GameData.enemyData[i]);
                    m_ltEnemyList.Add(_info);
                }
            }
            // The rest are sorted with the newest ApplyTime first. The held-back entry then goes
            // to index 0, which is the slot OnHandleAddEnemy checks for the tracked enemy.
            m_ltEnemyList.Sort(EnemyEventTimeSort);
            if (selfinfo != null)
                m_ltEnemyList.Insert(0, selfinfo);

            // A roleId of zero or below means no tracking update, and any existing tracked enemy
            // is left as it is.
            if (_GameData.roleId > 0)
                SetTrackEnemyInfo(_GameData.roleId, _GameData.lastTraceTime, _GameData.worldId);

            if (OnUpdateEnemyListNotify != null)
            {
                OnUpdateEnemyListNotify();
            }

            // The battle-type name table is built once, on the first list message. GetTrackMapName
            // falls back to it for map ids missing from WorldData.
            if (dic_mapname == null)
            {
                dic_mapname = new Dictionary<EnterBattleType, string>();
                dic_mapname.Add(EnterBattleType.EXPLORE, CTools.GetTextByStrID(90191249));
                dic_mapname.Add(EnterBattleType.INSTANCE, CTools.GetTextByStrID(90190879));
                dic_mapname.Add(EnterBattleType.INVADE, CTools.GetTextByStrID(90190956));
                dic_mapname.Add(EnterBattleType.LADDER_3V3, CTools.GetTextByStrID(90191250));
                dic_mapname.Add(EnterBattleType.LADDER_5V5, CTools.GetTextByStrID(90191251));
                dic_mapname.Add(EnterBattleType.LADDER_10V10, CTools.GetTextByStrID(90191252));
                dic_mapname.Add(EnterBattleType.ENTER_UNION_BASE, CTools.GetTextByStrID(90191253));
                dic_mapname.Add(EnterBattleType.TEAM, CTools.GetTextByStrID(90191254));
                dic_mapname.Add(EnterBattleType.LUNHUIJING, CTools.GetTextByStrID(90191255));
            }
        }

        public void OnHandleAddEnemy(SAddFriendResultMsg275 _GameData)
        {
            //最新的冒到最上面
            FriendInfo info = new FriendInfo(_GameData.applyData);
            //追踪土匪单独放在第二个位置
            if (m_ltEnemyList.Count > 0 && null != m_ltEnemyList[0] && IsTrackEnemy(m_ltEnemyList[0].RoleId))
            {
                // When index 0 holds the tracked enemy, the new enemy goes just after it, so the
                // tracked one stays first.
                m_ltEnemyList.Insert(1, info);
            }
            else
            {
                m_ltEnemyList.Insert(0, info);
            }
            // Each add removes at most one entry, the last one in the list, once the count exceeds
            // enemy_max.
            if (m_ltEnemyList.Count > GameConfigData.Get().enemy_max)
            {
                m_ltEnemyList.RemoveAt(m_ltEnemyList.Count - 1);
            }
            if (OnUpdateEnemyListNotify != null)
            {
                OnUpdateEnemyListNotify();
            }
            // The enemy red point is switched on for every added enemy.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Enemy, true, false);
        }

        #endregion

        /// <summary>
        /// 刷新ui数据信息
        /// </summary>
        public void OnHandleUpdateEnemyPoint(SUpdateFriendFavorMsg705 _GameData)
        {
            for (int i = 0; i < m_ltEnemyList.Count; i++)
            {
                // The enemy whose favor changed is moved to index 0, ahead of any tracked enemy
                // there. If the id is not found, only the notification runs.
                if (m_ltEnemyList[i].RoleId == _GameData.friendId)
                {
                    m_ltEnemyList[i].nFavor = _GameData.nowFavor;
                    FriendInfo selectedIndex= m_ltEnemyList[i];
                    m_ltEnemyList.RemoveAt(i);
                    m_ltEnemyList.Insert(0, selectedIndex);
                    break;
                }
            }
            if (OnUpdateEnemyListNotify != null)
            {
                OnUpdateEnemyListNotify();
            }
        }


        public void BeginTrackEnemy(int _roleid,ETRACKTYPE _type)
        {
            // This only sends the request. The tracking state changes when the server's reply
            // reaches OnHandleTrackEnemyResult.
            CTraceToEnemyMsg1123 msgRequest = new CTraceToEnemyMsg1123();
            msgRequest.enemyId = _roleid;
            msgRequest.type = (int)_type;
            ATPackage.Instance.SendToServer(msgRequest, MoudlePlay.Master.NetGame, null);
        }

        public void OnHandleTrackEnemyResult(STraceToEnemyResultMsg1121 _GameData)
        {
            // roleid keeps the previously tracked id, or 0, because SetTrackEnemyInfo overwrites
            // it. Listeners therefore receive the old id together with the new info.
            int roleid = 0;
            if (mTrackEnemy != null)
            {
                roleid = mTrackEnemy.EnemyId;
            }
            if (_GameData.result)
            {
                SetTrackEnemyInfo(_GameData.enemyId, _GameData.lastTraceTime, _GameData.worldId);
                if (OnTrackEnemyNotify != null)
                {
                    OnTrackEnemyNotify(roleid, mTrackEnemy);
                }
                // A successful TRANSFORM track also starts path finding to the target. targetPos.x
                // and targetPos.y map to world x and z, with a height of 0.
                if (_GameData.type == (int)ETRACKTYPE.TRANSFORM)
                {
                    // The path parameter object is created on first use and reused on later calls.
                    if (m_aSPPara == null)
                        m_aSPPara = new CSPFindPath();
                    m_aSPPara.DstWorldId = _GameData.worldId;
                    m_aSPPara.V3SP = new Vector3(_GameData.targetPos.x, 0, _GameData.targetPos.y);
                    CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, new object[] { m_aSPPara });
                    if (null != OnBeginTransferToEnemyNotify)
                    {
                        OnBeginTransferToEnemyNotify();
                    }
                }
            }
            else
            {
                // A failed TRANSFORM with a positive lastTraceTime still refreshes the tracking
                // info and notifies listeners. Other failures change nothing.
                if (_GameData.type == (int)ETRACKTYPE.TRANSFORM && _GameData.lastTraceTime > 0)
                {
                    SetTrackEnemyInfo(_GameData.enemyId, _GameData.lastTraceTime, _GameData.worldId);
                    if (OnTrackEnemyNotify != null)
                    {
                        OnTrackEnemyNotify(roleid, mTrackEnemy);
                    }
                }
            }
        }

        public void TrackToEnemyNear()
        {
            // Requests a TRANSFORM track to the enemy already being tracked, and does nothing when
            // none is.
            if (mTrackEnemy != null)
            {
                BeginTrackEnemy(mTrackEnemy.EnemyId, ETRACKTYPE.TRANSFORM);
            }
        }

        #region --private function

        private int EnemyEventTimeSort(FriendInfo a, FriendInfo b)
        {
            // Orders by ApplyTime descending, so 200 sorts before 100 and equal times compare as
            // equal.
            if (a.ApplyTime > b.ApplyTime) return -1;
            else if (a.ApplyTime < b.ApplyTime) return 1;
            else return 0;
        }

        public string GetTrackMapName()
        {
            // Returns an empty string when nothing is tracked or the map id is in neither table.
            string _sMapName = "";
            if (mTrackEnemy != null)
            {
                WorldData _WorldData;
                // WorldData is checked first. Only ids missing there are cast to EnterBattleType
                // and looked up in the table built by OnHandleRecvEnemyList.
                if (AData<WorldData>.Dict.TryGetValue(mTrackEnemy.MapId, out _WorldData))
                {
                    _sMapName = CTools.GetTextByStrID(_WorldData.name_id);
                }
                else
                {
                    if (dic_mapname.ContainsKey((EnterBattleType)mTrackEnemy.MapId))
                    {
                        _sMapName = dic_mapname[(EnterBattleType)mTrackEnemy.MapId];
                    }
                }
            }
            return _sMapName;
        }
        #endregion

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            // The voice engine context is polled every frame, except inside the Unity editor.
            if (false == UnityEngine.Application.isEditor)
                ITMGContext.GetInstance().Poll();
            if (mTrackEnemy != null)
            {
                // While TrackTime is zero or more, each full second of frame time takes 1000 off
                // it. Once it drops below zero, the tracking is cleared.
                if (mTrackEnemy.TrackTime >= 0) //开始走倒数的意思
                {
                    fSecond += fDeltaTime;
                    if (fSecond >= 1)
                    {
                        //多少秒
                        mTrackEnemy.TrackTime -= 1000;
                        // Only one second is subtracted per frame, so the fraction and any extra
                        // whole seconds from a long frame carry over to later frames.
                        fSecond -= 1;
                    }
                }
                else
                {
                    ClearTrackEnemy();
                }
            }
            if (null != MarryLogic)
            {
                MarryLogic.Update(fDeltaTime);
            }
        }

        #region ============  婚礼  =============
        /// <summary>新郎主角数据</summary>
        public CSpriteModel GetWeddingMainSpriteCopy()
        {
            // Returns null when there is no marriage logic; otherwise the copy comes from that
            // logic.
            if (null == mLogicMarry)
            {
                return null;
            }
            else
            {
                return mLogicMarry.GetWeddingMainSpriteCopy();
            }
        }

        /// <summary>新娘主角数据</summary>
        public CSpriteModel GetWeddingViceSpriteCopy()
        {
            // Returns null when there is no marriage logic; otherwise the copy comes from that
            // logic.
            if (null == mLogicMarry)
            {
                return null;
            }
            else
            {
                return mLogicMarry.GetWeddingViceSpriteCopy();
            }
        }

        #region ==============  收礼  ==============

        public partial class CChatMsgInfo
        {
            public E_ChannelType m_eChannelType;
            public string m_strContent = "";
            public string m_strFromName = "";
            public string[] m_strStranslate;
            public string m_strPlayerIcon = "";
            public int m_SendTime;
            public int m_nRoleId;
            public int m_nReceiveRoleId;
            public E_Sex m_nFromSex;
            public int m_nRoleCareer;
            public int m_nFromCampId;
            public string m_strSoundUrl = "";
            public int m_nSoundSeconds;
            public int m_nGsValue;
            public bool m_bHasListened = false;
            public int LevelNum;
            public int PeakLevelNum;
            public string m_strUnionName;
            public E_ChatNoticeType m_nMsgType;
            public CRecordDownloadInfo m_aDownloadInfo;
            public int m_itemID;
            public CRedBag m_aCRedBag;
            public int m_nHonorLevel;
            public string m_strToName = "";
            public bool m_bIsRecruit;
            public int curLang;
            public int m_nVipLv;
            public E_ChatShowType m_eChatShowType = E_ChatShowType.None;
            public E_SubLangChannelType m_eSubLangChannelType = E_SubLangChannelType.None;
            public int m_NewmouthCardHelpID;
            public int nHeadFrameId;
            public int nChatPopId;
            public List<int> ltAssignIds = new List<int>();

            /// <summary>
            /// Has no setter here, and BRead exposes it read-only.
            /// </summary>
            private bool m_bRead = false;
            public DateTime ReceiveTime
            {
                // Converts the integer m_SendTime through CTools.ConvertIntDateTime on every read.
                get { return CTools.ConvertIntDateTime(m_SendTime); }
            }
            public string NameWithColor
            {
                get { return CTools.GetNameColorBySex(m_nFromSex, m_strFromName); ; }
            }

            /*单聊使用*/
            public bool BRead
            {
                get { return m_bRead; }
            }

            public bool IsHistory = false;

            public RENLABEX.Ui.EAtChatType eAtChatType = RENLABEX.Ui.EAtChatType.NoAt;

            /// <summary>
            /// Each constructor fills the fields through the UpdateData overload for its source: a
            /// chat message, a red bag or a trumpet message.
            /// </summary>
            public CChatMsgInfo(BChatAddMsg288 aMsg, CMoudlePlay m_iMoudle)
            {
                UpdateData(aMsg, m_iMoudle);
            }

            public CChatMsgInfo(CRedBag aCRedBag, CMoudlePlay m_iMoudle)
            {
                UpdateData(aCRedBag, m_iMoudle);
            }

            public CChatMsgInfo(BUseTrumpetToWorldMsg703 aMsg, CMoudlePlay m_iMoudle)
            {
                UpdateData(aMsg, m_iMoudle);
            }
        }

        public List<ReceiveGiftInfo> ArrReceiveGiftInfo
        {
            get { return m_ltReceiveGiftInfo; }
        }

        public List<ReceiveGiftInfo> ArrReceiveSmallGiftInfo
        {
            get { return m_ltReceiveSmallGiftInfo; }
        }

        public void SendGetReceiveGift(ReceiveGiftInfo aInfo, string strThankTalk)
        {
            // A null gift sends nothing. Otherwise the gift's mail id and the thank-you text go to
            // the server, and the list changes only when the result arrives.
            if (null == aInfo)
            { 
                return;
            }
            CTakeGiftAndThanksMsg1680 msg = new CTakeGiftAndThanksMsg1680();
            msg.content = strThankTalk;
            msg.mailId = aInfo.strID;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>服务器收到收取小件赠礼消息的处理结果</summary>
        private void HandleGetReceiveSmallGiftResult(SReceivedNoneItemGiftMsg1686 msg)
        {
            // The small-gift list holds at most one entry, because each result replaces it.
            if (null == m_ltReceiveSmallGiftInfo)
            {
                m_ltReceiveSmallGiftInfo = new List<ReceiveGiftInfo>() { new ReceiveGiftInfo(msg) };
            }
            else
            {
                m_ltReceiveSmallGiftInfo.Clear();
                m_ltReceiveSmallGiftInfo.Add(new ReceiveGiftInfo(msg));
            }

            if (EventRefreshReceiveGift != null)
            {
                EventRefreshReceiveGift(E_ReceiveGiftType.SmallGift);
            }
        }

        /// <summary>服务器收到领取大件赠礼消息的处理结果</summary>
        private void HandleGetReceiveGiftResult(STakeGiftAndThanksResult1681 msg)
        {
            // A failed result changes nothing. A successful one removes the first gift with the
            // same mail id and raises the event only if such a gift was found.
            if (msg.result)
            {
                if (null == m_ltReceiveGiftInfo || m_ltReceiveGiftInfo.Count == 0)
                {
                    return;
                }
                bool bHit = false;
                for (int index = 0; index < m_ltReceiveGiftInfo.Count; ++index)
                {
                    if (m_ltReceiveGiftInfo[index].strID == msg.mailId)
                    {
                        bHit = true;
                        m_ltReceiveGiftInfo.RemoveAt(index);
                        break;
                    }
                }
                if (bHit && EventRefreshReceiveGift != null)
                {
                    EventRefreshReceiveGift(E_ReceiveGiftType.BigGift);
                }
            }
        }

        /* 赠礼信息更新 */
        private void HandleAddReceiveGift(SAddGiftMailMsg1679 msg)
        {
            // A login message replaces the whole list, while other messages append their gifts.
            if (msg.isLogin)
            {
                if (null != m_ltReceiveGiftInfo)
                {
                    m_ltReceiveGiftInfo.Clear();
                }
            }
            if (null == m_ltReceiveGiftInfo)
            {
                m_ltReceiveGiftInfo = new List<ReceiveGiftInfo>();
            }
            for (int index = 0; index < msg.gift.Count; ++index)
            {
                m_ltReceiveGiftInfo.Add(new ReceiveGiftInfo(msg.gift[index]));
            }
            if (EventRefreshReceiveGift != null)
            {
                EventRefreshReceiveGift(E_ReceiveGiftType.BigGift);
            }
        }

   

        public void ClearReceiveGiftInfo()
        {
            // Empties both gift lists but keeps the list objects, then raises the event with All.
            // ReconnectSuccess calls this method.
            if (null != m_ltReceiveGiftInfo)
            {
                m_ltReceiveGiftInfo.Clear();
            }
            if (null != m_ltReceiveSmallGiftInfo)
            {
                m_ltReceiveSmallGiftInfo.Clear();
            }
            if (null != EventRefreshReceiveGift)
            {
                EventRefreshReceiveGift(E_ReceiveGiftType.All);
            }
        }

        #endregion ===============================

        #region ===============  夫妻关卡副本  ==============
        /// <summary>当前是否正在夫妻副本中</summary>
        public bool IsInMarriageCopy
        {
            get
            {
                // Returns false when no world or world template is loaded; otherwise it compares
                // the template's world_type with 28.
                if (null == m_iMoudlePlay.World || null == m_iMoudlePlay.World.DatWorldTemplate)
                {
                    return false;
                }
                return m_iMoudlePlay.World.DatWorldTemplate.world_type == 28;
            }
        }

        /// <summary>夫妻副本战场的信息</summary>
        public UiMarriageLeftInfo MarriageLeftInfo
        {
            get { return m_UiMarriageLeftInfo; }
        }

        /// <summary>当前夫妻副本的信息</summary>
        public MarriageCopyInfo CurMarriageCopy
        {
            get {
                // Created on first read, so the handlers below can call setters without null
                // checks.
                if (null == m_CurMarriageCopy)
                {
                    m_CurMarriageCopy = new MarriageCopyInfo();
                }
                return m_CurMarriageCopy; 
            }
        }

        public CMatchResultMemberInfo[] MatchResultMemberInfos
        {
            get { return m_nMatchResultMemberInfos; }
        }

        //取消确认匹配夫妻特殊情况 1
        private void OnSCancelAgreePanelForMarryInstanceMsg2621(SCancelAgreePanelForMarryInstanceMsg2621 msg)
        {
            // Closes the match confirm panel and the match loading panel if either one is showing.
            if (m_iMoudlePlay.UIInstanceMatchCDConfirm != null && m_iMoudlePlay.UIInstanceMatchCDConfirm.IsShowing)
            {
                m_iMoudlePlay.UIInstanceMatchCDConfirm.Close();
            }
            if (m_iMoudlePlay.LadderTeamMatchLoadingLogic != null && m_iMoudlePlay.LadderTeamMatchLoadingLogic.IsShowing)
            {
                m_iMoudlePlay.LadderTeamMatchLoadingLogic.Close();
            }
        }
        //更新确认匹配夫妻人数 2
        private void OnSMarryInstancePanelNumMsg2620(SMarryInstancePanelNumMsg2620 msg)
        {
            // Members whose roleId equals agreeRoleId are marked accepted. Without a member array
            // from message 2618, the message is ignored.
            if (null != m_nMatchResultMemberInfos)
            {
                for (int i = 0; i < m_nMatchResultMemberInfos.Length; i++)
                {
                    if (msg.agreeRoleId == m_nMatchResultMemberInfos[i].roleId)
                    {
                        m_nMatchResultMemberInfos[i].accepted = true;
                    }
                }
                if (null != EventUpdateMarryageAgreeNumMsg)
                {
                    EventUpdateMarryageAgreeNumMsg(MatchResultMemberInfos);
                }
            }
        }
        //匹配夫妻完成 3
        private void OnSMarryInstanceConfirmMsg2618(SMarryInstanceConfirmMsg2618 msg)
        {
            string content = string.Empty;
            MarryCopyGradeData gradeConfig = null;
            if (AData<MarryCopyGradeData>.Dict.TryGetValue(msg.type, out gradeConfig))
            {
                content = CTools.GetTextByStrID(90200960) + "-" + CTools.GetTextByStrID(gradeConfig.name);
            }
            int beginTime = 0;
            // The current tick count is passed to the loading panel as its start time.
            beginTime = CTools.TickCount();

            //memebers
            m_nMatchResultMemberInfos = new CMatchResultMemberInfo[msg.member.Count];
            // The member array is replaced on every confirm, which resets all accepted flags for
            // the new match.
            for (int i = 0; i < m_nMatchResultMemberInfos.Length; i++)
            {
                m_nMatchResultMemberInfos[i] = new CMatchResultMemberInfo(msg.member[i]);
            }

            m_iMoudlePlay.LadderTeamMatchLoadingLogic.Open(ELadderType.MarriageCopy, beginTime, content);
        }
        //结算界面 4
        private void OnSMarryInstanceDoneMsg2603(SMarryInstanceDoneMsg2603 obj)
        {
            // Clearing the left info stops later kill updates from reaching it until the next
            // enter message.
            m_UiMarriageLeftInfo = null;
            UiMarriageCopyResultLogic.ShowOpen(obj);
        }
        //更新击杀 5
        private void OnSInstanceKillInfo2602(SInstanceKillInfo2602 obj)
        {
            if (null != m_UiMarriageLeftInfo)
            {
                m_UiMarriageLeftInfo.SetKillCount(obj.killNum);
            }
            if (EventRefreshKillCount != null)
            {
                EventRefreshKillCount(obj.killNum);
            }
        }
        //夫妻关卡副本内更新信息 6
        private void OnEnterMarryInstance2601(SEnterMarryInstance2601 obj)
        {
            //重置数据
            m_UiMarriageLeftInfo = new UiMarriageLeftInfo();
            // A new left info replaces the old one on each enter. The event first carries
            // KillMonsterNeed rather than a kill count.
            m_UiMarriageLeftInfo.SetData(obj.type, obj.endTime);
            if (EventRefreshKillCount != null)
            {
                EventRefreshKillCount(m_UiMarriageLeftInfo.KillMonsterNeed);
            }
            //重新刷新界面信息
            if (m_iMoudlePlay.LogicUnionWar.UnionWarExitLogic.IsShowing)
            {
                // The exit panel is closed before being reopened, so it shows the new remaining
                // time.
                m_iMoudlePlay.LogicUnionWar.UnionWarExitLogic.Close();
            }

            // The remaining time is endTime minus server time; for example, endTime 1060000 with
            // server time 1000000 gives 60000. The panel's callback sends the quit-instance
            // message.
            int leftTime = (int)(obj.endTime - CGameMaster.Instance.CurServerTimeMS);
            m_iMoudlePlay.LogicUnionWar.UnionWarExitLogic.Open(leftTime, () =>
            {
                m_iMoudlePlay.InstanceLogic.SendQuitInstanceMsg();
            });
        }
        //更新难度类型 7
        private void OnMarryInstanceChangeType2599(SMarryInstanceChangeType2599 obj)
        {
            CurMarriageCopy.SetCurType(obj.type);
            if (EventRefreshMarriageCopyType != null)
            {
                EventRefreshMarriageCopyType();
            }
        }
        //重置次数/购买次数 8
        private void OnMarryInstanceBuyTimes2597(SMarryInstanceBuyTimes2597 obj)
        {
            //如果次数不一致 说明是购买的
            if (obj.times != CurMarriageCopy.m_CurCount)
            {
                // A times value that differs from the stored count counts as a purchase. With
                // count 2 and times 3, the buy time rises by one and then the count becomes 3; an
                // equal value leaves the buy time alone.
                CurMarriageCopy.SetBuyTime(CurMarriageCopy.m_CurBuyTime + 1);
            }
            CurMarriageCopy.SetCount(obj.times);
            if (EventRefreshMarriageCopyBuyCount != null)
            {
                EventRefreshMarriageCopyBuyCount();
            }
        }
        //刷新难度类型 次数 9
        private void OnMarryInstanceInfo2595(SMarryInstanceInfo2595 obj)
        {
            // Full sync: the type, count and buy time are all taken from the server.
            CurMarriageCopy.SetCurType(obj.type);
            CurMarriageCopy.SetCount(obj.times);
            CurMarriageCopy.SetBuyTime(obj.buyTimes);
        }

        #endregion
        #endregion ============  婚礼  =============

        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();
            // After reconnecting, both gift lists are cleared, and the marriage logic gets its own
            // reconnect call.
            ClearReceiveGiftInfo();
            if (null != mLogicMarry)
            {
                mLogicMarry.ReconnectSuccess();
            }
        }
    }
}
