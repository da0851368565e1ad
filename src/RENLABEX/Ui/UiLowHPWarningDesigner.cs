/*
 * Low-HP warning panel whose constructor records its runtime type name in strTypeName, while Init
 * and Release only call the base class.
 */
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiLowHPWarningDesigner : NGUIDesignerBase
    {
        public UiLowHPWarningDesigner()
        {
            strTypeName = this.GetType().ToString();
        }

        public override void Release()
        {
            base.Release();
        }

        public override void Init()
        {
            base.Init();
        }
    }
}
