/*
 * Drives the voice bar at the top of the large chat window. It shows join, speaker, mic and
 * setting controls and a scrolling text line for the Family and Team channels, and a configurable
 * tip for the World channel. SetCurrRoomType and SetPreventionText store the channel in
 * eCurrChatType and show or hide the panel. The room-change and anchor-change events subscribed in
 * ShowFinished re-run SetCurrRoomType with that stored channel. Release must undo those
 * subscriptions, and the two calls are expected in pairs.
 */
#region using

using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

#endregion

namespace RENLABEX.Ui
{
    public class UiBigChatTopVoicePanel : UiVoicePanelBase
    {
        public UIButton joinroomBtn; //参加房间按钮
        public RenlabexUISprite joinRoomBtnSprite;
        public UILabel currVoiceLabel; //当前语音名称

        public UIButton settingBtn;

        public RenlabexUISprite settingBtnSprite;
        public UILabel currVoiceState; //当前语音状态
        public UILabel currAnchorName; //房间名称
        public TweenPosition anchorTween;

        public UIPanel roomNamePanel; //主面板

        /// <summary>
        /// Clip-region centre x and width used for the room-name panel when the viewer is not a
        /// union leader; sizeX is also part of the World tip scroll distance.
        /// </summary>
        public float posX;
        public float sizeX;

        /// <summary>
        /// Clip-region centre x and width used for union president or vice-president, whose visible
        /// strip differs because the setting button is shown; leaderPosX is also the World tip
        /// scroll start.
        /// </summary>
        public float leaderPosX;
        public float leaderSizeX;

        private UiChatMainLogic m_logic = null;
        /// <summary>
        /// Last channel passed to SetCurrRoomType or SetPreventionText; the room and anchor change
        /// handlers redraw from it, so after SetPreventionText(World) a room change hides the
        /// panel.
        /// </summary>
        private E_ChannelShowType eCurrChatType;

        /// <summary>
        /// Disables and greys the join and setting buttons here, then lets the base class handle
        /// its own controls; passing false re-enables them.
        /// </summary>
        protected override void GrayBtn(bool gray)
        {
            joinroomBtn.isEnabled = !gray;
            settingBtn.isEnabled = !gray;
            joinRoomBtnSprite.gray = gray;
            settingBtnSprite.gray = gray;

            base.GrayBtn(gray);
        }

        /// <summary>
        /// The voice room changed, so redraw the current channel's state.
        /// </summary>
        private void OnChangeRoom()
        {
            SetCurrRoomType(eCurrChatType);
        }

        /// <summary>
        /// The union anchor list changed, so redraw the anchor names for the current channel.
        /// </summary>
        private void OnChangeVoiceAnchor()
        {
            SetCurrRoomType(eCurrChatType);
        }

        /// <summary>
        /// Null-checked teardown that removes the event handlers added in ShowFinished and clears
        /// both click callbacks before the base release.
        /// </summary>
        public override void Release()
        {
            if (CGameMaster.Instance.MoudlePlay != null)
            {
                if (CGameMaster.Instance.MoudlePlay.SocialLogic != null)
                {
                    CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeVoiceRoom -= OnChangeRoom;
                }
                var logicU = CGameMaster.Instance.MoudlePlay.LogicUnion;
                if (logicU != null)
                {
                    logicU.OnChangeVoiceAnchor -= OnChangeVoiceAnchor;
                }
            }

            if (settingBtn != null)
            {
                UIEventListener.Get(settingBtn.gameObject).onClick = null;
            }
            if (joinroomBtn != null)
            {
                UIEventListener.Get(joinroomBtn.gameObject).onClick = null;
            }
            base.Release();
        }

        /// <summary>
        /// Adds event handlers without null checks, so SocialLogic and LogicUnion must exist when
        /// the panel is shown. Each call adds another subscription, so every call needs a matching
        /// Release.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeVoiceRoom += OnChangeRoom;
            CGameMaster.Instance.MoudlePlay.LogicUnion.OnChangeVoiceAnchor += OnChangeVoiceAnchor;
            if (settingBtn != null)
            {
                UIEventListener.Get(settingBtn.gameObject).onClick = OnClickOpenSetting;
            }

