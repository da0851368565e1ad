/*
 * Runs a three-stage window for forming a sworn group, driven by a create model whose
 * SwornCreateType selects the stage. SetUp(MySwornModel) binds the buttons, hooks the model's
 * three callbacks and a red-point event on the logic, then calls UpdateCreateType.
 * UpdateCreateType shows at most one of the nested step views: Apply for invite and start,
 * EnsureSort for leader ordering and SetCustomtizedTitle for titles. It also restarts one shared
 * countdown, refreshes a reused list of player row panels, scrolls to a relevant row and updates
 * the stage markers. Each step loads a pooled effect under its own anchor, guarded by a key flag,
 * and Release undoes the bindings, effects and timer.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Expects its UiLogic to be a UiMyDragonTeamDetailsLogic; every action, row creation and
    /// player lookup goes through that logic.
    /// </summary>
    public class UiSwornCreatePanel : NGUIPanelBase
    {
        //Describe:
        //结义人员的挂点
        [Header("结义人员的挂点")]
        [SerializeField]
        [Tooltip("结义人员邀请时的Table挂点")]
        private UITable m_uiInviteSwornPlayerTable;
        /// <summary>
        /// Only repositioned in UpdateCreateRole; row panels are always parented under the invite
        /// table, never under this one.
        /// </summary>
        [SerializeField]
        [Tooltip("结义人员开始结义时的Table挂点")]
        private UITable m_uiSwornPlayerTable;
        /// <summary>
        /// Its UIPanel depth is set by SetUp(int), and GotoIndex moves its horizontal or vertical
        /// scroll bar to bring a row into view.
        /// </summary>
        [SerializeField]
        [Tooltip("结义人员的ScrollView")]
        private UIScrollView m_uiSwornPlayerScrollView;
        /// <summary>
        /// Used three ways: the minimum number of rows built in the Apply stage, the row count at
        /// or below which GotoIndex does not scroll, and, halved and rounded down, the centering
        /// offset in GotoIndex (5 gives 2).
        /// </summary>
        [SerializeField]
        [Tooltip("一页最多显示几个玩家")]
        int m_nOnePageMaxPlayer = 5;

        //Describe:
        //聊天
        [Header("按钮")]
        [SerializeField]
        [Tooltip("聊天的按钮")]
        GameObject m_uiChatBtn;
        /// <summary>
        /// Wired to onPress rather than onClick, so pressing starts a recording and releasing sends
        /// or cancels it in OnClickVoiceChatBtn.
        /// </summary>
        [SerializeField]
        [Tooltip("语音聊天的按钮")]
        GameObject m_uiVoiceChatBtn;
        /// <summary>
        /// Shown or hidden only by UpdateSwornCreateChatRedPoint, which the logic's red-point event
        /// calls.
        /// </summary>
        [Header("红点 聊天的红点")]
        [SerializeField]
        GameObject m_uiChatRedPointSwitch;

        //Describe:
        //结义的第一步
        [Header("结义步骤")]
        [SerializeField]
        [Tooltip("结义第一步")]
        SwornFirstStep m_uiSwornFirstStep;
        /// <summary>
        /// First stage view: invite and start buttons, a member-count label and a title effect.
        /// </summary>
        [Serializable]
        public class SwornFirstStep
        {
            [SerializeField]
            [Tooltip("显示开关")]
            GameObject uiSwitch;
            [SerializeField]
            [Tooltip("邀请队友")]
            UiSwornBtn uiInviteTeammate;
            [SerializeField]
            [Tooltip("开始结义")]
            UiSwornBtn uiStartSworn;
            [SerializeField]
            [Tooltip("结义人数的文本")]
            UILabel uiSwornRoleNumText;
            [SerializeField]
            [Tooltip("标题上闪的特效")]
            GameObject m_Effect;
            /// <summary>
            /// EffectKey stops LoadUiEffect from loading the effect again until RemoveUiEffect
            /// resets it; BLeader is kept so UpdateRoleNumText can keep the start button grey for
            /// non-leaders.
            /// </summary>
            bool EffectKey = false;
            bool BLeader = false;
            /// <summary>
            /// When bActive is false the view is only hidden, and its buttons and effect are left
            /// as they were. When active, the start button is grey if the player is not the leader
            /// or if bStartSwornGray is set. The panel sets that flag when fewer than two players
            /// are listed, so a leader alone gets a grey start button.
            /// </summary>
            public void SetUp(bool bActive, bool bLeader, UIEventListener.VoidDelegate _eventInvite = null, UIEventListener.VoidDelegate _StartSworn = null, bool bStartSwornGray = false)
            {
                CommonDesigner.SetObjectVisable(uiSwitch, bActive );
                BLeader = bLeader;
                if(bActive)
                {
                    if(uiInviteTeammate != null)
                    {
                        uiInviteTeammate.SetUp(true, _eventInvite);
                    }
                    if(uiStartSworn != null)
                    {
                        uiStartSworn.SetUp(true, _StartSworn,!bLeader || bStartSwornGray);
                    }
                    if (m_Effect != null)
                    {
                        // Loads the effect only if EffectKey is still false, so calling SetUp on
                        // each stage change does not stack copies under the anchor.
                        LoadUiEffect(91101126, m_Effect.transform,ref EffectKey);
                    }
                }
            }

            /// <summary>
            /// Only changes the grey look of the start button; its click handler stays bound.
            /// </summary>
            public void SetUpStartSwornGray(bool bStartSwornGray)
            {
                if (uiStartSworn != null)
                {
                    uiStartSworn.UpdateBtnGray(bStartSwornGray);
                }
            }

            /// <summary>
            /// Releases the start button and removes the effect, which also clears EffectKey so a
            /// later SetUp can load the effect again.
            /// </summary>
            public void Release()
            {
                if(uiStartSworn != null)
                {
                    uiStartSworn.Release();
                }
                if (m_Effect != null)
                {
                    RemoveUiEffect(91101126,m_Effect.transform, ref EffectKey);
                }
            }

            /// <summary>
            /// Sets the count text from a string template, then recomputes the start button's grey
            /// state and overrides the value SetUp chose. Example: a leader with 2 members gets an
            /// active button, while a leader with 1 member, or any non-leader, gets a grey one.
            /// </summary>
            public void UpdateRoleNumText(int nRoleNum)
            {
                if (uiSwornRoleNumText != null)
                {
                    uiSwornRoleNumText.text = CTools.GetTextByStrID(90095764 ,nRoleNum);
                }
                SetUpStartSwornGray(nRoleNum <= 1 || !BLeader);
            }

            /// <summary>
            /// Looks up the effect's source path in SourceData by id and does nothing if the id is
            /// missing. In that case LoadKey stays false, so a later call tries again. The callback
            /// takes an instance from the pool and attaches it to trans.
            /// </summary>
            public void LoadUiEffect(int EffectID,Transform trans, ref bool LoadKey)
            {
                if (LoadKey == false)
                {
                    if (AData<RENLABEX.Data.SourceData>.Dict.ContainsKey(EffectID))
                    {
                        RENLABEX.Engine.ResourceManager.DelegateResourceLoaded uiEffectName
                            = new RENLABEX.Engine.ResourceManager.DelegateResourceLoaded(
                            (strResourcePath, objResource) =>
                            {
                                if (objResource != null)
                                {
                                    // Takes a pooled instance under the Battle_Battle tag, then
                                    // reparents it under the anchor with unit scale and zero local
                                    // position, so it sits exactly on the anchor.
                                    Transform objInstance = RENLABEX.Engine.ResourceManager.Instance.GetPooled(strResourcePath, RENLABEX.Engine.ResourceManager.E_ResourceTag.Battle_Battle, Vector3.zero, Quaternion.identity);
                                    if (objInstance != null)
                                    {
                                        GameObject effectShow = objInstance.gameObject;
                                        effectShow.transform.parent = trans;
                                        effectShow.transform.localScale = Vector3.one;
                                        effectShow.transform.localPosition = Vector3.zero;
                                        effectShow.SetActive(true);
                                    }
                                }
                            }
                        );
                        // The key is set before LoadResource is called, so any further
                        // LoadUiEffect call with the same key returns at once, whether or not the
                        // load callback has run yet.
                        LoadKey = true;
                        RENLABEX.Engine.ResourceManager.Instance.LoadResource(AData<RENLABEX.Data.SourceData>.Dict[EffectID].SourcePath, RENLABEX.Engine.ResourceManager.E_ResourcePersistType.Scene, uiEffectName);
                    }
                }
            }

            /// <summary>
            /// Strips every child of trans, not only the effect: each child goes back to the pool,
            /// is detached and is deactivated. The resource is then released. LoadKey is reset even
            /// when the id is not in SourceData.
            /// </summary>
            public void RemoveUiEffect(int EffectID, Transform trans, ref bool LoadKey)
            {
                if (AData<RENLABEX.Data.SourceData>.Dict.ContainsKey(EffectID))
                {
                    while (trans.childCount > 0)
                    {
                        // Always takes child 0, because detaching a child in the next lines
                        // removes it from trans and lowers childCount; that is what lets the while
                        // loop end.
                        Transform effecttrans = trans.GetChild(0);
                        if (effecttrans != null)
                        {
                            RENLABEX.Engine.ResourceManager.Instance.ReleasePooled(RENLABEX.Engine.ResourceManager.E_ResourceTag.Battle_Battle, effecttrans);
                            effecttrans.transform.parent = null;
                            effecttrans.gameObject.SetActive(false);
                        }
                    }
                    // Releases the loaded source by the same path LoadUiEffect used to load it, so
                    // each load is paired with one release.
                    RENLABEX.Engine.ResourceManager.Instance.ReleaseResource(AData<RENLABEX.Data.SourceData>.Dict[EffectID].SourcePath);
                }
                LoadKey = false;
            }
        }

        //Describe:
        //结义的第二步
        [SerializeField]
        [Tooltip("结义第二步")]
        SwornSecondStep m_uiSwornSecondStep;
        /// <summary>
        /// Second stage view: the leader picks members in turn to set their order while a countdown
        /// runs, and other members see a waiting text.
        /// </summary>
        [Serializable]
        public class SwornSecondStep
        {
            [SerializeField]
            [Tooltip("显示开关")]
            GameObject uiSwitch;
            //文字
            [Header("文字")]
            [SerializeField]
            [Tooltip("由队长开始选择的文字")]
            UILabel uiLeaderSelectSelect;
            [SerializeField]
            [Tooltip("选择的职位")]
            UILabel uiSelectPost;
            [SerializeField]
            [Tooltip("剩余的时间")]
            UILabel uiSurplusTiem;
            [SerializeField]
            [Tooltip("等待队长排序的文字")]
            UILabel uiLeaderSortText;
            [Header("按钮")]
            [SerializeField]
            [Tooltip("确认选中")]
            UiSwornBtn uiEnsureSelect;
            [SerializeField]
            [Tooltip("返回")]
            UiSwornBtn uiReturn;
            [SerializeField]
            [Tooltip("确认长幼")]
            UiSwornBtn uiEnsureOver;

            [SerializeField]
            [Tooltip("标题闪光")]
            GameObject m_Effect;
            bool EffectKey = false;

            /// <summary>
            /// nTime holds the remaining time in milliseconds, and nRedTime is the millisecond
            /// threshold at or below which the time text turns red.
            /// </summary>
            int nTime = 0;
            int nRedTime = 0;
            /// <summary>
            /// Post name filled into the countdown sentence by SetUpText; UpdatePost sets it to
            /// empty once the order is complete.
            /// </summary>
            string strNowSelectPostName = string.Empty;
            bool bLeader = false;
            bool bEnsureOver = false;
            /// <summary>
            /// Action run when the countdown reaches zero; the panel passes none, so in this file
            /// the countdown only stops itself.
            /// </summary>
            Action EventFinsh = null;
            /// <summary>
            /// When inactive, it stops every timer callback this step owns, so a hidden step never
            /// keeps ticking. When active, the select and return buttons show only for the leader,
            /// the confirm-order button starts hidden, the waiting text shows only for non-leaders,
            /// and the time and post labels are hidden.
            /// </summary>
            public void SetUp(bool bActive, bool _bLeader, UIEventListener.VoidDelegate _eventSelect = null, UIEventListener.VoidDelegate _eventReturn = null, UIEventListener.VoidDelegate _eventEnsureOver = null)
            {
                bLeader = _bLeader;
                CommonDesigner.SetObjectVisable(uiSwitch , bActive);
                if(!bActive)
                {
                    TimeCallBack.StopAllSelf(this);
                }
                else
                {
                    if (uiEnsureSelect != null)
                    {
                        uiEnsureSelect.SetUp(bLeader , _eventSelect);
                    }
                    if (uiReturn != null)
                    {
                        uiReturn.SetUp(bLeader , _eventReturn);
                    }
                    if(uiEnsureOver != null)
                    {
                        uiEnsureOver.SetUp(false , _eventEnsureOver);
                    }

                    if (uiLeaderSortText != null)
                    {
                        CommonDesigner.SetObjectVisable(uiLeaderSortText.gameObject, !bLeader);
                    }
                    if (uiSurplusTiem != null)
                    {
                        CommonDesigner.SetObjectVisable(uiSurplusTiem.gameObject, false);
                    }
                    if(uiSelectPost != null)
                    {
                        CommonDesigner.SetObjectVisable(uiSelectPost.gameObject, false);
                    }
                }
                // Loads the title effect once per EffectKey cycle, even if the step becomes active
                // several times.
                if(bActive && m_Effect != null)
                {
                    LoadUiEffect(91101127,m_Effect.transform, ref EffectKey);
                }
            }

            /// <summary>
            /// Stores the post name and redraws the countdown sentence at once, without waiting for
            /// the next tick.
            /// </summary>
            public void SetUpPost(string strPost)
            {
                strNowSelectPostName = strPost;
                SetUpText();
            }

            /// <summary>
            /// Switches the countdown sentence between the post-plus-time form and the time-only
            /// form, then redraws.
            /// </summary>
            public void SetUpLeaderSelectSelect(bool _bEnsureOver)
            {
                bEnsureOver = _bEnsureOver;
                SetUpText();
            }

            /// <summary>
            /// Converts seconds to milliseconds and adds one second, because the immediate
            /// UpdateTime call takes one off. Example: 30 gives 31000, which is first shown as
            /// 30000 (00:30). With a config value of 10, the text turns red once the remaining time
            /// reaches 10000. A looping one-second timer owned by this step follows, and its info
            /// is returned so the panel can stop it.
            /// </summary>
            public TimeCallBack.CNormalCallBackInfo SetUpTime(int _nTime, Action _eventFinsh = null)
            {
                _nTime = _nTime * 1000;
                nRedTime = SwornConfigData.Get().nCreateSwornSort * 1000;
                nTime = _nTime + 1000;
                EventFinsh = _eventFinsh;
                UpdateTime(null);
                return TimeCallBack.BeginForNormalCallBack(this, 1f, UpdateTime, TimeCallBack.E_Style.Loop);
            }

            /// <summary>
            /// Each tick subtracts 1000 ms and redraws. At or below zero it runs EventFinsh, if
            /// any, and stops all of this step's timers, which ends the loop.
            /// </summary>
            private void UpdateTime(object iTarget)
            {
                nTime -= 1000;
                SetUpText();
                if(nTime <= 0)
                {
                    if (EventFinsh != null)
                    {
                        EventFinsh.Invoke();
                    }
                    TimeCallBack.StopAllSelf(this);
                }
            }

            /// <summary>
            /// Strictly above nRedTime the time is plain; at or below it, it is wrapped in NGUI
            /// colour markup ([ff0000] … [-]). Once bEnsureOver is set the sentence holds only the
            /// time; otherwise it holds the current post name and the time.
            /// </summary>
            void SetUpText()
            {
                if (uiLeaderSelectSelect != null)
                {
                    string strTimeText = null;
                    if (nRedTime < nTime)
                    {
                        strTimeText = nTime.Get00_00TimeFormat();
                    }
                    else
                    {
                        strTimeText = "[ff0000]" + nTime.Get00_00TimeFormat() + "[-]";
                    }

                    if(bEnsureOver)
                    {
                        uiLeaderSelectSelect.text = CTools.GetTextByStrID(90095987, strTimeText);
                    }
                    else
                    {
                        uiLeaderSelectSelect.text = CTools.GetTextByStrID(90095782, strNowSelectPostName, strTimeText);
                    }
                }
            }

            /// <summary>
            /// Swaps the two leader buttons: confirm-order shows when bActive is true, select shows
            /// when it is false, and neither shows for a non-leader. The countdown sentence
            /// switches to match.
            /// </summary>
            public void SetUpEnsureOver(bool bActive)
            {
                if (uiEnsureOver != null)
                {
                    uiEnsureOver.SetActive(bActive && bLeader);
                }
                if(uiEnsureSelect != null)
                {
                    uiEnsureSelect.SetActive(!bActive && bLeader);
                }
                SetUpLeaderSelectSelect(bActive);
            }

            /// <summary>
            /// Greys the select button; the panel greys it whenever no row is selected.
            /// </summary>
            public void SetSelectBtnGray(bool bGray)
            {
                if(uiEnsureSelect != null)
                {
                    uiEnsureSelect.UpdateBtnGray(bGray);
                }
            }

            /// <summary>
            /// Greys the return button; the panel does this when SwornSortPos is 1.
            /// </summary>
            public void SetReturnBtnGray(bool bGray)
            {
                if (uiReturn != null)
                {
                    uiReturn.UpdateBtnGray(bGray);
                }
            }

            /// <summary>
            /// Releases all three buttons and removes this step's effect, which resets EffectKey.
            /// </summary>
            public void Release()
            {
                if (uiEnsureSelect != null)
                {
                    uiEnsureSelect.Release();
                }
                if (uiReturn != null)
                {
                    uiReturn.Release();
                }
                if (uiEnsureOver != null)
                {
                    uiEnsureOver.Release();
                }
                if (m_Effect != null)
                {
                    RemoveUiEffect(91101127, m_Effect.transform, ref EffectKey);
                }
            }


            /// <summary>
            /// Works like the first step's loader, except that the anchor is also passed to
            /// GetPooled; the instance is still reparented, scaled and zeroed under the anchor
            /// afterwards.
            /// </summary>
            public void LoadUiEffect(int EffectID, Transform trans, ref bool LoadKey)
            {
                if (LoadKey == false)
                {
                    if (AData<RENLABEX.Data.SourceData>.Dict.ContainsKey(EffectID))
                    {
                        RENLABEX.Engine.ResourceManager.DelegateResourceLoaded uiEffectName
                            = new RENLABEX.Engine.ResourceManager.DelegateResourceLoaded(
                            (strResourcePath, objResource) =>
                            {
                                if (objResource != null)
                                {
                                    Transform objInstance = RENLABEX.Engine.ResourceManager.Instance.GetPooled(strResourcePath, RENLABEX.Engine.ResourceManager.E_ResourceTag.Battle_Battle, Vector3.zero, Quaternion.identity, trans);
                                    if (objInstance != null)
                                    {
                                        GameObject effectShow = objInstance.gameObject;
                                        effectShow.transform.parent = trans;
                                        effectShow.transform.localScale = Vector3.one;
                                        effectShow.transform.localPosition = Vector3.zero;
                                        effectShow.SetActive(true);
                                    }
                                }
                            }
                        );
                        LoadKey = true;
                        RENLABEX.Engine.ResourceManager.Instance.LoadResource(AData<RENLABEX.Data.SourceData>.Dict[EffectID].SourcePath, RENLABEX.Engine.ResourceManager.E_ResourcePersistType.Scene, uiEffectName);
                    }
                }
            }

            /// <summary>
            /// Same teardown as in the first step: every child of trans is returned to the pool and
            /// detached one by one from index 0, the source path is released, and the key is reset.
            /// </summary>
            public void RemoveUiEffect(int EffectID, Transform trans, ref bool LoadKey)
            {
                if (AData<RENLABEX.Data.SourceData>.Dict.ContainsKey(EffectID))
                {
                    while (trans.childCount > 0)
                    {
                        Transform effecttrans = trans.GetChild(0);
                        if (effecttrans != null)
                        {
                            RENLABEX.Engine.ResourceManager.Instance.ReleasePooled(RENLABEX.Engine.ResourceManager.E_ResourceTag.Battle_Battle, effecttrans);
                            effecttrans.transform.parent = null;
                            effecttrans.gameObject.SetActive(false);
                        }
                    }
                    RENLABEX.Engine.ResourceManager.Instance.ReleaseResource(AData<RENLABEX.Data.SourceData>.Dict[EffectID].SourcePath);
                }
                LoadKey = false;
            }
        }

        //Describe:
        //结义的第三步
        [SerializeField]
        [Tooltip("结义第三步")]
        SwornThirdlyStep m_uiSwornThirdlyStep;
        /// <summary>
        /// Third stage view: each member types a personal title into an input, confirms it, and a
        /// countdown shows the time left.
        /// </summary>
        [Serializable]
        public class SwornThirdlyStep
        {
            [SerializeField]
            [Tooltip("显示开关")]
            GameObject uiSwitch;
            [SerializeField]
            [Tooltip("个人称号")]
            UIInput uiSwornTitle;
            [SerializeField]
            [Tooltip("确认称号")]
            UiSwornBtn uiEnsureTitle;
            [SerializeField]
            [Tooltip("剩余的时间")]
            UILabel uiSurplusTiem;
            [SerializeField]
            [Tooltip("称号显示的文字")]
            UILabel uiSwornTitleShowText = null;

            [SerializeField]
            [Tooltip("昵称输入框特效")]
            GameObject m_Effect;
            bool EffectKey = false;

            /// <summary>
            /// Once SetUpTitle runs, bSetUpTitle makes OnChangeValue put strUseTitle back into the
            /// input, so further edits are undone. SetUp clears both fields.
            /// </summary>
            private bool bSetUpTitle = false;
            private string strUseTitle = null;
            private int nTime = 0;
            private int nRedTime = 0;
            Action EventFinsh = null;
            /// <summary>
            /// Clears the title lock and the stored title on every call. When active, it empties
            /// the input, limits its length to SetTitleNameMaxSize from SwornConfigData, and
            /// registers OnChangeValue on its change event. The confirm button starts grey (third
            /// argument true) until a non-empty value is entered.
            /// </summary>
            public void SetUp(bool bActive, UIEventListener.VoidDelegate _eventEnsureTitle)
            {
                bSetUpTitle = false;
                strUseTitle = null;
                CommonDesigner.SetObjectVisable(uiSwitch , bActive);
                if(bActive)
                {
                    if (uiSwornTitleShowText != null)
                    {
                        uiSwornTitleShowText.text = CTools.GetTextByStrID(90095791);
                    }
                    if (uiSwornTitle != null)
                    {
                        uiSwornTitle.value = string.Empty;
                        uiSwornTitle.characterLimit = SwornConfigData.Get().SetTitleNameMaxSize;
                        EventDelegate.Add(uiSwornTitle.onChange, OnChangeValue);
                    }
                    if(uiEnsureTitle != null)
                    {
                        uiEnsureTitle.SetUp(true, _eventEnsureTitle ,true);
                    }
                    if (m_Effect != null)
                    {
                        LoadUiEffect(91101128,m_Effect.transform, ref EffectKey);
                    }
                }
            }

            /// <summary>
            /// Returns an empty string when no input is assigned; OnClickSetTitleName treats empty
            /// as nothing to send.
            /// </summary>
            public string GetEnsureTitleName()
            {
                if(uiSwornTitle == null)
                {
                    return string.Empty;
                }
                return uiSwornTitle.value;
            }

            /// <summary>
            /// While locked, it restores the confirmed title. Otherwise it filters a non-empty
            /// value through ToolsForUI.GetStringValueRemove and then sets the confirm button from
            /// the result: active if text remains, grey if the value was or became empty.
            /// </summary>
            void OnChangeValue()
            {
                if (uiSwornTitle != null)
                {
                    if(bSetUpTitle)
                    {
                        uiSwornTitle.value = strUseTitle;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(uiSwornTitle.value) == false)
                        {
                            uiSwornTitle.value = ToolsForUI.GetStringValueRemove(uiSwornTitle.value);
                        }
                        if (string.IsNullOrEmpty(uiSwornTitle.value) == false)
                        {
                            if(uiEnsureTitle != null)
                            {
                                uiEnsureTitle.UpdateBtnGray(false);
                            }
                        }
                        else
                        {
                            if (uiEnsureTitle != null)
                            {
                                uiEnsureTitle.UpdateBtnGray(true);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Called by the panel when the player's own row reports a title. It saves the current
            /// input as the locked value and greys the confirm button, so the title cannot be sent
            /// again.
            /// </summary>
            public void SetUpTitle()
            {
                bSetUpTitle = true;
                if(uiSwornTitle != null)
                {
                    strUseTitle = uiSwornTitle.value;
                }
                if (uiEnsureTitle != null)
                {
                    uiEnsureTitle.UpdateBtnGray(true);
                }
            }
            /// <summary>
            /// Releases the confirm button and removes the input effect, which resets EffectKey.
            /// </summary>
            public void Release()
            {
                if (uiEnsureTitle != null)
                {
                    uiEnsureTitle.Release();
                }

                if (m_Effect != null)
                {
                    RemoveUiEffect(91101128, m_Effect.transform, ref EffectKey);
                }
            }

            /// <summary>
            /// Same loading logic as the first step's loader, anchored under this step's m_Effect.
            /// </summary>
            public void LoadUiEffect(int EffectID, Transform trans, ref bool LoadKey)
            {
                if (LoadKey == false)
                {
                    if (AData<RENLABEX.Data.SourceData>.Dict.ContainsKey(EffectID))
                    {
                        RENLABEX.Engine.ResourceManager.DelegateResourceLoaded uiEffectName
                            = new RENLABEX.Engine.ResourceManager.DelegateResourceLoaded(
                            (strResourcePath, objResource) =>
                            {
                                if (objResource != null)
                                {
                                    Transform objInstance = RENLABEX.Engine.ResourceManager.Instance.GetPooled(strResourcePath, RENLABEX.Engine.ResourceManager.E_ResourceTag.Battle_Battle, Vector3.zero, Quaternion.identity);
                                    if (objInstance != null)
                                    {
                                        GameObject effectShow = objInstance.gameObject;
                                        effectShow.transform.parent = trans;
                                        effectShow.transform.localScale = Vector3.one;
                                        effectShow.transform.localPosition = Vector3.zero;
                                        effectShow.SetActive(true);
                                    }
                                }
                            }
                        );
                        LoadKey = true;
                        RENLABEX.Engine.ResourceManager.Instance.LoadResource(AData<RENLABEX.Data.SourceData>.Dict[EffectID].SourcePath, RENLABEX.Engine.ResourceManager.E_ResourcePersistType.Scene, uiEffectName);
                    }
                }
            }

            /// <summary>
            /// Same teardown as the other steps: every child of the anchor goes back to the pool,
            /// is detached and is deactivated before the source is released.
            /// </summary>
            public void RemoveUiEffect(int EffectID, Transform trans, ref bool LoadKey)
            {
                if (AData<RENLABEX.Data.SourceData>.Dict.ContainsKey(EffectID))
                {
                    while (trans.childCount > 0)
                    {
                        Transform effecttrans = trans.GetChild(0);
                        if (effecttrans != null)
                        {
                            RENLABEX.Engine.ResourceManager.Instance.ReleasePooled(RENLABEX.Engine.ResourceManager.E_ResourceTag.Battle_Battle, effecttrans);
                            effecttrans.transform.parent = null;
                            effecttrans.gameObject.SetActive(false);
                        }
                    }
                    RENLABEX.Engine.ResourceManager.Instance.ReleaseResource(AData<RENLABEX.Data.SourceData>.Dict[EffectID].SourcePath);
                }
                LoadKey = false;
            }


            /// <summary>
            /// Same millisecond conversion and one-second offset as the second step's SetUpTime,
            /// but the red threshold comes from nCreateSwornSetTitleTime. Example: 20 seconds gives
            /// 21000, shown first as 20000.
            /// </summary>
            public TimeCallBack.CNormalCallBackInfo SetUpTime(int _nTime, Action _eventFinsh = null)
            {
                _nTime = _nTime * 1000;
                nTime = _nTime + 1000;
                nRedTime = SwornConfigData.Get().nCreateSwornSetTitleTime * 1000;
                EventFinsh = _eventFinsh;
                UpdateTime(null);
                return TimeCallBack.BeginForNormalCallBack(this, 1f, UpdateTime, TimeCallBack.E_Style.Loop);
            }

            /// <summary>
            /// Writes only the time to its own label; unlike the second step there is no sentence.
            /// It stops all of this step's timers once nTime reaches zero or below.
            /// </summary>
            private void UpdateTime(object iTarget)
            {
                nTime -= 1000;
                if (uiSurplusTiem != null)
                {
                    if(nRedTime < nTime)
                    {
                        uiSurplusTiem.text = nTime.Get00_00TimeFormat();
                    }
                    else
                    {
                        uiSurplusTiem.text = "[ff0000]" + nTime.Get00_00TimeFormat();
                    }
                }
                if (nTime <= 0)
                {
                    if (EventFinsh != null)
                    {
                        EventFinsh.Invoke();
                    }

                    TimeCallBack.StopAllSelf(this);
                }
            }

        }



        //Describe:
        //结义状态的管理
        [Header("结义状态的管理")]
        [SerializeField]
        [Tooltip("结义状态的数组")]
        List<SwornStateModel> m_ltSwornStateModel;

        /// <summary>
        /// One stage marker, made of three object groups for the not-reached, current and finished
        /// looks. UpdateCreateType drives it by the marker's index.
        /// </summary>
        [Serializable]
        public class SwornStateModel
        {
            [SerializeField]
            [Tooltip("初始状态状态")]
            List<GameObject> uiNoneStateSwitch;
            [SerializeField]
            [Tooltip("选中状态")]
            List<GameObject> uiSelectNowStateSwitch;
            [SerializeField]
            [Tooltip("完成状态")]
            List<GameObject> uiFinshStateSwitch;

            /// <summary>
            /// Shows exactly one group. If neither flag is set the not-reached group shows. bSelect
            /// wins when both flags are true, so the finished group shows only for (false, true).
            /// </summary>
            public void SetState(bool bSelect, bool bFinsh)
            {
                if(bSelect == false && bFinsh == false)
                {
                    SetListActive(uiSelectNowStateSwitch, false);
                    SetListActive(uiFinshStateSwitch, false);

                    SetListActive(uiNoneStateSwitch , true);
                }
                else if(bSelect == true)
                {
                    SetListActive(uiNoneStateSwitch, false);
                    SetListActive(uiFinshStateSwitch, false);

                    SetListActive(uiSelectNowStateSwitch, true);
                }
                else if(bFinsh == true)
                {
                    SetListActive(uiSelectNowStateSwitch, false);
                    SetListActive(uiNoneStateSwitch, false);

                    SetListActive(uiFinshStateSwitch, true);
                }
            }

            /// <summary>
            /// Requires a non-null list; each inspector-assigned list must exist, or this loop
            /// throws.
            /// </summary>
            void SetListActive(List<GameObject> ltObj , bool bActive)
            {
                for(int i = 0; i < ltObj.Count; i++)
                {
                    CommonDesigner.SetObjectVisable(ltObj[i], bActive);
                }
            }
        }

        //Describe:
        //关闭按钮 挡住二级面板的关闭按钮（不需要图标只要碰撞遮挡）
        [SerializeField]
        [Header("关闭按钮 挡住二级面板的关闭按钮（不需要图标只要碰撞遮挡）")]
        GameObject m_uibtnClose;

        //特效
        [Header("特效")]
        [SerializeField]
        [Tooltip("修改阶段的时候播放的特效")]
        GameObject m_uiSetStageEffect;
        /// <summary>
        /// Key for the stage-change effect, passed by ref to the panel's LoadUiEffect and
        /// RemoveUiEffect so the effect loads once until Release removes it.
        /// </summary>
        bool SetStageEffectKey = false;

        /// <summary>
        /// Row panels, reused across refreshes. It stays null until the first UpdateCreateRole, and
        /// that first build also resets the scroll view.
        /// </summary>
        private List<UiSwornCreatePlayerModelPanel> m_ltSwornCreatePlayerModel;
        private UiMyDragonTeamDetailsLogic m_iUiLogic;
        private SwornCreateModel m_aMySwornCreateModel;
        /// <summary>
        /// The single countdown handle shared by the second and third steps; it is stopped before
        /// either step starts a new one, and again in Release.
        /// </summary>
        TimeCallBack.CNormalCallBackInfo aTimeCallBack = null;


        /// <summary>
        /// The row the leader has picked in the ordering stage; it is cleared on every non-Apply
        /// refresh, and OnClickSelect sends its RoleID.
        /// </summary>
        UiSwornCreatePlayerModelPanel m_aSelectPanel = null;
		
		public UiSwornCreatePanel()
		{
		}

		/// <summary>
		/// The cast runs before base.Init. If UiLogic is not a UiMyDragonTeamDetailsLogic,
		/// m_iUiLogic stays null and SetUp(MySwornModel) logs an error and returns.
		/// </summary>
		public override void Init()
		{
            m_iUiLogic = base.UiLogic as UiMyDragonTeamDetailsLogic;
			base.Init();
		}

        /// <summary>
        /// Puts the player list's own UIPanel 50 depth units above the given depth, so the list
        /// draws above the host panel. Example: 100 gives 150.
        /// </summary>
        public void SetUp(int nPanelDepth)
        {
            if(m_uiSwornPlayerScrollView != null)
            {
                UIPanel uiMainPanel = m_uiSwornPlayerScrollView.GetComponent<UIPanel>();
                if(uiMainPanel != null)
                {
                    uiMainPanel.depth = nPanelDepth + 50;
                }
            }
        }


        /// <summary>
        /// Clears the row panels through the logic and unsubscribes from the red-point event, then
        /// releases all three steps. It also removes the stage effect, stops the shared countdown
        /// and nulls the model's callbacks, so the model no longer calls into this panel
        /// afterwards.
        /// </summary>
        public override void Release()
        {
            if(m_iUiLogic != null)
            {
                ToolsForUI.ClearPanelList<UiSwornCreatePlayerModelPanel>(ref m_ltSwornCreatePlayerModel, m_iUiLogic);
                m_iUiLogic.EventUpdateSwornCreateChatRedPoint -= UpdateSwornCreateChatRedPoint;
            }
            if(m_uiSwornFirstStep != null)
            {
                m_uiSwornFirstStep.Release();
            }
            if(m_uiSwornSecondStep != null)
            {
                m_uiSwornSecondStep.Release();
            }
            if(m_uiSwornThirdlyStep != null)
            {
                m_uiSwornThirdlyStep.Release();
            }
            if (m_uiSetStageEffect != null)
            {
                RemoveUiEffect(91101129,m_uiSetStageEffect.transform, ref SetStageEffectKey);
            }

            TimeCallBack.Stop(aTimeCallBack);
            if(m_aMySwornCreateModel != null)
            {
                m_aMySwornCreateModel.EventUpdateCreate = null;
                m_aMySwornCreateModel.EventUpdateCreateRole = null;
                m_aMySwornCreateModel.EventUpdateCreateRoleParam = null;
            }
            base.Release();
        }


        /// <summary>
        /// Each null guard logs and stops before anything is bound. Handlers are assigned, not
        /// added, so calling SetUp again replaces them instead of stacking. UpdateCreateType then
        /// draws the current stage.
        /// </summary>
        public void SetUp(MySwornModel mySwornModel)
        {
            if (m_iUiLogic == null)
            {
                LiteCommon.BLog.E("UiMyDragonTeamDetailsLogic is Null");
                return;
            }
            if(mySwornModel == null)
            {
                LiteCommon.BLog.E("Game.MySwornModel Is Null");
                return;
            }
            m_aMySwornCreateModel = mySwornModel.PlayerSwornCreateModel;
            if(m_aMySwornCreateModel == null)
            {
                LiteCommon.BLog.E("Game.MySwornModel.PlayerSwornCreateModel Is Null");
                return;
            }
            if(m_uibtnClose != null)
            {
                UIEventListener.Get(m_uibtnClose).onClick = OnClickClose;
            }
            if(m_uiChatBtn != null)
            {
                UIEventListener.Get(m_uiChatBtn).onClick = OnClickChatBtn;
            }
            if(m_uiVoiceChatBtn != null)
            {
                UIEventListener.Get(m_uiVoiceChatBtn).onPress = OnClickVoiceChatBtn;
            }
            InitEvent();
            UpdateCreateType();
        }
        /// <summary>
        /// The red-point handler is removed before it is added, so repeated calls leave exactly one
        /// subscription. The model callbacks are plain assignments, which replace any earlier
        /// listener.
        /// </summary>
        private void InitEvent()
        {
            if(m_iUiLogic != null)
            {
                m_iUiLogic.AddSocialEvent();
                m_iUiLogic.EventUpdateSwornCreateChatRedPoint -= UpdateSwornCreateChatRedPoint;
                m_iUiLogic.EventUpdateSwornCreateChatRedPoint += UpdateSwornCreateChatRedPoint;
            }
            
            m_aMySwornCreateModel.EventUpdateCreate = UpdateCreateType;
            m_aMySwornCreateModel.EventUpdateCreateRole = UpdateCreateRole;
            m_aMySwornCreateModel.EventUpdateCreateRoleParam = EventUpdateCreateRoleSort;
        }

        /// <summary>
        /// A role id of -1 is ignored; any other id refreshes that player's row. This happens only
        /// when a second step view is assigned.
        /// </summary>
        private void EventUpdateCreateRoleSort(int nRoleID)
        {
            if(m_uiSwornSecondStep != null)
            {
                if(nRoleID != -1)
                {
                    UpdateRoleInfo(nRoleID);
                }
            }
        }


        /// <summary>
        /// Refreshes only the first row whose player matches. If that row is the player's own and
        /// it reports a title set, the third step's input is locked through SetUpTitle.
        /// </summary>
        void UpdateRoleInfo(int nRoleID)
        {
            if(m_ltSwornCreatePlayerModel != null)
            {
                for(int i = 0; i < m_ltSwornCreatePlayerModel.Count; i++)
                {
                    if (m_ltSwornCreatePlayerModel[i].BIsPlayer(nRoleID))
                    {
                        m_ltSwornCreatePlayerModel[i].UpdateParam();
                        if(m_ltSwornCreatePlayerModel[i].BSelf && m_ltSwornCreatePlayerModel[i].IsSetUpTitle())
                        {
                            m_uiSwornThirdlyStep.SetUpTitle();
                        }
                        break;
                    }
                }
            }
        }
        void UpdateSwornCreateChatRedPoint(bool bActive)
        {
            CommonDesigner.SetObjectVisable(m_uiChatRedPointSwitch, bActive);
        }
        /// <summary>
        /// Returns early if the model, its player list, the logic, DragonGroupMajorInfo or the
        /// invite table is missing. In the Apply stage rows are rebuilt with empty slots; in other
        /// stages existing rows are refreshed and trimmed. The scroll view is reset only when the
        /// row list was created here.
        /// </summary>
        void UpdateCreateRole()
        {
            if(m_aMySwornCreateModel == null || m_aMySwornCreateModel.ltSwornCreatePlayers == null)
            {
                return;
            }
            if(m_iUiLogic == null)
            {
                return;
            }
            if (m_iUiLogic.DragonGroupMajorInfo == null)
            {
                return;
            }
            if (m_uiInviteSwornPlayerTable == null)
            {
                return ;
            }
            bool bUsinUpdateScroll = false;
            if (m_ltSwornCreatePlayerModel == null)
            {
                bUsinUpdateScroll = true;
                m_ltSwornCreatePlayerModel = new List<UiSwornCreatePlayerModelPanel>();
            }
            if(m_aMySwornCreateModel.SwornCreateType == ESwornCreateType.Apply)
            {
                UpdateCreateRoleByAplly();
            }
            else
            {
                UpdateCreateRoleByUnAplly();
            }

            // Both tables are repositioned after rows are added, removed or changed, so the layout
            // matches the current row count.
            m_uiInviteSwornPlayerTable.Reposition();
            if(m_uiSwornPlayerTable != null)
            {
                m_uiSwornPlayerTable.Reposition();
            }
            if (m_uiSwornPlayerScrollView != null)
            {
                if(bUsinUpdateScroll == true)
                {
                    m_uiSwornPlayerScrollView.ResetPosition();
                }
            }

            // In the ordering stage the list scrolls to SwornSortPos and the leader's buttons
            // switch once BSortSwornPlayerBeMax reports the order complete. In other stages it
            // scrolls to the player's own row.
            if(m_aMySwornCreateModel.SwornCreateType == ESwornCreateType.EnsureSort)
            {
                GotoIndex(m_aMySwornCreateModel.SwornSortPos);
                if (m_aMySwornCreateModel.BSortSwornPlayerBeMax)
                {
                    m_uiSwornSecondStep.SetUpEnsureOver(true);
                }
                else
                {
                    m_uiSwornSecondStep.SetUpEnsureOver(false);
                }
                UpdatePost();
            }
            else
            {
                GotoIndexByRoleId(m_iUiLogic.MoudlePlay.RoleInfo.RoleId);
            }
        }

        /// <summary>
        /// If no rows exist yet, they are first built through the Apply path, which pads with empty
        /// slots; rows beyond the real player count are then removed. Example: 5 rows and 3 players
        /// leave rows 0–2, because i-- re-checks the index after each removal. The selection is
        /// cleared, and return is greyed at SwornSortPos 1.
        /// </summary>
        void UpdateCreateRoleByUnAplly()
        {
            UiSwornCreatePlayerModelPanel uiPanel = null;
            bool bIsSelect = m_aMySwornCreateModel.SwornCreateType == ESwornCreateType.EnsureSort;
            bool bIsSetUpTitle = m_aMySwornCreateModel.SwornCreateType == ESwornCreateType.SetCustomtizedTitle;
            int nSelfRoleID = m_iUiLogic.MoudlePlay.RoleInfo.RoleId;
            if(m_ltSwornCreatePlayerModel == null || m_ltSwornCreatePlayerModel.Count == 0)
            {
                UpdateCreateRoleByAplly();
            }


            for(int i = 0; i < m_ltSwornCreatePlayerModel.Count; i++)
            {
                if(i < m_aMySwornCreateModel.ltSwornCreatePlayers.Count)
                {
                    // Each kept row is bound to the player at the same index; the last argument
                    // marks the row that belongs to this player.
                    m_ltSwornCreatePlayerModel[i].SetUp(m_aMySwornCreateModel.ltSwornCreatePlayers[i], m_iUiLogic , SelectPanel , nSelfRoleID == m_aMySwornCreateModel.ltSwornCreatePlayers[i].nRoleId);
                    m_ltSwornCreatePlayerModel[i].SetUpActive(bIsSelect, bIsSetUpTitle);
                }
                else
                {
                    uiPanel = m_ltSwornCreatePlayerModel[i];
                    m_ltSwornCreatePlayerModel.Remove(uiPanel);
                    m_iUiLogic.RemovePanel(uiPanel.gameObject);
                    i--;
                }
            }
            if (m_uiSwornPlayerScrollView != null)
            {
                m_uiSwornPlayerScrollView.ResetPosition();
            }
            m_aSelectPanel = null;
            UpdateSelect();
            if(m_uiSwornSecondStep != null)
            {
                m_uiSwornSecondStep.SetReturnBtnGray(m_aMySwornCreateModel.SwornSortPos == 1);
            }
        }

        /// <summary>
        /// Greys the select button whenever no row is selected, which is why every refresh that
        /// clears m_aSelectPanel calls this.
        /// </summary>
        public void UpdateSelect()
        {
            if(m_uiSwornSecondStep != null)
            {
                m_uiSwornSecondStep.SetSelectBtnGray(m_aSelectPanel == null);
            }
        }

        /// <summary>
        /// Ignored for non-leaders and outside the EnsureSort stage. The previous row is deselected
        /// before the new one is selected, so at most one row looks selected.
        /// </summary>
        void SelectPanel(UiSwornCreatePlayerModelPanel panel)
        {

            if(m_iUiLogic.BDragonTeamLeader == false)
            {
                return ;
            }
            if (m_aMySwornCreateModel.SwornCreateType == RENLABEX.Game.ESwornCreateType.EnsureSort)
            {
                if(m_aSelectPanel != null)
                {
                    m_aSelectPanel.SetSelectState(false);
                }
                panel.SetSelectState(true);

                m_aSelectPanel = panel;
                UpdateSelect();
            }
        }


        /// <summary>
        /// Builds one more slot than there are players, capped at 10 and raised to at least a page.
        /// Example: 3 players on a page of 5 give 4, raised to 5 rows (3 filled, 2 empty). 12
        /// players give 10 rows, and only the first 10 are shown. Existing rows are reused, and
        /// rows beyond that count are not removed here.
        /// </summary>
        void UpdateCreateRoleByAplly()
        {
            int nRealNum = m_aMySwornCreateModel.ltSwornCreatePlayers.Count + 1;
            if (nRealNum > 10)
            {
                nRealNum = 10;
            }
            if (nRealNum < m_nOnePageMaxPlayer)
            {
                nRealNum = m_nOnePageMaxPlayer;
            }

            UiSwornCreatePlayerModelPanel uiPanel = null;
            GameObject uiGameObject = null;
            SwornPlayerModel aSwornPlayerModel = null;
            int nSelfRoleID = m_iUiLogic.MoudlePlay.RoleInfo.RoleId;
            bool bIsSelf = false;
            for (int i = 0; i < nRealNum; i++)
            {
                if (m_ltSwornCreatePlayerModel.Count <= i)
                {
                    // Each missing row is loaded as a prefab under the invite table; if the load
                    // fails, that slot is skipped.
                    uiGameObject = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/SwornBrotherSworn_PlayerListModel.prefab", m_uiInviteSwornPlayerTable.transform);
                    if (uiGameObject == null)
                    {
                        continue;
                    }
                    uiPanel = uiGameObject.GetComponent<UiSwornCreatePlayerModelPanel>();
                    if (uiPanel == null)
                    {
                        // A loaded object without the row component is removed again, so it does
                        // not stay under the table.
                        UiLogic.RemovePanel(uiGameObject);
                        continue;
                    }
                    // The logic is assigned before Init, so the row's Init can use it.
                    uiPanel.UiLogic = m_iUiLogic;
                    uiPanel.Init();
                    m_ltSwornCreatePlayerModel.Add(uiPanel);
                }
                else
                {
                    uiPanel = m_ltSwornCreatePlayerModel[i];
                }

                if (uiPanel == null)
                {
                    continue;
                }
                bIsSelf = false;
                if (i < m_aMySwornCreateModel.ltSwornCreatePlayers.Count)
                {
                    aSwornPlayerModel = m_aMySwornCreateModel.ltSwornCreatePlayers[i];
                    bIsSelf = nSelfRoleID == aSwornPlayerModel.nRoleId;
                }
                else
                {
                    aSwornPlayerModel = null;
                }
               
                // Empty slots get a null player model; all rows in this stage have both select and
                // title modes off.
                uiPanel.SetUp(aSwornPlayerModel, m_iUiLogic , SelectPanel , bIsSelf);
                uiPanel.SetUpActive(false ,false);
                
            }
            // The count text and the start button's grey state are refreshed from the real player
            // count, not the padded row count.
            if (m_uiSwornFirstStep != null)
            {
                m_uiSwornFirstStep.UpdateRoleNumText(m_aMySwornCreateModel.ltSwornCreatePlayers.Count);
            }
        }

        /// <summary>
        /// The stage effect is hidden, loaded at most once per key cycle, and shown again. Each
        /// step's SetUp then runs with active true only for its own stage, so an inactive second
        /// step stops its timers. The shared countdown is stopped before the active timed step
        /// starts a new one, and nNowStateIndex becomes 2 or 3; otherwise it stays 1.
        /// </summary>
        void UpdateCreateType()
        {
            if (m_iUiLogic == null)
            {
                LiteCommon.BLog.E("UiMyDragonTeamDetailsLogic is Null");
                return;
            }

            //临时处理 特效显示
            CommonDesigner.SetObjectVisable(m_uiSetStageEffect, false);
            if (m_uiSetStageEffect != null)
            {
                LoadUiEffect(91101129, m_uiSetStageEffect.transform, ref SetStageEffectKey);
            }
            CommonDesigner.SetObjectVisable(m_uiSetStageEffect, true);

            bool bEnsureOver = false;
            bool bActive = false;
            int nNowStateIndex = 1;
            if(m_uiSwornFirstStep != null)
            {
                // For the first step this flag greys the start button when fewer than two players
                // are listed or the list is missing.
                bEnsureOver = m_aMySwornCreateModel.ltSwornCreatePlayers == null || m_aMySwornCreateModel.ltSwornCreatePlayers.Count < 2;

                bActive = (m_aMySwornCreateModel.SwornCreateType == ESwornCreateType.Apply);
                m_uiSwornFirstStep.SetUp(bActive, m_iUiLogic.BDragonTeamLeader, OnClickInvite, OnClickStartSworn , bEnsureOver);
            }
            if (m_uiSwornSecondStep != null)
            {
                bActive = (m_aMySwornCreateModel.SwornCreateType == ESwornCreateType.EnsureSort);
                m_uiSwornSecondStep.SetUp(bActive, m_iUiLogic.BDragonTeamLeader, OnClickSelect, OnClickReturn, OnClickEnsureOver);
                if (bActive)
                {
                    nNowStateIndex = 2;
                    TimeCallBack.Stop(aTimeCallBack);
                    aTimeCallBack = m_uiSwornSecondStep.SetUpTime(m_aMySwornCreateModel.nStepResidueTime);
                }
            }
            if (m_uiSwornThirdlyStep != null)
            {
                bActive = (m_aMySwornCreateModel.SwornCreateType == ESwornCreateType.SetCustomtizedTitle);
                m_uiSwornThirdlyStep.SetUp(bActive, OnClickSetTitleName);
                if (bActive)
                {
                    nNowStateIndex = 3;
                    TimeCallBack.Stop(aTimeCallBack);
                    aTimeCallBack = m_uiSwornThirdlyStep.SetUpTime(m_aMySwornCreateModel.nStepResidueTime);
                }
            }

            // Rows are rebuilt for the Apply and EnsureSort stages, while the title stage only
            // scrolls to the player's own row.
            if(m_aMySwornCreateModel.SwornCreateType == ESwornCreateType.EnsureSort || m_aMySwornCreateModel.SwornCreateType == ESwornCreateType.Apply)
            {
                UpdateCreateRole();
            }
            else if(m_aMySwornCreateModel.SwornCreateType == ESwornCreateType.SetCustomtizedTitle)
            {
                GotoIndexByRoleId(m_iUiLogic.MoudlePlay.RoleInfo.RoleId);
            }

            //Describe:
            //状态修改
            if(m_ltSwornStateModel != null)
            {
                for(int i = 0; i < m_ltSwornStateModel.Count; i++)
                {
                    if(m_ltSwornStateModel[i] == null)
                    {
                        continue;
                    }
                    // Markers before the current stage show as finished, the current one as
                    // selected, and later ones as not reached. Example: in the title stage (index
                    // 3) markers 0 and 1 are finished and marker 2 is selected.
                    if ((i + 1) < nNowStateIndex)
                    {
                        m_ltSwornStateModel[i].SetState(false, true);
                    }
                    else if((i + 1) == nNowStateIndex)
                    {
                        m_ltSwornStateModel[i].SetState(true, false);
                    }
                    else
                    {
                        m_ltSwornStateModel[i].SetState(false, false);
                    }
                }
            }

        }


        /// <summary>
        /// Builds the rows first if none exist, then scrolls to the first row whose player matches;
        /// if none matches, the scroll position is unchanged.
        /// </summary>
        void GotoIndexByRoleId(int nRoleId)
        {
            if(m_ltSwornCreatePlayerModel == null)
            {
                UpdateCreateRole();
            }

            for(int i = 0; i < m_ltSwornCreatePlayerModel.Count; i ++)
            {
                if(m_ltSwornCreatePlayerModel[i] != null && m_ltSwornCreatePlayerModel[i].BIsPlayer(nRoleId))
                {
                    GotoIndex(i);
                    break;
                }
            }

        }


        /// <summary>
        /// Nothing scrolls when the rows fit on one page. Rows in the first half page give 0, rows
        /// in the last half page give 1, and rows between follow the formula. Example: page 5 and 8
        /// rows give nNumber 2; index 1 gives 0, index 4 gives 2 × 1/3 ≈ 0.67, and index 6 gives 1.
        /// </summary>
        void GotoIndex(int nIndex)
        {
            if(m_ltSwornCreatePlayerModel == null || m_ltSwornCreatePlayerModel.Count <= m_nOnePageMaxPlayer)
            {
                return;
            }
            if (m_uiSwornPlayerScrollView == null)
            {
                return;
            }
            float fValued = 0;
            int nNumber = (int)(m_nOnePageMaxPlayer * 0.5f);
            if (nIndex < nNumber || m_ltSwornCreatePlayerModel.Count == m_nOnePageMaxPlayer)
            {
                fValued = 0;
            }
            else if (nIndex >= nNumber && nIndex < (m_ltSwornCreatePlayerModel.Count - nNumber))
            {
                // Each row past the first half page moves the bar one step; the steps are the
                // rows beyond the first page.
                fValued = (nIndex - nNumber) * (1f / Math.Max(m_ltSwornCreatePlayerModel.Count - m_nOnePageMaxPlayer, 1)); ;
            }
            else
            {
                fValued = 1;
            }

            // Only the scroll bar that matches the view's movement direction is set; other
            // movement types, or a missing bar, leave the view where it is.
            if (m_uiSwornPlayerScrollView.movement == UIScrollView.Movement.Horizontal && m_uiSwornPlayerScrollView.horizontalScrollBar != null)
            {
                m_uiSwornPlayerScrollView.horizontalScrollBar.value = fValued;
            }
            else if (m_uiSwornPlayerScrollView.movement == UIScrollView.Movement.Vertical && m_uiSwornPlayerScrollView.verticalScrollBar != null)
            {
                m_uiSwornPlayerScrollView.verticalScrollBar.value = fValued;
            }
        }
       
        /// <summary>
        /// Once the order is complete the post name is cleared; otherwise the model supplies the
        /// post of the member now being placed.
        /// </summary>
        void UpdatePost()
        {
            if (m_uiSwornSecondStep != null)
            {
                if (m_aMySwornCreateModel.BSortSwornPlayerBeMax)
                {
                    m_uiSwornSecondStep.SetUpPost(string.Empty);
                }
                else
                {
                    m_uiSwornSecondStep.SetUpPost(m_aMySwornCreateModel.GetNowSortPlayerPost());
                }
            }
        }


        #region 事件

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickClose(GameObject go)
        {
            // The confirmation title depends on the stage (Apply or no model versus later stages),
            // and a leader always gets a separate title. The content depends only on leadership.
            // Example: a leader in EnsureSort gets title 90095832 and content 90095831. Confirming
            // runs ClickClose.
            if(m_iUiLogic == null)
            {
                return;
            }
            int nTitleMessageBoxStrID = m_aMySwornCreateModel == null || m_aMySwornCreateModel.SwornCreateType == ESwornCreateType.Apply ? 90095829 : 90095830;
            int nContentMessageBoxStrID = m_iUiLogic.BDragonTeamLeader == false ? 90095828 : 90095831;
            nTitleMessageBoxStrID = m_iUiLogic.BDragonTeamLeader == true ? 90095832 : nTitleMessageBoxStrID;
            m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(
                CTools.GetTextByStrID(nContentMessageBoxStrID)
                , CTools.GetTextByStrID(nTitleMessageBoxStrID), ClickClose);
        }


        void ClickClose()
        {
            // Closes through the logic rather than this panel alone, only after the player
            // confirms the ask box.
            m_iUiLogic.Close();
        }

        /// <summary>
        /// 点击聊天按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickChatBtn(GameObject go)
        {
            // Forwards to the logic's chat handler; the red point is cleared or set only through
            // the logic's event.
            if(m_iUiLogic != null)
            {
                m_iUiLogic.OnClickChatBtn();
            }
        }

        /// <summary>
        /// 点击语音聊天按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickVoiceChatBtn(GameObject go , bool state)
        {
            // Pressing starts a recording on the Laba channel. On release, the recording is sent
            // only if the pointer is still over the button; otherwise it is cancelled.
            if(m_iUiLogic == null)
            {
                return;
            }
            if (state)
            {
                m_iUiLogic.MoudlePlay.SocialLogic.RecordSound(E_ChannelType.Laba, 0);
            }
            else
            {
                if (UICamera.hoveredObject == go)
                {
                    m_iUiLogic.MoudlePlay.SocialLogic.SendRecord();
                }
                else
                {
                    m_iUiLogic.MoudlePlay.SocialLogic.CancelRecord();
                }
            }
        }

        void OnClickSetTitleName(GameObject go)
        {
            // Sends the title only if it is non-empty, the logic exists and SwornConfigData
            // accepts its size; an empty title is logged instead.
            string strTitle = null;
            if(m_uiSwornThirdlyStep != null)
            {
                strTitle = m_uiSwornThirdlyStep.GetEnsureTitleName();
            }
            if(m_iUiLogic != null && string.IsNullOrEmpty(strTitle) == false)
            {
                if (SwornConfigData.Get().IsTitleNameSizeSuitable(strTitle, m_iUiLogic.MoudlePlay))
                {
                    m_iUiLogic.OnClickSetTitleName(strTitle);
                }
            }
            else
            {
                LiteCommon.BLog.E("修改名字为空" + strTitle);
            }
        }

        void OnClickSelect(GameObject go)
        {
            // Needs a selected row with a non-zero RoleID; the chosen role is passed to the
            // logic's SwornStatus.
            if (m_iUiLogic != null && m_aSelectPanel != null && m_aSelectPanel.RoleID != 0)
            {
                m_iUiLogic.SwornStatus(m_aSelectPanel.RoleID);
            }
        }

        void OnClickReturn(GameObject go)
        {
            // The return button is greyed at SwornSortPos 1, but this handler still forwards
            // whenever the logic exists.
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickReturn();
            }
        }

        void OnClickEnsureOver(GameObject go)
        {
            // Reachable only through the confirm-order button, which SetUpEnsureOver shows to the
            // leader once the order is complete.
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickEnsureOver();
            }
        }

        /// <summary>
        /// 点击开始结义
        /// </summary>
        /// <param name="go"></param>
        void OnClickStartSworn(GameObject go)
        {
            // Forwards to the logic; the first step keeps this button grey for non-leaders and
            // while fewer than two players are listed.
            if (m_iUiLogic != null)
            {
                m_iUiLogic.StartSworn();
            }
        }
        /// <summary>
        /// 点击邀请玩家
        /// </summary>
        /// <param name="go"></param>
        void OnClickInvite(GameObject go)
        {
            // Opens the logic's invite list; this button is active whenever the first step is
            // shown.
            if(m_iUiLogic != null)
            {
                m_iUiLogic.OnClickInviteList();
            }
        }
        #endregion








    }
}
