/*
 * Drives the horn chat window: a 25-character text box with inline attachments, a press-and-hold
 * voice button, a live horn item count and a shortcut to where horn items can be obtained. Init
 * casts the logic object and restores any saved draft. ShowFinished then hooks the logic, social
 * and bag events, wires the buttons and builds the attachment panel. Release unhooks the same
 * events and tears the panel down. A text message is sent only while the bag holds at least one
 * horn item. m_aInputData pairs the visible text with the attachments inserted into it, and it is
 * cleared only after a send that reports no error.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiHornChatDesigner : NGUIDesignerBase
	{
        /// <summary>
        /// Used as the input box's character limit, as the cap when appending attachment text, and
        /// as the denominator of the remaining-characters label.
        /// </summary>
        const int CONST_CHAR_LIMIT = 25;//输入框字数限制

        [Tooltip("语音切换按钮")]
        [SerializeField]
        private GameObject					m_objVoiceBtn;		//语音切换按钮

        [Tooltip("文字切换按钮")]
        [SerializeField]
        private GameObject					m_objWordBtn;		//文字切换按钮

        [Tooltip("输入框")]
        [SerializeField]
        private UIInput						m_uiInputBox;		//输入框

        [Tooltip("发送语音按钮")]
        [SerializeField]
        private GameObject					m_objSendVoiceBtn;	//发送语音按钮

        [Tooltip("附件按钮")]
        [SerializeField]
        private GameObject					m_objAttachBtn;		//附件按钮

        [Tooltip("发送文字按钮")]
        [SerializeField]
        private GameObject					m_objSendWordBtn;	//发送文字按钮

        [Tooltip("关闭按钮")]
        [SerializeField]
        private GameObject					m_objCloseBtn;		//关闭按钮

        [Tooltip("附件窗口挂点")]
        [SerializeField]
        private Transform					m_trsAttachment;    //附件窗口挂点

        [Tooltip("获取喇叭按钮")]
        [SerializeField]
        private GameObject m_objGetHornBtn;

        [Tooltip("当前喇叭道具数量")]
        [SerializeField]
        private UILabel m_lbHornItemCount;

        [Tooltip("当前输入文字个数统计")]
        [SerializeField]
        private UILabel m_lbCurInputChatCount;

        [Tooltip("获取喇叭途径界面父节点")]
        [SerializeField]
        private Transform GetHornWayTS;

        /// <summary>
        /// Holds the designer's logic already cast to UiHornChatLogic, so horn-specific members can
        /// be reached without casting again.
        /// </summary>
        UiHornChatLogic					m_iLogic;			//不要使用NGUILogicBase.CLogic，逻辑类型会对不上。
        UiMainChatAttachmentChoosePanel m_aAttachPanel; //附件面板
        /// <summary>
        /// Tracks the attachments in the box, so the displayed text can be turned into the final
        /// message string when sending.
        /// </summary>
        CChatInputData					m_aInputData;		//输入构成相关
        //是否文字聊天
        private bool m_bWordChat = true;
        /// <summary>
        /// Created lazily on the first click on the get-horn button and reused afterwards; it stays
        /// null until then.
        /// </summary>
        UiQuickItemOriginLogic m_aQuickItemOriginLogic;

		/// <summary>
		/// Set only while a recording started by pressing the voice button is still open, so a
		/// release sends or cancels at most once.
		/// </summary>
		bool m_bIsRecord;

        private bool IsWordChat
        {
            get
            {
                return m_bWordChat;
            }
            // Switches the whole input row at once. Text mode shows the box, the attach button,
            // the send-text button and the voice-switch button. Voice mode shows only the
            // hold-to-talk button and the text-switch button.
            set
            {
                m_bWordChat = value;
                if (m_objVoiceBtn != null)
                    m_objVoiceBtn.SetActive(m_bWordChat);
                if (m_objWordBtn != null)
                    m_objWordBtn.SetActive(!m_bWordChat);
                if (m_uiInputBox != null)
                    m_uiInputBox.gameObject.SetActive(m_bWordChat);
                if (m_objAttachBtn != null)
                    m_objAttachBtn.SetActive(m_bWordChat);
                if (m_objSendWordBtn != null)
                    m_objSendWordBtn.SetActive(m_bWordChat);
                if (m_objSendVoiceBtn != null)
                    m_objSendVoiceBtn.SetActive(!m_bWordChat);
            }

        }


        private int HornItemId
        {
            get
            {
                // Takes the part before the first ':' of the configured string. For example,
                // "1001:5" gives item id 1001. A non-numeric first part makes int.Parse throw.
                return int.Parse(GameConfigData.Get().sHornGameConfig.Split(':')[0]);
            }
        }

        #region implemented abstract members of NGUIDesignerBase

        public override void Init()
        {
			base.Init();
            m_iLogic = (UiHornChatLogic)UiLogic;
            // Sets the backing field directly, so no widgets change here; ShowFinished applies the
            // visible text-mode state through the property.
            m_bWordChat = true;
            m_aInputData = new CChatInputData();

            if (m_uiInputBox != null)
                m_uiInputBox.characterLimit = CONST_CHAR_LIMIT;
            // Puts the draft kept on the logic object back into the box when the window is
            // rebuilt.
            if (m_uiInputBox != null && !string.IsNullOrEmpty(m_iLogic.m_strInputMsg))
            {
                m_uiInputBox.value = m_iLogic.m_strInputMsg;
            }

        }

        public override void ShowFinished()
        {
            // Assigned rather than added, so it replaces any other handler; Release sets it back
            // to null.
            m_iLogic.MoudlePlay.SocialLogic.EventInsertAttachment = OnInsertAttachment;
            m_iLogic.EventReplaceInput += OnReplaceInput;
            m_iLogic.EventSetAttachmentWindow += OnSetAttachmentWindow;
            m_iLogic.m_iMoudlePlay.SocialLogic.EventHistoryListFresh += OnHistoryListFresh;
            m_iLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += RefreshHronCount;

            AddEventListener();
            //默认文字聊天
            IsWordChat = true;
            int id;
            // The panel is parented under m_trsAttachment and initialised with the id that
            // CreateOnePanel returns.
            m_aAttachPanel = ToolsForUI.CreateOnePanel<UiMainChatAttachmentChoosePanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatSelectedWindow/ui_BigChatSelectedWindow.prefab", m_iLogic, m_trsAttachment, this, out id);
            m_aAttachPanel.Init(m_iLogic,id);
            // Both labels are filled once here; after this, the bag update event and the box's
            // onChange keep them current.
            RefreshHornCount();
            RefreshInputChatCount();
            base.ShowFinished();
        }

        // 卸载内容
        public override void Release()
        {
            m_iLogic.MoudlePlay.SocialLogic.EventInsertAttachment = null;
            m_iLogic.EventReplaceInput -= OnReplaceInput;
            m_iLogic.EventSetAttachmentWindow -= OnSetAttachmentWindow;
            m_iLogic.m_iMoudlePlay.SocialLogic.EventHistoryListFresh -= OnHistoryListFresh;
            // Each of these lines undoes the matching subscription in ShowFinished; leaving one
            // out would keep this destroyed window reachable from the event.
            m_iLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= RefreshHronCount;

            // The panel is released and removed through the logic object, then the reference is
            // dropped so later callbacks skip it.
            if (m_aAttachPanel)
            {
                m_aAttachPanel.Release();
                m_iLogic.RemovePanel(m_aAttachPanel.gameObject);
                m_aAttachPanel = null;
            }

            if (m_aQuickItemOriginLogic != null)
            {
                m_aQuickItemOriginLogic.Close();
            }

            base.Release();
        }

        #endregion added abstract members of NGUIDesignerBase

        void AddEventListener()
        {
            if (m_objCloseBtn)
            {
                // Handlers are assigned with '=' instead of added, so wiring again replaces them
                // rather than stacking duplicates.
                UIEventListener.Get(m_objCloseBtn).onClick = OnClickClose;
            }

            if (m_objVoiceBtn)
            {
                UIEventListener.Get(m_objVoiceBtn).onClick = OnClickVoice;
            }

            if (m_objWordBtn)
            {
                UIEventListener.Get(m_objWordBtn).onClick = OnClickWord;
            }

            if (m_objAttachBtn)
            {
                UIEventListener.Get(m_objAttachBtn).onClick = OnClickAdd;
            }

            if (m_objSendWordBtn)
            {
                UIEventListener.Get(m_objSendWordBtn).onClick = OnSendWord;
            }

            if (m_objSendVoiceBtn)
            {
                // onPress fires on both press and release, which lets one handler start a
                // recording and then finish it.
                UIEventListener.Get(m_objSendVoiceBtn).onPress = OnStartVoice;
            }

            if (m_uiInputBox)
            {
                EventDelegate.Remove(m_uiInputBox.onChange, OnInputBoxChange);//卸载避免引用累加
                EventDelegate.Add(m_uiInputBox.onChange, OnInputBoxChange);
            }

            if (m_objGetHornBtn != null)
            {
                UIEventListener.Get(m_objGetHornBtn).onClick = OnClickGetHorn;
            }
        }

        /// <summary>
        /// 开始语音录音
        /// </summary>
        /// <param name="go"></param>
        /// <param name="state"> True是按钮按下 False是按钮 弹起</param>
        void OnStartVoice(GameObject go, bool state)
        {
			if(state)
			{//按下语音按钮开始计时，开始录音
				m_iLogic.m_iMoudlePlay.SocialLogic.RecordSound(m_iLogic.CurrTalkType);
				m_bIsRecord = true;
			}else
			{
                // The release counts as a send only if the pointer is still over the voice button.
                // Releasing anywhere else cancels the recording.
                if (UICamera.hoveredObject == go)
				{//语音输入完成，松开按钮，开始发送
					if (m_bIsRecord)
					{
						m_bIsRecord = false;
						m_iLogic.m_iMoudlePlay.SocialLogic.SendRecord();
					}
				}
				else
				{//取消语音输入
					if(m_bIsRecord)
					{
						m_bIsRecord = false;
						m_iLogic.m_iMoudlePlay.SocialLogic.CancelRecord();
					}
				}
			}
        }

        /// <summary>
        /// 发送文本聊天消息
        /// </summary>
        /// <param name="go"></param>
        void OnSendWord(GameObject go)
        {
            // The horn count ignores binding and is checked before anything else. With zero horns,
            // a notice is shown and nothing is sent.
            int number = m_iLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(HornItemId);
            if (number <= 0)
            {
                m_iLogic.MoudlePlay.ShowNotice(90094959);
                return;
            }
            if (m_iLogic != null && m_uiInputBox != null)
            {
                //消息记录，如无异常则清空字符串
                string sErrorMsg = m_iLogic.SendMessage(m_aInputData.GetFinalString(m_uiInputBox.value));
                if (string.IsNullOrEmpty(sErrorMsg))
                {
                    if (m_uiInputBox)
                    {
                        m_uiInputBox.value = string.Empty;
                    }

                    m_aInputData.ClearAttach();
                }
            }
        }

        /// <summary>
        /// 点击添加，打开附件面板
        /// </summary>
        /// <param name="go"></param>
        void OnClickAdd(GameObject go)
        {
            // Passes false, whereas the get-horn button passes true to hide the panel. The
            // item-source popup is also closed if it is showing.
            if (m_aAttachPanel)
                m_aAttachPanel.AutoOpenClose(false);

            if (m_aQuickItemOriginLogic != null && m_aQuickItemOriginLogic.IsShowing)
            {
                m_aQuickItemOriginLogic.Close();
            }
        }

        /// <summary>
        /// 点击文字按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickWord(GameObject go)
        {
            IsWordChat = true;
        }

        /// <summary>
        /// 点击语音按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickVoice(GameObject go)
        {
            IsWordChat = false;
        }
        /// <summary>
        /// 点击关闭界面
        /// </summary>
        /// <param name="go"></param>
        void OnClickClose(GameObject go = null)
        {
            m_iLogic.Close();
        }
        #region 引用反射函数

        void OnInputBoxChange()
        {
            RefreshInputChatCount();
        }

        /// <summary>
        /// 用调用者传入字符串插入到附加输入框
        /// </summary>
        /// <param name="strAttach"></param>
        void OnInsertAttachment(string strAttach)
        {
            if (m_uiInputBox)
            {
                // The attachment text is appended only if the result still fits the limit. For
                // example, 20 characters plus a 6-character attachment gives 26, which is over 25,
                // so the box is left unchanged.
                string sAddStr = m_aInputData.AddOneAttach(strAttach);
                if (m_uiInputBox.value.Length + sAddStr.Length <= CONST_CHAR_LIMIT)
                {
                    m_uiInputBox.value += sAddStr;
                } 
            }
        }
        /// <summary>
        /// 替换整个输入框
        /// </summary>
        /// <param name="strReplace"></param>
        void OnReplaceInput(string strReplace)
        {
            if (m_uiInputBox)
            {
                // InitInputData rebuilds the tracking from the given string and returns the text
                // to display.
                m_uiInputBox.value = m_aInputData.InitInputData(strReplace);
            }
        }

        void OnSetAttachmentWindow(bool bShow)
        {
            if (m_aAttachPanel)
            {
                if (bShow)
                {
                    m_aAttachPanel.OpenMe();
                }
                else
                {
                    m_aAttachPanel.CloseMe(null);
                }
            }
        }

        void OnHistoryListFresh()
        {
            if (m_aAttachPanel)
            {
                // Passes the logic object so the panel can rebuild its history list from the
                // current chat history.
                m_aAttachPanel.UpdateHistoryList(m_iLogic);
            }
        }
        #endregion

        //刷新喇叭道具或者数量
        void RefreshHronCount(CBagInfo bagInfo,E_BagUpdateType eType)
        {
            // Matches the bag update event's signature. Its arguments are ignored, and any bag
            // change simply recounts horns.
            RefreshHornCount();
        }

        void RefreshHornCount()
        {
            int number = m_iLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(HornItemId);
            SetHronCount(number.ToString());
        }
        //设置喇叭数量
        void SetHronCount(string _str)
        {
            if (m_lbHornItemCount != null)
            {
                m_lbHornItemCount.text = _str;
            }

        }

        //获取喇叭
        void OnClickGetHorn(GameObject go)
        {
            //隐藏附件
            if (m_aAttachPanel != null)
                m_aAttachPanel.AutoOpenClose(true);
            
            // Built once on first use; later clicks reopen the same instance, anchored under
            // GetHornWayTS, for the configured horn item.
            if (m_aQuickItemOriginLogic == null)
            {
                m_aQuickItemOriginLogic = new UiQuickItemOriginLogic(m_iLogic.MoudlePlay);
            }

            m_aQuickItemOriginLogic.OpenByItemId(HornItemId, GetHornWayTS);
        }

        void RefreshInputChatCount()
        {
            if (m_lbCurInputChatCount != null)
            {
                // Shows characters remaining, not characters typed. For example, 10 typed
                // characters give the localized prefix followed by "15/25". The shared
                // StringBuilderEx instance is cleaned before use so earlier content does not leak
                // in.
                string sCountStr = StringBuilderEx.Instance.Clean().Append(CTools.GetTextByStrID(90190125)).Append((CONST_CHAR_LIMIT - m_uiInputBox.value.Length).ToString()).Append("/").Append(CONST_CHAR_LIMIT.ToString()).Get();
                m_lbCurInputChatCount.text = sCountStr;
            }
        }
    }
}
