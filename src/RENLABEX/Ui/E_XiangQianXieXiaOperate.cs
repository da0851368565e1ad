namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_XiangQianXieXiaOperate as its callers use them: the answer to a put on or off (2324,
    /// CLogicPet.HandlePetWarSpritePutOnOrOffResult) reads type 1 as put on and any other as taken off.
    /// </summary>
    public enum E_XiangQianXieXiaOperate
    {
        XiangQian = 1,
        XieXia = 2,
    }
}
