/*
 * One buff row of the team level window: it sets its icon, shows the text for a string id, and
 * sets whether the active frame is visible, while Init and Release only pass through to the base
 * panel.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarTeamExItemPanel : NGUIPanelBase
    {
        #region 显示控件
        [SerializeField]
        [Header("图片icon")]
        public UISprite uiIcon;
        [SerializeField]
        [Header("增加属性或者Buff说明文字")]
        public UILabel uiExplainLabel;
        [SerializeField]
        [Header("激活亮框")]
        public GameObject uiActiveObj;
        #endregion
        public override void Init()
        {
            base.Init();
        }
        public void SetData(int iconId, int txtId, bool isActive)
        {
            SetIcon(uiIcon, iconId);
            // Whether the frame is visible comes from the caller's isActive flag, which the
            // display window sets for reached levels.
            CommonDesigner.SetObjectVisable(uiActiveObj, isActive);
            if (uiExplainLabel != null)
            {
                uiExplainLabel.text = CTools.GetTextByStrID(txtId);
            }
        }
        public override void Release()
        {
            base.Release();
        }
    }
}
