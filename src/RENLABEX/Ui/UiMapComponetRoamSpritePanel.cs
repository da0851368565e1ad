/*
 * Shows a moving roam sprite as a map icon that follows its position every frame, grayed when the
 * sprite was dead at setup. The marker for the local player's own sprite is also turned to its
 * heading and drawn at depth 100, above other components. The per-frame callback is keyed on the
 * panel itself and stopped in Release.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Map;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    public class UiMapComponetRoamSpritePanel : UiMapComponetPanel
    {
        // Members
       public CRoamSprite                   m_aRoamSprite;
       private bool                         m_bIsSelf = false;

       /// <summary>
       /// Last position used for placement; the icon is moved only when the sprite has moved away
       /// from it.
       /// </summary>
       private Vector3                      v3Last;

        //! Functions
        /// <summary>
        /// 继承方法建议调用base.Setup(aConfig) 不然会界面定位会出错
        /// </summary>
        public void Setup(MapComponetConfig aConfig, CRoamSprite aRoamSpriteSprite)
        {
            base.Setup(aConfig,true);

            // The gray state is fixed at setup from whether the sprite is dead.
            SetupIconState((aRoamSpriteSprite.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Dead));
            m_aRoamSprite = aRoamSpriteSprite;
            if (m_aRoamSprite != null)
            {
                // Only the player's own sprite gets the heading rotation and the raised depth.
                m_bIsSelf = m_aRoamSprite is CPlayerSelfSprite;
            }

            OnMoveSync(this);
            TimeCallBack.BeginForNormalCallBack(this, 0, OnMoveSync, TimeCallBack.E_Style.E_Style_EveryFrame);
        }

        public override void SetActive(bool _Active)
        {
            base.SetActive(_Active);
        }

        public void SetupIconState(bool isGray)
        {
            if ( m_uiSpriteIcon  != null)
            {
                m_uiSpriteIcon.gray = isGray;
            }
        }

        public override void OnInit()
        {
            base.OnInit();
            if (m_bIsSelf)
            {
                if (MapPanel != null && m_aRoamSprite != null )
                {
                    // Placement is done here as well because OnMoveSync skips placement while the
                    // sprite stays near v3Last, which this line sets.
                    v3Last = m_aRoamSprite.Position;

                    Vector3 pos = Vector3.zero;
                    if (m_aRoamSprite != null)
                    {
                         MapConfig.Instance.ToServer(m_aRoamSprite.Position, ref pos);
                    }

                    MapPanel.SetupComponetPos(this, pos);
                    if (m_bIsSelf && m_aRoamSprite != null)
                    {
                        transform.localEulerAngles = new Vector3(0, 0, -m_aRoamSprite.WorldEularAngle.y);
                    }

                }
                SetDepth(100);
            }
        }

        private void OnMoveSync(object iTarget)
        {
            if (MapPanel != null )
            {
                // Positions within 0.001 of the last placement are skipped, so a standing sprite
                // costs no placement call.
                if (!CTools.IsNearVector(v3Last, m_aRoamSprite.Position, 0.001f))
                {
                    v3Last = m_aRoamSprite.Position;
                    Vector3 pos = Vector3.zero;
                    if (m_aRoamSprite != null)
                    {
                        MapConfig.Instance.ToServer(m_aRoamSprite.Position, ref pos);
                    }
                    MapPanel.SetupComponetPos(this, pos);
                }
                // Rotation follows the heading every frame even without movement; a yaw of 90
                // gives a z angle of -90.
                if (m_bIsSelf && m_aRoamSprite != null)
                {
                    transform.localEulerAngles = new Vector3(0, 0, -m_aRoamSprite.WorldEularAngle.y);
                }
            }
        }

        public override void Release()
        {
            v3Last = new Vector3(0f, 0f, 0f);
            m_bIsSelf = false;
            TimeCallBack.StopAllSelf(this);
            m_aRoamSprite = null;
            base.Release();
        }
    }
}
