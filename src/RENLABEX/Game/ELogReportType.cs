/*
 * Report codes are explicit and sparse: 0, 20, 21, 53 and 71 to 73; any other int casts to an
 * unnamed value.
 */
namespace RENLABEX.Game
{
    /// <summary>
    /// 日志上报类型【crtm】
    /// </summary>
    public enum ELogReportType
    {
        None = 0,

        //开服阶段-首次开服顶级动作
        FIRSTOPEN_TOPGRADE = 20,

        //开服阶段-首次开服活动动作
        FIRSTOPEN_ACTIVITY = 21,

        //创角阶段
        SELECTJOBANDSEX = 53,

        //操作日志
        OprateLog = 71,
        TaskOrDungeon = 72,
        IdChoose_Role_OnSelectRole = 73,
    }
}
