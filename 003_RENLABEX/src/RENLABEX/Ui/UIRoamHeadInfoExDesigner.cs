using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 头顶信息界面
    /// </summary>
    public class UIRoamHeadInfoExDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 玩家头顶对话的深度，每个新对话取一个更大的值，新的画在旧的上面
        /// </summary>
        public static int PlayerDialogDepth = 0;
    }
}
