/*
 * Base for the national treasure window's panels. It provides four empty stage-change hooks for
 * subclasses to override, plus helpers that play or reset a group of tweens. Each helper does
 * nothing for a null or empty array.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNationalTreasurePanelBase : NGUIPanelBase
    {
        public virtual void OnChangedUiStageBefore(E_NationalTreasureUIStage eUiStage) { }

        public virtual void OnChangedUiStageEnter(E_NationalTreasureUIStage eUiStage) { }

        public virtual void OnChangedUiStageLeave(E_NationalTreasureUIStage eUiStage) { }

        public virtual void OnChangedUiStageAfter(E_NationalTreasureUIStage eUiStage) { }

        /// <summary>
        /// Each tweener in the array is played backward; elements are used without a null check.
        /// </summary>
        protected void DoPlayReverse(UITweener[] arrUITweener)
        {
            if (arrUITweener == null || arrUITweener.Length <= 0) return;
            foreach (var item in arrUITweener)
            {
                item.PlayReverse();
            }
        }

        protected void DoPlayForward(UITweener[] arrUITweener)
        {
            if (arrUITweener == null || arrUITweener.Length <= 0) return;
            foreach (var item in arrUITweener)
            {
                item.PlayForward();
            }
        }

        /// <summary>
        /// Only TweenPosition entries are reset, by setting their value back to their from
        /// position. Tweeners of other kinds are left as they are.
        /// </summary>
        protected void DoReset(UITweener[] arrUITweener)
        {
            if (arrUITweener == null || arrUITweener.Length <= 0) return;
            foreach (var item in arrUITweener)
            {
                TweenPosition temp = item as TweenPosition;
                if (temp != null)
                {
                    temp.value = temp.from;
                }
            }
        }
    }
}
