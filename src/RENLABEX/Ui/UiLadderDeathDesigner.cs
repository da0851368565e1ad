/*
 * Starts the ranked death screen with its countdown label hidden. The label is optional.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 排位死亡界面
    /// </summary>
    public class UiLadderDeathDesigner : NGUIDesignerBase 
    {
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("倒计时")]
        public  UILabel m_uiCountdownTime;
        /// <summary>
        /// Cast once in Init. The cast throws if UiLogic is another type.
        /// </summary>
        private UiLadderDeathLogic m_UiLogic;

        public override void Init()
        {
            m_UiLogic = (UiLadderDeathLogic)UiLogic;
            if (m_uiCountdownTime != null)
            {
                ToolsForUI.FastSetActive(m_uiCountdownTime, false);
            }
            
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
