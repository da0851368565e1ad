
/// <summary>
/// Third-party payment values. Only the package kinds of the recharge table are used here.
/// </summary>
public class ThirdPartPayMng
{
    /// <summary>
    /// Values of the recharge table's recharge_type column (1 normal, 2 investment plan, 3 mall,
    /// 4 privilege package).
    /// </summary>
    public enum E_RechargeCoreType
    {
        ePrivilege = 4,
    }
}
