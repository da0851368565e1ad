namespace RENLABEX.Ui
{
    /// <summary>
    /// Text ids (TxtData keys) of the create-role notices; each value is the text id. They are the
    /// ids the create-role flow already shows for the same cases: the "not open yet" notice of
    /// the appearance settings and the prompt of the role name input.
    /// </summary>
    public enum LangCode
    {
        InCreat_TheProfessionNotOpenYet = 90098223,
        Create_No_Name = 90191929,
    }
}
