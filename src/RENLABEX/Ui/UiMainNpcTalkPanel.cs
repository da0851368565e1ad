/*
 * Plays a scripted talk sequence inside a scrolling NGUI table. SetupAudioTalk appends talk
 * configs and lays out the existing item panels. ShowNpcTalk reveals one item, plays its voice
 * clip and schedules StartPlay on timer after that line's time; StartPlay reveals the next item
 * or, once every item is shown, calls ShowMainTaskAndTeam on the main window logic. Two cursors
 * advance together: nTaskTalkIndex over item panels and m_nStartIndex over configs. When the
 * summed heights of the shown items exceed the background sprite, ReturnHeightResult and
 * StartScroll move the vertical scroll bar on timer2. InitLogic must run first, because most paths
 * call into m_uiMainWndLogic.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using System.Security.Policy;

    using RENLABEX.Data;
    using RENLABEX.Game;

    using UnityEngine;

    /// <summary>
    /// UI主窗口_NPC对话面板
    /// </summary>
    public class UiMainNpcTalkPanel : NGUIPanelBase
    {
        /// <summary>对话table</summary>
        [SerializeField, Tooltip("对话table")]
        UITable m_uiTableTalk = null;

        /// <summary>对话scrollView</summary>
        [SerializeField, Tooltip("对话scrollView")]
        UIScrollView m_uiScrollViewTalk = null;

        /// <summary>任务bg</summary>
        [SerializeField, Tooltip("任务bg")]
        RenlabexUISprite m_uiSpriteBg = null;
        
        /// <summary>
        /// Owner that loads and removes item panels and plays audio; every path from StartPlay,
        /// SetupTalk and ShowNpcTalk's voice and Release with items dereferences it.
        /// </summary>
        UiMainWndLogic m_uiMainWndLogic = null;

        /// <summary>NPC对话组件</summary>
        private List<UiMainNpcTalkItemPanel> ltMainNpcTalkItemPanel = new List<UiMainNpcTalkItemPanel>();
        /// <summary>
        /// Index of the next item panel to reveal; reset to 0 only by Release.
        /// </summary>
        int nTaskTalkIndex = 0;

        /// <summary>
        /// timer schedules the next line; timer2 drives scroll steps, so stopping one never cancels
        /// the other.
        /// </summary>
        TimeCallBack.Timer timer = new TimeCallBack.Timer();
        TimeCallBack.Timer timer2 = new TimeCallBack.Timer();

        /// <summary>
        /// Grows with every SetupAudioTalk call through AddRange and is not cleared by Release.
        /// </summary>
        List<GuideTalkConfig> m_ltGuideTalkConfig = new List<GuideTalkConfig>();
        int m_nLastIndex = 0;

        /// <summary>
        /// Summed height of items 0 through the current index, rebuilt on each RemoveTalk call.
        /// </summary>
        int m_nHeight = 0;

        /// <summary>
        /// Index into m_ltGuideTalkConfig of the next line to play; Release does not reset it.
        /// </summary>
        int m_nStartIndex = 0;
        TaskTemplate m_aTaskData = null;

        CAudioHelper aHelper = null;
        
        ///<summary>移动速度</summary>
        float m_textScrollSpeed = 0.08f;
        /// <summary>
        /// Scroll duration and tick interval; their ratio gives the step count used in
        /// ReturnHeightResult.
        /// </summary>
        float m_fMaxTime = 0.5f;
        float timeindex = 0.05f;
        /// <summary>
        /// Scroll bar increment applied on each tick of the scroll delegate.
        /// </summary>
        float m_speed = 0;

        /// <summary>初始化</summary>
        public void InitLogic(UiMainWndLogic uiMainWndLogic)
        {
            // A null argument keeps whatever logic was stored before.
            this.Init();
            if (null != uiMainWndLogic)
            {
                m_uiMainWndLogic = uiMainWndLogic;
            }
        }

        /// <summary>启动播放</summary>
        void StartPlay(object iTarget)
        {
            // Stops the timer that invoked this method so a stale schedule cannot fire again.
            TimeCallBack.StopAllSelf(timer);

            if (null != m_uiMainWndLogic && null != ltMainNpcTalkItemPanel && ltMainNpcTalkItemPanel.Count > 0)
            {
                if (nTaskTalkIndex < ltMainNpcTalkItemPanel.Count)
                {
                    ltMainNpcTalkItemPanel[nTaskTalkIndex].gameObject.SetActive(true);
                    ShowNpcTalk(m_nStartIndex);
                }
                else
                {
                    // Reached when nTaskTalkIndex has passed the last panel, ending the sequence.
                    m_uiMainWndLogic.ShowMainTaskAndTeam();
                }
            }
        }

        /// <summary>
        /// Loads an item under the talk table and fills it as the player's line or as an NPC line;
        /// it is added to the list only when the component exists and m_aTaskData is already set.
        /// </summary>
        void SetupTalk(bool bisSelf, GuideTalkConfig[] ltGuideTalkConfig, string strPath, int nIndex)
        {
            UiMainNpcTalkItemPanel aPanel = null;

            GameObject panel = m_uiMainWndLogic.AddPanelWithPathAndLoacalData(strPath, m_uiTableTalk.transform);
            if (null != panel)
            {
                aPanel = panel.GetComponent<UiMainNpcTalkItemPanel>();
                if (null != aPanel && null != m_aTaskData)
                {
                    if (bisSelf)
                    {
                        aPanel.SetupRole(ltGuideTalkConfig[nIndex].textTxt);
                    }
                    else
                    {
                        aPanel.SetupNpc(m_aTaskData, ltGuideTalkConfig[nIndex].textTxt, ltGuideTalkConfig[nIndex].npcId);
                    }

                    ltMainNpcTalkItemPanel.Add(aPanel);
                }
            }
        }

        /// <summary>语音播放广播</summary>
        public void SetupAudioTalk(TaskTemplate aTaskData, GuideTalkConfig[] ltGuideTalkConfig, bool bIsRun = true)
        {
            if (null != aTaskData && null != ltGuideTalkConfig && ltGuideTalkConfig.Length > 0)
            {
                m_aTaskData = aTaskData;

                if (null == m_ltGuideTalkConfig)
                {
                    m_ltGuideTalkConfig = new List<GuideTalkConfig>();
                }
                // Configs are appended, so m_nStartIndex keeps counting across batches.
                m_ltGuideTalkConfig.AddRange(ltGuideTalkConfig);

                StopVoice();

                if (null != ltGuideTalkConfig && ltGuideTalkConfig.Length > 0)
                {
                    if (null != ltMainNpcTalkItemPanel && ltMainNpcTalkItemPanel.Count > 0)
                    {
                        // Every item is activated before Reposition and ResetPosition so the
                        // layout covers them all, then items after nTaskTalkIndex are hidden
                        // again; with nTaskTalkIndex 2, items 0 to 2 stay visible and 3 onward are
                        // hidden.
                        for (int k = 0; k < ltMainNpcTalkItemPanel.Count; k++)
                        {
                            ltMainNpcTalkItemPanel[k].gameObject.SetActive(true);
                        }

                        if (null != m_uiTableTalk)
                        {
                            m_uiTableTalk.Reposition();
                        }

                        if (null != m_uiScrollViewTalk)
                        {
                            m_uiScrollViewTalk.ResetPosition();
                        }

                        for (int k = 0; k < ltMainNpcTalkItemPanel.Count; k++)
                        {
                            if (k > nTaskTalkIndex)
                            {
                                ltMainNpcTalkItemPanel[k].gameObject.SetActive(false);
                            }
                            else
                            {
                                ltMainNpcTalkItemPanel[k].gameObject.SetActive(true);
                            }
                        }
                    }

                    // ShowNextTalk passes false, so a batch can be appended and laid out without
                    // starting playback.
                    if (bIsRun)
                    {
                        ///播放
                        ShowNpcTalk(m_nStartIndex);
                    }
                }
            }
        }

        /// <summary>播放触发对话框</summary>
        void ShowNpcTalk(int nIndex)
        {
            // Checks the height of the current item, and possibly scrolls, before revealing it and
            // advancing both cursors.
            if (null != ltMainNpcTalkItemPanel && ltMainNpcTalkItemPanel.Count > 0 && nTaskTalkIndex < ltMainNpcTalkItemPanel.Count)
            {
                //1.
                RemoveTalk(nTaskTalkIndex);

                //2.
                ltMainNpcTalkItemPanel[nTaskTalkIndex].gameObject.SetActive(true);
                nTaskTalkIndex++;
                m_nLastIndex++;

                // Callers here always pass m_nStartIndex as nIndex, so this bound also keeps
                // nIndex in range.
                if (null != m_ltGuideTalkConfig && m_ltGuideTalkConfig.Count > 0 && m_nStartIndex < m_ltGuideTalkConfig.Count)
                {
                    int nAudioId = m_ltGuideTalkConfig[nIndex].audioId;
                    // An audio id of 0 means the line plays with no voice, and the previous clip
                    // keeps playing.
                    if (nAudioId != 0)
                    {
                        StopVoice();
                        aHelper = m_uiMainWndLogic.MoudlePlay.Master.AudioPlay.Play(nAudioId, CLogicAudioPlay.AudioType.EAT_Voice);
                    }

                    ///播放任务下一句话。
                    TimeCallBack.BeginForNormalCallBack(timer, m_ltGuideTalkConfig[nIndex].time, StartPlay);

                    // Advanced after scheduling, so StartPlay receives the index of the following
                    // line.
                    m_nStartIndex++;
                }
            }
        }

        /// <summary>
        /// Destroys the current clip handle and clears it, so repeat calls are harmless.
        /// </summary>
        void StopVoice()
        {
            if (null != aHelper)
            {
                aHelper.Destory();
                aHelper = null;
            }
        }

        public void RemoveTalk(int nIndex)
        {
            if (null != m_uiSpriteBg)
            {
                m_nHeight = 0;
                // Both branches give the same sum; for index 2 with heights 100, 80 and 60,
                // m_nHeight is 240.
                if (nIndex == 0)
                {
                    m_nHeight += ltMainNpcTalkItemPanel[nIndex].nHeight;
                }
                else
                {
                    for (int i = 0; i <= nIndex; i++)
                    {
                        m_nHeight += ltMainNpcTalkItemPanel[i].nHeight;
                    }
                }

                // Scrolls only when the shown content is taller than the background sprite.
                if (m_uiSpriteBg.height < m_nHeight)
                {
                    ReturnHeightResult(nIndex, m_nHeight);
                }
            }
        }

        void ReturnHeightResult(int nindex, int height)
        {
            TimeCallBack.StopAllSelf(timer2);

            ///原始
            float dsp = m_uiScrollViewTalk.verticalScrollBar.value;
            // With height 400, current item 100 and scroll value 0.5: 300 above the item,
            // topheight 150, bossheight 1 - 150/400 = 0.625, so m_speed = 0.525 / 10 = 0.0525.
            int dscspaceheight = height - ltMainNpcTalkItemPanel[nindex].nHeight;
            float topheight = dsp * dscspaceheight;
            float bossheight = 1 - topheight / height;

            float addMaxSpeed = m_fMaxTime / timeindex;

            if (bossheight > 0.1f)
            {
                // Speed is recomputed for each overflowing line; the share above 0.1 is spread
                // over m_fMaxTime / timeindex steps (0.5 / 0.05 = 10).
                m_speed = (bossheight - 0.1f) / addMaxSpeed;

                StartScroll();
            }
        }

        void StartScroll()
        {
            // Each run adds m_speed to the scroll bar, snapping to 1 and stopping timer2 once
            // within 0.01 of the bottom.
            TimeCallBack.DelegateNormalCallBack aDelegate = obj =>
                {
                    m_uiScrollViewTalk.verticalScrollBar.value += m_speed;
                    if (1- m_uiScrollViewTalk.verticalScrollBar.value < 0.01f)
                    {
                        m_uiScrollViewTalk.verticalScrollBar.value = 1;
                        TimeCallBack.StopAllSelf(timer2);
                    }
                };

            TimeCallBack.BeginForNormalCallBack(timer2, timeindex, aDelegate, TimeCallBack.E_Style.E_Style_Once);
        }

        public void ShowNextTalk(TaskTemplate aTaskData, GuideTalkConfig[] ltGuideConfig)
        {
            // A null task is ignored; a null or empty config array is ignored inside
            // SetupAudioTalk.
            if (null != aTaskData)
            {
                SetupAudioTalk(aTaskData, ltGuideConfig, false);
            }
        }

        /// <summary>释放</summary>
        public override void Release()
        {
            // Items are handed back to the main window logic before the list is cleared, then both
            // timers and the voice are stopped.
            if (null != ltMainNpcTalkItemPanel && ltMainNpcTalkItemPanel.Count > 0)
            {
                for (int i = 0; i < ltMainNpcTalkItemPanel.Count; i++)
                {
                    m_uiMainWndLogic.RemovePanel(ltMainNpcTalkItemPanel[i].gameObject);
                }

                ltMainNpcTalkItemPanel.Clear();
            }

            TimeCallBack.StopAllSelf(timer);
            TimeCallBack.StopAllSelf(timer2);

            m_aTaskData = null;

            nTaskTalkIndex = 0;
            m_nLastIndex = 0;

            StopVoice();

            base.Release();
        }
    }
}
