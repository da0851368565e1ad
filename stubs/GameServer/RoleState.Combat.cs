// Stand-in of the game's servers: the role's fight properties (the client's CPropertyFightMechanism.TPropertyType).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>E_Speed and E_RideSpeed (a hundredth of a unit a second), E_Health (the most hit points), E_CurrHealth.</summary>
        public const int PropSpeed = 101;
        public const int PropRideSpeed = 121;
        public const int PropMaxHp = 2;
        public const int PropHp = 901;
        public const int RoleMaxHp = 100;
        /// <summary>E_Attack (the hit of the role's casts) and E_BEARLOAD (what the role can carry, RoleInfo.nWeight).</summary>
        public const int PropAttack = 1;
        public const int PropBearLoad = 601;
        public const int RoleBearLoad = 200;
        /// <summary>E_Physical: the most stamina the role holds (its stamina is a coin, Physical).</summary>
        public const int PropPhysical = 1002;
        public const int RoleMaxPhysical = 100;
        /// <summary>E_DeathSneak: above 0 a fallen role sneaking (its skill bar and its own head bar hidden): one watching its ladder's fight.</summary>
        public const int PropDeathSneak = 719;
        public bool Watching;
        public int Hp = RoleMaxHp;
        /// <summary>The role's speed on a mount (E_RideSpeed): the auto path mounts it in a map that allows mounts.</summary>
        public int RideSpeed = 800;

        /// <summary>The hit points of the monsters the role fights, by sprite id; a monster not fought yet has all of its own.</summary>
        public readonly Dictionary<int, int> Monsters = new Dictionary<int, int>();

        public int MonsterHp(int spriteId, int maxHp)
        {
            int hp;
            return Monsters.TryGetValue(spriteId, out hp) ? hp : maxHp;
        }

        /// <summary>The fight properties the role shows itself and others with: its own, and what it wears and grows adds.</summary>
        public List<PropPairMsg> FightProps()
        {
            var props = new List<PropPairMsg> { Prop(PropSpeed, Speed), Prop(PropRideSpeed, RideSpeed), Prop(PropMaxHp, RoleMaxHp), Prop(PropHp, Hp),
                Prop(PropAttack, GameSession.RoleHit), Prop(PropBearLoad, RoleBearLoad), Prop(PropPhysical, RoleMaxPhysical),
                Prop(PropDeathSneak, Watching ? 1 : 0) };
            foreach (KeyValuePair<int, int> grown in GrownProps())
            {
                PropPairMsg prop = props.Find(p => p.propId == grown.Key);
                if (prop == null)
                {
                    props.Add(Prop(grown.Key, grown.Value));
                }
                else
                {
                    prop.propVal += grown.Value;
                }
            }
            return props;
        }

        /// <summary>
        /// What the role wears and grows adds to its fight properties, by property id: its worn equipment's properties (as
        /// refined), its jewels' (jewel prop), its instruments' levels reached, its opened acupoints' (acupoints get_prop),
        /// the honor ranks it rose to (power_rank prop, what a promotion adds), and the titles, head frames and chat bubbles it
        /// owns, as the title window's tips count them (UiTitleMainLogic.GetGsValue: title_addition, or a raised title's
        /// strengthen_attribute at its level; headframe_addition, pop_addition), what it won on the prize wheel, and what its peak points give.
        /// </summary>
        Dictionary<int, int> GrownProps()
        {
            var props = new Dictionary<int, int>();
            var pairs = new List<int[]>();
            foreach (EquipItemInfo equip in Equips.FindAll(e => e.postion > 0))
            {
                equip.propInfo.ForEach(prop => pairs.Add(new[] { prop.propId, (int)prop.propValue }));
            }
            foreach (int[] holes in Jewels.Values)
            {
                foreach (int jewel in holes)
                {
                    if (jewel != 0)
                    {
                        pairs.AddRange(Tables.Costs(Tables.Row("jewel", jewel)["prop"]));
                    }
                }
            }
            foreach (Dictionary<string, string> instrument in Tables.Rows("sacrifice_instrument"))
            {
                foreach (KeyValuePair<int, int> prop in FaQiProps(Tables.Int(instrument, "id")))
                {
                    pairs.Add(new[] { prop.Key, prop.Value });
                }
            }
            foreach (int point in OpenedAcupoints)
            {
                pairs.AddRange(Tables.Costs(Tables.Row("acupoints", point)["get_prop"]));
            }
            foreach (Dictionary<string, string> rank in Tables.Rows("power_rank").FindAll(r => Tables.Int(r, "level") > 1 && Tables.Int(r, "level") <= HonorRank))
            {
                pairs.AddRange(Tables.Costs(rank["prop"]));
            }
            foreach (int title in Titles)
            {
                Dictionary<string, string> row = Tables.Row("title", title);
                string level = System.Array.Find(row["strengthen_attribute"].Split(';'), part => part.Split('#')[0] == TitleLevel(title).ToString());
                if (row["title_addition"] != "-1")
                {
                    pairs.AddRange(Tables.Costs(Tables.Int(row, "strengthen") == 0 || TitleLevel(title) <= 0 ? row["title_addition"]
                        : level == null ? "" : level.Substring(level.IndexOf('#') + 1)));
                }
            }
            foreach (int frame in HeadFrames.Keys)
            {
                pairs.AddRange(Tables.Costs(Tables.Row("headframe", frame)["headframe_addition"]));
            }
            foreach (int pop in ChatPops.Keys)
            {
                pairs.AddRange(Tables.Costs(Tables.Row("popchat", pop)["pop_addition"]));
            }
            foreach (KeyValuePair<int, int> prop in PropWheelProps)
            {
                pairs.Add(new[] { prop.Key, prop.Value });
            }
            foreach (KeyValuePair<int, int> prop in PeakPointProps())
            {
                pairs.Add(new[] { prop.Key, prop.Value });
            }
            foreach (int[] pair in pairs)
            {
                props[pair[0]] = (props.ContainsKey(pair[0]) ? props[pair[0]] : 0) + pair[1];
            }
            return props;
        }

        /// <summary>
        /// The role's battle power as the client weighs properties (CTools.GetGsValueByProperty): each fight property's
        /// value times its property row's weight for the role's career (value1 to value5 by the rolebase row's career).
        /// </summary>
        public int Power()
        {
            string career = "value" + Tables.Int(Tables.Row("rolebase", Info.careerId), "career");
            float power = 0;
            foreach (PropPairMsg prop in FightProps())
            {
                Dictionary<string, string> row = Tables.Row("property", prop.propId);
                string weight;
                if (row != null && row.TryGetValue(career, out weight))
                {
                    power += prop.propVal * float.Parse(weight, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return (int)power;
        }

        public static PropPairMsg Prop(int id, int value)
        {
            var prop = new PropPairMsg();
            prop.propId = id;
            prop.propVal = value;
            return prop;
        }
    }
}
