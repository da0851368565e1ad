/*
 * Picks a graphics quality level for the device and loads the matching accuracy settings row for
 * it. The first call to GetInstance creates the shared instance and runs InitAccuracyData. That
 * method asks GetGraphicType for a level; if none is set yet, GetAutoAdaptationType picks one from
 * the platform, and on Android from processor and memory figures. SetGraphicType and Reset change
 * the level, reload the row and raise EventLevelChange with the resolved level. Two lookup methods
 * turn the current level into frame counts for loading work.
 */
#region

using LiteExtra;
using UnityEngine;

#endregion

namespace RENLABEX.Engine
{
    public class PerformanceDeviceManager
    {
        public delegate void OnLevelChange(E_GraphicsType eType);

        public event OnLevelChange EventLevelChange;

        public void InitAccuracyData()
        {
            var GraphicsType = GetGraphicType();

            // Every branch below overwrites this value. The else branch sends Best, Least and any
            // other level to the last key.
            var index = 80000004;
            if (GraphicsType == E_GraphicsType.Fastest)
            {
                index = 80000004;
            }
            else if (GraphicsType == E_GraphicsType.Normal)
            {
                index = 80000003;
            }
            else if (GraphicsType == E_GraphicsType.Middle)
            {
                index = 80000002;
            }
            else
            {
                index = 80000001;
            }

            RENLABEX.Data.AccuracyData data;
            // On a hit, the chosen level is also persisted under DefaultGraphicsType. On a miss,
            // an empty AccuracyData is used and nothing is saved.
            if (AData<RENLABEX.Data.AccuracyData>.Dict.TryGetValue(index, out data))
            {
                mAccuracyData = AData<RENLABEX.Data.AccuracyData>.Dict[index];
                LocalSettingHelper.SetInt("DefaultGraphicsType", (int) GraphicsType);
                return;
            }

            mAccuracyData = new Data.AccuracyData();
        }

        public Data.AccuracyData AccuracyData
        {
            get { return mAccuracyData; }
        }

        /// <summary>
        /// Creates the single shared instance lazily. Its first call runs level detection and loads
        /// the data, so later calls return an object that is already set up.
        /// </summary>
        public static PerformanceDeviceManager GetInstance()
        {
            if (instance == null)
            {
                instance = new PerformanceDeviceManager();
                instance.InitAccuracyData();
            }

            return instance;
        }

        /// <summary>
        /// Returns the stored level, and only detects and caches a new one while it is None.
        /// </summary>
        public E_GraphicsType GetGraphicType()
        {
            if (m_GraphicType != E_GraphicsType.None)
            {
                return m_GraphicType;
            }

            m_GraphicType = GetAutoAdaptationType();

            return m_GraphicType;
        }

        public void SetGraphicType(E_GraphicsType _graphicType)
        {
            // Setting the current level again does nothing, so no event fires.
            if (m_GraphicType == _graphicType)
            {
                return;
            }

            m_GraphicType = _graphicType;
            InitAccuracyData();
            if (EventLevelChange != null)
            {
                // The event receives the resolved level, so setting None reports the auto-detected
                // level instead of None.
                EventLevelChange(GetGraphicType());
            }
        }

        public void SaveAccuracyData()
        {
            if (AccuracyData != null)
            {
                LocalSettingHelper.SetString("AdaptationScreen", AccuracyData.GetStrValue());
            }
        }

        /// <summary>
        /// Unlike SetGraphicType, this always reloads and raises the event. It first drops the
        /// AdaptationScreen string that SaveAccuracyData writes. Passing None makes the next lookup
        /// auto-detect again.
        /// </summary>
        public void Reset(E_GraphicsType graphicsType = E_GraphicsType.None)
        {
            LocalSettingHelper.DeleteKey("AdaptationScreen");
            m_GraphicType = graphicsType;
            mAccuracyData = null;
            InitAccuracyData();
            if (EventLevelChange != null)
            {
                EventLevelChange(GetGraphicType());
            }
        }

        public E_GraphicsType AndroidAdaptation()
        {
            if (m_eAdaptationType != E_GraphicsType.None)
            {
                return m_eAdaptationType;
            }

            var processorCount = SystemInfo.processorCount;
            var processorFrequency = SystemInfo.processorFrequency;
            var systemMemorySize = SystemInfo.systemMemorySize;

            // Worked values: 8 cores at 1700 MHz with 4096 MB gives Best, while 8 cores at 1600
            // MHz gives Normal. Middle, Least and Fastest are never chosen here.
            if (processorCount >= 8 && processorFrequency >= 1700 && systemMemorySize >= 3500)
            {
                m_eAdaptationType = E_GraphicsType.Best;
            }
            else
            {
                m_eAdaptationType = E_GraphicsType.Normal;
            }

            return m_eAdaptationType;
        }

        E_GraphicsType iOSAdaptation()
        {
            return E_GraphicsType.Normal;
        }

        E_GraphicsType GetAutoAdaptationType()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return AndroidAdaptation();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return iOSAdaptation();
            }
            else
            {
                return E_GraphicsType.Normal;
            }
        }


        //通知系统
        public void SystemPerformanceChange(int GraphicsType)
        {
            // Only broadcasts the value; the stored level is not changed here.
            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.System_PerformanceChange, GraphicsType);
        }


        //战斗动效加载效果
        public int GetTotalFrameCountDuringLoadOneEffect()
        {
            //帧数目
            switch (m_GraphicType)
            {
                // Only Normal waits 30 frames. Fastest falls to the default, which is also 0.
                case E_GraphicsType.Best:
                    return 0;
                case E_GraphicsType.Normal:
                    return 30;
                case E_GraphicsType.Middle:
                    return 0;
                case E_GraphicsType.Least:
                    return 0;
                default:
                    return 0;
            }
        }

        //资源加载每帧运行时间
        public int GetTotalFrameCountResourceTask()
        {
            // Normal and Fastest give 1; every other level, including None, gives 2.
            switch (m_GraphicType)
            {
                case E_GraphicsType.Best:
                    return 2;
                case E_GraphicsType.Normal:
                    return 1;
                case E_GraphicsType.Middle:
                    return 2;
                case E_GraphicsType.Least:
                    return 2;
                case E_GraphicsType.Fastest:
                    return 1;
                default:
                    return 2;
            }
        }

        private RENLABEX.Data.AccuracyData mAccuracyData;

        private static PerformanceDeviceManager instance;

        private E_GraphicsType m_GraphicType;

        /// <summary>
        /// Holds the Android detection result separately from m_GraphicType. Reset does not clear
        /// it, so a Reset to None reuses it instead of reading the hardware again.
        /// </summary>
        private E_GraphicsType m_eAdaptationType;
    }
}
