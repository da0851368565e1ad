/*
 * Drives the in-battle panel of a union invasion. It shows a countdown to the invasion end, the
 * boss name and remaining blood, the inspire skill for the player's side with its cost, and a
 * ranking of unions by supplies. Init casts the logic and subscribes to the invade module's
 * boss-blood, skill and rank refresh events, plus the main window's little-map change event.
 * ShowFinished then fills the sections once through InitTheDesigner. Two timers keep text live:
 * m_timer ticks the invasion countdown every second and m_timerSkill updates the defender cooldown
 * mask every frame. Release stops both timers, unsubscribes and clears the rank items, so Init
 * must run before Release for the logic reference to exist.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 界面名字 : UiUnionInvadeFight
    /// 界面说明 : 公会入侵打斗界面设计器
    /// </summary>
    [BomberUiPanelEditor]
	public class UiUnionInvadeFightDesigner : NGUIDesignerBase 
    {	
        /// <summary>
        /// Filled by the repeating timer in SetTheTime; it is pinned to "00:00" once the end point
        /// passes or the battle info is gone.
        /// </summary>
        [UnityEngine.Header("入侵倒计时")]
		[SerializeField] UILabel theleftTime = null;


        #region//boss血量
        [UnityEngine.Header("boss名字")]
        [SerializeField] UILabel theMonsterName = null;


        [UnityEngine.Header("boss当前血量百分比")]
        [SerializeField] UILabel theMonsterBloodNum = null;

        [UnityEngine.Header("boss血量进度条")]
        [SerializeField] UISprite theMonsterBlood = null;


        #endregion


        #region//可以使用技能
        /// <summary>
        /// Root of the usable-skill button. Its click calls OnClickInvadeSkill, and while the
        /// defender skill cools down only its BoxCollider is disabled, so the object stays visible
        /// but ignores clicks.
        /// </summary>
        [UnityEngine.Header("可以鼓舞Obj")]
        [SerializeField] GameObject have_Encourage = null;

        [UnityEngine.Header("鼓舞Icon")]
        [SerializeField] UISprite m_uiInspireIcon = null;

        /// <summary>
        /// Its fillAmount shows the remaining fraction of the defender cooldown; it is hidden for
        /// attackers and when the skill is ready.
        /// </summary>
        [UnityEngine.Header("鼓舞Icon遮罩")]
        [SerializeField] UISprite m_uiInspireIconCover = null;

        [UnityEngine.Header("技能名字")]
        [SerializeField] UILabel m_uiInspireName = null;

        [UnityEngine.Header("消耗货币图片")]
        [SerializeField] UISprite theCostMoneyIcon = null;

		[UnityEngine.Header("鼓舞消耗货币值")]
		[SerializeField] UILabel theCostValue = null;


        [UnityEngine.Header("鼓舞描述")]
        [SerializeField] UILabel thePersonAddValue = null;
        #endregion

        #region//不可使用技能
        /// <summary>
        /// Always toggled opposite to have_Encourage in SetTheSkillValue, and shown once the skill
        /// info reports all uses spent.
        /// </summary>
        [UnityEngine.Header("不可鼓舞Obj")]
        [SerializeField] GameObject cannot_Encourage = null;

        #endregion


        #region//物资贡献排名

        /// <summary>
        /// Parent transform for the items created in RefreshUnionRank; Reposition lays them out
        /// after each change.
        /// </summary>
        [UnityEngine.Tooltip("物资对比排名挂点")]
        [SerializeField] UITable m_uiUnionRankTable = null;

        /// <summary>
        /// Hidden while the little-map change event reports true, see RefreshHideTipsbutton.
        /// </summary>
        [UnityEngine.Header("物资对比排名RootObj")]
        [SerializeField] UnityEngine.GameObject m_uiUnionRankObj = null;
        #endregion

		#region//刷新数据&&定时器
		/// <summary>
		/// Per-frame timer for the defender cooldown; it is stopped before each restart so that
		/// only one callback runs at a time.
		/// </summary>
		TimeCallBack.Timer m_timerSkill = new TimeCallBack.Timer();
		/// <summary>
		/// One-second repeating timer for the invasion countdown.
		/// </summary>
		TimeCallBack.Timer m_timer = new TimeCallBack.Timer();
		#endregion

        /// <summary>
        /// Typed view of UiLogic set in Init; every event subscription and battle-info lookup goes
        /// through it.
        /// </summary>
        UiUnionInvadeFightLogic m_iUiLogic;


        /// <summary>
        /// 组件初始化
        /// </summary>
        public override void Init()
        {
            // An explicit cast throws if UiLogic holds a different logic type, so this designer
            // only works paired with UiUnionInvadeFightLogic.
            m_iUiLogic = (UiUnionInvadeFightLogic)UiLogic;
            // Subscribing here, before ShowFinished, means refresh events raised before the first
            // fill still reach the handlers.
            InitTheEvent(true);
            base.Init();
        }

        /// <summary>
        /// 界面已显示.
        /// </summary>
        public override void ShowFinished()
        {
            InitTheDesigner();
            base.ShowFinished();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
			// Stopping the timers first keeps their callbacks from writing to labels while the
			// panel is torn down.
			TimeCallBack.StopAllSelf(m_timer);
			TimeCallBack.StopAllSelf(m_timerSkill);
			InitTheEvent(false);
            // Releases the supply-rank items so that a later show starts from an empty list.
            ToolsForUI.ClearPanelList(ref m_ltUnionMoneyRank, UiLogic);
            base.Release();
        }

        /// <summary>
        /// 得到数据
        /// </summary>
        /// <returns></returns>
        CUnionInvadeBattleInfo GetBattleInfo()
        {
            // Returns null before Init has set the logic; most callers check the result for null
            // before reading fields.
            if (m_iUiLogic != null)
            {
                // Read fresh on every call rather than cached, so each refresh sees the module's
                // current battle info.
                return m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.UnionInvadeBattleInfo;
            }
            return null;
        }


        #region//事件管理
        /// <summary>
        /// 鼓舞技能按钮点击事件
        /// </summary>
        /// <param name="go"></param>
		void OnClickInvadeSkill(GameObject go)
        {
            m_iUiLogic.OnClickInvadeSkill();
        }

        /// <summary>
        /// Pass true to subscribe and false to unsubscribe. The four event handlers must match in
        /// both branches, or a released panel keeps receiving events.
        /// </summary>
        void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                ToolsForUI.AddClickEvent(have_Encourage, OnClickInvadeSkill);
                //刷新boss血量
                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeBossBloodRefresh += SetTheBossHp;
                //刷新技能信息
                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeSkillRefresh += SetTheSkillValue;
                //截图模式
                m_iUiLogic.MoudlePlay.UIMainWnd.EventLittleMapTypeChange += RefreshHideTipsbutton;
                //物资排名刷新
                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeRankRefresh += RefreshUnionRank;
            }
            else
            {
                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeBossBloodRefresh -= SetTheBossHp;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeSkillRefresh -= SetTheSkillValue;
                m_iUiLogic.MoudlePlay.UIMainWnd.EventLittleMapTypeChange -= RefreshHideTipsbutton;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeRankRefresh -= RefreshUnionRank;
            }
        }

        #endregion

        #region//基础数据管理
        /// <summary>
        ///初始化UI
        /// </summary>
        void InitTheDesigner()
        {
            //boss名称
            if (GetBattleInfo() != null && GetBattleInfo().aBossInfo != null && GetBattleInfo().aBossInfo.BossData != null)
            {
                // The name is set only when the whole chain from battle info to boss data exists;
                // otherwise the label keeps whatever text it had.
                SetLabelText(theMonsterName, GetBattleInfo().aBossInfo.BossData.name);
            }
            //入侵倒计时
            SetTheTime();
            //技能数据
            InitSkillByInvadeSide();
            // The side-specific icon and name are set first. This call then applies the values
            // that change during battle, which the skill refresh event also updates later.
            SetTheSkillValue();
            //血量
            SetTheBossHp();
            //物资排名
            RefreshUnionRank();
            //截图模式
            RefreshHideTipsbutton(m_iUiLogic.MoudlePlay.UIDetialMap.IsShowing);
        }

        /// <summary>
        /// 根据攻防
        /// </summary>
        void InitSkillByInvadeSide()
        {
            // Picks the icon, cost currency and name IDs by side; a side other than the two
            // handled leaves all three at 0.
            E_UnionInvadeSide m_eUnionInvadeSide = GetBattleInfo().eUnionInvadeSide;
            int nIconID = 0; //技能Icon
            int costID = 0; //货币ICON
            int skillNameID = 0; //技能名字
            if (m_eUnionInvadeSide == E_UnionInvadeSide.E_ATTACKER)
            {
                nIconID = 91204204;
                // The cost currency comes from config rather than a fixed ID, and it is looked up
                // in the item table below to find its icon.
                costID = global::RENLABEX.Data.UnionInvadeConfigData.Get().attack_skill_cost_type;
                skillNameID = 90161492;
            }
            else if (m_eUnionInvadeSide == E_UnionInvadeSide.Defender)
            {
                nIconID = 91204203;
                costID = global::RENLABEX.Data.UnionInvadeConfigData.Get().defence_skill_cost_type;
                skillNameID = 90161493;
            }
            //技能图表&名字
            SetIcon(m_uiInspireIcon, nIconID);
            SetLabelText(m_uiInspireName, skillNameID);
            global::RENLABEX.Data.ItemBaseData costItem;
            // When the currency ID has no item entry, the cost icon is left unchanged.
            if (global::LiteExtra.AData<global::RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(costID, out costItem))
            {
                SetIcon(theCostMoneyIcon, costItem.icon.SourcePath);
            }
        }

        /// <summary>
        /// 技能数据
        /// </summary>
        void SetTheSkillValue()
        {
            // Runs at show time and on every skill refresh event, so it must be repeatable; the
            // defender branch restarts its timer instead of adding a second one.
            if (GetBattleInfo() != null && GetBattleInfo().aInvadeSkillInfo != null)
            {
                bool isAllUsed = GetBattleInfo().aInvadeSkillInfo.bIsAllUsed;
                //可以使用&&不能使用
                CTools.SetActive(have_Encourage, (!isAllUsed));
                // Example: bIsAllUsed true hides the usable button and shows the cannot-use
                // object.
                CTools.SetActive(cannot_Encourage, (isAllUsed));
                //消耗价格数值
                SetLabelText(theCostValue, GetBattleInfo().aInvadeSkillInfo.cCurrPrice.ToString());
                //遮罩与效果

				if (GetBattleInfo().eUnionInvadeSide == E_UnionInvadeSide.E_ATTACKER)
                {   //攻击方
                    // Attackers have no cooldown mask. Their description gets the use count times
                    // attack_skill_ratio; for example, 3 uses with a ratio of 5 passes 15 to the
                    // text.
                    if (m_uiInspireIconCover != null)
                    {   //遮罩关闭
                        CTools.SetActive(m_uiInspireIconCover.gameObject, false);
                    }
                    //技能效果描述
                    SetLabelText(thePersonAddValue, CTools.GetTextByStrID(90161392, GetBattleInfo().aInvadeSkillInfo.nCurrTime * global::RENLABEX.Data.UnionInvadeConfigData.Get().attack_skill_ratio));
                }
                else if (GetBattleInfo().eUnionInvadeSide == E_UnionInvadeSide.Defender)
                {   //防守方
                    // nSkillCd is an end point on the same clock as CTools.TickCount(), so a
                    // positive difference means the skill is still cooling down.
                    if (GetBattleInfo().aInvadeSkillInfo.nSkillCd - CTools.TickCount() > 0)
                    {   //CD中
                        // Stops any earlier cooldown timer so that repeated refreshes do not stack
                        // per-frame callbacks.
                        TimeCallBack.StopAllSelf(m_timerSkill);
                        TimeCallBack.BeginForTotalConsumeTimeCallBack(m_timerSkill, (a, b, f) =>
                        {
                            // If the battle info disappears mid-cooldown, the skill is shown as
                            // usable and the timer stops.
                            if (GetBattleInfo() == null)
                            {   //退出当前
                                DefendSkillCanUse();
                                return;
                            }
                            int leftTime = GetBattleInfo().aInvadeSkillInfo.nSkillCd - CTools.TickCount();
                            if (leftTime > 0)
                            {
                                // Remaining fraction of the cooldown: for example, a leftTime of
                                // 15000 with defence_skill_cd 30 gives 15000 / 1000 / 30 = 0.5.
                                float scale = leftTime / 1000f / global::RENLABEX.Data.UnionInvadeConfigData.Get().defence_skill_cd;
                                if (m_uiInspireIconCover != null)
                                {   //遮罩打开
                                    CTools.SetActive(m_uiInspireIconCover.gameObject, true);
                                    m_uiInspireIconCover.fillAmount = scale;
                                }
                                if (have_Encourage != null)
                                {   //按钮功能屏蔽，OBJ不屏蔽
                                    // Only the collider is disabled, which blocks clicks while the
                                    // button and its mask stay on screen.
                                    BoxCollider aBoxCollider = have_Encourage.GetComponent<BoxCollider>();
                                    if (aBoxCollider != null && aBoxCollider.enabled)
                                    {
                                        aBoxCollider.enabled = false;
                                    }
                                }
                                //技能效果描述
                                SetLabelText(thePersonAddValue, CTools.GetTextByStrID(90161391, CTools.Get00_00TimeFormat(leftTime)));
                            }
                            else
                            {
                                //技能可以使用
                                DefendSkillCanUse();
                            }
                        }, TimeCallBack.E_Style.E_Style_EveryFrame);
                    }
                    else
                    {
                        //技能可以使用
                        DefendSkillCanUse();
                    }
                }
            }
        }


        /// <summary>
        /// Ends the defender cooldown display: it stops the per-frame timer, writes the ready text,
        /// hides the mask and re-enables the button collider. It is reached when the cooldown is
        /// already over at refresh, when it runs out inside the timer, or when the battle info is
        /// gone.
        /// </summary>
        void DefendSkillCanUse()
        {
            TimeCallBack.StopAllSelf(m_timerSkill);
            SetLabelText(thePersonAddValue, 90161470);
            if (m_uiInspireIconCover != null)
            {   //遮罩关闭
                CTools.SetActive(m_uiInspireIconCover.gameObject, false);
            }
            if (have_Encourage != null)
            {   //按钮功能开启
                BoxCollider aBoxCollider = have_Encourage.GetComponent<BoxCollider>();
                if (aBoxCollider != null && !aBoxCollider.enabled)
                {
                    aBoxCollider.enabled = true;
                }
            }
        }

        /// <summary>
        /// 刷新血量
        /// </summary>
        void SetTheBossHp()
        {
			// BloodPercent is used directly as the bar fill amount and multiplied by 100 for the
			// label.
			if (GetBattleInfo() != null && GetBattleInfo().aBossInfo != null)
			{
				if (theMonsterBlood != null)
				{
					theMonsterBlood.fillAmount = GetBattleInfo().aBossInfo.BloodPercent;
				}
				// Rounds up, so any remaining blood shows at least 1%: 0.003 becomes 0.3 and then
				// 1%, while 0 shows 0%.
				string hpPercent = ((int)Mathf.Ceil(GetBattleInfo().aBossInfo.BloodPercent * 100f)) + "%";
				SetLabelText(theMonsterBloodNum, hpPercent); 
			}
        }

        /// <summary>
        /// 刷新左侧时间
        /// </summary>
        void SetTheTime()
        {
            // Stops the previous repeat timer so that calling SetTheTime again does not double the
            // ticks.
            TimeCallBack.StopAllSelf(m_timer);
            TimeCallBack.BeginForNormalCallBack(m_timer, 1f, (op) =>
            {
                if (GetBattleInfo() == null)
                {   //退出当前
                    TimeCallBack.StopAllSelf(m_timer);
                    SetLabelText(theleftTime, "00:00");
                    return;
                }
                // nInvadeEndPoint is on the CTools.TickCount() clock; the difference is the
                // remaining time handed to the 00:00 formatter.
                int leftTime = GetBattleInfo().nInvadeEndPoint - CTools.TickCount();
				if (leftTime > 0)
				{
					SetLabelText(theleftTime, CTools.Get00_00TimeFormat(leftTime)); 
					//最后数秒特效
					if (leftTime <= 10000 && leftTime > 1000 && m_iUiLogic.MoudlePlay.UICountDownLogic.IsShowing == false) //进入可以再触发1次.
					{
                            // Between 1000 and 10000 remaining, the effect opens whenever it is
                            // not already showing, so it can reopen if closed early. For example,
                            // 7500 remaining passes 7.5.
                            m_iUiLogic.MoudlePlay.UICountDownLogic.Open(leftTime / 1000f, E_CountDownType.E_AREAPRISON, 10, 0.7f, false);
					}
				}
				else
				{
					// Once the end point is reached, the timer stops itself and the label stays at
					// 00:00.
					TimeCallBack.StopAllSelf(m_timer);
					SetLabelText(theleftTime, "00:00");
				}
            }, TimeCallBack.E_Style.E_Style_Repeat);
        }
        #endregion

        #region//物资对比排名

        /// <summary>
        /// 有截图模式需要隐藏的
        /// </summary>
        /// <param name="key"></param>
        void RefreshHideTipsbutton(bool key)
        {
            // The rank root is hidden when key is true and shown otherwise.
            CommonDesigner.SetObjectVisable(m_uiUnionRankObj, !(key));
            //位置刷新
            if (m_uiUnionRankTable != null && (!key))
            {
                // The layout is redone only when the root becomes visible.
                m_uiUnionRankTable.Reposition();
            }
        }
        /// <summary>
        /// Rank items currently shown, in row order. They are created lazily in RefreshUnionRank
        /// and cleared in Release.
        /// </summary>
        List<UiUnionInvadeRankListItem> m_ltUnionMoneyRank;
        /// <summary>
        /// 刷新排名
        /// </summary>
        void RefreshUnionRank()
        {
            // A missing table, battle info or supply list empties the display instead of leaving
            // stale rows.
            if (m_uiUnionRankTable == null || GetBattleInfo() == null || GetBattleInfo().ltUnionMonoy == null)
            {   //清空列表
                global::ToolsForUI.ClearPanelList(ref m_ltUnionMoneyRank, this.UiLogic);
                return;
            }
            // Example: with 2 existing items and 4 rows, rows 0 and 1 reuse items and rows 2 and 3
            // load new ones; with 5 items and 3 rows, items 3 and 4 are removed below.
            List<CUnionInvadeRankInfo> aData = GetBattleInfo().ltUnionMonoy;
            if (m_ltUnionMoneyRank == null)
            {
                m_ltUnionMoneyRank = new List<UiUnionInvadeRankListItem>();
            }
            UiUnionInvadeRankListItem aPanel = null;
            for (int i = 0; i < aData.Count; i++)
            {
                // Items are created only when there are more rows than items and are reused after
                // that. Surplus items from a longer earlier list are removed after this loop.
                if (i >= m_ltUnionMoneyRank.Count)
                {	//需要加Item
                    GameObject aObj = UiLogic.AddPanelWithPathAndLoacalData(
						"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/MainFightWindow_SuppliesModel.prefab",
					m_uiUnionRankTable.transform);
                    // A failed load stops the loop, so later rows are not shown. The item count
                    // then stays below aData.Count, and the trimming loop removes nothing.
                    if (aObj == null)
                    {
                        break;
                    }
                    aPanel = aObj.GetComponent<UiUnionInvadeRankListItem>();
                    if (aPanel == null)
                    {
                        // An object without the item component is removed at once, so it does not
                        // stay under the table untracked.
                        UiLogic.RemovePanel(aObj);
                        break;
                    }
                    m_ltUnionMoneyRank.Add(aPanel);
                }
                else
                {	//显示列表中的
                    aPanel = m_ltUnionMoneyRank[i];
                }
                aPanel.SetData(aData[i], true);
                // Row 0 gets a background ID different from that of every other row.
                if (i == 0)
                {   //第一名
                    aPanel.SetBgIcon(91204256);
                }
                else
                {
                    aPanel.SetBgIcon(91204255);
                }
            }
            // Walks backwards so that RemoveAt does not shift indices still to be visited.
            for (int j = m_ltUnionMoneyRank.Count - 1; j >= aData.Count; j--)
            {   //移除多余的Item
                m_ltUnionMoneyRank[j].Release();
                UiLogic.RemovePanel(m_ltUnionMoneyRank[j].gameObject);
                m_ltUnionMoneyRank.RemoveAt(j);
            }
            // Lays the rows out again after items are added, rebound or removed.
            m_uiUnionRankTable.Reposition();
        }

        #endregion
    }
}
