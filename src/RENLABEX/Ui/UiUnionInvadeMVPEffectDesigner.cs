/*
 * Fills one description label on the union invasion MVP effect panel. When the result info is
 * present, it picks one of two text IDs according to IsDefendWin; without result info, the label
 * is left unchanged and only the base show step runs.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionInvadeMVPEffectDesigner : NGUIDesignerBase
    {
        [UnityEngine.Header("描述")]
        [SerializeField] UILabel desLabel = null;

        UiUnionInvadeMvpEffectLogic m_uiLogic;


        public override void Init()
        {
            m_uiLogic = base.UiLogic as UiUnionInvadeMvpEffectLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_uiLogic.MoudlePlay.LogicUnion.UnionInvade.UnionInvadeResultInfo != null)
            {
                if (m_uiLogic.MoudlePlay.LogicUnion.UnionInvade.UnionInvadeResultInfo.IsDefendWin)
                {   //胜利
                    SetLabelText(desLabel, 90161399);
                }
                else
                {   //失败
                    SetLabelText(desLabel, 90161398);    
                }
            }
            base.ShowFinished();
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
