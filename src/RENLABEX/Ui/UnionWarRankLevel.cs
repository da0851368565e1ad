
namespace RENLABEX.Ui
{
    /// <summary>
    /// A union's rank level in the union war, as the server sends it.
    /// </summary>
    public enum UnionWarRankLevel
    {
    }
}
