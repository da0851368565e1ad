/*
 * Base panel for the voice-chat speaker and microphone buttons, which work through the social and
 * union logic in CGameMaster. ShowFinished subscribes to room and mic/speaker-state events, wires
 * the button clicks, finds missing sprites and draws the icons once. The click handlers only
 * change the social logic's state. Icons are redrawn by OnChangeMicAndSpeakerState, which is
 * itself subscribed to the logic's state event. In a union room a member who is not the anchor
 * gets a fixed mic icon, and their mic clicks are ignored. Release removes the subscriptions and
 * click handlers.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiVoicePanelBase : NGUIPanelBase
    {
        public UIButton spakerBtn;
        public UIButton micBtn;

	    public RenlabexUISprite spakerBtnSprite;
	    public RenlabexUISprite micBtnSprite;
        

        public UiVoicePanelBase()
        {
        }

        /// <summary>
        /// UiLogic is set before the base Init runs.
        /// </summary>
        public void Init(BomberUiLogicBase logic)
        {
            UiLogic = logic;
			Init ();

        }

        /// <summary>
        /// The speaker icon follows GetSpeaker. The mic icon has three cases: a non-anchor in a
        /// union room gets its own icon even if the mic is on; otherwise the icon follows
        /// GetMicState.
        /// </summary>
        protected virtual void OnChangeMicAndSpeakerState()
        {
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.GetSpeaker())
            {
                SetIcon(spakerBtnSprite, 91203827);

            }
            else
            {
                SetIcon(spakerBtnSprite, 91203826);
            }
            // The same test as in OnClickMicBtn, so the icon and the click guard agree.
            bool needAnchor = false;
            CLogicSocial.E_RoomType roomType = CGameMaster.Instance.MoudlePlay.SocialLogic.GetCurrRoomType();
            if (roomType == CLogicSocial.E_RoomType.E_Union_Room
            && CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo != null
            && !CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.IAmAnchor)
            {
                needAnchor = true;
            }
            if (needAnchor)
            {
                SetIcon(micBtnSprite, 91203823);
            }
            else if (CGameMaster.Instance.MoudlePlay.SocialLogic.GetMicState())
            {
                SetIcon(micBtnSprite, 91203824);
            }
            else
            {
                SetIcon(micBtnSprite, 91203825);
            }


        }

        /// <summary>
        /// Disables each button and grays its sprite together, and skips any reference that is not
        /// assigned.
        /// </summary>
        protected virtual void GrayBtn(bool gray)
        {
            if (spakerBtn != null)
            {
                spakerBtn.isEnabled = !gray;
            }
            if (spakerBtnSprite != null)
            {
                spakerBtnSprite.gray = gray;
            }
            if (micBtn != null)
            {
                micBtn.isEnabled = !gray;
            }
            if (micBtnSprite != null)
            {
                micBtnSprite.gray = gray;
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Each += here is paired with a -= in Release.
            CGameMaster.Instance.MoudlePlay.LogicUnion.OnChangeVoiceAnchor += OnChangeVoiceAnchor;
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeVoiceRoom += OnChangeRoom;
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeMicAndSpeakerState += OnChangeMicAndSpeakerState;

            if (spakerBtn != null)
            {
                UIEventListener.Get(spakerBtn.gameObject).onClick = OnClickSpakerBtn;
            }
            if (micBtn != null)
            {
                UIEventListener.Get(micBtn.gameObject).onClick = OnClickMicBtn;
            }
            // Sprites are looked up in the button's children only when none were assigned, and
            // Release clears them again.
            if (spakerBtnSprite == null && spakerBtn != null)
            {
                spakerBtnSprite = spakerBtn.GetComponentInChildren<RenlabexUISprite>();
            }
            if (micBtnSprite == null && micBtn != null)
            {
                micBtnSprite = micBtn.GetComponentInChildren<RenlabexUISprite>();
            }
            // The icons are drawn at once instead of waiting for the first state event.
            OnChangeMicAndSpeakerState();
        }

        /// <summary>
        /// Closing the speaker also closes the mic, but reopening the speaker does not reopen the
        /// mic.
        /// </summary>
        void OnClickSpakerBtn(GameObject go)
        {
            bool isSpeakerOpen = CGameMaster.Instance.MoudlePlay.SocialLogic.GetSpeaker();
            if (isSpeakerOpen)
            {
                CGameMaster.Instance.MoudlePlay.SocialLogic.CloseSpeaker();
                //扬声器flag位置，扬声器不开时，也强制关麦
                CGameMaster.Instance.MoudlePlay.SocialLogic.CloseMic();
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.SocialLogic.OpenSpeaker();
            }
        }

        /// <summary>
        /// A non-anchor in a union room cannot toggle the mic.
        /// </summary>
        void OnClickMicBtn(GameObject go)
        {
            CLogicSocial.E_RoomType roomType = CGameMaster.Instance.MoudlePlay.SocialLogic.GetCurrRoomType();
            if (roomType == CLogicSocial.E_RoomType.E_Union_Room
            && CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo != null
            && !CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.IAmAnchor)
            {
                return;
            }
            bool isMicOpen = CGameMaster.Instance.MoudlePlay.SocialLogic.GetMicState();

            if (isMicOpen)
            {
                CGameMaster.Instance.MoudlePlay.SocialLogic.CloseMic();

            }
            else
            {
                // Opening the mic also opens the speaker, the mirror of the speaker button closing
                // the mic.
                CGameMaster.Instance.MoudlePlay.SocialLogic.OpenMic();
                CGameMaster.Instance.MoudlePlay.SocialLogic.OpenSpeaker();
            }


        }
         

        /// <summary>
        /// Has an empty body, so anchor changes cause no redraw from this panel.
        /// </summary>
        void OnChangeVoiceAnchor()
        {
            
        }

        /// <summary>
        /// Room changes can change the union-room rule, so both icons are redrawn.
        /// </summary>
        void OnChangeRoom()
        {
            OnChangeMicAndSpeakerState();
        }

        public override void Release()
        {
            base.Release();
            if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.SocialLogic != null)
            {
                CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeVoiceRoom -= OnChangeRoom;
            }
            CGameMaster.Instance.MoudlePlay.LogicUnion.OnChangeVoiceAnchor -= OnChangeVoiceAnchor;

            if (spakerBtn != null)
            {
                UIEventListener.Get(spakerBtn.gameObject).onClick = null;
            }
            if (micBtn != null)
            {
                UIEventListener.Get(micBtn.gameObject).onClick = null;
            }
            if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.SocialLogic != null)
            {
                CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeMicAndSpeakerState -= OnChangeMicAndSpeakerState;
            }
            // The sprite references are cleared so the next ShowFinished looks them up again among
            // the buttons' children.
            spakerBtnSprite = null;
            micBtnSprite = null;
        }

         
    }
}
