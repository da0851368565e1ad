// Stands in for the Cinema Director library: the saved state an IRevertable item returns.
namespace CinemaDirector
{
    /// <summary>
    /// State cached by IRevertable.CacheState to be restored when a cutscene reverts.
    /// </summary>
    public class RevertInfo
    {
    }
}
