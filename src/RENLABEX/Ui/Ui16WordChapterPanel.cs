/*
 * Shows one chapter icon in the 16-word upgrade view. Init must run before SetData, which reads
 * the current ChapterId through the cached logic. SetData marks the chapter as checked when its id
 * matches, sets the icon and hides the effect. PlayEffect and Release turn the effect on and off.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class Ui16WordChapterPanel : NGUIPanelBase
    {
        #region property
        [SerializeField]
        [Header("组件图片")]
        private UISprite m_traEngineIconBright;
        [SerializeField]
        [Header("选中箭头")]
        private GameObject m_traChecked;
        [SerializeField]
        [Header("特效挂点")]
        private UiEffectLoadPanel m_traEffect;

        private Ui16WordUpgradeLogic m_iUiLogic;

        #endregion

        #region methods override

        public override void Init()
        {
            if (UiLogic != null)
            {
                // A direct cast, so a logic of another type throws here; a null UiLogic leaves the
                // field null for SetData.
                m_iUiLogic = (Ui16WordUpgradeLogic)UiLogic;
            }

            base.Init();
        }

        #endregion

        public void SetData(C16WordFengshuiBaseData data)
        {
            // Exactly one chapter is checked at a time: the one whose iId equals the logic's
            // ChapterId.
            ToolsForUI.FastSetActive(m_traChecked, data.iId == m_iUiLogic.MoudlePlay.Logic16Word.ChapterId);
            SetIcon(m_traEngineIconBright, data.picIcon.iId);

            if (m_traEffect != null)
            {
                // The effect resets to hidden on each refresh until PlayEffect is called.
                m_traEffect.SetActive(false);
            }
        }

        public override void Release()
        {
            if (m_traEffect != null)
            {
                m_traEffect.SetActive(false);
            }

            base.Release();
        }
        /// <summary>
        /// Opposite of the reset in SetData: it shows the effect rather than hiding it.
        /// </summary>
        public void PlayEffect()
        {
            if (m_traEffect != null)
            {
                m_traEffect.SetActive(true);
            }
        }
    }
}
