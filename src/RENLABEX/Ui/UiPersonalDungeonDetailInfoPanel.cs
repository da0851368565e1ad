/*
 * Shows the personal-dungeon boss avatar with its current and total HP. The panel redraws whenever
 * the personal-dungeon logic raises EventBossPropertyUpdate, and also each time it is shown. SetUI
 * hides the data root first and reveals it only when dungeon info exists and GetBossPropertyState
 * returns true.
 */
using UnityEngine;

using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

/// <summary>
/// 个人地宫血量信息
/// </summary>
namespace RENLABEX.Ui
{
    public class UiPersonalDungeonDetailInfoPanel : UiMainWndLeftSubPanel
    {
        #region UI Content
        [SerializeField]
        [Header("数据挂点")]
        private GameObject m_RootGo;

        [SerializeField]
        [Header("BOSS头像")]
        private UITexture m_uiTextureBossIcon;

        [SerializeField]
        [Header("Boss当前血量")]
        private UILabel m_uiLabelCurBossHp;
        [SerializeField]
        [Header("Boss全部血量")]
        private UILabel m_uiLabelAllBossHp;

        #endregion
        #region System API
        /// <summary>
        /// The handler is attached after base.Init, which sets up the m_logic used here. Removing
        /// it first keeps a single subscription.
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_logic.MoudlePlay.LogicPersonalDungeon.EventBossPropertyUpdate -= SetUI;
            m_logic.MoudlePlay.LogicPersonalDungeon.EventBossPropertyUpdate += SetUI;
        }

        /// <summary>
        /// The panel is hidden before the handler is detached.
        /// </summary>
        public override void Release()
        {
            Hide();
            m_logic.MoudlePlay.LogicPersonalDungeon.EventBossPropertyUpdate -= SetUI;

            base.Release();
        }
        #endregion
        #region PrivateFunction
        public override void Show()
        {
            base.Show();

            SetUI();
        }
     
        private void SetUI()
        {
            // Hiding first means that either early return below leaves the root hidden rather than
            // showing stale boss values.
            CTools.SetObjActive(m_RootGo, false);

            if (null == m_logic.MoudlePlay.LogicPersonalDungeon.PersonalDungeonInfo)
                return;

            if (false == m_logic.MoudlePlay.LogicPersonalDungeon.GetBossPropertyState())
                return;

            CTools.SetObjActive(m_RootGo, true);
            
            // The avatar is only replaced when the boss id exists in the NPC table. Otherwise the
            // previous texture stays.
            if (AData<NpcData>.Dict.ContainsKey(m_logic.MoudlePlay.LogicPersonalDungeon.GetBossId()))
            {
                short nUIAvatar = AData<NpcData>.Dict[m_logic.MoudlePlay.LogicPersonalDungeon.GetBossId()].UIAvatar;
                SetTexture(m_uiTextureBossIcon, nUIAvatar, false);
            }

            if (null != m_uiLabelCurBossHp)
                m_uiLabelCurBossHp.text = m_logic.MoudlePlay.LogicPersonalDungeon.GetBossCurHp().ToString();

            if (null != m_uiLabelAllBossHp)
                m_uiLabelAllBossHp.text = m_logic.MoudlePlay.LogicPersonalDungeon.GetBossAllHp().ToString();
        }

        #endregion
    }
}
