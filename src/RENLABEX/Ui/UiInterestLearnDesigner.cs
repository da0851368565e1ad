/*
 * Shows a popup for one interest taken from UiInterestLearnLogic.Data. Init writes the
 * description, replays the label's position tween from its start, and activates only the
 * InterestHelper root whose nId matches Data.iId. A click on m_objCollider, or on the whole object
 * when none is set, calls WillClose on the logic.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiInterestLearnDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Pairs an interest id with the scene root shown for it; being serializable lets the
        /// inspector fill the array.
        /// </summary>
        [System.Serializable]
        public class InterestHelper
        {
            public int nId;
            public GameObject objRoot;
        }

        public InterestHelper[] m_arrInterests;

        public UILabel m_uiLabelDesc;

        public GameObject m_objCollider;

        UiInterestLearnLogic m_aLogic;

        public override void Init()
        {
            base.Init();
            m_aLogic = UiLogic as UiInterestLearnLogic;
            if (m_aLogic != null && m_aLogic.Data != null)
            {
                if (m_uiLabelDesc != null)
                {
                    m_uiLabelDesc.text = CTools.GetTextByTxtData(m_aLogic.Data.des);
                    TweenPosition aTPos = m_uiLabelDesc.GetComponent<TweenPosition>();
                    if (aTPos != null)
                    {
                        aTPos.ResetToBeginning();
                        aTPos.PlayForward();
                    }
                }
                if (m_arrInterests != null)
                {
                    for (int i = 0; i < m_arrInterests.Length; i++)
                    {
                        // All roots are hidden except the matches. If no nId matches, none is
                        // shown.
                        if (m_arrInterests[i].nId == m_aLogic.Data.iId)
                        {
                            m_arrInterests[i].objRoot.SetActive(true);
                        }
                        else
                        {
                            m_arrInterests[i].objRoot.SetActive(false);
                        }
                    }
                }
            }
            // The whole popup becomes the close area when no collider is assigned.
            if (m_objCollider == null)
            {
                m_objCollider = gameObject;
            }
            ToolsForUI.AddClickEvent(m_objCollider, OnClickClose);
        }

        void OnClickClose(GameObject go)
        {
            m_aLogic.WillClose();
        }

        public override void Release()
        {
            m_aLogic = null;
            base.Release();
        }
    }
}
