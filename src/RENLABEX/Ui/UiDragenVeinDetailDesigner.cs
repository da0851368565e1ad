/*
 * Declares a designer class with no serialized fields, members or methods of its own, so all its
 * behaviour comes from NGUIDesignerBase.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDragenVeinDetailDesigner : NGUIDesignerBase
    {
        #region [  序列化  ]
        #endregion
        #region [  成员变量  ]
        #endregion
        #region [  成员方法  ]
        #endregion
    }
}
