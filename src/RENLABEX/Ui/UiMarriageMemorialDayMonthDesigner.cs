/*
 * Shows a month anniversary letter. An idle effect plays until the open button is clicked; then a
 * letter effect plays, and 1.3 seconds later the letter text and its free reward items appear. The
 * claim button sends the claim request only when the month info's reward state is 1, then closes
 * the view. Release stops both effects, removes the load handler and cancels the delayed reveal so
 * it cannot fire on a released panel.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMarriageMemorialDayMonthDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("开启特效")]
        private UiEffectLoadPanel OpenEffect;

        [SerializeField]
        [Header("点击开启")]
        private GameObject OpenLetterBtn;

        [SerializeField]
        [Header("表白信内容节点")]
        private GameObject ContentRoot;

        [SerializeField]
        [Header("表白信打开前的特效")]
        private UiEffectLoadPanel LetterOpenEffect;

        [SerializeField]
        [Header("表白内容")]
        private UILabel ContentLabel;

        [SerializeField]
        [Header("领取")]
        private GameObject uiOkBtn;

        [SerializeField]
        [Header("奖励Table")]
        private UITable m_uiRewardTable;

        /// <summary>
        /// Item panels created for the reward list; cleared and refilled on each reveal.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltConsumeItemPanel = null;
        private UiMarriageMemorialDayMonthLogic m_iLogic;

        public override void Release()
        {
            if (OpenEffect != null)
            {
                OpenEffect.SetActive(false);
            }
            if (LetterOpenEffect != null)
            {
                // Removes the handler that ClickOpenBtn adds.
                LetterOpenEffect.EventOnEffectLoadedNotify -= OnEffectLoaded;
                LetterOpenEffect.SetActive(false);
            }
            // Cancels the pending reveal if the panel is released within 1.3 seconds of opening.
            CancelInvoke("ShowLetterContent");
            base.Release();
        }

        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiMarriageMemorialDayMonthLogic;
            // Buttons are hooked once here, and the view is reset to the closed-letter state.
            ToolsForUI.AddClickEvent(uiOkBtn, ClickOkBtn);
            ToolsForUI.AddClickEvent(OpenLetterBtn, ClickOpenBtn);
            ToolsForUI.FastSetActive(OpenLetterBtn, true);
            ToolsForUI.FastSetActive(ContentRoot, false);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (OpenEffect != null)
            {
                OpenEffect.SetActive(true);
            }
        }

        void ClickOpenBtn(GameObject go)
        {
            if (OpenEffect != null)
            {
                OpenEffect.SetActive(false);
            }
            // Hiding the open button keeps the open sequence from being started twice by clicks.
            ToolsForUI.FastSetActive(OpenLetterBtn, false);
            if (LetterOpenEffect != null)
            {
                LetterOpenEffect.EventOnEffectLoadedNotify += OnEffectLoaded;
                LetterOpenEffect.SetActive(true);
            }
            // The reveal waits a fixed time rather than the effect's load notification; the string
            // must match the method name for both Invoke and CancelInvoke.
            Invoke("ShowLetterContent", 1.3f);
        }

        void ClickOkBtn(GameObject go)
        {
            // Other states ignore the click and keep the view open; the request uses the month
            // info's model id with 0 as its last argument.
            if (m_iLogic.MarriageMemorialMonthInfo.DayRewardState == 1)
            {
                m_iLogic.MarriageLogic.SendMarrySouvenirDayGetGift2613(m_iLogic.MarriageMemorialMonthInfo.ModelId, 1, 0);
                m_iLogic.Close();
            }
        }

        void OnEffectLoaded()
        {
            if (LetterOpenEffect != null)
            {
                UiMarriageSelectRingEffectPanel ringPanel = LetterOpenEffect.gameObject.GetComponentInChildren<UiMarriageSelectRingEffectPanel>();
            }
        }

        void ShowLetterContent()
        {
            ToolsForUI.FastSetActive(ContentRoot, true);
            SetLetterContent();
            ShowReward();
        }

        void SetLetterContent()
        {
            if (m_iLogic != null)
            {
                SetLabelText(ContentLabel, m_iLogic.MarriageMemorialMonthInfo.MarryMonthData.gift_text);
            }
        }

        /// <summary>
        /// Clears the previous panels and creates one small item panel per free entry from the
        /// prefab under the table. The table is repositioned even when the list is empty, so the
        /// cleared layout is applied.
        /// </summary>
        void ShowReward()
        {
            if (m_uiRewardTable != null)
            {
                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltConsumeItemPanel, m_iLogic);
                if(m_iLogic.MarriageMemorialMonthInfo.MarryMonthData.ltGiftFree != null &&
                    m_iLogic.MarriageMemorialMonthInfo.MarryMonthData.ltGiftFree.Count > 0) 
                {
                    int consumeCount = m_iLogic.MarriageMemorialMonthInfo.MarryMonthData.ltGiftFree.Count;
                    ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref this.m_ltConsumeItemPanel, m_iLogic, consumeCount, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiRewardTable.transform, delegate(UiCommonSmallItemPanel item, int idx)
                    {
                        item.UiLogic = m_iLogic;
                        ItemBaseData itemData = null;
                        // An id missing from the item table leaves itemData null, and it is passed
                        // on as null.
                        LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(m_iLogic.MarriageMemorialMonthInfo.MarryMonthData.ltGiftFree[idx].nID, out itemData);
                        item.SetItemData(itemData, m_iLogic.MarriageMemorialMonthInfo.MarryMonthData.ltGiftFree[idx].nValue);
                    });
                }
                m_uiRewardTable.Reposition();
            }
        }
    }
}
