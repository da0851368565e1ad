
/// <summary>
/// Root of the UI prefabs, without the closing '/'.
/// </summary>
public static class ConstPathCommon
{
    public const string const_UI_Path_PreFabs = "Assets/Source_UI/UISource/Source_Prefab";
}
