/*
 * Binds the generic curve list panel to the hole-info treasure item type.
 */
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureHoleInfoTreasureListCurvePanel : UiListCurvePanel<UiNationalTreasureHoleInfoTreasureItemPanel>
    {
    }
}
