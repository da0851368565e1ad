/*
 * Holds the lost ark main window's activity state and remaining time value, which callers read
 * through ActState and LastTime. Open(actState, lastTime) opens with fresh values. SetData updates
 * them on an open window and raises EventRaidersLostArkMainData so listeners can redraw. Close
 * zeroes both and calls SetDataInit(false) on the lost ark logic.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiRaidersLostArkMainLogic : BomberUiLogicBase
    {
        const string const_strMainDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureWindow/ui_Treasure_MainWindow.prefab";
        CMoudlePlay m_iMoudlePlay;
        int m_nActState = 0;
        int m_nLastTime = 0;
        public DelegateRaidersLostArkMainData EventRaidersLostArkMainData;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiRaidersLostArkMainLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        public int ActState
        {
            get { return m_nActState; }
        }

        public int LastTime
        {
            get { return m_nLastTime; }
        }

        public override void Open()
        {
            if (IsShowing) { Close(); }

            AddNeedResources(const_strMainDesigner, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicRaidersLostArk.SetDataInit(false);
            m_nActState = 0;
            m_nLastTime = 0;
            base.Close();
        }

        public void Open(int actState, int lastTime)
        {
            // Close runs first because it zeroes both fields; assigning before it would lose the
            // new values.
            if (IsShowing) { Close(); }
            m_nActState = actState;
            m_nLastTime = lastTime;
            Open();
        }

        public void ClickHelpButton()
        {
            MoudlePlay.UICommonExplainLogic.Open(95000160);
        }

        public void ClickAwardLogic()
        {
            MoudlePlay.LogicRaidersLostArk.CUiRanidersLostArkAwardLogic.Open();
        }

        public void SetData(int actState, int lastTime)
        {
            m_nActState = actState;
            m_nLastTime = lastTime;
            // Listeners are optional; with none attached, only the stored values change.
            if (EventRaidersLostArkMainData != null)
            {
                EventRaidersLostArkMainData();
            }
        }

        public delegate void DelegateRaidersLostArkMainData();
    }
}
