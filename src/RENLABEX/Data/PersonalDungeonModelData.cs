/*
 * Holds one row of personaldungeon_model, describing dungeon nodes on a map and the lines between
 * them. Nested converters parse semicolon-separated records: ConvertPointProperty builds
 * DungeonNode entries, ConvertPointLineProperty builds DungeonLine entries with optional road
 * points for both point_line and line, and ConvertStringProperty turns target into an int array.
 * GetNodeById then searches the parsed nodes by id. Each converter yields null rather than an
 * empty array when nothing parses.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace RENLABEX.Data
{
    [CSVData("personaldungeon_model")]
    public class PersonalDungeonModelData : AData<PersonalDungeonModelData>
    {
        /// <summary>
        /// 关卡坐标及内容以及相关信息
        /// </summary>
        [ParamProperty("point")]
        [ConvertPointProperty]
        public DungeonNode[] point;

        /// <summary>
        /// 关卡之间的连线信息
        /// </summary>
        [ParamProperty("point_line")]
        [ConvertPointLineProperty]
        public DungeonLine[] point_line;


        /// <summary>
        /// --空岛图专用 与point_line配合使用
        /// </summary>
        [ParamProperty("line")]
        [ConvertPointLineProperty]
        public DungeonLine[] line;

        [ParamProperty("score")]
        public int score;

        [ParamProperty("target")]
        [ConvertStringProperty]
        public int[] target;

        /// <summary>
        /// Linear search that returns the first node with the id and skips null slots; it returns
        /// null when point is null or nothing matches.
        /// </summary>
        public DungeonNode GetNodeById(int nId)
        {
            if (point == null)
                return null;

            for (int i = 0; i < point.Length; ++i)
            {
                if (point[i] != null && point[i].Id == nId)
                    return point[i];
            }

            return null;
        }

        /// <summary>
        /// Comma-separated integers; parts that fail to parse are dropped, so "3,x,7" gives [3, 7],
        /// and no valid part gives null.
        /// </summary>
        public class ConvertStringProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string)) { return; }

                List<int> tarArr = new List<int>();

                string[] itsArr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (itsArr == null)
                {
                    return;
                }
                for (int i = 0; i < itsArr.Length; ++i)
                {
                    int id = 0;
                   if( int.TryParse(itsArr[i], out id))
                   {
                       tarArr.Add(id);
                   }
                }
                if (tarArr.Count > 0)
                {
                    _Obj = tarArr.ToArray();
                }
            }
        }

        private class ConvertPointProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                // Each ;-separated record reads id,type,level,world,x,y. Records with fewer than
                // six fields are skipped, and fields after the sixth are ignored. For example
                // "5,1,10,2,120.5,-40" gives node 5 at (120.5, -40). Coordinates use invariant
                // culture, while the integers go through Convert.ToInt32.
                var nodares = new List<DungeonNode>();
                var propertyText = _Val as string;

                if (!string.IsNullOrEmpty(propertyText))
                {
                    var split = propertyText.Split(";".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (var lineText in split)
                    {
                        var values = lineText.Split(",".ToArray(), StringSplitOptions.RemoveEmptyEntries);

                        if (values != null && values.Length >= 6)
                        {
                            DungeonNode node = new DungeonNode();
                            node.Id = Convert.ToInt32(values[0]);
                            node.Type = Convert.ToInt32(values[1]);
                            node.Level = Convert.ToInt32(values[2]);
                            node.world = Convert.ToInt32(values[3]);
                            Vector2 pos = new Vector2(Convert.ToSingle(values[4], System.Globalization.CultureInfo.InvariantCulture), Convert.ToSingle(values[5], System.Globalization.CultureInfo.InvariantCulture));
                            node.Pos = pos;

                            nodares.Add(node);
                        }
                    }
                }

                if (nodares.Count > 0)
                { _Obj = nodares.ToArray(); }
            }
        }

        /// <summary>
        /// Each ;-separated record is start,end,type followed by optional x,y,order triples;
        /// records with fewer than three fields are skipped.
        /// </summary>
        private class ConvertPointLineProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                var propertyText = _Val as string;

                if (!string.IsNullOrEmpty(propertyText))
                {
                    List<DungeonLine> res = new List<DungeonLine>();
                    var lines = propertyText.Split(";".ToArray(), StringSplitOptions.RemoveEmptyEntries);

                    if (lines != null)
                    {
                        for (int i = 0; i < lines.Length; ++i)
                        {
                            var lineText = lines[i].Split(",".ToArray(), StringSplitOptions.RemoveEmptyEntries);

                            if (lineText != null && lineText.Length >= 3)
                            {
                                DungeonLine node = new DungeonLine();
                                node.StartNode = Convert.ToInt32(lineText[0]);
                                node.EndNode = Convert.ToInt32(lineText[1]);
                                node.Type = (E_DungeonLineType)Convert.ToInt32(lineText[2]);

                                if (lineText.Length > 3)
                                {
                                    // Road length is the trailing field count divided by three,
                                    // rounded down. For "1,2,0,10.5,20,2,3,4,1" the six trailing
                                    // fields give two slots: the triple ending in 2 fills slot 1
                                    // with (10.5, 20), and the one ending in 1 fills slot 0 with
                                    // (3, 4). Road stays null when a record has only three fields.
                                    node.Road = new Vector2[(lineText.Length - 3)/3];
                                    int index = -1;
                                    for (int j = 3; j < lineText.Length; j += 3)
                                    {
                                        // The order is 1-based. A short final triple makes
                                        // lineText[j + 2] out of range, and a non-numeric order
                                        // fails to convert; both are caught and give -1, so that
                                        // triple is skipped.
                                        try
                                        {
                                            index = Convert.ToInt32(lineText[j + 2]) - 1;
                                        }
                                        catch (Exception)
                                        {
                                            index = -1;
                                        }

                                        // Orders outside 1..Road.Length are skipped as well, so
                                        // any slot not filled keeps the zero Vector2.
                                        if (index >= 0 && index < node.Road.Length)
                                        {
                                            node.Road[index] = new Vector2(Convert.ToSingle(lineText[j], System.Globalization.CultureInfo.InvariantCulture), Convert.ToSingle(lineText[j + 1], System.Globalization.CultureInfo.InvariantCulture));
                                        }
                                    }
                                }

                                res.Add(node);
                            }
                        }
                    }

                    if (res.Count > 0)
                    { _Obj = res.ToArray(); }
                }
            }
        }
    }
}
