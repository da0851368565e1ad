/*
 * Groups UI effect IDs as integer constants, each named after its value.
 */
namespace RENLABEX
{
    /// <summary>
    /// Ui特效的资源ID（SourceData）
    /// </summary>
    public static class UiEffect
    {
        public const int UiEffect_91100947 = 91100947;
        public const int UiEffect_91101169 = 91101169;
    }
}
