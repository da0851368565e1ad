/*
 * Declares three attributes for UI classes: one carries panel settings as settable properties, and
 * two are empty markers for methods and fields. None restricts its targets with AttributeUsage, so
 * each may be applied anywhere attributes are allowed.
 */
namespace RENLABEX.Ui
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Marks a panel class; the named properties describe the panel for the editor.
    /// </summary>
    public class BomberUiPanelEditor : System.Attribute
    {
        public string PanelName { get; set; }
        public Tag ForTag { get; set; }
        public UiRootType UiRoot { get; set; }
        public int Group { get; set; }
        public bool IsClose { get; set; }
        public BomberUiLogicBase.E_BackGroundType BGType { get; set; }
        public int Level { get; set; }
        public string Class { get; set; }
        public string[] Depend { get; set; }
        public string OpenAID { get; set; }
        public string CloseAID { get; set; }
        public UiOpenType OpenType { get; set; }
        public string[] ArrAloneWithUis { get; set; }
        public string[] ArrMutexUis { get; set; }
    }

    /// <summary>
    /// Has no members, so only its presence on a member can be detected through reflection.
    /// </summary>
    public class BomberUiMethodEditor : System.Attribute
    {
    }

    public class BomberUiFieldEditor : System.Attribute
    {
    }
}
