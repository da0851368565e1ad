
/// <summary>
/// Parts of a UI prefab path: Source_Prefab_Path + "package_x/ui_y" + EXTERN_PREFAB.
/// </summary>
public static class GameConfigPath
{
    public const string Source_Prefab_Path = "Assets/Source_UI/UISource/Source_Prefab/";
    public const string EXTERN_PREFAB = ".prefab";
}
