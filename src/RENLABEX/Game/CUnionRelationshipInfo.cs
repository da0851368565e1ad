/*
 * Copies one union relationship entry from a server message: the union's id and name, and its
 * counts of killed members, grabbed goods and grabbed war flags.
 */
using message;

namespace RENLABEX.Game
{
    public class CUnionRelationshipInfo
    {
        public int unionId;
        public string unionName;
        public int killUnionMemberNum;
        public int grabGoodsNum;
        public int grabWarFlagNum;

        public CUnionRelationshipInfo(message.UnionRelationshipInfo Msg)
        {
            unionId = Msg.unionId;
            unionName = Msg.unionName;
            killUnionMemberNum = Msg.killUnionMemberNum;
            grabGoodsNum = Msg.grabGoodsNum;
            grabWarFlagNum = Msg.grabWarFlagNum;

        }
    }
}
