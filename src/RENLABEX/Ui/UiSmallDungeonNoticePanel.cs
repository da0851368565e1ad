/*
 * A panel type whose only method, InitTheNotice, has an empty body.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiSmallDungeonNoticePanel : NGUIPanelBase
    {
        public void InitTheNotice()
        {                      
        }
    }
}
