/*
 * Queues dialogue lines and shows them one at a time in the small NPC talk window. StartDialogue
 * is passed as the window's callback, so each shown line leads to the next. The first SetData
 * starts playback. StartKey is never set back to true, so later calls only add to the queue. Once
 * the queue is empty, EventDialogueEnd fires.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class DialogueData
    {
        public string m_strDialogue = "";
        public int m_nNpcID;
        public float m_fSpeedTime;
    }
    public class CLogicSmallUiOrDialogue
    {
        CMoudlePlay m_aMoudlePlay;
        private bool StartKey = true;
        public delegate void DelegateDialogueEnd();
        /// <summary>
        /// 对话结束 回调
        /// </summary>
        public DelegateDialogueEnd EventDialogueEnd;
        List<DialogueData> m_arrDialogueData = new List<DialogueData>();    
      
        public CLogicSmallUiOrDialogue(CMoudlePlay MoudlePlay)
        {
            m_aMoudlePlay = MoudlePlay;
        }

        /// <summary>
        /// Parses the NPC id with int.Parse and the time with invariant-culture float.Parse, so
        /// malformed text throws before anything is queued. The time is truncated when shown, so
        /// 2.9 becomes 2.
        /// </summary>
        public void SetData(string ID, string Dialogue, string aTime)
        {

            DialogueData newData = new DialogueData();
            newData.m_nNpcID = int.Parse(ID);
            newData.m_strDialogue = Dialogue;
            newData.m_fSpeedTime = float.Parse(aTime, System.Globalization.CultureInfo.InvariantCulture);
            m_arrDialogueData.Add(newData);

            if (StartKey)
            {
                StartDialogue();
                StartKey = false;
            }
        }
        /// <summary>
        /// Takes the head of the queue and shows it prefixed with the NPC's name, or with the
        /// player's name when the id is 0, then removes it. With an empty queue it fires
        /// EventDialogueEnd instead.
        /// </summary>
        public void StartDialogue()
        {
            if (m_arrDialogueData == null || m_arrDialogueData.Count <= 0)
            {
                if (EventDialogueEnd != null)
                {
                    EventDialogueEnd();
                }
                return;
            }
            //显示自己的对话界面
            DialogueData data = m_arrDialogueData[0];
            TalkData[] plot = new TalkData[1];
            // NPC id 0 means the player is speaking. A missing NPC or player shows nothing, and
            // the line is dropped and the next queued line is shown.
            bool opened = false;
            if (data.m_nNpcID != 0)
            {
                NpcData aNpc = null;
                LiteExtra.AData<NpcData>.Dict.TryGetValue(data.m_nNpcID, out aNpc);
                if (aNpc != null)
                {
                    opened = true;
                    plot[0] = new TalkData();
                    plot[0].modelId = aNpc.nMod;
                    plot[0].speakerTxt = aNpc.name + ":" + data.m_strDialogue;
                    plot[0].playTime = (int)data.m_fSpeedTime;
                    m_aMoudlePlay.NpcTalkSmallUi.BossOpen(plot, StartDialogue);
                }
            }
            else
            {
                CPlayerSelfSprite self = m_aMoudlePlay.World.Self;
                if (self != null)
                {
                    opened = true;
                    plot[0] = new TalkData();
                    plot[0].modelId = 0;
                    plot[0].speakerTxt = self.Name + ":" + data.m_strDialogue;
                    plot[0].playTime = (int)data.m_fSpeedTime;
                    m_aMoudlePlay.NpcTalkSmallUi.BossOpen(plot, StartDialogue);
                }
            }

            // The line is removed whether or not it was shown, so a line that failed to show is
            // never retried.
            m_arrDialogueData.RemoveAt(0);
            if (!opened)
            {
                StartDialogue();
            }
        }
    }
}
