/*
 * Exposes a serialized job number that InitJobToggle compares with the selected job ID.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiCreateRoleJobPanel : NGUIPanelBase
    {
        [BomberUiFieldEditor]
        [SerializeField]
        int nJobSn;
        public int NJobSn { get { return nJobSn; } }
    }
}
