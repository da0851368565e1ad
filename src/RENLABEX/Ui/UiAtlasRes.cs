/*
 * Holds one atlas icon resource id as a compile-time integer constant.
 */
namespace RENLABEX.Ui
{
    /// <summary>
    /// 图集图标的资源ID（SourceData）
    /// </summary>
    public static class UiAtlasRes
    {
        public const int Atlas_Item_Icon_91201283 = 91201283;
    }
}
