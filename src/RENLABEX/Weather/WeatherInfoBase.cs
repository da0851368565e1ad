/*
 * Per-object weather setup that registers itself with CWeatherManager on Awake and holds groups,
 * each tagged with a weather type. Apply unsets the group in use and applies the first group whose
 * type matches. It then polls that group's Completed flag on a 0.1 s one-shot timer that re-arms
 * until the group is done, and then dispatches System_WeatherInited. UnSet undoes the group in use
 * and stops the polling, and Serialize forwards to the matching group.
 */
using RENLABEX.Engine;
using UnityEngine;

namespace RENLABEX.Weather
{
    public abstract class WeatherInfoBase : MonoBehaviour
    {
        void Awake()
        {
            Singleton<RENLABEX.Game.CWeatherManager>.Instance.InitWeatherInfo(this);
        }

        [SerializeField]
        WeatherCompGroupBase[] _groups;

        public bool Valid
        {
            get
            {
                // Null entries still count toward the length here.
                return _groups != null && _groups.Length > 0;
            }
        }

        /// <summary>
        /// Group applied last; null before any matching Apply and after UnSet.
        /// </summary>
        WeatherCompGroupBase _useGroup;
        public void Apply(E_WeatherType type)
        {
            if (_groups != null)
            {
                for (int i = 0; i < _groups.Length; i++)
                {
                    if (_groups[i] != null && _groups[i].WeatherType == type)
                    {
                        // Unsetting first also stops any polling left from an earlier Apply, so
                        // only one check chain runs.
                        UnSet();
                        _groups[i].Apply();
                        _useGroup = _groups[i];
                        // Checks for completion every 0.1 s; OnCheckCompleted stops every timer of
                        // this object before it sends weather-ready.
                        TimeCallBack.BeginForNormalCallBack(this, 0.1f, OnCheckCompleted, TimeCallBack.E_Style.E_Style_Once);
                        return;
                    }
                }
            }
            // With no matching group the ready message is sent at once, so the caller is not left
            // waiting.
            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.System_WeatherInited, null, 0, 0);
        }

        void OnCheckCompleted(object iTarget)
        {
            if (_useGroup == null)
            {
                // If UnSet has cleared the group, polling stops without sending the message.
                TimeCallBack.StopAllSelf(this);
                return;
            }
            if (_useGroup.Completed)
            {
                TimeCallBack.StopAllSelf(this);
                Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.System_WeatherInited, null, 0, 0);
            }
            else
            {
                // Not done yet: another 0.1 s check is armed, so a group that completes after 0.25
                // s is seen on about the third check.
                TimeCallBack.BeginForNormalCallBack(this, 0.1f, OnCheckCompleted, TimeCallBack.E_Style.E_Style_Once);
            }
        }

        public void UnSet()
        {
            if (_useGroup != null)
            {
                _useGroup.UnSet();
                _useGroup = null;
                TimeCallBack.StopAllSelf(this);
            }
        }

        public void Serialize(E_WeatherType type, GameObject root)
        {
            if (_groups == null)
                return;
            for (int i = 0; i < _groups.Length; i++)
            {
                if (_groups[i] != null && _groups[i].WeatherType == type)
                {
                    // Only the first group with the type is serialized.
                    _groups[i].Serialize(root);
                    return;
                }
            }
        }

    }

}
