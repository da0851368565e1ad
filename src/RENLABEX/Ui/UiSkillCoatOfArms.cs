/*
 * Panel holding the arm slot panels assigned in the Inspector; Init and Release only defer to the
 * base panel.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiSkillCoatOfArms : NGUIPanelBase
    {
        //--------纹章--------
        [Header("纹章")]
        [SerializeField]
        public UiArmSlotPanel[] m_arrArmSlots;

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
