/*
 * Drives one seat slot in the mount crew panel, which is in one of three states: an empty seat (id
 * 0), waiting for a player who is not yet in view, or a filled seat. SetData stores the sprite id
 * and driver flag, clears the cached entity and calls SetUi. SetUi looks the entity up in the
 * world, then toggles the state nodes and fills in name, head icon, level and HP bar. Update calls
 * SetUi again each time m_fRefreshTime seconds have built up, so a waiting slot fills in once the
 * player comes into view. Init wires the two leave buttons to mount requests.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 坐骑-队伍-骑手控制界面item界面
    /// </summary>
    public class UiMountDriverControlItemPanel : NGUIPanelBase
    {
        #region 序列化字段
        /// <summary>
        /// 空角色界面
        /// </summary>
        [SerializeField, Header("空座位提示")] private GameObject m_objOpenSeat;

        /// <summary>
        /// 等待玩家进队伍视野界面
        /// </summary>
        [SerializeField, Header("等待进入视野提示")] private GameObject m_objWaitEnter;

        /// <summary>
        /// 信息根节点
        /// </summary>
        [SerializeField, Header("信息Root")] private GameObject m_objInfoRoot;

        /// <summary>
        /// 头像
        /// </summary>
        [SerializeField, Tooltip("头像")] public UISprite m_SpriteHead;

        /// <summary>
        /// 名字
        /// </summary>
        [SerializeField, Tooltip("名字")] public UILabel m_LabelName;

        /// <summary>
        /// 等级
        /// </summary>
        [SerializeField, Tooltip("等级")] private UILabel m_LabelLevel;

        /// <summary>
        /// 巅峰等级背景
        /// </summary>
        [SerializeField, Tooltip("巅峰等级背景")] private GameObject m_objPeak;

        /// <summary>
        /// 血条
        /// </summary>
        [SerializeField, Tooltip("血条")] public UISprite m_SpriteBlood;

        /// <summary>
        /// 司机标志Root
        /// </summary>
        [SerializeField, Tooltip("司机标志")] 
        private GameObject m_objDriverTag;

        /// <summary>
        /// 司机下车
        /// </summary>
        [SerializeField, Tooltip("司机下车")]
        private GameObject m_objDriverLeave;

        /// <summary>
        /// 请离
        /// </summary>
        [SerializeField, Tooltip("请离")] 
        private GameObject m_objForceLeave;
        #endregion

        #region 数据成员
        /// <summary>
        /// 英雄ID
        /// </summary>
        private int m_nSpriteId;

        /// <summary>
        /// 是否是司机
        /// </summary>
        private bool m_bIsDriver;

        /// <summary>
        /// 角色实体类
        /// </summary>
        private CPlayerSpriteBase m_aSprite;

        /// <summary>
        /// 更新时间戳
        /// </summary>
        private float m_time;

        /// <summary>
        /// 刷新间隔时间
        /// </summary>
        [SerializeField, Tooltip("刷新间隔")] 
        private float m_fRefreshTime = 1f;
        #endregion

        #region 公开方法
        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="nSpriteId"></param>
        /// <param name="bIsDriver"></param>
        public void SetData(int nSpriteId, bool bIsDriver)
        {
            // Any id is accepted, and 0 means an empty seat; the cached entity is dropped below so
            // SetUi must look up the new id.
            m_nSpriteId = nSpriteId;
            m_bIsDriver = bIsDriver;

            // 重置实体
            m_aSprite = null;
            SetUi();
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 设置UI
        /// </summary>
        private void SetUi()
        {
            // Restarts the Update timer, so a call from SetData also delays the next periodic
            // refresh by a full interval.
            m_time = 0f;
            // 查找角色是否在视野
            if (m_nSpriteId != 0 && m_aSprite == null)
            {
                // 查找玩家自己
                if (CGameMaster.Instance.MoudlePlay.World.Self != null
                    && m_nSpriteId == CGameMaster.Instance.MoudlePlay.World.Self.SpriteId)
                {
                    // The local player is matched first by comparing its SpriteId, before the
                    // general world lookup.
                    m_aSprite = CGameMaster.Instance.MoudlePlay.World.Self;
                }
                else
                {
                    // A null result keeps m_aSprite null, so the slot stays in the waiting state
                    // and the lookup is tried again on the next refresh.
                    CSprite sprite = CGameMaster.Instance.MoudlePlay.World.GetSprite(m_nSpriteId);
                    if (sprite != null)
                    {
                        // The 'as' cast gives null if the sprite is not a CPlayerSpriteBase, which
                        // also leaves the slot waiting.
                        m_aSprite = sprite as CPlayerSpriteBase;
                    }
                }
            }

            // 显示位置
            CTools.SetActive(m_objOpenSeat, m_nSpriteId == 0);
            // Only one of the three state nodes is active at a time: empty seat when the id is 0,
            // waiting when the id is set but no entity was found, info once the entity is cached.
            CTools.SetActive(m_objWaitEnter, m_nSpriteId != 0 && m_aSprite == null);
            CTools.SetActive(m_objInfoRoot, m_aSprite != null);
            if (m_aSprite != null)
            {
                // The driver's slot shows the driver tag and its get-off button, and every other
                // slot shows the ask-to-leave button instead.
                CTools.SetActive(m_objDriverTag, m_bIsDriver);
                CTools.SetActive(m_objDriverLeave, m_bIsDriver);
                CTools.SetActive(m_objForceLeave, !m_bIsDriver);

                // 名字
                if (m_LabelName != null)
                {
                    m_LabelName.text = m_aSprite.Name;
                }

                SetIcon(m_SpriteHead, m_aSprite.DataRoleBase.GetHeadIconBySex(m_aSprite.Sex));

                // 等级
                if (m_LabelLevel != null)
                {
                    // Peak level takes the place of normal level when it is above 0; for example
                    // PeakLevel 3 with Level 100 shows "3" with the peak background, and PeakLevel
                    // 0 shows "100".
                    m_LabelLevel.text = m_aSprite.PeakLevel > 0 ? m_aSprite.PeakLevel.ToString() : m_aSprite.Level.ToString();
                }

                // 背景
                CTools.SetActive(m_objPeak, m_aSprite.PeakLevel > 0);

                if (m_SpriteBlood != null)
                {
                    // Fill amount is current HP over max HP; for example 750 of 1000 gives 0.75.
                    float p = m_aSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.CUR_HP] / m_aSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.HP];
                    m_SpriteBlood.fillAmount = p;
                }
            }
        }

        private void Update()
        {
            // Time builds up each frame until SetUi sets it back to 0; with the default 1 second,
            // a 60 fps client refreshes about once every 60 frames.
            m_time += Time.deltaTime;
            if (m_time >= m_fRefreshTime)
            {
                SetUi();
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();

            ToolsForUI.AddClickEvent(m_objDriverLeave, OnClickDriverLeave);
            ToolsForUI.AddClickEvent(m_objForceLeave, OnClickForceLeave);
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Clears the slot data so a reused panel starts as an empty seat.
            m_nSpriteId = 0;
            m_bIsDriver = false;
            m_aSprite = null;

            base.Release();
        }

        /// <summary>
        /// 点击司机下车
        /// </summary>
        /// <param name="go"></param>
        private void OnClickDriverLeave(GameObject go)
        {
            // Used only by the driver's slot, because only that slot shows this button.
            CGameMaster.Instance.MoudlePlay.LogicMount.ExitHourse();
        }

        /// <summary>
        /// 点击请离
        /// </summary>
        /// <param name="go"></param>
        private void OnClickForceLeave(GameObject go)
        {
            // The request is sent only when the slot holds a sprite id, and that id is passed as
            // the target.
            if (m_nSpriteId != 0)
            {
                CGameMaster.Instance.MoudlePlay.LogicMount.SendCPleaseLeaveMount2265(m_nSpriteId);
            }
        }
        #endregion
    }
}
