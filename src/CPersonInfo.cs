/// <summary>
/// One contact of the platform SDK's friend list, as saved and read back through MsdkInterface.
/// The SDK fills it; no game code reads its fields.
/// </summary>
public class CPersonInfo
{
}
