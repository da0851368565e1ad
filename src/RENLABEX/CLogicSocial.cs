/*
 * Builds the social and chat side of play: it formats clickable link markup for help requests,
 * posts local notices into the family or world chat lists, opens player context menus and private
 * chats, plays and records voice messages, keeps a GM command history and tracks @-mentions. Voice
 * playback revolves around shared fields: m_aCurrPlaySound is the message now playing,
 * m_ltSoundPlayList queues the rest, and a non-null m_aRecordCallBackInfo (the recording timer)
 * blocks playback. Starting a sound mutes the game audio through SetAudioMute(true) and StopSound
 * restores it, while OnPlaySoundEnd pulls the next queued message. Opening a menu by role id is
 * two-step: a server request first, then SendRoleInfoMsg handles the reply using the m_bIsChat
 * flag set beforehand.
 */
using UnityEngine;
using System.Collections.Generic;
using message;
using System.Text.RegularExpressions;
using LiteCommon;
using RENLABEX.Ui;
using System.Text;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;

namespace RENLABEX
{
namespace Game
{
	/// <summary>
	/// 分享LOGIC
	/// </summary>
	public partial class CLogicSocial : CLogicBase
	{
		/// <summary>
		/// Returns an empty string when the play module or its world is missing. Otherwise the
		/// localized text is wrapped in an underlined, coloured link whose target is
		/// "newMouthCard:&lt;helpId&gt;:&lt;spriteId&gt;", so a click handler can split the fields
		/// on colons.
		/// </summary>
		public string GetNewMouthCardHelpInfo(int nHelpID, int SpriteID)
		{
			if(m_iMoudlePlay == null || m_iMoudlePlay.World == null)
			{
				return "";
			}

			string strContent = CTools.GetTextByStrID(90201090);
			string strInfo = string.Format("[url=newMouthCard:{0}:{1}][u][c][FF0000]{2}[-][/c][/u][/url]", nHelpID, SpriteID, strContent);
			return strInfo;
		}

		/// <summary>
		/// The role name only goes into the visible localized text; the link target carries just
		/// the numeric role id after "unionEscort:".
		/// </summary>
		public string GetUnionEscortHelpInfo(string strRoleName, int nRoleId)
		{
			if(m_iMoudlePlay == null || m_iMoudlePlay.World == null)
			{
				return "";
			}

			string strContent = CTools.GetTextByStrID(90097216, strRoleName);
			string strInfo = string.Format("[url=unionEscort:{0}][u][c][00ff00]{1}[-][/c][/u][/url]", nRoleId, strContent);
			return strInfo;
		}

		/// <summary>
		/// A null info yields an empty string. When the killer has no union name, the shorter text
		/// variant without a union is used.
		/// </summary>
		public string GetUnionHelpInfo(CBeAttackUnionHelpInfo info)
		{
			if(info != null)
			{
				string content = "";
				if(string.IsNullOrEmpty(info.killerUnionName))
				{
					content = CTools.GetTextByStrID(90097803, info.ownerName, info.killerName);
				}
				else
				{
					content = CTools.GetTextByStrID(90097802, info.ownerName, info.killerUnionName, info.killerName);
				}
				// The coordinates use the invariant culture so the decimal separator is always "."
				// and cannot be confused with the colon separators, e.g. x 12.5 becomes "12.5" and
				// not "12,5" on a locale with comma decimals.
				string strInfo = string.Format("[url=BeAttachUnionHelp:{0}:{1}:{2}:{3}][u][c][00ff00]{4}[-][/c][/u][/url]", info.worldId, info.pos.x.ToString(System.Globalization.CultureInfo.InvariantCulture), info.pos.y.ToString(System.Globalization.CultureInfo.InvariantCulture), info.ownerId, content);
				return strInfo;
			}
			return "";
		}

		/// <summary>
		/// Shows a union help notice in the family tab: it is stored as a System-channel message,
		/// the family list is trimmed to ChannelChatMaxCount, and then both the display event and
		/// the general chat event are raised.
		/// </summary>
		public void OnUnionHelpChatInfoMsg(string strContent)
		{
			CChatMsgInfo aInfo = new CChatMsgInfo(strContent, E_ChannelType.System);
			m_ltFamilyChatList.Add(aInfo);
			RemoveOldChat(E_ChannelShowType.Family, ref m_ltFamilyChatList, ChannelChatMaxCount);
			if (EventReceiveShowChat != null)
			{
				EventReceiveShowChat(E_ChannelShowType.Family, aInfo);
			}
			if (EventReceiveChat != null)
			{
				EventReceiveChat(aInfo.m_eChannelType, aInfo, false);
			}
		}

		/// <summary>
		/// Same flow as the union help notice but for the world list, with the message typed as the
		/// World channel.
		/// </summary>
		public void OnGMPartyOpenInfoShow(string str)
		{
			CChatMsgInfo aInfo = new CChatMsgInfo(str, E_ChannelType.World);
			m_ltWorldChatList.Add(aInfo);
			RemoveOldChat(E_ChannelShowType.World, ref m_ltWorldChatList, ChannelChatMaxCount);
			if (EventReceiveShowChat != null)
			{
				EventReceiveShowChat(E_ChannelShowType.World, aInfo);
			}
			if (EventReceiveChat != null)
			{
				EventReceiveChat(aInfo.m_eChannelType, aInfo, false);
			}
		}

		public void OpenMainChatWindow()
		{
		}

		public void SetCurrPrivateChatRole(CPrivateChatRoleInfo aChatRole)
		{
			// Passing null simply clears the selection. For a real role, opening it clears its
			// unread marker, and the server history is requested only while the entry is not yet
			// initialised.
			m_aCurrChatRoleInfo = aChatRole;
			if (m_aCurrChatRoleInfo != null)
			{
				m_aCurrChatRoleInfo.ClearNewMessageSign();
				if (!m_aCurrChatRoleInfo.m_bIsInit)
				{
					GetChatPrivateHistory(m_aCurrChatRoleInfo.m_nRoleId);
				}
			}
		}

