/*
 * Holds a ring icon sprite reference for an effect panel.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMarriageSelectRingEffectPanel : BomberUiPanel
    {
        public RenlabexUISprite RingIcon;
    }
}
