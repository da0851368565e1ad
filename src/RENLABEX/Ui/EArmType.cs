namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EArmType as its callers use them: a slot's skill_gad_slot slot_type.
    /// </summary>
    public enum EArmType
    {
        Attack = 1,
        Assist = 2,
    }
}
