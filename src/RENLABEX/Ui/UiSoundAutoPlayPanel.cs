/*
 * Binds one toggle to the chat auto-play setting of a single channel. Refresh maps the shown
 * channel tab to an E_ChannelType, hides the whole panel for the 系统 tab and sets the toggle from
 * IsAutoPlayOpen for that channel. The click listener is attached in ShowFinished and cleared in
 * Release. On each click, OnChange writes the toggle value for the stored channel and sends the
 * chat settings, so Refresh must run first for eChannelType to hold the intended channel.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSoundAutoPlayPanel : NGUIPanelBase
    {
        public UIToggle m_uiToggleAutoPlaySound;
        private E_ChannelType eChannelType;

        public void Init(BomberUiLogicBase logic)
        {
            base.UiLogic = logic;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_uiToggleAutoPlaySound != null)
            {
                // Assigning onClick replaces any earlier handler rather than adding another, so
                // repeated ShowFinished calls do not stack listeners.
                UIEventListener.Get(m_uiToggleAutoPlaySound.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnChange);
            }
        }

        public override void Release()
        {
            if (m_uiToggleAutoPlaySound != null)
            {
                UIEventListener.Get(m_uiToggleAutoPlaySound.gameObject).onClick = null;
            }
            base.Release();
        }

        private void OnChange(GameObject go)
        {
            // Turning auto-play on also turns on acceptance for that channel; turning it off
            // leaves acceptance as it was.
            if (m_uiToggleAutoPlaySound.value)
            {
                CGameMaster.Instance.LogicSetting.ChatConfigSetter.GetAcceptChannel()[eChannelType] = true;
            }
            CGameMaster.Instance.LogicSetting.ChatConfigSetter.GetAutoPlayChannel()[eChannelType] = m_uiToggleAutoPlaySound.value;
            // The settings are sent on every click, whether or not the value actually changed.
            CGameMaster.Instance.LogicSetting.SendChatSettingMsg();
        }

        public void Refresh(E_ChannelShowType eType)
        {
            // Any tab not listed here leaves eChannelType at its previous value.
            switch (eType)
            {
                case E_ChannelShowType.帮会:
                    eChannelType = E_ChannelType.BANGHUI;
                    break;
                case E_ChannelShowType.世界:
                    eChannelType = E_ChannelType.SHIJIE;
                    break;
                case E_ChannelShowType.私聊:
                    eChannelType = E_ChannelType.SILIAO;
                    break;
                case E_ChannelShowType.组队:
                    eChannelType = E_ChannelType.SILIAO;
                    break;
                case E_ChannelShowType.附近:
                    eChannelType = E_ChannelType.FUJIN;
                    break;
                case E_ChannelShowType.跨服:
                    eChannelType = E_ChannelType.KUFU;
                    break;
                case E_ChannelShowType.系统:
                    eChannelType = E_ChannelType.System;
                    break;
                case E_ChannelShowType.好友:
                    eChannelType = E_ChannelType.FRIEND;
                    break;
            }
            if (eType == E_ChannelShowType.系统)
            {
                base.gameObject.SetActive(false);
            }
            else
            {
                base.gameObject.SetActive(true);
            }
            // This still runs for the hidden 系统 tab, so the toggle keeps reflecting that channel's
            // stored state.
            bool active = CGameMaster.Instance.LogicSetting.ChatConfigSetter.IsAutoPlayOpen(eChannelType);
            if (m_uiToggleAutoPlaySound != null)
            {
                m_uiToggleAutoPlaySound.Set(active);
            }
        }
    }
}
