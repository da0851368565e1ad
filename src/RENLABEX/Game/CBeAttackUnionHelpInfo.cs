/*
 * Plain data holder for a notice that a union member was attacked and killed.
 */
namespace RENLABEX.Game
{
    public class CBeAttackUnionHelpInfo
    {
        public string ownerName;
        public string killerUnionName;
        public string killerName;
        public int worldId;
        public message.Vector2Msg pos;
        public int ownerId;
    }
}
