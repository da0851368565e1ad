/*
 * Shows or hides a black sprite that follows the shade flag on UiShadeLogic. Init sets the
 * sprite's starting visibility from m_aShade and subscribes to EventShade. Release removes that
 * subscription.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 按字面意思阴影=-= 灰调
    /// </summary>
    public class UiShadeDesigner : NGUIDesignerBase
    {
        public UIBasicSprite m_aSpriteBase;

        /// <summary>
        /// 剩余多少时间,=-= 感觉好多余
        /// </summary>
        private float m_fLeftTime;

        /// <summary>
        /// =-=总时间
        /// </summary>
        private float m_fAllTime;

        private bool m_bUpdate;

        private bool OneTwoOneKey;

        private UiShadeLogic m_aLogic;

        public override void Init()
        {
            base.Init();

            m_aLogic = UiLogic as UiShadeLogic;
            m_aLogic.EventShade += OnShade;

            if (m_aSpriteBase != null && m_aLogic != null)
            {
                m_aSpriteBase.gameObject.SetActive(m_aLogic.m_aShade);
                // The sprite is forced to opaque black whatever colour was set in the prefab, so
                // its tint is fixed here rather than in the inspector.
                m_aSpriteBase.color = new Color(0, 0, 0, 1);
            }
        }

        private void OnShade(bool aShade)
        {
            if (m_aSpriteBase != null)
            {
                m_aSpriteBase.gameObject.SetActive(aShade);
            }
        }

        public override void Release()
        {
            if (null != m_aLogic)
            {
                // The handler is removed before base.Release, which keeps the logic from toggling
                // a sprite that belongs to a released designer.
                m_aLogic.EventShade -= OnShade;
            }

            base.Release();
        }
    }
}
