// Stand-in of the game's servers: the national treasures. The role's unlocked treasures are sent as it enters the world
// (STreasureListMsg1700); an unlock (CUnlockTreasureMsg1701 -> SUnlockTreasureResultMsg1702) takes the items of the
// treasure's unlocking_condition (treasure_basics) from the bag and gives the treasure at level and grade 0. Training: a
// level up (CTreasureLevelUpMsg1703 -> STreasureLevelUpResultMsg1704) takes the treasure_strengthen row's
// treasure_lvlup_consume, where the next level has a row; a grade up (CTreasureGradeUpMsg1705 -> STreasureGradeUpResultMsg1706)
// takes the consume of the treasure_advanced row that the level's advanced_up names, and gives that row's grade. Inlays: a
// gem of the bag inlaid in a groove its grade opened (CTreasureInlayMsg1707 -> STreasureInlayResultMsg1708), taken off
// back into the bag (CTreasurePutoffMsg1709 -> STreasurePutoffResultMsg1710). Charts: a hole of treasure_chart unlocked
// (CUnlockTreasureChartHoleMsg1713 -> SUnlockChartHoleResultMsg1714), what it holds (CChangeChartHoleTypeMsg1715 ->
// SChangeChartHoleTypeResultMsg1716), the chart's level (CTreasureChartLevelUpMsg1717 -> STreasureChartLevelUpResultMsg1718)
// and its stunts (CRandomTreasureChartStuntStockMsg1740 -> SRandomTreasureChartStuntStockResultMsg1741); a hole's level
// (CTreasureChartHoleLevelUpMsg1719 -> STreasureChartHoleLevelUpResultMsg1720) takes the items fed to it, each of
// treasure_config1's treasure_levelup_item_type, an experience each, up to the chart level's levelup_limit. The gems of
// five_elements_gem are combined from their synthesis_item (CCombineElementStoneMsg1711 -> SCombineElementStoneResultMsg1712,
// each group a success at its items_id_probability in a hundred), and one unlocked treasure is the one used
// (CUseTreasureMsg1742 -> SUseTreasureResultMsg1743; its used flag in the list).
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredNationalTreasure()
        {
            var ret = new STreasureListMsg1700();
            ret.treasures.AddRange(Role.NationalTreasures);
            Send(1700, ret);
        }

        void OnUnlockTreasure(CUnlockTreasureMsg1701 msg)
        {
            if (Role == null)
            {
                return;
            }
            Dictionary<string, string> row = Tables.Row("treasure_basics", msg.treasureId);
            var ret = new SUnlockTreasureResultMsg1702();
            ret.treasureId = msg.treasureId;
            ret.result = row != null && RoleTreasure(msg.treasureId) == null && TakeTreasureCosts(row["unlocking_condition"]);
            if (ret.result)
            {
                ret.treasureInfo = NewTreasure(msg.treasureId);
                Role.NationalTreasures.Add(ret.treasureInfo);
            }
            Send(1702, ret);
        }

        /// <summary>The items of a cost cell ("item:count;…"), taken from the bag where all are held.</summary>
        bool TakeTreasureCosts(string cell)
        {
            List<int[]> costs = Tables.Costs(cell);
            if (!costs.TrueForAll(cost => Role.Count(cost[0]) >= cost[1]))
            {
                return false;
            }
            foreach (int[] cost in costs)
            {
                TakeItem(cost[0], cost[1]);
            }
            return true;
        }

        Treasure RoleTreasure(int id)
        {
            return Role == null ? null : Role.NationalTreasures.Find(t => t.id == id);
        }

        /// <summary>A row of the treasure tables whose ids are the table's head, the treasure's id and a level (or grade, hole).</summary>
        static Dictionary<string, string> TreasureRow(string table, int head, int id, int level)
        {
            return Tables.Row(table, head + id * 10000 + level);
        }

        void OnTreasureLevelUp(CTreasureLevelUpMsg1703 msg)
        {
            Treasure treasure = RoleTreasure(msg.treasureId);
            if (treasure == null)
            {
                return;
            }
            var ret = new STreasureLevelUpResultMsg1704();
            ret.treasureId = msg.treasureId;
            Dictionary<string, string> row = TreasureRow("treasure_strengthen", 73000000, treasure.id, treasure.level);
            ret.result = row != null && TreasureRow("treasure_strengthen", 73000000, treasure.id, treasure.level + 1) != null
                && TakeTreasureCosts(row["treasure_lvlup_consume"]);
            if (ret.result)
            {
                treasure.level++;
            }
            ret.currLevel = treasure.level;
            Send(1704, ret);
        }

        void OnTreasureGradeUp(CTreasureGradeUpMsg1705 msg)
        {
            Treasure treasure = RoleTreasure(msg.treasureId);
            if (treasure == null)
            {
                return;
            }
            var ret = new STreasureGradeUpResultMsg1706();
            ret.treasureId = msg.treasureId;
            Dictionary<string, string> row = TreasureRow("treasure_strengthen", 73000000, treasure.id, treasure.level);
            Dictionary<string, string> advanced = row != null ? Tables.Row("treasure_advanced", Tables.Int(row, "advanced_up")) : null;
            int grade = row != null ? Tables.Int(row, "advanced_up") - 74000000 - treasure.id * 10000 : 0;
            ret.result = advanced != null && grade > treasure.grade && TakeTreasureCosts(advanced["advanced_up_consume"]);
            if (ret.result)
            {
                treasure.grade = grade;
            }
            ret.currGrade = treasure.grade;
            Send(1706, ret);
        }

        /// <summary>
        /// A treasure unlocked: level and grade 0, a stone group a five-element type of its row's type (none inlaid).
        /// </summary>
        static Treasure NewTreasure(int id)
        {
            var treasure = new Treasure();
            treasure.id = id;
            treasure.chartInfo = new ChartInfo();
            foreach (string type in Tables.Row("treasure_basics", id)["type"].Split(',', System.StringSplitOptions.RemoveEmptyEntries))
            {
                treasure.elementStoneGroups.Add(new ElementStoneGroup { type = int.Parse(type) });
            }
            for (int index = 0; TreasureRow("treasure_chart", 75000000, id, index) != null; index++)
            {
                treasure.chartInfo.holes.Add(new StarHole { index = index });
            }
            return treasure;
        }

        StarHole TreasureHole(Treasure treasure, int index)
        {
            return treasure == null ? null : treasure.chartInfo.holes.Find(h => h.index == index);
        }

        /// <summary>A hole of the chart unlocked for its treasure_chart row's unlock_consume.</summary>
        void OnUnlockChartHole(CUnlockTreasureChartHoleMsg1713 msg)
        {
            Treasure treasure = RoleTreasure(msg.treasureId);
            StarHole hole = TreasureHole(treasure, msg.holeIndex);
            if (hole == null)
            {
                return;
            }
            var ret = new SUnlockChartHoleResultMsg1714();
            ret.treasureId = msg.treasureId;
            ret.holeIndex = msg.holeIndex;
            ret.result = !hole.unlocked && TakeTreasureCosts(TreasureRow("treasure_chart", 75000000, treasure.id, hole.index)["unlock_consume"]);
            hole.unlocked |= ret.result;
            Send(1714, ret);
        }

        /// <summary>What an unlocked hole holds: a five-element type, or a treasure (by id).</summary>
        void OnChangeChartHoleType(CChangeChartHoleTypeMsg1715 msg)
        {
            StarHole hole = TreasureHole(RoleTreasure(msg.treasureId), msg.holeIndex);
            if (hole == null)
            {
                return;
            }
            var ret = new SChangeChartHoleTypeResultMsg1716();
            ret.treasureId = msg.treasureId;
            ret.holeIndex = msg.holeIndex;
            ret.result = hole.unlocked;
            if (ret.result)
            {
                hole.currType = msg.currType;
                hole.treasure = msg.treasure;
            }
            ret.currType = hole.currType;
            ret.treasure = hole.treasure;
            Send(1716, ret);
        }

        /// <summary>
        /// The chart a level up, where the next level has a treasure_chartlevelup row and each hole reached the level's
        /// levelup_limit: its levelup_consume taken.
        /// </summary>
        void OnTreasureChartLevelUp(CTreasureChartLevelUpMsg1717 msg)
        {
            Treasure treasure = RoleTreasure(msg.treasureId);
            if (treasure == null)
            {
                return;
            }
            var ret = new STreasureChartLevelUpResultMsg1718();
            ret.treasureId = msg.treasureId;
            Dictionary<string, string> row = TreasureRow("treasure_chartlevelup", 77000000, treasure.id, treasure.chartInfo.level);
            ret.result = row != null && TreasureRow("treasure_chartlevelup", 77000000, treasure.id, treasure.chartInfo.level + 1) != null
                && treasure.chartInfo.holes.TrueForAll(h => h.level >= Tables.Int(row, "levelup_limit")) && TakeTreasureCosts(row["levelup_consume"]);
            if (ret.result)
            {
                treasure.chartInfo.level++;
            }
            ret.currLevel = treasure.chartInfo.level;
            Send(1718, ret);
        }

        /// <summary>
        /// An unlocked hole fed items of the level-up type (each held, an experience each): its levels rise by treasure_chart's
        /// levelup_exp for the level, up to the chart level's levelup_limit (where it stops, taking nothing).
        /// </summary>
        void OnChartHoleLevelUp(CTreasureChartHoleLevelUpMsg1719 msg)
        {
            Treasure treasure = RoleTreasure(msg.treasureId);
            StarHole hole = TreasureHole(treasure, msg.holeIndex);
            if (hole == null)
            {
                return;
            }
            var ret = new STreasureChartHoleLevelUpResultMsg1720();
            ret.treasureId = msg.treasureId;
            ret.holeInfo = hole;
            int limit = Tables.Int(TreasureRow("treasure_chartlevelup", 77000000, treasure.id, treasure.chartInfo.level), "levelup_limit");
            string[] types = Tables.Row("treasure_config1", 79000001)["treasure_levelup_item_type"].Split(',');
            ret.result = hole.unlocked && hole.level < limit && msg.items.Count > 0 && msg.items.TrueForAll(item => item.itemNum > 0
                && System.Array.IndexOf(types, Tables.Row("itembase", item.itemId)?["type"]) >= 0) && TakeItems(msg.items.ConvertAll(item => new[] { item.itemId, item.itemNum }));
            if (ret.result)
            {
                string[] exp = TreasureRow("treasure_chart", 75000000, treasure.id, hole.index)["levelup_exp"].Split(',');
                hole.exp += msg.items.Sum(item => item.itemNum);
                while (hole.level < limit && hole.level < exp.Length - 1 && hole.exp >= int.Parse(exp[hole.level]))
                {
                    hole.exp -= int.Parse(exp[hole.level]);
                    hole.level++;
                }
            }
            Send(1720, ret);
        }

        /// <summary>
        /// Groups of a gem's synthesis_item combined into it (all held, taken): each group gives the gem at the row's
        /// items_id_probability in a hundred.
        /// </summary>
        void OnCombineElementStone(CCombineElementStoneMsg1711 msg)
        {
            Dictionary<string, string> gem = Tables.Rows("five_elements_gem").Find(row => Tables.Int(row, "item_id") == msg.targetItemId);
            var ret = new SCombineElementStoneResultMsg1712();
            ret.targetItemId = msg.targetItemId;
            ret.costGroupCount = msg.costGroupCount;
            // A gem that is not combined (the first of its kind) has a synthesis_item of 0, no pair.
            List<int[]> costs = gem == null || !gem["synthesis_item"].Contains(':') ? new List<int[]>() : Tables.Costs(gem["synthesis_item"]);
            ret.result = costs.Count > 0 && msg.costGroupCount > 0 && TakeItems(costs.ConvertAll(cost => new[] { cost[0], cost[1] * msg.costGroupCount }));
            for (int group = 0; ret.result && group < msg.costGroupCount; group++)
            {
                ret.succGroupCount += System.Random.Shared.Next(100) < Tables.Int(gem, "items_id_probability") ? 1 : 0;
            }
            if (ret.succGroupCount > 0)
            {
                GiveItem(msg.targetItemId, ret.succGroupCount);
            }
            Send(1712, ret);
        }

        /// <summary>An unlocked treasure becomes the one used (the others not).</summary>
        void OnUseTreasure(CUseTreasureMsg1742 msg)
        {
            var ret = new SUseTreasureResultMsg1743();
            ret.treasureId = msg.treasureId;
            ret.result = RoleTreasure(msg.treasureId) != null;
            if (ret.result)
            {
                Role.NationalTreasures.ForEach(treasure => treasure.used = treasure.id == msg.treasureId);
            }
            Send(1743, ret);
        }

        /// <summary>The chart's stunts drawn anew for the row's random_skill_condition: the row's chart_stunt_library.</summary>
        void OnRandomChartStunt(CRandomTreasureChartStuntStockMsg1740 msg)
        {
            Treasure treasure = RoleTreasure(msg.treasureId);
            if (treasure == null)
            {
                return;
            }
            Dictionary<string, string> row = Tables.Row("treasure_basics", treasure.id);
            var ret = new SRandomTreasureChartStuntStockResultMsg1741();
            ret.treasureId = msg.treasureId;
            ret.result = TakeTreasureCosts(row["random_skill_condition"]);
            if (ret.result)
            {
                treasure.chartInfo.stuntStocks.Clear();
                foreach (string stunt in row["chart_stunt_library"].Split(',', System.StringSplitOptions.RemoveEmptyEntries))
                {
                    treasure.chartInfo.stuntStocks.Add(int.Parse(stunt));
                }
            }
            ret.stuntStocks.AddRange(treasure.chartInfo.stuntStocks);
            Send(1741, ret);
        }

        /// <summary>
        /// A gem of the bag inlaid in a groove that the treasure's grade opened (the groove's place over all the groups,
        /// five a group, below the grade): a gem inlaid there before goes back to the bag.
        /// </summary>
        void OnTreasureInlay(CTreasureInlayMsg1707 msg)
        {
            Treasure treasure = RoleTreasure(msg.treasureId);
            if (treasure == null || msg.elementStone == null || msg.typeIndex < 0 || msg.typeIndex >= treasure.elementStoneGroups.Count)
            {
                return;
            }
            var ret = new STreasureInlayResultMsg1708();
            ret.treasureId = msg.treasureId;
            ret.typeIndex = msg.typeIndex;
            ret.elementStone = msg.elementStone;
            List<ElementStone> stones = treasure.elementStoneGroups[msg.typeIndex].stone;
            ret.result = msg.elementStone.index + msg.typeIndex * 5 < treasure.grade && TakeTreasureCosts(msg.elementStone.itemId + ":1");
            if (ret.result)
            {
                ElementStone old = stones.Find(s => s.index == msg.elementStone.index);
                if (old != null && old.itemId != 0)
                {
                    GiveItem(old.itemId, 1);
                }
                stones.Remove(old);
                stones.Add(new ElementStone { index = msg.elementStone.index, itemId = msg.elementStone.itemId });
            }
            Send(1708, ret);
        }

        /// <summary>The gem of a groove taken off, back into the bag.</summary>
        void OnTreasurePutoff(CTreasurePutoffMsg1709 msg)
        {
            Treasure treasure = RoleTreasure(msg.treasureId);
            if (treasure == null || msg.typeIndex < 0 || msg.typeIndex >= treasure.elementStoneGroups.Count)
            {
                return;
            }
            var ret = new STreasurePutoffResultMsg1710();
            ret.treasureId = msg.treasureId;
            ret.typeIndex = msg.typeIndex;
            ret.index = msg.index;
            ElementStone stone = treasure.elementStoneGroups[msg.typeIndex].stone.Find(s => s.index == msg.index && s.itemId != 0);
            ret.result = stone != null;
            if (ret.result)
            {
                GiveItem(stone.itemId, 1);
                stone.itemId = 0;
            }
            Send(1710, ret);
        }
    }
}
