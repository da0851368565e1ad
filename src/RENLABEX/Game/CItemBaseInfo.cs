/*
 * Base class for items. It stores the id, count, type and time-limit fields, and resolves the
 * template row from the ItemBaseData table by nModelId. From these it derives the sell price and
 * whether the item can still be used.
 */
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.Game
{
	//物品
	public abstract class CItemBaseInfo
	{
		public int nCount;
		private ItemBaseData m_aModelData;
		public int nModelId;                 						//物品模板Id
		public string strUid = "";                      			//物品Id
		public int nExpireTime;                    					//物品到期时间
		public int nType;                  							//物品类型
		public int nSubType;		      							//物品子类型
		public int nQuality;                 						//物品品质
		public long nExLimitTime; 									//物料限时使用的结束时间
		public bool bIsBind = true;                   				//绑定
		/// <summary>
		/// Percentage applied to the template sell price; 100 means full price.
		/// </summary>
		public int nFloat = 100;

		public abstract ItemType GetItemType();

        public abstract string GetName();
        public abstract bool IsSame(CItemBaseInfo aCheck);
        
		public ItemBaseData aModelData
		{
			get{
				// A found row is cached. A missing row is looked up again on every read, and the
				// cached row is kept even if nModelId changes later.
				if(m_aModelData != null)
				{
					return m_aModelData;
				}
				if(AData<ItemBaseData>.Dict.ContainsKey(nModelId))
				{
					m_aModelData = AData<ItemBaseData>.Dict[nModelId];
					return m_aModelData;
				}
				return null;
			}
		}

        #region methods

        public bool IsCanUse
        {
            get
            {
                // An nExLimitTime of 0 means no time limit; otherwise the item becomes unusable
                // once server time in milliseconds passes it.
                if (  nExLimitTime != 0 && nExLimitTime < CGameMaster.Instance.CurServerTimeMS)//物品限时
                {
                    return false;
                }
                return true;
            }
        }


        /// <summary>
        /// 实际的出售价格
        /// </summary>
        public int nRealPrice
        {
            get
            {
                if (aModelData != null)
                {
                    // Integer division truncates: a sell price of 15 with nFloat 50 gives 7.
                    return (aModelData.sell * nFloat) / 100;
                }
                return 0;
            }
        }

        public void SetExpireTime(int nDtMs)
        {
            nExpireTime = CTools.TickCount() + nDtMs;
        }

        public bool CheckExpire()
        {
            // A value of -1 means the item never expires. True means still valid; false is
            // returned once the tick count reaches the time set by SetExpireTime.
            if (nExpireTime == -1)
            {
                return true;
            }
            if (CTools.TickCount() >= nExpireTime)
            {
                return false;
            }
            return true;
        }

        #endregion

        public CItemBaseInfo(int nItemId, bool bIsBind, int ntype, int nsubType, int nquality, long nexlimitTime = 0)
        {
            nModelId = nItemId;
            this.bIsBind = bIsBind;
			nType = ntype;
			nSubType = nsubType;
			nQuality = nquality;
            nExLimitTime = nexlimitTime;
        }
	}
}
