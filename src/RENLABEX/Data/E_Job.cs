namespace RENLABEX.Data
{
    /// <summary>
    /// 职业, as RoleInfo.JobID holds it; the three jobs take icon slots 0, 1 and 2 in that order.
    /// </summary>
    public enum E_Job
    {
        NoJob = 0,
        TianMoXiXue = 10000001,
        Assassin = 10000002,
        SnowMask = 10000003,
    }
}
