namespace RENLABEX.Ui
{
    using System;

    /// <summary>
    /// Ties a prefab path constant to its UI resource key.
    /// </summary>
    public class LOCALUISOURCE : System.Attribute
    {
        public string Key { get; private set; }

        public LOCALUISOURCE(string strKey)
        {
            Key = strKey;
        }
    }
}
