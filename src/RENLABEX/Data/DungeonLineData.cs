/*
 * Loads the worlddungeon_road table, where each row pairs a dungeon ID with a string of lines
 * linking map nodes. ConvertPointProperty turns that string into DungeonLine objects. Semicolons
 * separate the lines, and within each line the comma fields give start node, end node and line
 * type, then optional x, y, position triples for road points. DungeonLine.IsActive matches a node
 * pair in either direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Data
{
    public class DungeonLine
    {
        public int StartNode { get; set; }

        public int EndNode { get; set; }

        public E_DungeonLineType Type { get; set; }

        public Vector2[] Road { get; set; }

        /// <summary>
        /// Order does not matter, so (2, 5) and (5, 2) both match a line from 2 to 5.
        /// </summary>
        public bool IsActive(int nStart, int nEnd)
        {
            if ((nStart == StartNode && nEnd == EndNode) || (nStart == EndNode && nEnd == StartNode))
            {
                return true;
            }
            return false;
        }
    }

    [CSVData("worlddungeon_road")]
    public class DungeonLineData : AData<DungeonLineData>
    {
        [ADataAttribute.ParamProperty("worlddungeon_model_id")]
        public int dungeonId;

        [ADataAttribute.ParamProperty("line")]
        [ConvertPointProperty]
        public DungeonLine[] line;

        private class ConvertPointProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Leaves _Obj null for a null, empty or non-string value, and also when no entry has
            /// the three required fields.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                var valStr = _Val as string;
                if (string.IsNullOrEmpty(valStr))
                {
                    return;
                }

                List<DungeonLine> pStatus = new List<DungeonLine>();

                var statusPair = valStr.Split(";".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                if (statusPair != null)
                {
                    for (int i = 0; i < statusPair.Length; i++)
                    {
                        var status = statusPair[i].Split(",".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Entries with fewer than three fields are skipped; a non-numeric node or
                        // type field makes Convert.ToInt32 throw.
                        if (status != null && status.Length >= 3)
                        {
                            DungeonLine line = new DungeonLine();
                            line.StartNode = Convert.ToInt32(status[0]);
                            line.EndNode = Convert.ToInt32(status[1]);
                            line.Type = (E_DungeonLineType)Convert.ToInt32(status[2]);

                            if (status.Length > 3)
                            {
                                // One slot per complete triple, rounded down;
                                // "1,2,0,0.5,1.5,2,3,4,1" gives two slots, with Road[1] = (0.5,
                                // 1.5) and Road[0] = (3, 4).
                                line.Road = new Vector2[(status.Length - 3) / 3];
                                int nRoadIndex = -1;
                                for (int j = 3; j < status.Length; j += 3)
                                {
                                    try
                                    {
                                        // Positions are 1-based; a non-numeric position, or one
                                        // missing from a trailing incomplete triple, is caught and
                                        // turned into -1 so the point is skipped.
                                        nRoadIndex = Convert.ToInt32(status[j + 2]) - 1;
                                    }
                                    catch (Exception)
                                    {
                                        nRoadIndex = -1;
                                    }

                                    // Positions outside the array are dropped, a repeated position
                                    // overwrites the earlier point, and unfilled slots stay (0,
                                    // 0).
                                    if (nRoadIndex >= 0 && nRoadIndex < line.Road.Length)
                                    {
                                        // The invariant culture makes '.' the decimal separator
                                        // regardless of the device locale.
                                        line.Road[nRoadIndex] = new Vector2(Convert.ToSingle(status[j], System.Globalization.CultureInfo.InvariantCulture), Convert.ToSingle(status[j + 1], System.Globalization.CultureInfo.InvariantCulture));
                                    }
                                }
                            }

                            pStatus.Add(line);
                        }
                    }
                }

                if (pStatus.Count > 0)
                {
                    _Obj = pStatus.ToArray();
                }
            }
        }
    }
}