            if (joinroomBtn != null)
            {
                UIEventListener.Get(joinroomBtn.gameObject).onClick = OnClickJoinRoom;
            }
            if (roomNamePanel != null)
            {
                // Resets the room-name panel's local position to the origin each time the panel is
                // shown.
                roomNamePanel.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Joins the room that matches the current channel only when the player is not already in
        /// it; channels other than Family and Team do nothing.
        /// </summary>
        private void OnClickJoinRoom(GameObject go)
        {
            var roomType = CGameMaster.Instance.MoudlePlay.SocialLogic.GetCurrRoomType();

            if (eCurrChatType == E_ChannelShowType.Family)
            {
                if (roomType != CLogicSocial.E_RoomType.Union)
                {
                    CGameMaster.Instance.MoudlePlay.SocialLogic.JoinCurrUnionRoom();
                }
            }
            else if (eCurrChatType == E_ChannelShowType.Team)
            {
                if (roomType != CLogicSocial.E_RoomType.Team)
                {
                    CGameMaster.Instance.MoudlePlay.SocialLogic.JoinCurrTeamRoom();
                }
            }
        }

        /// <summary>
        /// Requests the union voice member list only when the OnSetting interval check passes, so
        /// repeated taps inside that interval send nothing.
        /// </summary>
        private void OnClickOpenSetting(GameObject go)
        {
            if (CTimeInterval.Interval(E_TIME_INTERVAL_TYPE.E_TIME_INTERVAL_TYPE_OnSetting, 1000))
            {
                CGameMaster.Instance.MoudlePlay.LogicUnion.SendCVoiceUnionMemberList();
            }
        }

        /// <summary>
        /// Leaders get a symmetric scroll tween from -width to +width, and the clip region uses the
        /// leader values, 42 units high. For example, a label width of 120 gives a tween from
        /// (-120,0,0) to (120,0,0). Non-leaders keep the existing tween ends and use posX/sizeX.
        /// </summary>
        private void SetPanelClipping(bool bUnionLeader, int width)
        {
            if (bUnionLeader)
            {
                if (anchorTween != null)
                {
                    anchorTween.from = new Vector3(-width, 0, 0);
                    anchorTween.to = new Vector3(width, 0, 0);
                }
                roomNamePanel.baseClipRegion = new Vector4(leaderPosX, 0, leaderSizeX, 42);
            }
            else
            {
                roomNamePanel.baseClipRegion = new Vector4(posX, 0, sizeX, 42);
            }
        }

        /// <summary>
        /// Activates only when inactive, so repeated calls do not re-trigger activation; null does
        /// nothing.
        /// </summary>
        private void Active(GameObject go)
        {
            if (go != null)
            {
                if (!go.activeSelf)
                {
                    go.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Deactivates only when active; null does nothing.
        /// </summary>
        private void Deactive(GameObject go)
        {
            if (go != null)
            {
                if (go.activeSelf)
                {
                    go.SetActive(false);
                }
            }
        }

        private void SetRoomTxt(string strTxt)
        {
            if (currAnchorName != null)
            {
                currAnchorName.text = strTxt;
            }
        }

        /// <summary>
        /// True turns the scroll tween on. False stops it and moves the label back to x = 0,
        /// keeping y and z, so stopped text does not stay where the tween left it.
        /// </summary>
        private void SetRoomTxtState(bool bUnion)
        {
            if (bUnion)
            {
                //set enable
                if (anchorTween != null)
                {
                    anchorTween.enabled = true;
                }
            }
            else
            {
                //set disenable
                if (anchorTween != null)
                {
                    anchorTween.enabled = false;
                }
                if (currAnchorName != null)
                {
                    var pos = currAnchorName.transform.localPosition;
                    currAnchorName.transform.localPosition = new Vector3(0, pos.y, pos.z);
                }
            }
        }

        /// <summary>
        /// After the base update, refreshes the mic text and speaker state only when the player is
        /// in the room of the shown channel. Because &amp;&amp; binds tighter than ||, the test
        /// reads (Team channel and Team room) or (Family channel and Union room).
        /// </summary>
        protected override void OnChangeMicAndSpeakerState()
        {
            base.OnChangeMicAndSpeakerState();

            var roomType = CGameMaster.Instance.MoudlePlay.SocialLogic.GetCurrRoomType();
            
            if (eCurrChatType == E_ChannelShowType.Team
                && roomType == CLogicSocial.E_RoomType.Team
                || eCurrChatType == E_ChannelShowType.Family
                && roomType == CLogicSocial.E_RoomType.Union)
            {
                if (CGameMaster.Instance.MoudlePlay.SocialLogic.GetMicState())
                {
                    // Mic on uses string 90098958 and mic off uses 90160883; SetCurrRoomType uses
                    // the same pair for the Team room.
                    SetRoomTxt(CTools.GetTextByStrID(90098958));
                }
                else
                {
                    SetRoomTxt(CTools.GetTextByStrID(90160883));
                }
                if (currVoiceState != null)
                { 
                    if (CGameMaster.Instance.MoudlePlay.SocialLogic.GetSpeaker())
                    {
                        currVoiceState.text = CTools.GetTextByStrID(90160881);
                    }
                    else
                    {
                        currVoiceState.text = CTools.GetTextByStrID(90160882);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the World channel only. The panel stays hidden unless UiLogic is a
        /// UiChatMainLogic and the config flag tips_text equals 1. Any other channel also hides it.
        /// The tween's enabled state is not changed here.
        /// </summary>
        public void SetPreventionText(E_ChannelShowType eChannelType)
        {
            eCurrChatType = eChannelType;

            if (eCurrChatType == E_ChannelShowType.World)
            {
                //显示一段防沉迷
                m_logic = UiLogic as UiChatMainLogic;
                if(m_logic == null)
                {
                    Deactive(gameObject);
                    return;
                }

                var show_txt = (GameConfigData.Get().tips_text == 1) ? true : false;
                if(!show_txt)
                {
                    Deactive(gameObject);
                    return;
                }
                Active(gameObject);
                string strTxt = CTools.GetTextByStrID(GameConfigData.Get().tips_switch);
                
                if (currAnchorName != null)
                {
                    currAnchorName.text = strTxt;
                }
                else
                {
                    // Without a label there is no width to measure, so the tween is left
                    // untouched.
                    return;
                }
               

                // Scroll distance is the text width plus the clip width beyond the start. For
                // example, width 300, sizeX 200 and leaderPosX 50 give txtWidth 450, so the tween
                // runs from x = 50 to x = -450.
                float txtWidth = currAnchorName.width + sizeX - leaderPosX;
                if (anchorTween != null)
                {
                    anchorTween.from = new Vector3(leaderPosX, 0, 0);
                    anchorTween.to = new Vector3(-txtWidth, 0, 0);
                }
            }
            else
            {
                Deactive(gameObject);
                return;
            }
        }

        /// <summary>
        /// Rebuilds the whole bar for Family or Team and hides it for every other channel. Each
        /// branch sets the buttons, text and clipping from the current voice room type and whether
        /// the player has a union or team.
        /// </summary>
        public void SetCurrRoomType(E_ChannelShowType eChannelType)
        {
            eCurrChatType = eChannelType;
            if (eCurrChatType != E_ChannelShowType.Family
                && eCurrChatType != E_ChannelShowType.Team)
            {
                Deactive(gameObject);
                return;
            }

            var roomType = CGameMaster.Instance.MoudlePlay.SocialLogic.GetCurrRoomType();

            Active(gameObject);
            if (eCurrChatType == E_ChannelShowType.Family)
            {
                CUnionInfo info = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo;
                Active(micBtn.gameObject);
                // In the union room with union info, show the speaker state, the anchor names and,
                // for leaders, the setting button. If union info is null here, only the mic button
                // is touched.
                if (roomType == CLogicSocial.E_RoomType.Union)
                {
                    if (info != null)
                    {
                        GrayBtn(false);
                        Deactive(joinroomBtn.gameObject);
                        Active(spakerBtn.gameObject);
                        if (currVoiceState != null)
                        {//本来默认是关闭的
                            if (CGameMaster.Instance.MoudlePlay.SocialLogic.GetSpeaker())
                            {
                                currVoiceState.text = CTools.GetTextByStrID(90160881);
                            }
                            else
                            {
                                currVoiceState.text = CTools.GetTextByStrID(90160882);
                            }
                        }
                        // Anchor names are joined with three spaces after each, trailing included,
                        // for example "A   B   ". An empty list falls back to string 90160878.
                        string text = string.Empty;
                        if (info.AnchorList.Count > 0)
                        {
                            for (int i = 0; i < info.AnchorList.Count; i++)
                            {
                                text = text + info.AnchorList[i].name + "   ";
                            }
                        }
                        else
                        {
                            text = CTools.GetTextByStrID(90160878);
                        }
                        SetRoomTxt(text);
                        //除了工会会长和副会长，其他人不显示设置按钮
                        if (CGameMaster.Instance.MoudlePlay.LogicUnion.IsPresident() ||
                            CGameMaster.Instance.MoudlePlay.LogicUnion.IsSubpresident())
                        {
                            Active(settingBtn.gameObject);
                            if (currAnchorName != null)
                            {

                                SetPanelClipping(true, currAnchorName.width);
                            }
                        }
                        else
                        {
                            Deactive(settingBtn.gameObject);
                            if (currAnchorName != null)
                            {
                                SetPanelClipping(false, currAnchorName.width);
                            }
                        }
                        // Turns scrolling on for the anchor-name text; every other branch turns it
                        // off.
                        SetRoomTxtState(true);
                    }
                }
                else
                {
                    // Has a union but is outside its room: controls stay enabled, the text is
                    // cleared and the join button replaces the speaker button.
                    if (info != null)
                    {
                        GrayBtn(false);
                        SetRoomTxt(string.Empty);
                        SetRoomTxtState(false);
                        if (currAnchorName != null)
                        {
                            SetPanelClipping(false, currAnchorName.width);
                        }
                        Deactive(spakerBtn.gameObject);
                        Active(joinroomBtn.gameObject);
                    }
                    else//如果连工会都木有 就彻底灰了
                    {
                        GrayBtn(true);
                        SetRoomTxt(string.Empty);
                        SetRoomTxtState(false);
                        if (currAnchorName != null)
                        {
                            SetPanelClipping(false, currAnchorName.width);
                        }
                        Deactive(spakerBtn.gameObject);
                        Active(joinroomBtn.gameObject);
                    }
                }
            }
            else if (eCurrChatType == E_ChannelShowType.Team)
            {
                // The Team branch never shows the setting button and always uses non-leader
                // clipping; the width argument 0 is ignored on that path.
                Active(micBtn.gameObject);
                if (roomType == CLogicSocial.E_RoomType.Team)
                {
                    GrayBtn(false);
                    Active(spakerBtn.gameObject);
                    if (currVoiceState != null)
                    {
                        if (CGameMaster.Instance.MoudlePlay.SocialLogic.GetSpeaker())
                        {
                            currVoiceState.text = CTools.GetTextByStrID(90160881);
                        }
                        else
                        {
                            currVoiceState.text = CTools.GetTextByStrID(90160882);
                        }
                    }
                    Deactive(joinroomBtn.gameObject);
                    Deactive(settingBtn.gameObject);
                    SetPanelClipping(false, 0);
                    if (CGameMaster.Instance.MoudlePlay.SocialLogic.GetMicState())
                    {
                        SetRoomTxt(CTools.GetTextByStrID(90098958));
                    }
                    else
                    {
                        SetRoomTxt(CTools.GetTextByStrID(90160883));
                    }
                    SetRoomTxtState(false);
                    
                }
                else if (CGameMaster.Instance.MoudlePlay.TeamLogic.MyTeamInfo != null)
                {
                    GrayBtn(false);
                    Active(joinroomBtn.gameObject);
                    Deactive(spakerBtn.gameObject);
                    Deactive(settingBtn.gameObject);
                    SetPanelClipping(false, 0);
                    SetRoomTxt(string.Empty);
                    SetRoomTxtState(false);
                    
                }
                else
                {
                    GrayBtn(true);
                    Active(joinroomBtn.gameObject);
                    Deactive(spakerBtn.gameObject);
                    Deactive(settingBtn.gameObject);
                    SetPanelClipping(false, 0);
                    SetRoomTxt(string.Empty);
                    SetRoomTxtState(false);
                }
            }
        }
    }
}
