/*
 * Shows a PK icon whose visibility depends on two flags: the state the caller last requested and a
 * PK flag that SetData computes from the PK values. SetData recomputes that flag and the tint,
 * then replays the last requested state through SetActive, so the two calls can come in either
 * order.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiRoamHeadInfoPkIconPanel : NGUIPanelBase
    {
        #region public function 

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

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// Only the icon is toggled, and it shows only when both the requested state and the PK
        /// flag are true.
        /// </summary>
        public override void SetActive(bool active)
        {
            bActive = active;
            if (m_spPkIcon != null)
            {
                ToolsForUI.FastSetActive(m_spPkIcon, bPkShow && bActive);
            }
        }

        public void SetData(int nPkValue, int nTempPkValue)
        {
            if (m_spPkIcon != null)
            {
                // Any positive permanent or temporary value shows the icon, except while the
                // player is in a ladder match.
                bPkShow = (nPkValue > 0 || nTempPkValue > 0) && !CGameMaster.Instance.MoudlePlay.LogicLadder.IsInLadder ;
                if (nPkValue >= 10)
                {
                    // Green and blue fall as the value rises, leaving red. At 10 they are
                    // 0.47*240*0.003 ≈ 0.338, at 100 they are 0.212, and at 250 they reach 0.
                    m_spPkIcon.color = new Color(1f, 0.47f * ((250f - nPkValue) * 0.003f), 0.47f * ((250f - nPkValue) * 0.003f), 1f);
                }
                else if (nTempPkValue > 0 || nPkValue > 0)
                {
                    // Permanent values from 1 to 9, or only a temporary value, give white. When
                    // both values are zero or less the colour is left as it was, because the icon
                    // is hidden then.
                    m_spPkIcon.color = new Color(1f, 1f, 1f);
                }


                SetActive(bActive);
            }
        }

        private void SetPkIconColor(int Value)
        {
        }


        #endregion

        #region private var 

        [SerializeField]
        UISprite m_spPkIcon;

        private bool bActive = false;

        private bool bPkShow = false;


        #endregion

    }
}
