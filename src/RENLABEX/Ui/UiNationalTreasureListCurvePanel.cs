/*
 * Curve-laid list specialised for national treasure item panels, adding no members.
 */
using RENLABEX.Game;
using LiteCommon.Coroutine;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureListCurvePanel : UiListCurvePanel<UiNationalTreasureItemPanel> { }
}
