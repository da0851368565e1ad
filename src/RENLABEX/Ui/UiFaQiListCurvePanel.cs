/*
 * Closes the generic UiListCurvePanel over UiFaQiItemPanel, giving a concrete type for a
 * serialized field.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiFaQiListCurvePanel : UiListCurvePanel<UiFaQiItemPanel>
    {
    }
}
