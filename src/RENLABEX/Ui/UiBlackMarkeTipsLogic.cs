/*
 * Shows a tips window unless the user chose to hide it within the last seven days, a choice kept
 * as year, month and day in local settings. Open checks the stored date and calls OpenNow, which
 * loads the prefab and shows the window. OnCloseTipsUi(true) saves today's date.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using LiteExtra;
    using System;
    using UnityEngine;

    public class UiBlackMarkeTipsLogic : BomberUiLogicBase
    {
        private const string strBlackMarkeTipsPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/ui_BlackMarket_PutawayTipsWindow.prefab";
        /// <summary>
        /// Set only by Open(float) and read through floRate.
        /// </summary>
        private float m_floRate;

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Passing true stores today's date so Open stays silent for the next seven days. Either
        /// way the window closes.
        /// </summary>
        public void OnCloseTipsUi(bool bIsShow)
        {
            if (bIsShow)
            {
                LocalSettingHelper.SetInt("MarkeTipsKeepYear", DateTime.Now.Year);
                LocalSettingHelper.SetInt("MarkeTipsKeepMonth", DateTime.Now.Month);
                LocalSettingHelper.SetInt("MarkeTipsKeepDay", DateTime.Now.Day);
                this.Close();
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// A year of 0 or less means no date was stored, so the window shows. Otherwise it shows
        /// only once at least seven whole days have passed since midnight of the stored date. For
        /// example, a date saved seven days ago shows again at any hour today.
        /// </summary>
        public override void Open()
        {
            int @int = LocalSettingHelper.GetInt("MarkeTipsKeepYear", 0);
            int month = LocalSettingHelper.GetInt("MarkeTipsKeepMonth", 0);
            int day = LocalSettingHelper.GetInt("MarkeTipsKeepDay", 0);
            if (@int <= 0)
            {
                this.OpenNow();
            }
            else
            {
                DateTime time = new DateTime(@int, month, day);
                if ((DateTime.Now - time).Days >= 7)
                {
                    this.OpenNow();
                }
            }
        }

        /// <summary>
        /// Only records the rate and does not show the window.
        /// </summary>
        public void Open(float floRate)
        {
            this.m_floRate = floRate;
        }

        public void OpenBlackMarkeTips()
        {
            this.Open();
        }

        /// <summary>
        /// Closes any showing instance first, so the window is rebuilt each time it opens.
        /// </summary>
        private void OpenNow()
        {
            if (base.IsShowing)
            {
                this.Close();
            }
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/ui_BlackMarket_PutawayTipsWindow.prefab", TUiResourceType.EUi, false);
            base.Open();
        }

        public float floRate
        {
            get
            {
                return this.m_floRate;
            }
        }
    }
}
