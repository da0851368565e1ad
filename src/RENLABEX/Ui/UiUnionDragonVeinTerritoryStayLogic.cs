/*
 * Runs the window for settling into one territory. Open(info) stores the territory, and the
 * buttons check ownership, capacity and timing before sending dragon vein requests to list settled
 * members, settle, leave or claim the stay reward. Close clears the stored territory, so each
 * handler returns at once when it is null. Settling and leaving ask for confirmation first and
 * send only from the confirmation callback.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinTerritoryStayLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_Union_TerritorySettledWindow.prefab";

        public const string const_strSmallItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritorySettledWindow_itemModel.prefab";
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiUnionDragonVeinTerritoryStayLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        private CUnionTerritoyInfo m_aTerritoryInfo;
        public CUnionTerritoyInfo CurrentTerritoryInfo
        {
            get { return m_aTerritoryInfo; }
        }

        public COwnDragonVeinInfo OwnDragonVeinInfo
        {
            get
            {
                return MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo;
            }
        }

        public void Open(CUnionTerritoyInfo TerritoyInfo)
        {
            if (IsShowing)
            {
                // Closing first clears the old territory before the new one is stored, and the
                // window is then reopened for the new record.
                Close();
            }
            m_aTerritoryInfo = TerritoyInfo;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strSmallItem, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            // The record is cleared so that button handlers called after closing find null and do
            // nothing.
            m_aTerritoryInfo = null;
            base.Close();
        }

        //***** 方法 *****//
         

        public void OnOpenStayDetail()
        {
            if(m_aTerritoryInfo == null)
            {
                return;
            }
            MoudlePlay.LogicUnionDragonVein.SendGetEnterDragonCaptureListMsg(m_aTerritoryInfo.captureId);
        }

        public void OnClickStay()
        {
            if (m_aTerritoryInfo == null)
            {
                return;
            }
            int currentNum = m_aTerritoryInfo.currEnterCaptureNum;
            int maxNum = m_aTerritoryInfo.TerritoryData.settled_places;

            // 满员或未占领无法驻守
            if (!m_aTerritoryInfo.IsOwnTerritory())
            {
                MoudlePlay.ShowNotice(90162511);
                return;
            }
            // Capacity is checked only after ownership. With settled_places 5 and
            // currEnterCaptureNum 5 the territory is full and a notice is shown; at 4 the
            // confirmation opens.
            if (currentNum >= maxNum)
            {
                MoudlePlay.ShowNotice(90162510);
                return;
            }

            // The request uses the territory taken when the confirmation is opened, so closing
            // the window before answering does not change it.
            var captureId = m_aTerritoryInfo.captureId;
            MoudlePlay.UiMessageBoxLogic.OpenAskBox(90162565, () =>
            {
                MoudlePlay.LogicUnionDragonVein.SendSelectEnterDragonCaptureMsg(captureId, true);
            }); 
        }

        public void OnClickLeave()
        {
            if (m_aTerritoryInfo == null)
            {
                return;
            }

            // The id is copied out before the box opens, so the leave request keeps it even after
            // Close sets the territory to null.
            var captureId = m_aTerritoryInfo.captureId;
            MoudlePlay.UiMessageBoxLogic.OpenAskBox(90162359, () =>
            {
                // This is the same request as in OnClickStay, but with false as its second
                // argument.
                MoudlePlay.LogicUnionDragonVein.SendSelectEnterDragonCaptureMsg(captureId, false);
            });
        }

        public void OnClickGetStayReward()
        {
            if (m_aTerritoryInfo == null)
            {
                return;
            }
            int interval = m_aTerritoryInfo.TerritoryData.settled_hour * 3600;
            bool time = false;
            if (OwnDragonVeinInfo.nEnterCaptureTime != 0)
            {

                // The reward is due once enter time plus interval is at or before server time. For
                // example, enter time 100000, settled_hour 8 (28800 seconds) and server time
                // 130000 give -1200, so time is true. A zero enter time skips this, leaving
                // CanGetReward as the only route.
                if ((int)(OwnDragonVeinInfo.nEnterCaptureTime + interval - CGameMaster.Instance.CurServerTime) <= 0)//可以直接领奖时候发出领奖请求 
                {
                    time = true;
                }

            }

            // Only the territory selected for settling can pay out; any other territory gets a
            // notice whatever the timing result.
            if (m_aTerritoryInfo.captureId == OwnDragonVeinInfo.nSelectEnterCaptureId)
            {
                if (time || m_aTerritoryInfo.CanGetReward)
                {
                    MoudlePlay.LogicUnionDragonVein.SendGetEnterDragonCaptureRewardMsg(m_aTerritoryInfo.captureId);
                }
                else
                {
                    MoudlePlay.ShowNotice(90162513);
                }
               
            }
            else
            {
                MoudlePlay.ShowNotice(90162514);
            }
            
        }



       
    }

   
}
