/*
 * Shows the training view for the BingYong selected in UiBingYongDetailsLogic: level and grade
 * labels, a property list, the cost items for the next step, skill info, use status and red
 * points. On stage enter the tweeners play forward and a coroutine waits for the first tweener's
 * delay plus duration, then fills every section from LtBingYongInfos at CurrSelectItemIdx.
 * m_nShowTrainToken is incremented on enter, leave and release, so a coroutine started earlier
 * exits after its wait instead of drawing. Button clicks forward to the logic, which calls back
 * the public On... methods to refresh parts of the view. ShowBingYongTrainInfo stores
 * m_bFullLevel, which the cost list and red points read, so it must run before them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon.Coroutine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// The tween helpers DoReset, DoPlayForward and DoPlayReverse used here are not defined in this
    /// class, and the panel is driven through the stage callbacks it overrides.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiBingYongTrainPanel : UiBingYongBase
    {
        [Header("兵佣")]
        [SerializeField]
        [Tooltip("培养Root")]
        private GameObject m_objTrainRoot = null;
        [SerializeField]
        [Header("兵佣培养Tween")]
        private TweenPosition m_uiTween = null;
        [SerializeField]
        [Header("兵佣阶级")]
        private UILabel m_uiBingYongGrade = null;
        [SerializeField]
        [Header("兵佣等级")]
        private UILabel m_uiBingYongLevel = null;
        [SerializeField]
        [Tooltip("属性UITable")]
        public UITable m_tableProperty = null;
        [SerializeField]
        [Tooltip("属性ScrollView")]
        public UIScrollView m_UiScrollView = null;
        [SerializeField]
        [Tooltip("消耗UITable")]
        public UITable m_tableConsume = null;
        [SerializeField]
        [Header("返回按钮")]
        private GameObject m_uiBackBtn = null;
        [SerializeField]
        [Header("升级按钮")]
        private GameObject m_uiLvUpBtn = null;
        [SerializeField]
        [Header("进阶按钮")]
        private GameObject m_uiGradeBtn = null;
        [SerializeField]
        [Header("升级按钮红点")]
        private GameObject m_uiLvUpRedPointObj = null;
        [SerializeField]
        [Header("进阶按钮红点")]
        private GameObject m_uiGradeRedPointObj = null;
        [SerializeField]
        [Header("装备红点")]
        private GameObject m_uiEquipObj = null;
        [SerializeField]
        [Tooltip("可升级显示节点")]
        private GameObject m_objCanUpgradeRoot = null;
        [SerializeField]
        [Tooltip("培养达到最高级")]
        private GameObject m_objMaxRoot = null;
        [SerializeField]
        [Tooltip("升级进阶成功特效")]
        public UiEffectLoadPanel m_iEffectSucc = null;
        [SerializeField]
        [Tooltip("升级进阶成功特效2")]
        public UiEffectLoadPanel m_iEffectSucc2 = null;

        [SerializeField]
        [Header("星盘开启提示(1阶后开启)")]
        private UILabel m_lblOpenChartTip = null;

        [SerializeField]
        [Header("技能挂点")]
        private GameObject m_uiSkillObj = null;
        [SerializeField]
        [Header("技能名字")]
        private UILabel m_uiSkillName = null;
        [SerializeField]
        [Header("使用状态")]
        private GameObject m_uiSkillStaus = null;
        [SerializeField]
        [Header("技能描述")]
        private UILabel m_uiSkillDes = null;
        [SerializeField]
        [Header("技能状态文字")]
        private UILabel m_uiSkillStausLabel = null;
        [SerializeField]
        [Header("使用兵佣按钮")]
        private GameObject m_uiSkillBtn = null;
        [SerializeField]
        [Header("技能激活特效")]
        private GameObject m_uiSkillEffect = null;
        [SerializeField]
        [Header("使用技能特效")]
        private UiEffectLoadPanel m_uiUseSkillEffect = null;
        [SerializeField]
        [Tooltip("兵佣列表Tween组")]
        private UITweener[] m_arrTweenerList = null;

        [SerializeField]
        [Header("装备激活特效")]
        private UiEffectLoadPanel m_uiEquipffect = null;

        /// <summary>
        /// Set by ShowBingYongTrainInfo from CheckBingYongMaxLevel; LoadConsumeItemList and
        /// ReSetRedPoint read this stored value, so it only reflects the selected BingYong after
        /// ShowBingYongTrainInfo has run.
        /// </summary>
        private bool m_bFullLevel;
        /// <summary>
        /// Generation counter for ShowTrainPanel. Example: enter sets it to 1 and the coroutine
        /// captures 1; leave sets it to 2 before the wait ends; the coroutine wakes, sees 1 != 2
        /// and stops.
        /// </summary>
        private int m_nShowTrainToken = 0;

        /// <summary>
        /// Set in Init by casting UiLogic and cleared in Release; the Show methods dereference it
        /// without a check, so they need Init to have run.
        /// </summary>
        private UiBingYongDetailsLogic m_iLogic = null;
        /// <summary>
        /// Rebuilt on each refresh: ClearPanelList releases the old item panels through the logic
        /// before AddPanelList creates new ones.
        /// </summary>
        private List<UiBingYongPropertyItemPanel> m_ltPropertyItemPanel = null;
        private List<UiCommonSmallItemPanel> m_ltConsumeItemPanel = null;

        public override void Init()
        {
            base.Init();

            if (this.UiLogic != null)
            {
                // This is a direct cast, so a UiLogic of another type throws here instead of
                // leaving m_iLogic null.
                m_iLogic = (UiBingYongDetailsLogic)this.UiLogic;

                // Each effect panel gets the logic before Init and starts hidden; the success
                // effects are shown by OnUpdateBingYongLevelAndGradeResult and the equip effect by
                // ShowBackBtn.
                if (m_iEffectSucc != null)
                {
                    m_iEffectSucc.UiLogic = m_iLogic;
                    m_iEffectSucc.Init();
                    m_iEffectSucc.SetActive(false);
                }

                if (m_iEffectSucc2 != null)
                {
                    m_iEffectSucc2.UiLogic = m_iLogic;
                    m_iEffectSucc2.Init();
                    m_iEffectSucc2.SetActive(false);
                }

                if (m_uiUseSkillEffect != null)
                {
                    m_uiUseSkillEffect.UiLogic = m_iLogic;
                    m_uiUseSkillEffect.Init();
                    m_uiUseSkillEffect.SetActive(false);
                }

                // The equip effect also has its GameObject deactivated, and ShowTrainPanel repeats
                // this setup before each refresh.
                if (m_uiEquipffect != null)
                {
                    m_uiEquipffect.gameObject.SetActive(false);
                    m_uiEquipffect.UiLogic = m_iLogic;
                    m_uiEquipffect.Init();
                    m_uiEquipffect.SetActive(false);
                }

            }
            // The skill root starts hidden; ShowSkillInfo turns it on once data is drawn.
            CTools.SetActive(m_lblOpenChartTip.gameObject, false);
            SetSkillActive(false);

            // Handlers only forward to m_iLogic; results come back through
            // OnUpdateBingYongLevelAndGradeResult, OnChangeBingYongUseStatus and the other public
            // callbacks.
            ToolsForUI.AddClickEvent(m_uiBackBtn, OnClickBack);
            ToolsForUI.AddClickEvent(m_uiLvUpBtn, OnClickLevelUp);
            ToolsForUI.AddClickEvent(m_uiGradeBtn, OnClickGrade);
            ToolsForUI.AddClickEvent(m_uiSkillBtn, OnClickUseBingYong);
        }

        public override void Release()
        {
            if (m_iEffectSucc != null)
            {
                m_iEffectSucc.SetActive(false);
                m_iEffectSucc.Release();
            }

            if (m_iEffectSucc2 != null)
            {
                m_iEffectSucc2.SetActive(false);
                m_iEffectSucc2.Release();
            }

            if (m_uiUseSkillEffect != null)
            {
                m_uiUseSkillEffect.SetActive(false);
                m_uiUseSkillEffect.Release();
            }
            if (m_uiEquipffect != null)
            {
                m_uiEquipffect.SetActive(false);
                m_uiEquipffect.Release();
            }


            // Panel lists are released through the logic that created them, so this happens before
            // m_iLogic is set to null.
            if (m_iLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltPropertyItemPanel, m_iLogic);
                ToolsForUI.ClearPanelList(ref m_ltConsumeItemPanel, m_iLogic);
                m_iLogic = null;
            }
            // Makes any ShowTrainPanel still waiting exit; with m_iLogic now null its second check
            // would also stop it.
            m_nShowTrainToken++;
            DoReset(m_arrTweenerList);
            base.Release();    
        }

        public override void OnChangedUiStageBefore(E_BingYongUIStage eUiStage)
        {
            // Tweeners go back to their start before the stage changes, so the next DoPlayForward
            // plays from the beginning.
            DoReset(m_arrTweenerList);
        }

        public override void OnChangedUiStageEnter(E_BingYongUIStage eUiStage)
        {
            DoPlayForward(m_arrTweenerList);
            // Incremented before the coroutine starts, so the new run captures the new value and
            // any run still pending is dropped.
            m_nShowTrainToken++;
            // Started through CoroutineManager instead of this component; whether it still draws
            // is decided by the token and m_iLogic checks inside ShowTrainPanel.
            CoroutineManager.Instance.StartCoroutine(ShowTrainPanel(eUiStage));
        }

        public override void OnChangedUiStageLeave(E_BingYongUIStage eUiStage)
        {
            // Drops a pending ShowTrainPanel so nothing is drawn after leaving, then plays the
            // tweeners back and hides the skill root.
            m_nShowTrainToken++;
            DoPlayReverse(m_arrTweenerList);
            SetSkillActive(false);
        }

        /// <summary>
        /// Fills the level and grade labels, stores m_bFullLevel, chooses which action button is
        /// offered, then rebuilds the property and cost lists.
        /// </summary>
        void ShowBingYongTrainInfo()
        {
            // A null entry returns before anything is drawn, leaving the previous labels, buttons
            // and m_bFullLevel as they were.
            BingYongMainInfo info = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx];
            if (info == null)
            {
                return;
            }
            bool bCanGrade = info.BingYongCanGrade();
            if (m_uiBingYongLevel != null)
            {
                // Both branches use text ID 90162168 with a level argument; without level data
                // that argument is 0.
                m_uiBingYongLevel.text = info.CurBingYongLevelData == null ? CTools.GetTextByStrID(90162168, 0) : CTools.GetTextByStrID(90162168, info.CurBingYongLevelData.by_lvl_text);
            }

            if (m_uiBingYongGrade != null)
            {
                // Without level data a fixed text ID is shown; otherwise by_grade is itself used
                // as the text ID.
                m_uiBingYongGrade.text = info.CurBingYongLevelData == null ? CTools.GetTextByStrID(99110000) : CTools.GetTextByStrID(info.CurBingYongLevelData.by_grade);
            }

            m_bFullLevel = m_iLogic.MoudlePlay.LogicBingYong.CheckBingYongMaxLevel(info.BingYongId);
            // Exactly one of the three shows: can grade and not full shows the grade button,
            // cannot grade and not full shows level-up, and full shows only the max root whatever
            // bCanGrade is.
            ToolsForUI.FastSetActive(m_uiLvUpBtn, !bCanGrade && !m_bFullLevel);
            ToolsForUI.FastSetActive(m_uiGradeBtn, bCanGrade && !m_bFullLevel);
            ToolsForUI.FastSetActive(m_objMaxRoot, m_bFullLevel);
            LoadPropertyList(info.CurBingYongBaseData, info.CurBingYongLevelData);
            LoadConsumeItemList(info.CurBingYongLevelData);
        }

        void ShowSkillInfo()
        {
            // Runs before the null check, so the skill root is visible even when there is no info.
            SetSkillActive(true);
            BingYongMainInfo info = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx];
            if (info == null)
            {
                return;
            }
            string strActiveMsg = info.ActiveLevelStr();
            if (m_uiSkillName != null)
            {
                m_uiSkillName.text = CTools.GetTextByStrID(info.CurBingYongBaseData.skill_name);
            }
            if (m_uiSkillStausLabel!=null)
            {
                m_uiSkillStausLabel.text = strActiveMsg;
            }
            if (m_uiSkillDes != null)
            {
                BingYongLevelData bingYongLevelData;
                int nCurBingYongId = info.BingYongLevelId;
                // The description is looked up by BingYongLevelId; when no level data exists for
                // it the description label keeps its previous text.
                if (BingYongLevelData.Dict.TryGetValue(nCurBingYongId, out bingYongLevelData))
                {
                    var env = new ExpressionEnv();
                    // The variable caster.captainskilllevel is bound to that level's by_grade,
                    // then the localized skill_description is evaluated with it, passing 1 as the
                    // second argument.
                    env.SetupVarible("caster.captainskilllevel", bingYongLevelData.by_grade);
                    m_uiSkillDes.text = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(info.CurBingYongBaseData.skill_description), 1, env);
                }
            }
        }

        void ShowBingYongStatus()
        {
            BingYongMainInfo info = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx];
            if (info==null)
            {
                return;
            }
            // The use button needs an active skill and a status other than Use, while the status
            // marker needs Use, so the two never show together.
            ToolsForUI.FastSetActive(m_uiSkillBtn, info.ActiveSkill() && (info.CurBingYongStaus != BingYongStaus.Use));
            ToolsForUI.FastSetActive(m_uiSkillStaus,info.CurBingYongStaus == BingYongStaus.Use);
        }

        /// <summary>
        /// Returns without clearing the old rows when either data is null.
        /// </summary>
        void LoadPropertyList(BingYongBaseData bingYongBaseData, BingYongLevelData bingYongLevelData)
        {
            if (bingYongLevelData == null)
            {
                return;
            }
            if (bingYongBaseData == null)
            {
                return;
            }

            List<IdAndIntValue> allProp = null;

            if (m_tableProperty != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltPropertyItemPanel, m_iLogic);
                // With no by_attribute only the base attributes are listed; otherwise GetMergeList
                // combines the level's and the base attributes into allProp.
                if (bingYongLevelData.by_attribute==null)
                {
                    allProp = bingYongBaseData.basic_attributes;
                }
                else
                {
                    allProp = m_iLogic.MoudlePlay.LogicBingYong.GetMergeList(bingYongLevelData.by_attribute, bingYongBaseData.basic_attributes);
                }
                // deltaArr[i] pairs with allProp[i] and starts at 0, the value a row keeps when no
                // lower-level entry matches.
                int[] deltaArr = new int[allProp.Count];
                //计算差值
                for (int i = 0; i < deltaArr.Length - 1; i++)
                {
                    deltaArr[i] = 0;
                }
                // down_id of 0, a missing entry or one without by_attribute leaves every entry 0.
                // Otherwise each allProp id takes the nValue of the same nID in the down entry's
                // merged list, the last match winning. Example: allProp [(5,120),(7,30)] and down
                // list [(5,100)] give deltaArr [100,0].
                int downId = bingYongLevelData.down_id;
                BingYongLevelData downBingYongLevelData = null;
                if (downId != 0 && BingYongLevelData.Dict.TryGetValue(downId, out downBingYongLevelData) && downBingYongLevelData.by_attribute != null)
                {
                    List<IdAndIntValue> downProp = m_iLogic.MoudlePlay.LogicBingYong.GetMergeList(downBingYongLevelData.by_attribute, bingYongBaseData.basic_attributes);
                    for (int i = 0; i < allProp.Count; i++)
                    {
                        for (int j = 0; j < downProp.Count; j++)
                        {
                            if (allProp[i].nID == downProp[j].nID)
                            {
                                deltaArr[i] = downProp[j].nValue;
                            }
                        }
                    }
                }

                //添加属性列表
                if (allProp != null && allProp.Count > 0)
                {
                    int nCount = allProp.Count;
                    ToolsForUI.AddPanelList(ref m_ltPropertyItemPanel, m_iLogic, nCount, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_PropertyModel.prefab", m_tableProperty.transform, delegate (UiBingYongPropertyItemPanel item, int idx)
                    {
                        item.UiLogic = m_iLogic;
                        item.Init();
                        item.SetPropAndNextPropItem(allProp[idx], deltaArr[idx]);
                    });
                }
            }

            m_tableProperty.Reposition();
            if (m_UiScrollView != null)
            {
                m_UiScrollView.ResetPosition();//爆表控件要求，防止排序异常
            }
        }

        void LoadConsumeItemList(BingYongLevelData bingYongLevelData)
        {
            // Hidden while m_bFullLevel, so the value stored by ShowBingYongTrainInfo decides
            // whether costs appear at all.
            CTools.SetActive(m_tableConsume.gameObject, !m_bFullLevel);
            if (m_tableConsume != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltConsumeItemPanel, m_iLogic);

                if (!m_bFullLevel && bingYongLevelData != null && bingYongLevelData.CostItemNeed != null && bingYongLevelData.CostItemNeed.Length > 0)
                {
                    int nMaxCount = bingYongLevelData.CostItemNeed.Length;

                    ToolsForUI.AddPanelList(ref m_ltConsumeItemPanel, m_iLogic, nMaxCount, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", m_tableConsume.transform,
                        delegate (UiCommonSmallItemPanel item, int idx)
                        {
                            ItemNeed itemNeed = bingYongLevelData.CostItemNeed[idx];
                            // A null cost entry leaves that item panel without logic or data.
                            if (itemNeed == null)
                            {
                                return;
                            }
                            item.UiLogic = m_iLogic;
                            ItemBaseData itemData = null;
                            // An unknown item ID leaves itemData null, and it is passed to
                            // SetItemData as is.
                            ItemBaseData.Dict.TryGetValue(itemNeed.nItemDataID, out itemData);
                            item.SetItemData(itemData, itemNeed.nNumber);
                        });
                }

                m_tableConsume.Reposition();
            }
        }

        IEnumerator ShowTrainPanel(E_BingYongUIStage eUiStage)
        {
            // The wait time comes from the first tweener, so with no tweeners the panel is never
            // filled by this path.
            if (m_arrTweenerList == null || m_arrTweenerList.Length == 0)
            {
                yield break;
            }
            int nToken = m_nShowTrainToken;
            // Only the first tweener is timed: delay 0.2 s and duration 0.3 s give a 0.5 s wait,
            // whatever the other tweeners' timings are.
            float nWait = m_arrTweenerList[0].delay + m_arrTweenerList[0].duration;
            yield return new WaitForSeconds(nWait);
            // A changed token means an enter, leave or release happened during the wait; a null
            // m_iLogic means the panel was released.
            if (nToken != m_nShowTrainToken || m_iLogic == null)
            {
                yield break;
            }

            // The equip effect is hidden again on every refresh, so ShowBackBtn below decides anew
            // whether it shows.
            if (m_uiEquipffect != null)
            {
                m_uiEquipffect.UiLogic = m_iLogic;
                m_uiEquipffect.Init();
                m_uiEquipffect.SetActive(false);
                m_uiEquipffect.gameObject.SetActive(false);
            }
            
            // Comes first because ReSetRedPoint reads the m_bFullLevel it sets.
            ShowBingYongTrainInfo();
            ReSetRedPoint();
            ShowSkillInfo();
            ShowBackBtn();
            ShowBingYongStatus();
        }

        /// <summary>
        /// Called after a level-up or grade-up result: redraws labels, lists, skill, back button
        /// and red points, then shows the first success effect, plus the second only when bAdvance
        /// is true.
        /// </summary>
        public void OnUpdateBingYongLevelAndGradeResult(int bingYongId, bool bAdvance)
        {
            ShowBingYongTrainInfo();
            ShowSkillInfo();
            ShowBackBtn();
            ReSetRedPoint();
            if (m_iEffectSucc != null)
            {
                m_iEffectSucc.SetActive(true);
            }
            if (bAdvance)
            {
                if (m_iEffectSucc2 != null)
                {
                    m_iEffectSucc2.SetActive(true);
                }
            }
        }

        public void OnChangeBingYongUseStatus()
        {
            ShowBingYongStatus();
        }

        public void OnUseSkill()
        {
            ShowSkillInfo();
        }

        public void OnChangeBingYongRedPoint()
        {
            ReSetRedPoint();
        }

        public void ShowBackBtn()
        {
            BingYongMainInfo info = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx];
            if (info==null)
            {
                return;
            }

            // Shown only once the current level ID, compared as a plain integer, has reached
            // GetLockEquipLevelId for this BingYong.
            CTools.SetActive(m_uiBackBtn, info.BingYongLevelId >= m_iLogic.MoudlePlay.LogicBingYong.GetLockEquipLevelId(info));

            // Only turns the equip effect on; hiding it is left to Init and ShowTrainPanel.
            if (info.ActiveBingYong())
            {
                m_uiEquipffect.SetActive(true);
            }

            ShowBingYongStatus();
        }

        public void SetSkillActive(bool bActive)
        {
            CTools.SetActive(m_uiSkillObj, bActive);
        }

        /// <summary>
        /// If CanLevelUpOrGrade is true the dot goes on the same button ShowBingYongTrainInfo made
        /// visible, and at full level neither inner branch runs, so both dots keep their previous
        /// state; otherwise both dots are off.
        /// </summary>
        void ReSetRedPoint()
        {
            BingYongMainInfo info = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx];
            int nCurBingYongId = info.BingYongId;
            bool bCanGrade = info.BingYongCanGrade();
            if (m_iLogic.MoudlePlay.LogicBingYong.CanLevelUpOrGrade(nCurBingYongId))//满足升级或者进阶条件
            {
                if (!bCanGrade && !m_bFullLevel)
                {
                    CTools.SetActive(m_uiLvUpRedPointObj, true);
                    CTools.SetActive(m_uiGradeRedPointObj, false);
                }
                if (bCanGrade && !m_bFullLevel)
                {
                    CTools.SetActive(m_uiLvUpRedPointObj, false);
                    CTools.SetActive(m_uiGradeRedPointObj, true);
                }
            }
            else
            {
                CTools.SetActive(m_uiLvUpRedPointObj, false);
                CTools.SetActive(m_uiGradeRedPointObj, false);
            }
            // The equip dot shows if this BingYong can change equipment or if CanCombineEquip,
            // which takes no BingYong ID, is true.
            CommonDesigner.SetObjectVisable(m_uiEquipObj, m_iLogic.MoudlePlay.LogicBingYong.CanChangeEquip(nCurBingYongId)
            || m_iLogic.MoudlePlay.LogicBingYong.CanCombineEquip()
            );
        }

        /// <summary>
        /// Resets the tweeners and hides the skill root, then switching to the List stage triggers
        /// the stage callbacks.
        /// </summary>
        public void OnClickBack(GameObject go)
        {
            if (m_iLogic != null)
            {
                DoReset(m_arrTweenerList);
                SetSkillActive(false);
                m_iLogic.ChangeUiStage(E_BingYongUIStage.List);
            }
        }

        public void OnClickLevelUp(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.BingYongLevelUp();
            }
        }

        public void OnClickGrade(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.BingYongGradeUp();
            }
        }

        public void OnClickUseBingYong(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.UseBingYong();
            }
        }   
    }
}
