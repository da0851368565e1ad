
namespace RENLABEX.Ui
{
    /// <summary>
    /// Outcome of a union battle as the server sends it.
    /// </summary>
    public enum UnionBattleResult
    {
        None = 0,
        Win = 1,
        Lose = 2,
    }
}
