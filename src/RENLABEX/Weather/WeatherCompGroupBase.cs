/*
 * Set of weather components tied to one E_WeatherType chosen in the inspector. Apply, UnSet and
 * Serialize forward to each non-null component, and Completed reports whether all of them have
 * finished.
 */
using RENLABEX.Engine;
using UnityEngine;

namespace RENLABEX.Weather
{
    public abstract class WeatherCompGroupBase : MonoBehaviour
    {
        [SerializeField]
        E_WeatherType _weatherType;
        public E_WeatherType WeatherType { get { return _weatherType; } }
        public bool Completed
        {
            get
            {
                // A missing or empty array counts as complete, and null entries are skipped, so
                // they never hold up completion.
                if (comps == null)
                    return true;
                for (int i = 0; i < comps.Length; i++)
                {
                    if (comps[i] != null && !(comps[i].Completed))
                        return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Null entries are allowed; every loop below skips them.
        /// </summary>
        [SerializeField]
        WeatherCompBase[] comps;

        public void Apply()
        {
            if (comps == null)
                return;
            for (int i = 0; i < comps.Length; i++)
            {
                if (comps[i] != null)
                    comps[i].DoApply();
            }
        }
        public void UnSet()
        {
            if (comps == null)
                return;
            for (int i = 0; i < comps.Length; i++)
            {
                if (comps[i] != null)
                    comps[i].DoUnSet();
            }
        }


        public void Serialize(GameObject root)
        {
            if (comps == null)
                return;
            for (int i = 0; i < comps.Length; i++)
            {
                if (comps[i] != null)
                    comps[i].DoSerialize(root);
            }
        }
    }

}
