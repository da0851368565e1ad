namespace RENLABEX.Ui
{
    using System;

    /// <summary>
    /// Marks a field that the designer fills in.
    /// </summary>
    public class BomberUiDesignable : System.Attribute
    {
    }
}
