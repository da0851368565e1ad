/*
 * Panel holding one experience sprite field; Init only calls the base class, and SetData has an
 * empty body.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMarrigeSkillPositionItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("经验")]
        UISprite uiExpTrialToggle;
        public override void Init()
        {
            base.Init();
        }
        public void SetData()
        {

        }
    }
}
