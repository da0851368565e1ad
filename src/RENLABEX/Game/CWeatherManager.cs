/*
 * Switches the scene between day and night by the server clock and keeps one logic-timer callback
 * armed for the next switch. StartRunWeather works out the current hour, applies the matching type
 * through ChangeWeather and registers a timer whose callback repeats the same computation, so the
 * cycle re-arms itself. ChangeWeather hands the type to the config given by InitWeatherInfo, or
 * dispatches System_WeatherInited when there is none. ReleaseWeatherInfo drops the config and
 * cancels the pending timer.
 */
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Data;
using RENLABEX.Weather;

namespace RENLABEX.Game
{
    //天气管理器
    public class CWeatherManager : Singleton<CWeatherManager>
    {
        //当前显示的天气
        WeatherInfoBase _useWeatherConfig = null;
        /// <summary>
        /// Last applied type; None lets the next ChangeWeather call through whatever type it
        /// carries.
        /// </summary>
        E_WeatherType _useType = E_WeatherType.None;

        /// <summary>
        /// Id of the pending logic timer, 0 when none is registered.
        /// </summary>
        int _nTimer = 0;

        public bool HaveWeatherConfig
        {
            get 
            {
                return _useWeatherConfig != null;
            }
        }

        public void InitWeatherInfo(WeatherInfoBase info)
        {
            // Null or invalid info is ignored, so any earlier config stays in use.
            if (info != null && info.Valid)
            {
                // Resetting the type makes the next ChangeWeather apply to the new config even if
                // the type is unchanged.
                _useType = E_WeatherType.None;
                _useWeatherConfig = info;
            }
        }

        //启动天气逻辑
        public void StartRunWeather()
        {
            ApplyWeatherByTime();
        }

        void ApplyWeatherByTime()
        {
            // Any pending timer is removed first, so repeated calls never leave two callbacks
            // registered.
            if (_nTimer > 0)
            {
                CGameMaster.Instance.MoudlePlay.LogicTimer.DelTimer(_nTimer);
                _nTimer = 0;
            }

            // Seconds into the current day of CurServerTime; the 8-hour offset below puts the hour
            // between 8 and just under 32, e.g. 43200 seconds gives 12 + 8 = 20.
            int totalSeconds = (int)(CGameMaster.Instance.CurServerTime % (24 * 60 * 60));
            float currentHour = (float)totalSeconds / 60 / 60 + 8f;  //两个60得到小时

            if (currentHour >= 18f)  //大于18点，夜晚
            {
                //先切换夜晚
                ChangeWeather(E_WeatherType.Night);

                //注册6点钟的回调
                //超过24小时了，那么离明天的6点钟只有晚上12点开始到6点这段时间，用24+6-currentHour
                float beginTime = 24f - currentHour + 6f;
                // Converts the delay from hours to milliseconds to match the millisecond clock.
                _nTimer = CGameMaster.Instance.MoudlePlay.LogicTimer.AddTimer(
                    CGameMaster.Instance.CurServerTimeMS + (long)((beginTime * 60 * 60 + 1) * 1000),
                    OnChangeWeather);
            }
            else if (currentHour <= 6f)//没超过24小时，凌晨，夜晚
            {
                ChangeWeather(E_WeatherType.Night);

                //注册6点钟的回调
                float beginTime = 6f - currentHour;
                _nTimer = CGameMaster.Instance.MoudlePlay.LogicTimer.AddTimer(
                    CGameMaster.Instance.CurServerTimeMS + (long)((beginTime * 60 * 60 + 1) * 1000),
                    OnChangeWeather);
            }
            else
            {
                //白天
                ChangeWeather(E_WeatherType.Day);

                //注册18点钟的回调
                //没到24点，离今天18点还差多久
                float beginTime = 18f - currentHour;
                // Example: at hour 14 the delay is 4 hours, registered as (4*3600+1)*1000 =
                // 14,401,000 ms after the current millisecond time.
                _nTimer = CGameMaster.Instance.MoudlePlay.LogicTimer.AddTimer(
                    CGameMaster.Instance.CurServerTimeMS + (long)((beginTime * 60 * 60 + 1) * 1000),
                    OnChangeWeather);
            }
        }

        /// <summary>
        /// Recomputes from the clock instead of toggling, which also registers the next timer.
        /// </summary>
        void OnChangeWeather(CLogicTimer.CTimerInfo aTimeInfo)
        {
            ApplyWeatherByTime();
        }

        public void ChangeWeather(E_WeatherType type)
        {
            // Repeated requests for the current type stop here, so Apply runs once per change.
            if (_useType == type)
                return;
            _useType = type;

            if (_useWeatherConfig != null)
                _useWeatherConfig.Apply(type);
            else
                MessageDispatcher.Instance.DispatchMessage(E_DISPATCHMSG.System_WeatherInited, null, 0f, 0);
        }

        public void ReleaseWeatherInfo()
        {
            _useType = E_WeatherType.None;
            _useWeatherConfig = null;
            if (_nTimer > 0)
            {
                // The id is cleared even when the play module or its timer is missing.
                if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.LogicTimer != null)
                {
                    CGameMaster.Instance.MoudlePlay.LogicTimer.DelTimer(_nTimer);
                }
                
                _nTimer = 0;
            }
        }
    }
}
