/*
 * Base for the BingYong detail sub-panels. It gives them empty virtual hooks that the details
 * window calls when the UI stage changes, plus helpers that run a group of NGUI tweens.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using UnityEngine;

    public class UiBingYongBase : NGUIPanelBase
    {
        /// <summary>
        /// Called on the entered panel right before OnChangedUiStageEnter; eUiStage is the new
        /// stage.
        /// </summary>
        public virtual void OnChangedUiStageBefore(E_BingYongUIStage eUiStage)
        {
        }

        public virtual void OnChangedUiStageEnter(E_BingYongUIStage eUiStage)
        {
        }

        public virtual void OnChangedUiStageLeave(E_BingYongUIStage eUiStage)
        {
        }

        protected void DoPlayReverse(UITweener[] arrUITweener)
        {
            // A null or empty array does nothing.
            if (arrUITweener == null || arrUITweener.Length <= 0)
            {
                return;
            }

            foreach (var iTweener in arrUITweener)
            {
                iTweener.PlayReverse();
            }
        }

        protected void DoPlayForward(UITweener[] arrUITweener)
        {
            if (arrUITweener == null || arrUITweener.Length <= 0)
            {
                return;
            }

            foreach (var iTweener in arrUITweener)
            {
                iTweener.PlayForward();
            }
        }

        /// <summary>
        /// Only TweenPosition tweens are reset, by snapping value to from; other tween types in the
        /// array are left as they are.
        /// </summary>
        protected void DoReset(UITweener[] arrUITweener)
        {
            if (arrUITweener == null || arrUITweener.Length <= 0)
            {
                return;
            }

            foreach (var iTweener in arrUITweener)
            {
                TweenPosition tween = iTweener as TweenPosition;
                if (null != tween)
                {
                    tween.value = tween.from;
                }
            }
        }
    }
}
