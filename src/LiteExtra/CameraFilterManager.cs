/*
 * Keeps one lazily created registry that maps names to ICameraFilter objects. The indexer both
 * looks filters up and registers them, and assigning null removes a name.
 */
using System.Collections.Generic;

namespace LiteExtra
{
    /// <summary>
    /// Camera filters by name: each filter registers itself on Awake, and binders look them up.
    /// An unknown name gives null.
    /// </summary>
    public class CameraFilterManager
    {
        private static CameraFilterManager ms_Instance = null;

        public static CameraFilterManager Instance
        {
            get
            {
                if (ms_Instance == null)
                {
                    ms_Instance = new CameraFilterManager();
                }
                return ms_Instance;
            }
        }

        private Dictionary<string, ICameraFilter> m_dicFilter = new Dictionary<string, ICameraFilter>();

        public ICameraFilter this[string strName]
        {
            get
            {
                ICameraFilter aFilter = null;
                // A null name is handled before the dictionary is touched, because a Dictionary
                // throws on a null key.
                if (strName != null)
                {
                    m_dicFilter.TryGetValue(strName, out aFilter);
                }
                return aFilter;
            }
            set
            {
                if (strName == null)
                {
                    return;
                }
                // Assigning null unregisters the name, and removing a name that is absent does
                // nothing.
                if (value == null)
                {
                    m_dicFilter.Remove(strName);
                }
                else
                {
                    // The last assignment wins, so a second filter under the same name replaces
                    // the first.
                    m_dicFilter[strName] = value;
                }
            }
        }
    }
}
