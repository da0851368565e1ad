using RENLABEX.Data;

namespace RENLABEX.Game
{
    /// <summary>
    /// Static settings shared across the whole client session; nothing in this class resets them.
    /// </summary>
    public static class CCtrl
    {
		/// <summary>
		/// 显示轨迹日志
		/// </summary>
        public static bool bShowTrackLog = false;

        /// <summary>
        /// 头顶位置显示类型
        /// </summary>
        public static E_HeadPositionShowType eHeadPosShowType { get; set; }
    }
}
