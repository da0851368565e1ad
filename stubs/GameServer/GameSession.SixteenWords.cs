// Stand-in of the game's servers: the sixteen words (pulsebase tables): the role's words, and raising them with the
// items their level costs.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The first chapter of the words (the client's chapters start at 42030001).</summary>
        const int FirstWordChapter = 42030001;

        /// <summary>The role's words on entering: the first chapter and grade, their level and experience.</summary>
        void EnteredSixteenWords()
        {
            var ret = new SResponsePulseBaseMsg2468();
            ret.currType = RisingStar;
            ret.currChapterId = FirstWordChapter;
            ret.currGrade = 1;
            ret.currLevel = Role.WordLevel;
            ret.currLevelExp = Role.WordExp;
            Send(2468, ret);
        }

        /// <summary>
        /// Raising the words: a level-up of pulsebase_level (Rise); without the items, or past the last row, nothing
        /// changes.
        /// </summary>
        void OnUpSixteenWords(CUpPulseBaseLevelMsg2469 msg)
        {
            Rise("pulsebase_level", ref Role.WordLevel, ref Role.WordExp);
            var ret = new SUpPulseBaseLevelResultMsg2470();
            ret.currType = RisingStar;
            ret.currChapterId = FirstWordChapter;
            ret.currGrade = 1;
            ret.currLevel = Role.WordLevel;
            ret.currLevelExp = Role.WordExp;
            Send(2470, ret);
        }
    }
}
