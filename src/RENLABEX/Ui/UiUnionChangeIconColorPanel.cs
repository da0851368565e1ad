/*
 * One color choice in the union icon color picker: SetUp tints the sprite and stores the color ID,
 * and both a click on the sprite and SetupItemMoveToCentre trigger the attached UICenterOnClick.
 */
using RENLABEX.DataTemplate;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionChangeIconColorPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("图片")]
        private UISprite theSprite;

        [SerializeField]
        [Header("此Item上需挂UICenterOnClick 脚本")]
        public UICenterOnClick m_uiUnionIconClickObject;

        /// <summary>
        /// ID of the color from the last SetUp call, public so other code can tell which color this
        /// item shows.
        /// </summary>
        public int m_nColorId;
        public DelegateOnSelectColor EventOnSelectColor;

        public override void Init()
        {
            base.Init();
            theSprite.AddClickEvent(OnSelectColor);
        }

        public void SetUp(UnionIconColorData colorData)
        {
            theSprite.color = colorData.color;
            m_nColorId = colorData.iId;
        }

        public void SetupItemMoveToCentre()
        {
            // Lets code center this item the same way a click would.
            m_uiUnionIconClickObject.OnClick();
        }

        public void OnSelectColor(GameObject go)
        {
            m_uiUnionIconClickObject.OnClick();
        }

        public delegate void DelegateOnSelectColor(GameObject onj);
    }
}
