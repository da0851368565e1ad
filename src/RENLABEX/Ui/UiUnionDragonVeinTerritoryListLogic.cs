/*
 * Turns clicks in the territory list window into dragon vein requests or notices. It reads the
 * territory list and the player's own dragon vein record from LogicUnionDragonVein on every
 * access. Each territory click first passes CheckValidNotice, which rejects it once the current
 * stage has ended. The item button then branches on the kind the dragon vein logic gives the
 * territory: open its UI, sign up, enter battle, or settle in and claim the stay reward.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using LitJson;
namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinTerritoryListLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_Union_TerritoryMainWindow.prefab";
        public const string strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryMainWindow_MontesModel.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public List<CUnionTerritoyInfo> LtUnionTerritoyInfos
        {
            get
            {
                return m_aMoudlePlay.LogicUnionDragonVein.DragonMapInfos.ltUnionTerritoyInfos;
            }
        }

        public COwnDragonVeinInfo OwnDragonVeinInfo
        {
            get
            {
                return m_aMoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo;
            }
        }

        public UiUnionDragonVeinTerritoryListLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(strDesignerPath,TUiResourceType.EUi);
            AddNeedResources(strPanelPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public void OnClickSignUpControl()//报名管理
        {
            // The window opens only when IsPresident or IsSubpresident is true; otherwise the
            // click does nothing and shows no notice.
            if(MoudlePlay.LogicUnion.IsPresident()||MoudlePlay.LogicUnion.IsSubpresident())
                MoudlePlay.UiUnionDragonVeinSignUpInfoLogic.Open();
        }

        public void OnClickGetRewardBtn()   ///领取奖励
        {
            // When DailyRewardRedPointState is false, a notice is shown and no claim request is
            // sent.
            if(!MoudlePlay.LogicUnionDragonVein.DailyRewardRedPointState)
            {
                MoudlePlay.ShowNotice(90162533);
                return;
            }
            MoudlePlay.LogicUnionDragonVein.SendRequestCaptureDailyRewardMsg();
        }

        public void OnClickTerritoryItem(CUnionTerritoyInfo info)
        {
            if(!CheckValidNotice()) { return; }
            MoudlePlay.LogicUnionDragonVein.OpenUiByTerritoryInfo(info);
        }

        public void OnClickTerritoryItemBtn(CUnionTerritoyInfo info)
        {
            if (!CheckValidNotice()) { return; }

            // Any kind without a case below falls to default, and the click does nothing.
            E_TerritoryDetailWndEnum eType = MoudlePlay.LogicUnionDragonVein.GetTerritoryDetailWndEnum(info);
            switch(eType)
            {
                case E_TerritoryDetailWndEnum.DeclareWar:
                case E_TerritoryDetailWndEnum.Auction:
                    MoudlePlay.LogicUnionDragonVein.OpenUiByTerritoryInfo(info);
                    break;
                case E_TerritoryDetailWndEnum.SignUp:
                    // Clicking the territory the player has already signed for shows a notice
                    // instead of signing again.
                    if(OwnDragonVeinInfo.nSignCaptureId != info.captureId)   ///1、已经报名的按钮为不可点击状态
                    {
                        // With nSignCaptureId 0 the sign request goes out at once. With any other
                        // id, which means a sign-up on another territory, a confirmation box opens
                        // and the same request is sent only from its callback.
                        if (OwnDragonVeinInfo.nSignCaptureId == 0)
                        {
                            MoudlePlay.LogicUnionDragonVein.SendSignDragonBattleMsg(info.captureId, 1);
                        }
                        else
                        {
                            MoudlePlay.UiMessageBoxLogic.OpenAskBox(90162526, () => 
                            {
                                MoudlePlay.LogicUnionDragonVein.SendSignDragonBattleMsg(info.captureId, 1);
                             });
                            
                        }

                    }else{ MoudlePlay.ShowNotice(90162246); }
                  
                    break;
                case E_TerritoryDetailWndEnum.Battle:
                    // Entering battle is allowed only on the signed territory; any other territory
                    // gets a notice.
                    if (OwnDragonVeinInfo.nSignCaptureId == info.captureId)
                    {
                        MoudlePlay.LogicUnionDragonVein.SendEnterDragonBattleMsg(info.captureId);
                    }
                    else
                    {
                        MoudlePlay.ShowNotice(90162476);
                    }
                    break;
                case E_TerritoryDetailWndEnum.Stay:
                    // On a territory other than the selected one, the click asks for confirmation
                    // and then sends a select request with true. On the selected territory it
                    // tries to claim the stay reward instead.
                    if(OwnDragonVeinInfo.nSelectEnterCaptureId != info.captureId)
                    {
                        MoudlePlay.UiMessageBoxLogic.OpenAskBox(90162565, ()=> {
                            MoudlePlay.LogicUnionDragonVein.SendSelectEnterDragonCaptureMsg(info.captureId, true);
                        });
                    }else
                    {
                        int interval = info.TerritoryData.settled_hour * 3600;
                        bool time = false;
                        if (OwnDragonVeinInfo.nEnterCaptureTime != 0)
                        {
                            // The reward is due once enter time plus interval is at or before
                            // server time. For example, enter time 1000, settled_hour 2 (7200
                            // seconds) and server time 8300 give 1000 + 7200 - 8300 = -100, so
                            // time becomes true. A zero enter time skips this check.
                            if ((int)(OwnDragonVeinInfo.nEnterCaptureTime + interval - CGameMaster.Instance.CurServerTime) <= 0)//可以直接领奖时候发出领奖请求 
                            {
                                time = true;
                            }
                        }

                        // Either the time check or the territory's CanGetReward flag allows the
                        // claim; with neither, a notice is shown and nothing is sent.
                        if (time || info.CanGetReward)
                        {
                            MoudlePlay.LogicUnionDragonVein.SendGetEnterDragonCaptureRewardMsg(info.captureId);
                        }else{
                            MoudlePlay.ShowNotice(90162513);
                        }
                      
                    }
                    break;
                default: break;

            }
           
        }

        private bool CheckValidNotice()
        {
            // The click is valid only while the stage end time is strictly after server time. At
            // equality or later, it is rejected with a notice chosen by the current stage.
            bool bValid = (int)(OwnDragonVeinInfo.nCurrentStageEndTime - CGameMaster.Instance.CurServerTime) > 0;
            if (!bValid)
            {
                // A stage not listed below leaves txtId at 0, and ShowNotice is still called with
                // that value.
                int txtId = 0;
                switch(OwnDragonVeinInfo.eActivityStage)
                {
                    case E_DragonVeinActivityStage.DeclareWar:txtId = 90162240;break;
                    case E_DragonVeinActivityStage.Auction: txtId = 90162241;break;
                    case E_DragonVeinActivityStage.SignUp: txtId = 90162242; break;
                    case E_DragonVeinActivityStage.Battle: txtId = 90162243; break;
                    case E_DragonVeinActivityStage.Rest: txtId = 90162256; break;
                    default:
                        break;
                }

                MoudlePlay.ShowNotice(txtId);
            }

            return bValid;
        }
       
    }
}
