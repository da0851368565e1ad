/*
 * Binds one state row: Setup writes the given name into the label, then shows the light sprite and
 * hides the gray one when IsLight is true, or the reverse when it is false; any reference left
 * unassigned is skipped.
 */
using UnityEngine;
using System;

namespace RENLABEX.Ui
{
    [Serializable]
    public class CLevelToGsPanel
    {
        public UILabel m_uiLabelGSState;

        [SerializeField]
        [Tooltip("超过uisprite")]
        public RenlabexUISprite m_uiSpriteLight;

        [SerializeField]
        [Tooltip("暗Sprite")]
        public RenlabexUISprite m_uiSpriteGray;

        [SerializeField]
        [Tooltip("特效挂点")]
        public GameObject m_uiEffect;


        public  void Setup(string name,bool IsLight)
        {
            if (m_uiLabelGSState != null)
            {
                m_uiLabelGSState.text = name;
            }
            if (m_uiSpriteLight != null)
            {
                CommonDesigner.SetObjectVisable(m_uiSpriteLight.gameObject, IsLight);
            }
            if (m_uiSpriteGray != null)
            {
                CommonDesigner.SetObjectVisable(m_uiSpriteGray.gameObject, !IsLight);
            }
        }
    }
}
