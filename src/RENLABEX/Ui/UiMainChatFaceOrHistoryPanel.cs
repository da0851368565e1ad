/*
 * Shows one entry of a chat panel, either a face sprite picked from a string or a history line
 * drawn by a ChatItem. A click on m_objClicker hands the stored content to the caller's callback.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui {
    public class UiMainChatFaceOrHistoryPanel : NGUIPanelBase {

        /// <summary>
        /// 这个面板有两个部分：1是表情；2是记录
        /// </summary>

        public UISprite m_aFace;
        public ChatItem m_aHistory;
        public GameObject m_objClicker;

        private CLogicSocial.CChatMsgInfo m_aContent;
        private string m_strContent = string.Empty;

        public override void Init() {
            base.Init();
        }

        public override void Release() {
            if (m_aHistory) {
                m_aHistory.Release();
            }
            base.Release();
        }

        /// <summary>
        /// The click handler reads m_strContent when clicked, so it passes the latest stored value.
        /// Assigning onClick replaces the earlier handler instead of adding another.
        /// </summary>
        public void SetContent(string strContent, System.Action<string> eventCallBack) {
            m_strContent = strContent;
            if (m_aFace) {
                SetFaceSpriteByFaceString(strContent, m_aFace);
            }
            if (m_objClicker) {
                UIEventListener.VoidDelegate callBack = delegate(GameObject go) {
                    if (eventCallBack !=null) {
                        eventCallBack(m_strContent);
                    }
                };
                UIEventListener.Get(m_objClicker).onClick = callBack;
            }
        }


        public void SetContent(CLogicSocial.CChatMsgInfo aContent, System.Action<CLogicSocial.CChatMsgInfo> eventCallBack) {
            m_aContent = aContent;
            if (m_objClicker) {
                UIEventListener.VoidDelegate callBack = delegate(GameObject go) {
                    if (eventCallBack != null) {
                        eventCallBack(m_aContent);
                    }
                };
                UIEventListener.Get(m_objClicker).onClick = callBack;
            }

            if (m_aHistory) {
                if (m_objClicker) {
                    UIWidget widget = m_objClicker.GetComponent<UIWidget>();
                    if (widget) {
                        // The history line is limited to 70% of the clicker widget's width, e.g.
                        // 400 gives 280.
                        m_aHistory.MaxLineWidth = (int)(widget.width*0.7f);
                    }
                }
                // UiLogic is copied before SetOneLineContent so the item draws with this panel's
                // logic.
                m_aHistory.UiLogic = this.UiLogic;
                m_aHistory.SetOneLineContent(m_aContent.m_strContent, aContent);
            }
        }
    }
}
