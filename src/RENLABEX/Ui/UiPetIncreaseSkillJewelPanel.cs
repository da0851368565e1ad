/*
 * Shows a pet's name and a property value together in one label as name:value. Init only defers to
 * the base, and SetData does nothing when the label is not wired.
 */
using UnityEngine;

namespace RENLABEX.Ui {

    public class UiPetIncreaseSkillJewelPanel : NGUIPanelBase
    {

        /// <summary>
        /// 鬼宠名字
        /// </summary>
        [SerializeField, Tooltip("鬼宠名字")]
        private UILabel m_lab_Pet;

        /// <summary>
        /// 属性值
        /// </summary>
        [SerializeField, Tooltip("属性值")]
        private UILabel m_lab_PetProp;

        public override  void Init()
        {

            base.Init();
        }

        public void SetData(string petName,string Prop)
        {
            if (m_lab_Pet != null)
                m_lab_Pet.text = petName +":"+Prop;
        }

    }
}
