/*
 * A minimal designer that stores the UiTreasureLogic in Init, while ShowFinished and Release only
 * call the base class.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTreasureDetailDesigner : NGUIDesignerBase
    {
        [Header("事件挂点")]
        private UiTreasureLogic m_logic;
        public override void Init()
        {
            m_logic = UiLogic as UiTreasureLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
