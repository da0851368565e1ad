/*
 * Pairs a skill id with a position value.
 */
namespace RENLABEX.Game
{
	public class CSkillPosInfo
	{
		public int SkillId{get; set;}
		public int SkillPos{get; set;}
		public CSkillPosInfo ()
		{
		}
	}
}
