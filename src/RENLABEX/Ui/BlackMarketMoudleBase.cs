/*
 * Base for a black-market screen module: SetActive shows or hides the root object and, on each
 * switch to visible, re-runs Init with the logic last stored, while Realease clears that logic so
 * later showings skip the re-init.
 */
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game;

///////////////////////////////////////////////////////////////////
//
// purpose :  模块基础
//
///////////////////////////////////////////////////////////////////
namespace RENLABEX.Ui
{
    public class BlackMarketMoudleBase
    {
        public Transform m_trsMoudleRoot = null;
        public UiBlackMarketLogic m_iLogic;

        public virtual void SetActive(bool bActive)
        {
            // Does nothing when the root is missing or already in the requested state, so a shown
            // module is not re-initialised again.
            if (m_trsMoudleRoot && m_trsMoudleRoot.gameObject.activeSelf != bActive)
            {
                m_trsMoudleRoot.gameObject.SetActive(bActive);

                if (bActive && m_iLogic != null)
                {
                    Init(m_iLogic);
                }
            }
        }

        public virtual void Init(UiBlackMarketLogic iLogic, E_BlackMarketType eMarketType = default(E_BlackMarketType))
        {
            m_iLogic = iLogic;
        }

        public virtual void Realease()
        {
            m_iLogic = null;
        }
    }
}
