// Stand-in of the game's servers: the role's eggs.
namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The role's normal eggs broken, by place; its points of the smashes, and what each smash gave, oldest first.</summary>
        public bool[] SmashEggsBroken = new bool[6];
        /// <summary>The role's better eggs (each a golden one) broken, by place.</summary>
        public bool[] BetterEggsBroken = new bool[6];
        /// <summary>The normal eggs' kinds by place (1 a normal egg, 2 a golden one), as a refresh draws them; the points' boxes taken.</summary>
        public int[] SmashEggKinds = { 1, 1, 2, 1, 1, 2 };
        public readonly System.Collections.Generic.List<int> SmashEggBoxes = new System.Collections.Generic.List<int>();
        public int SmashEggPoints;
        public readonly System.Collections.Generic.List<string> SmashEggLog = new System.Collections.Generic.List<string>();
    }
}
