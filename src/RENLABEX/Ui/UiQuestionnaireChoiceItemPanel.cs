/*
 * Displays one option row of a questionnaire choice question, bound to a COptionInfo by SetUp. A
 * regular option forwards clicks to EventSelectOption with its ID and current Choice flag and
 * leaves the decision to the owner. The owner then calls SelectOption or CancelSelect, which keep
 * the check mark and the option data in step. A custom option shows a text input whose edits are
 * written into the option data. Entering text there requests selection, and clearing the text
 * deselects the option.
 */
namespace RENLABEX.Ui
{
    using System;
    using RENLABEX.Game;
    using UnityEngine;

    public class UiQuestionnaireChoiceItemPanel : NGUIPanelBase
    {
        #region Field

        [SerializeField]
        [Header("选项")]
        private UILabel m_uiOptionL;
        [SerializeField]
        [Header("选项描述")]
        private UILabel m_uiOptionDesL;
        [SerializeField]
        [Header("选中Box")]
        private GameObject m_uiSelectBtn;
        [SerializeField]
        [Header("选中状态")]
        private GameObject m_uiObjSelected;
        [SerializeField]
        [Header("自定义选项根节点")]
        private GameObject m_uiRootCustomOption;
        [SerializeField]
        [Header("普通选择题根节点")]
        private GameObject m_uiRootNormalOption;
        [SerializeField]
        [Header("自定义输入")]
        private UIInput m_uiCustomInput;

        /// <summary>
        /// The owner's handler, which receives the option ID and whether the option was selected
        /// before the click.
        /// </summary>
        public Action<int, bool> EventSelectOption;

        #endregion Field

        #region Logic

        /// <summary>
        /// Null until SetUp binds an option, and null again after Release.
        /// </summary>
        private CLogicOperateActivity.COptionInfo m_optionInfo = null;
        private UiOperateQuestionnaireLogic m_uiLogic = null;

        #endregion Logic

        #region BomberUiPanel

        public override void Init()
        {
            // The custom-option branch of SetUp reads CurQuestionInfo through this field, so Init
            // must have run before such an option is set up.
            this.m_uiLogic = this.UiLogic as UiOperateQuestionnaireLogic;
            base.Init();
        }

        public override void Release()
        {
            this.m_optionInfo = null;
            base.Release();
        }
        #endregion BomberUiPanel

        #region Method

        public void SetUp(CLogicOperateActivity.COptionInfo optionInfo)
        {
            // A null option is ignored, and any earlier binding stays in place.
            if (optionInfo == null)
            {
                return;
            }
            this.m_optionInfo = optionInfo;
            CTools.SetActive(this.m_uiRootCustomOption, this.m_optionInfo.Custom);
            CTools.SetActive(this.m_uiRootNormalOption, !this.m_optionInfo.Custom);
            CTools.SetActive(this.m_uiObjSelected, optionInfo.Choice);
            if (this.m_uiOptionL != null)
            {
                this.m_uiOptionL.text = optionInfo.Id.ToString();
            }
            if (this.m_optionInfo.Custom)
            {
                if (this.m_uiCustomInput != null)
                {
                    // The custom text length is capped by LimitCustomMax, not LimitMax.
                    this.m_uiCustomInput.characterLimit = this.m_uiLogic.CurQuestionInfo.LimitCustomMax;
                    this.m_uiCustomInput.defaultText = CTools.GetTextByStrID(90176232);
                    this.m_uiCustomInput.validation = UIInput.Validation.None;
                    this.m_uiCustomInput.value = this.m_optionInfo.OptionDes;
                    // Clearing before adding keeps a reused panel from piling up change handlers
                    // across repeated SetUp calls.
                    this.m_uiCustomInput.onChange.Clear();
                    this.m_uiCustomInput.onChange.Add(new EventDelegate(OnInputValueChange));
                    this.m_uiCustomInput.selectAllTextOnFocus = false;
                    ToolsForUI.AddClickEvent(this.m_uiCustomInput.gameObject, OnInputClick);
                }
            }
            else
            {
                ToolsForUI.AddClickEvent(this.m_uiSelectBtn, OnSelectBtnClick);
                if (this.m_uiOptionDesL != null)
                {
                    this.m_uiOptionDesL.text = optionInfo.OptionDes;
                }
            }
        }

        public bool CompareOptionId(int id)
        {
            if (this.m_optionInfo != null)
            {
                return this.m_optionInfo.Id == id;
            }
            return false;
        }

        private void OnInputValueChange()
        {
            if (this.m_uiCustomInput == null)
            {
                return;
            }
            // Line feeds are stripped so the custom answer stays on one line before it is stored
            // in the option.
            this.m_uiCustomInput.value = ToolsForUI.GetStringValueRemoveLineFeed(this.m_uiCustomInput.value);
            this.m_optionInfo.SetUp(this.m_uiCustomInput.value, false);
            // An unselected option goes through the same path as a click, so the owner still
            // applies the single-choice and limit rules. For example, typing the first letter
            // requests selection, and deleting all text from a selected option deselects it
            // directly.
            if (!this.m_optionInfo.Choice)
            {
                this.OnSelectBtnClick(null);
            }
            else if (string.IsNullOrEmpty(this.m_uiCustomInput.value))
            {
                this.CancelSelect();
            }
        }

        private void OnInputClick(GameObject go)
        {
            if (this.m_uiLogic.CurQuestionInfo == null)
            {
                return;
            }
            if(this.m_uiLogic.CurQuestionInfo.e_QuestionType == CLogicOperateActivity.E_QuestionType.Multi)
            {
                // In a multi-choice question, an unselected custom option that would go over the
                // limit shows the notice and loses focus, so the player cannot type into it.
                if (!this.m_optionInfo.Choice && this.m_uiLogic.IsMaxAnswer())
                {
                    this.m_uiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176231));
                    if(this.m_uiCustomInput != null)
                    {
                        this.m_uiCustomInput.RemoveFocus();
                    }
                }
            }
            else if(this.m_uiLogic.CurQuestionInfo.e_QuestionType == CLogicOperateActivity.E_QuestionType.Single)
            {
                // In a single-choice question, clicking a custom input that already holds text
                // selects that option, which makes the owner cancel the others.
                if (!string.IsNullOrEmpty(this.m_uiCustomInput.value))
                {
                    this.OnSelectBtnClick(null);
                }
            }
        }

        private void OnSelectBtnClick(GameObject go)
        {
            if (this.m_optionInfo == null)
            {
                return;
            }
            if (this.EventSelectOption != null)
            {
                // The Choice flag is passed as it was before the click, which lets the owner
                // decide whether to toggle the option off.
                this.EventSelectOption(this.m_optionInfo.Id, this.m_optionInfo.Choice);
            }
        }

        public void SelectOption()
        {
            // Updates the check mark even when no option is bound, and updates the data only when
            // one is.
            CTools.SetActive(this.m_uiObjSelected, true);
            if (this.m_optionInfo != null)
            {
                this.m_optionInfo.Select();
            }
        }

        public void CancelSelect()
        {
            CTools.SetActive(this.m_uiObjSelected, false);
            if (this.m_optionInfo != null)
            {
                this.m_optionInfo.CancelSelect();
            }
        }

        #endregion method
    }
}
