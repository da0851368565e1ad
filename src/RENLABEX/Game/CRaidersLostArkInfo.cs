/*
 * Holds the client-side state of a Lost Ark run. CFloorInfo keeps a floor's identifier, treasure
 * cap and PvP flag; RaidersLostArkInfo keeps the current floor info, treasure count, remaining
 * time and status. SetUp from the battle message refreshes time and treasure and fills an unset
 * floor from config, while Update from the state-change message changes only the time. Treasure
 * changes are clamped to the floor cap from above and, by RemoveTreasure, to zero from below.
 */
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Ui;
using RENLABEX.Data;
using message;

namespace RENLABEX.Game
{
    public class  CFloorInfo
	{
		private int m_nFloor;
		public int Floor 
		{
			get 
			{
				return m_nFloor;
			}
		}
		
		private int m_nMaxTreasure;
		public int MaxTreasure 
		{
			get
			{
				return m_nMaxTreasure;
			}
		}
		
		private bool m_bCanPvp;
		public bool CanPvp 
		{
			get
			{
				return m_bCanPvp;
			}
		}
		
		public CFloorInfo()
		{
			
		}
		
		public CFloorInfo(int curFloor,int maxTreasure, bool canPvp)
		{
			m_nFloor = curFloor;
			m_nMaxTreasure = maxTreasure;
			m_bCanPvp = canPvp;
		}
		
		public void SetUp(int curFloor,int maxTreasure, bool canPvp)
		{
			m_nFloor = curFloor;
			m_nMaxTreasure = maxTreasure;
			m_bCanPvp = canPvp;
		}
		
	}
	
	public class RaidersLostArkInfo
	{
		private CFloorInfo        mCurCFloorInfo;
		public 	CFloorInfo        CurCFloorInfo  
		                          {
		                                 get  
		                                  {
		                                	 if( mCurCFloorInfo == null)
		                                	 {		                                        
			                                     mCurCFloorInfo = new CFloorInfo();
			                                  }
		                                     return mCurCFloorInfo; 
		                                  }
		                         }
		
		
		private int               mCurTreasure;
		public  int      CurTreasure    { get { return mCurTreasure;} }
		
		private int               mCurRemainTime;
		public  int               CurRemainTime  { get { return mCurRemainTime;} }
		
		private ERaidersLostArkStatus mCurStatus;
		public  ERaidersLostArkStatus CurStatus { get { return mCurStatus;} }
		
		public void SetUp(SRaidersLostArkBattleMsg2631 msg)
		{
			mCurRemainTime = msg.stateEndTime;
			mCurTreasure  = msg.currValue;
			// Reading CurCFloorInfo here creates the floor info if needed, so the mCurCFloorInfo
			// call below is non-null. An unset floor takes the first scene id as its Floor and
			// raiders_item_1Count as its cap.
			if(CurCFloorInfo.Floor == 0)
			{
				int firstFloor = 0;
				int maxTreasure = 0;
				if(RaiderLostArkConfigData.Get().arrScene_id != null && RaiderLostArkConfigData.Get().arrScene_id.Length != 0)
				{
					firstFloor  = RaiderLostArkConfigData.Get().arrScene_id[0];
				}
				maxTreasure = RaiderLostArkConfigData.Get().raiders_item_1Count;
				mCurCFloorInfo.SetUp(firstFloor,maxTreasure,false);
			}
		}
		
		public void Update(SBattleStateChangeMsg2632 msg)
		{
			mCurRemainTime = msg.stateEndTime;
		}
		
		/// <summary>
		/// Uses the field directly, so CurCFloorInfo must have been read first. The new object is
		/// kept by reference, and treasure is trimmed to its cap.
		/// </summary>
		public void ChangeFloor(CFloorInfo changeCFloorInfo)
		{
			if(mCurCFloorInfo.Floor != changeCFloorInfo.Floor)
			{
				mCurCFloorInfo = changeCFloorInfo;
				JudgeCurTreasure();
			}
		}
		
		public void JudgeCurTreasure()
		{
			// Example: 12 treasure on a floor capped at 10 removes 2, leaving 10. RemoveTreasure
			// floors at 0, so 3 minus 5 gives 0.
			if(mCurTreasure > mCurCFloorInfo.MaxTreasure)
			{
				RemoveTreasure(mCurTreasure - mCurCFloorInfo.MaxTreasure);
			}
		}
		
		public void RemoveTreasure(int deltaTreasure)
		{
			mCurTreasure -= deltaTreasure;
			mCurTreasure = mCurTreasure > 0? mCurTreasure : 0;
		}
		
		public void AddTreasure(int deltaTreasure)
		{
			mCurTreasure += deltaTreasure;
			JudgeCurTreasure();
		}
		
		public void ChangeCurState(ERaidersLostArkStatus staus)
		{
			mCurStatus = staus;
		}	
		
		public int GetChangeMapId(CFloorInfo floorInfo)
		{
			return 0;
		}
	}
}
