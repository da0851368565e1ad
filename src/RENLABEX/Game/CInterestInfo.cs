using UnityEngine;
using message;
using RENLABEX.Data;

namespace RENLABEX.Game
{
	public class CInterestInfo
	{
		public int nID = 0;                                    // 兴趣编号
		
		public delegate void DelegateInfoUpdate(CInterestInfo aInterestInfo);
		public DelegateInfoUpdate EventInfoUpdate = null;
		
		//静态数据
		private RENLABEX.Data.InterestData aTemplateData = null;    // 静态数据
		 
		/// <summary>
		/// Loaded on first access and kept afterwards; stays null if the id has no row.
		/// </summary>
		public RENLABEX.Data.InterestData TemplateData 
		{
			get
			{
				if (aTemplateData == null)
				{
					LiteExtra.AData<InterestData>.Dict.TryGetValue(nID, out aTemplateData);
					
				}
				
				return aTemplateData;
			}
		}
		
		
		
	    //服务器数据属性-------------
		public int nState = 0;                                   // <0激活 >=0激活|使用中			
		public int nUpgrade = 0;								// 进阶
		public int nLevel = 0;                                   // 当前等级
		public int nCurExp = 0;                                  // 当前经验值
		public int nCurPower = 0;                                // 当前威望值
		public int UseBookCount = 0;							 // 使用书的总数
		
		/// <summary>
		/// Loads the template through TemplateData if needed, and returns false if the id has no row.
		/// It is true only at the last upgrade step with the level at that step's cap.
		/// </summary>
		public bool IsAllLevelMax()
		{
			if (TemplateData == null)
			{
				return false;	
			}
			
			if (aTemplateData.upgrade_level == null)
			{
				return false;	
			}
			
			if (nUpgrade < aTemplateData.upgrade_level.Length)
			{
				return false;	 
			}
			
			return aTemplateData.upgrade_level[nUpgrade - 1] <= nLevel;
		}

		/// <summary>
		/// UseBookCount is not set from the message. Listeners are notified after all the fields
		/// are written.
		/// </summary>
		public void UpdateByMsg(InterestInfo msgInfo)
		{
			if (msgInfo == null)
			{
				return;	
			}
			nState = msgInfo.state;
			nUpgrade = msgInfo.upgrade;
			nLevel = msgInfo.level;
			nCurExp = msgInfo.curExp;
			nCurPower = msgInfo.curPower;
			
			
			if (EventInfoUpdate != null)
			{
			    EventInfoUpdate (this);
			}
			
		}
		
		public CInterestInfo(int nInterestID)
		{
			nID = nInterestID;
		}
	}
}
