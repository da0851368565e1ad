/*
 * Plain holders for union head icon colors, icon backgrounds, display entries and transfer items,
 * each made only of public fields with no logic.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    public class UnionHeadIconColor
    {
        public int nColorId;
        public int nColorNameId;
        public string strColor;
    }

    public class UnionHeadIconBg
    {
        public int nIconBig;
        public int nIconSmall;
    }

    public class UnionDisplayDetail
    {
        public int nId;
        public int nIconId;
        public int nTxtId;
    }

    public class UnionTransferInfo
    {
        public int ItemId;
        public int ItemNum;
    }
}
