/*
 * Holds the state for the exploration combat window: instance name, maximum time and a deadline in
 * tick-count units. Open(name, max, remaining) sets these before opening the window.
 * UpdateResidueTime turns a remaining time into an absolute deadline and notifies the view through
 * EventUpdateProgress. ResidueTime works out what is left on demand.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiExplorationInCombatLogic : BomberUiLogicBase
    {
        const string strSamsaraMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CustomizeWheelWindow/ui_Samsara_CustomizeWheelWindow.prefab";

        #region 数据区

        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// 剩余时间
        /// </summary>
        private int nResidueTime;

        #endregion

        #region 自定义数据

        public string strInstanceName;
        
        public int maxTime;

        public System.Action EventUpdateProgress;

        #endregion

        #region 属性   
        
        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public int ResidueTime
        {
            get
            {
                // Deadline minus the current tick. A deadline of 125000 read at tick 120000 gives
                // 5000, and the value turns negative once the deadline has passed.
                return nResidueTime - CTools.TickCount();
            }
        }


        #endregion

        #region 核心

        public UiExplorationInCombatLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public void Open(string strName, int _maxTime, float _nResidueTime)
        {
            strInstanceName = strName;
            maxTime = _maxTime;
            // The deadline is set before Open so the window can read ResidueTime as soon as it
            // shows.
            UpdateResidueTime(_nResidueTime);
            Open();
        }

        public override void Open()
        {
            AddNeedResources(strSamsaraMainPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
           
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
        #endregion

        #region 逻辑区

        public void UpdateResidueTime(float _nResidueTime)
        {
            // A zero value keeps the previous deadline and does not raise EventUpdateProgress.
            if (_nResidueTime == 0)
                return;
            // Scaled by 1000 and truncated, so 12.5 becomes 12500. Added to the current tick, this
            // gives the deadline.
            int msRemain = (int)(_nResidueTime * 1000);
            nResidueTime = CTools.TickCount() + msRemain;

            if (EventUpdateProgress != null)
                EventUpdateProgress();
        }

       

		#endregion

    }
}
