/*
 * Displays one suit unlock condition as text. SetData writes the given string into the condition
 * label when that label is assigned, and Init and Release only defer to the base panel.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiCollectionSuitLockConditionPanel : NGUIPanelBase
    {
        //--条件名字--
        [SerializeField]
        [Header("条件名字")]
        UILabel mConditionName;

        public override void Init()
        {
            base.Init();
        }

        public void SetData(string txt)
        {
            if (mConditionName != null)
            {
                mConditionName.text = txt;
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
