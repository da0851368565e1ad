/*
 * Runs the create-union window. Init fills the cost label and currency icon from createunion_gold,
 * limits the name input to 12 words and hooks a trimming handler, seeds a read-only notice with
 * one of five random texts and sets the fixed labels. OnClickCreateUnion checks the name, then the
 * notice, then the coin balance, before calling IsSureCreateUnion. Release unhooks the same
 * handler and empties both inputs, so a reopened window does not show the last entry.
 */
namespace RENLABEX.Ui
{
    using Data;
    using Game;
    using LiteExtra;
    using UnityEngine;
    using System.Collections.Generic;
    using System;

    public class UiUnionCreateDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("公会起名")]
        public UIInput m_uiUnionNameInput;
        [SerializeField, Tooltip("关闭按钮")]
        public GameObject m_uiUnionCloseBtn;
        [SerializeField, Tooltip("创建公会花费数量")]
        public UILabel m_uiCreateUnionCostMoney;
        [SerializeField, Tooltip("创建公会花费图标")]
        public RenlabexUISprite m_uiCreateUnionSprite;
        [SerializeField, Tooltip("创建公会")]
        public GameObject m_uiCreateBtn;
        [SerializeField, Tooltip("公会公告")]
        public UIInput m_uiUnionNoticeInput;

        [SerializeField, Tooltip("会长特权")]
        public UILabel m_uiLabelPrivilege;
        private UILabel m_uiLabelWindowNotice;

        private UiUnionCreateLogic m_uiUnionCreateLogic;

        /// <summary>
        /// Holds the name after trimming. Only OnInputCreateUnionNameLimit sets it, and that
        /// handler then writes it back to the input.
        /// </summary>
        private string m_strNameValue;
        /// <summary>
        /// Text IDs for the default notices; Init picks one of them at random.
        /// </summary>
        private readonly int[] m_arrNoticeMsgDefault = { 90170372, 90170373, 90170374, 90170375, 90170376 };

        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                this.m_uiUnionCreateLogic = UiLogic as UiUnionCreateLogic;
            }
            ToolsForUI.AddClickEvent(m_uiUnionCloseBtn, OnClickCloseBtn);
            ToolsForUI.AddClickEvent(m_uiCreateBtn, OnClickCreateUnion);
            if (this.m_uiCreateUnionCostMoney != null)
            {
                this.m_uiCreateUnionCostMoney.text = RENLABEX.Data.UnionConfigData.GetData().createunion_gold.nValue.ToString();
            }
            if (m_uiCreateUnionSprite != null)
            {
                ItemBaseData itemBaseData;
                if (AData<ItemBaseData>.Dict.TryGetValue(RENLABEX.Data.UnionConfigData.GetData().createunion_gold.nID, out itemBaseData))
                {
                    this.SetIcon(this.m_uiCreateUnionSprite, itemBaseData.icon, null);
                }
            }
            if (this.m_uiUnionNameInput != null)
            {
                m_uiUnionNameInput.characterLimit = ToolsForUI.CharacterLimitByWordNumber(12);
                // In one platform branch the trim runs on every change; in the other it runs only
                // on submit, with Return set to submit. Release must remove the handler from the
                // same event list, so it repeats the same JudgeBelongPlatform check.
                if (ToolsForUI.JudgeBelongPlatform())
                {
                    EventDelegate.Add(m_uiUnionNameInput.onChange, OnInputCreateUnionNameLimit);
                }
                else
                {
                    m_uiUnionNameInput.onReturnKey = UIInput.OnReturnKey.Submit;
                    EventDelegate.Add(m_uiUnionNameInput.onSubmit, OnInputCreateUnionNameLimit);
                }
            }

            if (this.m_uiUnionNoticeInput != null)
            {
                m_uiUnionNoticeInput.characterLimit = 40;
                // With its collider off, the notice input cannot be clicked, so the player cannot
                // edit the random default.
                m_uiUnionNoticeInput.GetComponent<BoxCollider>().enabled = false;
                // Random.Range with int bounds excludes the maximum, so the index is 0 to 4; for
                // example, a roll of 2 picks 90170374.
                var index = m_arrNoticeMsgDefault[UnityEngine.Random.Range(0, m_arrNoticeMsgDefault.Length)];
                m_uiUnionNoticeInput.value = CTools.GetTextByStrID(index);
            }
            if (m_uiLabelWindowNotice == null)
            {
                // Found by path under this window because it has no serialized field. Release sets
                // it to null, so each Init looks it up again.
                Transform noticeTransform = gameObject.transform.Find("Anchor/Offset/windowBG/notice");
                if (noticeTransform != null)
                {
                    m_uiLabelWindowNotice = noticeTransform.GetComponent<UILabel>();
                }
                m_uiLabelWindowNotice.text = CTools.GetTextByStrID(90170378);
            }

            if (m_uiLabelPrivilege != null)
            {
                this.m_uiLabelPrivilege.text = CTools.GetTextByStrID(90162013);
            }
        }
        private void OnClickCloseBtn(GameObject go)
        {
            this.m_uiUnionCreateLogic.Close();
        }
        public override void Release()
        {
            if (m_uiUnionNameInput != null)
            {
                if (ToolsForUI.JudgeBelongPlatform())
                {
                    EventDelegate.Remove(m_uiUnionNameInput.onChange, OnInputCreateUnionNameLimit);

                }
                else
                {
                    EventDelegate.Remove(m_uiUnionNameInput.onSubmit, OnInputCreateUnionNameLimit);
                }
                m_uiUnionNameInput.value = string.Empty;
            }

            if (m_uiUnionNoticeInput != null)
            {
                m_uiUnionNoticeInput.value = string.Empty;
            }
            m_uiLabelWindowNotice = null;
            base.Release();
        }

        public void OnClickCreateUnion(GameObject go)
        {
            if (m_uiUnionCreateLogic != null)
            {
                // The checks stop at the first failure. An empty name, then an empty notice, each
                // shows its own notice and returns.
                if (this.m_uiUnionNameInput.value.Length == 0)
                {
                    this.m_uiUnionCreateLogic.MoudlePlay.ShowNotice(90090586, 0);
                    return;
                }
                if (this.m_uiUnionNoticeInput.value.Length == 0)
                {
                    this.m_uiUnionCreateLogic.MoudlePlay.ShowNotice(90161214, 0);
                    return;
                }
                E_CoinType cointype = CTools.GetCurrencyType(RENLABEX.Data.UnionConfigData.GetData().createunion_gold.nID);
                int cointnum = this.m_uiUnionCreateLogic.MoudlePlay.ItemLogic.GetCoin(RENLABEX.Data.UnionConfigData.GetData().createunion_gold.nID);
                // For example, a cost of 500 with 300 held shows the shortage notice and opens
                // exchange or recharge for the full cost of 500, not the 200 difference.
                if (cointnum < RENLABEX.Data.UnionConfigData.GetData().createunion_gold.nValue)
                {
                    m_uiUnionCreateLogic.MoudlePlay.ShowNotice(90090252, 0);
                    this.m_uiUnionCreateLogic.MoudlePlay.OpenExchangeOrRecharge(cointype, RENLABEX.Data.UnionConfigData.GetData().createunion_gold.nValue, false);
                    return;
                }
                // The name and notice text reach the logic only after all three checks pass.
                this.m_uiUnionCreateLogic.IsSureCreateUnion(this.m_uiUnionNameInput.value, this.m_uiUnionNoticeInput.value);

            }
        }

        void OnInputCreateUnionNameLimit()
        {
            // GetStringValueRemove filters the value first, and the result is then cut to 12
            // words. When the cut reports true but gives null, or reports false, the filtered
            // value is kept as it is.
            this.m_uiUnionNameInput.value = ToolsForUI.GetStringValueRemove(m_uiUnionNameInput.value);
            string cutStr;
            if (ToolsForUI.CutStringByWordNumber(m_uiUnionNameInput.value, 12, out cutStr))
            {
                if (cutStr != null)
                {
                    m_strNameValue = cutStr;
                }
                else
                {
                    m_strNameValue = m_uiUnionNameInput.value;
                }
            }
            else
            {
                m_strNameValue = m_uiUnionNameInput.value;
            }
            m_uiUnionNameInput.value = m_strNameValue;
        }

    }
}
