/*
 * Shows one field boss entry. SetData fills the icon, name, level text, health or status text and
 * spawn area from a BossData. It also keeps the entry's highlight in step with the boss currently
 * selected in LogicFieldBoss. Init takes the owning logic as UiFieldBossLogic and makes a button
 * click select this entry's boss. SetData subscribes to the selection-change event, and Release
 * unsubscribes.
 */
using UnityEngine;

using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    /// <summary>
    /// Ui field boss panel.
    /// </summary>
    public class UiFieldBossPanel : NGUIPanelBase
    {
        /// <summary>
        /// The ui boss icon.
        /// </summary>
        /// <remarks>
        /// BOSS头像挂点
        /// </remarks>
        [SerializeField]
        [UnityEngine.Header("头像")]
        private UISprite m_uiBossIcon;

        /// <summary>
        /// The ui boss name.
        /// </summary>
        /// <remarks>
        /// BOSS名字挂点
        /// </remarks>
        [SerializeField]
        [UnityEngine.Header("名字")]
        private UILabel m_uiBossName;

        /// <summary>
        /// The ui boss level.
        /// </summary>
        /// <remarks>
        /// BOSS等级挂点
        /// </remarks>
        [SerializeField]
        [UnityEngine.Header("等级")]
        private UILabel m_uiBossLV;

        /// <summary>
        /// The ui boss blood.
        /// </summary>
        /// <remarks>
        /// BOSS血量挂点
        /// </remarks>
        [SerializeField]
        [UnityEngine.Header("血量")]
        private UILabel m_uiBossBlood;

        /// <summary>
        /// The ui boss area.
        /// </summary>
        [SerializeField]
        [UnityEngine.Header("刷新地区")]
        private UILabel m_uiBossArea;

        /// <summary>
        /// The ui button down sprite.
        /// </summary>
        /// <remarks>
        /// 按下去显示的背景挂点
        /// </remarks>
        [SerializeField]
        [UnityEngine.Header("点击显示")]
        private GameObject m_uiButtonDownSprite;

        /// <summary>
        /// The ui recommend.
        /// </summary>
        /// <remarks>
        /// 推荐挂点
        /// </remarks>
        [SerializeField]
        [UnityEngine.Header("推荐")]
        private GameObject m_uiRecommend;

        /// <summary>
        /// The ui button.
        /// </summary>
        /// <remarks>
        /// 点击按钮
        /// </remarks>
        [SerializeField]
        [UnityEngine.Header("点击挂点")]
        private GameObject m_uiButton;

        /// <summary>
        /// The a boss data.
        /// </summary>
        /// <remarks>
        /// BOSS数值集合
        /// </remarks>
        private BossData m_aBossData;

        /// <summary>
        /// The a field boss logic.
        /// </summary>
        /// <remarks>
        /// 悬赏BOSS逻辑
        /// </remarks>
        private UiFieldBossLogic m_aFieldBossLogic;

        #region Inherit Node

        /// <summary>
        /// Init this instance.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // A logic of another type makes the cast throw. A null logic leaves the field null,
            // and ButtonDown then does nothing.
            this.m_aFieldBossLogic = (UiFieldBossLogic)this.UiLogic;

            if (this.m_uiButton != null)
            {
                UIEventListener.Get(this.m_uiButton).onClick = ButtonDown;
            }
        }

        /// <summary>
        /// Buttons the down.
        /// </summary>
        private void ButtonDown(GameObject go)
        {
            if (this.m_aBossData != null && this.m_aFieldBossLogic != null)
            {
                // Writes the shared SelectedBoss, the same value UpDataSelectedID compares against
                // to decide the highlight.
                this.m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.SelectedBoss = this.m_aBossData;
            }
        }

        #endregion


        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="aBossData">A boss data.</param>
        public void SetData(BossData aBossData, bool Dataindex)
        {
            // Without the field boss record nothing is shown or subscribed, and any earlier data
            // stays in place.
            if (aBossData == null || aBossData.aFieldBossData == null)
            {
                return;
            }

            if (this.m_uiRecommend != null)
            {
                // The bool only toggles the recommend marker.
                this.m_uiRecommend.SetActive(Dataindex);
            }

            this.m_aBossData = aBossData;
            if (m_uiBossIcon != null)
            {
                SetIcon(m_uiBossIcon, aBossData.aFieldBossData.boss_icon);
            }

            MonsterData monster = aBossData.aFieldBossData.bossMonster;
            if (null != monster)
            {
                if (m_uiBossName != null)
                {
                    m_uiBossName.text = monster.name;
                }

                if (this.m_uiBossLV != null)
                {
                    // Levels up to 30 show nLevel * 2 with one text template; higher levels show
                    // (nLevel - 30) * 7 with another. Level 25 shows 50, and level 32 shows 14.
                    if (monster.nLevel <= 30)
                    {
                        m_uiBossLV.text = CTools.GetTextByStrID(90098421, (monster.nLevel * 2).ToString());
                    }
                    else
                    {
                        m_uiBossLV.text = CTools.GetTextByStrID(90098422, ((monster.nLevel - 30) * 7).ToString());
                    }
                }

                // When the boss level minus the configured fieldboss_level exceeds the field boss
                // server level, a fixed message replaces the health display.
                if (monster.nLevel - GameConfigData.Get().fieldboss_level > (this.m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.m_SeverLevel))
                {
                    this.m_uiBossBlood.text = CTools.GetTextByStrID(90160972);
                }
                else
                {
                    if (this.m_uiBossBlood != null)
                    {
                        this.m_uiBossBlood.text = string.Empty;
                        if (aBossData.BossBlood != 0)
                        {
                            // Health ratio example: 300 of 1000 gives 0.3, which is below 0.4 and
                            // takes the first branch. The percentage is then appended with "#0",
                            // giving 30%.
                            float fBossBlood = (float)aBossData.BossBlood / (float)aBossData.BossMaxBlood;
                            if (fBossBlood < 0.4f)
                            {
                                this.m_uiBossBlood.text = CTools.GetTextByStrID(90098420) + "[fe4366]";
                            }
                            else
                            {
                                this.m_uiBossBlood.text += CTools.GetTextByStrID(90098420) + "[62bbff]";
                            }

                            this.m_uiBossBlood.text += (fBossBlood * 100.0f).ToString("#0") + "%";
                        }
                        else
                        {
                            // Zero health shows a separate message instead of a percentage.
                            this.m_uiBossBlood.text = "[fe4366]" + CTools.GetTextByStrID(90098418);
                        }
                    }
                }
            }

            if (this.m_uiBossArea != null)
            {
                WorldData world = null;
                // The area label changes only when the boss scene exists in the WorldData table;
                // otherwise it keeps its earlier text.
                if (AData<WorldData>.Dict.ContainsKey(aBossData.aFieldBossData.boss_scene))
                {
                    world = AData<WorldData>.Dict[aBossData.aFieldBossData.boss_scene];
                }

                if (null != world)
                {
                    this.m_uiBossArea.text = world.name;
                }
            }

            // Removing before adding keeps a single subscription even when SetData runs again for
            // a reused entry. Delegates built from the same instance method compare equal, so the
            // removal finds the earlier one.
            this.m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.EventUpDataSelectedID -= new CLogicFieldBoss.DelegateUpDataSelectedID(this.UpDataSelectedID);
            this.m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.EventUpDataSelectedID += new CLogicFieldBoss.DelegateUpDataSelectedID(this.UpDataSelectedID);
            this.UpDataSelectedID();
        }

        /// <summary>
        /// Ups the data selected I.
        /// </summary>
        private void UpDataSelectedID()
        {
            if (this.m_uiButtonDownSprite == null)
            {
                return;
            }

            // The highlight is on only while the selected boss's ID equals this entry's boss ID.
            if (this.m_aFieldBossLogic != null && this.m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.SelectedBoss.ID == this.m_aBossData.ID)
            {
                this.m_uiButtonDownSprite.SetActive(true);
            }
            else
            {
                this.m_uiButtonDownSprite.SetActive(false);
            }
        }

        /// <summary>
        /// Ends the use.
        /// </summary>
        public override void Release()
        {
            // Drops the subscription added in SetData before the base cleanup runs.
            this.m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.EventUpDataSelectedID -= new CLogicFieldBoss.DelegateUpDataSelectedID(this.UpDataSelectedID);
            base.Release();
        }
    }
}
