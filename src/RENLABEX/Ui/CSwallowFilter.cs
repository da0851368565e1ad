/*
 * Singleton filter that accepts an item cell only when the cell and its Meta are non-null, Meta is
 * usable and its type is astrotech swallow; every other cell is rejected.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    class CSwallowFilter : CItemFilter
    {
        public static CSwallowFilter Instance = new CSwallowFilter();

        public override bool Filter(CItemBaseCell aItemBaseCell)
        {
            if (aItemBaseCell == null || aItemBaseCell.Meta == null || !aItemBaseCell.Meta.IsCanUse)
            {
                return false;
            }
            // Only usable astrotech swallow items pass this filter.
            if (aItemBaseCell.Meta.nType == (int)EItemType.E_AstrotechSwallow)
            {
                return true;
            }

            return false;
        }
    }
}
