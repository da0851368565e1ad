/*
 * Builds one battle-record row from an Expedition2Info message: the two role snapshots, the battle
 * time, the player's rank before and after, and the win flag.
 */
namespace RENLABEX.Ui
{
	using message;
	using System.Runtime.CompilerServices;

	public class NewExpeditionRecordInfoModel
	{
		public NewExpeditionRecordRoleInfo leftRole;
		public NewExpeditionRecordRoleInfo rightRole;
		public long nBattleTime;
		public int nOldRoleRank;
		public int nNewRoleRank;
		public bool bIswin;

		/// <summary>
		/// The two role objects are created only on first use and reused after that. A null
		/// roleInfo or targetInfo therefore leaves that side at whatever it held before.
		/// </summary>
		public void SetUp(Expedition2Info msg)
		{
			if (this.leftRole == null)
			{
				this.leftRole = new NewExpeditionRecordRoleInfo();
			}
			this.leftRole.SetUp(msg.roleInfo);
			if (this.rightRole == null)
			{
				this.rightRole = new NewExpeditionRecordRoleInfo();
			}
			this.rightRole.SetUp(msg.targetInfo);
			this.nBattleTime = msg.battleTime;
			this.nOldRoleRank = msg.oldRoleRank;
			this.nNewRoleRank = msg.newRoleRank;
			this.bIswin = msg.iswin;
		}
	}
}
