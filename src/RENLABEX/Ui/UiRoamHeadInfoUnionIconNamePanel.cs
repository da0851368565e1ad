/*
 * Shows a union mark name label. SetData copies the target's IconMarkName into the label, and
 * SetActive toggles the base panel and then the label with the same flag.
 */
using RENLABEX.Game;
using UnityEngine;


namespace RENLABEX.Ui
{
    public class UiRoamHeadInfoUnionIconNamePanel : NGUIPanelBase
    {
        #region public function 

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public override void SetActive(bool active)
        {
            base.SetActive(active);
            if (m_UnionMarkName != null)
            {
                ToolsForUI.FastSetActive(m_UnionMarkName, active);
            }
        }

        public Vector3 localPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        public void SetData(CSprite aTarget)
        {
            if (null != m_UnionMarkName)
            {
                // The text is replaced on every call and stays until the next SetData, because
                // SetActive never touches it.
                m_UnionMarkName.text = (aTarget as CRoamSprite).IconMarkName;
            }
        }

        #endregion

        #region private var 

        [SerializeField]
        private UILabel m_UnionMarkName;


        #endregion
    }
}
