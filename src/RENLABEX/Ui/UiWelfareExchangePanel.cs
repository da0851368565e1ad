/*
 * Lets the player enter or paste a code and sends it to the server for exchange. Typing and
 * pasting both go through SetInput, which limits the field to 18 characters. Exchange checks the
 * text against an ASCII letters-and-digits pattern, then sends a CUseCDKMsg1267 or shows a notice,
 * and it clears the field in every case.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using ProtoBuf;
using System.Text.RegularExpressions;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiWelfareExchangePanel : UiWelfareBoardBase
    {
        [SerializeField, Header("锁定属性的条数")]
        public UIInput m_uiInputKey;

        [SerializeField, Header("粘帖")]
        public GameObject m_uiPaste;

        [SerializeField, Header("兑换")]
        public GameObject m_uiExchange;
        private UiWelfareLogic m_iWelfareLogic;

        /// <summary>
        /// Matches one or more ASCII letters or digits only, so spaces and other characters fail.
        /// </summary>
        private Regex reg = new Regex("^[A-Za-z0-9]+$");

        public override void Init()
        {
            // The logic is read before base.Init and is used later to show notices.
            m_iWelfareLogic = UiLogic as UiWelfareLogic;

            base.Init();

            if (m_uiPaste != null)
            {
                // The paste button is hidden at start, and its handler is attached anyway.
                m_uiPaste.SetActive(false);
                UIEventListener.Get(m_uiPaste).onClick = Paste;
            }

            if (m_uiExchange != null)
            {
                UIEventListener.Get(m_uiExchange).onClick = Exchange;
            }
            if (m_uiInputKey != null)
            {
                // Removing before adding keeps one onChange handler even when Init runs more than
                // once.
                EventDelegate.Remove(m_uiInputKey.onChange, NeedAncientJadeInput);
                EventDelegate.Add(m_uiInputKey.onChange, NeedAncientJadeInput);
            }
        }

        void NeedAncientJadeInput()
        {
            if (m_uiInputKey != null)
            {
                SetInput(m_uiInputKey.value);
            }
        }

        void Exchange(GameObject go)
        {
            // A code with any character outside A-Z, a-z or 0-9 gets the invalid-format notice and
            // is not sent.
            if (reg.IsMatch(m_uiInputKey.value))
            {
                if (!string.IsNullOrEmpty(m_uiInputKey.value))
                {
                    CUseCDKMsg1267 messagea = new CUseCDKMsg1267();
                    messagea.cdkcode = m_uiInputKey.value;
                    // The request goes through the game network connection; the response is not
                    // handled in this panel.
                    ATPackage.Instance.SendToServer(messagea, CGameMaster.Instance.NetGame);
                }
                else
                {
                    if (m_iWelfareLogic.MoudlePlay.bInBattleServer == true)
                    {
                        m_iWelfareLogic.MoudlePlay.ShowNotice(90098564);
                    }
                    else
                    {
                        m_iWelfareLogic.MoudlePlay.ShowNotice(90098561);
                    }
                }
            }
            else
            {
                m_iWelfareLogic.MoudlePlay.ShowNotice(90098558);
            }

            // The field is cleared after sending and after any notice, so a code must be entered
            // again to retry.
            m_uiInputKey.value = string.Empty;
        }

        void Paste(GameObject go)
        {
            string copyStr = string.Empty;

            // Clipboard text comes from the Android bridge and then goes through the same
            // 18-character limit as typed input.
            copyStr = AndroidFunctionLinker.Instance.GetClipboardText();
            SetInput(copyStr);
        }

        public void SetInput(string str)
        {
            if (m_uiInputKey != null)
            {
                // e.g. a 20-character string keeps its first 18 characters; shorter strings are
                // set unchanged.
                if (str.Length > 18)
                {
                    m_uiInputKey.value = str.Substring(0, 18);
                }
                else
                {
                    m_uiInputKey.value = str;
                }
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
