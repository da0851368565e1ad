/*
 * On Init, after base.Init, fills the content label with text 90098427 if the label is assigned.
 */
using UnityEngine;
using LiteCommon;
using RENLABEX;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiCommonHelpDescDesigner : NGUIDesignerBase
    {
        public UILabel ul_content;

        public override void Init()
        {
            base.Init();
            if(ul_content != null)
            {
                ul_content.text = CTools.GetTextByStrID(90098427);
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
