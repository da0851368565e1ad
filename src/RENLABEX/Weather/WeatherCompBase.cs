/*
 * Base for one weather component whose public Do methods wrap overridable hooks. Completed is
 * reset to false around apply and unset, and a subclass sets it through the protected setter once
 * its work is done.
 */
using RENLABEX.Engine;
using UnityEngine;

namespace RENLABEX.Weather
{
    /// <summary>
    /// 基础组件
    /// </summary>
    public abstract class WeatherCompBase : MonoBehaviour
    {
        bool _completed;
        public bool Completed
        {
            get { return _completed; }
            protected set { _completed = value; }
        }

        /// <summary>
        /// 准备
        /// </summary>
        public void DoApply()
        {
            // The reset comes before Apply, so a subclass that finishes at once can set Completed
            // to true inside Apply.
            _completed = false;
            Apply();
        }

        public void DoUnSet()
        {
            UnSet();
            _completed = false;
        }

        public void DoSerialize(GameObject root)
        {
            Serialize(root);
        }


        protected virtual void Apply()
        {
        }

        protected virtual void UnSet()
        {
        }

        protected virtual void Serialize(GameObject root)
        {
        }
    }
}
