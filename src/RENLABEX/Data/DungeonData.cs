/*
 * Turns one row of the dungeon table into typed data. Attributes on each field name its column
 * and, for compound cells, a nested converter that splits the text into an array of DungeonNode,
 * ScoreEvent or EventSetUp. Each converter leaves null for an empty cell or when no entry survives
 * parsing. The road is kept as an id and resolved against the DungeonLineData table only when
 * read. GetNodeById then searches the parsed points.
 */
namespace RENLABEX.Data
{
    using LiteExtra;
    using static LiteExtra.ADataAttribute;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Row of the "worlddungeon_model" table: points, timings, road and events.
    /// </summary>
    [CSVData("worlddungeon_model")]
    public class DungeonData : AData<DungeonData>
    {
        [ParamProperty("score_totle")]
        public int score_totle;
        [ParamProperty("point"), ConvertPointProperty]
        public DungeonNode[] point;
        [ParamProperty("time")]
        public int time;
        [ParamProperty("road")]
        public int nRoadID;
        [ParamProperty("score_refresh"), ConvertScoreEventProperty]
        public ScoreEvent[] arrScoreEvent;
        [ParamProperty("event_setup"), ConvertEventSetupProperty]
        public EventSetUp[] arrEventSetup;

        /// <summary>
        /// Looked up on each access; an unknown road id gives null.
        /// </summary>
        public DungeonLineData road
        {
            get
            {
                DungeonLineData data = null;
                // A missing key leaves data null rather than throwing, unlike an indexer lookup on
                // the same dictionary.
                AData<DungeonLineData>.Dict.TryGetValue(this.nRoadID, out data);
                return data;
            }
        }
        
        /// <summary>
        /// Returns the first point with the id, or null.
        /// </summary>
        public DungeonNode GetNodeById(int nId)
        {
            if(point == null)
                return null;

            // This is a linear scan, so with duplicate ids the earlier entry in the cell wins.
            for (int i = 0;i < point.Length;i++)
            {
                // The null check covers a point array assigned from outside, since the converter
                // never stores null entries.
                if (point[i] != null && point[i].Id == nId)
                    return point[i];
            }
            return null;
        }

        private class ConvertRoadProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                var str = (_Val as string);
                if (!string.IsNullOrEmpty(str))
                {
                    DungeonLineData data = null;
                    AData<DungeonLineData>.Dict.TryGetValue(Convert.ToInt32(str), out data);
                    _Obj = data;
                }
            }
        }

        private class ConvertEventSetupProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                List<EventSetUp> lst = new List<EventSetUp>();
                var str = (_Val as string);
                if (string.IsNullOrEmpty(str)) return;
                // Commas separate events and colons separate fields, the reverse of the score
                // cell's separators.
                var lstList = str.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var s in lstList)
                {
                    // RemoveEmptyEntries collapses a blank field, so "2::3:10" yields "2", "3" and
                    // "10", and the later fields move left.
                    var line = s.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Entries are "type:count:house"; shorter ones are skipped, but non-numeric
                    // fields throw.
                    if (line.Length < 3) continue;
                    EventSetUp data = new EventSetUp();
                    data.nEventType = Convert.ToInt32(line[0]);
                    data.nEventCount = Convert.ToInt32(line[1]);
                    // For example, "2:3:10" gives type 2, count 3 and house 10, and a fourth field
                    // is ignored.
                    data.nEventHouse = Convert.ToInt32(line[2]);
                    lst.Add(data);
                }
                // A cell whose entries are all too short ends as null rather than an empty array.
                if (lst.Count > 0)
                {
                    _Obj = lst.ToArray();
                }
            }
        }

        private class ConvertScoreEventProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                List<ScoreEvent> lst = new List<ScoreEvent>();
                var str = (_Val as string);
                if (string.IsNullOrEmpty(str)) return;
                // Entries are "time,integral,type,score,count" separated by semicolons; note time
                // comes before integral.
                var lstList = str.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var s in lstList)
                {
                    // Empty fields are dropped before the count check, so a blank field moves
                    // every later value one slot left.
                    var line = s.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Entries with fewer than five fields are skipped; extra fields are ignored.
                    if (line.Length < 5) continue;
                    ScoreEvent data = new ScoreEvent();
                    data.nEventTime = Convert.ToInt32(line[0]);
                    data.nEventIntegral = Convert.ToInt32(line[1]);
                    data.nEventType = Convert.ToInt32(line[2]);
                    data.nCurScore = Convert.ToInt32(line[3]);
                    // For example, "30,100,1,50,2" gives time 30, integral 100, type 1, score 50
                    // and count 2.
                    data.nEventCount = Convert.ToInt32(line[4]);
                    lst.Add(data);
                }
                if (lst.Count > 0)
                {
                    _Obj = lst.ToArray();
                }
            }
        }

        /// <summary>
        /// Each point is "id,type,level,world,x,y"; shorter entries are skipped and non-numeric
        /// ones throw.
        /// </summary>
        private class ConvertPointProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                List<DungeonNode> lst = new List<DungeonNode>();
                var str = (_Val as string);
                if (!string.IsNullOrEmpty(str))
                {
                    // The string-to-char[] ToArray comes from System.Linq, which is why that
                    // namespace is imported.
                    var lstLine = str.Split(";".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (var line in lstLine)
                    {
                        var lstList = line.Split(",".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                        // A blank field removed by RemoveEmptyEntries can push an entry below six
                        // fields and drop it silently.
                        if (lstList == null || lstList.Length < 6)
                            continue;
                        DungeonNode data = new DungeonNode();
                        data.Id = Convert.ToInt32(lstList[0]);
                        data.Type = Convert.ToInt32(lstList[1]);
                        // Numeric fields use Convert.ToInt32 and so accept only integers; a
                        // decimal value here throws.
                        data.Level = Convert.ToInt32(lstList[2]);
                        data.world = Convert.ToInt32(lstList[3]);
                        // Coordinates parse with the invariant culture, so "1.5" reads the same on
                        // any locale; "5,1,2,3,1.5,-2" gives id 5 at (1.5, -2).
                        var pos = new Vector2(Convert.ToSingle(lstList[4], System.Globalization.CultureInfo.InvariantCulture), Convert.ToSingle(lstList[5], System.Globalization.CultureInfo.InvariantCulture));
                        data.Pos = pos;
                        lst.Add(data);
                    }
                }
                // No valid points leaves null, which GetNodeById handles.
                if (lst.Count > 0)
                {
                    _Obj = lst.ToArray();
                }
            }
        }
    }
}
