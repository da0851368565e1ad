/*
 * Displays one chat message as a scrolling notice. SetData stores the logic, message and line
 * width, fills the chat item, sizes the background to it and starts the marquee tween. When a
 * destroy callback is given, an m_fSelfDestoryTime timer invokes it. Link, info and voice events
 * from the chat item go to the social logic of whichever of the two logic types m_uiLogic is.
 */
using System;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiHornChatNoticeItemPanel : BomberUiPanel
    {
        [SerializeField, Tooltip("聊天展现的内容")]
        ChatItem CurChatItem = null;

        [SerializeField, Tooltip("背景图片")]
        UISprite BG_Sprite = null;

        [SerializeField, Tooltip("跑马灯")]
        UiMoveMessagePanel m_panelMoveMessage;

        int maxLineWidth = 300;

        [SerializeField, Tooltip("自销毁时间")]
        float m_fSelfDestoryTime = 4f;
        public Action EvtSelfDestory = null;

        BomberUiLogicBase m_uiLogic;
        CLogicSocial.CChatMsgInfo m_oInfo;

        public void SetData(BomberUiLogicBase _logic, CLogicSocial.CChatMsgInfo info, int MaxLineWidth, Action _action = null)
        {
            // Stops any earlier self-destroy timer, so reusing the panel restarts the countdown.
            TimeCallBack.StopAllSelf(this);

            m_uiLogic = _logic;
            m_oInfo = info;
            maxLineWidth = MaxLineWidth;
            EvtSelfDestory = _action;

            // Content must be filled first, because RefreshBGSize measures the filled item and
            // DoMoveMessage measures the content width.
            ShowPanel();

            RefreshBGSize();

            DoMoveMessage();

            // No timer is started without a callback, since SelfRelease would do nothing.
            if (_action != null)
                TimeCallBack.BeginForNormalCallBack(this, m_fSelfDestoryTime, SelfRelease);
        }

        public void SetPanelDepth(int nDepth)
        {
            if (m_panelMoveMessage != null)
            {
                m_panelMoveMessage.SetPanelDepth(nDepth);
            }
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);

            // Cleared so that nothing left over can invoke the destroy callback after release.
            EvtSelfDestory = null;

            if (CurChatItem != null)
            {
                CurChatItem.Release();

                CurChatItem.EventOpenUrl -= OnOpenUrl;
                CurChatItem.EventOpenInfo -= OnOpenInfo;
            }

            base.Release();
        }

        void SelfRelease(object iTarget)
        {
            if (EvtSelfDestory != null)
                EvtSelfDestory();
        }

        public void ShowPanel()
        {
            if (CurChatItem != null)
            {
                CurChatItem.MaxLineWidth = maxLineWidth;

                CurChatItem.UiLogic = UiLogic;

                CurChatItem.SetContent(
                    m_oInfo, m_uiLogic, PlayVoice, true);

                // Removing before adding keeps a single subscription when ShowPanel runs again on
                // a reused panel.
                CurChatItem.EventOpenUrl -= OnOpenUrl;

                CurChatItem.EventOpenUrl += OnOpenUrl;

                CurChatItem.EventOpenInfo -= OnOpenInfo;
                CurChatItem.EventOpenInfo += OnOpenInfo;
            }
        }

        void OnOpenInfo(CLogicSocial.CChatMsgInfo aInfo)
        {
            // UiChatMainLogic exposes its module as m_iMoudlePlay. Any other logic is treated as
            // UiHornChatNoticeLogic.
            var aMolule = m_uiLogic is UiChatMainLogic ? (m_uiLogic as UiChatMainLogic).m_iMoudlePlay : (m_uiLogic as UiHornChatNoticeLogic).MoudlePlay;

            aMolule.SocialLogic.OpenMenuList(aInfo, Vector2.zero);
        }

        //开启url
        void OnOpenUrl(string strUrl)
        {
            var aMolule = m_uiLogic is UiChatMainLogic ? (m_uiLogic as UiChatMainLogic).m_iMoudlePlay : (m_uiLogic as UiHornChatNoticeLogic).MoudlePlay;
            aMolule.SocialLogic.OpenUrl(strUrl);
        }

        void PlayVoice(CLogicSocial.CChatMsgInfo aVoice)
        {
            var aMolule = m_uiLogic is UiChatMainLogic ? (m_uiLogic as UiChatMainLogic).m_iMoudlePlay : (m_uiLogic as UiHornChatNoticeLogic).MoudlePlay;
            aMolule.SocialLogic.ClickSound(aVoice);
        }

        void RefreshBGSize()
        {
            if (BG_Sprite != null)
            {
                // Only the height follows the chat item's bounds. The width is left as is.
                Bounds aBounds = NGUIMath.CalculateRelativeWidgetBounds(CurChatItem.transform);
                BG_Sprite.height = (int)aBounds.size.y;
            }
        }

        void DoMoveMessage()
        {
            if (m_panelMoveMessage != null)
            {
                m_panelMoveMessage.PlayTween();
            }
        }
    }
}
