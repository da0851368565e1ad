/*
 * Serves as the shared notice layer. It loads the notice window and its area panels, then routes
 * each text notice by a two-character prefix to the chat, to EventShowNotice listeners, to chat
 * bubbles, to up to three message boxes or to the record-notice window. It also keeps three other
 * pieces of state. One is a queue of E-area lines cycled on a timer. Another is a path-keyed set
 * of effect instances parented to the window, each with an optional expiry timer. The last is a
 * pair of one-at-a-time queues for achievement and stamp popups, whose views report back through
 * EndAchievementFinish and EndStampFinsh. Close clears the message boxes and the achievement
 * queue, and ShowNotice reopens the window if it was closed.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    ///描述：用来处理UI的逻辑
    ///版本：1.0
    ///创建：2014年8月20日
    ///参见：无
    ///修改：无
    public class UiCommonNoticeLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Main window prefab, added as the EUi resource in Open; the other paths below are added
        /// there as EPanel resources.
        /// </summary>
        public static string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonNoticeWindow/ui_commonNoticeWindow.prefab";
        public static string const_StrNoticeAAreaPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonNoticeWindow/commonNoticeWindow_AArea_normalModel.prefab";
        public static string const_StrNoticeBAreaPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonNoticeWindow/commonNoticeWindow_BArea_operateModel.prefab";
        public static string const_StrNoticeSMAreaPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonNoticeWindow/commonNoticeWindow_SMAear_systyeNoticeMode.prefab";
        public static string const_StrNoticeFAreaPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonNoticeWindow/commonNoticeWindow_BArea_itemtips.prefab";
        public static string const_StrAchievementFinish = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_MainTipsWindow/ui_Achievement_AchievementTipsWindow.prefab";
        public static string const_StrStampFinish = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_MainTipsWindow/ui_Achievement_PhilatelyTipsWindow.prefab";
        public UiCommonNoticeLogic(RENLABEX.Game.CGameMaster aGameMaster)
        {
            m_aGameMaster = aGameMaster;
        }

        public RENLABEX.Game.CGameMaster GameMaster { get { return m_aGameMaster; } }

        /// <summary>
        /// Raised by GetShowNoticetype for each routed notice other than C-area, D-area and record
        /// notices, with the stripped text, the target area and the overlapping flag.
        /// </summary>
        public delegate void DelegateShowNotice(string strNotice, E_NoticePosition type, bool overlapping);
        public DelegateShowNotice EventShowNotice;

        //Notice类型描述
        public enum E_NoticePosition
        {
            /// <summary>
            /// The numbered prefixes in GetShowNoticetype map onto these values, except that "#4"
            /// and "#9" both go to FArea and no prefix selects BArea.
            /// </summary>
            SArea = 1,		//S区
            MArea = 2,		//M区
            AArea = 3,		//A区
            BArea = 4,		//B区
            CArea = 5,		//C区
            DArea = 6,		//D区
            EArea = 7,		//E区
            FArea = 8,		//F区
            /// <summary>
            /// These aliases share the numeric values of the names they point to, so S_AreaSm
            /// equals SArea, M_AreaSm equals MArea and E_Area equals EArea.
            /// </summary>
            S_AreaSm = SArea,
            M_AreaSm = MArea,
            E_Area = EArea,
        }


        public override void Open()
        {
            // A window that is already showing is closed first, so base.Open always starts from a
            // closed state with the resource list below.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_StrUiPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrNoticeAAreaPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrNoticeBAreaPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrNoticeSMAreaPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrNoticeFAreaPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrStampFinish, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrAchievementFinish, TUiResourceType.EPanel, false);
            base.Open();
        }

        //隐藏SM区，因为摇色子面板会挡住
        public delegate void DelegateHideSMArea(bool HideKey);
        public DelegateHideSMArea EventHideSMArea;

        /// <summary>
        /// Open message boxes for D-area notices, oldest first. GetShowNoticetype caps the list at
        /// three and recreates it after Close has set it to null.
        /// </summary>
        private List<UiMessageBoxLogic> m_ltDAreaLogic = new List<UiMessageBoxLogic>();

        public override void Close()
        {
            if (null != m_ltDAreaLogic)
            {
                // Walks backwards because DisposeDAreaLogic removes each box from this same list;
                // a forward loop would skip every other entry.
                for (int index = m_ltDAreaLogic.Count - 1; index >= 0; --index)
                {
                    DisposeDAreaLogic(m_ltDAreaLogic[index]);
                }

                m_ltDAreaLogic.Clear();
                m_ltDAreaLogic = null;
            }

            if (null != m_ltAchievement)
            {
                m_ltAchievement.Clear();
            }
            // Resetting the count lets the next ShowAchievementFinshing show its popup at once
            // instead of queuing behind popups that closed with the window.
            m_nShowAchievementCount = 0;
            base.Close();
        }

        public void ShowNotice(int nNoticeStrId, int spriteId = 0, bool boverlapping = true, bool bIsGuide = false)
        {
            // When bIsGuide differs from the current mode, the flag is stored and ResetGroup and
            // RefreshVisible run so that GetUIGroup's new value takes effect. A later call with
            // the default false leaves guide mode again. The text id is then resolved and passed
            // to the string overload.
            if (bIsGuide != m_bIsGuide)
            {
                m_bIsGuide = bIsGuide;
                ResetGroup();
                RefreshVisible();
            }

            ShowNotice(CTools.GetTextByStrID(nNoticeStrId), spriteId, boverlapping);
        }

        private RENLABEX.Game.CGameMaster m_aGameMaster;
        /// <summary>
        /// 展示提示
        /// </summary>
        /// <param name="strNotice"></param>
        public void ShowNotice(string strNotice, int spriteId = 0, bool boverlapping = true, bool IsMiniChatKey = false)
        {
            // A closed window is reopened before routing, so the notice always has a window to
            // appear in.
            if (!IsShowing)
            {
                Debug.Log("提示界面被非正常关闭");
                Open();
            }
            GetShowNoticetype(strNotice, spriteId, boverlapping, IsMiniChatKey);

        }
        /// <summary>
        /// Routes a notice by its first two characters: "#1" S, "#2" M, "#3" A, "#5" C, "#6" D,
        /// "#7" E, "#4"/"#9" F, "#A" record notice. A "#s[id]" sound header goes to F without the
        /// header; any other prefix falls through to F with the whole text kept, prefix included.
        /// </summary>
        private void GetShowNoticetype(string strNotice, int spriteId = 0, bool boverlapping = true, bool IsMiniChatKey = false)
        {

            // Null or empty text is dropped silently, and so is text shorter than two characters,
            // because routing needs a two-character prefix.
            if (string.IsNullOrEmpty(strNotice))
            {
                return;
            }

            // F is the fallback area: the sound header and any prefix without its own branch leave
            // this value unchanged.
            E_NoticePosition type = E_NoticePosition.FArea;
            bool IsDAreaNotice = false;
            bool IsCAreaNotice = false;
            if (strNotice.Length < 2)
            {
                return;
            }

            string strIsIntonation = strNotice.Substring(0, 2);
            if (string.IsNullOrEmpty(strIsIntonation))
            {
                return;
            }

            // Marks where the visible text starts. The value 2 skips the prefix, and the sound
            // branch moves it past the closing bracket.
            int indexPosBeginValue = 2;

            // "#s[12]hello" plays sound 12 and leaves "hello". The sound prefix matches no area
            // branch below, so a sound notice goes to F with the text after the header.
            // A non-numeric id makes int.Parse throw.
            if (string.Compare(strNotice.Substring(0, 2), "#s", StringComparison.Ordinal) == 0)
            {
                int nResultBegin = strNotice.IndexOf("[", 2);
                int nResultEnd = strNotice.IndexOf("]", 2);
                int nCount = 0;
                // If either bracket is missing, no sound plays and only "#s" is cut, so "#shello"
                // shows as "hello".
                if (nResultBegin != -1 && nResultEnd != -1)
                {
                    nResultBegin += 1;
                    nCount = nResultEnd - nResultBegin;
                    if (nCount > 0)
                    {
                        int nSoundID = int.Parse(strNotice.Substring(nResultBegin, nCount));
                        m_aGameMaster.AudioPlay.Play(nSoundID, CLogicAudioPlay.AudioType.Effect);
                    }
                    indexPosBeginValue = nResultEnd + 1;
                }
                strNotice = strNotice.Substring(indexPosBeginValue);
                boverlapping = false;
            }


            if (string.Compare(strIsIntonation, "#1", StringComparison.Ordinal) == 0)
            {
                strNotice = strNotice.Substring(indexPosBeginValue);
                type = E_NoticePosition.SArea;
                boverlapping = false;

            }
            else if (string.Compare(strIsIntonation, "#2", StringComparison.Ordinal) == 0)
            {
                strNotice = strNotice.Substring(indexPosBeginValue);
                type = E_NoticePosition.MArea;
                boverlapping = false;
            }
            else if (string.Compare(strIsIntonation, "#3", StringComparison.Ordinal) == 0)
            {
                //主聊天

                strNotice = strNotice.Substring(indexPosBeginValue);
                type = E_NoticePosition.AArea;
                boverlapping = false;
            }
            else if (string.Compare(strIsIntonation, "#5", StringComparison.Ordinal) == 0)
            {
                //主场景3DP

                IsCAreaNotice = true;
                strNotice = strNotice.Substring(indexPosBeginValue);
                type = E_NoticePosition.CArea;
                boverlapping = false;
            }
            else if (string.Compare(strIsIntonation, "#6", StringComparison.Ordinal) == 0)
            {
                //D区

                IsDAreaNotice = true;
                strNotice = strNotice.Substring(indexPosBeginValue);
                type = E_NoticePosition.DArea;
                boverlapping = false;
            }
            else if (string.Compare(strIsIntonation, "#7", StringComparison.Ordinal) == 0)
            {   //E区
               
                strNotice = strNotice.Substring(indexPosBeginValue);
                type = E_NoticePosition.EArea;

                // E-area lines are also queued for ShowEAreaNotice. A text that is already queued
                // is not added twice, but the notice is still sent to chat and to EventShowNotice.
                if (!IsExistByStr(strNotice))
                {
                    ltStrNotice.Add(strNotice);
                }

                boverlapping = false;
            }
            else if (string.Compare(strIsIntonation, "#9", StringComparison.Ordinal) == 0 || string.Compare(strIsIntonation, "#4", StringComparison.Ordinal) == 0)
            {

                // F keeps the caller's overlapping flag, unlike every other area branch, which
                // forces it to false.
                strNotice = strNotice.Substring(indexPosBeginValue);
                type = E_NoticePosition.FArea;
            }
            else if (string.Compare(strIsIntonation, "#A", StringComparison.Ordinal) == 0 && m_aGameMaster.MoudlePlay != null)
            {
                RecordNoticeClass aRecordNotice = new RecordNoticeClass();
                aRecordNotice.m_RecordNotice = RecordNotice.Message;
                aRecordNotice.m_strContent = strNotice.Substring(indexPosBeginValue);
                m_aGameMaster.MoudlePlay.InstanceRecordNoticeLogic.Open(aRecordNotice);

                return;
            }

            if (m_aGameMaster != null)
            {
                // Every notice that reaches this point is sent to chat with its sprite id,
                // whatever its area, before the area-specific display below.
                m_aGameMaster.SendMessageToChat(type, strNotice, spriteId, IsMiniChatKey);
                // C and D notices are shown by the bubble and the message boxes below instead of
                // through EventShowNotice.
                if (!IsDAreaNotice && !IsCAreaNotice)
                {
                    if (EventShowNotice != null)
                    {
                        EventShowNotice(strNotice, type, boverlapping);
                    }
                }

                if (IsCAreaNotice)
                {//显示在人物头上的聊天文字泡    
                    // MoudlePlay is checked for null here, as in the "#A" branch.
                    if (null != m_aGameMaster.MoudlePlay && null != m_aGameMaster.MoudlePlay.EventChatBubble)
                    {
                        m_aGameMaster.MoudlePlay.EventChatBubble(strNotice, spriteId);
                    }
                }
                else if (IsDAreaNotice)
                {//目前在DAreaUI中的文字对话框
                    if (null == m_ltDAreaLogic)
                    {
                        m_ltDAreaLogic = new List<UiMessageBoxLogic>();
                    }

                    if (null != m_ltDAreaLogic)
                    {
                        // At most three boxes stay open. With three already open, the oldest is
                        // closed and removed before the new one is added.
                        if (m_ltDAreaLogic.Count >= 3)
                        {
                            DisposeDAreaLogic(m_ltDAreaLogic[0]);
                        }

                        UiMessageBoxLogic aLogic = new UiMessageBoxLogic();
                        // Each D notice gets its own single-button box, tracked in the list so
                        // that Close can close it later.
                        aLogic.OpenSingleBtnBox(strNotice, CTools.GetTextByStrID(90096057));
                        m_ltDAreaLogic.Add(aLogic);
                    }
                }
            }
        }

        public void ShowEAreaNotice()
        {
            // With exactly one queued line, that line is announced here. The timer then runs for 2
            // per queued line (three lines give 6) and calls ShowNextNotice. With an empty queue,
            // nothing is announced and the duration is 0.
            if (ltStrNotice.Count == 1)
            {
                if (EventEAreaNoticeChange != null)
                {
                    EventEAreaNoticeChange(ltStrNotice[0]);
                }
            }
            float Duration = ltStrNotice.Count * 2;
            TimeCallBack.BeginForNormalCallBack(m_EAreatimer, Duration, ShowNextNotice, TimeCallBack.E_Style.E_Style_Once);
        }

        /// <summary>
        /// Queue of distinct E-area lines whose head is the line being announced. GetShowNoticetype
        /// fills it and ShowNextNotice consumes it.
        /// </summary>
        public List<string> ltStrNotice = new List<string>();
        TimeCallBack.Timer m_EAreatimer = new TimeCallBack.Timer();
        public delegate void DelegateEAreaNoticeChange(string strNotice);
        public DelegateEAreaNoticeChange EventEAreaNoticeChange;

        /// <summary>
        /// Uses string equality, so queue entries are unique by content.
        /// </summary>
        private bool IsExistByStr(string strNotice)
        {
            if (null != ltStrNotice)
            {
                for (int i = 0; i < ltStrNotice.Count; i++)
                {
                    if (ltStrNotice[i] == strNotice)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void ShowNextNotice(System.Object iTarget)
        {
            // Timer callback for m_EAreatimer; the target argument is not used. It drops the head
            // line, then announces the new head, or announces null and stops the timer once the
            // queue is empty.
            if (null != ltStrNotice && ltStrNotice.Count > 0)
            {
                // Remove by value takes the first equal entry, which is the head because entries
                // are unique.
                ltStrNotice.Remove(ltStrNotice[0]);
            }

            if (ltStrNotice.Count != 0)
            {
                if (EventEAreaNoticeChange != null)
                {
                    EventEAreaNoticeChange(ltStrNotice[0]);
                }
            }
            else
            {
                if (EventEAreaNoticeChange != null)
                {
                    EventEAreaNoticeChange(null);
                }
                TimeCallBack.StopAllSelf(m_EAreatimer);
            }
        }

        private void DisposeDAreaLogic(UiMessageBoxLogic dArealogic)
        {
            // The box is closed before it is removed from m_ltDAreaLogic, and a box that is not in
            // the list is still closed.
            dArealogic.Close();

            int index = m_ltDAreaLogic.IndexOf(dArealogic);
            if (index >= 0)
            {
                m_ltDAreaLogic.RemoveAt(index);
            }

        }

        /// <summary>
        /// Holds one effect per asset path. The entry is added before loading starts and later
        /// holds the spawned instance and its expiry timer.
        /// </summary>
        private Dictionary<string, CEffectObject> m_dictEffectObjectList = new Dictionary<string, CEffectObject>();

        public void PlayEffect(int nEffectDataId, float PlayTime, Vector3 localPosition = default(Vector3))
        {
            // The asset path is looked up by effect data id, and an unknown id does nothing. A
            // PlayTime above zero removes the effect after that time; zero or less keeps it until
            // it is removed by path or id.
            Data.SourceData aDataInfo = null;
            Data.SourceData.Dict.TryGetValue(nEffectDataId, out aDataInfo);
            if (null != aDataInfo)
            {
                AddEffectHelper(aDataInfo.SourcePath, localPosition, PlayTime);
               
            }
        }

        public void PlayEffect(string path, float PlayTime, Vector3 localPosition = default(Vector3))
        {
            AddEffectHelper(path, localPosition, PlayTime);
        }




        public void AddEffect(int nEffectDataId, Vector3 localPosition)
        {
            Data.SourceData aDataInfo = null;
            Data.SourceData.Dict.TryGetValue(nEffectDataId, out aDataInfo);
            if (null != aDataInfo)
            {
                // A PlayTime of -1 sets no expiry timer, so the effect stays until
                // RemoveEffectHelperListByID or RemoveEffectHelperListByStrEffectPath removes it.
                AddEffectHelper(aDataInfo.SourcePath, localPosition, -1);
            }
        }

        /// <summary>
        /// This also stops the effect's timer so it cannot fire later for a removed entry.
        /// </summary>
        public void RemoveEffectHelperListByStrEffectPath(string strEffectPath)
        {
            if (string.IsNullOrEmpty(strEffectPath))
            {
                return;
            }
            if (m_dictEffectObjectList.ContainsKey(strEffectPath))
            {
                CEffectObject aEffect = m_dictEffectObjectList[strEffectPath];
                if (null != aEffect)
                {//释放特效
                    // The instance is released to the pool only while the pool still lists it as
                    // spawned; the dictionary entry is removed either way.
                    if (null != aEffect.m_aObject && LiteCommon.PoolFactory.PoolEffect.IsSpawned(aEffect.m_aObject.transform))
                    {
                        Engine.ResourceManager.Instance.ReleasePooled(Engine.ResourceManager.E_ResourceTag.Effect, aEffect.m_aObject.transform);
                        Engine.ResourceManager.Instance.ReleaseResource(strEffectPath);
                    }

                    if (null != aEffect.m_aTimeCallBack)
                    {//终止定时器
                        TimeCallBack.Stop(aEffect.m_aTimeCallBack);
                    }
                }
                m_dictEffectObjectList.Remove(strEffectPath);
            }
        }

        public void RemoveEffectHelperListByID(int nEffectDataId)
        {
            // Performs the same release as the path overload, reached through the effect data id,
            // and also clears m_aObject on the entry; an unknown id does nothing.
            Data.SourceData aDataInfo = null;
            Data.SourceData.Dict.TryGetValue(nEffectDataId, out aDataInfo);
            if (null != aDataInfo)
            {
                if (m_dictEffectObjectList.ContainsKey(aDataInfo.SourcePath))
                {
                    CEffectObject aEffect = m_dictEffectObjectList[aDataInfo.SourcePath];
                    if (null != aEffect && null != aEffect.m_aObject && LiteCommon.PoolFactory.PoolEffect.IsSpawned(aEffect.m_aObject.transform))
                    {
                        Engine.ResourceManager.Instance.ReleasePooled(Engine.ResourceManager.E_ResourceTag.Effect, aEffect.m_aObject.transform);
                        Engine.ResourceManager.Instance.ReleaseResource(aDataInfo.SourcePath);
                        aEffect.m_aObject = null;
                    }
                    if (null != aEffect && null != aEffect.m_aTimeCallBack)
                    {
                        TimeCallBack.Stop(aEffect.m_aTimeCallBack);
                    }
                    m_dictEffectObjectList.Remove(aDataInfo.SourcePath);
                }
            }
        }
        private void OnRmEffectHelper(System.Object obj)
        {
            // Expiry callback for the timer started in AddEffectHelper, where obj is the asset
            // path given to that timer. The timer was started as one-shot and is not stopped here.
            string strEffectPath = (string)obj;
            if (m_dictEffectObjectList.ContainsKey(strEffectPath))
            {
                CEffectObject aEffect = m_dictEffectObjectList[strEffectPath];
                if (null != aEffect && null != aEffect.m_aObject && LiteCommon.PoolFactory.PoolEffect.IsSpawned(aEffect.m_aObject.transform))
                {
                    Engine.ResourceManager.Instance.ReleasePooled(Engine.ResourceManager.E_ResourceTag.Effect, aEffect.m_aObject.transform);
                    Engine.ResourceManager.Instance.ReleaseResource(strEffectPath);
                }
                m_dictEffectObjectList.Remove(strEffectPath);
            }
        }

        private void AddEffectHelper(string strEffectPath, Vector3 localPosition = new Vector3(), float PlayTime = -1)
        {
            if (string.IsNullOrEmpty(strEffectPath))
            {
                return;
            }

            // A request for a path that is already tracked never loads a second instance; it can
            // only lengthen that instance's timer.
            if (m_dictEffectObjectList.ContainsKey(strEffectPath))
            {//怕写错，判断
                if (m_dictEffectObjectList[strEffectPath] != null)
                {
                    if (m_dictEffectObjectList[strEffectPath].m_aTimeCallBack != null)
                    {
                        // A PlayTime above fSurplus replaces fDuration; for example, fSurplus 1.5
                        // with PlayTime 3 sets fDuration to 3. A shorter or negative PlayTime
                        // changes nothing, and an entry still loading has no timer yet, so it
                        // ignores the new time.
                        if (PlayTime > m_dictEffectObjectList[strEffectPath].m_aTimeCallBack.fSurplus)
                        {
                            m_dictEffectObjectList[strEffectPath].m_aTimeCallBack.fDuration = PlayTime;
                        }
                    }
                }
            }
            else
            {
                CEffectObject aCEffectObject = new CEffectObject();
                // The entry is added before LoadResource, so that calls made during loading find
                // it and the callback can detect a removal made while loading.
                m_dictEffectObjectList.Add(strEffectPath, aCEffectObject);

                Engine.ResourceManager.DelegateResourceLoaded aDelegateEvent = delegate(string strResourcePath, UnityEngine.Object objResource)
                {
                    // If the window closed or the entry was removed while loading, the loaded
                    // asset is unloaded and nothing is spawned.
                    if (!IsShowing || !m_dictEffectObjectList.ContainsKey(strResourcePath))
                    {
                        m_dictEffectObjectList.Remove(strResourcePath);
                        Engine.ResourceManager.Instance.UnLoadResource(strResourcePath);
						return;
					}
					
                    if (null != objResource)
                    {
                        if (null == objResource as GameObject)
                        {
                            m_dictEffectObjectList.Remove(strResourcePath);
                            Engine.ResourceManager.Instance.UnLoadResource(strResourcePath);
                            return;
                        }
                        else
                        {
                            // Takes an instance from the pool; if none comes back, the entry is
                            // dropped and the asset unloaded.
                            Transform aEffectNode = Engine.ResourceManager.Instance.GetPooled(strResourcePath, Engine.ResourceManager.E_ResourceTag.Effect);
                            if (null != aEffectNode)
                            {
                                // The instance is parented to the designer object when one exists;
                                // otherwise its parent stays as GetPooled left it.
                                if (null != m_iDesigner)
                                {
                                    aEffectNode.parent = m_iDesigner.transform;
                                }

                                aEffectNode.localScale = Vector3.one;
                                aEffectNode.localPosition = localPosition;
                                aCEffectObject.m_aObject = aEffectNode.gameObject;

                                Engine.CEngineTools.ChangeLayer(aEffectNode, 5);
                                if (PlayTime > 0)
                                {
                                    // The path given to the timer is the argument that
                                    // OnRmEffectHelper receives when the timer fires.
                                    TimeCallBack.CNormalCallBackInfo aTimeCallBack = TimeCallBack.BeginForNormalCallBack(strResourcePath, PlayTime, OnRmEffectHelper, TimeCallBack.E_Style.E_Style_Once);
                                    aCEffectObject.m_aTimeCallBack = aTimeCallBack;
                                }
                            }
                            else
                            {
                                m_dictEffectObjectList.Remove(strResourcePath);
                                Engine.ResourceManager.Instance.UnLoadResource(strResourcePath);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // A null asset drops the entry without an unload call.
                        m_dictEffectObjectList.Remove(strResourcePath);
                    }
                };


                Engine.ResourceManager.Instance.LoadResource(strEffectPath, Engine.ResourceManager.E_ResourcePersistType.PersistSceneAutoRelease, aDelegateEvent);
            }

        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_RollMsg;
        }

        public delegate void DelegateShowAchievement(CAchievementBase model, int index);
        public DelegateShowAchievement EventShowAchievement;

        /// <summary>
        /// FIFO of achievement ids waiting for a free popup slot, created on first use in
        /// ShowAchievementFinshing.
        /// </summary>
        List<int> m_ltAchievement;
        /// <summary>
        /// 一个时间内最多允许弹的成就数量
        /// </summary>
        int m_nShowAchievementCount = 0;
        int m_fIndexTime = 0;
        /// <summary>
        /// Maximum number of popups showing at once. With a limit of 1, only a count of 0 passes
        /// the first clause in ShowAchievementFinshing, so the 100-tick clause matters only for a
        /// higher limit.
        /// </summary>
        int nMaxShowAchievement = 1;
        /// <summary>
        /// 显示成就完成弹出项
        /// </summary>
        /// <param name="id">成就id</param>
        public void ShowAchievementFinshing(int id)
        {

            if (null == m_ltAchievement)
            {
                m_ltAchievement = new List<int>();
            }
            // The popup shows at once when the count is below the limit and either nothing is
            // showing or the last immediate popup began under 100 ticks ago; otherwise the id is
            // queued for EndAchievementFinish.
            if (
                (m_nShowAchievementCount < nMaxShowAchievement)
                && (m_nShowAchievementCount == 0 || ((CTools.TickCount() - m_fIndexTime) < 100))
                )
            {
                m_fIndexTime = CTools.TickCount();
                PlayShowAchievement(id);
                // The count is raised after PlayShowAchievement, which lowers it when creation
                // fails. A failed create therefore goes from 0 to -1 and back to 0.
                ++m_nShowAchievementCount;
            }
            else
            {
                m_ltAchievement.Add(id);
            }
        }

        /// <summary>
        /// 结束成就完成的动画
        /// </summary>
        public void EndAchievementFinish()
        {

            // Called when a popup's animation ends, and queued ids are drained only once the count
            // reaches zero. Example: with count 1 and queue [7, 8], the count drops to 0, 7 is
            // shown, the loop stops at the limit and 8 stays queued.
            --m_nShowAchievementCount;
            if (m_nShowAchievementCount <= 0)
            {
                m_nShowAchievementCount = 0;
                int i = 0;
                for (; i < m_ltAchievement.Count; i++)
                {
                    if (m_nShowAchievementCount >= nMaxShowAchievement)
                    {
                        break;
                    }
                    PlayShowAchievement(m_ltAchievement[i]);
                    ++m_nShowAchievementCount;

                }
                // The count can be decreased by a failed PlayShowAchievement, so every id tried is
                // removed, not only those shown.
                m_ltAchievement.RemoveRange(0, i);
            }
        }

        private void PlayShowAchievement(int id)
        {
            // Needs GameMaster.MoudlePlay for LogicAchievement. The index passed to
            // EventShowAchievement is the count before the caller's increment, so the first popup
            // gets 0.
            CAchievementBase tempItem = AchievementPlant.CreateAchievement(id, GameMaster.MoudlePlay.LogicAchievement, true);
            if (null == tempItem)
            {
                LiteCommon.BLog.E("创建成就失败");
                --m_nShowAchievementCount;
                return;
            }
            if (null != EventShowAchievement)
            {
                EventShowAchievement(tempItem, m_nShowAchievementCount);
            }
        }

        public void OpenAchievementFinshPanel(CAchievementBase model)
        {
            // Opens the details for a popup's achievement, passing its finished flag; it does
            // nothing when MoudlePlay or LogicAchievement is missing.
            if (GameMaster.MoudlePlay != null && GameMaster.MoudlePlay.LogicAchievement != null)
            {
                GameMaster.MoudlePlay.LogicAchievement.OpenAchievementDetails(model, true, model.bFinish);
            }
        }

        /// <summary>
        /// Set through ShowNotice(int, ...); GetUIGroup returns -1 while this flag is true.
        /// </summary>
        public bool m_bIsGuide = false;
        public delegate void DelegatePlayStampFinsh(Stamp model);
        public DelegatePlayStampFinsh EventPlayStampFinsh;
        List<Stamp> m_ltStampParam;
        /// <summary>
        /// Stamp popup now playing. While it is null, PlayStampFinsh plays a stamp at once instead
        /// of queuing it.
        /// </summary>
        private Stamp m_nowPlay;
        public void PlayStampFinsh(Stamp model)
        {
            if (null == m_nowPlay)
            {
                m_nowPlay = model;
                if (null != EventPlayStampFinsh)
                {
                    EventPlayStampFinsh(m_nowPlay);
                }
            }
            else
            {
                if (null == m_ltStampParam)
                {
                    m_ltStampParam = new List<Stamp>();
                }
                m_ltStampParam.Add(model);
            }
        }

        public void EndStampFinsh()
        {
            // Because m_nowPlay is now null, the head of the queue plays directly instead of being
            // queued again, and is then removed from the queue.
            m_nowPlay = null;
            if (null != m_ltStampParam && m_ltStampParam.Count > 0)
            {
                PlayStampFinsh(m_ltStampParam[0]);
                m_ltStampParam.RemoveAt(0);
            }
        }


        //重写改变UI模式的方法
        public override int GetUIGroup()
        {
            // Guide mode returns -1 instead of a group; otherwise bit 0x20000000 is set on the
            // base group.
            if (m_bIsGuide)
            {
                return -1;
            }
            return 0x20000000 | base.GetUIGroup();
        }
    }


    /// <summary>
    /// Tracking record for one entry in m_dictEffectObjectList, holding the pooled instance once
    /// spawned and the expiry timer when PlayTime was positive.
    /// </summary>
    public class CEffectObject
    {
        public string m_strPath;
        public GameObject m_aObject;
        public TimeCallBack.CNormalCallBackInfo m_aTimeCallBack;
    }
}