		/// <summary>
		/// 获取总的新消息个数
		/// </summary>
		/// <returns>The new private message count.</returns>
		public int GetNewPrivateMessageCount()
		{
			// Sums the unread counts of every non-null private chat entry; a null list gives 0.
			int nCount = 0;
			if (m_ltPrivateChatRoleList != null)
			{
				for (int i = 0; i < m_ltPrivateChatRoleList.Count; ++i)
				{
					if (m_ltPrivateChatRoleList[i] != null)
					{
						nCount = nCount + m_ltPrivateChatRoleList[i].NewMessageCount;
					}
				}
			}
			return nCount;
		}

		/// <summary>
		/// 打开菜单列表
		/// </summary>
		/// <param name="aInfo"></param>
		/// <param name="v3Pos"></param>
		public void OpenMenuList(CChatMsgInfo aInfo, Vector3 v3Pos)
		{
            // No menu is shown for the player's own messages.
            if (aInfo.m_nRoleId == m_iMoudlePlay.World.Self.SpriteId)
            {
                return;
            }

			MenuListInfo aListInfo = aInfo.GetMenuListInfo();
			OpenMenuList(aListInfo, v3Pos);
		}

		/// <summary>
		/// 打开菜单列表
		/// </summary>
		/// <param name="aInfo"></param>
		/// <param name="v3Pos"></param>
		public void OpenMenuList(CPrivateChatRoleInfo aInfo, Vector3 v3Pos)
		{
			// As with chat messages, the player's own entry opens no menu.
			if(aInfo.m_nRoleId == m_iMoudlePlay.World.Self.SpriteId)
			{
				return;
			}
			
			MenuListInfo aListInfo = aInfo.GetMenuListInfo();
			OpenMenuList(aListInfo, v3Pos);
		}

		/// <summary>
		/// 打开菜单列表
		/// </summary>
		/// <param name="aInfo"></param>
		/// <param name="v3Pos"></param>
		public void OpenMenuList(CUnionDragonTeamInfo aInfo, Vector3 v3Pos)
		{
			// For a team only the leader is offered, so nothing opens when the player leads the
			// team.
			if(aInfo.leaderId == m_iMoudlePlay.World.Self.SpriteId)
			{
				return;
			}
			
			// The fourth and last constructor arguments are passed as 0 because the team data has
			// no values for them.
			MenuListInfo aListInfo = new MenuListInfo(aInfo.leaderId, aInfo.leaderName, aInfo.leaderPower, 0, aInfo.leaderUnionName, aInfo.leaderCareerId, aInfo.level, aInfo.peaklevel, (E_Sex)aInfo.leaderSex, aInfo.leaderCamp, 0);
			OpenMenuList(aListInfo, v3Pos);
		}

		/// <summary>
		/// 打开菜单列表
		/// </summary>
		public void OpenMenuList(CommonRankListData aCommonRankListData)
		{
			// Rank entries are treated as online, carry their honour level, and open at
			// Vector3.zero.
			MenuListInfo aListInfo = new MenuListInfo(aCommonRankListData.m_nRoleId, aCommonRankListData.m_sName, aCommonRankListData.m_nPower, 0, aCommonRankListData.m_sUnion, aCommonRankListData.m_Carrer, aCommonRankListData.m_nLevel, aCommonRankListData.m_npeakLevel, (E_Sex)aCommonRankListData.m_Sex, aCommonRankListData.m_nCamp, aCommonRankListData.m_nVipLv);
			aListInfo.bIsOnLine = true;
			aListInfo.HonorLevel = aCommonRankListData.m_nHonorLevel;
			OpenMenuList(aListInfo, Vector3.zero);
		}

		/// <summary>
		/// Shared end of every menu path. It first fills the general buttons, then adds the union
		/// invite item only if the player is in a union and allowed to invite. The position is
		/// marked non-default even when it is Vector3.zero, and button clicks go to ExecuteAction.
		/// </summary>
		private void OpenMenuList(MenuListInfo aListInfo, Vector3 v3Pos)
		{
			/**获取菜单硬编码信息 */
			m_iMoudlePlay.UiMenuListLogic.GetGeneralButtonMenuList( ref aListInfo, true);

			//打开邀请入会选项
			if (m_iMoudlePlay.LogicUnion.InUnion() && m_iMoudlePlay.LogicUnion.CanInviteOthers())
			{
				aListInfo.AddMenuItemType(new E_MenuButtonListItemType[]{E_MenuButtonListItemType.InviteAddGuild});
			}

			aListInfo.bIsDefaultPosition = false;
			aListInfo.vPosition = v3Pos;
			m_iMoudlePlay.UiMenuListLogic.OpenMenuList(aListInfo, m_iMoudlePlay.UiMenuListLogic.ExecuteAction);
		}

		/// <summary>
		/// 打开菜单列表
		/// </summary>
		/// <param name="roleId"></param>
		public void OpenMenuList(int roleId, bool IsChat = false)
		{
			// Opens nothing by itself: it stores whether the reply should start a chat and asks
			// the server for the role's details. SendRoleInfoMsg acts on the reply, so a second
			// call before that reply overwrites the flag.
			m_bIsChat = IsChat;
			CGetRoleInfoMsg1064 request = new CGetRoleInfoMsg1064();
			request.roleId = roleId;
			ATPackage.Instance.SendToServer(request, CGameMaster.Instance.NetGame,null);
		}
		
