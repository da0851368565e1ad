/*
 * Screen designer for a death view that holds one serialized label. Its Init, ShowFinished and
 * Release only pass through to the NGUIDesignerBase versions and add no work of their own.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiDeathSneakDesigner : NGUIDesignerBase
    {
        #region SerializeField


        [SerializeField]
        [Tooltip("死亡描述")]
        private UILabel m_uiDeathDepict;

        #endregion

        private UiDeathSneakLogic m_iUiLogic;

        #region UnityFunction

        public override void Init()
        {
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

        #endregion


        #region ButtonEvent
        #endregion

    }
}
