/*
 * Runs the cross server recharge rank activity window. Open registers the window, list row and
 * small item prefabs. SetCurSelectCRankActivityInfo passes the chosen rank type to the rank
 * activity logic, then raises EventChangeCurSelectRankActivityInfo so the view can redraw for it.
 * The click handlers open the rank window or the pay screens, and GetRankString parses a rank
 * range text into its start and end.
 */
using UnityEngine;
using System;
using message;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiRankActivityMainLogic : BomberUiLogicBase
    {
        const string const_strMainDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Cross_server_Window/ui_Recagerankwindow_new.prefab";
        public const string const_strItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Cross_server_Window/Recagerank_ListModel.prefab";
        public const string strSmallItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiRankActivityMainLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            if (IsShowing) { Close(); }
 
			AddNeedResources (const_strMainDesigner, TUiResourceType.EUi);

            AddNeedResources(const_strItem, TUiResourceType.EPanel);
            AddNeedResources(strSmallItem, TUiResourceType.EPanel);

            base.Open();
        }


        public override void Close() 
        {

            base.Close ();
		}

        public System.Action EventChangeCurSelectRankActivityInfo;

        public void SetCurSelectCRankActivityInfo(int activityRankType)
        {
            m_iMoudlePlay.LogicRankActivity.SetRankActivityType(activityRankType);
            if (EventChangeCurSelectRankActivityInfo != null)
            {
                EventChangeCurSelectRankActivityInfo();
            }

        }


        public void OnClickRank()
        {
            // The rank window opens only when it is not already showing, so a second click leaves
            // it as it is instead of closing and reopening it.
            if (MoudlePlay.LogicRankActivity.CUiRankActivityRankLogic != null && !MoudlePlay.LogicRankActivity.CUiRankActivityRankLogic.IsShowing)
            {
                MoudlePlay.LogicRankActivity.CUiRankActivityRankLogic.Open();
            }
        }

        public void OnClickPay()
        {
            MoudlePlay.OpenUiForType(E_UIForType.UI_Pay);
        }

        public void OnClickCost()
        {
            MoudlePlay.OpenFunction(E_UIForType.UI_Pay, new int[] { 3, 0 });
        }

        /// <summary>
        /// Splits on ':' or ',' and drops empty parts, so "1:10" and "1,,10" both give 1 and 10.
        /// With fewer than two parts, as in "5", both stay 0; a non-numeric part makes int.Parse
        /// throw.
        /// </summary>
        public void GetRankString(string rankStr, out int startRank, out int endRank)
        {
            startRank = 0;
            endRank = 0;
            string[] strList = rankStr.Split(new char[] { ':', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (strList != null && strList.Length >= 2)
            {
                startRank = int.Parse(strList[0]);
                endRank = int.Parse(strList[1]);
            }
        }
    }
}
