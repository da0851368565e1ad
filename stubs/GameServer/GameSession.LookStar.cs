// Stand-in of the game's servers: star watching (star_watching tables): the role's stars, and raising them with the
// items their level costs.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The client's star watching operation of raising stars (E16WordOPType.RisingStar).</summary>
        const int RisingStar = 1;

        /// <summary>The role's stars on entering: the first chapter (grade), its level and experience.</summary>
        void EnteredLookStar()
        {
            var ret = new SResponseLookStarMsg2738();
            ret.currType = RisingStar;
            ret.currGrade = 1;
            ret.currLevel = Role.StarLevel;
            ret.currLevelExp = Role.StarExp;
            Send(2738, ret);
        }

        /// <summary>
        /// Raising the stars: a level-up of star_watching_level (Rise); without the items, or past the last row, nothing
        /// changes.
        /// </summary>
        void OnUpLookStar(CUpPulseLookStarMsg2739 msg)
        {
            Rise("star_watching_level", ref Role.StarLevel, ref Role.StarExp);
            var ret = new SUpPulseLookStarResultMsg2740();
            ret.currType = RisingStar;
            ret.currGrade = 1;
            ret.currLevel = Role.StarLevel;
            ret.currLevelExp = Role.StarExp;
            Send(2740, ret);
        }
    }
}
