/*
 * Keeps a CExpPlus current for the local player and raises EventExpPlusUpdate after each change.
 * Create builds the CExpPlus, subscribes to three team events and two property-change callbacks,
 * sets the full-level bonus from the count of other full-level players and reads the current item
 * bonuses; Release removes the same subscriptions. All three team events lead to one recount of
 * team members in the player's world, which picks the team bonus from a config table. The property
 * handlers write into the CExpPlus that Create builds.
 */
using message;
using RENLABEX.Data;
using LiteCommon;

namespace RENLABEX.Game
{
    /// <summary>
    /// 经验加成逻辑
    /// </summary>
    public class CLogicExpPlus : CLogicBase
    {
        public delegate void DelegateExpPlusUpdate();

        public DelegateExpPlusUpdate EventExpPlusUpdate;

        private CExpPlus m_aExpPlus;
        private CMoudlePlay m_aMoudlePlay;

        public CExpPlus ExpPlus
        {
            get { return m_aExpPlus; }
        }

        /// <summary>
        ///  构造函数
        /// </summary>
        public CLogicExpPlus(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Create()
        {
            base.Create();

            // If the module, team logic, world or self is missing, Create returns before building
            // m_aExpPlus or subscribing, so ExpPlus stays null and no update is ever raised.
            if (m_aMoudlePlay == null || m_aMoudlePlay.TeamLogic == null || m_aMoudlePlay.World == null || m_aMoudlePlay.World.Self == null)
            {
                return;
            }

            m_aExpPlus = new CExpPlus();

            // 小队加成
            m_aMoudlePlay.TeamLogic.EventTeamMemberWorldChange += OnTeamMemberWorldChange;

            // 为小队成员属性同步CallBack处理
            m_aMoudlePlay.TeamLogic.EventTeamInfoUpdate += OnTeamInfoUpdate;
            
            m_aMoudlePlay.TeamLogic.EventTeamChange += OnTeamChange;

            m_aMoudlePlay.World.Self.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_ExpPlusInt, this.OnExpPlusIntPropertyChange);
            m_aMoudlePlay.World.Self.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_ExpPlusPercent, this.OnExpPlusPercentPropertyChange);

            // The config array is indexed by count minus one. Example: two other full-level
            // players with 0.25 at index 1 give nFullLevelExpPlus 25; this class sets the value
            // only here.
            if (m_aMoudlePlay.Master.OtherFullLevelRoleCount > 0)
            {
                float fCoefficient = GameConfigData.Get().exp_maxlevel_percentage[m_aMoudlePlay.Master.OtherFullLevelRoleCount - 1];

                m_aExpPlus.aFullLevelExpPlus.nFullLevelCount = m_aMoudlePlay.Master.OtherFullLevelRoleCount;
                m_aExpPlus.aFullLevelExpPlus.nFullLevelExpPlus = (int)(fCoefficient * 100);
            }
            else
            {
                m_aExpPlus.aFullLevelExpPlus.nFullLevelCount = 0;
                m_aExpPlus.aFullLevelExpPlus.nFullLevelExpPlus = 0;
            }

