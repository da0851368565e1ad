using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 设计器
    /// </summary>
    public class UiFullSceneMsgDesigner : NGUIDesignerBase
    {
    }
}
