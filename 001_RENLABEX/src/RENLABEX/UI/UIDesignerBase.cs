namespace RENLABEX.Ui
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Marker attributes with no members; they carry no data.
    /// </summary>
    public class BomberUiPanelEditor : System.Attribute
    {
    }

    public class BomberUiMethodEditor : System.Attribute
    {
    }

    public class BomberUiFieldEditor : System.Attribute
    {
    }
}
