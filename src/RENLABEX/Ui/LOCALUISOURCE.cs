using System;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Names the UI resource entry that a prefab path constant belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class LOCALUISOURCE : Attribute
    {
        public string strKey;

        public LOCALUISOURCE(string _Key)
        {
            strKey = _Key;
        }
    }
}