		private void SendRoleInfoMsg(SSendRoleInfoMsg1065 obj)
		{
			// Builds the menu data from the server reply; the player is treated as online and the
			// title level becomes the honour level.
			MenuListInfo aListInfo = new MenuListInfo(obj.roleId, obj.name, obj.ownerPower, 0, obj.unionName, obj.ownerCareer, obj.level, obj.peakLevel, (E_Sex)obj.sex, obj.camp, 0);
			aListInfo.bIsOnLine = true;
			aListInfo.HonorLevel = obj.titleLevel;
			if(m_bIsChat)
			{
				ChatToRole(aListInfo);
			}
			else
			{
				OpenMenuList(aListInfo, Vector3.zero);
			}
			// The flag is reset after each reply, so later replies open the menu unless a new
			// request asks for chat.
			m_bIsChat = false;
		}

		public void ChatToRole(MenuListInfo aInfo)
		{
			// Finds the existing private chat entry for this role; if several match, the last one
			// wins. A missing list is created here.
			CPrivateChatRoleInfo aRole = null;
			if (m_ltPrivateChatRoleList != null)
			{
				for (int i = 0; i < m_ltPrivateChatRoleList.Count; ++i)
				{
					if (m_ltPrivateChatRoleList[i] != null && m_ltPrivateChatRoleList[i].m_nRoleId == aInfo.nRoleId)
					{
						aRole = m_ltPrivateChatRoleList[i];
					}
				}
			}
			else
			{
				m_ltPrivateChatRoleList = new List<CPrivateChatRoleInfo>();
			}
			if (aRole == null)
			{
				// A new entry is also registered as a recent contact before it joins the list.
				aRole = new CPrivateChatRoleInfo(aInfo);
				aRole.AddOneRecentFriendInfo(false);
				m_ltPrivateChatRoleList.Add(aRole);
			}
			// Selecting the role clears its unread marker and may request history. The main chat
			// window is then closed and the friends window opened on this role if it is not
			// already showing, and listeners are told the selected chat changed.
			SetCurrPrivateChatRole(aRole);
			if (MoudlePlay.SocialLogic.ChatMain.IsShowing)
			{
				MoudlePlay.SocialLogic.ChatMain.Close();
			}
			if(!MoudlePlay.FriendMainLogic.IsShowing)
			{
				MoudlePlay.OpenUiForType(E_UIForType.UI_Friends, 0, aInfo.nRoleId);
			}
			if (EventCurrSelectPrivateChatRoleChange != null)
			{
				EventCurrSelectPrivateChatRoleChange();
			}
		}

		public void ChatToRole(FriendInfo aInfo)
		{
			// Same lookup, creation and window switching as the MenuListInfo overload, keyed by
			// the friend's RoleId.
			CPrivateChatRoleInfo aRole = null;
			if (m_ltPrivateChatRoleList != null)
			{
				for (int i = 0; i < m_ltPrivateChatRoleList.Count; ++i)
				{
					if (m_ltPrivateChatRoleList[i] != null && m_ltPrivateChatRoleList[i].m_nRoleId == aInfo.RoleId)
					{
						aRole = m_ltPrivateChatRoleList[i];
					}
				}
			}
			else
			{
				m_ltPrivateChatRoleList = new List<CPrivateChatRoleInfo>();
			}
			if (aRole == null)
			{
				aRole = new CPrivateChatRoleInfo(aInfo);
				aRole.AddOneRecentFriendInfo(false);
				m_ltPrivateChatRoleList.Add(aRole);
			}
			SetCurrPrivateChatRole(aRole);
			if (MoudlePlay.SocialLogic.ChatMain.IsShowing)
			{
				MoudlePlay.SocialLogic.ChatMain.Close();
			}
			if(!MoudlePlay.FriendMainLogic.IsShowing)
			{
				MoudlePlay.OpenUiForType(E_UIForType.UI_Friends, 0, aInfo.RoleId);
			}
			if (EventCurrSelectPrivateChatRoleChange != null)
			{
				EventCurrSelectPrivateChatRoleChange();
			}
		}

		private void AddToSoundListByFilter(CChatMsgInfo aMsg)
		{
			// Only messages with a voice URL go further. The player's own messages and anything in
			// the first world are skipped, and the rest are queued only if auto-play is on for the
			// message's channel.
			if (string.IsNullOrEmpty(aMsg.m_strSoundUrl))
			{
				return;
			}
			if ((m_iMoudlePlay.World.Self != null && aMsg.m_nRoleId == m_iMoudlePlay.World.Self.SpriteId) || MoudlePlay.World.IsFirstWorld())
			{
				return;
			}
			if (m_iMoudlePlay.Master.LogicSetting.ChatConfigSetter.IsAutoPlayOpen(aMsg.m_eChannelType))
			{
				AddToSoundList(aMsg);
			}
		}

		private void RemoveAtSoundList(CChatMsgInfo aInfo)
		{
			// Removes one message from the voice queue if present.
			if (m_ltSoundPlayList.Contains(aInfo))
			{
				m_ltSoundPlayList.Remove(aInfo);
			}
		}

		public void AddToSoundList(CChatMsgInfo aMsg)
		{
			// While a recording timer exists, incoming voice is ignored entirely, and a message
			// already queued is not added twice.
			if (m_aRecordCallBackInfo != null)
			{
				return;
			}
			if (m_ltSoundPlayList.Contains(aMsg))
			{
				return;
			}
			// With nothing playing, the message plays at once. A World message from a different
			// sub-language channel is dropped here rather than queued. If something is playing,
			// the message is queued behind it.
			if (m_aCurrPlaySound == null)
			{
				if (aMsg.m_eChannelType == E_ChannelType.World)
				{
					if (aMsg.m_eSubLangChannelType == CurSubLangChannel)
					{
						PlaySound(aMsg);
					}
				}
				else
				{
					PlaySound(aMsg);
				}
			}
			else
			{
				m_ltSoundPlayList.Add(aMsg);
			}
		}

		public void ClearSoundList()
		{
			// Empties the pending queue only; a sound that is playing keeps playing.
			m_ltSoundPlayList.Clear();
		}

