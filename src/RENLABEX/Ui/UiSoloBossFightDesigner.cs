/*
 * Runs the solo boss battle overlay: the boss name, a multi-bar health display and, once the exit
 * countdown starts, a countdown that replaces the health display. Health events from the solo boss
 * logic are scaled by the boss sprite's SOLDIER_COUNT value and split into equal bars using the
 * monster's blood_num. Each event sets the top bar, the bar beneath it, the percentage and the
 * remaining bar count at once. The same call stores target values that Update uses every frame to
 * drain a grey middle layer toward the real health, so a loss shows as a trailing bar. Init
 * subscribes to the logic events, and Release unsubscribes them and stops the countdown timer.
 */
using UnityEngine;
using System;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.UI;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 单人挑战Boss战斗界面 设置界面的Script.
    /// <para>  ==EntityPrefab的路径为：Source_Prefab/package_ui_activity/solo/solo_boss_fight.prefab ==</para>
    /// <para>Created by AutoMaker.exe, please don't modify it by yourself!</para>
    /// </summary>
    public class UiSoloBossFightDesigner : NGUIDesignerBase
    {
        #region serializeField

        /// <summary>
        /// Boss名字.
        /// </summary>
        [Tooltip("Boss名字")]
        [SerializeField]
        private UILabel m_uiBossName;

        /// <summary>
        /// Boss的血条进度.
        /// </summary>
        [Tooltip("Boss的血条进度")]
        [SerializeField]
        private UISprite m_uiBossHp;

        /// <summary>
        /// Boss的血条进度文本.
        /// </summary>
        [Tooltip("Boss的血条进度文本")]
        [SerializeField]
        private UILabel m_uiBossHpPercentage;

        /// <summary>
        /// This is the grey trailing layer that Update drains toward the current health after a
        /// hit.
        /// </summary>
        [Header("Boss中间层血条")]
        [SerializeField]
        public UISprite m_aHpBar02;

        /// <summary>
        /// Shows the color of the next bar down, and is hidden when one bar or fewer remain.
        /// </summary>
        [Header("Boss最底层血条")]
        [SerializeField]
        public UISprite m_aHpBar03;

        [Header("Boss剩余血条数量")]
        [SerializeField]
        public UILabel m_aHpBarResidueNum;

        /// <summary>
        /// Played when the number of remaining bars drops.
        /// </summary>
        [Header("Boss血条震动动画")]
        [SerializeField]
        public TweenScale m_aHpBarTween;

        /// <summary>
        /// 倒计时.
        /// </summary>
        [Tooltip("倒计时")]
        [SerializeField]
        private UILabel m_uiTimeDownLabel;

        /// <summary>
        /// 血条总挂点.
        /// </summary>
        [Tooltip("血条总挂点")]
        [SerializeField]
        private GameObject m_uiBloodObj;

        /// <summary>
        /// 倒计时挂点.
        /// </summary>
        [Tooltip("倒计时挂点")]
        [SerializeField]
        private GameObject m_uiTimeDownObj;

        #endregion

        /// <summary>
        /// UiLogic的引用.
        /// </summary>
        private UiSoloBossFightLogic m_iLogic;

        #region 自身变量

        private CSprite curSprite;

        /// <summary>
        /// 退出时间.
        /// </summary>
        private long exitTime;

        #endregion

        #region 继承类的逻辑

        /// <summary>
        /// These hold the health and bar number currently shown by the trailing layer. A value of
        /// -1 means they are not yet synchronized, and Update then copies the targets directly
        /// instead of animating.
        /// </summary>
        private int cachePipe = -1;
        private float cacheHp = -1;
        /// <summary>
        ///显示的目标血条
        /// </summary>
        private int targetPipeNum = -1;
        /// <summary>
        /// targetHpNum is the health inside the current bar, not the total health.
        /// </summary>
        private float targetHpNum = -1;
        /// <summary>
        /// This is the health per bar, set by each health update, and it is -1 before the first
        /// one.
        /// </summary>
        private float nBloodPerBar = -1;
        /// <summary>
        /// Built from the config on the first health update and kept afterwards.
        /// </summary>
        private Color[] colors;
        /// <summary>
        /// This is the bar count from the previous health update. It starts at 0, so the very first
        /// update never plays the shake.
        /// </summary>
        private int lastBloodBarNum = 0;
        /// <summary>
        /// Half-transparent grey used for the trailing layer.
        /// </summary>
        private Color colorHpBar02 = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            m_iLogic = UiLogic as UiSoloBossFightLogic;
            m_iLogic.MoudlePlay.LogicSoloBoss.RefreshBossHp += BossHpChange;
            m_iLogic.MoudlePlay.LogicSoloBoss.EventExitTimeDown += ExitTimeDown;

            // The health display starts visible and the countdown hidden, and ExitTimeDown swaps
            // them.
            CommonDesigner.SetObjectVisable(m_uiBloodObj, true);
            CommonDesigner.SetObjectVisable(m_uiTimeDownObj, false);

            base.Init();
        }

        /// <summary>
        /// 完全显示了.
        /// </summary>
        public override void ShowFinished()
        {
            InitUi();

            base.ShowFinished();
        }

        /// <summary>
        /// 释放回调.
        /// </summary>
        public override void Release()
        {
            m_iLogic.MoudlePlay.LogicSoloBoss.RefreshBossHp -= BossHpChange;
            m_iLogic.MoudlePlay.LogicSoloBoss.EventExitTimeDown -= ExitTimeDown;
            curSprite = null;
            exitTime = 0;
            // Stops the repeating countdown callback so it cannot fire after release.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        #endregion

        #region 逻辑
        void InitUi()
        {
            if (m_uiBossName != null)
            {
                MonsterData boss = m_iLogic.MoudlePlay.LogicSoloBoss.GetMonsterDataByMonsterId(m_iLogic.MoudlePlay.LogicSoloBoss.CurSelectBossId);
                if (null != boss)
                {
                    m_uiBossName.text = CTools.GetTextByStrID(boss.name_id);
                }
            }
            //Boss血量
            BossHpChange(m_iLogic.MoudlePlay.LogicSoloBoss.BossHp);
        }

        void BossHpChange(float hp)
        {
            if (null != m_iLogic.CurBossSprite)
            {
                // The incoming value is treated as a fraction of SOLDIER_COUNT, so 0.6 of 1000
                // becomes 600. Nothing is drawn while the logic has no current boss sprite.
                float curHp = hp * m_iLogic.CurBossSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.SOLDIER_COUNT];
                float maxHp = m_iLogic.CurBossSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.SOLDIER_COUNT];
                BossHpChange(curHp, maxHp);
            }
        }

        #region 挑战Boss限时防守战

        void ExitTimeDown(long _exitTime)
        {
            CommonDesigner.SetObjectVisable(m_uiBloodObj, false);
            CommonDesigner.SetObjectVisable(m_uiTimeDownObj, true);

            // exitTime is compared with CurServerTime multiplied by 1000, so it is held in that
            // unit.
            this.exitTime = _exitTime;

            // Refreshing once right away means the label does not wait a full interval for its
            // first text.
            RefreshTime(null);

            // This repeating callback is owned by this object. RefreshTime stops it itself when
            // time runs out, and Release stops it as well.
            TimeCallBack.BeginForNormalCallBack(this, 1, RefreshTime, TimeCallBack.E_Style.E_Style_Repeat);
        }

        void RefreshTime(System.Object iTarget)
        {
            int nTime = (int)(exitTime - CGameMaster.Instance.CurServerTime * 1000);
            // Once the deadline has passed, the label is cleared and every callback owned by this
            // object ends.
            if (nTime < 0)
            {
                nTime = 0;
                if (null != m_uiTimeDownLabel)
                {
                    m_uiTimeDownLabel.text = string.Empty;
                }
                TimeCallBack.StopAllSelf(this);
            }
            else
            {
                if (null != m_uiTimeDownLabel)
                {
                    // The remaining amount, in the same unit, is formatted by Get00_00TimeFormat
                    // and inserted into the localized template.
                    m_uiTimeDownLabel.text = CTools.GetTextByStrID(90201252, CTools.Get00_00TimeFormat(nTime));
                }
            }
        }

        #endregion

        void BossHpChange(float fCur, float fMax)
        {
            #region 根据配置表的颜色填充颜色列表

            // If the config has no colors, the method logs and returns without touching the
            // display. Because colors stays null, the next update tries again.
            if (colors == null)
            {
                if (null != GameConfigData.Get().BossBloodColourList &&
                    GameConfigData.Get().BossBloodColourList.Count > 0)
                {
                    int nTotalColor = GameConfigData.Get().BossBloodColourList.Count;
                    colors = new Color[nTotalColor];
                    for (int i = 0; i < nTotalColor; i++)
                    {
                        colors[i] = CTools.HexStringToColor(GameConfigData.Get().BossBloodColourList[i]);
                    }
                }
                else
                {
                    LiteCommon.BLog.E("GameConfigData blood_colour null!");
                    return;
                }
            }

            #endregion 根据配置表的颜色填充颜色列表end

            MonsterData boss = m_iLogic.MoudlePlay.LogicSoloBoss.GetMonsterDataByMonsterId(m_iLogic.MoudlePlay.LogicSoloBoss.CurSelectBossId);
            if (null != boss)
            {
                int nPipeTotal = boss.blood_num;


                //计算单血条总血量
                float bloodPerPipe = fMax / nPipeTotal;
                // This value is stored for Update, which drains and refills the trailing layer one
                // bar at a time. With fMax 1000 and blood_num 4, each bar holds 250. The bar count
                // computed next rounds up: 600 gives 3 bars, 500 gives exactly 2 and 0 gives 0.
                nBloodPerBar = bloodPerPipe;

                //当前血条数
                int curHpPipe =
                    fCur % bloodPerPipe > 0 ? (int)(fCur / bloodPerPipe + 1) : (int)(fCur / bloodPerPipe);

                #region boss 剩余血量按照百分比展示

                if (null != m_uiBossHpPercentage)
                {
                    // Shown with two decimals, so 600 of 1000 reads 60.00%.
                    m_uiBossHpPercentage.text = (fCur / fMax * 100).ToString("0.00") + "%";
                }

                #endregion

                #region 剩余血条数量

                if (null != m_aHpBarResidueNum)
                {
                    // The count shown is capped at blood_num.
                    m_aHpBarResidueNum.text = CTools.GetTextByStrID(90175258, curHpPipe > nPipeTotal ? nPipeTotal : curHpPipe);
                }

                #endregion


                // Bar k uses color (k - 1) modulo the color count, wrapping to the last color when
                // that is negative. With 3 colors, bars 1, 2 and 3 use indexes 0, 1 and 2, and bar
                // 4 uses 0 again. The next bar's color is the index before it, wrapping from 0 to
                // the last index.
                int nCurColorIndex = curHpPipe % colors.Length - 1 >= 0 ? curHpPipe % colors.Length - 1 : colors.Length - 1;
                int nNextColorIndex = nCurColorIndex - 1 >= 0 ? nCurColorIndex - 1 : colors.Length - 1;

                if (null != m_uiBossHp && fMax > 0)
                {
                    // The fill is the part of the current bar still left, so 600 health at 250 per
                    // bar gives 100 / 250 = 0.4.
                    float nFill = fCur % bloodPerPipe / bloodPerPipe;

                    // At full health the remainder is 0, so the fill is forced to 1 to show a full
                    // top bar.
                    if (CTools.GetEquals(fCur, fMax))
                    {
                        nFill = 1;
                    }

                    #region 设置Boss当前血条数

                    if (null != m_uiBossHp)
                    {
                        m_uiBossHp.transform.localScale = Vector3.one;
                        m_uiBossHp.fillAmount = nFill;
                        m_uiBossHp.color = colors[nCurColorIndex];
                    }

                    #endregion
                }

                // These targets feed Update. targetHpNum is the health within the current bar,
                // like the fill above but not divided by the bar size.
                targetPipeNum = curHpPipe;
                targetHpNum = fCur % bloodPerPipe;
                #region 设置Boss下一血条数

                if (null != m_aHpBar03 && curHpPipe > 1)
                {
                    ToolsForUI.FastSetActive(m_aHpBar03, true);
                    m_aHpBar03.color = colors[nNextColorIndex];
                }
                else
                {
                    ToolsForUI.FastSetActive(m_aHpBar03, false);
                }

                #endregion

                #region 如果减少了则播放血条属性动画

                // Runs after the display is set, and it records this update's bar count for
                // comparison with the next one.
                PlayBloodBarTween(curHpPipe, nPipeTotal);

                #endregion
            }
        }

        private void PlayBloodBarTween(int curBloodBarNum, int maxBloodBarNum)
        {
            // Shakes only when three things hold: the bar count went down since the last update,
            // the boss is below its full bar count, and the previous count was positive. The
            // current count is remembered in every case.
            if (lastBloodBarNum > curBloodBarNum && curBloodBarNum < maxBloodBarNum && lastBloodBarNum > 0)
            {
                if (null != m_aHpBarTween)
                {
                    m_aHpBarTween.ResetToBeginning();
                    m_aHpBarTween.PlayForward();
                }
            }

            lastBloodBarNum = curBloodBarNum;
        }
        #endregion

        /// <summary>
        /// Unity calls this every frame to move the trailing layer toward the targets set by
        /// BossHpChange.
        /// </summary>
        void Update()
        {
            bool isNeedShowHp = false;
            // While either cache is -1, the targets are copied at once, so the first real health
            // update lines the trailing layer up without an animation.
            if (CTools.GetEquals(cacheHp, -1f) || cachePipe == -1)
            {
                if (!CTools.GetEquals(cacheHp, targetHpNum))
                {
                    cacheHp = this.targetHpNum;
                    isNeedShowHp = true;
                }
                if (cachePipe != targetPipeNum)
                {
                    cachePipe = targetPipeNum;
                    isNeedShowHp = true;
                }
            }
            else if (!CTools.GetEquals(cacheHp, targetHpNum) || cachePipe != targetPipeNum)
            {
                // Each frame drains 5 percent of a bar, at least 1 and at most 9999. With 250 per
                // bar that is 12.5, so a full bar empties in about 20 frames.
                float reduceValue = nBloodPerBar * 0.05f;
                reduceValue = Mathf.Clamp(reduceValue, 1, 9999);
                float newCacheHp = cacheHp - reduceValue;
                // Healing, where the target is above the cache, takes the else branch and jumps
                // straight to the target.
                if (cacheHp > targetHpNum || cachePipe > targetPipeNum)
                {
                    //气泡减少，直接减到气泡最大值
                    if (cachePipe > this.targetPipeNum)
                    {
                        // When whole bars are lost, the delayed layer drains the rest of the
                        // current bar, then resets to a full bar as cachePipe steps down one,
                        // until it reaches the target bar and drains normally.
                        if (newCacheHp <= 0)
                        {
                            newCacheHp = this.nBloodPerBar;
                            cachePipe--;
                        }
                    }
                    else if (cachePipe == targetPipeNum)
                    {
                        // On the target bar the drain stops exactly at the target instead of going
                        // past it.
                        if (newCacheHp <= targetHpNum)
                        {
                            newCacheHp = targetHpNum;
                        }
                    }
                    cacheHp = newCacheHp;
                }
                else
                {
                    //气泡增加
                    cacheHp = this.targetHpNum;
                    cachePipe = this.targetPipeNum;
                }
                isNeedShowHp = true;
            }

            if (isNeedShowHp)
            {
                float curHp = cacheHp;
                // With no bars cached, the trailing layer is shown empty.
                if (cachePipe != 0)
                {
                    if (null != m_aHpBar02)
                    {
                        // The fill is the cached health over one bar, for example 137.5 / 250 =
                        // 0.55.
                        float fillAmount = curHp / this.nBloodPerBar;
                        m_aHpBar02.transform.localScale = Vector3.one;
                        m_aHpBar02.fillAmount = fillAmount;
                        m_aHpBar02.color = this.colorHpBar02;
                    }
                }
                else if (null != m_aHpBar02)
                {
                    m_aHpBar02.transform.localScale = Vector3.one;
                    m_aHpBar02.fillAmount = 0;
                    m_aHpBar02.color = this.colorHpBar02;
                }
            }
        }

    }
}
