/*
 * One option row of the questionnaire. Setup binds the hosting UiQuestionnaireDesigner and an
 * AnswerData, shows the answer text and the single-select or multi-select image, and hides the
 * whole row for a null answer. Each toggle change is passed to the host's ChangeAnswerState, and a
 * refused selection switches the toggle back off. Init hooks the toggle's onChange and Release
 * unhooks it, leaving the toggle unset in both cases.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiQuestionnaireItemPanel : NGUIPanelBase
    {
        [SerializeField][Header("答案根节点，用于整体隐藏")] private GameObject mRoot;
        [SerializeField][Header("答案内容")] private UILabel mAnswer;
        [SerializeField][Header("选中按钮")] private UIToggle mToggle;
        [SerializeField][Header("单选图")] private GameObject mSingle;
        [SerializeField][Header("多选图")] private GameObject mMult;

        UiQuestionnaireDesigner _host;
        AnswerData _answer;

        public override void Init()
        {
            base.Init();

            if (mToggle != null)
            {

                mToggle.Set(false);
                mToggle.enabled = true;
                // Changes made from code through SetToggleValue also reach this handler, including
                // resets done by the host.
                EventDelegate.Add(mToggle.onChange, OnToggleStateChange);
            }
        }

        public override void Release()
        {
            if (mToggle != null)
            {
                mToggle.Set(false);
                EventDelegate.Remove(mToggle.onChange, OnToggleStateChange);
            }

            base.Release();
        }

        private void OnToggleStateChange()
        {
            // Rows with no answer ignore toggle changes.
            if (_answer == null)
            {
                return;
            }

            // Passes the toggle's new value. The host returns false only when a multiple-choice
            // cap is reached, and the toggle is then forced off.
            if (_host != null 
                && !_host.ChangeAnswerState(mToggle.value, _answer.AnswerId))
            {
                SetToggleValue(false);
            }
        }

        public void SetToggleEnable(bool b)
        {
            if (_answer != null)
            {
                //已发布的不支持点击
                if (!_answer.BSelected && mToggle != null)
                {
                    // Only unselected answers have their toggle enabled or disabled; a selected
                    // one keeps its current enabled state.
                    mToggle.enabled = b;
                }
            }
        }

        public void SetToggleValue(bool b)
        {
            if (mToggle != null)
            {
                mToggle.value = b;
            }
        }


        public void Setup(UiQuestionnaireDesigner host, AnswerData answer, bool mult)
        {
            _host = host;
            // The answer is stored before the toggle is set, so any change callback during Setup
            // reports against this answer.
            _answer = answer;

            if (answer != null)
            {
                mRoot.SetActive(true);

                if (mAnswer != null)
                {
                    mAnswer.text = answer.Description;
                }

                if (mToggle != null)
                {
                    // Restores the toggle from BSelected, so a rebuilt row keeps earlier choices.
                    mToggle.Set(answer.BSelected);
                }

                if (mult)
                {
                    if (mSingle != null)
                    {
                        mSingle.SetActive(false);
                    }
                    if (mMult != null)
                    {
                        mMult.SetActive(true);
                    }
                }
                else
                {
                    if (mSingle != null)
                    {
                        mSingle.SetActive(true);
                    }
                    if (mMult != null)
                    {
                        mMult.SetActive(false);
                    }
                }
            }
            else
            {
                // A null answer hides the row, and because _answer stays null its toggle changes
                // are ignored.
                mRoot.SetActive(false);
            }
        }
    }
}