		public void PlaySound(CChatMsgInfo aMsg)
		{
			// Any current sound is stopped first, which unmutes the audio. If a recording is
			// running or the message has no download info, the method returns, so the old sound is
			// stopped and nothing new plays.
			if (m_aCurrPlaySound != null)
			{
				StopSound();
			}
			if (m_aRecordCallBackInfo != null || aMsg.m_aDownloadInfo == null)
			{
				return;
			}
			// The message is recorded as current and marked as heard before playback starts, so
			// listeners of EventStartPlaySound see the updated state.
			m_aCurrPlaySound = aMsg;
			aMsg.m_bHasListened = true;
			PlaySound(aMsg.m_aDownloadInfo);
			if (EventStartPlaySound != null)
			{
				EventStartPlaySound(aMsg);
			}
		}

		/// <summary>
		/// Mute sets the global listener volume and every live background source to 0. Unmute
		/// restores the listener volume only if sound effects are enabled and the server is not the
		/// iOS review server, and restores background sources only if game music is enabled.
		/// </summary>
		private void SetAudioMute(bool IsMute)
		{
			m_ltRemoveAudioSource.Clear();
			if (IsMute)
			{
				AudioListener.volume = 0;
				if (m_iMoudlePlay != null && m_iMoudlePlay.Master != null && m_iMoudlePlay.Master.AudioPlay.m_ltBackgroundAudioSource != null)
				{
					int nCount = m_iMoudlePlay.Master.AudioPlay.m_ltBackgroundAudioSource.Count;
					for (int i = 0; i < nCount; ++i)
					{
						// Destroyed Unity objects compare equal to null. They are collected here
						// and removed after the loop, so the list is not changed while it is being
						// indexed.
						if (m_iMoudlePlay.Master.AudioPlay.m_ltBackgroundAudioSource[i] == null)
						{
							m_ltRemoveAudioSource.Add(m_iMoudlePlay.Master.AudioPlay.m_ltBackgroundAudioSource[i]);
						}
						else
						{
							m_iMoudlePlay.Master.AudioPlay.m_ltBackgroundAudioSource[i].volume = 0;
						}
					}
				}
			}
			else
			{
				if (m_iMoudlePlay == null || m_iMoudlePlay.Master == null)
				{
					return;
				}
				if (m_iMoudlePlay.Master.LogicSetting.AudioConfigSetter.SoundEffect.ConfigState && !CGameMaster.Instance.BeIosReviewSvr)
				{
					AudioListener.volume = m_iMoudlePlay.Master.LogicSetting.AudioConfigSetter.SoundEffect.ConfigValue;
				}
				if (m_iMoudlePlay.Master.AudioPlay.m_ltBackgroundAudioSource != null && m_iMoudlePlay.Master.LogicSetting.AudioConfigSetter.GameMusic.ConfigState)
				{
					float fVolume = m_iMoudlePlay.Master.LogicSetting.AudioConfigSetter.GameMusic.ConfigValue;
					int nCount = m_iMoudlePlay.Master.AudioPlay.m_ltBackgroundAudioSource.Count;
					for (int i = 0; i < nCount; ++i)
					{
						if (m_iMoudlePlay.Master.AudioPlay.m_ltBackgroundAudioSource[i] == null)
						{
							m_ltRemoveAudioSource.Add(m_iMoudlePlay.Master.AudioPlay.m_ltBackgroundAudioSource[i]);
						}
						else
						{
							m_iMoudlePlay.Master.AudioPlay.m_ltBackgroundAudioSource[i].volume = fVolume;
						}
					}
				}
			}
			// Removal happens once, after either branch, which leaves the background source list
			// holding only live sources.
			int nRCount = m_ltRemoveAudioSource.Count;
			for (int i = 0; i < nRCount; ++i)
			{
				m_iMoudlePlay.Master.AudioPlay.m_ltBackgroundAudioSource.Remove(m_ltRemoveAudioSource[i]);
			}
			m_ltRemoveAudioSource.Clear();
		}

		/// <summary>
		/// Game audio is muted before anything else. A locally cached file plays directly;
		/// otherwise the record is remembered in m_ltDownloadList and a download is requested by
		/// its id.
		/// </summary>
		private void PlaySound(CRecordDownloadInfo aRecordDownloadInfo)
		{
			//先关闭声音
			SetAudioMute(true);
			if (m_aRecordCallBackInfo != null)
			{
				return;
			}
			if (aRecordDownloadInfo != null)
			{
				if (System.IO.File.Exists(aRecordDownloadInfo.m_strPath))
				{
					BLog.E(this, "Voice:播放音频文件");
					PlayRecordFromLocal(aRecordDownloadInfo.m_strPath);
				}
				else
				{
					m_ltDownloadList.Add(aRecordDownloadInfo);
					DownloadRecord(aRecordDownloadInfo.m_strId);
				}
			}
		}

		public void ClickSound(CChatMsgInfo aMsg)
		{
			// Acts as a toggle. Clicking the message that is playing stops it and drops the whole
			// queue, while clicking any other message replaces the current one.
			if (m_aCurrPlaySound == null || m_aCurrPlaySound != aMsg)
			{
				PlaySound(aMsg);
			}
			else
			{
				ClearSoundList();
				StopSound();
			}
		}

		public void StopSound()
		{
			// The current message is cleared before unmuting and raising the end event, so
			// handlers already see nothing playing.
			if (m_aCurrPlaySound != null)
			{
				StopPlayRecord();
				CChatMsgInfo aMsg = m_aCurrPlaySound;
				m_aCurrPlaySound = null;
				//取消静音
				SetAudioMute(false);

				if (EventEndPlaySound != null)
				{
					EventEndPlaySound(aMsg);
				}
			}
		}

