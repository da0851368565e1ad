/*
 * Codes 0 to 5 and 7; OutTime is another name for TimeOverCancel, value 2.
 */
namespace RENLABEX.Game
{
    public enum ELanderCancelType
    {
        None = 0,

        UseCancel = 1,

        TimeOverCancel = 2,

        UnEnsureCancel = 3,

        LaterMatch = 4,
        StopBattle = 5,
        OutTime = TimeOverCancel,
        GiveUpMatch = 7,
    }
}
