/*
 * Renders one cargo slot of a union order and reports taps by the slot's index. The slot shows the
 * item icon, quality frame, required-against-owned count, and markers for offered, helped and
 * help-requested states. SetupCargoItem is the main entry: it stores the index and click callback,
 * then fills the item through SetupItem and the markers through SetOrderCargoState. SetItemCount
 * writes text only after SetupItem has stored cargo data, because it takes the required amount
 * from that data. SetSelectState and SetFinishOrderState are separate switches that the owner
 * applies after setup.
 */
using Assets;
using RENLABEX.Data;
using RENLABEX.Game;

using LiteCommon;
using LiteExtra;

using System;
using UnityEngine;



namespace RENLABEX.Ui
{
    public class UiUnionOrderItemPanel : UiItemCommonPanelBase
    {

        [SerializeField]
        [TooltipAttribute("货物icon")]
		private RenlabexUISprite m_uiSpriteItemIcon = null;
        [SerializeField]
        [TooltipAttribute("货物品质bg")]
		private RenlabexUISprite m_uiSproteItemQualityBg = null;
        [SerializeField]
        [TooltipAttribute("货物数量")]
        private UILabel m_uiLabelItemNum = null;
        [SerializeField]
        [TooltipAttribute("已经资助标志")]
        private Transform m_traFinished = null;
        [SerializeField]
        [TooltipAttribute("求助标志")]
        private Transform m_traAlreadyHelp = null;
        [SerializeField]
        [TooltipAttribute("求助中标志")]
        private Transform m_traHelping = null;
        [SerializeField]
        [TooltipAttribute("点击collider")]
        private UIToggle m_objCollider = null;


        private CAdventureSupportOfferItemInfo m_aUnionOrderOfferItemInfo = null;

        private UnionOrderCargoData m_aUnionOrderCargoData = null;
        /// <summary>
        /// The cargo last passed to SetupItem. It keeps its previous value when SetupItem or
        /// SetupCargoItem receives null.
        /// </summary>
        public UnionOrderCargoData aUnionOrderCargoData
        {
            get { return m_aUnionOrderCargoData; }
        }

        /// <summary>
        /// Receives m_nIndex, not the cargo, so the owner maps the index back to its own list.
        /// </summary>
        private Action<int> m_OnEventClick = null;
        
        private int m_nIndex = 0;

        public override void Init()
        {
            if (m_objCollider != null)
            {
                ToolsForUI.AddClickEvent(m_objCollider.gameObject, OnClickItem);
                // Starts unselected; SetSelectState is the only place that turns the toggle on.
                m_objCollider.Set(false);
            }
            base.Init();
        }


        /// <summary>
        /// With a null offer info, only the markers are cleared and the index and callback updated.
        /// Icon, count and stored data stay from the last setup.
        /// </summary>
        public void SetupCargoItem(CAdventureSupportOfferItemInfo aOrderOfferItemInfo,int nIndex, Action<int> eventClick)
        {
            // Clears the markers first so a reused cell doesn't keep the previous cargo's state.
            SetDefault();
            m_nIndex = nIndex;
            m_OnEventClick = eventClick;

            if (aOrderOfferItemInfo != null)
            {
                m_aUnionOrderOfferItemInfo = aOrderOfferItemInfo;

                SetupItem(aOrderOfferItemInfo.UnionOrderCargoData, eventClick);
                SetOrderCargoState(aOrderOfferItemInfo);
            }

        }

        /// <summary>
        /// Only turns the toggle on; nothing in this class turns it off again after Init.
        /// </summary>
        public void SetSelectState()
        {
            if (m_objCollider != null)
            {
                m_objCollider.Set(true);
            }
        }

        public void SetupItem(UnionOrderCargoData aUnionOrderCargoData, Action<int> eventClick)
        {
            if (aUnionOrderCargoData != null)
            {
                m_aUnionOrderCargoData = aUnionOrderCargoData;
                // Without a cost entry, the icon, quality frame and count are left as they were.
                if (aUnionOrderCargoData.arrCargoCosts != null)
                {
                    // This one item id picks both the config used for icon and quality and the
                    // stock counted in SetItemCount.
                    int nItemId = aUnionOrderCargoData.arrCargoCosts.nItemd;
                    ItemBaseData aItemData = AData<ItemBaseData>.Dict[nItemId];
                    SetItemData(aItemData);

                    SetItemCount(nItemId);
                }
            }
        }



