/*
 * Drives a quick-reply chat window that lists the roles that mentioned the player and shows the
 * chat history with the selected one. Init wires the social events, the list cell factory, the
 * input callbacks and the button clicks. ShowFinished then fills the list, and each cell calls
 * SelectItem, which toggles the cells and calls ShowChatContent to rebuild the message bubbles and
 * prefill the input with an @ mention of that role. Sending, closing and the emoji chooser go
 * through the logic object. Every spawned GameObject is tracked so rebuilds and Release can remove
 * it, and each message shown is collected to be marked read on close.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using CChatMsgInfo = RENLABEX.Game.CLogicSocial.CChatMsgInfo;

namespace RENLABEX.Ui
{
    public class UiChatQuickAtFriendDesigner : NGUIDesignerBase
    {
        #region Inspector列表

        [SerializeField]
        [Header("左侧ListControl")]
        RENLABEXListControl m_listControl;

        [SerializeField]
        [Header("点击关闭")]
        GameObject m_objClose;

        [SerializeField]
        [Header("聊天挂点")]
        UITable ChatTable;

        [SerializeField]
        [Header("聊天挂点ScrollView")]
        UIScrollView ChatTableScrollView;

        [SerializeField]
        [Header("输入")]
        UIInput Enter;

        [SerializeField]
        [Header("发送")]
        GameObject Send;

        [SerializeField]
        [Header("表情按钮")]
        GameObject ExpressionButton;

        [SerializeField]
        [Header("表情挂点")]
        GameObject ExpressionRoot;

        #endregion

        /// <summary>
        /// UiLogic cast to the window's logic type; it supplies the role ids, messages, role info,
        /// panel creation and sending used throughout.
        /// </summary>
        UiChatQuickAtFriendLogic m_iLogic;
        UiMainChatAttachmentChoosePanel m_aAttachPanel;
        /// <summary>
        /// Tracks the @ attachment inside the input text; created in Init and set to null in
        /// Release, so the input and send callbacks rely on Init having run.
        /// </summary>
        CChatInputData m_aInputData;

        /// <summary>
        /// Base depth for child panels, one above the window; the emoji chooser is placed 100 above
        /// this.
        /// </summary>
        int m_PanelDepth;
        /// <summary>
        /// New role id of the selected cell; 0 means none, and OnClickSend will not send while it
        /// is not positive.
        /// </summary>
        int curSeleItemNewRoleId = 0;
        /// <summary>
        /// Whether the pending text still carries the @ mention; passed to SendMessage and kept
        /// current by OnInputBoxChange.
        /// </summary>
        bool m_bIsAtMessage = false;

        /// <summary>
        /// Every item panel set up by OnSetUpObj, kept so SelectItem can uncheck them all and check
        /// the matching one.
        /// </summary>
        List<UiChatQuickAtFriendItemPanel> ltChatAtFriendItemPanel = new List<UiChatQuickAtFriendItemPanel>();
        /// <summary>
        /// Time separators and chat bubbles spawned by ShowChatContent; removed on each rebuild and
        /// in Release.
        /// </summary>
        List<GameObject> m_ArrObj = new List<GameObject>();
        public override void Init()
        {
            base.Init();
            m_aInputData = new CChatInputData();
            m_iLogic = UiLogic as UiChatQuickAtFriendLogic;
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.SocialLogic.EventNewAtInfos += OnNewAtInfos;
                m_iLogic.MoudlePlay.SocialLogic.EventInsertAttachment += OnInsertAttachment;
            }
            if (m_listControl != null)
            {
                m_listControl.EventSetupObj = OnSetUpObj;
            }

            if (Enter)
            {
                // Removing before adding keeps a repeated Init from registering OnInputBoxChange
                // twice.
                EventDelegate.Remove(Enter.onChange, OnInputBoxChange);
                EventDelegate.Add(Enter.onChange, OnInputBoxChange);
                Enter.EventTailorLabel = TailorLabel;
            }
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(Send, OnClickSend);
            ToolsForUI.AddClickEvent(ExpressionButton, OnClickExpressionButton);
            m_PanelDepth = UiLogic.WindowDepth + 1;

            // Tears down any emoji chooser left from an earlier use before the window is shown
            // again.
            if (m_aAttachPanel != null)
            {
                m_aAttachPanel.Release();
                m_iLogic.RemovePanel(m_aAttachPanel.gameObject);
                m_aAttachPanel = null;
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            ShowUI();
        }

        public override void Release()
        {
            if (m_listControl != null)
            {
                m_listControl.EventSetupObj = null;
                m_listControl.Release(UiLogic);
            }
            if (m_ArrObj != null)
            {
                for (int i = 0; i < m_ArrObj.Count; i++)
                {
                    m_iLogic.RemovePanel(m_ArrObj[i]);
                }
                m_ArrObj.Clear();
            }
            if (ltChatAtFriendItemPanel != null)
            {
                for (int i = 0; i < ltChatAtFriendItemPanel.Count; i++)
                {
                    m_iLogic.RemovePanel(ltChatAtFriendItemPanel[i].gameObject);
                }
                ltChatAtFriendItemPanel.Clear();
            }
            if (ltReadChatInfos.Count > 0)
            {
                ltReadChatInfos.Clear();
            }

            if (m_aAttachPanel != null)
            {
                m_aAttachPanel.Release();
                m_iLogic.RemovePanel(m_aAttachPanel.gameObject);
                m_aAttachPanel = null;
            }

            // Undoes the two subscriptions made in Init, so the social logic stops calling into
            // this window once it is released.
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.SocialLogic.EventNewAtInfos -= OnNewAtInfos;
                m_iLogic.MoudlePlay.SocialLogic.EventInsertAttachment -= OnInsertAttachment;
            }
            // Clears the selection and mention state so a reopened window starts with nothing
            // selected.
            curSeleItemNewRoleId = 0;
            roleInfo = null;
            m_aInputData = null;
            curAtName = string.Empty;
            m_bIsAtMessage = false;
            base.Release();
        }

        void ShowUI()
        {
            // With no role ids it does nothing, leaving the list and chat area unchanged;
            // otherwise it sizes the list to one cell per id, refreshes it and selects the first
            // id.
            if (m_listControl != null && m_iLogic.GetCurAtListRoleIds() != null && m_iLogic.GetCurAtListRoleIds().Count > 0)
            {
                int nDataNum = m_iLogic.GetCurAtListRoleIds().Count;
                m_listControl.RefreshCellCount(nDataNum, true, true);
                m_listControl.Refresh(false);
                ShowDefaultContent();
            }
        }
        void ShowDefaultContent()
        {
            if (m_iLogic.GetCurAtListRoleIds().Count > 0)
            {
                int newRoleId = m_iLogic.GetCurAtListRoleIds()[0];
                SelectItem(newRoleId);
            }
        }

        /// <summary>
        /// Cell factory for the list control: it reuses a queued cell if one exists, otherwise it
        /// loads the item prefab under the list. A cell without UiChatQuickAtFriendItemPanel is
        /// removed and null is returned. nIndex must be a valid index into the current role id
        /// list.
        /// </summary>
        GameObject OnSetUpObj(int nIndex)
        {
            GameObject aBit = null;
            List<int> ltRoleIds = m_iLogic.GetCurAtListRoleIds();
            if (ltRoleIds != null && ltRoleIds.Count > 0)
            {
                if (m_listControl.CellQueue.Count > 0)
                {
                    aBit = m_listControl.CellQueue.Dequeue();
                }
                else
                {
                    aBit = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChat_AtNews_List.prefab", m_listControl.transform);
                }
                if (aBit == null)
                {
                    return null;
                }
                UiChatQuickAtFriendItemPanel aView_ChooseItem = aBit.GetComponent<UiChatQuickAtFriendItemPanel>();
                if (aView_ChooseItem == null)
                {
                    UiLogic.RemovePanel(aBit);
                    return null;
                }
                aView_ChooseItem.UiLogic = UiLogic;
                aView_ChooseItem.Init();

                // The cell keeps SelectItem as its click callback, so clicking it selects this
                // role id.
                aView_ChooseItem.SetData(m_iLogic.GetCurAtListRoleIds()[nIndex], SelectItem);

                // A set-up cell is appended only once, so refreshes that reuse a panel do not add
                // it again; SelectItem only toggles them.
                if (!ltChatAtFriendItemPanel.Contains(aView_ChooseItem))
                    ltChatAtFriendItemPanel.Add(aView_ChooseItem);
            }
            return aBit;
        }

        /// <summary>
        /// Rebuilds the chat area for one role. It removes the previous objects, adds a time label
        /// and a bubble for each message in order, and then prefills the input with the role's @
        /// mention.
        /// </summary>
        void ShowChatContent(int newRoleId)
        {
            if (m_ArrObj != null)
            {
                for (int i = 0; i < m_ArrObj.Count; i++)
                {
                    m_iLogic.RemovePanel(m_ArrObj[i]);
                }
                m_ArrObj.Clear();
            }

            if (ChatTable != null)
            {
                List<CChatMsgInfo> ltChatInfos = m_iLogic.GetLtChatInfoByRoleId(newRoleId);
                if (ltChatInfos != null && ltChatInfos.Count > 0)
                {
                    CChatMsgInfo lastChatInfo = null;
                    for (int i = 0; i < ltChatInfos.Count; i++)
                    {
                        if (lastChatInfo != null)
                        {
                            // The gap to the previous message is integer-divided by 60 and
                            // compared with the configured interval. For example, a gap of 185
                            // gives 3, so an interval of 3 or less inserts an HH:mm label of this
                            // message's send time before its bubble.
                            int currTime = ltChatInfos[i].m_SendTime - lastChatInfo.m_SendTime;
                            if (currTime / 60 >= GameConfigData.Get().time_interval)
                            {
                                GameObject goTime = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWndow_timeModel.prefab", ChatTable.transform);
                                if (goTime != null)
                                {
                                    goTime.transform.localScale = Vector3.one;
                                    var aComponments = goTime.GetComponentInChildren<UILabel>();
                                    if (null != aComponments)
                                    {
                                        aComponments.text = CTools.ConvertIntDateTime(ltChatInfos[i].m_SendTime)
                                            .ToString("HH:mm", DateTimeFormatInfo.InvariantInfo);
                                    }

                                    m_ArrObj.Add(goTime);
                                }
                            }
                            lastChatInfo = ltChatInfos[i];
                        }
                        else
                        {
                            lastChatInfo = ltChatInfos[i];
                        }

                        GameObject goChat = null;
                        // A bubble is made only when the message has assign ids; a message without
                        // them gets none. The self or other prefab is chosen by whether that list
                        // contains newRoleId integer-divided by 10, so an id of 1234 checks for
                        // 123.
                        if (ltChatInfos[i].ltAssignIds != null && ltChatInfos[i].ltAssignIds.Count > 0)
                        {
                            int Id = newRoleId / 10;
                            if (ltChatInfos[i].ltAssignIds.Contains(Id))
                            {
                                goChat = m_iLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChat_AtNews_SelfChat_Model.prefab", ChatTable.transform);
                            }
                            else
                            {
                                goChat = m_iLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChat_AtNews_OtherChat_Model.prefab", ChatTable.transform);
                            }
                        }
                        if (goChat != null)
                        {
                            goChat.transform.localPosition = Vector3.zero;
                            goChat.transform.localScale = Vector3.one;
                            var aItem = goChat.GetComponent<ChatItem>();
                            if (aItem != null)
                            {
                                // Bubbles wrap at 60% of the scroll panel width; for example, a
                                // width of 500 gives 300.
                                aItem.MaxLineWidth = (int)(ChatTableScrollView.panel.width * 0.6f);
                                aItem.UiLogic = UiLogic;
                                aItem.SetContent(ltChatInfos[i], m_iLogic);
                            }
                            m_ArrObj.Add(goChat);
                        }
                    }

                    // Reposition lays out the new children, then the scroll view is reset and its
                    // vertical bar is set to 1, the end of its range.
                    ChatTable.Reposition();
                    if (ChatTableScrollView != null)
                    {
                        ChatTableScrollView.ResetPosition();
                        ChatTableScrollView.verticalScrollBar.value = 1.0f;
                    }

                    // Each displayed message is added to ltReadChatInfos at most once, for
                    // OnClickClose to mark as read.
                    List<CChatMsgInfo> ltReadInfos = m_iLogic.GetLtChatInfoByRoleId(newRoleId);
                    if (ltReadInfos != null && ltReadInfos.Count > 0)
                    {
                        for (int i = 0; i < ltReadInfos.Count; i++)
                        {
                            if (!ltReadChatInfos.Contains(ltReadInfos[i]))
                            {
                                ltReadChatInfos.Add(ltReadInfos[i]);
                            }
                        }
                    }
                }
            }

            // Whether or not any messages exist, the input is prefilled with the role's formatted
            // @ name. That text also becomes curAtName, which OnClickSend and OnInputBoxChange
            // compare against.
            roleInfo = m_iLogic.GetAtRoleInfoByNewRoleId(newRoleId);
            if (roleInfo != null)
            {
                List<string> ltStrNames = new List<string>();
                ltStrNames.Add(roleInfo.strName);
                string strNewInput = m_aInputData.AddOneAtAttach(m_iLogic.MoudlePlay.SocialLogic.GetFormatAtNameString(ltStrNames));
                m_iLogic.m_strInputMsg = strNewInput;
                curAtName = strNewInput;
                m_bIsAtMessage = true;
            }
            if (Enter)
            {
                Enter.value = m_iLogic.m_strInputMsg;
            }
        }

        void OnClickClose(GameObject go)
        {
            //关闭视图前将所有已经展示过的消息记录为已读
            if (ltReadChatInfos != null && ltReadChatInfos.Count > 0)
            {
                for (int i = 0; i < ltReadChatInfos.Count; i++)
                {
                    //设置临时已读
                    m_iLogic.SetReadStatus(ltReadChatInfos[i]);
                }
            }         
            // Closes the emoji chooser before the window itself closes.
            if (m_aAttachPanel != null)
            {
                m_aAttachPanel.CloseMe(null);
            }
            UiLogic.Close();
        }
        /// <summary>
        /// Sends only when the input has text and the selected role's info is found.
        /// GetFinalAtString combines the typed text with curAtName, and the chat type and target id
        /// come from that role's info. The input and the attachment are then cleared, and the emoji
        /// chooser is torn down both before and after.
        /// </summary>
        void OnClickSend(GameObject go)
        {
            if (m_aAttachPanel != null)
            {
                m_aAttachPanel.Release();
                m_iLogic.RemovePanel(m_aAttachPanel.gameObject);
                m_aAttachPanel = null;
            }
            if (Enter != null && !string.IsNullOrEmpty(Enter.value) && curSeleItemNewRoleId > 0)
            {
                CAtRoleInfo aAtRoleInfo = m_iLogic.GetAtRoleInfoByNewRoleId(curSeleItemNewRoleId);
                if (aAtRoleInfo != null)
                {
                    string finalInput = m_aInputData.GetFinalAtString(Enter.value, curAtName);
                    m_iLogic.SendMessage(aAtRoleInfo.eAtChatType, finalInput, aAtRoleInfo.nRoleId, m_bIsAtMessage);
                    Enter.value = string.Empty;
                    m_bIsAtMessage = true;
                    m_aInputData.ClearAttach();
                }
            }
            if (m_aAttachPanel != null)
            {
                m_aAttachPanel.Release();
                m_iLogic.RemovePanel(m_aAttachPanel.gameObject);
                m_aAttachPanel = null;
            }
        }
        /// <summary>
        /// Toggles the emoji chooser: it creates one under ExpressionRoot at m_PanelDepth + 100 so
        /// it draws above the window, or it releases and removes the open one.
        /// </summary>
        void OnClickExpressionButton(GameObject go)
        {
            if (m_aAttachPanel == null)
            {
                if (ExpressionRoot != null)
                {
                    GameObject aExpression = m_iLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_faceModel.prefab", ExpressionRoot.transform);
                    if (aExpression != null)
                    {
                        aExpression.transform.localPosition = Vector3.zero;
                        aExpression.transform.localScale = Vector3.one;
                        m_aAttachPanel = aExpression.GetComponent<UiMainChatAttachmentChoosePanel>();
                        if (m_aAttachPanel != null)
                        {
                            m_aAttachPanel.strChatFacePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_facelistmodel.prefab";
                            m_aAttachPanel.Init(m_iLogic, m_PanelDepth + 100);
                        }
                    }
                }
            }
            else
            {
                m_aAttachPanel.Release();
                m_iLogic.RemovePanel(m_aAttachPanel.gameObject);
                m_aAttachPanel = null;
            }
        }

        /// <summary>
        /// Unchecks every tracked cell, checks the one with this role id and rebuilds the chat;
        /// when no cells exist yet, only the stored selection changes.
        /// </summary>
        void SelectItem(int newRoleId)
        {
            if (ltChatAtFriendItemPanel != null && ltChatAtFriendItemPanel.Count > 0)
            {
                for (int i = 0; i < ltChatAtFriendItemPanel.Count; i++)
                {
                    ltChatAtFriendItemPanel[i].SetToggle(false);
                    if (newRoleId == ltChatAtFriendItemPanel[i].nNewRoleId)
                    {
                        ltChatAtFriendItemPanel[i].SetToggle(true);
                    }
                }

                ShowChatContent(newRoleId);
            }
            if (curSeleItemNewRoleId != newRoleId)
            {
                curSeleItemNewRoleId = newRoleId;
            }
        }
        //通知更新ListITem
        void OnNewAtInfos()
        {
            ShowUI();
            SelectItem(curSeleItemNewRoleId);
        }

        /// <summary>
        /// Set as Enter.EventTailorLabel in Init; it shows a fixed notice through the module.
        /// </summary>
        void TailorLabel()
        {
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.ShowNotice(90161018, 0);
            }
        }

        /// <summary>
        /// Formatted @ mention for the selected role; empty until ShowChatContent or
        /// OnInputBoxChange builds it.
        /// </summary>
        string curAtName = string.Empty;
        /// <summary>
        /// Info of the selected role, set by ShowChatContent and set to null in Release.
        /// </summary>
        CAtRoleInfo roleInfo = new CAtRoleInfo();
        /// <summary>
        /// Keeps the mention flag in step with the text. It stays true only while the input
        /// contains '@' and the full curAtName; otherwise this flag and the input data's flag are
        /// cleared. Empty input is refilled with curAtName, and the logic's stored message follows
        /// the text.
        /// </summary>
        void OnInputBoxChange()
        {
            bool bIsAt = true;
            if (curAtName.Equals(string.Empty) && roleInfo != null)
            {
                List<string> ltStrNames = new List<string>();
                ltStrNames.Add(roleInfo.strName);
                curAtName = m_aInputData.AddOneAtAttach(m_iLogic.MoudlePlay.SocialLogic.GetFormatAtNameString(ltStrNames));
            }
            if (!Enter.value.Contains("@"))
            {
                bIsAt = false;
            }
            else
            {
                if (!Enter.value.Contains(curAtName))
                    bIsAt = false;
            }
            if (!bIsAt)
            {
                m_bIsAtMessage = false;
                m_aInputData.SetBoolIsAt(false);
            }
            else
            {
                m_bIsAtMessage = true;
            }
            if (!Enter.value.Equals(string.Empty))
            {
                m_iLogic.m_strInputMsg = Enter.value;
            }
            else
            {
                Enter.value = curAtName;
                m_iLogic.m_strInputMsg = Enter.value;
            }
        }

        /// <summary>
        /// Messages displayed in this window, without duplicates, to be marked read on close.
        /// </summary>
        List<CChatMsgInfo> ltReadChatInfos = new List<CChatMsgInfo>();

        /// <summary>
        /// Appends an inserted emoji or attachment only if the combined byte count stays at 100 or
        /// less. For example, 96 bytes of text plus a 6-byte attachment is rejected whole.
        /// </summary>
        void OnInsertAttachment(string strAttach)
        {
            if (Enter && ToolsForUI.GetByteCount(Enter.value + strAttach) <= 100)
                Enter.value += strAttach;
        }

        /// <summary>
        /// Tears the emoji chooser down in the same order used elsewhere: Release, remove its
        /// GameObject, then clear the reference.
        /// </summary>
        void RemoveChatAttachmentChoose(GameObject go)
        {
            if (m_aAttachPanel != null)
            {
                m_aAttachPanel.Release();
                m_iLogic.RemovePanel(m_aAttachPanel.gameObject);
                m_aAttachPanel = null;
            }
        }
    }
}