		public void OnPlaySoundEnd()
		{
			// When a clip finishes, the oldest queued message plays next; PlaySound stops and
			// unmutes, then mutes again for the new clip. An empty queue ends playback and
			// restores the audio.
			if (m_ltSoundPlayList != null && m_ltSoundPlayList.Count > 0)
			{
				CChatMsgInfo aInfo = m_ltSoundPlayList[0];
				m_ltSoundPlayList.Remove(aInfo);
				PlaySound(aInfo);
			}
			else
			{
				StopSound();
			}
		}

		/// <summary>
		/// 重新过滤播放列表
		/// </summary>
		public void ReFilterSoundList()
		{
			// The old queue is swapped out for an empty one, and each message is passed through
			// the filter again so changed settings apply. With nothing playing, the first message
			// that survives the filter starts at once and the others queue behind it.
			if (m_ltSoundPlayList != null && m_ltSoundPlayList.Count > 0)
			{
				List<CChatMsgInfo> ltList = m_ltSoundPlayList;
				m_ltSoundPlayList = new List<CChatMsgInfo>(ltList.Count);
				int nCount = ltList.Count;
				for (int i = 0; i < nCount; ++i)
				{
					AddToSoundListByFilter(ltList[i]);
				}
			}
		}

		public void Clear()
		{
			// Resets only the upload info and the recording flag; the recording timer and the
			// audio mute state are left as they are.
			m_aCurrUploadInfo = null;
			m_bIsRecording = false;
		}

		/// <summary>
		/// 开始录音
		/// </summary>
		/// <param name="eType"></param>
		/// <param name="nRoleId"></param>
		public void RecordSound(E_ChannelType eType, int nRoleId = 0)
		{
			// A new recording starts only when no upload is pending and no recording is running;
			// otherwise a notice is shown. World-channel recording is refused while the speech
			// cooldown is still running.
			if (m_aCurrUploadInfo == null && m_bIsRecording == false)
			{
				if (this.RemainTick > 0 && eType == E_ChannelType.World)
				{
					m_iMoudlePlay.ShowNotice(90090832);
					return;
				}
				try
				{
					if (!Application.isEditor && AndroidFunctionLinker.Instance != null)
					{
						AndroidFunctionLinker.Instance.RequireMicPermission();
					}
					BLog.E("Voice:开始录音");
					// The start tick is captured for the timer closure. Pending and playing voice
					// is stopped so playback cannot overlap the microphone.
					m_nRecordTime = 0;
					int nRecordTime = CTools.TickCount();
					ClearSoundList();
					StopSound();
					string strPath = StartRecord();
					m_aCurrUploadInfo = new CRecordUploadInfo();
					m_aCurrUploadInfo.m_eType = eType;
					m_aCurrUploadInfo.m_nToRole = nRoleId;
					m_aCurrUploadInfo.m_strPath = strPath;
					
					// Runs every 0.3 s. The elapsed ticks are converted to whole seconds by ×0.001
					// and truncated, e.g. 2500 → 2. When the elapsed value reaches
					// voice_time_limit, the timer stops and the recording is sent. The progress
					// event gets elapsed/limit, e.g. 0.5 halfway through.
					TimeCallBack.DelegateNormalCallBack aDelegate = delegate(object data)
					{
                        int enlapsed = CTools.TickCount() - nRecordTime;
                        m_nRecordTime = (int)((CTools.TickCount() - nRecordTime) * 0.001f);
                        if (enlapsed >= GameConfigData.Get().voice_time_limit)
                        {
                            TimeCallBack.Stop(m_aRecordCallBackInfo);
                            m_aRecordCallBackInfo = null;
                            SendRecord();
                        }
                        if (EventRecordingTime != null)
                        {
                            EventRecordingTime((float)enlapsed / GameConfigData.Get().voice_time_limit);
                        }
                    };
					
					// Any earlier timer is stopped so only one repeating callback updates the
					// recording state.
					if (m_aRecordCallBackInfo != null)
					{
						TimeCallBack.Stop(m_aRecordCallBackInfo);
						m_aRecordCallBackInfo = null;
					}
					m_aRecordCallBackInfo = TimeCallBack.BeginForNormalCallBack(this, 0.3f, aDelegate, TimeCallBack.E_Style.E_Style_Repeat);
					// The flag is set last inside the try block. If any earlier step throws, the
					// exception is swallowed, the flag stays false, and the mute and the recording
					// window below are skipped.
					m_bIsRecording = true;
				}
				catch (System.Exception)
				{
				}
				if (m_bIsRecording == true)
				{
					//先关闭声音
					SetAudioMute(true);
					m_iMoudlePlay.VoiceRecordLogic.Open();
				}
			}
			else
			{
				m_iMoudlePlay.ShowNotice(90090836);
			}
		}

		/// <summary>
		/// 取消录音
		/// </summary>
		public void CancelRecord()
		{
			// The state is cleared before StopRecord(true), and audio is unmuted and the window
			// closed even if stopping throws.
			if (m_bIsRecording == true)
			{
				try
				{
					m_bIsRecording = false;
					m_aCurrUploadInfo = null;
					StopRecord(true);
				}
				catch (System.Exception)
				{
				}
				SetAudioMute(false);
				m_iMoudlePlay.VoiceRecordLogic.Close();
			}
		}

		/// <summary>
		/// 发送录音
		/// </summary>
		public void SendRecord()
		{
			if (m_bIsRecording == true)
			{
				BLog.E("Voice:发送录音");
				// m_nRecordTime holds whole seconds and is updated only by the 0.3 s timer, so
				// anything under one second (e.g. 900 ticks → 0) is cancelled with a notice.
				if (m_nRecordTime < 1)
				{
					m_iMoudlePlay.ShowNotice(90090838);
					CancelRecord();
					return;
				}
				try
				{
					// Unlike cancelling, m_aCurrUploadInfo is kept here, so the finished recording
					// still has its channel, target role and path.
					m_bIsRecording = false;
					StopRecord(false);
				}
				catch (System.Exception)
				{
				}
				SetAudioMute(false);
				m_iMoudlePlay.VoiceRecordLogic.Close();
			}
		}

