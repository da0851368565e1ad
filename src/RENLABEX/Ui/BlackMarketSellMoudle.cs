/*
 * Groups the sell view's "my sell" and "my items" parts. It passes Init and Realease down to
 * whichever are assigned and keeps its own logic reference so that ChangeSelectItem can forward a
 * selection to the items part.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    [Serializable]
    public class BlackMarketSellMoudle : BlackMarketMoudleBase
    {
        [SerializeField]
        [Tooltip("我的出售")]
        BlackMarketSellMoudleMySell m_aMySell;

        [SerializeField]
        [Tooltip("我的物品")]
        BlackMarketSellMoudleMyItems m_aMyItem;
        
        /// <summary>
        /// Only the logic is passed to the base and the children; eMarketType is not.
        /// </summary>
        public override void Init(UiBlackMarketLogic iLogic, E_BlackMarketType eMarketType = default(E_BlackMarketType))
        {
            base.Init(iLogic);
            mLogic = iLogic;
            if (m_aMySell != null)
            {
                m_aMySell.Init(iLogic);
            }
            if (m_aMyItem != null)
            {
                m_aMyItem.Init(iLogic);
            }
        }

        private UiBlackMarketLogic mLogic;

        public override void Realease()
        {
            if (m_aMySell != null)
            {
                m_aMySell.Realease();
            }
            if (m_aMyItem != null)
            {
                m_aMyItem.Realease();
            }
            base.Realease();
        }

	    /// <summary>
	    /// Does nothing until Init has run or when no items part is assigned. Otherwise it selects
	    /// the given sprite ID within the logic's current bag type.
	    /// </summary>
	    public void ChangeSelectItem(string openSceneSelectItemSpriteId)
	    {
	        if (m_aMyItem == null || mLogic == null)
		        return;
            m_aMyItem.SelectItem(mLogic.m_eBagType, openSceneSelectItemSpriteId);
	    }
    }
}
