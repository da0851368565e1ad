/*
 * Shows a tip about the server's level seal and how long until it lifts. Open fixes the lift time
 * once, at the next 05:00 of server time. HintText measures the gap from the current server time
 * each time it is read, so the countdown shrinks while the window stays open.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Net;
using static RENLABEX.Net.Client;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiLevelSealLogic : BomberUiLogicBase
    {
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TopGradeWindow/ui_TopGrade_TipWindow.prefab";
        DateTime m_aRmTime;
        public override void Open()
        {
            m_aRmTime = GetServerLevelSealRemoveTime();
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public string HintText
        {
            get
            {
                DateTime aCurDatetime = new DateTime(CGameMaster.Instance.CurServerTimeTick);
                TimeSpan ts = m_aRmTime - aCurDatetime;
                string strTime = "";
                // Picks the coarsest nonzero unit: hours with minutes, then minutes alone, then
                // seconds. Once the lift time has passed the gap is negative, and the seconds are
                // clamped so it shows as 0 seconds.
                if (ts.Hours > 0)
                    strTime = string.Format(CTools.GetTextByStrID(90160858), ts.Hours, ts.Minutes);
                else if (ts.Minutes > 0)
                    strTime = string.Format(CTools.GetTextByStrID(90160859), ts.Minutes);
                else
                    strTime = string.Format(CTools.GetTextByStrID(90160860), ts.Seconds > 0 ? ts.Seconds : 0);

                int aSealLevel = CGameMaster.Instance.MoudlePlay.LogicUi.ServerLevelInfo.SealLevel;
                // One text is used while the role is below the seal level and another otherwise;
                // both are filled with the seal level and the time string.
                return CTools.GetTextByStrID(
                    CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < aSealLevel ? 90160901 : 90160862,
                    aSealLevel, strTime);
            }
        }

        public static DateTime GetServerLevelSealRemoveTime()
        {
            DateTime aCurTime = new DateTime(CGameMaster.Instance.CurServerTimeTick);
            DateTime aTmp = new DateTime(aCurTime.Year, aCurTime.Month, aCurTime.Day, 0, 0, 0, 0);
            // Example: at 03:00 the result is 05:00 the same day; at 05:00 or at 17:30 it is 05:00
            // the next day.
            if (aCurTime.Hour >= 5)
                aTmp = aTmp.AddDays(1);
            aTmp = aTmp.AddHours(5);
            return aTmp;
        }
    }
}
