/*
 * Shows exactly one of the win, fail or draw objects, chosen from the logic's Result once the
 * panel has finished showing, and passes confirmation on to the logic. Init must cast UiLogic
 * before ShowFinished runs, because ShowFinished uses the result without a null check.
 * Confirmation comes from the confirm button, or from a background click when the background type
 * is EXIT.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDragenVeinResultDesigner : NGUIDesignerBase
    {
        #region [  序列化  ]

        [SerializeField,Header("胜利")]
        GameObject m_aWinObj;

        [SerializeField,Header("失败")]
        GameObject m_aFailObj;

        [SerializeField,Header("平局")]
        GameObject m_aDeuceObj;

        #endregion
        #region [  成员变量  ]

        UiDragonVeinResultLogic m_iUiLogic;

        #endregion
        #region [  成员方法  ]

        public override void Init()
        {
            base.Init();
            // This is a direct cast, so a logic of another type throws here rather than leaving
            // m_iUiLogic null.
            m_iUiLogic = (UiDragonVeinResultLogic)UiLogic;
        }

        public override void Release()
        {
            base.Release();
        }

        public override void ShowFinished()
        {
            switch (m_iUiLogic.Result)
            {
                // None changes nothing, so all three objects keep whatever visibility they already
                // had.
                case E_Result.None:
                    {
                        break;
                    }
                case E_Result.Win:
                    {
                        CommonDesigner.SetObjectVisable(m_aWinObj, true);
                        CommonDesigner.SetObjectVisable(m_aFailObj, false);
                        CommonDesigner.SetObjectVisable(m_aDeuceObj, false);
                        break;
                    }
                // FALSE is the loss case, which shows only the fail object.
                case E_Result.FALSE:
                    {
                        CommonDesigner.SetObjectVisable(m_aWinObj, false);
                        CommonDesigner.SetObjectVisable(m_aFailObj, true);
                        CommonDesigner.SetObjectVisable(m_aDeuceObj, false);
                        break;
                    }
                case E_Result.Deuce:
                    {
                        CommonDesigner.SetObjectVisable(m_aWinObj, false);
                        CommonDesigner.SetObjectVisable(m_aFailObj, false);
                        CommonDesigner.SetObjectVisable(m_aDeuceObj, true);
                        break;
                    }
            }
        }

        /// <summary>
        /// Background clicks of any other type do nothing here.
        /// </summary>
        protected override void ClickMyBack(GameObject go)
        {
            // The background click confirms only when the background type is EXIT.
            if (m_eBackgroundType == BomberUiLogicBase.E_BackGroundType.EXIT && m_iUiLogic != null)
            {
                m_iUiLogic.ClickConfirm();
            }
        }

        [BomberUiMethodEditor]
        public void ClickConfirm()
        {
            // Guards against a click that arrives before Init has set the logic.
            if (m_iUiLogic != null)
            {
                m_iUiLogic.ClickConfirm();
            }
        }
        #endregion
    }
}
