/*
 * Pairs a base skill index with its CSkillBase instance.
 */
namespace RENLABEX.Game
{
	public class ExternalSkillInfo
	{
		public int m_aIndex = 0;                // 基础技能编号
		public CSkillBase m_aCSkillBase = null; // 技能基类
	}
}
