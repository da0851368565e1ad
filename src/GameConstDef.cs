
/// <summary>
/// Fixed names of the game's resources.
/// </summary>
public static class GameConstDef
{
    /// <summary>
    /// Root of the UI prefabs, without the closing '/'.
    /// </summary>
    public const string TWD_Name_UI_Source_Prefab = "Assets/Source_UI/UISource/Source_Prefab";
}
