/*
 * Shows the two union names, their kill counts and a countdown for the dragon vein battle. It
 * reads everything from the battle info reached through the pre-battle state logic. The labels are
 * swapped by IsSelfAttack, so the first label of each pair shows the attacking side. SetUp fills
 * all labels. From STAGE_BATTLE_EXTRA2 on, it starts a one-second repeating RefreshDragonCD keyed
 * to this panel; otherwise it shows a fixed end time.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiDragonVeinVsInfoPanel : NGUIPanelBase
    {
        #region [  序列化  ]
        [SerializeField, Tooltip("进攻方工会名")]
        UILabel m_uiLabelOur;

        [SerializeField, Tooltip("防守方工会名")]
        UILabel m_uiLabelEnemy;

        [SerializeField, Tooltip("进攻方工会杀人数")]
        UILabel m_uiLabelOurKillNum;

        [SerializeField, Tooltip("防守方工会杀人数")]
        UILabel m_uiLabelEnemyKillNum;

        [SerializeField, Tooltip("倒计时")]
        UILabel m_uiLabelCountDown;
        #endregion

        #region [  成员变量  ]
        UiDragonVeinPreBattleStateLogic m_iUiLogic = null;
        /// <summary>
        /// This returns null until Init has found the logic, and every caller in this panel guards
        /// on that.
        /// </summary>
        public CDragonVeinInfoBattle DragonVeinBattleInfo
        {
            get
            {
                if (null == m_iUiLogic)
                    return null;

                return m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo;
            }
        }
        /// <summary>
        /// With no battle info, the player's side is treated as not attacking.
        /// </summary>
        bool IsSelfAttack { get { return null == DragonVeinBattleInfo ? false : DragonVeinBattleInfo.AttackState == E_AttackStateType.Attack; } }//是否为进攻方
        #endregion

        #region [  成员方法  ]

        public override void Init()
        {
            base.Init();
            m_iUiLogic = this.UiLogic as UiDragonVeinPreBattleStateLogic;
        }

        public override void Release()
        {
            //如果使用这个通用的刷新方法的话，必须在释放的时候停止这些链
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        public void SetUp()
        {
            if (DragonVeinBattleInfo == null)
                return;

            //刷新工会杀人数
            SetUnionKillNumLabels();

            //刷新工会名
            string strUnionOurName = CTools.GetTextByStrID(90162527, new object[] { DragonVeinBattleInfo.OwnerUnionName });
            string strUnionEnemyName = CTools.GetTextByStrID(90162528, new object[] { DragonVeinBattleInfo.EnemyUnionName });

            if (m_uiLabelOur != null)
            {
                // For example, when the player's union is not the attacker, this label gets the
                // enemy union's name and m_uiLabelEnemy gets the player's.
                m_uiLabelOur.text = IsSelfAttack ? strUnionOurName : strUnionEnemyName;
            }
            if (m_uiLabelEnemy != null)
            {
                m_uiLabelEnemy.text = !IsSelfAttack ? strUnionOurName : strUnionEnemyName;
            }

            // Clearing the timers first keeps repeated SetUp calls from stacking several repeating
            // refreshes.
            TimeCallBack.StopAllSelf(this);

            if (DragonVeinBattleInfo.Stage >= E_DragonVeinBattleStage.STAGE_BATTLE_EXTRA2)
            {
                // It is called once right away, so the label is filled before the first one-second
                // tick.
                RefreshDragonCD(this);
                TimeCallBack.BeginForNormalCallBack(this, 1f, RefreshDragonCD, TimeCallBack.E_Style.E_Style_Repeat);
            }
            else if (m_uiLabelCountDown != null)
            {
                m_uiLabelCountDown.text = CTools.Get00_00TimeFormatBySeconds(DragonVeinBattleInfo.BattleEndTime);
            }
        }

        //刷新龙脉最后十分钟的时间显示
        private void RefreshDragonCD(object obj)
        {
            if (m_uiLabelCountDown == null)
                return;

            // The remaining time is the logic's end time minus the current tick count.
            int CDTime = m_iUiLogic.EndTime - CTools.TickCount();
            if (CDTime > 0)
            {
                m_uiLabelCountDown.text = CTools.Get00_00TimeFormat(CDTime);

                // This uses a window rather than an exact value, since the repeating refresh may
                // never land exactly on 30000. For example, 30500 triggers the warning and 31000
                // does not. Several ticks inside the window can fire it again.
                if (CDTime > 29000 && CDTime < 31000)
                {
                    m_iUiLogic.SetDragonVeinCD(E_DragonVeinWarningCDType.DVWCT_BorderEnded);
                }
            }
            else
            {
                // Once time runs out, this stops the repeat and pins the label at zero.
                TimeCallBack.StopAllSelf(this);
                m_uiLabelCountDown.text = "00:00";
            }
        }


        /// <summary>
        /// 设置行会杀人数
        /// </summary>
        public void SetUnionKillNumLabels()
        {
            if(DragonVeinBattleInfo==null)
                return;

            if (m_uiLabelOurKillNum != null)
            {
                // This uses the same swap as the union names: the label takes the owner's kills
                // when the player attacks, and the enemy's otherwise.
                m_uiLabelOurKillNum.text = IsSelfAttack ? DragonVeinBattleInfo.DragonVeinPointsRankInfo.OwnerKillsCount.ToString() : DragonVeinBattleInfo.DragonVeinPointsRankInfo.EnemyKillsCount.ToString();
            }
            if (m_uiLabelEnemyKillNum != null)
            {
                m_uiLabelEnemyKillNum.text = !IsSelfAttack ? DragonVeinBattleInfo.DragonVeinPointsRankInfo.OwnerKillsCount.ToString() : DragonVeinBattleInfo.DragonVeinPointsRankInfo.EnemyKillsCount.ToString();   
            }
        }
        #endregion
    }
}