        /// <summary>
        /// Public so the owner can refresh the count after the stock changes without a full setup.
        /// The required amount always comes from the stored cargo, so nItemId should be that
        /// cargo's item.
        /// </summary>
        public void SetItemCount(int nItemId)
        {
            if (m_uiLabelItemNum != null)
            {
                if(m_aUnionOrderCargoData != null)
                {

                    int nCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, true);

                    // Shows the required count against the player's stock, where bound items are
                    // counted as well, given the IgnoreBind flag.
                    m_uiLabelItemNum.text = ToolsForUI.GetItemCount(m_aUnionOrderCargoData.arrCargoCosts.nItemNum, nCount);
                }

            }
        }
        
        /// <summary>
        /// aOrderOfferItemInfo is dereferenced without a check; SetupCargoItem calls this only
        /// after its own null test.
        /// </summary>
        public void SetOrderCargoState(CAdventureSupportOfferItemInfo aOrderOfferItemInfo)
        {
            // Resets every marker so only the states that apply below become visible.
            SetDefault();
          
            // Example: offered with an offerer name shows the finished and already-helped markers
            // and hides the count. Not offered, with no name and help requested, shows only the
            // helping marker, with the count visible.
            if (m_traFinished != null && aOrderOfferItemInfo.bIsOffered)
            {
                m_traFinished.gameObject.SetActive(true);
            }

            if (m_uiLabelItemNum != null)
            {
                // The count is hidden once the cargo has been offered, since the finished marker
                // takes its place.
                m_uiLabelItemNum.gameObject.SetActive(!aOrderOfferItemInfo.bIsOffered);
            }

            if (m_traAlreadyHelp != null)
            {
                // A named offerer takes priority over the helping marker. Helping is shown only
                // when there is no offerer name.
                if (!string.IsNullOrEmpty(aOrderOfferItemInfo.strOfferName))
                {
                    m_traAlreadyHelp.gameObject.SetActive(true);
                }
                else if (m_traHelping != null)
                {
                    if (aOrderOfferItemInfo.bIsReqHelp && !aOrderOfferItemInfo.bIsOffered)
                    {
                        m_traHelping.gameObject.SetActive(true);
                    }

                }
            }
            else
            {
                // Same helping test as in the branch above, used for layouts that have no
                // already-helped marker.
                if (m_traHelping != null)
                {
                    // Without the already-helped marker, an offered cargo never shows as helping.
                    if (aOrderOfferItemInfo.bIsReqHelp && !aOrderOfferItemInfo.bIsOffered)
                    {
                        m_traHelping.gameObject.SetActive(true);
                    }

                }
            }



        }


        /// <summary>
        /// Shows the count label again with fixed text, undoing the hide that SetOrderCargoState
        /// applies to offered cargo.
        /// </summary>
        public void SetFinishOrderState()
        {
            if (m_uiLabelItemNum != null)
            {
                m_uiLabelItemNum.gameObject.SetActive(true);
                // Text id 90190193 replaces the count. A later SetItemCount, reached through
                // SetupItem or SetupCargoItem, writes the count text back.
                m_uiLabelItemNum.text = CTools.GetTextByStrID(90190193);
            }
        }
        
        
        /// <summary>
        /// Hides the three status markers only; the count label, icon and toggle are left
        /// untouched.
        /// </summary>
        private void SetDefault()
        {
            if (m_traFinished != null)
            {
                m_traFinished.gameObject.SetActive(false);
            }

            if (m_traAlreadyHelp != null)
            {
                m_traAlreadyHelp.gameObject.SetActive(false);
            }


            if (m_traHelping != null)
            {
                m_traHelping.gameObject.SetActive(false);
            }
        }


        private void SetItemData(ItemBaseData aItemData)
        {
            if (aItemData != null)
            {
                if (m_uiSpriteItemIcon != null)
                {
					// The quality frame is set on its own when its sprite exists, even if the icon
					// sprite is missing.
					SetIcon(m_uiSpriteItemIcon, aItemData.icon.SourcePath);
				}
				if(m_uiSproteItemQualityBg != null)
					SetQualityIcon(m_uiSproteItemQualityBg,aItemData.quality);
            }
        }

        private void OnClickItem(GameObject go)
        {
            if (m_OnEventClick != null)
            {
                // Sends the index given at setup, so the owner must pass the slot's position in
                // its own list.
                m_OnEventClick.Invoke(m_nIndex);

            }
        }



        public override void Release()
        {
            m_OnEventClick = null;
            // The offer info and index are not cleared here; the next SetupCargoItem replaces
            // them.
            m_aUnionOrderCargoData = null;
            

            base.Release();
        }

       


    }
}