		private void OnSettingChange()
		{
			// A settings change re-runs the voice queue through the current auto-play filter.
			ReFilterSoundList();
		}

		/// <summary>
		/// Gets the type of the channel by show.
        /// </summary>
        /// <returns>The channel type by show.</returns>
        /// <param name="eType">E type.</param>
        public E_ChannelType GetChannelTypeByShow(E_ChannelShowType eType)
        {
            // Maps each display tab to its channel, and any tab with no case here to None.
            switch (eType)
            {
                case E_ChannelShowType.System:
                    return E_ChannelType.System;
                case E_ChannelShowType.Camp:
                    return E_ChannelType.Camp;
                case E_ChannelShowType.World:
                    return E_ChannelType.World;
                case E_ChannelShowType.Family:
                    return E_ChannelType.Family;
                case E_ChannelShowType.Team:
                    return E_ChannelType.Team;
                case E_ChannelShowType.Private:
                    return E_ChannelType.Private;
            }
            return E_ChannelType.None;
        }
        
        /// <summary>
        /// Determines whether this instance is current private role chat the specified aMsg.
        /// </summary>
        /// <returns><c>true</c> if this instance is current private role chat the specified aMsg; otherwise, <c>false</c>.</returns>
        /// <param name="aMsg">A message.</param>
        private bool IsCurrPrivateRoleChat(CChatMsgInfo aMsg)
        {
            // With no selected chat role the answer is false. The player's own message belongs to
            // the chat if it was sent to the selected role; anyone else's belongs if the selected
            // role sent it.
            if (CurrChatRoleInfo == null)
            {
                return false;
            }
            if (aMsg.m_nRoleId == m_iMoudlePlay.World.Self.SpriteId)
            {
                return aMsg.m_nReceiveRoleId == CurrChatRoleInfo.m_nRoleId;
            }
            else
            {
                return aMsg.m_nRoleId == CurrChatRoleInfo.m_nRoleId;
            }
        }


        public void GetChatPrivateHistory(int nRoleId)
        {
            // Asks the server for the private chat history with the given role.
            CPrivateChatInfoMsg343 request = new CPrivateChatInfoMsg343();
            request.roleId = nRoleId;
			ATPackage.Instance.SendToServer(request, m_iMoudlePlay.Master.NetGame,null);
        }

		/// <summary>
		/// 发送区域通告
		/// </summary>
		/// <param name="eArea"></param>
		/// <param name="strNotice"></param>
		public void SendAreaNotice(UiCommonNoticeLogic.E_NoticePosition eArea, string strNotice, bool IsMiniChatKey = false)
		{
			// Only positions 1 to 6 are accepted and anything else is ignored. The notice is not
			// sent anywhere; it is built as an area-notice message and fed straight into the local
			// receive path.
			int nArea = (int)eArea;
			if (nArea >= 1 && nArea <= 6)
			{
				BChatAddMsg288 aMsg = new BChatAddMsg288();
				aMsg.ctype = (int)E_ChatEventMsgType.E_MsgType_AreaNotice;
				aMsg.content = strNotice;
				OnReceiveChatMiniChatShowBool(aMsg, IsMiniChatKey);
			}
		}

		public void SendNpcChat(string strChat, string strName)
		{
			BChatAddMsg288 aMsg = new BChatAddMsg288();
			aMsg.ctype = (int)E_ChannelType.Npc;
			// Content starting with "[" has its first eight characters dropped before the
			// speaker's name is prepended.
			if (strChat.StartsWith("["))
			{
				strChat = strChat.Substring(8);
			}
			aMsg.content = strName + strChat;
			aMsg.fromName = strName;
			OnReceiveChatMsg(aMsg);
		}

		public void SendChatOnlyDisplay(E_ChannelType eType, string strContent)
		{
			// Builds the message locally and passes it to the receive handler, so it is only
			// displayed.
			BChatAddMsg288 aMsg = new BChatAddMsg288();;
			aMsg.ctype = (int)eType;
			aMsg.content = strContent;
			OnReceiveChatMsg(aMsg);
		}

		void AddToGmHistoryIfMatch(string strContent)
		{
			// Only content matching the GM pattern is stored. On reaching 50 entries the oldest 25
			// are dropped, leaving 25. The pointer is reset even when nothing was added.
			if(Regex.IsMatch(strContent, strGmContentRegex))
			{
				m_ltGmHistoryList.Add(strContent);
				if (m_ltGmHistoryList.Count >= 50)
				{
					m_ltGmHistoryList.RemoveRange(0, 25);
				}
			}
			ResetPointer();
		}

		/// <summary>
		/// 移动到最后一个记录 建议顺序调用 先调用ResetPointer
		/// </summary>
		/// <param name="strText"></param>
		/// <returns></returns>
		public bool MoveToLastGmHistory(ref string strText)
		{
			// After ResetPointer the pointer equals Count, so the first call returns the newest
			// entry; e.g. with 3 entries the pointer goes 3 → 2. At index 0 it returns false and
			// leaves the text unchanged.
			if(m_nGmHistoryPointer > 0)
			{
				--m_nGmHistoryPointer;
				strText = m_ltGmHistoryList[m_nGmHistoryPointer];
				return true;
			}
			return false;
		}

		/// <summary>
		/// 移动到下一个记录 建议顺序调用 先调用ResetPointer
		/// </summary>
		/// <param name="strText"></param>
		/// <returns></returns>
		public bool MoveToNextGmHistory(ref string strText)
		{
			// Moves toward newer entries and stops at the last index. Right after a reset it
			// returns false until MoveToLastGmHistory has stepped back.
			if(m_nGmHistoryPointer < m_ltGmHistoryList.Count - 1)
			{
				++m_nGmHistoryPointer;
				strText = m_ltGmHistoryList[m_nGmHistoryPointer];
				return true;
			}
			return false;
		}

