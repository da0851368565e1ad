/*
 * Forwards an inlay effect animation callback, with its index, to the treasure logic set by Init.
 * Disabling the object clears that logic, so callbacks are dropped until Init runs again.
 */
using UnityEngine;
using LiteCommon.Coroutine;

namespace RENLABEX.Ui
{
	public class UiNationalTreasureCompTreasureInlayEffect : MonoBehaviour
	{
        private UiNationalTreasureLogic m_iLogicTreasure;

        private void AniCb(int nIndex)
        {
            if(null != m_iLogicTreasure)
            {
                m_iLogicTreasure.TreasureInlayEffectAniPlayFinished(nIndex);
            }
        }

        private void OnDisable()
        {
            m_iLogicTreasure = null;
        }

        public void Init(UiNationalTreasureLogic iLoigc)
        {
            m_iLogicTreasure = iLoigc;
        }
	}
}
