/*
 * Mirrors the chat config held by the setting logic into four groups of channel toggles, and
 * copies the toggle states back into that config whenever any toggle is clicked. Each group is an
 * inspector array of items, and each item pairs a channel with a toggle. Init reads the config
 * through m_iLogic.ChatConfigSetter to set every toggle, then binds all of them to one shared
 * handler. That handler ignores which toggle fired and rescans every group. The m_bLocking flag,
 * shared by Init and the handler, keeps the handler idle while Init is setting values.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    [System.Serializable]
    public class UiChatSettingBoard : UiSettingBoardBase
    {
        /// <summary>
        /// 快捷语音：选择快捷语音的频道
        /// </summary>
        [SerializeField]
        [Tooltip("快捷语音频道列表")]
        private ChatSettingCheckBoxItem[] m_uiPopupQuickSound;

        /// <summary>
        /// 快捷聊天：选择快捷聊天的频道
        /// </summary>
        [SerializeField]
        [Tooltip("快捷聊天频道列表")]
        private ChatSettingCheckBoxItem[] m_uiPopupQuickChat;
        /// <summary>
        /// 聊天设置勾选框列表
        /// </summary>
        [SerializeField]
        [Tooltip("接受频道复选框")]
        private ChatSettingCheckBoxItem[] m_arrAcceptCheckBox;

        /// <summary>
        /// Each item's channel is read through IsAutoPlaySettingOpen when shown and written into
        /// the GetAutoPlayChannel map on click.
        /// </summary>
        [SerializeField]
        [Tooltip("自动播放复选框")]
        private ChatSettingCheckBoxItem[] m_arrAutoPlayCheckBox;

        /// <summary>
        /// While set, click handlers ignore events so Init's own Set calls are not written back as
        /// user changes.
        /// </summary>
        private bool m_bLocking;

        /// <summary>
        /// If m_iLogic is null, the toggles keep whatever state they had and get no click handler,
        /// so this board never writes to the config.
        /// </summary>
        public override void Init(UiSettingLogic iLogic)
        {
            base.Init(iLogic);
            // The lock is raised before the first Set and lowered only after all four groups are
            // done, so it covers every toggle.
            m_bLocking = true;
            

            if (m_iLogic != null)
            {
                // Makes the chat config the target of later save or reset calls on the logic.
                m_iLogic.CurrentConfigType = m_iLogic.ChatConfigSetter;

                if (m_uiPopupQuickSound != null)
                {
                    for (int i = 0; i < m_uiPopupQuickSound.Length; i++)
                    {

                        // Items with a null entry or a null toggle are skipped both here and in
                        // OnChangeSetting, so a gap in an inspector array is harmless.
                        if (m_uiPopupQuickSound[i] != null && m_uiPopupQuickSound[i].m_uiToggleCheck != null)
                        {
                            // Only one quick-voice channel is checked: the one matching the stored
                            // channel.
                            if (m_uiPopupQuickSound[i].m_eChannelType == m_iLogic.ChatConfigSetter.m_aQuickSoundChannel)
                            {
                                m_uiPopupQuickSound[i].m_uiToggleCheck.Set(true);
                            }
                            else
                            {
                                m_uiPopupQuickSound[i].m_uiToggleCheck.Set(false);
                            }
                            // The handler is bound only after Set, so on the first Init this
                            // toggle's own Set cannot reach it.
                            m_uiPopupQuickSound[i].m_uiToggleCheck.gameObject.AddClickEvent(OnChangeSetting);
                        }
                    }
                }

                if (m_uiPopupQuickChat != null)
                {
                    for (int i = 0; i < m_uiPopupQuickChat.Length; i++)
                    {
                        if (m_uiPopupQuickChat[i] != null && m_uiPopupQuickChat[i].m_uiToggleCheck != null)
                        {
                            // As with quick voice, only the quick-chat channel matching the stored
                            // channel is checked.
                            if (m_uiPopupQuickChat[i].m_eChannelType == m_iLogic.ChatConfigSetter.m_aQuickChatChannel)
                            {
                                m_uiPopupQuickChat[i].m_uiToggleCheck.Set(true);
                            }
                            else
                            {
                                m_uiPopupQuickChat[i].m_uiToggleCheck.Set(false);
                            }
                            m_uiPopupQuickChat[i].m_uiToggleCheck.gameObject.AddClickEvent(OnChangeSetting);
                        }
                    }
                }

                if (m_arrAcceptCheckBox != null)
                {
                    for (int i = 0; i < m_arrAcceptCheckBox.Length; i++)
                    {
                        // Unlike the two loops above, this tests the toggle as a bool instead of
                        // comparing it with null.
                        if (m_arrAcceptCheckBox[i] != null && m_arrAcceptCheckBox[i].m_uiToggleCheck)
                        {
                            // The channel's current state in the config decides the initial check.
                            // For example, if IsMiniChatOpen returns false for a channel, its box
                            // starts unchecked.
                            m_arrAcceptCheckBox[i].m_uiToggleCheck.Set(m_iLogic.ChatConfigSetter.IsMiniChatOpen(m_arrAcceptCheckBox[i].m_eChannelType));
                            m_arrAcceptCheckBox[i].m_uiToggleCheck.gameObject.AddClickEvent(OnChangeSetting);
                        }
                    }
                }

                if (m_arrAutoPlayCheckBox != null)
                {
                    for (int i = 0; i < m_arrAutoPlayCheckBox.Length; i++)
                    {
                        if (m_arrAutoPlayCheckBox[i] != null && m_arrAutoPlayCheckBox[i].m_uiToggleCheck)
                        {
                            m_arrAutoPlayCheckBox[i].m_uiToggleCheck.Set(m_iLogic.ChatConfigSetter.IsAutoPlaySettingOpen(m_arrAutoPlayCheckBox[i].m_eChannelType));
                            m_arrAutoPlayCheckBox[i].m_uiToggleCheck.gameObject.AddClickEvent(OnChangeSetting);
                        }
                    }
                }
            }

            m_bLocking = false;
        }

        /// <summary>
        /// The sender go is not used. Every click rebuilds all four settings from the toggles as
        /// they are now, so the result does not depend on which toggle was clicked.
        /// </summary>
        private void OnChangeSetting(GameObject go)
        {
            if (m_bLocking)
            {
                return;
            }
            // If several toggles read checked, the last in array order is the one saved.
            if (m_uiPopupQuickSound != null)
            {
                for (int i = 0; i < m_uiPopupQuickSound.Length; i++)
                {
                    if (m_uiPopupQuickSound[i] != null && m_uiPopupQuickSound[i].m_uiToggleCheck != null
                        && m_uiPopupQuickSound[i].m_uiToggleCheck.value)
                    {
                        // For example, with toggles for channels A, B and C where only B reads
                        // checked, the stored quick-voice channel becomes B. If none reads
                        // checked, the stored channel keeps its previous value.
                        m_iLogic.ChatConfigSetter.m_aQuickSoundChannel = m_uiPopupQuickSound[i].m_eChannelType;
                    }
                }
            }

            if (m_uiPopupQuickChat != null)
            {
                for (int i = 0; i < m_uiPopupQuickChat.Length; i++)
                {
                    if (m_uiPopupQuickChat[i] != null && m_uiPopupQuickChat[i].m_uiToggleCheck != null
                        && m_uiPopupQuickChat[i].m_uiToggleCheck.value)
                    {
                        // As with quick voice, an all-unchecked group leaves the stored quick-chat
                        // channel unchanged.
                        m_iLogic.ChatConfigSetter.m_aQuickChatChannel = m_uiPopupQuickChat[i].m_eChannelType;
                    }
                }
            }

            if (m_arrAcceptCheckBox != null)
            {
                for (int i = 0; i < m_arrAcceptCheckBox.Length; i++)
                {
                    if (m_arrAcceptCheckBox[i] != null && m_arrAcceptCheckBox[i].m_uiToggleCheck != null)
                    {
                        // Every listed channel is written back on each click, not just the one
                        // clicked.
                        m_iLogic.ChatConfigSetter.GetAcceptChannel()[m_arrAcceptCheckBox[i].m_eChannelType] = m_arrAcceptCheckBox[i].m_uiToggleCheck.value;
                    }
                }
            }

            if (m_arrAutoPlayCheckBox != null)
            {
                for (int i = 0; i < m_arrAutoPlayCheckBox.Length; i++)
                {
                    if (m_arrAutoPlayCheckBox[i] != null && m_arrAutoPlayCheckBox[i].m_uiToggleCheck != null)
                    {
                        // The raw toggle value is stored for each channel, so an unchecked box
                        // writes false rather than being skipped. If two items share a channel,
                        // the later one's value is the one kept.
                        m_iLogic.ChatConfigSetter.GetAutoPlayChannel()[m_arrAutoPlayCheckBox[i].m_eChannelType] = m_arrAutoPlayCheckBox[i].m_uiToggleCheck.value;
                    }
                }
            }
        }

        /// <summary>
        /// Listeners added in Init are not removed here, so each Init adds another set on the same
        /// toggles.
        /// </summary>
        public override void Release()
        {
        }

        /// <summary>
        /// The channel is used twice: to look up the initial state in Init and as the key or value
        /// written back in OnChangeSetting. The same item type serves all four groups.
        /// </summary>
        [System.Serializable]
        public class ChatSettingCheckBoxItem
        {
            public E_ChannelType m_eChannelType;
            public UIToggle m_uiToggleCheck;
        }
    }
}
