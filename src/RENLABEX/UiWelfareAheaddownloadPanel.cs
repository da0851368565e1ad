/*
 * Hosts a UiAheaddownloadPanel inside a welfare board. Init hands it the welfare logic and shows
 * it, and Release releases it. Update, which Unity calls each frame on an active component,
 * forwards to the panel, so the panel advances only while this board runs.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX
{
    namespace Ui
    {
        public class UiWelfareAheaddownloadPanel : UiWelfareBoardBase
        {
            public UiAheaddownloadPanel uiAheaddownloadPanel;
            private BomberUiLogicBase logic;

            public override void Init(UiWelfareLogic iLogic, E_WelfareEnmu type)
            {
                // The wrapped panel is initialised and shown before base.Init runs.
                logic = iLogic;
                if (uiAheaddownloadPanel != null)
                {
                    uiAheaddownloadPanel.Init(logic);
                    uiAheaddownloadPanel.Show();
                }
                base.Init(iLogic, type);
            }

            public override void Release()
            {
                if (uiAheaddownloadPanel != null)
                {
                    uiAheaddownloadPanel.Release();
                }
                base.Release();
            }

            private void Update()
            {
                if (uiAheaddownloadPanel != null)
                {
                    uiAheaddownloadPanel.Update();
                }
            }
        }
    }
}