		public void ResetPointer()
		{
			// Places the pointer one past the newest entry, where neither direction has been taken
			// yet.
			m_nGmHistoryPointer = m_ltGmHistoryList.Count;
		}

		public int ChannelChatMaxCount
		{
			get
			{
                // Read from the game config on every access, so config changes take effect at
                // once.
                return GameConfigData.Get().channel_limit;
			}
		}

		public int RecentChatLimit
		{
			get
			{
                return GameConfigData.Get().recentchat_limit;
			}
		}

		public int HistoryMaxCount
		{
			get
			{
                return GameConfigData.Get().history_limit;
			}
		}

		public int HistoryContentMaxWord
		{
			get
			{
                return GameConfigData.Get().history_content_limit;
			}
		}
		
		public int CoolTime
		{
			get
			{
				return GameConfigData.Get().speech_cooltime;
			}
		}
		
		public long RemainTick
		{
			get
			{
				// The elapsed time is cast to whole seconds before the ×1000, so it counts in full
				// seconds. For example, with CoolTime 5000 and 2.7 s elapsed, (long)2.7 = 2 → 2000
				// → 3000 remaining. Negative results return as 0.
				long remainCoolTime = CoolTime - (long)(System.DateTime.UtcNow - m_aDateLastInputTime).TotalSeconds * 1000;
				if (remainCoolTime <= 0)
				{
					return 0;
				}
				return remainCoolTime;
			}
		}

		#region protoco
		public UiChatAtFriendLogic ChatAtFriendLogic
		{
			get
			{
				// The window logic is created on first use and reused afterwards.
				if (m_iChatAtFriendLogic == null)
				{
					m_iChatAtFriendLogic = new UiChatAtFriendLogic(m_iMoudlePlay);
				}
				return m_iChatAtFriendLogic;
			}
		}
		public UiChatQuickAtFriendLogic ChatQuickAtFriendLogic
		{
			get
			{
				if(m_iChatQuickAtFriendLogic == null)
				{
					m_iChatQuickAtFriendLogic = new UiChatQuickAtFriendLogic(m_iMoudlePlay);
				}
				return m_iChatQuickAtFriendLogic;
			}
		}
		/// <summary>
		/// 请求通知展示列表
		/// </summary>
		public void ReqAssignRoleList2726()
		{
			// Requests the list of roles that can be @-mentioned; the reply arrives in
			// OnResponseAssignRoleListResult2727.
			CRequestAssignRoleList2726 msg  = new CRequestAssignRoleList2726();
			ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);
		}
		private void OnResponseAssignRoleListResult2727(SResponseAssignRoleListResult2727 msg)
		{

			// An open window is closed first so the reopened one shows the fresh list.
			if(ChatAtFriendLogic.IsShowing)
			{
				ChatAtFriendLogic.Close();
			}

			ChatAtFriendLogic.Open(msg);
		}

		public void OpenQuickAtFriendWindow()
		{
			// Reopens rather than reuses, matching how the full @ window is refreshed.
			if(ChatQuickAtFriendLogic.IsShowing)
			{
				ChatQuickAtFriendLogic.Close();
			}
			
			ChatQuickAtFriendLogic.Open();
		}

		public string GetFormatAtNameString(List<string> ltName)
		{
			// Each name becomes "{@name}" inside one colour tag, e.g. ["A","B","C"] gives
			// "[ff8e01]{@A}{@B}{@C}[-]". An empty list gives an empty string.
			StringBuilder sb = new StringBuilder();
			if(ltName.Count > 0)
			{
				for(int i = 0; i < ltName.Count ; i++)
				{
					if(i==0)
					{		
						// The colour tag opens before the first name and closes after the last. A
						// single name gets its closing "[-]" right after it.
						sb.Append("[ff8e01]{@" + ltName[i] + "}" + (ltName.Count == 1 ? "[-]" : ""));
					}
					else if(i== ltName.Count-1)
					{
						sb.Append("{@" + ltName[i] + "}[-]");
					}
					else
					{
						sb.Append("{@" + ltName[i] + "}");
					}
				}
			}
			return sb.ToString();
		}

		public void GetSelectRoldId(int roleId)
		{
			// Adds the role id to the selection only if it is not already there.
			if(!ltSelectRoleId.Contains(roleId))
			{
				ltSelectRoleId.Add(roleId);
			}
		}

		public void ClearLtSelectRoleId()
		{
			ltSelectRoleId.Clear();
		}

		/// <summary>
		/// 移除@列表中的一条数据
		/// </summary>
		/// <param name="aInfo"></param>
		private void RemoveItemInAtList(CChatMsgInfo aInfo)
		{
			// Removes one message from the @ list if present.
			if(m_ltAtList.Contains(aInfo))
			{
				m_ltAtList.Remove(aInfo);
			}
		}

		/// <summary>
		/// 获取 频道为channelShowType 的 @ 消息
		/// </summary>
		/// <param name="channelShowType"></param>
		public int GetAtCountByChannelType(E_ChannelShowType channelShowType)
		{
			// Counts unread World or Family messages whose assigned ids include the player. Other
			// tabs, a missing world, a missing self or an empty list all give 0.
			if(MoudlePlay.World == null || MoudlePlay.World.Self == null)
				return 0;
			int SpriteId = MoudlePlay.World.Self.SpriteId; 
			int atCount = 0;
			if(channelShowType == E_ChannelShowType.World)
			{
				if(m_ltWorldChatList==null)
					return 0;
				if(m_ltWorldChatList.Count <= 0)
					return 0;

				for(int i = 0; i < m_ltWorldChatList.Count; i++)
				{
					CChatMsgInfo info = m_ltWorldChatList[i];
					if(info==null)
						continue;

					if(info.ltAssignIds.Count<=0)
						continue;

					// World and Family mentions both count only unread ones.
					if(info.ltAssignIds.Contains(SpriteId) && !info.BRead)
					{
						atCount++;
					}
				}
			}
			else if(channelShowType == E_ChannelShowType.Family)
			{
				if(m_ltFamilyChatList==null)
					return 0;
				if(m_ltFamilyChatList.Count <= 0)
					return 0;
				
				for(int i = 0; i < m_ltFamilyChatList.Count; i++)
				{
					CChatMsgInfo info = m_ltFamilyChatList[i];
					if(info==null)
						continue;
					
					if(info.ltAssignIds.Count<=0)
						continue;
					
					if(info.ltAssignIds.Contains(SpriteId) && !info.BRead)
					{
						atCount++;
					}
				}
			}
			return atCount;
		}

