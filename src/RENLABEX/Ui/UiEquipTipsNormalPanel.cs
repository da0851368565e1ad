/*
 * An NGUI panel type with a Setup entry point that takes a play module and equipment info.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    public class UiEquipTipsNormalPanel : NGUIPanelBase
    {
        public void Setup(CMoudlePlay moudlePlay, CEquipItemInfo info)
        {
        }
    }
}
