namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of StringIdCommonData as its callers use them.
    /// </summary>
    public enum StringIdCommonData
    {
        id_90098551 = 90098551,
        id_90098552 = 90098552,
        id_90098553 = 90098553,
        id_90090476 = 90090476,
        id_90097974 = 90097974,
        id_90090046 = 90090046,
        id_90094781 = 90094781,
        id_90097975 = 90097975,
        id_90161231 = 90161231,
    }
}
