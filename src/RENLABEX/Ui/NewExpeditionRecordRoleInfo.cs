/*
 * Keeps the id, name, career, power, sex and frenzy flag of one side of a battle record.
 */
namespace RENLABEX.Ui
{
	using message;
	using System.Runtime.CompilerServices;

	public class NewExpeditionRecordRoleInfo
	{
		public int nRoleId;
		public string strName;
		public int nCarrer;
		public int powerGs;
		public int nSex;
		public bool bIsRage;

		public void SetUp(Expedition2RoleInfo msg)
		{
			// On a null message, the call returns at once and leaves all fields unchanged.
			if (msg == null)
			{
				return;
			}
			this.nRoleId = msg.roleId;
			this.strName = msg.name;
			this.nCarrer = msg.carrer;
			this.powerGs = msg.power;
			this.nSex = msg.sex;
			this.bIsRage = msg.isFrenzy;
		}
	}
}
