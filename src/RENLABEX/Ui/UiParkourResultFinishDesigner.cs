/*
 * Parkour full-screen result window built on the generic result designer. Restart and
 * next-instance both send the start-instance message for the template id of the finished run. When
 * the countdown ends, the window quits the same way as pressing the quit button.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using UnityEngine;

    //o result界面designer
    //o 和UiResultFinishLogicBase绑定

    /// <summary>
    /// 跑酷全屏result的wndDesigner
    /// </summary>
    public class UiParkourResultFinishDesigner : UiResultFinishDesignerBase<ParkourResultModel>
    {
        UiParkourResultFinishLogic m_uiLogic;

        public override void Init()
        {
            base.Init();
            m_uiLogic = UiLogic as UiParkourResultFinishLogic;
        }

        protected override void Restart()
        {
            m_uiLogic.MoudlePlay.LogicParkour.SendCStartParkourInstanceMsg20107(m_uiLogic.ResultModel.TempLate.iId);
        }

        protected override void NextInstance()
        {
            m_uiLogic.MoudlePlay.LogicParkour.SendCStartParkourInstanceMsg20107(m_uiLogic.ResultModel.TempLate.iId);
        }

        protected override void ConuntDownCallBack()
        {
            OnClickQuitInstanceBtn(null);
        }
    }
}