		/// <summary>
		/// 设置 频道为channelShowType 的行的 @ 消息已阅读
		/// </summary>
		/// <param name="channelShowType"></param>
		public void SetAllReadStatus(E_ChannelShowType channelShowType)
		{
			// In World, only unread mentions are marked read. In Family, every mention of the
			// player is marked, including ones already read. Afterwards the @ list is pruned and
			// listeners are notified.
			if(MoudlePlay.World == null || MoudlePlay.World.Self == null)
				return;
			int SpriteId = MoudlePlay.World.Self.SpriteId;
			if(channelShowType == E_ChannelShowType.World)
			{
				if(m_ltWorldChatList != null && m_ltWorldChatList.Count > 0)
				{
					for(int i = 0; i < m_ltWorldChatList.Count; i++)
					{
						CChatMsgInfo info = m_ltWorldChatList[i];
						if(info==null)
							continue;

						if(info.ltAssignIds.Count<=0)
							continue;
						
						if(info.ltAssignIds.Contains(SpriteId) && !info.BRead)
						{
							info.SetReadThisChat(true);
						}
					}
				}
			}
			else if(channelShowType == E_ChannelShowType.Family)
			{
				if(m_ltFamilyChatList != null && m_ltFamilyChatList.Count > 0)
				{
					for(int i = 0; i < m_ltFamilyChatList.Count; i++)
					{
						CChatMsgInfo info = m_ltFamilyChatList[i];
						if(info==null)
							continue;
						
						if(info.ltAssignIds.Count<=0)
							continue;
						
						if(info.ltAssignIds.Contains(SpriteId))
						{
							info.SetReadThisChat(true);
						}
					}
				}
			}
			ClearReadAndHistoryChatInAtChatList();
			if(EventUpdateAtInfos!=null)
			{
				EventUpdateAtInfos();
			}
		}

		/// <summary>
		/// 清除@列表中历史记录和已读消息
		/// </summary>
		public void ClearReadAndHistoryChatInAtChatList()
		{
			// Walks backwards so removing an entry does not shift the ones still to be checked.
			// Entries that are history or already read are dropped.
			List<CChatMsgInfo> ltAtInfos = MoudlePlay.SocialLogic.AtList;
			if(ltAtInfos != null && ltAtInfos.Count > 0)
			{
				for(int i = ltAtInfos.Count - 1; i >= 0; i--)
				{
					CChatMsgInfo info = ltAtInfos[i];
					if(info != null)
					{
						if(info.IsHistory||info.BRead)
						{
							ltAtInfos.Remove(info);
						}
					}
				}
			}
		}

		/// <summary>
		/// 发送加好友消息
		/// </summary>
		public void SendAddFriend(List<CTeamMemberInfo> arrTeamMemberInfo)
		{
			// Picks one teammate who is neither a friend nor the player, with the smallest
			// absolute gap in combined level plus peak level. On a tie the negative gap (the
			// stronger teammate) wins; e.g. self 60, A 58 (gap 2), B 62 (gap -2) → B. The starting
			// 999 leaves nobody chosen when no teammate qualifies.
			int nLevelGap = 999;
			CTeamMemberInfo aTeamMemberInfo = null;
			if(arrTeamMemberInfo != null)
			{
				for (int i = 0; i < arrTeamMemberInfo.Count; i++)
				{
					if (!m_iMoudlePlay.SocialLogic.IsMyFriend(arrTeamMemberInfo[i].nSpriteID) && arrTeamMemberInfo[i].nSpriteID != MoudlePlay.RoleInfo.RoleId)
					{
						int nTempLevelGap = MoudlePlay.RoleInfo.RoleLevel + MoudlePlay.RoleInfo.RolePeakLevel - arrTeamMemberInfo[i].nLevel - arrTeamMemberInfo[i].PeakLevel;
						if (Mathf.Abs(nTempLevelGap) < Mathf.Abs(nLevelGap))
						{
							nLevelGap = nTempLevelGap;
							aTeamMemberInfo = arrTeamMemberInfo[i];
						}
						else if (Mathf.Abs(nTempLevelGap) == Mathf.Abs(nLevelGap) && nTempLevelGap < 0)
						{
							nLevelGap = nTempLevelGap;
							aTeamMemberInfo = arrTeamMemberInfo[i];
						}
					}
				}
			}
			if (aTeamMemberInfo != null)
			{
				Ui.UiMessageBoxLogic aMessageBoxLogic = new Ui.UiMessageBoxLogic();
				// The friend request is sent only when the player confirms, and it first sets the
				// friend list type.
				Ui.UiMessageBoxLogic.DelegateBtnCallBack aBtnCallback = delegate() {
					m_CurrentFriendType = E_FriendType.FriendList;
					SendApplyFriendMsg(aTeamMemberInfo.nSpriteID);
				};
				
				// The chosen teammate's name replaces "[$0]" in the prompt text.
				aMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90097694).Replace("[$0]", aTeamMemberInfo.strRoleName), aBtnCallback, CTools.GetTextByStrID(90097794));
			}
		}
		#endregion
	}
}
}
