/*
 * Binds the generic curved list to UiWingPanel items, adding nothing itself.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiWingListCurvePanel : UiListCurvePanel<UiWingPanel>
    {
        // 构造函数
        public UiWingListCurvePanel()
        {
        }                
    }
}
