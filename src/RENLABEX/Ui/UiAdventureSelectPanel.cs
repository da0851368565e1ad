/*
 * A single card in the adventure selection list. SetData fills it from one AdventureSelect entry:
 * background texture, open-level prompt, drop text and, for two menu IDs, a red point. A click
 * checks whether the entry's function is open. If it is, the effect plays, a 0.3 second timer
 * calls CallBack to open the function, and a further 1 second timer calls CallBackClose to hide
 * the effect and close the whole window. If it is not, a notice is shown instead. The notice text
 * in m_CurFunctionNoticeMsg is shared between SetData, which may replace it, and the click
 * handler. Init must run before SetData because SetData uses the logic and red point it fetches.
 */
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAdventureSelectPanel : NGUIPanelBase
    {

        #region 界面组件
        [SerializeField, Header("背景图")]
        public UITexture uiBigBg;
        [SerializeField, Header("开放等级")]
        public UILabel uiOpenLv;
        [SerializeField, Header("掉落说明")]
        public UILabel uiDown;
        [SerializeField, Header("锁")]
        public GameObject uiLock;
        [SerializeField, Header("特效")]
        public GameObject uiEffect;
        #endregion
        #region 变量

        /// <summary>
        /// Red point component on the same GameObject, fetched in Init; it may be absent, so every
        /// use checks for null.
        /// </summary>
        UiCommonRedPointPanel m_aCommonRedPoint;
        UiAdventureSelectWindowDesigner.AdventureSelect m_aAdventureSelect;
        UiCommonSelectWindowLogic m_aLogic;
        /// <summary>
        /// Passed by ref to LoadUiEffect and RemoveUiEffect, so the click and Release share one
        /// record of the effect on uiEffect.
        /// </summary>
        bool m_bAdventureSelectEffect = false;

        /// <summary>
        /// Notice shown when the entry cannot be opened. It starts as the text for string ID
        /// 90090497; SetData replaces it with the menu button's prompt when the function is locked.
        /// </summary>
        string m_CurFunctionNoticeMsg = CTools.GetTextByStrID(90090497);

        #endregion
        #region 函数
        public override void Init()
        {
            base.Init();
            m_aCommonRedPoint = GetComponent<UiCommonRedPointPanel>();
            // The cast requires UiLogic to be a UiCommonSelectWindowLogic. The window designer
            // assigns UiLogic before it calls Init.
            m_aLogic = (UiCommonSelectWindowLogic)this.UiLogic;
            if (m_aCommonRedPoint != null)
            {
                // The red point starts hidden. SetData re-initialises it only for the menu IDs
                // that have a red point ID.
                m_aCommonRedPoint.RedPointStateChange(false);
            }

            if (transform.parent != null)
            {
                // Puts the card on its container's layer, so it is drawn with the rest of the
                // window.
                NGUITools.SetLayer(this.gameObject, transform.parent.gameObject.layer);
            }

            // The whole card is the click target.
            UIEventListener.Get(gameObject).onClick = DownClick;
        }

        void DownClick(GameObject go)
        {
            // Entries whose menu button was not found, for example because of a bad config string,
            // are treated the same as locked ones.
            if (m_aAdventureSelect != null && m_aAdventureSelect.m_aMeunButtonData != null)
            {
                if (m_aLogic.MoudlePlay.IsOpenFunction(m_aAdventureSelect.m_aMeunButtonData.go_serial.eToUiType))
                {

                    if (uiEffect != null)
                    {
                        uiEffect.SetActive(true);
                        LoadUiEffect(91101111, uiEffect.transform, ref m_bAdventureSelectEffect);
                    }
                    // The delay lets the effect play before the function opens. The timer fires
                    // once.
                    TimeCallBack.BeginForNormalCallBack(this, 0.3f, CallBack, TimeCallBack.E_Style.E_Style_Once);
                }
                else
                {
                    m_aLogic.MoudlePlay.ShowNotice(
                    m_CurFunctionNoticeMsg,(int)UiMainNoticeLogic.ENoticeType.Normal,true);
                }
            }

            else
            {
                m_aLogic.MoudlePlay.ShowNotice(
                m_CurFunctionNoticeMsg, (int)UiMainNoticeLogic.ENoticeType.Normal, true);
            }
        }


        void CallBack(object iTarget)
        {
            // m_aAdventureSelect and its menu button are non-null here, because this callback is
            // only scheduled from the open branch of DownClick.
            m_aLogic.MoudlePlay.OpenFunction(m_aAdventureSelect.m_aMeunButtonData.iId);
            TimeCallBack.BeginForNormalCallBack(this, 1f, CallBackClose, TimeCallBack.E_Style.E_Style_Once);
        }

        void CallBackClose(object iTarget)
        {
            if (uiEffect != null)
            {
                uiEffect.SetActive(false);
            }
        
            // Closes the shared window logic, so the whole selection window closes, not only this
            // card.
            m_aLogic.Close();
        }

        public void SetData(UiAdventureSelectWindowDesigner.AdventureSelect aAdventureSelect)
        {
            m_aAdventureSelect = aAdventureSelect;
            if (uiBigBg != null)
            {
                SetTexture(uiBigBg, aAdventureSelect.m_aTextureID);
            }

            if (uiEffect != null)
            {
                uiEffect.SetActive(false);
            }

            if (uiOpenLv != null)
            {
                // An entry with no menu button shows the fixed text 90097499 if that text exists,
                // and otherwise leaves the label empty.
                if (aAdventureSelect.m_aMeunButtonData == null)
                {
                    if (AData<TxtData>.Dict.ContainsKey(90097499))
                    {
                        uiOpenLv.text = AData<TxtData>.Dict[90097499].Txt; ;
                    }
                    else
                    {
                        uiOpenLv.text = string.Empty;
                    }
                }
                else
                {
                 
                    // Only menu IDs 79000025 and 79000024 get a red point ID and are registered.
                    // Other cards keep the red point hidden, as set in Init.
                    if(aAdventureSelect.m_aMeunButtonData.iId == 79000025&&m_aCommonRedPoint != null)
                    {
                        m_aCommonRedPoint.m_nRedPointId = 94000071;
                        m_aCommonRedPoint.Init(m_aLogic.MoudlePlay);
                    }
                    if (aAdventureSelect.m_aMeunButtonData.iId == 79000024 && m_aCommonRedPoint != null)
                    {
                        m_aCommonRedPoint.m_nRedPointId = 94000099;
                        m_aCommonRedPoint.Init(m_aLogic.MoudlePlay);
                    }

                    // For a locked function, the prompt is shown on the card and also kept for the
                    // notice that a click will show.
                    if (!m_aLogic.MoudlePlay.IsOpenFunction(m_aAdventureSelect.m_aMeunButtonData.go_serial.eToUiType))
                    {
                        m_CurFunctionNoticeMsg = CTools.GetMeunButtonPrompt(m_aAdventureSelect.m_aMeunButtonData);

                        uiOpenLv.text = m_CurFunctionNoticeMsg;
                    }

                    else
                    {
                        uiOpenLv.text = string.Empty;
                    }
                }
            }
            if (uiDown != null)
            {
                // If the text ID is missing, the label keeps whatever text it had before.
                if (AData<TxtData>.Dict.ContainsKey(aAdventureSelect.m_aTxtID))
                {
                    uiDown.text = AData<TxtData>.Dict[aAdventureSelect.m_aTxtID].Txt;
                }
            }

        }

        public override void Release()
        {
            if (uiEffect != null)
            {
                // Removes the effect that a click may have loaded, using the same ID and flag.
                RemoveUiEffect(91101111, uiEffect.transform, ref m_bAdventureSelectEffect);
            }
            base.Release();
        }
        #endregion
    }
}
