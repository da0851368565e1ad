/*
 * StillWantExit is an alias of Cancel, both 1, leaving three distinct values.
 */
namespace RENLABEX.Game
{
    public enum ELadderResultBtn
    {
        None = 0,

        Cancel = 1,

        /// <summary>
        /// 上阵.
        /// </summary>
        ToAGame = 2,
        StillWantExit = Cancel,
    }
}
