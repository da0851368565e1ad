/*
 * Holds one row of the expedition ranking in flat fields, filled from a RoleRankDataInfo message
 * by SetUp.
 */
namespace RENLABEX.Ui
{
	using message;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	public class NewExpeditionRankInfoModel
	{
		public int nRank;
		public int nLevel;
		public int nPeakLevel;
		public int nCarrer;
		public string strName;
		public int nSex;
		public bool bIsRage;
		public int powerGs;
		public int powerRankLevel;
		public List<int> ltSkillId;
		public int nRoleId;

		/// <summary>
		/// Every field is overwritten on each call, and some names differ from the message:
		/// isFrenzy fills bIsRage and power fills powerGs. A null message throws here, because
		/// nothing guards it.
		/// </summary>
		public void SetUp(RoleRankDataInfo msg)
		{
			this.nRank = msg.rank;
			this.nLevel = msg.level;
			this.nPeakLevel = msg.peakLevel;
			this.nCarrer = msg.carrer;
			this.strName = msg.name;
			this.nSex = msg.sex;
			this.ltSkillId = msg.skills;
			this.nRoleId = msg.roleId;
			this.powerRankLevel = msg.powerRankLevel;
			this.bIsRage = msg.isFrenzy;
			this.powerGs = msg.power;
		}
	}
}
