/*
 * Map icon for a monster with a revive countdown, in two modes. With a CRoamSprite, it tracks the
 * sprite's position and hides the icon while the sprite is dead. Without one, the first config
 * parameter is a revive timestamp, compared with server time to decide between showing the icon
 * and showing a countdown label. RefreshUi applies these visibility rules at Setup and again every
 * 0.3 seconds from Update. Release resets the sprite, the last position and the timestamp.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Map;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 怪物倒计时(不用于跨服Boss)
    /// </summary>
    public class UiMapComponetMonsterCountDownPanel : UiMapComponetPanel
    {
        /// <summary>
        /// 复活倒计时.
        /// </summary>
        [SerializeField, Header("复活倒计时")]
        public UILabel m_lbReviveCD;

        /// <summary>
        /// 复活时间戳.
        /// </summary>
        private int m_nRebornTime;

        private float fRefreshStep;
        
        /// <summary>
        /// 如果该图标是走动的畸卫则会设置该值
        /// </summary>
        public CRoamSprite	 m_aRoamSprite;
        
        /// <summary>
        /// 坐标改变时候才刷新icon位置
        /// </summary>
        private Vector3 v3Last = new Vector3();
        
        /// <summary>
        /// 剩余复活时间.
        /// </summary>
        /// <value>The left reborn time.</value>
        public int LeftRebornTime
        {
            get
            {
                // A timestamp of 0 means none was set, so the monster counts as alive.
                if(m_nRebornTime == 0)
                {
                    return 0;
                }
                // For example, a reborn time of 1000 with server time 970 gives 30. Once server
                // time passes 1000 the difference turns negative and is clamped to 0.
                int leftTime = (int)(m_nRebornTime - CGameMaster.Instance.CurServerTime);
                return leftTime <= 0 ? 0 : leftTime;
            }
        }

        /// <summary>
        /// 设置移动NPC地图描点信息
        /// </summary>
        /// <param name="aConfig"></param>
        public void Setup(MapComponetConfig aConfig, CRoamSprite aRoamSpriteSprite)
        {
            base.Setup(aConfig, false);
            m_aRoamSprite = aRoamSpriteSprite;
            // Without parameters the timestamp keeps its current value, which is 0 after Release.
            if (aConfig.Paras != null && aConfig.Paras.Length > 0)
            {
                m_nRebornTime = aConfig.Paras[0];
            }
            
            RefreshUi();
        }

        private void Update()
        {
            fRefreshStep += Time.deltaTime;
            if (fRefreshStep >= 0.3f)
            {
                if (m_aRoamSprite != null)
                {
                    OnMoveSync();
                }
                
                RefreshUi();
                fRefreshStep = 0f;
            }
        }
        
        private void OnMoveSync()
        {
            if (MapPanel != null && !CTools.IsNearVector(v3Last, m_aRoamSprite.Position))
            {
                v3Last = m_aRoamSprite.Position;
                Vector3 v3MapPosition = Vector3.zero;
                if (m_aRoamSprite != null)
                    MapConfig.Instance.ToServer(m_aRoamSprite.Position, ref v3MapPosition);
                MapPanel.SetupComponetPos(this, v3MapPosition);
            }
        }
        
        

        /// <summary>
        /// 初始化
        /// </summary>
        public override void OnInit()
        {
            base.OnInit();
            // The label and the icon are both given depth 32 directly, rather than through
            // SetDepth.
            if (m_lbReviveCD != null)
            {
                m_lbReviveCD.depth = 32;
            }
            
            if (m_uiSpriteIcon != null)
            {
                m_uiSpriteIcon.depth = 32;
            }
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public override void Release()
        {
            base.Release();
            m_aRoamSprite = null;
            v3Last = new Vector3();
            m_nRebornTime = 0;
        }
        
        private void RefreshUi()
        {
            if (m_aRoamSprite != null)
            {
                // Roaming mode never shows the countdown label; only the icon's visibility follows
                // the sprite's Died status.
                CommonDesigner.SetObjectVisable(m_uiSpriteIcon, m_aRoamSprite.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.Died);
                CommonDesigner.SetObjectVisable(m_lbReviveCD, false);
            }
            else
            {
                // The monster counts as alive exactly when the remaining time is 0, so the icon
                // and the countdown are never shown together. For example, with 75 seconds left
                // the icon is hidden and the countdown shows the value from
                // Get00_00TimeFormatBySeconds.
                bool isAlive = LeftRebornTime == 0;//存活
                
                CommonDesigner.SetObjectVisable(m_uiSpriteIcon, isAlive);
                CommonDesigner.SetObjectVisable(m_lbReviveCD, !isAlive);

                if (m_lbReviveCD != null && !isAlive)
                {
                    m_lbReviveCD.text = CTools.Get00_00TimeFormatBySeconds(LeftRebornTime);
                }
            }
        }
    }
}
