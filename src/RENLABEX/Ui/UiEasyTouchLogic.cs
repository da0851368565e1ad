/*
 * Wraps the on-screen touch controls canvas as a main-UI window. Open queues its prefab as an
 * EEasyTouch resource, SetVisible records visibility and notifies delegateOnvisible, and Reset
 * forwards to OnResetHandler. The move callbacks and InitLogic have empty bodies.
 */
using UnityEngine;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiEasyTouchLogic : BomberUiLogicBase
    {
        CMoudlePlay m_iMoudlePlay;
        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_easyTouch/EasyTouchControlsCanvas.prefab";
        public UiEasyTouchLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public delegate void DelegateOnVisible(bool bVisible);
        public DelegateOnVisible delegateOnvisible;
        public delegate void DelegateReset();
        public DelegateReset OnResetHandler;
        /// <summary>
        /// Starts as true, so BeVisible reports visible until SetVisible is first called.
        /// </summary>
        private bool m_bVisible = true;

        public override void Open()
        {
            AddNeedResources(strPathUi, TUiResourceType.EEasyTouch, false);
            base.Open();
        }

        public void SetVisible(bool bVisible)
        {
            // The flag is stored before the callback runs, so a handler that reads BeVisible sees
            // the new value.
            m_bVisible = bVisible;
            if (delegateOnvisible != null)
                delegateOnvisible(m_bVisible);
        }

        public bool BeVisible
        {
            get { return m_bVisible; }
        }

        public override void InitLogic()
        {
        }

        public void OnMoveStart()
        {
        }

        public void OnMove(Vector2 _Move)
        {
        }

        public void OnMoveEnd()
        {
        }

        public void Reset()
        {
            // With no handler assigned, Reset does nothing.
            if (OnResetHandler!=null)
                OnResetHandler();
        }
    }
}
