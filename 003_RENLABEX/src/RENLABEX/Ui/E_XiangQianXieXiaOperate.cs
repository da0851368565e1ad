namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_XiangQianXieXiaOperate as its callers use them.
    /// </summary>
    public enum E_XiangQianXieXiaOperate
    {
        XiangQian = 0,
        XieXia = 1,
    }
}
