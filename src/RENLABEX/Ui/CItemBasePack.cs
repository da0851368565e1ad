/*
 * Pairs an item cell with a selection flag; the flag starts false on construction.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class CItemBasePack
    {
        public CItemBaseCell iBaseCell;
        public bool bSelect;

        public CItemBasePack(CItemBaseCell baseCell)
        {
            iBaseCell = baseCell;
            bSelect = false;
        }

    }

}
