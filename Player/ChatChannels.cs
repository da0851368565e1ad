// The player's part: the chat window's prefab (ui_BigChatWindow) holds a tab for each channel it shows
// (UiMainChatDesigner.m_arrChooseList), as the real prefab does: a child "Channel<type>" with the tab's toggle, the
// channel's root, its table of lines and its scroll view (a tab is clicked at "Channel<type>/m_uiToggleChoose"). The union's
// channel has two, as the code tells them apart by m_bParty: the plain one and the one while the union party asks a
// question ("ChannelFamilyParty"), whose root holds the question's panel (m_aUnionPartyQuesetionPanel).
using RENLABEX.Ui;
using UnityEngine;

namespace Player
{
    public static class ChatChannels
    {
        /// <summary>The channels of the tabs: the world, the union (plain, and while the party asks), the list of private chats,
        /// the private chat with one role, the team and the camp (the sworn ceremony's chat).</summary>
        static readonly E_ChannelShowType[] s_channels = { E_ChannelShowType.World, E_ChannelShowType.Family, E_ChannelShowType.Family,
            E_ChannelShowType.PrivateWaitChoose, E_ChannelShowType.PrivateChat, E_ChannelShowType.Team, E_ChannelShowType.Camp };
        const int PartyTab = 2;

        /// <summary>The characters a chat line holds.</summary>
        const int ChatLimit = 50;

        public static void Add(GameObject prefab, UiMainChatDesigner script)
        {
            var channels = new UiMainChatDesigner.ChannelChooseItem[s_channels.Length];
            for (int i = 0; i < s_channels.Length; i++)
            {
                channels[i] = new UiMainChatDesigner.ChannelChooseItem();
                channels[i].m_eShowType = s_channels[i];
                channels[i].m_bParty = i == PartyTab;
                ViewPrefabs.AddWidgets(PrefabContent.NewChild(prefab, "Channel" + s_channels[i] + (channels[i].m_bParty ? "Party" : "")), channels[i], 1, PrefabContent.NewChild);
            }
            PrefabLists.Field<UiUnionPartyQuestionPanel>(script, "m_aUnionPartyQuesetionPanel").transform.SetParent(channels[PartyTab].m_trsRoot, false);
            PrefabLists.SetField(script, "m_arrChooseList", channels);
            // The input's character limit is the prefab's (the code that puts an @ name in refuses an input of none).
            PrefabLists.Field<UIInput>(script, "m_uiInputBox").characterLimit = ChatLimit;
        }
    }
}
