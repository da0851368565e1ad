/*
 * Panel for one page dot of the mount list; Setup shows or hides its selected sprite, so the dot
 * looks selected or not.
 */
using RENLABEX.Ui;
using UnityEngine;

    /// <summary>
    /// Item点的panel.
    /// </summary>
    public class UiMountMainItemPointPanel : NGUIPanelBase
    {
        [SerializeField]
		[Tooltip("pointBg")]
        private RenlabexUISprite m_uiSpritePoint = null;

        [SerializeField]
		[Tooltip("选中pointBg")]
        private RenlabexUISprite m_uiSpriteSelectBg = null;

        public override void Init()
        {
            // The dot starts unselected before the base Init runs.
            Setup(false);
            base.Init();
        }

        public void Setup(bool IsTrue)
        {
            if(m_uiSpriteSelectBg != null)
            {
                m_uiSpriteSelectBg.gameObject.SetActive(IsTrue); 
            }
        }
    }
