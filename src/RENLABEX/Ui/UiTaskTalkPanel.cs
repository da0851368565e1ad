/*
 * Plays a task's talk dialog one line at a time, showing either the NPC bubble or the player
 * bubble with a typewriter effect. InitLogic stores the phone logic and wires the click area;
 * Setup then loads the task, fills the NPC and player icons, names and favor, and shows the first
 * line. A click first finishes any typing effect that is running, and only advances to the next
 * line when neither effect is typing; Update also advances by itself after enough idle ticks.
 * After the last line, the next advance marks the dialog finished and raises EventShowPaperPanel.
 * InitLogic must run before Setup, because Setup reads the phone logic's SelfSprite.
 */
using RENLABEX.Game;
using UnityEngine;
using LitJson;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiTaskTalkPanel : NGUIPanelBase
    {
        public delegate void DelegateShowPaperPanel();

        [SerializeField]
        private RenlabexUISprite m_uiSpriteNpcHeadIcon;

        [SerializeField]
        private UILabel m_uiLabelNpcFavor;

        [SerializeField]
        private UILabel m_uiLabelNpcName;

        [SerializeField]
        private UILabel m_uiLabelNpcTalkContent;

        [SerializeField]
        private Transform m_traCanClickArea;

        [SerializeField]
        private RenlabexUISprite m_uiRoleHeadIcon;

        [SerializeField]
        private UILabel m_uiLabelRoleName;

        [SerializeField]
        private UILabel m_uiLabelRoleTalkContent;

        [SerializeField]
        private Transform m_traNpcBubble;

        [SerializeField]
        private Transform m_traRoleBubble;

        public TypewriterEffect m_writeEffectNpc;

        public TypewriterEffect m_writeEffectRole;

        public Transform m_traNpcCanClick;

        public Transform m_traRoleCanClick;

        public RenlabexUISprite m_traNpcTalkBg;

        public RenlabexUISprite m_traRoleTalkBg;

        private UiTaskPhoneLogic m_uiTaskPhoneLogic;

        private TaskTemplate m_aTaskData;

        /// <summary>
        /// Index of the next dialog line to show; Setup and ShowNextTalk display the line at this
        /// index and then increment it.
        /// </summary>
        private int nTaskIndex;

        /// <summary>
        /// Set once the dialog has run past its end; ShowNextTalk then returns early until Setup
        /// resets it.
        /// </summary>
        private bool bIsFinished;

        public DelegateShowPaperPanel EventShowPaperPanel;

        private NpcData m_aNpcData;

        /// <summary>
        /// Set by a click or by the timeout just before ShowNextTalk is called. ShowNextTalk ends
        /// the dialog past the last line only when this is true, and it clears the flag after
        /// showing a line.
        /// </summary>
        private bool bNoClick;

        /// <summary>
        /// Tick value taken when Setup ran or the last line was shown; Update uses it to measure
        /// idle time.
        /// </summary>
        private int m_nTickCount;

        public NpcData NpcData
        {
            get { return m_aNpcData; }
        }

        public void InitLogic(UiTaskPhoneLogic uiTaskPhoneLogic)
        {
            m_uiTaskPhoneLogic = uiTaskPhoneLogic;
            if (m_traCanClickArea != null)
            {
                // Assigning onClick replaces any earlier handler on the click area.
                UIEventListener.Get(m_traCanClickArea.gameObject).onClick = OnClickAreaShowData;
            }
        }

        private void Update()
        {
            // Advances automatically, as if clicked, once 15000 ticks have passed since the last
            // stamp. ShowNextTalk restamps m_nTickCount on every call, so this fires at most once
            // per interval.
            if (CTools.TickCount() - m_nTickCount >= 15000)
            {
                bNoClick = true;
                ShowNextTalk();
            }
        }

        private void OnClickAreaShowData(GameObject go)
        {
            // Marked before the checks so that an advance past the last line is allowed to finish
            // the dialog.
            bNoClick = true;
            // The role effect is checked first. Finishing a running effect only completes its
            // text, so a second click is needed to advance.
            if (m_writeEffectRole.isActive)
            {
                m_writeEffectRole.Finish();
            }
            else if (m_writeEffectNpc.isActive)
            {
                m_writeEffectNpc.Finish();
            }
            else
            {
                ShowNextTalk();
            }
        }

        private void ShowNextTalk()
        {
            // Restamped before any early return so that the idle timer in Update restarts on every
            // call.
            m_nTickCount = CTools.TickCount();
            if (m_aTaskData == null || bIsFinished || m_aTaskData.triggerCondData.triggerTypeData == null || m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList == null)
            {
                return;
            }

            if (bNoClick && nTaskIndex >= m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList.Length)
            {
                bIsFinished = true;
                IsFinished();
                return;
            }
            // Both click hints are hidden first; only the one for the current speaker is shown
            // again below.
            if (m_traRoleCanClick != null)
            {
                m_traRoleCanClick.gameObject.SetActive(false);
            }
            if (m_traNpcCanClick != null)
            {
                m_traNpcCanClick.gameObject.SetActive(false);
            }
            // A speaker text of "#playername" marks a player line; any other speaker is drawn as
            // the NPC.
            if (m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList[nTaskIndex].speakerTxt == "#playername")
            {
                if (m_traRoleBubble != null)
                {
                    m_traRoleBubble.gameObject.SetActive(true);
                }
                if (m_writeEffectRole != null)
                {
                    m_uiLabelRoleTalkContent.text = m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList[nTaskIndex].contentTxt;
                    // The label text is set before TalkRoleAnchor so that the background height is
                    // measured from the new text.
                    TalkRoleAnchor();
                    m_writeEffectRole.ResetToBeginning();
                    if (m_traRoleCanClick != null)
                    {
                        m_traRoleCanClick.gameObject.SetActive(true);
                        // The click hint goes to the bottom of the resized background by using the
                        // background's negative height as y.
                        m_traRoleCanClick.transform.localPosition = new Vector3(m_traRoleCanClick.transform.localPosition.x, -m_traRoleTalkBg.height);
                    }
                }
            }
            else
            {
                if (m_traNpcBubble != null)
                {
                    m_traNpcBubble.gameObject.SetActive(true);
                }
                m_uiLabelNpcTalkContent.text = m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList[nTaskIndex].contentTxt;
                TalkNpcAnchor();
                m_writeEffectNpc.ResetToBeginning();
                if (m_traNpcCanClick != null)
                {
                    m_traNpcCanClick.gameObject.SetActive(true);
                    m_traNpcCanClick.transform.localPosition = new Vector3(m_traNpcCanClick.transform.localPosition.x, -m_traNpcTalkBg.height);
                }
            }
            // A non-empty voice field is converted to an integer audio id and played through the
            // phone logic.
            if (!string.IsNullOrEmpty(m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList[nTaskIndex].voice))
            {
                int audioId = System.Convert.ToInt32(m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList[nTaskIndex].voice);
                m_uiTaskPhoneLogic.AudioPlaySound(audioId);
            }
            nTaskIndex++;
            // Cleared so that the end-of-dialog check waits for the next click or timeout.
            bNoClick = false;
        }

        public void Setup(TaskTemplate aTaskData)
        {
            // Resets the line index, the finished flag and the idle timer so that the panel can be
            // reused for another task.
            nTaskIndex = 0;
            bIsFinished = false;
            m_nTickCount = CTools.TickCount();
            if (aTaskData != null)
            {
                m_aTaskData = aTaskData;
                // Without trigger type data the task is stored, but no NPC, player or line is
                // shown.
                if (aTaskData.triggerCondData.triggerTypeData == null)
                    return;
                int key = aTaskData.triggerCondData.triggerTypeData.npcId;
                NpcData npc_data = null;
                // TryGetValue leaves npc_data null when the id is missing; the NPC fields and the
                // first line are then skipped.
                AData<NpcData>.Dict.TryGetValue(key, out npc_data);
                if (npc_data != null)
                {
                    m_aNpcData = npc_data;
                    // npc 头像图标
                    if (m_uiSpriteNpcHeadIcon != null && npc_data != null && npc_data.npc_icon != null)
                    {
                         SetIcon(m_uiSpriteNpcHeadIcon, npc_data.npc_icon);
                    }
                    // 亲密度
                    if (m_uiLabelNpcFavor != null && aTaskData.triggerCondData.consignerCheckBean != null)
                    {
                        // The favor label shows the name of the relationship level that the NPC's
                        // relationship group returns for the consigner's favor value.
                        Relationship npc_favor = npc_data.aRelationshipGroup.GetCurrentRelationship(aTaskData.triggerCondData.consignerCheckBean.favor);
                        m_uiLabelNpcFavor.text = npc_favor.strName;
                    }
                }
                // 玩家头像图标
                if (m_uiRoleHeadIcon != null && m_uiTaskPhoneLogic.SelfSprite != null)
                {
                    string role_head_icon = m_uiTaskPhoneLogic.SelfSprite.DataRoleBase.GetHeadIconBySex(m_uiTaskPhoneLogic.SelfSprite.Sex);
                    SetIcon(m_uiRoleHeadIcon, role_head_icon);
                }
                // 玩家名字
                if (m_uiLabelRoleName != null && m_uiTaskPhoneLogic.SelfSprite != null)
                {
                    m_uiLabelRoleName.text = m_uiTaskPhoneLogic.SelfSprite.Name;
                }

                // The first line is shown only when the NPC exists. A task with an empty dialog
                // list is marked finished at once and raises EventShowPaperPanel.
                if (aTaskData.triggerCondData != null && aTaskData.triggerCondData.triggerTypeData != null && npc_data != null)
                {
                    if (m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList != null && m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList.Length > 0)
                    {
                        if (m_uiLabelNpcName != null)
                        {
                            m_uiLabelNpcName.text = npc_data.name;
                        }
                        // Unlike ShowNextTalk, the opening line also hides the other speaker's
                        // bubble.
                        if (m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList[nTaskIndex].speakerTxt == "#playername")
                        {
                            if (m_traNpcBubble != null)
                            {
                                m_traNpcBubble.gameObject.SetActive(false);
                            }
                            if (m_traRoleBubble != null)
                            {
                                m_traRoleBubble.gameObject.SetActive(true);
                            }
                            if (m_traRoleCanClick != null)
                            {
                                m_traRoleCanClick.gameObject.SetActive(true);
                            }
                            if (m_uiLabelRoleTalkContent != null)
                            {
                                m_uiLabelRoleTalkContent.text = m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList[nTaskIndex].contentTxt;
                            }
                            TalkRoleAnchor();
                            m_writeEffectRole.ResetToBeginning();
                            if (m_traRoleCanClick != null)
                            {
                                m_traRoleCanClick.gameObject.SetActive(true);
                                m_traRoleCanClick.transform.localPosition = new Vector3(m_traRoleCanClick.transform.localPosition.x, -m_traRoleTalkBg.height);
                            }
                        }
                        else
                        {
                            if (m_traNpcBubble != null)
                            {
                                m_traNpcBubble.gameObject.SetActive(true);
                            }
                            if (m_traRoleBubble != null)
                            {
                                m_traRoleBubble.gameObject.SetActive(false);
                            }
                            if (m_traNpcCanClick != null)
                            {
                                m_traNpcCanClick.gameObject.SetActive(true);
                            }
                            if (m_uiLabelNpcTalkContent != null)
                            {
                                m_uiLabelNpcTalkContent.text = m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList[nTaskIndex].contentTxt;
                            }
                            TalkNpcAnchor();
                            m_writeEffectNpc.ResetToBeginning();
                            if (m_traNpcCanClick != null)
                            {
                                m_traNpcCanClick.gameObject.SetActive(true);
                                m_traNpcCanClick.transform.localPosition = new Vector3(m_traNpcCanClick.transform.localPosition.x, -m_traNpcTalkBg.height);
                            }
                        }
                        if (!string.IsNullOrEmpty(m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList[nTaskIndex].voice))
                        {
                            int audioId = System.Convert.ToInt32(m_aTaskData.triggerCondData.triggerTypeData.talkData.dialogList[nTaskIndex].voice);
                            m_uiTaskPhoneLogic.AudioPlaySound(audioId);
                        }
                        // After the first line nTaskIndex is 1, so the next advance shows the
                        // second line.
                        nTaskIndex++;
                    }
                    else
                    {
                        bIsFinished = true;
                        IsFinished();
                    }
                }
            }
        }

        public void TalkRoleAnchor()
        {
            if (m_traRoleTalkBg != null)
            {
          
                  // The label's bounds are measured relative to its own transform, and the
                  // background becomes that height plus 20.
                  Bounds relativeBoundsForItem = NGUIMath.CalculateRelativeWidgetBounds(m_uiLabelRoleTalkContent.transform);
    
                  m_traRoleTalkBg.height = (int)relativeBoundsForItem.size.y + 20;
            }
        }

        private void TalkNpcAnchor()
        {
            if (m_traNpcTalkBg != null)
            {
                 Bounds relativeBoundsForItem = NGUIMath.CalculateRelativeWidgetBounds(m_uiLabelNpcTalkContent.transform);
                 m_traNpcTalkBg.height = (int)relativeBoundsForItem.size.y + 20;
            }
        }

        /// <summary>
        /// Raises EventShowPaperPanel only when the dialog is marked finished and a handler is set.
        /// </summary>
        public void IsFinished()
        {
            if (bIsFinished && EventShowPaperPanel != null)
            {
                EventShowPaperPanel();
            }
        }
    }
}
