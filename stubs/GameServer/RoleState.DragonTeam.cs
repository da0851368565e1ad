// Stand-in of the game's servers: the dragon team (gold team) the role has formed, still in preparation; null for none.
namespace GameServer
{
    public partial class RoleState
    {
        public string DragonGroupId;
        public string DragonGroupName;
        public string DragonGroupContent;
    }
}
