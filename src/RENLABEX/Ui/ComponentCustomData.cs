using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Values tagged onto a widget object, read back in its click or press handler.
    /// </summary>
    public class ComponentCustomData : MonoBehaviour
    {
        public List<object> ParamsList = new List<object>();

        /// <summary>
        /// Returns the object's component, adding one if it has none. A null object gives null.
        /// </summary>
        public static ComponentCustomData Get(GameObject go)
        {
            if (go == null)
                return null;
            ComponentCustomData aData = go.GetComponent<ComponentCustomData>();
            if (aData == null)
                aData = go.AddComponent<ComponentCustomData>();
            return aData;
        }

        /// <summary>
        /// Appends one value to the object's list.
        /// </summary>
        public static void AddParam(GameObject go, object param)
        {
            ComponentCustomData aData = Get(go);
            if (aData != null)
                aData.ParamsList.Add(param);
        }
    }
}
