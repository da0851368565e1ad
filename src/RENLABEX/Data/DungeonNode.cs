/*
 * Plain holder for a dungeon node's id, type, level, world and 2D position.
 */
using UnityEngine;

namespace RENLABEX.Data
{
    public class DungeonNode
    {
        public int Id {get; set;}
        public int Type {get; set;}
        public int Level { get; set; }
        public int world { get; set; }
        public Vector2 Pos { get; set; }
    }
}
