/*
 * Holds one offer slot of an adventure support order, copied from an AdventureSupportOfferItem
 * message. Its methods flip the offered and help-requested flags, and a property looks up the
 * slot's cargo template.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using LiteExtra;
    using message;
    using System.Runtime.CompilerServices;

    public class CAdventureSupportOfferItemInfo
    {
        public int nIndex;
        public int nOrderCargoId;
        public bool bIsOffered;
        public string strOfferName;
        public bool bIsReqHelp;

        public CAdventureSupportOfferItemInfo(AdventureSupportOfferItem offerItemInfo)
        {
            this.nIndex = offerItemInfo.index;
            this.nOrderCargoId = offerItemInfo.cargoId;
            this.bIsOffered = offerItemInfo.isOfferEd;
            this.strOfferName = offerItemInfo.offerName;
            this.bIsReqHelp = offerItemInfo.hadReqHelp;
        }

        /// <summary>
        /// Marks the slot offered and clears its help request. A null or empty strName keeps the
        /// previous offerer name.
        /// </summary>
        public void RefreshUnioinOrderCargoState(string strName = "")
        {
            this.bIsOffered = true;
            this.bIsReqHelp = false;
            if (!string.IsNullOrEmpty(strName))
            {
                this.strOfferName = strName;
            }
        }

        public void SetHelpState()
        {
            this.bIsReqHelp = true;
        }

        /// <summary>
        /// Looked up by nOrderCargoId on every read, not cached.
        /// </summary>
        public UnionOrderCargoData UnionOrderCargoData
        {
            get
            {
                return AData<UnionOrderCargoData>.Dict[this.nOrderCargoId];
            }
        }
    }
}
