/*
 * Binds the generic curved list panel to UiAmuletEquipPanel items.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiAmuletEquipListCurvePanel : UiListCurvePanel<UiAmuletEquipPanel>
    {
    }
}
