/*
 * Plays a phone conversation with an NPC line by line with a typewriter effect, then signals the
 * owner to show the buy panel. InitLogic must run before Setup, because Setup reads the player's
 * role info from the stored logic. Setup fills in the NPC and player heads and names and shows the
 * first line. Each later line comes from ShowNextTalk, reached either by a tap or by Update three
 * seconds after the NPC text finishes typing. When the lines run out, bIsFinished is set and
 * EventShowBuyPanel is raised through IsFinished.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.Ui
{
	public class UiPhoneSellTalkPanel : NGUIPanelBase
	{
        [SerializeField]
        RenlabexUISprite m_uiSpriteNpcHeadIcon;//npc头像
        [SerializeField]
        UILabel m_uiLabelNpcFavor;//npc好感度
        [SerializeField]
        UILabel m_uiLabelNpcName;//npc名字
        [SerializeField]
        UILabel m_uiLabelNpcTalkContent;//说话的内容
        [SerializeField]
        Transform m_traCanClickArea;//说话区域

        [SerializeField]
        RenlabexUISprite m_uiRoleHeadIcon;//主角头像
        [SerializeField]
        UILabel m_uiLabelRoleName;//主角的名字
        [SerializeField]
        UILabel m_uiLabelRoleTalkContent;//主角的内容

        [SerializeField]
        Transform m_traNpcBubble;//npc说话的气泡
        [SerializeField]
        Transform m_traRoleBubble;//主角说话的气泡

        //NPC说话的部分
        public TypewriterEffect m_writeEffectNpc;
        private UiPhoneSellGiftBoxLogic m_uiPhoneSellGiftBoxLogic;
        //主角说话的部分
        public TypewriterEffect m_writeEffectRole;
        //是否结束
        bool bIsFinished = false;

        /// <summary>
        /// 可以点击的区域
        /// </summary>
        public void InitLogic(UiPhoneSellGiftBoxLogic uiTaskPhoneLogic)
        {
            m_uiPhoneSellGiftBoxLogic = uiTaskPhoneLogic;

            if (m_traCanClickArea != null)
            {
                // Taps on this area drive the conversation; see OnClickAreaShowData.
                UIEventListener.Get(m_traCanClickArea.gameObject).onClick = OnClickAreaShowData;
            }
        }

        void Update()
        {
            // Once the talk is finished, there is no more auto-advance, even if bStartCount is
            // still set.
            if(bIsFinished)
            {
                return;
            }

            //3秒自动播放
            if(bStartCount && CTools.TickCount() - m_nTickCount >= 3000)
            {
                // Only OnNPCTalkFinished sets bStartCount, so the three-second countdown starts
                // when typing ends, not when the line starts. Setting bNoClick lets this call end
                // the talk.
                bNoClick = true;
                ShowNextTalk();
            }
        }

        //点击区域展示内容
        void OnClickAreaShowData(GameObject go)
        {
            // A tap first completes whichever typewriter is still running. Only a tap when neither
            // is active moves on to the next line.
            bNoClick = true;
            if(m_writeEffectRole.isActive)
            {
                m_writeEffectRole.Finish();
            }
            else if(m_writeEffectNpc.isActive)
            {
                m_writeEffectNpc.Finish();
            }

            else
            {
                ShowNextTalk();
            }

        }

        /// <summary>
        /// 显示下一句话， 点击了界面
        /// </summary>
        void ShowNextTalk()
        {
            // Resetting the tick and clearing bStartCount stops Update from advancing again until
            // this new line has finished typing.
            m_nTickCount = CTools.TickCount();
            bStartCount = false;
            //发送消息结束对话
           if(bNoClick&& null != m_aPhoneSellData && null != m_aPhoneSellData.arrTalkTxtId && nTalkIndex >= m_aPhoneSellData.arrTalkTxtId.Length)
           {
               // The end test runs before any bubble changes, so the last line stays on screen
               // while the buy panel is raised. With two text ids, Setup shows index 0 and leaves
               // nTalkIndex at 1, the next call shows index 1 and leaves 2, and the call after
               // that ends the talk.
               bIsFinished = true;
               IsFinished();
               return;
           }
            //关闭所有气泡点击区域
            if (null != m_traRoleCanClick)
            {
                m_traRoleCanClick.gameObject.SetActive(false);
            }
            if (null != m_traNpcCanClick)
            {
                m_traNpcCanClick.gameObject.SetActive(false);
            }

            if (null != m_traNpcBubble)
            {
                m_traNpcBubble.gameObject.SetActive(true);
            }

            TxtData itemTemplateData;
            // An id missing from the text table leaves the previous line's text in the label, but
            // the index still advances.
            if (null != m_aPhoneSellData && null != m_aPhoneSellData.arrTalkTxtId
                && nTalkIndex < m_aPhoneSellData.arrTalkTxtId.Length
                && AData<TxtData>.Dict.TryGetValue(m_aPhoneSellData.arrTalkTxtId[nTalkIndex], out itemTemplateData))
            {
                m_uiLabelNpcTalkContent.text = itemTemplateData.Txt;
            }
            // The bubble has to be resized before the click area is placed, because that position
            // is read from the new background height.
            TalkNpcAnchor();
            m_writeEffectNpc.ResetToBeginning();
            // Clearing before adding keeps exactly one OnNPCTalkFinished handler per line.
            m_writeEffectNpc.onFinished.Clear();
            EventDelegate.Add(m_writeEffectNpc.onFinished, OnNPCTalkFinished);


            if (null != m_traNpcCanClick)
            {
                m_traNpcCanClick.gameObject.SetActive(true);
                // Puts the click area just below the bubble: a background 80 high places it at y =
                // -80.
                m_traNpcCanClick.transform.localPosition = new Vector3(m_traNpcCanClick.transform.localPosition.x, -m_traNpcTalkBg.height);

            }
            nTalkIndex++;
            // Cleared here, so only a tap or the timer, which set it again, can end the
            // conversation.
            bNoClick = false;

        }

        bool bNoClick;
        int nTalkIndex = 0;
        CNewPhoneSellGiftData m_aPhoneSellData;
        NpcData m_aNpcData;
        /// <summary>
        /// npc说话动态结束
        /// </summary>
        void OnNPCTalkFinished()
        {
            // Opens the three-second auto-advance window that Update measures.
            bStartCount = true;
            m_nTickCount = CTools.TickCount();
        }
        /// <summary>
        /// 设置
        /// </summary>
        public void Setup(CNewPhoneSellGiftData aPhoneSellData)
        {
            // Resetting the index makes a reopened panel start the conversation from the first
            // line.
            bStartCount = false;
            nTalkIndex = 0;
            
            //刷新时间
            m_nTickCount = CTools.TickCount();
            if (null != aPhoneSellData)
            {
                m_aPhoneSellData = aPhoneSellData;
                int nNpcId = aPhoneSellData.nNpcId;
                NpcData itemTemplateData = null;

                // A missing NPC entry leaves the icon, favor and name as they were, but the talk
                // still plays.
                AData<NpcData>.Dict.TryGetValue(nNpcId, out itemTemplateData);
                if (null != itemTemplateData)
                {
                    m_aNpcData = itemTemplateData;
                    if (null != m_uiSpriteNpcHeadIcon && null != itemTemplateData && null != itemTemplateData.npc_icon)
                    {
                        SetIcon(m_uiSpriteNpcHeadIcon, itemTemplateData.npc_icon);
                    }
                    if (null != m_uiLabelNpcFavor)
                    {
                        m_uiLabelNpcFavor.text = string.Empty;
                    }

                    if (null != m_uiLabelNpcName)
                    {
                        m_uiLabelNpcName.text = itemTemplateData.name;
                    }

                }
                if (null != m_uiRoleHeadIcon)
                {
                    // Looks up the role template by job id and picks the head icon for the
                    // player's sex. This relies on InitLogic having stored the logic.
                    SetIcon(m_uiRoleHeadIcon, AData<RoleBase>.Dict[m_uiPhoneSellGiftBoxLogic.MoudlePlay.RoleInfo.JobID].GetHeadIconBySex(m_uiPhoneSellGiftBoxLogic.MoudlePlay.RoleInfo.Sex));
                }
                if (null != m_uiLabelRoleName)
                {
                    m_uiLabelRoleName.text = m_uiPhoneSellGiftBoxLogic.MoudlePlay.RoleInfo.RoleName;
                }
                if (null != aPhoneSellData.arrTalkTxtId
                    && nTalkIndex < aPhoneSellData.arrTalkTxtId.Length)
                {
                    //展示npc说话
                    if (null != m_traNpcBubble)
                    {
                        m_traNpcBubble.gameObject.SetActive(true);
                    }
                    if (null != m_traRoleBubble)
                    {
                        // Only the NPC bubble carries the conversation, so the player's bubble is
                        // hidden at the start.
                        m_traRoleBubble.gameObject.SetActive(false);
                    }
                    if (null != m_traNpcCanClick)
                    {
                        m_traNpcCanClick.gameObject.SetActive(true);

                    }
                    TxtData txtData;
                    if (null != m_uiLabelNpcTalkContent && AData<TxtData>.Dict.TryGetValue(aPhoneSellData.arrTalkTxtId[nTalkIndex], out txtData))
                    {
                        m_uiLabelNpcTalkContent.text = txtData.Txt;
                    }

                    TalkNpcAnchor();
                    m_writeEffectNpc.ResetToBeginning();
                    m_writeEffectNpc.onFinished.Clear();
                    EventDelegate.Add(m_writeEffectNpc.onFinished, OnNPCTalkFinished);
                    if (null != m_traNpcCanClick)
                    {
                        m_traNpcCanClick.gameObject.SetActive(true);
                        m_traNpcCanClick.transform.localPosition = new Vector3(m_traNpcCanClick.transform.localPosition.x, -m_traNpcTalkBg.height);

                    }
                    // Moves past the first line, so the next ShowNextTalk shows the second one.
                    nTalkIndex++;
                }
                else
                {
                    // With no lines, the talk ends at once and EventShowBuyPanel fires during
                    // Setup itself.
                    bIsFinished = true;
                    //这里没有数据，直接跳转进入购买界面
                    IsFinished();
                }
            }
        }

        [SerializeField]
        public RenlabexUISprite m_traNpcTalkBg;
        [SerializeField]
        public RenlabexUISprite m_traRoleTalkBg;
        /// <summary>
        /// 气泡改变大小
        /// </summary>
        void TalkNpcAnchor()
        {
            if (null != m_traNpcTalkBg)
            {
                Bounds itemBounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiLabelNpcTalkContent.transform);
                // The background height is the label's measured height plus 20 pixels of padding:
                // text 60 high gives 80.
                m_traNpcTalkBg.height = (int)(itemBounds.size.y) + 20;
            }

        }
        //看界面结束没
        public delegate void DelegateShowBuyPanel();
        public DelegateShowBuyPanel EventShowBuyPanel;
        /// <summary>
        /// Raises EventShowBuyPanel only once bIsFinished is set, so an early call does nothing.
        /// </summary>
        public void IsFinished()
        {
            if (bIsFinished && null != EventShowBuyPanel)
            {
                EventShowBuyPanel.Invoke();
            }
        }

        public Transform m_traNpcCanClick;
        public Transform m_traRoleCanClick;
        bool bStartCount;
        /// <summary>
        /// Time stamp from CTools.TickCount. Update compares it against a 3000 difference for the
        /// three-second auto-advance.
        /// </summary>
        int m_nTickCount = 0;
    }
}
