/*
 * Holds the display state of one achievement entry: its data record, completion flag and time,
 * current and maximum progress, share and text-visibility flags, whether the type switch is shown,
 * and a list of analysis entries. Every member is a plain get/set pair over its field, so the
 * object keeps whatever callers assign.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class AchievementDetail
    {
        private RENLABEX.Data.AchievementData _data;
        private bool isFinished;
        private int finishTime;
        private int curProgress;
        private int maxProgress;
        private bool canShare;
        private List<RENLABEX.Game.AchievementAnalysisInfo> analysisStr;
        private bool isShowText;

        public RENLABEX.Data.AchievementData Data
        {
            get { return _data; }
            set { _data = value; }
        }
        public bool IsFinished
        {
            get { return isFinished; }
            set { isFinished = value; }
        }
        public bool bShowAchiTypeSwitch { get; set; }
        public int FinishTime
        {
            get { return finishTime; }
            set { finishTime = value; }
        }
        public int CurProgress
        {
            get { return curProgress; }
            set { curProgress = value; }
        }
        public int MaxProgress
        {
            get { return maxProgress; }
            set { maxProgress = value; }
        }
        public bool CanShare
        {
            get { return canShare; }
            set { canShare = value; }
        }
        public bool IsShowText
        {
            get { return isShowText; }
            set { isShowText = value; }
        }

        /// <summary>
        /// The getter creates an empty list on the first read when none is set, so readers never
        /// get null; assigning null only makes the next read create a fresh empty list.
        /// </summary>
        public List<AchievementAnalysisInfo> AnalysisStr
        {
            get
            {
                if (analysisStr == null)
                {
                    analysisStr = new List<AchievementAnalysisInfo>();
                }
                return analysisStr;
            }
            set { analysisStr = value; }
        }
    }
}
