// Stand-in of the game's servers: the role's eggs.
namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The role's normal eggs broken, by place; its points of the smashes, and what each smash gave, oldest first.</summary>
        public bool[] SmashEggsBroken = new bool[6];
        public int SmashEggPoints;
        public readonly System.Collections.Generic.List<string> SmashEggLog = new System.Collections.Generic.List<string>();
    }
}
