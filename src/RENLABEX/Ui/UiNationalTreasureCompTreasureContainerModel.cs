/*
 * Moves the treasure container Animator between two alternating show positions, 0 and 1, and tells
 * the treasure logic when the move has finished. ChangeToTreasure flips the position, fires the
 * LoopTostand trigger and arms a check. Update then polls layer 0 each frame until the state named
 * for that position is current, and reports to the logic once. Init must run first so the logic is
 * set.
 */
using LiteExtra;
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureCompTreasureContainerModel : MonoBehaviour
    {
        public List<Transform> m_ltTreasureAttachement;
        public Animator m_aniContanier;
        private bool m_bCheckTreasureAniPlayFinish;
        private UiNationalTreasureLogic m_iNationalTreasureLogic;

        private int m_CurShowIndex;
        private int m_nCurTreasureIndex = -1;
		
        public void Init(UiNationalTreasureLogic iLogic)
        {
            m_bCheckTreasureAniPlayFinish = false;
            m_iNationalTreasureLogic = iLogic;
        }

        public void ChangeToTreasure(int nTreasureIndex)
        {
            if (null == m_aniContanier)
            {
                return;
            }

            m_bCheckTreasureAniPlayFinish = true;

            m_aniContanier.SetTrigger("LoopTostand");
            // Alternates positions, 0 to 1 to 0, so consecutive switches target different states.
            m_CurShowIndex = (m_CurShowIndex == 0) ? 1 : 0;
            m_aniContanier.SetInteger("curTreasureIndex", m_CurShowIndex);

            m_nCurTreasureIndex = nTreasureIndex;
        }

        private void Update()
        {
 	        if(null == m_aniContanier)
            {
                return;
            }

            if (m_bCheckTreasureAniPlayFinish)
            {
               // Checked only while armed. Clearing the flag first makes the logic callbacks fire
               // once per switch.
               if (m_aniContanier.GetCurrentAnimatorStateInfo(0).IsName(GetContainerAniName(m_nCurTreasureIndex)))
               {
                  m_bCheckTreasureAniPlayFinish = false;
                  m_iNationalTreasureLogic.SetCurShowContanierPosIndex(m_CurShowIndex);
                  m_iNationalTreasureLogic.SelectedNationalTreasureAniPlayFinish();
               }
           }
        }

        public void Release()
        {
            m_CurShowIndex = 0;
            m_iNationalTreasureLogic = null;
            m_bCheckTreasureAniPlayFinish = false;
        }

        private string GetContainerAniName(int nTreasureIndex)
        {
            if (m_CurShowIndex == 0)
                return "NationalTreasure_Ani00";
            else 
                return "NationalTreasure_Ani01";
        }
    }
}
