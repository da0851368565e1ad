
namespace RENLABEX.Ui
{
    /// <summary>
    /// Kinds of notices the record notice window shows; each picks its title and how long it
    /// stays.
    /// </summary>
    public enum RecordNotice
    {
        None = 0,
        SNew,
        SBranch,
        Record_Team,
        Record_World,
        Event,
        Message,
        FieldBoss,
        ExpressSucNotice,
        ExpressLove = ExpressSucNotice,
    }
}
