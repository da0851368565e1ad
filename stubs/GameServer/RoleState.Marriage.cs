// Stand-in of the game's servers: what a role keeps of love and marriage: the friends it secretly loves, the mutual
// loves not shown to it yet, the letters (confessions) sent to it, its mate, its charm, the gifts it got and the favor of
// each friend; the memorial day's keepsakes taken and boxes bought.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly List<int> Crushes = new List<int>();
        public readonly List<int> MutualUnread = new List<int>();
        public readonly List<MarryLetter> Letters = new List<MarryLetter>();
        /// <summary>The mate's role id (0: none) and the time they became mates (seconds).</summary>
        public int MateId;
        public long MateTime;
        public int Charm;
        /// <summary>The gifts given to the role, each with its giver as it was then.</summary>
        public readonly List<message.PresentRecord> GiftsGot = new List<message.PresentRecord>();
        /// <summary>Friend role id to the favor between the two (it grows with the gifts given).</summary>
        public readonly Dictionary<int, int> Favor = new Dictionary<int, int>();
        /// <summary>The couple dungeon's grade (marry_levelsgrade), its entries left (-1: the day's copy_num) and entries bought.</summary>
        public int CopyGrade = 94000001;
        public int CopyTimes = -1;
        public int CopyBought;
        /// <summary>The grade of the couple dungeon's run the role was asked into or is in (0: none), its agreement, the
        /// run's kills and its end (ms).</summary>
        public int CopyRun;
        public bool CopyAgreed;
        public int CopyKills;
        public long CopyEnd;
        /// <summary>Each marriage equipment box (marry_equipbox) to its strengthen row (0: not strengthened yet).</summary>
        public readonly Dictionary<int, int> EquipLevels = new Dictionary<int, int>();
        /// <summary>Each marriage skill position to its state: -1 locked, 0 open, else the skill in it.</summary>
        public readonly Dictionary<int, int> SkillPositions = new Dictionary<int, int>();
        /// <summary>The marriage week whose keepsake was taken (-1: none), the week of the box purchases and their count.</summary>
        public int SouvenirTakenWeek = -1;
        public int SouvenirBuyWeek;
        public int SouvenirBought;
    }

    /// <summary>A confession sent to a role: who sent it, the ring given, the words, when (seconds), read or not.</summary>
    public class MarryLetter
    {
        public int From;
        public int Ring;
        public string Words;
        public int When;
        public int Read;
    }
}
