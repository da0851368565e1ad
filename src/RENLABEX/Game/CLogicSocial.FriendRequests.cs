/*
 * Keeps the client's friend, blacklist, application and recommendation lists and exchanges friend
 * messages with the game server. The Send methods check local limits, sometimes ask the player to
 * confirm in a message box, and then post numbered request messages. The private Return handlers
 * apply the server's replies to the shared in-memory lists. Most of those handlers then call
 * ExecuteUpdateListCallBack, which redraws the open panel only when it shows the list that
 * changed. m_CurrentFriendType links the two sides: it is sent as indexType with apply requests,
 * and it decides which list a blacklist reply prunes.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Data;

namespace RENLABEX.Game
{
	/// <summary>
	/// 社交系统逻辑 
	/// </summary>
    public partial class CLogicSocial : CLogicBase
	{
        #region 接收方法

        /// <summary>
        /// 发送邀请好友
        /// </summary>
        public void SendAddFriend(LadderResultBase LadderResult)
        {
            // 999 is the starting distance, so a candidate whose level gap has an absolute value
            // of 999 or more is never chosen.
            int nextFriendPower = 999;
            LanderBattlePointList ladderPoint = null;
            // From the ladder entries, picks one real, non-friend, non-self player with the
            // smallest combined level gap and offers to add them. For example, with own level plus
            // peak of 100, an entry at 95 gives +5 and one at 105 gives -5. Whichever comes first
            // is taken, and -5 replaces +5 on the tie because negative gaps win ties; +5 never
            // replaces -5.
            if (LadderResult != null)
            {
                for (int i = 0; i < LadderResult.ltLanderPoint.Count; i++)
                {
                    //判断是不是机器
                    if (!LadderResult.ltLanderPoint[i].BIsPlayerRobot())
                    {
                        if (!m_iMoudlePlay.SocialLogic.IsMyFriend(LadderResult.ltLanderPoint[i].spriteId))
                        {
                            //实体只能是原服
                            if (LadderResult.ltLanderPoint[i].spriteId != MoudlePlay.RoleInfo.RoleId)
                            {
                                // A null sprite, or one that is not a COtherPlayerSprite, passes
                                // the check below. Only a loaded other player on a different
                                // CurServerId is rejected.
                                CSprite SocialSprite = MoudlePlay.World.GetSprite(LadderResult.ltLanderPoint[i].spriteId);
                                //判断实体是否为空
                                if (SocialSprite == null || !(SocialSprite is COtherPlayerSprite) 
                                    || ((SocialSprite as COtherPlayerSprite).CurServerId == MoudlePlay.World.Self.CurServerId))
                                {
                                    //判断队友中存在邀请好友
                                    int tempApowerVa = (MoudlePlay.RoleInfo.RoleLevel + MoudlePlay.RoleInfo.RolePeakLevel) - (LadderResult.ltLanderPoint[i].nLevel + LadderResult.ltLanderPoint[i].nPeakLevel);
                                    // A strictly smaller absolute gap always replaces the current
                                    // pick, whatever its sign.
                                    if (Math.Abs(tempApowerVa) < Math.Abs(nextFriendPower))
                                    {
                                        nextFriendPower = tempApowerVa;
                                        ladderPoint = LadderResult.ltLanderPoint[i];
                                    }
                                    else if (Math.Abs(tempApowerVa) == Math.Abs(nextFriendPower) && tempApowerVa < 0)
                                    {
                                        nextFriendPower = tempApowerVa;
                                        ladderPoint = LadderResult.ltLanderPoint[i];
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Nothing is shown when no entry passed the filters or when LadderResult is null.
            if (ladderPoint != null)
            {
                UiMessageBoxLogic _UiMessageBoxLogic = new UiMessageBoxLogic();
				// Runs only if the player confirms. It switches the current view to FriendList
				// first, so SendApplyFriendMsg sends FriendList as the request's indexType.
				UiMessageBoxLogic.DelegateBtnCallBack EventBtnCallBack = delegate()
                {
                    m_CurrentFriendType = E_FriendType.FriendList;
                    SendApplyFriendMsg(ladderPoint.spriteId);
                };
                _UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90097694).Replace("[$0]", ladderPoint.strName), EventBtnCallBack, CTools.GetTextByStrID(90097794));//你是否要添加角色[$0]为好友？
            }
        }

        /// <summary>
        /// 发送获取好友列表和根据聊天时间获取最近联系人
        /// </summary>
        public void SendRequestFriendListMsg()
        {
            // Two requests go out back to back: the 1609 list request first, then the friend list
            // request. Their replies are handled separately; ReturnFriendListMsg handles the
            // friend list.
            message.CReqSecretLoveList1609 sendMsg = new message.CReqSecretLoveList1609();
            Net.ATPackage.Instance.SendToServer(sendMsg, m_iMoudlePlay.Master.NetGame, null);


            message.CRequestFriendListMsg265 request = new message.CRequestFriendListMsg265();
            Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 发送删除好友
        /// </summary>
        /// <param name="nSpriteId"></param>
        /// <param name="sName"></param>
        public void SendRemoveFriendMsg(int nSpriteId, string sName)
        {
            // The remove request is built and sent only from the confirm callback, so closing the
            // box sends nothing. This single-target form sets only roleId, so the reply's type
            // decides which list ReturnRemoveFriendResultMsg prunes.
            UiMessageBoxLogic.DelegateBtnCallBack EventBtnCallBack = delegate()
            {
                message.CRemoveFriendMsg267 request = new message.CRemoveFriendMsg267();

                request.roleId = nSpriteId;


                Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
            };
            // The question is chosen in order: mate text, then secret-favor text, then the generic
            // text with the name. The generic text is the fallback when the marriage logic is
            // missing or matches neither case.
            string strAsk = "";
            if (mLogicMarry != null)
            {
                if (mLogicMarry.IsMyMate(nSpriteId))
                    strAsk = string.Format(CTools.GetTextByStrID(90161821));
                else if (mLogicMarry.ltSerectMyFavor.Contains(nSpriteId))
                    strAsk = string.Format(CTools.GetTextByStrID(90161777));
            }
            if (string.IsNullOrEmpty(strAsk))
                strAsk = string.Format(CTools.GetTextByStrID(90090506), sName);
            UiMessageBoxLogic _UiMessageBoxLogic = new UiMessageBoxLogic();
            _UiMessageBoxLogic.OpenAskBox( strAsk, EventBtnCallBack, "");
        }

        /// <summary>
        /// Batch removal with no confirmation. Null or empty id lists send nothing. nDeleteType is
        /// sent as the request's type and comes back in the reply, where 2 prunes the
        /// recent-contact list and any other value prunes the friend list.
        /// </summary>
        public void SendRemoveFriendMsg(List<int> ltSpriteIds,int nDeleteType )
        {
             if(ltSpriteIds == null || ltSpriteIds.Count ==0){
                return;
             }
            message.CRemoveFriendMsg267 request = new message.CRemoveFriendMsg267();

            request.type = nDeleteType;
            request.roleIds.AddRange(ltSpriteIds);
            Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 发送添加好友申请
        /// </summary>
        /// <param name="nSpriteId"></param>
        public void SendApplyFriendMsg(int nSpriteId)
        {
            // Three local checks run in order before anything is sent: the friend list is full,
            // the target is the player, or the target is already a friend. Each shows its own
            // notice and returns.
            if (m_ltFriendList.Count >= MaxFriendListCount)
            {
                m_iMoudlePlay.ShowNotice(90090431, (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
                return;
            }
            if (nSpriteId == m_iMoudlePlay.World.Self.SpriteId)
            {
                m_iMoudlePlay.ShowNotice(90090567, (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
                return;
            }
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.IsMyFriend(nSpriteId))
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90090538, (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
                return;
            }
            message.CSendApplyFriendMsg269 request = new message.CSendApplyFriendMsg269();
            // The current panel type goes with the request so the server knows which list the
            // application came from.
            request.indexType = (int)m_CurrentFriendType;
            request.roleId = nSpriteId;
            Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Applies to everyone at once. Only the friend-list capacity is checked locally; the
        /// player and existing friends are not filtered here.
        /// </summary>
        public  void  SendAllApplayMsg()
        {
             if (m_ltFriendList.Count >= MaxFriendListCount)
            {
                m_iMoudlePlay.ShowNotice(90090431, (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
                return;
            }
            message.CSendAllApplayMsg270 request = new message.CSendAllApplayMsg270();
            request.indexType = (int)m_CurrentFriendType;
            Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
            
        }

        /// <summary>
        /// 发送处理好友申请
        /// </summary>
        /// <param name="nSpriteId">角色SpriteID</param>
        /// <param name="nHandleType">处理类型:-1=拒绝，1=同意</param>
        public void SendHandleApplyMsg(int nSpriteId, int nHandleType)
        {
            // Capacity matters only when accepting (handleType 1); a refusal is always sent.
            // Reading FriendList also re-sorts m_ltFriendList by LastTimeSort as a side effect.
            if (nHandleType == 1 && FriendList.Count >= MaxFriendListCount)
            {
                m_iMoudlePlay.ShowNotice(90090431, (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
                return;
            }
            message.CHandleApplyMsg272 request = new message.CHandleApplyMsg272();
            request.roleId = nSpriteId;
            request.handleType = nHandleType;
            Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }
        /// <summary>
        /// 发送同意所有好友
        /// </summary>
        public void SendAgreeAllFriendMsg()
        {
            // Checks only whether the list is already full. It does not check whether accepting
            // every pending application would go past MaxFriendListCount.
            if (FriendList.Count >= MaxFriendListCount)
            {
                m_iMoudlePlay.ShowNotice(90090431, (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
                return;
            }
            message.CAgreeAllFriendMsg273 request = new message.CAgreeAllFriendMsg273();
            Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 发送获取黑名单列表
        /// </summary>
        public void SendRequestBlackListMsg()
        {
            message.CRequestBlackListMsg276 request = new message.CRequestBlackListMsg276();
            Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 发送移除黑名单
        /// </summary>
        /// <param name="nSpriteId"></param>
        public void SendCRemoveBlackMsg(int nSpriteId)
        {
            message.CRemoveBlackMsg278 request = new message.CRemoveBlackMsg278();
            request.roleId = nSpriteId;
            Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 发送获取推荐列表
        /// </summary>
        public void SendRequestRecommendListMsg()
        {
            message.CRequestRecommendListMsg280 request = new message.CRequestRecommendListMsg280();

            Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 发送查询角色
        /// </summary>
        /// <param name="nName"></param>
        public void SendCRueryFriendMsg(string nName)
        {
            message.CRueryFriendMsg282 request = new message.CRueryFriendMsg282();
            request.roleName = nName;
            Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 发送刷新推荐好友
        /// </summary>
        public void SendRreshenRecommendListMsg()
        {
            // Throttles refreshes: the flag is cleared here and set again by a one-shot timer
            // after m_fRefreshRecommandListDelay. A second call inside that window only shows a
            // notice.
            if (!m_bIsCanRefreshRecommandList)
            {
                m_iMoudlePlay.ShowNotice(90090440, (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
                return;
            }
            m_bIsCanRefreshRecommandList = false;
            // The callback also stops every timer tied to m_aRefreshRecommandListTimer, so the
            // one-shot timer cannot fire twice.
            TimeCallBack.DelegateNormalCallBack EndCallBack = delegate(object aTarget)
            {
                m_bIsCanRefreshRecommandList = true;
                TimeCallBack.StopAllSelf(m_aRefreshRecommandListTimer);
            };
            TimeCallBack.BeginForNormalCallBack(m_aRefreshRecommandListTimer, m_fRefreshRecommandListDelay, EndCallBack, TimeCallBack.E_Style.E_Style_Once);

            message.CRreshenRecommendListMsg284 request = new message.CRreshenRecommendListMsg284();
            Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 发送获取申请列表
        /// </summary>
        public void SendCRequestApplyListMsg()
        {
            message.CRequestApplyListMsg285 request = new message.CRequestApplyListMsg285();
            Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 发送添加黑名单申请
        /// </summary>
        /// <param name="nSpriteId"></param>
        /// <param name="sName"></param>
        public void SendAddBlackListMsg(int nSpriteId,string sName)
        {
            // The blacklist limit and the self check are tested before the confirmation box opens.
            // The add request is sent only when the player confirms.
            if (m_ltBlacklist.Count >= GameConfigData.Get().black_limit)
            {
                MoudlePlay.ShowNotice(90090568, (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
                return;
            }
            if (nSpriteId == m_iMoudlePlay.World.Self.SpriteId)
            {
                MoudlePlay.ShowNotice(90090569, (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
                return;
            }
            UiMessageBoxLogic.DelegateBtnCallBack EventBtnCallBack = delegate()
            {
                message.CAddBlackListMsg293 request = new message.CAddBlackListMsg293();
                request.roleId = nSpriteId;
                Net.ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
            };
            string strAsk = string.Format(CTools.GetTextByStrID(90090507), sName);
            UiMessageBoxLogic _UiMessageBoxLogic = new UiMessageBoxLogic();
            _UiMessageBoxLogic.OpenAskBox(strAsk, EventBtnCallBack, "");
        }

        /// <summary>
        /// 返回加入黑名单成功
        /// </summary>
        /// <param name="_GameData"></param>
        private void ReturnAddBlackResultMsg(message.SAddBlackResultMsg294 _GameData)
        {
            // Appends the new blacklist entry whichever panel is open. The panel type then decides
            // which other list is pruned and which refresh fires.
            m_ltBlacklist.Add(new FriendInfo(_GameData.blackData));
            E_FriendType eType = E_FriendType.None;
            // With FriendList or None as the current type, eType stays None.
            // ExecuteUpdateListCallBack then fires only EventWhenFriendUpdateList, and the friend
            // list itself is left as it is.
            switch (m_CurrentFriendType)
            {
                case E_FriendType.Blacklist:
                    eType = E_FriendType.Blacklist;
                    break;
                case E_FriendType.RecommendList:
                    eType = E_FriendType.RecommendList;
                    // Removes only the first recommendation whose RoleId matches; the loop breaks
                    // right after Remove, so the index shift does not matter.
                    for (int i = 0; i < m_ltRecommendList.Count; i++)
                    {
                        if (m_ltRecommendList[i].RoleId == _GameData.blackData.roleId)
                        {
                            m_ltRecommendList.Remove(m_ltRecommendList[i]);
                            break;
                        }
                    }
                    // Re-posts the application badge with the current application count, which
                    // this branch does not change.
                    m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Friend_Apply, m_ltApplyFriendList.Count);
                    break;
                case E_FriendType.ApplyList:
                    eType = E_FriendType.ApplyList;
                    for (int i = 0; i < m_ltApplyFriendList.Count; i++)
                    {
                        if (m_ltApplyFriendList[i].RoleId == _GameData.blackData.roleId)
                        {
                            m_ltApplyFriendList.Remove(m_ltApplyFriendList[i]);
                            break;
                        }
                    }
                    m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Friend_Apply, m_ltApplyFriendList.Count);
                    break;
            }
            ExecuteUpdateListCallBack(eType);
        }



  
        /// <summary>
        /// 返还发出的好友申请结果
        /// </summary>
        /// <param name="_GameData"></param>
        private void ReturnFriendApplyMsg(message.SResponseApplyResultMsg292 _GameData)
        {
            // A null m_iMoudlePlay only skips the notice. The rest of the handler still runs.
            if (_GameData.roleId.Count > 0 && m_iMoudlePlay != null)
            {
                m_iMoudlePlay.ShowNotice(90090436, (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
            }
            // Marks every recommendation entry whose RoleId is among the returned ids as already
            // applied, checking each id against the whole list.
            for (int i = 0; i < _GameData.roleId.Count; i++)
            {
                for (int j = 0; j < m_ltRecommendList.Count; j++)
                {
                    if (m_ltRecommendList[j].RoleId == _GameData.roleId[i])
                    {
                        m_ltRecommendList[j].bIsApplyFriend = true;
                    }
                }
            }

            // For one id, or none, the list is redrawn in place without resetting the scroll
            // position. For several ids it is re-sorted by power and the scroll is reset.
            if (_GameData.roleId.Count <= 1)
            {
                ExecuteUpdateListCallBack(E_FriendType.RecommendList, false);
            }
            else
            {
                m_ltRecommendList.Sort(PowerSort);
                ExecuteUpdateListCallBack(E_FriendType.RecommendList);
            }
            
        }


        /// <summary>
        /// 返回好友申请列表
        /// </summary>
        /// <param name="_GameData"></param>
        private void ReturnApplyListMsg(message.SResponseApplyListMsg286 _GameData)
        {
            // Rebuilds the application list from the reply. IsMyApplyList checks the list being
            // built, so a role repeated in the payload is added once.
            m_ltApplyFriendList.Clear();
            for (int i = 0; i < _GameData.applyData.Count; i++)
            {
                if (!IsMyApplyList(_GameData.applyData[i].roleId))
                {
                    m_ltApplyFriendList.Add(new FriendInfo(_GameData.applyData[i]));
                }
            }
            // Sorts by power first, then by OnLineSort.
            m_ltApplyFriendList.Sort(PowerSort);
            m_ltApplyFriendList.Sort(this.OnLineSort);
			// Optional designer refresh hook on the friend list logic; it is null-checked because
			// it may not be assigned.
			if (CGameMaster.Instance.MoudlePlay.FriendListLogic.RefreshTheDesigner != null)
			{
				CGameMaster.Instance.MoudlePlay.FriendListLogic.RefreshTheDesigner();
			}
            ExecuteUpdateListCallBack(E_FriendType.ApplyList);
        }

        /// <summary>
        /// 返回查询角色列表SRueryFirendListMsg
        /// </summary>
        /// <param name="_GameData"></param>
        private void ReturnRueryFirendListMsg(message.SRueryFirendListMsg283 _GameData)
        {
            // An empty search result shows a notice and keeps the current recommendation list. A
            // non-empty result replaces it, so search hits are shown in the recommendation view.
            if (_GameData.roleData.Count <= 0)
            {
                m_iMoudlePlay.ShowNotice(90090439, (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
                return;
            }
            m_ltRecommendList.Clear();
            for (int i = 0; i < _GameData.roleData.Count; i++)
            {
                m_ltRecommendList.Add(new FriendInfo(_GameData.roleData[i]));
            }
            m_ltRecommendList.Sort(PowerSort);
            m_ltRecommendList.Sort(this.OnLineSort);


            if (CGameMaster.Instance.MoudlePlay.FriendListLogic.RefreshTheDesigner != null)
            {
                CGameMaster.Instance.MoudlePlay.FriendListLogic.RefreshTheDesigner();
            }

            ExecuteUpdateListCallBack(E_FriendType.RecommendList);
        }

        /// <summary>
        /// 返回推荐列表
        /// </summary>
        /// <param name="_GameData"></param>
        private void ReturnRecommendListMsg(message.SResponseRecommendListMsg281 _GameData)
        {
            // Replaces the whole recommendation list with the server's data. Any bIsApplyFriend
            // marks set earlier are lost unless the new entries carry them.
            m_ltRecommendList.Clear();
            for (int i = 0; i < _GameData.recommendData.Count; i++)
            {
                FriendInfo tempFriendInfo = new FriendInfo(_GameData.recommendData[i]);
                m_ltRecommendList.Add(tempFriendInfo);
            }
            m_ltRecommendList.Sort(PowerSort);
            m_ltRecommendList.Sort(OnLineSort);

            if (CGameMaster.Instance.MoudlePlay.FriendListLogic.RefreshTheDesigner != null)
            {
                CGameMaster.Instance.MoudlePlay.FriendListLogic.RefreshTheDesigner();
            }

            ExecuteUpdateListCallBack(E_FriendType.RecommendList);
        }

        /// <summary>
        /// 返回移除黑名单结果
        /// </summary>
        /// <param name="_GameData"></param>
        private void ReturnRemoveBlackResultMsg(message.SRemoveBlackResultMsg279 _GameData)
        {
            // Only result 1 changes anything, and the panel is refreshed only if the role was
            // found in the local blacklist.
            if (_GameData.result == 1)
            {
                for (int i = 0; i < m_ltBlacklist.Count; i++)
                {
                    if (m_ltBlacklist[i].RoleId == _GameData.roleId)
                    {
                        // The notice reads the entry's name before the entry is removed on the
                        // next line.
                        m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090432), m_ltBlacklist[i].Name), (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
                        m_ltBlacklist.Remove(m_ltBlacklist[i]);
                        ExecuteUpdateListCallBack(E_FriendType.Blacklist);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 返回黑名单列表
        /// </summary>
        /// <param name="_GameData"></param>
        private void ReturnBlackListMsg(message.SResponseBlackListMsg277 _GameData)
        {
            m_ltBlacklist.Clear();
            for (int i = 0; i < _GameData.blackData.Count; i++)
            {
                m_ltBlacklist.Add(new FriendInfo(_GameData.blackData[i]));
            }
            m_ltBlacklist.Sort(PowerSort);
            ExecuteUpdateListCallBack(E_FriendType.Blacklist);
        }

        /// <summary>
        /// 返回确认添加好友回复
        /// </summary>
        /// <param name="_GameData"></param>
        private void ReturnAddFriendResultMsg(message.SAddFriendResultMsg275 _GameData)
        {
            // type 0 adds a friend and type 1 is handed to OnHandleAddEnemy; other types are
            // ignored.
            if (_GameData.type == 0)
            {
                // After the new friend is appended, the whole list is regrouped: the mate first,
                // then secret-favor roles, then everyone else, each group keeping its existing
                // order.
                m_ltFriendList.Add(new FriendInfo(_GameData.applyData));
                FriendInfo mate = null;
                List<FriendInfo> favorclass = new List<FriendInfo>();
                List<FriendInfo> temp = new List<FriendInfo>();
                for (int i = 0; i < m_ltFriendList.Count; i++)
                {
                    FriendInfo item = m_ltFriendList[i];
                    // Without the marriage logic, every entry goes to the ordinary group.
                    if (mLogicMarry != null)
                    {
                        if (mLogicMarry.IsMyMate(item.RoleId))
                        {
                            mate = item;
                            continue;
                        }
                        else if (mLogicMarry.ltSerectMyFavor.Contains(item.RoleId))
                        {
                            favorclass.Add(item);
                            continue;
                        }
                    }
                    temp.Add(item);
                }
                // The list is cleared and refilled from the three groups. The mate slot holds a
                // single entry.
                m_ltFriendList.Clear();
                if (mate != null)
                {
                    m_ltFriendList.Add(mate);
                }
                m_ltFriendList.AddRange(favorclass);
                m_ltFriendList.AddRange(temp);
                // Drops the new friend's pending application, removing only the first match.
                for (int i = 0; i < m_ltApplyFriendList.Count; i++)
                {
                    if (m_ltApplyFriendList[i].RoleId == _GameData.applyData.roleId)
                    {
                        m_ltApplyFriendList.Remove(m_ltApplyFriendList[i]);
                        break;
                    }
                }
                ExecuteUpdateListCallBack(E_FriendType.FriendList);
                m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090435), _GameData.applyData.name), (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);

                if (CGameMaster.Instance.MoudlePlay.FriendMainLogic.theFriendNumChange != null)
                {
                    CGameMaster.Instance.MoudlePlay.FriendMainLogic.theFriendNumChange();
                }

                // A second lookup with Find removes any entry for the same role that is still in
                // the list.
                if (m_ltApplyFriendList.Count > 0)
                {
                    FriendInfo friendInfo =  m_ltApplyFriendList.Find(p=>p.RoleId == _GameData.applyData.roleId);
                    if (friendInfo != null)
                    {
                        m_ltApplyFriendList.Remove(friendInfo);
                        friendInfo = null;
                    }
                }


                // The application badge is cleared only when no applications remain.
                if (m_ltApplyFriendList.Count <= 0)
                {
                    m_iMoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Friend_Apply);
                }

                //添加最近联系人数据
                int tempFavor = 1;
                // A favor of 0 or below is stored as 1 in the recent-contact entry. For example,
                // favor 0 becomes 1 and favor 30 stays 30.
                if (_GameData.applyData.favor > 0)
                {
                    tempFavor = _GameData.applyData.favor;
                }
                AddFriendRecentFriendInfo(_GameData.applyData.roleId, tempFavor, _GameData.applyData.roleId);
            }
            else if (_GameData.type == 1)
            {
                OnHandleAddEnemy(_GameData);
            }
        }

        /// <summary>
        /// 返回处理申请回复
        /// </summary>
        /// <param name="_GameData"></param>
        private void ReturnHandleApplyMsg(message.SResponseHandleApplyMsg274 _GameData)
        {
            // For each handled role id, removes the first matching application. Ids not in the
            // list are skipped.
            for (int i = 0; i < _GameData.roleId.Count; i++)
            {
                int TargetSpriteID = _GameData.roleId[i];
                for (int j = 0; j < m_ltApplyFriendList.Count; j++)
                {
                    if (m_ltApplyFriendList[j].RoleId == TargetSpriteID)
                    {
                        m_ltApplyFriendList.Remove(m_ltApplyFriendList[j]);
                        break;
                    }
                }
            }
            m_ltApplyFriendList.Sort(PowerSort);
            m_ltApplyFriendList.Sort(OnLineSort);
            ExecuteUpdateListCallBack(E_FriendType.ApplyList);
            // The badge is re-posted with the remaining count even when it is zero.
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Friend_Apply, m_ltApplyFriendList.Count);

            if (EventUpdateApplyFriendButtonDisplay != null)
            {
                // The apply button stays visible only while applications remain. For example, 3
                // pending minus 3 handled gives false.
                EventUpdateApplyFriendButtonDisplay(m_ltApplyFriendList.Count > 0 ? true : false);
            }


            if (CGameMaster.Instance.MoudlePlay.FriendListLogic.RefreshTheDesigner != null)
            {
                CGameMaster.Instance.MoudlePlay.FriendListLogic.RefreshTheDesigner();
            }
        }

        /// <summary>
        /// 返回好友申请（发给对方）
        /// </summary>
        private void ReturnAddFriendApplyMsg(message.SAddFriendApplyMsg271 _GameData)
        {
            // The list is created lazily here if it is still null, so this push can arrive before
            // any full application list.
            if (m_ltApplyFriendList == null)
            {
                m_ltApplyFriendList = new List<FriendInfo>();
            }
            // A repeated application from the same role is not added again. The notice, badge and
            // button updates below still run.
            if (!IsMyApplyList(_GameData.applyData.roleId))
            {
                m_ltApplyFriendList.Add(new FriendInfo(_GameData.applyData));
            }
            m_ltApplyFriendList.Sort(PowerSort);
            m_ltApplyFriendList.Sort(OnLineSort);
            ExecuteUpdateListCallBack(E_FriendType.ApplyList);

			if (CGameMaster.Instance.MoudlePlay.FriendListLogic.RefreshTheDesigner != null)
			{
				CGameMaster.Instance.MoudlePlay.FriendListLogic.RefreshTheDesigner();
			}

            // Flags that the application prompt should be shown and forces the apply button on,
            // whatever the list count.
            IsNeedAddFriendApplyDisplay = true;
            UpdateFriendButtonDisplay(true);
            m_iMoudlePlay.ShowNotice(90091135, (int)Ui.UiMainNoticeLogic.ENoticeType.Normal);
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Friend_Apply, m_ltApplyFriendList.Count);
        }



        /// <summary>
        /// 返回删除好友
        /// </summary>
        /// <param name="_GameData"></param>
        private void ReturnRemoveFriendResultMsg(message.SRemoveFriendResultMsg268 _GameData)
        {
            // Only result 1 is applied. type 2 works on the recent-contact list; any other type
            // works on the friend list.
            if (_GameData.result == 1)
            {
                int TargetSpriteID = _GameData.roleId;
                List<FriendInfo> ltTempList = null;
                if (_GameData.type == 2)
                {
                    ltTempList = m_RecentFriendInfo;
                }
                else { ltTempList = m_ltFriendList; }
                if (ltTempList != null)
                {
                    // type 0 removes the single roleId. TargetSpriteID becomes the role just
                    // before it in the list, or the removed role itself at index 0. For example,
                    // removing B from [A, B, C] gives A, which is passed to
                    // AddFriendRecentFriendInfo as its third argument.
                    if (_GameData.type == 0)
                    {
                        for (int i = 0; i < ltTempList.Count; i++)
                        {
                            if (ltTempList[i] != null && ltTempList[i].RoleId == _GameData.roleId)
                            {
                                if (i == 0)
                                {
                                    TargetSpriteID = _GameData.roleId;
                                }
                                else
                                {
                                    TargetSpriteID = ltTempList[i - 1].RoleId;
                                }
                                ltTempList.Remove(ltTempList[i]);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Batch types remove the first match for each id in roleIds. A null
                        // roleIds leaves the list unchanged.
                        List<int> ltIDS = _GameData.roleIds;
                        if (ltIDS != null)
                        {
                            for (int j = 0; j < ltIDS.Count; j++)
                            {
                                for (int i = 0; i < ltTempList.Count; i++)
                                {
                                    if (ltTempList[i] != null && ltTempList[i].RoleId == ltIDS[j])
                                    {
                                        ltTempList.Remove(ltTempList[i]);
                                        break;
                                    }
                                }
                            }
                        }

                    }

                }

                // The friend-list refresh and friend-count hook run for every result-1 reply,
                // including type 2, which only changed recent contacts.
                ExecuteUpdateListCallBack(E_FriendType.FriendList);

				if (CGameMaster.Instance.MoudlePlay.FriendMainLogic.theFriendNumChange != null)
				{
					CGameMaster.Instance.MoudlePlay.FriendMainLogic.theFriendNumChange();
				}
                if (_GameData.type == 0)
                {
                    // A favor of -1 is passed to the recent-contact update for removed friends.
                    AddFriendRecentFriendInfo(_GameData.roleId, -1, TargetSpriteID);
                }
                else if (_GameData.type == 1)
                {
                    AddFriendRecentFriendInfo(_GameData.roleIds, -1);
                }
                else if (_GameData.type == 2 && _GameData.roleIds!=null && _GameData.roleIds.Count>0)
                {
                    TargetSpriteID = _GameData.roleIds[0];
                    if (EventRemovFriendPrivateChat != null)
                    {
                        EventRemovFriendPrivateChat(TargetSpriteID);
                    }
                }

            }

        }

        /// <summary>
        /// 返回好友列表
        /// </summary>
        /// <param name="_GameData"></param>
        private void ReturnFriendListMsg(message.SResponseFriendListMsg266 _GameData)
        {
            // Rebuilds the friend list from the full server list, grouped as the mate first, then
            // secret-favor roles, then ordinary friends.
            m_ltFriendList.Clear();
            FriendInfo mate = null;
            List<FriendInfo> favorclass = new List<FriendInfo>();
            List<FriendInfo> temp = new List<FriendInfo>();
            long lessTime = long.MaxValue;
            for (int i = 0; i < _GameData.friendData.Count; i++)
            {
                FriendInfo tempFriendInfo = new FriendInfo(_GameData.friendData[i]);
                if (mLogicMarry != null)
                {
                    // Mate and favor entries skip the rest of this loop body, so only ordinary
                    // friends update recent contacts and the lowest-lastTime scan below.
                    if (mLogicMarry.IsMyMate(tempFriendInfo.RoleId))
                    {
                        mate = tempFriendInfo;
                        continue;
                    }
                    else if (mLogicMarry.ltSerectMyFavor.Contains(tempFriendInfo.RoleId))
                    {
                        favorclass.Add(tempFriendInfo);
                        continue;
                    }
                }
                temp.Add(tempFriendInfo);
                
                
                // A recent contact that is also in the new list is replaced by the fresh
                // FriendInfo object, so both lists share that instance.
                int nRecentIndex = m_RecentFriendInfo.FindIndex(0, (p) => { return p.RoleId == tempFriendInfo.RoleId; });
                if (nRecentIndex > -1)
                {
                    m_RecentFriendInfo[nRecentIndex] = tempFriendInfo;
                }
                
                // Tracks the smallest positive lastTime. It stays long.MaxValue when no scanned
                // friend has one.
                if (tempFriendInfo.lastTime > 0 && tempFriendInfo.lastTime < lessTime)
                {
                    lessTime = tempFriendInfo.lastTime;
                }
            }
            if (mate != null)
            {
                m_ltFriendList.Add(mate);
            }
            m_ltFriendList.AddRange(favorclass);
            m_ltFriendList.AddRange(temp);
            ExecuteUpdateListCallBack(E_FriendType.FriendList);

            if (CGameMaster.Instance.MoudlePlay.FriendMainLogic.ChangeThePanelNotice != null)
            {
                CGameMaster.Instance.MoudlePlay.FriendMainLogic.ChangeThePanelNotice();
            }            
            // Runs after the update callback, so the timestamps assigned here take effect on the
            // next read of FriendList, which sorts by LastTimeSort.
            for (int i = 0; i < m_ltFriendList.Count; i++)
            {
                FriendInfo fInfo = m_ltFriendList[i];
                // Role 110 is given long.MaxValue as its lastTime.
                if (fInfo.RoleId == 110)
                {//该角色始终显示为最近联系
                    fInfo.lastTime = long.MaxValue;
                }
                // Friends without a time get descending values just below the oldest real one. For
                // example, with an oldest time of 500, two such friends get 499 and 498 in list
                // order.
                if (fInfo.lastTime <= 0)
                {
                    fInfo.lastTime = --lessTime;
                }
            }


        }

        /// <summary>
        /// Only type 0 is handled. The first friend with a matching roleId gets the new favor, and
        /// OnChangeFavor is raised for it; nothing happens if the role is not a friend.
        /// </summary>
        private void HandleSUpdateRoleFavorInfo(message.SUpdateRoleFavorInfo584 msg)
        {
            if (msg.type == 0)
            {
                for (int i = 0; i < m_ltFriendList.Count; i++)
                {
                    if (m_ltFriendList[i].RoleId == msg.roleId)
                    {
                        m_ltFriendList[i].nFavor = msg.favor;
                        if (OnChangeFavor != null)
                            OnChangeFavor(msg.roleId, msg.favor);
                        break;
                    }
                }
            }
        }
        #endregion
        #region 执行事件
        /// <summary>
        /// 执行界面刷新方法
        /// </summary>
        /// <param name="friendType"></param>
        private void ExecuteUpdateListCallBack(E_FriendType friendType,bool bIsResetScrollViewPosition = true)
        {
            // EventFriendUpdateList fires only when the changed list is the one the panel is
            // showing, and never for None. EventWhenFriendUpdateList fires on every call,
            // including None.
            if (friendType != E_FriendType.None && m_CurrentFriendType == friendType && EventFriendUpdateList != null)
            {
                EventFriendUpdateList(friendType, bIsResetScrollViewPosition);
            }
            if (EventWhenFriendUpdateList != null)
            {
                EventWhenFriendUpdateList(friendType, bIsResetScrollViewPosition);
            }
        }
        #endregion

        #region
        /// <summary>
        /// 最大好友数量
        /// </summary>
        public int MaxFriendListCount
        {
            // Recomputed on every read from the config limit plus the VIP bonus. For example, a
            // limit of 100 and a bonus of 20 give 120.
            get
            {
                return GameConfigData.Get().friend_limit + CTools.GetVipPrivilege().friends_number;
            }
        }

        /// <summary>
        /// 黑名单最大上限
        /// </summary>
        public int MaxFriendBlackListCount
        {
            get { return GameConfigData.Get().black_limit; }
        }
        /// <summary>
        /// MoudlePlay
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        /// <summary>
        /// 当前好友界面类型
        /// </summary>
        public E_FriendType CurrentFriendType
        {
            get { return m_CurrentFriendType; }
            // Setting the type does not refresh anything. It changes the next request's indexType
            // and which updates reach EventFriendUpdateList.
            set
            {
                m_CurrentFriendType = value;
            }
        }
        /// <summary>
        /// 好友界面逻辑
        /// </summary>
        public UiFriendLogic UiFriendLogic
        {
            // Created on first access and bound to this social logic. ResetFriendLogic drops it,
            // so the next access builds a new instance.
            get
            {
                if (m_iFriendLogic == null)
                {
                    m_iFriendLogic = new UiFriendLogic(this);
                }
                return m_iFriendLogic;
            }
        }
        /// <summary>
        /// 通讯录逻辑
        /// </summary>
        public Ui.UiAddressBookLogic UiAddressBookLogic
        {
            // Created lazily like UiFriendLogic and released by ResetFriendLogic as well.
            get
            {
                if (m_aUiAddressBookLogic == null)
                {
                    m_aUiAddressBookLogic = new UiAddressBookLogic(this);
                }
                return m_aUiAddressBookLogic;
            }
        }
        /// <summary>
        /// 好友列表
        /// <para>注意: 由于ScrollVieList使用的单向链表,只可以增加和减少值,不可以修改此类下的TempList</para>
        /// </summary>
        public List<FriendInfo> FriendList
        {
            // Each read sorts m_ltFriendList by LastTimeSort in place and returns that same list,
            // so even reading Count through this property reorders the friends.
            get 
            {
                m_ltFriendList.Sort(LastTimeSort);
                return m_ltFriendList; 
            }
        }
        /// <summary>
        /// 黑名单
        /// <para>注意: 由于ScrollVieList使用的单向链表,只可以增加和减少值,不可以修改此类下的TempList</para>
        /// </summary>
        public List<FriendInfo> Blacklist
        {
            get { return m_ltBlacklist; }
        }
        /// <summary>
        /// 推荐列表
        /// <para>注意: 由于ScrollVieList使用的单向链表,只可以增加和减少值,不可以修改此类下的TempList</para>
        /// </summary>
        public List<FriendInfo> RecommendList
        {
            get { return m_ltRecommendList; }
        }
        /// <summary>
        /// 申请列表
        /// <para>注意: 由于ScrollVieList使用的单向链表,只可以增加和减少值,不可以修改此类下的TempList</para>
        /// </summary>
        public List<FriendInfo> ApplyFriendList
        {
            get { return m_ltApplyFriendList; }
        }

        /// <summary>
        /// 当前好友数量
        /// </summary>
        public int FriendListCount
        {
            // Reads the field directly, so unlike FriendList it does not re-sort; a null list
            // counts as 0.
            get
            {
                int nCount = 0;
                if (m_ltFriendList != null)
                {
                    nCount = m_ltFriendList.Count;
                }
                return nCount;
            }
        }
        /// <summary>
        /// 当前好友数量在线数量
        /// </summary>
        public int FriendListOnLineCount
        {
            // Counts non-null entries whose IsOnline is true; a null list gives 0.
            get
            {
                int nCount = 0;
                if (m_ltFriendList != null)
                {
                    for (int i = 0; i < m_ltFriendList.Count; i++)
                    {
                        if (m_ltFriendList[i] != null && m_ltFriendList[i].IsOnline)
                        {
                            nCount++;
                        }
                    }
                }
                return nCount;
            }
        }
        /// <summary>
        /// 黑名单数量
        /// </summary>
        public int BlacklistCount
        {
            // Returns 0 for a null blacklist, otherwise the number of entries, without sorting.
            get
            {
                int nCount = 0;
                if (m_ltBlacklist != null)
                {
                    nCount = m_ltBlacklist.Count;
                }
                return nCount;
            }
        }
        /// <summary>
        /// 黑名单好友数量在线数量
        /// </summary>
        public int BlacklistOnLineCount
        {
            // Counts non-null blacklist entries that are online; a null list gives 0.
            get
            {
                int nCount = 0;
                if (m_ltBlacklist != null)
                {
                    for (int i = 0; i < m_ltBlacklist.Count; i++)
                    {
                        if (m_ltBlacklist[i] != null && m_ltBlacklist[i].IsOnline)
                        {
                            nCount++;
                        }
                    }
                }
                return nCount;
            }
        }

        /// <summary>
        /// 是否需要添加好友申请条目提示显示
        /// </summary>
        public bool IsNeedAddFriendApplyDisplay
        {
            get { return m_bIsNeedAddFriendApplyDisplay; }
            set { m_bIsNeedAddFriendApplyDisplay = value; }
        }
        /// <summary>
        /// 刷新好友申请按钮状态
        /// </summary>
        public void UpdateFriendButtonDisplay(bool bIsActive)
        {
            // Forwards the state to EventUpdateApplyFriendButtonDisplay when it has subscribers
            // and does nothing otherwise.
            if (EventUpdateApplyFriendButtonDisplay != null)
            {
                EventUpdateApplyFriendButtonDisplay(bIsActive);
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 重置好友逻辑
        /// </summary>
        public void ResetFriendLogic()
        {
            // Clears the panel type and both lazily built UI logic objects. The friend, blacklist,
            // application and recommendation data stay as they are.
            m_CurrentFriendType = E_FriendType.None;
            m_iFriendLogic = null;
            m_aUiAddressBookLogic = null;
        }

        /// <summary>
        /// 获取好友添加或删除按钮类型
        /// </summary>
        /// <param name="nRoleId"></param>
        /// <returns></returns>
        public E_MenuButtonListItemType GetAddFriendOrDelFriendMenuListItemType(int nRoleId)
        {
            // A blacklisted role gets None even if it is also a friend. Otherwise a friend gets
            // DeleteFriend and anyone else gets AddFriend.
            E_MenuButtonListItemType eMenuButtonListItemType = E_MenuButtonListItemType.None;
            if (!isMyBalckList(nRoleId))
            {
                if (!IsMyFriend(nRoleId))
                {
                    eMenuButtonListItemType = E_MenuButtonListItemType.AddFriend;
                }
                else
                {
                    eMenuButtonListItemType = E_MenuButtonListItemType.DeleteFriend;
                }
            }
            return eMenuButtonListItemType;
        }
        /// <summary>
        /// 检测是否是好友列表里的角色
        /// </summary>
        /// <param name="nRoleId"></param>
        /// <returns></returns>
        public bool IsMyFriend(int nRoleId)
        {
            // Linear scan by RoleId. A null or empty friend list returns false.
            bool bFlag = false;
            if (m_ltFriendList != null && m_ltFriendList.Count > 0)
            {
                for (int i = 0; i < m_ltFriendList.Count; i++)
                {
                    if (m_ltFriendList[i].RoleId == nRoleId)
                    {
                        bFlag = true;
                        break;
                    }
                }
            }
            return bFlag;
        }


        /// <summary>
        ///检测是否是黑名单里的角色
        /// </summary>
        /// <param name="nRoleId"></param>
        /// <returns></returns>
        public bool isMyBalckList(int nRoleId)
        {
            // Linear scan of the blacklist by RoleId; a null or empty list returns false.
            bool bFlag = false;
            if (m_ltBlacklist != null && m_ltBlacklist.Count > 0)
            {
                for (int i = 0; i < m_ltBlacklist.Count; i++)
                {
                    if (m_ltBlacklist[i].RoleId == nRoleId)
                    {
                        bFlag = true;
                        break;
                    }
                }
            }
            return bFlag;
        }


        /// <summary>
        ///检测是否是申请列表里的角色
        /// </summary>
        /// <param name="nRoleId"></param>
        /// <returns></returns>
        public bool IsMyApplyList(int nRoleId)
        {
            // Linear scan of the application list by RoleId; a null or empty list returns false.
            // The list handlers use it to avoid adding the same role twice.
            bool bFlag = false;
            if (m_ltApplyFriendList != null && m_ltApplyFriendList.Count > 0)
            {
                for (int i = 0; i < m_ltApplyFriendList.Count; i++)
                {
                    if (m_ltApplyFriendList[i].RoleId == nRoleId)
                    {
                        bFlag = true;
                        break;
                    }
                }
            }
            return bFlag;
        }

        /// <summary>
        /// Orders by Power from highest to lowest. For example, Power 500 against 300 returns -1,
        /// so the 500 entry comes first; equal powers return 0.
        /// </summary>
        public int PowerSort(FriendInfo a, FriendInfo b)
        {
            if (a.Power > b.Power)
            {
                return -1;
            }
            else if (a.Power < b.Power)
            {
                return 1;
            }
            return 0;
        }
        #endregion
    }
}
