/*
 * Map icon for a cross-server boss, with two modes chosen in Setup. When a CRoamSprite is given,
 * the icon follows that sprite's position and greys out while it is dead. Otherwise the first
 * config parameter is a monster ID, which is used to look up a CHieronBossInfo; the icon then
 * shows level and name, plus either the blood percent or a revive countdown. Update runs the
 * refresh for the active mode each time 0.3 seconds of frame time have built up. Release clears
 * the sprite, boss info, monster ID and last position, so nothing carries over into a later Setup.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Map;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 跨服boss的图标
    /// </summary>
    public class UiMapComponetCrossBattleBossPanel : UiMapComponetPanel
    {
        /// <summary>
        /// boss血条和倒计时显示文本
        /// </summary>
        [SerializeField, Header("跨服boss血量和倒计时")]
        public UILabel m_lblBossBloodAndReviveCD;
        
        /// <summary>
        /// boss信息
        /// </summary>
        public CHieronBossInfo m_iHieronBossInfo;
        
        /// <summary>
        /// Monster ID taken from the first config parameter; reset to 0 by Release.
        /// </summary>
        private int m_nMonsterID;

        /// <summary>
        /// Seconds since the last refresh; set back to 0 each time it reaches 0.3.
        /// </summary>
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
        /// 设置移动NPC地图描点信息
        /// </summary>
        /// <param name="aConfig"></param>
        public void Setup(MapComponetConfig aConfig, CRoamSprite aRoamSpriteSprite)
        {
            base.Setup(aConfig, false);
            m_aRoamSprite = aRoamSpriteSprite;
            if (m_aRoamSprite != null)
            {
                // Roaming mode: the icon is grey while the sprite's status is Died, both labels
                // are cleared, and the boss-info path is skipped.
                SetupIconState(m_aRoamSprite.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.Died);
                if (m_uiLabel != null)
                {
                    m_uiLabel.text = string.Empty;
                }
                
                if(m_lblBossBloodAndReviveCD != null)
                {
                    m_lblBossBloodAndReviveCD.text = string.Empty;
                }
                return;
            }
            
            // With no parameters neither mode applies, and the labels keep whatever text they
            // already had.
            if (aConfig.Paras.Length > 0)
            {
                m_nMonsterID = aConfig.Paras[0];
                // The boss info is looked up by model ID in the cross-battle data. A null result
                // clears both labels and leaves m_iHieronBossInfo null, so Update never refreshes
                // this icon's text.
                m_iHieronBossInfo = CGameMaster.Instance.MoudlePlay.LogicCrossBattle.CrossBattleInfo.GetHieronBossInfoByModleID(m_nMonsterID);
                if (m_iHieronBossInfo == null)
                {
                    if (m_uiLabel != null)
                    {
                        m_uiLabel.text = string.Empty;
                    }
                
                    if(m_lblBossBloodAndReviveCD != null)
                    {
                        m_lblBossBloodAndReviveCD.text = string.Empty;
                    }
                    
                    return;
                }
                
                // A positive ReLiveTime greys the icon.
                SetupIconState(m_iHieronBossInfo.ReLiveTime > 0);
                if (m_uiLabel != null)
                {
                    MonsterData mMonsterData;
                    // The name label is set only when MonsterData has this ID; otherwise it keeps
                    // its previous text.
                    if (AData<MonsterData>.Dict.TryGetValue(m_nMonsterID, out mMonsterData))
                    {
                        m_uiLabel.text = CTools.GetTextByStrID(90173252,mMonsterData.nLevel, mMonsterData.name);
                    }
                }
                ShowBossBloodAndReviveCD();
            }
        }

        private void Update()
        {
            // Frame time is accumulated so the refresh runs about every 0.3 s; at 60 fps that is
            // after roughly 18 or 19 frames.
            fRefreshStep += Time.deltaTime;
            if (fRefreshStep >= 0.3f)
            {
                // Roaming mode takes priority: position and grey state are refreshed, and the boss
                // text is not.
                if (m_aRoamSprite != null)
                {
                    OnMoveSync();
                    SetupIconState(m_aRoamSprite.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.Died);
                }
                else if (m_iHieronBossInfo != null)
                {
                    ShowBossBloodAndReviveCD();
                }
                
                fRefreshStep = 0f;
            }
        }
        
        private void OnMoveSync()
        {
            // The icon moves only when CTools.IsNearVector reports that the sprite is not near the
            // last recorded position, so a still sprite causes no repositioning.
            if (MapPanel != null && !CTools.IsNearVector(v3Last, m_aRoamSprite.Position))
            {
                v3Last = m_aRoamSprite.Position;
                Vector3 v3MapPosition = Vector3.zero;
                if (m_aRoamSprite != null)
                    MapConfig.Instance.ToServer(m_aRoamSprite.Position, ref v3MapPosition);
                MapPanel.SetupComponetPos(this, v3MapPosition);
            }
        }
        
        public override void SetActive(bool _Active)
        {
            base.SetActive(_Active);
        }

        //设置icon是否置灰，说明：死亡的时候显示为置灰
        public void SetupIconState(bool isGray)
        {
            if (m_uiSpriteIcon != null)
            {
                m_uiSpriteIcon.gray = isGray;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void OnInit()
        {
            base.OnInit();
            SetDepth(31);
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public override void Release()
        {
            base.Release();
            m_aRoamSprite = null;
            v3Last = new Vector3();
            m_iHieronBossInfo = null;
            m_nMonsterID = 0;
        }

        private void ShowBossBloodAndReviveCD()
        {
            if (m_lblBossBloodAndReviveCD != null)
            {
                // A blood percent of 0 or below shows the revive countdown built from ReLiveTime;
                // any other value shows the percent. m_iHieronBossInfo must be non-null here, and
                // both Setup and Update check this before calling.
                if (m_iHieronBossInfo.GetBloodPercent() <= 0)
                {
                    m_lblBossBloodAndReviveCD.text = CTools.GetTextByStrID(90173254, CTools.Get00_00_00TimeFormat(m_iHieronBossInfo.ReLiveTime));    
                }
                else
                {
                    m_lblBossBloodAndReviveCD.text = CTools.GetTextByStrID(90173253, m_iHieronBossInfo.GetBloodPercent());
                }
            }
        }
    }
}
