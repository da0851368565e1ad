// Stand-in of the game's servers: the role's snowman: its stage and the snow handed in toward the next one.
namespace GameServer
{
    public partial class RoleState
    {
        public int SnowManStage;
        public int SnowManSnow;
    }
}
