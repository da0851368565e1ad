/*
 * Base panel class with three empty virtual hooks for the before, enter and leave steps of a
 * change to an E_BingYongUIStage, which subclasses override as needed. It also has helpers that
 * run a group of NGUI tweeners forward or in reverse, or snap position tweens back to their start.
 * All three helpers do nothing when given a null or empty array.
 */
namespace RENLABEX.Ui
{
using RENLABEX.Game;
    using UnityEngine;

    public class UiFaQiBase : NGUIPanelBase
    {
        public virtual void OnChangedUiStageBefore(E_BingYongUIStage eUiStage)
        {
        }

        public virtual void OnChangedUiStageEnter(E_BingYongUIStage eUiStage)
        {
        }

        public virtual void OnChangedUiStageLeave(E_BingYongUIStage eUiStage)
        {
        }

        /// <summary>
        /// Calls PlayForward on each tweener in array order.
        /// </summary>
        protected void DoPlayForward(UITweener[] arrUITweener)
        {
            if ((arrUITweener != null) && (arrUITweener.Length > 0))
            {
                foreach (UITweener tweener in arrUITweener)
                {
                    tweener.PlayForward();
                }
            }
        }

        protected void DoPlayReverse(UITweener[] arrUITweener)
        {
            if ((arrUITweener != null) && (arrUITweener.Length > 0))
            {
                foreach (UITweener tweener in arrUITweener)
                {
                    tweener.PlayReverse();
                }
            }
        }

        protected void DoReset(UITweener[] arrUITweener)
        {
            if ((arrUITweener != null) && (arrUITweener.Length > 0))
            {
                foreach (UITweener tweener in arrUITweener)
                {
                    // Only TweenPosition entries are reset; other tweener types in the array are
                    // skipped.
                    TweenPosition position = tweener as TweenPosition;
                    if (position != null)
                    {
                        // Writing the start value moves the object straight to its start position
                        // without playing the tween.
                        position.value = position.from;
                    }
                }
            }
        }
    }
}