            // 道具加成
            m_aExpPlus.nPropInt = (int)m_aMoudlePlay.World.Self.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_ExpPlusInt];
            m_aExpPlus.nPropPercent = (int)m_aMoudlePlay.World.Self.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_ExpPlusPercent];
        }

        public override void Release()
        {
            // When the module or team logic is missing, this returns before base.Release; when
            // only the world or self is missing, the team handlers are removed first and
            // base.Release is still skipped.
            if (m_aMoudlePlay == null || m_aMoudlePlay.TeamLogic == null)
            {
                return;
            }

            m_aMoudlePlay.TeamLogic.EventTeamMemberWorldChange -= OnTeamMemberWorldChange;
            m_aMoudlePlay.TeamLogic.EventTeamInfoUpdate -= OnTeamInfoUpdate;
            m_aMoudlePlay.TeamLogic.EventTeamChange -= OnTeamChange;

            if (m_aMoudlePlay.World == null || m_aMoudlePlay.World.Self == null)
            {
                return;
            }

            m_aMoudlePlay.World.Self.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_ExpPlusInt, this.OnExpPlusIntPropertyChange);
            m_aMoudlePlay.World.Self.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_ExpPlusPercent, this.OnExpPlusPercentPropertyChange);

            base.Release();
        }

        private void OnExpPlusPercentPropertyChange(float fOld, float fNew)
        {
            // The new value is truncated to int before it is stored.
            m_aExpPlus.nPropPercent = (int)fNew;

            if (EventExpPlusUpdate != null)
            {
                EventExpPlusUpdate();
            }
        }

        private void OnExpPlusIntPropertyChange(float fOld, float fNew)
        {
            m_aExpPlus.nPropInt = (int)fNew;

            if (EventExpPlusUpdate != null)
            {
                EventExpPlusUpdate();
            }
        }

        /// <summary>
        /// The three team handlers ignore their arguments and all recompute through
        /// OnExpPlusStatusChangeFromTeam.
        /// </summary>
        private void OnTeamChange(CTeamInfo aTeamInfo)
        {
            OnExpPlusStatusChangeFromTeam();
        }

        private void OnTeamInfoUpdate(CTeamInfo aTeamInfo)
        {
            OnExpPlusStatusChangeFromTeam();
        }

        private void OnTeamMemberWorldChange()
        {
            OnExpPlusStatusChangeFromTeam();
        }

        /// <summary>
        /// Counts the members that share the local player's world id, the player included, and
        /// turns that count into the team bonus. The first member's world is used only when the
        /// player is not in the list.
        /// </summary>
        private void OnExpPlusStatusChangeFromTeam()
        {
            if (m_aMoudlePlay == null || m_aMoudlePlay.TeamLogic == null || m_aExpPlus == null)
            {
                return;
            }

            var aSpriteSelf = m_aMoudlePlay.World.Self.SpriteId;
            int nTeamExpPlusCount = 0;
            CTeamInfo aTeamInfo = m_aMoudlePlay.TeamLogic.MyTeamInfo;

            if (aTeamInfo != null && aTeamInfo.ltMemberList != null && aTeamInfo.ltMemberList.Count > 0 && aTeamInfo.ltMemberList[0] != null)
            {
                int nIndex = 0;
                // 当前世界id
                CTeamMemberInfo aSelfInfo = m_aMoudlePlay.TeamLogic.GetTeamInfoBySpriteId(aSpriteSelf);
                // Example: four members, with the player and one other in world 3 and two
                // elsewhere, give a count of 2.
                int nCurWorldId = (aSelfInfo ?? aTeamInfo.ltMemberList[nIndex]).nWorldId;
                CTeamMemberInfo aTeamMemInfo = null;

                for (int i = 0; i < aTeamInfo.ltMemberList.Count; i++)
                {
                    aTeamMemInfo = aTeamInfo.ltMemberList[i];
                    if (aTeamMemInfo != null && aTeamMemInfo.nWorldId == nCurWorldId)
                    {
                        nTeamExpPlusCount++;
                    }
                }
            }

            // The count indexes exp_team_percentage at count minus one; no team or an empty member
            // list gives a count of 0 and a bonus of 0. Example: count 2 with 0.25 at index 1
            // gives 25.
            if (nTeamExpPlusCount > 0)
            {
                float fTeamCoefficient = GameConfigData.Get().exp_team_percentage[nTeamExpPlusCount - 1];

                m_aExpPlus.nTeamExpPlus = (int)(fTeamCoefficient * 100);
            }
            else
            {
                m_aExpPlus.nTeamExpPlus = 0;
            }

            // The event is raised after every recount, even when the bonus is unchanged.
            if (EventExpPlusUpdate != null)
            {
                EventExpPlusUpdate();
            }
        }
    }
}
