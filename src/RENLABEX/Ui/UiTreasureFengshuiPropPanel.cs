/*
 * A single property row: SetProp writes the name and the value with a "+" prefix, so 5 shows as
 * "+5", and skips any label that is not assigned.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTreasureFengshuiPropPanel : NGUIPanelBase
    {
        [SerializeField][Tooltip("属性名")]private UILabel propName;
        [SerializeField][Tooltip("属性值")]private UILabel propValue;
        public void SetProp(string name, int value)
        {
            if (propName != null)
            {
                propName.text = name;
            }
            if (propValue != null)
            {
                propValue.text = "+" + value;
            }
        }

        public override void Init()
        {
            base.Init();
        }
        public override void Release()
        {
            base.Release();
        }
    }
}
