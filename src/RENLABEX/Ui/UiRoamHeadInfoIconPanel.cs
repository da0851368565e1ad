using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// One icon above a scene target; SetData stores the target and logic and shows the icon with
    /// the given id.
    /// </summary>
    public class UiRoamHeadInfoIconPanel : NGUIPanelBase
    {
        /// <summary>
        /// The m_i icon sprite
        /// </summary>
        [SerializeField]
        private UISprite m_IconSprite;

        /// <summary>
        /// 飞图标所挂节点
        /// </summary>
        private CSprite m_aTargetSprite;
        private UIRoamHeadInfoExLogic m_iLogic;
        /// <summary>
        /// Releases this instance.
        /// </summary>
        public override void Release()
        {
            base.Release();
        }
        #region 相对于玩家头像的坐标
        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        public Vector3 position
        {
            get
            {
                return transform.position;
            }
            set
            {
                transform.position = value;
            }
        }
        /// <summary>
        /// Gets or sets the local position.
        /// </summary>
        /// <value>
        /// The local position.
        /// </value>
        public Vector3 localPosition
        {
            get
            {
                return transform.localPosition;
            }
            set
            {
                transform.localPosition = value;
            }
        }
        #endregion
        /// <summary>
        /// Unlike the fly text panel, this calls base SetActive before toggling the sprite.
        /// </summary>
        public override void SetActive(bool active)
        {
            base.SetActive(active);
            if (m_IconSprite != null)
            {
                ToolsForUI.FastSetActive(m_IconSprite, active);
            }
        }

        /// <summary>
        /// Shows the specified p.
        /// </summary>
        /// <param name="aTarget">A target.</param>
        /// <param name="iLogic">The logic.</param>
        /// <param name="iconSourceId">The icon source id.</param>
        public void SetData(CSprite aTarget, UIRoamHeadInfoExLogic iLogic, int iconSourceId)
        {
            m_iLogic = iLogic;
            m_aTargetSprite = aTarget;

            // The icon is set on the serialized sprite; when it is unassigned the call gets null.
            SetIcon(m_IconSprite, iconSourceId);
        }



    }
}
