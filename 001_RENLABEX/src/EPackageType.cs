/// <summary>
/// Values of EPackageType as its callers use them.
/// </summary>
public enum EPackageType
{
    DebugRelease = 0,
}
