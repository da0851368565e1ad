/*
 * Fills the description label of the contest MVP effect. When ShowFinished finds the result's
 * invade list non-empty, it formats the first entry's Value, cast to long, with
 * CTools.ShowWPipecesOver and puts it in the label; otherwise the label is left unchanged.
 */
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionInvadeBossContendMvpEffectDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("描述")]
        private UILabel desLabel;
        private UiUnionInvadeBossContendMvpEffectLogic m_uiLogic;
        public override void Init()
        {
            m_uiLogic = (UiLogic as UiUnionInvadeBossContendMvpEffectLogic);
            base.Init();
        }

        public override void ShowFinished()
        {
            if (null != m_uiLogic)
            {
                var _infos = m_uiLogic.MoudlePlay.LogicUnion.UnionInvade.UnionInvadeBossContendResultInfo.LtAllInvadeInfos;
                if (null != _infos && _infos.Count > 0)
                {
                    SetLabelText(desLabel, CTools.ShowWPipecesOver((long)_infos[0].Value));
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
