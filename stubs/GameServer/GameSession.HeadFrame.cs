// Stand-in of the game's servers: the role's head frames and chat bubbles: their lists (every row of the tables, the
// role's own without a time limit, the others not owned), their read marks, and wearing or taking off one of them.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The client's types: 1 wears a head frame or chat bubble, 2 takes it off; the answer's: 0 worn, 1 taken off.</summary>
        const int FrameUse = 1;
        const int FrameRelease = 2;
        const int FrameWorn = 0;
        const int FrameTakenOff = 1;
        /// <summary>A head frame's or chat bubble's time: -1 owned with no limit, 0 not owned.</summary>
        const int FrameForever = -1;

        void EnteredHeadFrames()
        {
            var frames = new SResponeHeadFrameList2716();
            foreach (Dictionary<string, string> row in Tables.Rows("headframe"))
            {
                int id = int.Parse(row["id"]);
                int status;
                bool owned = Role.HeadFrames.TryGetValue(id, out status);
                frames.headFrameInfos.Add(new HeadFrameInfo { hfId = id, overTime = owned ? FrameForever : 0, status = owned ? status : 1 });
            }
            Send(2716, frames);
            var pops = new SResponeChatPopList2720();
            foreach (Dictionary<string, string> row in Tables.Rows("popchat"))
            {
                int id = int.Parse(row["id"]);
                int status;
                bool owned = Role.ChatPops.TryGetValue(id, out status);
                pops.chatPopInfo.Add(new ChatPopInfo { popId = id, overTime = owned ? FrameForever : 0, status = owned ? status : 1 });
            }
            Send(2720, pops);
        }

        /// <summary>The read marks: the new ones are seen (the next entry's lists carry it); nothing is answered.</summary>
        void OnHeadFrameRead(CHeadFrameReadMsg2717 msg)
        {
            foreach (int id in new List<int>(Role.HeadFrames.Keys))
            {
                Role.HeadFrames[id] = 1;
            }
        }

        void OnChatPopRead(CChatPopReadMsg2721 msg)
        {
            foreach (int id in new List<int>(Role.ChatPops.Keys))
            {
                Role.ChatPops[id] = 1;
            }
        }

        /// <summary>Wearing a head frame the role owns, or taking off the one it wears (the answer's id: the one worn then).</summary>
        void OnHeadFrameEquip(CHeadFrameEquipMsg2722 msg)
        {
            var ret = new SHeadFrameEquipMsgResult2723();
            ret.result = Role.HeadFrames.ContainsKey(msg.headFrameId) && (msg.type == FrameUse || msg.type == FrameRelease && Role.WornHeadFrame == msg.headFrameId);
            if (ret.result)
            {
                Role.WornHeadFrame = msg.type == FrameUse ? msg.headFrameId : 0;
            }
            ret.headFrameId = Role.WornHeadFrame;
            ret.type = msg.type == FrameUse ? FrameWorn : FrameTakenOff;
            Send(2723, ret);
        }

        void OnChatPopEquip(CChatPopEquipMsg2724 msg)
        {
            var ret = new SChatPopEquipMsgResult2725();
            ret.result = Role.ChatPops.ContainsKey(msg.chatPopId) && (msg.type == FrameUse || msg.type == FrameRelease && Role.WornChatPop == msg.chatPopId);
            if (ret.result)
            {
                Role.WornChatPop = msg.type == FrameUse ? msg.chatPopId : 0;
            }
            ret.chatPopId = Role.WornChatPop;
            ret.type = msg.type == FrameUse ? FrameWorn : FrameTakenOff;
            Send(2725, ret);
        }
    }
}
