/*
 * Jump target kinds: a function page with two parameters, an NPC on a map, or a map position.
 */
namespace RENLABEX.Game
{
    using UnityEngine;

    public class JumpToPage : JumpTypeBase
    {
        public int FunctionId;
        public int Params1;
        public int Params2;
    }

    public class JumpToNPC : JumpTypeBase
    {
        public int MapId;
        public int NPCId;
        public int Params1;
    }

    public class JumpToPosition : JumpTypeBase
    {
        public int MapId;
        /// <summary>
        /// Defaults to the origin.
        /// </summary>
        public Vector3 Position = Vector3.zero;
    }
}
