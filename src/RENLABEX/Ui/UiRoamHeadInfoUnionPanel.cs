/*
 * Shows a roaming sprite's union floor icon in its head info. SetActive toggles the sprite
 * together with the panel, and SetData sets its icon from the target's IconFloorId.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiRoamHeadInfoUnionPanel : NGUIPanelBase
    {
        [SerializeField]
        private UISprite m_UnionFloorSprite;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Vector3 localPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        public override void SetActive(bool active)
        {
            base.SetActive(active);

            if (m_UnionFloorSprite != null)
            {
                ToolsForUI.FastSetActive(m_UnionFloorSprite, active);
            }
        }

        public void SetData(CSprite aTarget)
        {
            if (null != m_UnionFloorSprite)
            {
                // The target is read as a CRoamSprite for its floor icon ID, and the icon changes
                // only when the sprite field is assigned.
                base.SetIcon(m_UnionFloorSprite, (aTarget as CRoamSprite).IconFloorId);
            }
        }
    }
}
