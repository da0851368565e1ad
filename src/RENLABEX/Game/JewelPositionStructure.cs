/*
 * Models one jewel socket by hole id and inlaid jewel id. SetRedPosition first picks candidate bag
 * jewels by type. It sets m_nRedKey when the socket is empty and candidates exist, or when it is
 * filled and a candidate has a higher level. JewelData looks up the jewel config by JewelId on
 * first use and caches it.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
	public  class JewelPositionStructure
	{
		public bool m_nRedKey = false;
		RENLABEX.Data.JewelData cacheJewelData = null;
	
		public int PosId{ get; set; }

		public int JewelId{ get; set; }

		public void SetRedPosition(List<RENLABEX.Data.JewelData> BagAllJewel,int nType,List<int> allType)
		{
			m_nRedKey = false;
			List<RENLABEX.Data.JewelData> _list = new List<RENLABEX.Data.JewelData> ();
			// When nType is 0, a filled socket takes candidates of the first two allType entries
			// if allType has at least two, otherwise of its own jewel's type. An empty socket
			// takes the whole bag, and a filled socket with no config gets no candidates.
			if(nType == 0)
			{
				if (JewelId != 0)//如果镶嵌
				{
					if(JewelData != null)
					{
						if(allType.Count >= 2)
						{
							List<RENLABEX.Data.JewelData> newlist = new List<RENLABEX.Data.JewelData>();
							newlist = BagAllJewel.FindAll (P => P.JewelType == allType [0]);
							_list.AddRange(newlist);

							newlist = BagAllJewel.FindAll (P => P.JewelType == allType [1]);

							_list.AddRange(newlist);
						}
						else
						_list = BagAllJewel.FindAll (P => P.JewelType == JewelData.JewelType);
					}
				}
				else
					_list = BagAllJewel;
			}
			else
			{
				_list = BagAllJewel.FindAll (P => P.JewelType == nType);
			}
			if (JewelId != 0)//如果镶嵌
			{
				RENLABEX.Data.JewelData jeData = JewelData;
				if(jeData != null)
				{
					for(int i = 0;i < _list.Count;i++)
					{
						if(allType.Count >= 2)
						{
							// With two or more allowed types, an inlaid jewel of neither
							// allType[0] nor allType[1] also sets the flag, as long as there is
							// any candidate.
							if(_list[i].JewelLevel > jeData.JewelLevel || (JewelData.JewelType != allType[0] && JewelData.JewelType != allType[1]))
							{
								m_nRedKey = true;
								break;
							}
						}
						else
						{
							if(_list[i].JewelLevel > jeData.JewelLevel)
							{
								m_nRedKey = true;
								break;
							}
						}
					}
				}
				else
				{
					m_nRedKey = false;
				}
			}
			else
			{
				if(_list.Count > 0)
				{
					m_nRedKey = true;
				}
			}
		}

		public RENLABEX.Data.JewelData JewelData
		{
			get
			{ 
				if (cacheJewelData == null)
				{
					LiteExtra.AData<RENLABEX.Data.JewelData>.Dict.TryGetValue (JewelId, out
						                             cacheJewelData);
				}
				return cacheJewelData;
			}
			set
			{
				cacheJewelData = value;
			}
		}

		public JewelPositionStructure (int nHoleId, int nJewelId)
		{
			PosId = nHoleId;
			if(JewelId != nJewelId)
			{
				JewelData = null;
			}
			JewelId = nJewelId;
		}

		public bool IsInlayJewelByType(int nJewelType)
		{
			if (JewelData != null && JewelData.JewelType == nJewelType)
				return true;
			return false;
		}

	}
}
