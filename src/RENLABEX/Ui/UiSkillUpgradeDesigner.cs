/*
 * Runs the skill-upgrade screen. Init builds the normal and job skill icons, puts the job skill
 * list in display order, wires the buttons and subscribes to game events. ShowFinished then picks
 * a default skill. Choosing a skill goes through OnClickSkill into Setup, which fills the current
 * and next level text, cost and requirement labels and badges, and ends in RefreshSlotPositionInfo
 * for the emblem tab. Icons are paired with skill lists by index, so the order set in Init decides
 * which skill each icon shows and which badge it carries. Release undoes the subscriptions so the
 * next open can run Init again.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Screen designer for the skill-upgrade window: builds the normal and job skill icons, shows
    /// the selected skill's current and next level, upgrade cost and requirements, and drives the
    /// emblem slot panel. It holds no game state of its own; the selected skill lives in
    /// m_iLogic.CurSkill and the selected emblem slot in currentArmSlotInfo.
    /// </summary>
    public class UiSkillUpgradeDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Parent table for the three normal-attack icons that Init creates; Init removes its
        /// children from the previous open before adding new ones.
        /// </summary>
        [SerializeField]
        [Header("普攻挂点")]
        private UITable m_uiNormalSkillTable;
        /// <summary>
        /// Parent table for the job skill icons. If it is unassigned, m_arrJobSkills stays null,
        /// and SetSkillEffect indexes that array without a null check.
        /// </summary>
        [SerializeField]
        [Header("技能挂点")]
        private UITable m_uiJobSkillTable;
        /// <summary>
        /// Parent transform under which OnConfigureButtonFalse creates the loadout prefab on first
        /// use.
        /// </summary>
        [SerializeField]
        [Header("技能技能配置挂点")]
        private GameObject m_uiSetSkillSetOBJ;
        /// <summary>
        /// Selection marker. OnClickSkill moves it onto the clicked icon and reparents it there;
        /// the other selection paths only copy the icon's position.
        /// </summary>
        [SerializeField]
        [Header("技能选择按钮")]
        private GameObject m_uiSelect;
        [SerializeField]
        [Header("普攻前面那个图标")]
        private RenlabexUISprite m_uiNormalIcon;

        /// <summary>
        /// Created in Init with exactly three entries. Entry i is bound to the mechanism's
        /// NormalSkillList[i], and an entry stays null when its prefab failed to load or lacked a
        /// UiSkillIcon.
        /// </summary>
        private UiSkillIcon[] m_arrNormalSkills;
        /// <summary>
        /// Sized in Init to the number of job skills that have level data for their current level.
        /// Entry i is bound to JobSkillList[i] after Init has reordered that list.
        /// </summary>
        private UiSkillIcon[] m_arrJobSkills;
        private UiSkillCoatOfArms m_aSkillCoatOfArms;

        [SerializeField]
        private UITable m_uiTableDetial;
        [SerializeField]
        private UIScrollView m_uiScrollViewDetial;
        [SerializeField]
        private UITable m_uiTableSkillProp;
        [SerializeField]
        private UILabel m_uiLabelCastCost;
        [SerializeField]
        private UILabel m_uiLabelHurtType;
        [SerializeField]
        private UILabel m_uiLabelCoolTime;
        [SerializeField]
        private UILabel m_uiLabelMultipleHurt;
        [SerializeField]
        private GameObject m_objCurLevel;
        [SerializeField]
        private GameObject m_objNextLevel;
        [SerializeField]
        private UILabel m_uiLabelName;
        [SerializeField]
        private UILabel m_uiLabelNameNext;
        [SerializeField]
        private UILabel m_uiLabelCurLevel;
        [SerializeField]
        private UILabel m_uiLabelNextLevel;
        [SerializeField]
        private UILabel m_uiLabelDesc;
        [SerializeField]
        private UILabel m_uiLabelDescNext;
        [SerializeField]
        private UITable m_uiTableFightProp;

        [SerializeField]
        private GameObject m_objUpgrade;
        [SerializeField]
        private UILabel m_uiLabelNextNeed;
        [SerializeField]
        private UiCommonSmallItemPanel m_aSmallItemPane;
        [SerializeField]
        private UILabel m_uiLabelCoinNeed;
        [SerializeField]
        private GameObject m_objMask;
        [SerializeField]
        private UiSetSkill m_uiSetSkill;
        [SerializeField]
        private GameObject m_uiConfigureButton;

        [SerializeField, Tooltip("技能描述")]
        private GameObject m_uiDetail;
        [SerializeField, Tooltip("技能升级")]
        private GameObject m_uiLevelUp;
        [SerializeField, Tooltip("黑背景")]
        private GameObject m_uiBlackBG;
        [SerializeField, Tooltip("满级隐藏")]
        private GameObject m_uiManJiObj;
        [SerializeField, Tooltip("没满级隐藏")]
        private GameObject m_uiMeiManJiObj;
        [SerializeField, Tooltip("一键升级按钮")]
        private GameObject m_uiAkeyUpgrade;

        [SerializeField, Header("技能描述"), Tooltip("技能升级切换")]
        private UIToggle m_uiSkillUp;
        [SerializeField, Tooltip("纹章镶嵌切换")]
        private UIToggle m_uiWenzhangUp;
        /// <summary>
        /// Slot panels placed in the scene. RefreshSlotPositionInfo binds them to the current
        /// skill's slots only when this count equals the skill's slot count.
        /// </summary>
        [SerializeField, Tooltip("中间所有纹章槽的信息")]
        private List<UiArmSlotPanel> m_ltArmSlots = new List<UiArmSlotPanel>();
        [SerializeField, Tooltip("技能纹章属性说明挂点")]
        private UILabel m_uiCoatOfArmsAttributesLabel;
        [SerializeField, Tooltip("纹章替换按钮")]
        private GameObject m_uiArmChangeBtn;
        [SerializeField, Tooltip("纹章升级按钮")]
        private GameObject m_uiArmUpgradeBtn;
        [SerializeField, Tooltip("纹章融合按钮")]
        private GameObject m_uiArmFuseBtn;
        [SerializeField, Tooltip("材料消耗数据图标挂点")]
        private UISprite m_uiLabelArmCoinNeedIcon;
        [SerializeField, Tooltip("材料消耗数据挂点")]
        private UILabel m_uiLabelArmCoinNeed;
        [SerializeField, Tooltip("技能图标")]
        private UISprite m_uiSkillSprite;
        [SerializeField, Tooltip("纹章Root")]
        private GameObject m_uiArmRoot;
        [SerializeField, Tooltip("技能Root")]
        private GameObject m_uiSkillRoot;
        [SerializeField, Tooltip("技能和纹章toggleRoot")]
        private GameObject m_uiToggleRoot;
        [SerializeField,Tooltip("当前使用第几套技能")]
        private UILabel m_labSkillPlan;

        /// <summary>
        /// Badge on the upgrade button. SetUpSkillRed sets it and the skill-upgrade toggle badge
        /// with the same GetSkillRedPoint result.
        /// </summary>
        private UiCommonRedPointPanel m_aRedPointPanel;
        private UiCommonRedPointPanel m_aRedPointSkillUp;
        /// <summary>
        /// Badge on the one-click upgrade button. It is lit when any normal or job skill passes
        /// GetSkillRedPoint.
        /// </summary>
        private UiCommonRedPointPanel m_aRedPointAkeyUpgrade;

        private UiSkillUpgradeLogic m_iLogic;

        /// <summary>
        /// Badge on the emblem toggle, driven by SetUpSkillArmRed for the skill being shown.
        /// </summary>
        private UiCommonRedPointPanel m_aArmSlotRedPoint;
        /// <summary>
        /// Badges on the emblem change and level-up buttons. They copy the m_bChange and m_bLevelUp
        /// flags of the selected slot.
        /// </summary>
        private UiCommonRedPointPanel m_aArmChangeRedPoint;
        private UiCommonRedPointPanel m_aArmLevelUpRedPoint;
        /// <summary>
        /// Selected emblem slot. It is null until RefreshSlotPositionInfo picks the first unlocked
        /// slot or the player clicks one. OnClickSkill clears it when a different skill is chosen,
        /// and Release clears it on close.
        /// </summary>
        private CSkillArmSlotPositionInfo currentArmSlotInfo;
        public CSkillArmSlotPositionInfo CurrentArmSlotInfo
        {
            get
            {
                return currentArmSlotInfo;
            }
        }

        /// <summary>
        /// Set only by the UiSkillIcon overload of OnClickSkill, so a default selection made
        /// through SetOneNormalSkill leaves it unchanged. CoinNumChanged and UpDateBagData act on
        /// this icon's skill, which may differ from CurSkill.
        /// </summary>
        private UiSkillIcon m_CurSkillIcon;

        /// <summary>
        /// Fight-effect panels for the shown skill. Setup and Release empty the list through
        /// ToolsForUI.ClearPanelList, and OnReleaseOne releases each panel.
        /// </summary>
        private List<UiFightEffectPanel> m_ltFightEffect;

        /// <summary>
        /// Rebuilds the icon arrays on every open. Icons from an earlier open are removed first so
        /// repeated opens do not stack duplicate prefabs under the tables. Every event subscribed
        /// here has a matching unsubscribe in Release; add new subscriptions to both places.
        /// </summary>
        public override void Init()
        {
            // The base Init runs first because the line below reads UiLogic to get the upgrade
            // logic.
            base.Init();
            //获取逻辑APP
            m_iLogic = UiLogic as UiSkillUpgradeLogic;
            //如果逻辑拿的到的话，那么开始填充数据内容显示
            if (m_iLogic != null)
            {
                /* 释放资源，每个新功能在此释放都必个把资源在这释放干净 */
                if (m_arrNormalSkills != null)
                    for (int i = 0; i < m_arrNormalSkills.Length; ++i)
                    {
                        // Icons from the previous open are handed back to the logic by their
                        // GameObject. Null entries left by failed loads are skipped.
                        if (m_arrNormalSkills[i] != null)
                            m_iLogic.RemovePanel(m_arrNormalSkills[i].gameObject);
                    }
                if (m_arrJobSkills != null)
                    for (int i = 0; i < m_arrJobSkills.Length; ++i)
                    {
                        if (m_arrJobSkills[i] != null)
                            m_iLogic.RemovePanel(m_arrJobSkills[i].gameObject);
                    }
                // Both arrays are nulled before rebuilding. If a table reference is missing, its
                // array stays null and the null-checked loops in SetupSkillIcon and elsewhere skip
                // it.
                m_arrNormalSkills = null;
                m_arrJobSkills = null;

                if (m_uiNormalSkillTable != null)
                {
                    // The normal-attack row always gets exactly three icon slots, however many
                    // normal skills exist; SetupSkillIcon stops filling at the shorter of the two
                    // lengths.
                    m_arrNormalSkills = new UiSkillIcon[3];
                    for (int i = 0; i < 3; ++i)
                    {
                        // Each prefab is created under the table's transform. The scale is then
                        // forced to one so the icon keeps its prefab size inside the table.
                        GameObject aNormalSkills = m_iLogic.AddPanelWithPath(UiSkillUpgradeLogic.const_strNormalSkillModel, m_uiNormalSkillTable.transform);
                        if (aNormalSkills != null)
                        {
                            aNormalSkills.transform.localScale = Vector3.one;
                            UiSkillIcon aSkillIcon = aNormalSkills.GetComponent<UiSkillIcon>();
                            if (aSkillIcon != null)
                                m_arrNormalSkills[i] = aSkillIcon;
                        }
                    }

                    // Lays out the freshly added children of the table.
                    m_uiNormalSkillTable.Reposition();
                }
                if (m_uiJobSkillTable != null)
                {
                    // The icon counts and order come from the world Self's skill mechanism.
                    // SetupSkillIcon, SkillCanUpToSetUp and RefreshAllSkillRedPoint read the same
                    // lists by index.
                    CSelfSkillMechanism SelfMechanism = m_iLogic.MoudelPlay.World.Self.MechSkill as CSelfSkillMechanism;
                    // Job skills whose current level has no SkillLevelData row are not given an
                    // icon. The row key is id * 1000 + level, so skill 2005 at level 3 looks up
                    // 2005003. Because the list is not filtered, only the count is reduced, icons
                    // are assigned by index, and a skill without data still takes a place in the
                    // list.
                    int jobNum = SelfMechanism.JobSkillList.Count;
                    for (int i = 0; i < SelfMechanism.JobSkillList.Count; ++i)
                    {
                        if (!SkillLevelData.Dict.ContainsKey(SelfMechanism.JobSkillList[i].nID * 1000 + SelfMechanism.JobSkillList[i].nLevel))
                            jobNum--;
                    }
                    m_arrJobSkills = new UiSkillIcon[jobNum];  
                    // Sorts the shared JobSkillList in place by id. This changes the order that
                    // other readers of SelfMechanism.JobSkillList see, and SetupSkillIcon and
                    // RefreshAllSkillRedPoint later pair icons with this list by index, so the
                    // ordering here decides which skill each icon shows.
                    SelfMechanism.JobSkillList.Sort((a, b) => { return a.nID.CompareTo(b.nID); });

                    // datas refers to the same list object as JobSkillList, not a copy, so the
                    // moves below reorder the mechanism's list directly.
                    List<CSkillBase> datas = SelfMechanism.JobSkillList;

                    // When there are more job skills than CGuildSkillWindow.skillLisCount, the
                    // last one (index jobNum - 1) is moved to the front. That first position then
                    // counts as fixed, and the strengthen-skill pass below starts after it.
                    if (jobNum > CGuildSkillWindow.skillLisCount)
                    {
                        // Example with jobNum 6 and skillLisCount 5: datas[5] moves to index 0 and
                        // the former indices 0 to 4 become 1 to 5. When some skills were skipped
                        // for missing level data, index jobNum - 1 is not the list's last element.
                        CSkillBase tempSkillInfo = datas[jobNum - 1];
                        datas.RemoveAt((jobNum - 1));
                        datas.Insert(0, tempSkillInfo);
                    }
                    // Both dictionary lookups must succeed, and CurrTurnJobGrade must be a valid
                    // index into transferNodeRole. Otherwise the list keeps the id order from the
                    // sort, plus the optional front move.
                    RoleBase tempData;
                    RoletransferData tempTDate;
                    // The job's transfer node for the current turn grade lists the "strengthen"
                    // skills. Each one found is moved up, in order, right behind the fixed
                    // positions. lockCount both marks where the next one goes and is where the
                    // scan starts, so items already moved forward are not moved again.
                    if (RoleBase.Dict.TryGetValue(CGameMaster.Instance.MoudlePlay.RoleInfo.JobID, out tempData)
                        && RoletransferData.Dict.TryGetValue(tempData.transferNodeRole[
                        CGameMaster.Instance.MoudlePlay.RoleInfo.CurrTurnJobGrade], out tempTDate)){
                        // Example with no fixed front slot: ids [101,102,103,104] and
                        // strengthenSkills {103}. At i = 2, skill 103 moves to index 0, the list
                        // becomes [103,101,102,104], lockCount becomes 1, and the scan continues
                        // at i = 3.
                        int lockCount = 0;
                        if (jobNum > CGuildSkillWindow.skillLisCount)
                        {
                            lockCount = 1;
                        }
                        // After RemoveAt(i) and Insert(lockCount), the element that was at i
                        // shifts right. The loop still moves on to i + 1, which is correct only
                        // because insertion always happens at or before i.
                        for (int i = lockCount; i < datas.Count; ++i)
                        {
                            // The inner foreach only tests whether datas[i] is a strengthen skill.
                            // The break stops after the first match, so each position is moved at
                            // most once.
                            foreach (int element in tempTDate.strengthenSkills)
                            {
                                if (datas[i].nID == element)
                                {
                                    CSkillBase tempSkillInfo = datas[i];
                                    datas.RemoveAt(i);
                                    datas.Insert(lockCount, tempSkillInfo);
                                    ++lockCount;
                                    break;
                                }
                            }

                        }
                    }
                    // Creates exactly jobNum icons. When some skills were skipped for lacking
                    // level data, the last skills in the sorted list get no icon.
                    for (int i = 0; i < jobNum; ++i)
                    {
                        // An icon slot stays null when loading or GetComponent fails. The
                        // null-checked loops in SetupSkillIcon, SetSkillEffect and
                        // SetSkillPosition skip it.
                        GameObject aJobSkill = m_iLogic.AddPanelWithPath(UiSkillUpgradeLogic.const_strJobSkillModel, m_uiJobSkillTable.transform);
                        if (aJobSkill != null)
                        {
                            aJobSkill.transform.localScale = Vector3.one;
                            UiSkillIcon aSkillIcon = aJobSkill.GetComponent<UiSkillIcon>();
                            if (aSkillIcon != null)
                                m_arrJobSkills[i] = aSkillIcon;
                        }
                    }

                    // Lays out the job icons once all of them exist.
                    m_uiJobSkillTable.Reposition();
                }
            }

            // All red-point badges start hidden and are set later by ShowFinished and the refresh
            // events.
            if (m_objUpgrade != null)
            {
                // OnClickUpgrade requests an upgrade of CurSkill.
                ToolsForUI.AddClickEvent(m_objUpgrade, OnClickUpgrade);
                m_aRedPointPanel = m_objUpgrade.GetComponent<UiCommonRedPointPanel>();
                if (m_aRedPointPanel != null)
                    m_aRedPointPanel.RedPointStateChange(false);
            }
            if (m_uiAkeyUpgrade != null)
            {
                // Assigning onClick with = replaces any handler already on that listener instead
                // of adding one, so repeated opens do not stack click handlers.
                UIEventListener.Get(m_uiAkeyUpgrade).onClick = AkeyUpgrade;
                m_aRedPointAkeyUpgrade = m_uiAkeyUpgrade.GetComponent<UiCommonRedPointPanel>();
                if (m_aRedPointAkeyUpgrade != null)
                    m_aRedPointAkeyUpgrade.RedPointStateChange(false);
            }
            //绑定事件
            if (m_uiConfigureButton != null)
            {
                // The configure button opens the loadout panel, creating it the first time.
                ToolsForUI.AddClickEvent(m_uiConfigureButton, OnConfigureButtonFalse);
            }
            //unity内部的一些猜疑初始化
            if (m_aSmallItemPane != null)
            {
                // The small item panel shares this screen's logic and is initialized here, before
                // Setup first feeds it a requirement item.
                m_aSmallItemPane.UiLogic = UiLogic;
                m_aSmallItemPane.Init();
                m_aSmallItemPane.AddClickEvent(m_iLogic.MoudelPlay, m_iLogic);
            }
            //监听是否纹章背包打开关闭
            if (m_iLogic != null)
            {
                // Assigned rather than added, so this screen becomes the logic's only handler for
                // emblem bag show changes.
                m_iLogic.EventArmBagShowChange = OnArmBagShowChange;
            }
            if (m_objMask != null)
            {
                // The mask starts hidden on every open.
                m_objMask.SetActive(false);
            }
            //设置技能初始化
            SetupNormalSkillIcon();
            SetupSkillIcon();
            //tableToUIScrollView
            if (m_uiTableSkillProp != null)
            {
                // Size changes in either inner table re-lay out the outer detail table through
                // OnReposition. Release removes both handlers.
                m_uiTableSkillProp.onReposition += OnReposition;
            }
            if (m_uiTableFightProp != null)
            {
                m_uiTableFightProp.onReposition += OnReposition;
            }
            if (m_uiSkillUp != null)
            {
                // The skill-upgrade tab starts selected. Setting value does not run SkillUpButton;
                // the roots keep their scene state until a click or a normal-skill selection.
                UIEventListener.Get(m_uiSkillUp.gameObject).onClick = SkillUpButton;
                m_uiSkillUp.value = true;
                m_aRedPointSkillUp = m_uiSkillUp.GetComponent<UiCommonRedPointPanel>();
                if (m_aRedPointSkillUp != null)
                    m_aRedPointSkillUp.RedPointStateChange(false);
            }
            if (m_uiWenzhangUp != null)
            {
                // Clicking the emblem toggle only swaps the skill and emblem roots.
                UIEventListener.Get(m_uiWenzhangUp.gameObject).onClick = WenzhangUpButton;

                m_aArmSlotRedPoint = m_uiWenzhangUp.GetComponent<UiCommonRedPointPanel>();
                if (m_aArmSlotRedPoint != null)
                    m_aArmSlotRedPoint.RedPointStateChange(false);
            }
            if (m_uiArmChangeBtn != null)
            {
                UIEventListener.Get(m_uiArmChangeBtn.gameObject).onClick = ChangeArmBtn;
                m_aArmChangeRedPoint = m_uiArmChangeBtn.GetComponent<UiCommonRedPointPanel>();
                if (m_aArmChangeRedPoint != null)
                    m_aArmChangeRedPoint.RedPointStateChange(false);
            }
            if (m_uiArmUpgradeBtn != null)
            {
                UIEventListener.Get(m_uiArmUpgradeBtn.gameObject).onClick = UpgradeArmBtn;
                m_aArmLevelUpRedPoint = m_uiArmUpgradeBtn.GetComponent<UiCommonRedPointPanel>();
                if (m_aArmLevelUpRedPoint != null)
                    m_aArmLevelUpRedPoint.RedPointStateChange(false);
            }
            if (m_uiArmFuseBtn != null)
            {
                // The fuse button's caption is taken from its second child. The prefab must keep
                // the UILabel at child index 1, and the change button below relies on the same
                // layout.
                m_uiArmFuseBtn.transform.GetChild(1).GetComponent<UILabel>().text = CTools.GetTextByStrID(90170849);
                UIEventListener.Get(m_uiArmFuseBtn.gameObject).onClick = FuseArmBtn;
            }
            if (m_uiDetail != null)
            {
                // The detail and level-up blocks are shown on every open, whatever state they were
                // left in.
                m_uiDetail.gameObject.SetActive(true);
            }
            if (m_uiLevelUp != null)
            {
                m_uiLevelUp.gameObject.SetActive(true);
            }
            if (m_uiBlackBG != null)
            {
                // While the black background is shown, clicking it closes the top common list
                // window.
                UIEventListener.Get(m_uiBlackBG).onClick = CoatArmsClose;
            }
            ItemBaseData tempItemData;
            if (m_uiLabelArmCoinNeedIcon != null)
            {
                // Item 50980000 is the material whose count and icon the emblem upgrade-cost label
                // shows. The same id is used in UpdateArmEssenceCount and UpgradeArmBtn.
                if (ItemBaseData.Dict.TryGetValue(50980000, out tempItemData))
                {
                    if (m_uiLabelArmCoinNeedIcon != null)
                        SetIcon(m_uiLabelArmCoinNeedIcon, tempItemData.icon.iId);
                }
            }
            // SetSkillPosition(false) shows loadout positions without playing effects.
            // Event-driven refreshes go through the parameterless overload, which passes true.
            m_iLogic.EventRefreshSkillPosition += SetSkillPosition;
            //初始化设定技能位置
            SetSkillPosition(false);
            // Job icon effects stay off until the loadout panel is opened.
            SetSkillEffect(false);
            // Hides the loadout panel if it survived from an earlier open and re-enables the
            // normal-skill colliders.
            OnConfigureButtonTrue();

            // Assigned rather than added, so this screen becomes the only target of the black
            // background toggle.
            m_iLogic.MoudelPlay.EventBlackBG = SetBlackBG;
            // Bag and coin changes can change whether a skill or emblem is affordable, so both
            // lead to badge and label refreshes.
            m_iLogic.MoudelPlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
            m_iLogic.MoudelPlay.EventCoinNumChanged += CoinNumChanged;
            m_iLogic.MoudelPlay.EventAkeyUpgradeSkill += EventAkeyUpgradeSkill;
            //监听角色经验和等级的改变
            m_iLogic.MoudelPlay.RoleInfo.EventRoleExpOrLevelUpdate += RoleExpOrLevelUpdate;
            // Emblem info changes re-run RefreshSlotPositionInfo, which reads
            // CurSkill.RamSlotInfo, so a skill must be selected by the time these events fire.
            m_iLogic.MoudelPlay.EventArmInfoUpdate += RefreshSlotPositionInfo;
            m_iLogic.MoudelPlay.EventArmRedPointUpdate += EventRefreshAllArmRedPoint;
            //监听角色峰值经验和等级的改变
            m_iLogic.MoudelPlay.RoleInfo.EventRolePeakExpOrLevelUpdate += RolePeakExpOrLevelUpdate;
            // The level-up and inlay effects are played on the slot panel whose position id
            // matches the event argument.
            m_iLogic.MoudelPlay.EventArmLevelUp += PlayArmLevelUpEffect;
            m_iLogic.MoudelPlay.EventArmChangeOrInlayUpdate += PlayArmChangeOrInlayEffect;
            // Plan switches rewrite the loadout plan label.
            m_iLogic.MoudelPlay.RoleInfo.SkillInfo.EventRefreshCurPlan += RefreshCurSelectPlan;
            // The emblem slot panels are serialized in the scene rather than instantiated, so they
            // are only re-initialized here and are never removed.
            for (int i = 0; i < m_ltArmSlots.Count; ++i)
            {
                // Each slot panel gets this screen's logic before its Init.
                m_ltArmSlots[i].UiLogic = UiLogic;
                m_ltArmSlots[i].Init();
            }
            // The skill/emblem toggle row is shown only when the jewel function is unlocked.
            CTools.SetActive(m_uiToggleRoot, m_iLogic.MoudelPlay.LogicUi.IsOpenFunction(E_UIForType.E_UIJewel));
        }

        /// <summary>
        /// Any coin change can change affordability, so the bag panel, the emblem material label,
        /// the current skill's detail view and the one-click badge are all refreshed.
        /// </summary>
        private void CoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            UpDateBagData();
            UpdateArmEssenceCount();
            // Setup is re-run on the icon's skill, which also makes that skill CurSkill. bReset
            // true scrolls the detail view back to the top on every coin change.
            if (m_CurSkillIcon != null)
                Setup(m_CurSkillIcon.SkillBase, true, false);
            SetAkeyUpgradeRedPoint();
        }
        /// <summary>
        /// 当纹章等级更新时候，获取纹章的最新制作和信息更新
        /// </summary>
        private void UpdateArmEssenceCount()
        {
            if (m_uiLabelArmCoinNeed != null && CurrentArmSlotInfo != null)
            {
                // An empty slot shows the owned material count against a need of 0.
                if (CurrentArmSlotInfo.itemConfigId == 0)
                {
                    m_uiLabelArmCoinNeed.text = CTools.GetTextByStrID(90170435,
                        m_iLogic.MoudelPlay.ItemLogic.GetItemCountIgnoreBind(50980000),
                        0);
                }
                else
                {
                    // A filled slot compares the owned material with the first levelupCost entry
                    // of the inlaid emblem. For example, owning 30 against a cost of 50 selects
                    // the second text, and owning 60 selects the first.
                    if (m_iLogic.MoudelPlay.ItemLogic.GetItemCountIgnoreBind(50980000) >= CurrentArmSlotInfo.armItemInfo.ArmGadData.levelupCost[0].nValue)
                    {
                        m_uiLabelArmCoinNeed.text = CTools.GetTextByStrID(90170435,
                        m_iLogic.MoudelPlay.ItemLogic.GetItemCountIgnoreBind(50980000),
                        CurrentArmSlotInfo.armItemInfo.ArmGadData.levelupCost[0].nValue);
                    }
                    else
                    {
                        m_uiLabelArmCoinNeed.text = CTools.GetTextByStrID(90170866,
                        m_iLogic.MoudelPlay.ItemLogic.GetItemCountIgnoreBind(50980000),
                        CurrentArmSlotInfo.armItemInfo.ArmGadData.levelupCost[0].nValue);
                    }
                }
            }
        }
        /// <summary>
        /// 每次更新纹章的槽位信息的时候调用（如果有槽位或者技能中有纹章则调用）
        /// </summary>
        private void UpdateArmPropertyInfo()
        {
            if (m_uiCoatOfArmsAttributesLabel != null)
            {
                // Property text needs both a selected slot and an emblem in it. Otherwise the
                // fallback text is shown.
                if (CurrentArmSlotInfo != null && CurrentArmSlotInfo.armItemInfo != null)
                {
                    PropertyData tempData;
                    // If the emblem's first property has no PropertyData row, the method returns
                    // before UpdateArmEssenceCount, so the cost label keeps its previous text.
                    if (!PropertyData.Dict.TryGetValue(CurrentArmSlotInfo.armItemInfo.ArmGadData.property[0].nID, out tempData))
                        return;
                    // The same emblem is looked up at level 1. With no such row, only the inlaid
                    // emblem's value is shown. With one, both the inlaid value and the level-1
                    // value are shown under tempData's display name.
                    SkillGadData armGadData = SkillGadData.GetDataByArmIdAndLevel(CurrentArmSlotInfo.itemConfigId, 1);
                    if (armGadData == null)
                    {
                        m_uiCoatOfArmsAttributesLabel.text = CTools.GetTextByStrID(90170863, tempData.clt_show, CurrentArmSlotInfo.armItemInfo.ArmGadData.property[0].nValue);
                    }
                    else
                    {
                        PropertyData tempDataCur;
                        // tempDataCur is only checked for existence. When that lookup fails, the
                        // label keeps its previous text.
                        if (PropertyData.Dict.TryGetValue(armGadData.property[0].nID, out tempDataCur))
                        {
                            m_uiCoatOfArmsAttributesLabel.text = CTools.GetTextByStrID(90170843, tempData.clt_show, CurrentArmSlotInfo.armItemInfo.ArmGadData.property[0].nValue,
                                   armGadData.property[0].nValue);
                        }
                    }
                }
                else
                {
                    m_uiCoatOfArmsAttributesLabel.text = CTools.GetTextByStrID(90170422);
                }
                // The cost label is refreshed whenever the property label is rebuilt.
                UpdateArmEssenceCount();
            }
        }
        /// <summary>
        /// Badges come from flags already computed on the slot info; nothing is re-evaluated here.
        /// </summary>
        private void RefreshArmButtonsRedPointState()
        {
            // With no slot selected, both button badges keep their previous state.
            if (m_aArmChangeRedPoint != null && CurrentArmSlotInfo != null)
            {
                m_aArmChangeRedPoint.RedPointStateChange(CurrentArmSlotInfo.m_bChange);
            }
            if (m_aArmLevelUpRedPoint != null && CurrentArmSlotInfo != null)
            {
                m_aArmLevelUpRedPoint.RedPointStateChange(CurrentArmSlotInfo.m_bLevelUp);
            }
        }
        /// <summary>
        /// 刷新当前选择的技能方案
        /// </summary>
        private void RefreshCurSelectPlan(){
            if (m_labSkillPlan != null)
            {
                string planStr=string.Empty;
                // A plan not listed in the switch leaves planStr empty, so the label is formatted
                // with an empty plan name.
                switch (m_iLogic.CurSelectSkillPlan)
                {
                    case E_CheckSkillPlan.E_OriginalityPlan:
                        planStr = CTools.GetTextByStrID(90178371);
                        break;
                    case E_CheckSkillPlan.E_ProgramA:
                        planStr = CTools.GetTextByStrID(90178372);
                        break;
                }
                m_labSkillPlan.text = CTools.GetTextByStrID(90178370, planStr);
            }
        }       

        /// <summary>
        /// Clicking the black background closes the topmost common list window, not this screen.
        /// </summary>
        private void CoatArmsClose(GameObject go)
        {
            // The call goes through the common list window logic, so it affects whichever list
            // window is on top.
            m_iLogic.MoudelPlay.CommonListWindowLogic.CloseBack();
        }

        /// <summary>
        /// A bag change can affect both per-skill and one-click affordability, so both are
        /// refreshed.
        /// </summary>
        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            UpDateBagData();
            // EventAkeyUpgradeSkill calls SetAkeyUpgradeRedPoint, which ends in
            // RefreshAllSkillRedPoint. Together with UpDateBagData, the icon badges are therefore
            // recomputed twice per bag update.
            EventAkeyUpgradeSkill();
        }

        /// <summary>
        /// Refreshes, in order, the small item panel's owned counts, the clicked icon's badge and
        /// the upgrade badges for its skill, then every icon badge.
        /// </summary>
        private void UpDateBagData()
        {
            if (m_aSmallItemPane != null)
            {
                //填充数据
                m_aSmallItemPane.RefreshData(E_WeightOrLevel.E_Weight_Level, m_iLogic.MoudelPlay, 0);
            }
            if (m_CurSkillIcon != null)
            {
                m_CurSkillIcon.SetSkillRedPoint(m_CurSkillIcon.SkillBase);
                SetUpSkillRed(m_CurSkillIcon.SkillBase);
            }
            RefreshAllSkillRedPoint();
        }

        /// <summary>
        /// Target of MoudelPlay.EventBlackBG. Shows or hides the clickable background.
        /// </summary>
        private void SetBlackBG(bool Key)
        {
            if (m_uiBlackBG != null)
            {
                m_uiBlackBG.gameObject.SetActive(Key);
            }
        }

        private void ChangeArmBtn(GameObject go)
        {
            // Opens the change dialog for the selected skill and slot. currentArmSlotInfo may be
            // null here; the button does not guard against that.
            m_iLogic.MoudelPlay.UiSkillArmChangeLogic.Open(m_iLogic.CurSkill.nID, CurrentArmSlotInfo);
        }

        private void UpgradeArmBtn(GameObject go)
        {
            // Shows a notice and sends nothing when material is short. An empty slot (itemConfigId
            // 0) sends no request either and returns before the cost check.
            if (currentArmSlotInfo == null || currentArmSlotInfo.itemConfigId == 0) return;
            // For example, a cost of 20 with 15 owned shows the notice and stops. With 20 owned,
            // the request goes ahead.
            if (m_iLogic.MoudelPlay.ItemLogic.GetItemCountIgnoreBind(50980000) < currentArmSlotInfo.armItemInfo.ArmGadData.levelupCost[0].nValue)
            {
                m_iLogic.MoudelPlay.ShowNotice(CTools.GetTextByStrID(90170869), 0, true, false);
                return;
            }
            if (currentArmSlotInfo.itemConfigId != 0)
            {
                // Sends the selected skill's id, the slot's position id and the inlaid emblem's
                // config id.
                m_iLogic.UpgradeArm(m_iLogic.CurSkill.nID, currentArmSlotInfo.slotPositionId, currentArmSlotInfo.itemConfigId);
            }
        }

        private void FuseArmBtn(GameObject go)
        {
            // The fuse window opens with no arguments, so it does not depend on the selected skill
            // or slot.
            m_iLogic.MoudelPlay.UiSkillArmFuseLogic.Open();
        }

        /// <summary>
        /// Only swaps the roots. Detail, level-up and bag state are left as SkillUpButton set them.
        /// </summary>
        private void WenzhangUpButton(GameObject go)
        {
            CommonDesigner.SetObjectVisable(m_uiSkillRoot, false);
            CommonDesigner.SetObjectVisable(m_uiArmRoot, true);
        }
        /// <summary>
        /// 技能按钮的点击事件
        /// PS:技能中的记忆纹章窗口始终是close的状态下
        /// </summary>
        /// <param name="go"></param>
        private void SkillUpButton(GameObject go)
        {
            if (m_uiSkillRoot != null)
            {
                m_uiSkillRoot.SetActive(true);
            }
            if (m_uiArmRoot != null)
            {
                m_uiArmRoot.SetActive(false);
            }
            if (m_uiDetail != null)
            {
                m_uiDetail.gameObject.SetActive(true);
            }
            if (m_uiLevelUp != null)
            {
                m_uiLevelUp.gameObject.SetActive(true);
            }
            // The emblem bag is closed whenever the skill view is shown.
            if (m_iLogic.ArmBag != null)
            {
                m_iLogic.ArmBag.SetWindow(false);
            }
            // Re-lays out the property table after its root has been activated.
            if (m_uiTableSkillProp != null)
                m_uiTableSkillProp.Reposition();
        }
        /// <summary>
        /// 每次打开的时候都将UI创建的调用Init不行初始化
        /// </summary>
        /// <param name="go"></param>
        private void OnConfigureButtonFalse(GameObject go)
        {
            // The loadout prefab is created on the first click and reused afterwards. Release
            // removes it and nulls the field, so each open of the screen creates it again.
            if (m_uiSetSkill == null)
            {
                if (m_uiSetSkillSetOBJ != null)
                {
                    GameObject uiset = m_iLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ui_SkillWindow_SetSkillSet.prefab", m_uiSetSkillSetOBJ.transform);
                    if (uiset != null)
                    {
                        UiSetSkill aUiSetSkill = uiset.GetComponent<UiSetSkill>();
                        uiset.transform.localPosition = Vector3.zero;
                        uiset.transform.localScale = Vector3.one;
                        UIPanel thePanel = this.gameObject.GetComponent<UIPanel>();
                        UIPanel setskillSetPanel = uiset.GetComponent<UIPanel>();
                        if (thePanel != null && setskillSetPanel != null)
                        {
                            // NGUI draws higher panel depths on top, so the loadout panel is
                            // placed 200 above this window's panel.
                            setskillSetPanel.depth = thePanel.depth + 200;
                        }
                        if (aUiSetSkill != null)
                            m_uiSetSkill = aUiSetSkill;
                    }
                }
                if (m_uiSetSkill != null)
                {
                    // The back reference is set before InitSetSkill so the loadout panel can reach
                    // this designer during its own setup.
                    m_uiSetSkill.m_aSkillUpgradeDesigner = this;
                    m_uiSetSkill.InitSetSkill();
                }
            }
            if (m_uiSetSkill != null)
            {
                m_uiSetSkill.gameObject.SetActive(true);
                m_uiSetSkill.SetJobSkillInfo();
                // When a normal skill is selected, the selection marker moves to the first
                // existing job icon.
                SetOneJobSkill();
                if (m_arrNormalSkills != null && m_arrNormalSkills.Length > 0)
                {
                    for (int i = 0; i < m_arrNormalSkills.Length; i++)
                    {
                        // Normal-skill icons stop taking clicks while the loadout panel is open.
                        // OnConfigureButtonTrue turns them back on.
                        if (m_arrNormalSkills[i] != null)
                            m_arrNormalSkills[i].SetUiColliderEnabled(false);
                    }
                }
                // Job icon effects are shown while the loadout panel is open.
                SetSkillEffect(true);
            }
        }
        /// <summary>
        /// 设置技能特效是否被显示
        /// </summary>
        /// <param name="key"></param>
        public void SetSkillEffect(bool key)
        {
            // There is no null check on the array itself, so m_arrJobSkills must already have been
            // built by Init.
            for (int i = 0; i < m_arrJobSkills.Length; i++)
            {
                if (m_arrJobSkills[i] != null)
                {
                    m_arrJobSkills[i].SetEffect(key);
                }
            }
        }
        /// <summary>
        /// 一件将普通技能刷新到固定技能
        /// </summary>
        private void SetOneJobSkill()
        {
            // This method itself only calls Select and moves the marker, without reparenting it.
            // It does not call Setup, so CurSkill is not changed here.
            if (m_iLogic.CurSkill.BeNormalSkill)
            {
                for (int i = 0; i < m_arrJobSkills.Length; ++i)
                {
                    if (m_arrJobSkills[i] != null)
                    {
                        m_arrJobSkills[i].Select();
                        //定位选中指示图标
                        if (m_uiSelect != null)
                        {
                            m_uiSelect.transform.position = m_arrJobSkills[i].transform.position;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        ///  设置技能按钮为显示状态
        /// </summary>
        public void OnConfigureButtonTrue()
        {
            // Nothing happens until the loadout panel exists, so before that the normal icons keep
            // their collider state.
            if (m_uiSetSkill != null)
            {
                m_uiSetSkill.gameObject.SetActive(false);
                if (m_arrNormalSkills != null && m_arrNormalSkills.Length > 0)
                {
                    for (int i = 0; i < m_arrNormalSkills.Length; i++)
                    {
                        // Each entry is used without a null check, which relies on all three
                        // normal icons having loaded.
                        m_arrNormalSkills[i].SetUiColliderEnabled(true);
                    }
                }
                SetSkillEffect(false);
            }
        }

        /// <summary>
        /// Order matters. SetOneNormalSkill picks the current skill and slot first, and the later
        /// emblem and plan refreshes read that selection.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            SetOneNormalSkill();
            SetAkeyUpgradeRedPoint();
            UpdateArmPropertyInfo();
            RefreshArmButtonsRedPointState();
            RefreshCurSelectPlan();
        }

        /// <summary>
        /// Undoes everything set up in Init. The normal icons are released twice and the arm slots
        /// are released twice. CurSkill is cleared so the next open's Setup does not unsubscribe
        /// from a stale skill.
        /// </summary>
        public override void Release()
        {
            // Runs first so the loadout panel is hidden and the colliders are restored before the
            // icons are released.
            OnConfigureButtonTrue();

            for (int i = 0; i < m_arrNormalSkills.Length; ++i)
            {
                if (m_arrNormalSkills[i] != null)
                    m_arrNormalSkills[i].Release();
            }
            // The loadout panel goes back to the logic. Nulling the field makes the next configure
            // click recreate it.
            if (m_uiSetSkill != null)
                m_iLogic.RemovePanel(m_uiSetSkill.gameObject);
            m_uiSetSkill = null;
            if (m_aSmallItemPane != null)
                m_aSmallItemPane.Release();
            for (int i = 0; i < m_arrNormalSkills.Length; i++)
            {
                if (m_arrNormalSkills[i] != null)
                    m_arrNormalSkills[i].Release();
            }
            for (int i = 0; i < m_arrJobSkills.Length; i++)
            {
                if (m_arrJobSkills[i] != null)
                    m_arrJobSkills[i].Release();
            }
            m_iLogic.MoudelPlay.EventAkeyUpgradeSkill -= EventAkeyUpgradeSkill;
            // Releases any fight-effect panels still listed for the last skill shown.
            ToolsForUI.ClearPanelList<UiFightEffectPanel>(ref m_ltFightEffect, UiLogic, OnReleaseOne);
            if (m_uiScrollViewDetial != null)
                m_uiScrollViewDetial.ResetPosition();
            if (m_iLogic.CurSkill != null)
            {
                m_iLogic.CurSkill.EventSkillInfoUpdate -= OnSkillInfoUpdateDetial;
                m_iLogic.CurSkill = null;
            }

            for (int i = 0; i < m_ltArmSlots.Count; ++i)
            {
                m_ltArmSlots[i].Release();
            }
            if (m_aSkillCoatOfArms != null)
            {
                m_iLogic.RemovePanel(m_aSkillCoatOfArms.gameObject);
                m_aSkillCoatOfArms = null;
            }
            if (m_uiTableSkillProp != null)
            {
                m_uiTableSkillProp.onReposition -= OnReposition;
            }
            if (m_uiTableFightProp != null)
            {
                m_uiTableFightProp.onReposition -= OnReposition;
            }
            // Paired with the += in Init. The delegate type of EventRefreshSkillPosition decides
            // which SetSkillPosition overload is removed.
            m_iLogic.EventRefreshSkillPosition -= SetSkillPosition;
            // The bag handler is removed only when ItemLogic exists. The other MoudelPlay events
            // are removed without such a check.
            if (m_iLogic.MoudelPlay.ItemLogic != null)
                m_iLogic.MoudelPlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            m_iLogic.MoudelPlay.EventCoinNumChanged -= CoinNumChanged;
            //释放角色经验和等级的改变
            m_iLogic.MoudelPlay.RoleInfo.EventRoleExpOrLevelUpdate -= RoleExpOrLevelUpdate;
            m_iLogic.MoudelPlay.EventArmInfoUpdate -= RefreshSlotPositionInfo;
            m_iLogic.MoudelPlay.EventArmRedPointUpdate -= EventRefreshAllArmRedPoint;
            //释放角色经验和等级的改变
            m_iLogic.MoudelPlay.RoleInfo.EventRolePeakExpOrLevelUpdate -= RolePeakExpOrLevelUpdate;
            m_iLogic.MoudelPlay.EventArmLevelUp -= PlayArmLevelUpEffect;
            m_iLogic.MoudelPlay.EventArmChangeOrInlayUpdate -= PlayArmChangeOrInlayEffect;
            m_iLogic.MoudelPlay.RoleInfo.SkillInfo.EventRefreshCurPlan -= RefreshCurSelectPlan;
            for (int i = 0; i < m_ltArmSlots.Count; ++i)
            {
                m_ltArmSlots[i].Release();
            }
            // Cleared last so the next open starts with no emblem slot selected.
            currentArmSlotInfo = null;
            base.Release();
        }
        /// <summary>
        /// 设置技能图标初始化
        /// </summary>
        private void SetupNormalSkillIcon()
        {
            // Reads RoleInfo.SkillInfo.NormalSkillList, not the mechanism list used by
            // SetupSkillIcon. Only the first skill's DatSkill is checked, and the sprite comes
            // from the job id through GetFessionPugong.
            List<CSkillBase> talls = m_iLogic.MoudelPlay.RoleInfo.SkillInfo.NormalSkillList;
            if (talls.Count <= 0)
                return;
            CSkillBase aSkill1 = talls[0];
            if (aSkill1.DatSkill != null)
            {
                if (m_uiNormalIcon != null)
                    SetIcon(m_uiNormalIcon, GetFessionPugong(m_iLogic.MoudelPlay.RoleInfo.JobID));
            }
        }
        /// <summary>
        /// 获取职业的普通攻击的文本ID
        /// </summary>
        /// <param name="JobID"></param>
        /// <returns></returns>
        public int GetFessionPugong(int JobID)
        {
            // Three job ids have their own value. Any other job id, including 0, gets the same
            // value as job 10000001. SetupNormalSkillIcon passes the result to SetIcon as the icon
            // id.
            switch (JobID)
            {
                case 10000001:
                    return 91203187;
                case 10000002:
                    return 91203189;
                case 10000003:
                    return 91203188;
                default:
                    return 91203187;
            }
        }
        /// <summary>
        /// 设置技能
        /// </summary>
        private void SetupSkillIcon()
        {
            // Each icon is bound to the skill at the same index. Each loop stops at the first
            // index past its list, so extra icons stay unbound and keep their prefab state.
            CSelfSkillMechanism SelfMechanism = m_iLogic.MoudelPlay.World.Self.MechSkill as CSelfSkillMechanism;
            if (m_arrNormalSkills != null)
            {
                for (int i = 0; i < m_arrNormalSkills.Length; ++i)
                {
                    if (i < SelfMechanism.NormalSkillList.Count)
                    {
                        if (m_arrNormalSkills[i] != null)
                        {
                            m_arrNormalSkills[i].UiLogic = UiLogic;
                            m_arrNormalSkills[i].Init(m_iLogic.MoudelPlay);
                            // EventClickSkill is assigned rather than added, so rebinding on a
                            // later open replaces the click handler.
                            m_arrNormalSkills[i].EventClickSkill = OnClickSkill;
                            m_arrNormalSkills[i].m_aUiSkillTab = UiSkillTabType.SkillUpgrade;
                            m_arrNormalSkills[i].Setup(SelfMechanism.NormalSkillList[i]);
                            // Normal icons are numbered from 1, so the three icons show positions
                            // 1, 2 and 3.
                            m_arrNormalSkills[i].SetNormalSkillPosition(i + 1);
                        }
                    }
                    else
                        break;
                }
            }
            if (m_arrJobSkills != null)
            {
                for (int i = 0; i < m_arrJobSkills.Length; ++i)
                {
                    if (i < SelfMechanism.JobSkillList.Count)
                    {
                        if (m_arrJobSkills[i] != null)
                        {
                            m_arrJobSkills[i].UiLogic = UiLogic;
                            m_arrJobSkills[i].Init(m_iLogic.MoudelPlay);
                            m_arrJobSkills[i].EventClickSkill = OnClickSkill;
                            m_arrJobSkills[i].m_aUiSkillTab = UiSkillTabType.SkillUpgrade;
                            m_arrJobSkills[i].Setup(SelfMechanism.JobSkillList[i]);
                        }
                    }
                    else
                        break;
                }
            }
        }

        /// <summary>
        /// The default selection on open is the first normal skill. CurSkill is nulled first so
        /// OnClickSkill's "same skill" early-out does not skip the refresh. If that skill cannot be
        /// upgraded, the first upgradable skill is selected instead.
        /// </summary>
        private void SetOneNormalSkill()
        {
            CSelfSkillMechanism SelfMechanism = m_iLogic.MoudelPlay.World.Self.MechSkill as CSelfSkillMechanism;
            if (SelfMechanism.NormalSkillList != null && SelfMechanism.NormalSkillList.Count > 0 && SelfMechanism.NormalSkillList[0] != null)
            {
                // This Setup runs once directly. OnClickSkill below runs it again after CurSkill
                // is nulled, so the first normal skill's details are built twice on open.
                Setup(SelfMechanism.NormalSkillList[0], true, false);
                if (m_arrNormalSkills != null && m_arrNormalSkills.Length > 0)
                {
                    if (m_arrNormalSkills[0] != null)
                    {
                        m_iLogic.CurSkill = null;
                        OnClickSkill(SelfMechanism.NormalSkillList[0]);
                        m_arrNormalSkills[0].Select();
                        //定位选中指示图标
                        if (m_uiSelect != null)
                        {
                            m_uiSelect.transform.position = m_arrNormalSkills[0].transform.position;
                        }
                    }
                }
                // The fallback uses RoleInfo.CheckSkillLevelUpRedPoint, not GetSkillRedPoint.
                // SkillCanUpToSetUp scans normal icons before job icons, and if none qualifies the
                // first normal skill stays selected.
                if (!m_iLogic.MoudelPlay.RoleInfo.CheckSkillLevelUpRedPoint(SelfMechanism.NormalSkillList[0]))
                {
                    SkillCanUpToSetUp();
                }
            }
        }

        /// <summary>
        /// Icon click: records the icon, refreshes the details, then moves the selection marker
        /// under the clicked icon. Normal-skill icons use a smaller pulse scale (0.9 to 0.8) than
        /// job icons (1.0 to 0.9).
        /// </summary>
        private void OnClickSkill(UiSkillIcon SkillIcon)
        {
            // The icon is stored before the detail refresh so later coin and bag refreshes act on
            // this icon's skill.
            m_CurSkillIcon = SkillIcon;
            OnClickSkill(SkillIcon.SkillBase);
            if (m_uiSetSkill != null)
            {
                // The loadout panel, if it exists, is told about the new selection.
                m_uiSetSkill.SetTegger();
            }
            if (m_uiSelect != null && SkillIcon != null)
            {
                TweenScale tweenScale = m_uiSelect.GetComponent<TweenScale>();
                if (tweenScale != null)
                {
                    // Normal icons are smaller, so the marker pulses between 0.9 and 0.8 for them
                    // and between 1.0 and 0.9 for job icons.
                    if (SkillIcon.SkillBase.BeNormalSkill)
                    {

                        tweenScale.from = new Vector3(0.9f, 0.9f, 0.9f);
                        tweenScale.to = new Vector3(0.8f, 0.8f, 0.8f);
                    }
                    else
                    {
                        tweenScale.from = new Vector3(1.0f, 1.0f, 1.0f);
                        tweenScale.to = new Vector3(0.9f, 0.9f, 0.9f);
                    }
                }
                m_uiSelect.transform.position = SkillIcon.transform.position;
                // Reparenting makes the marker follow the icon. ParentHasChanged lets the NGUI
                // widget pick up its new parent and panel.
                m_uiSelect.transform.SetParent(SkillIcon.transform);
                m_uiSelect.transform.GetComponent<UIWidget>().ParentHasChanged();
            }
        }

        /// <summary>
        /// Selecting a different skill clears the emblem slot choice, so RefreshSlotPositionInfo
        /// falls back to the first unlocked slot. Selecting a normal skill forces the skill-upgrade
        /// tab. SkillBase is dereferenced after the null check.
        /// </summary>
        private void OnClickSkill(CSkillBase SkillBase)
        {
            // Re-clicking the shown skill returns here, keeping the selected emblem slot and the
            // scroll position.
            if (m_iLogic.CurSkill == SkillBase)
                return;
            // The slot selection is cleared before Setup so that Setup's closing
            // RefreshSlotPositionInfo picks the first unlocked slot of the new skill.
            currentArmSlotInfo = null;
            //设置显示技能详细信息
            if (SkillBase != null)
            {
                Setup(SkillBase, true, false);
            }
            // The emblem bag is closed on every skill change.
            if (m_iLogic.ArmBag != null)
            {
                m_iLogic.ArmBag.SetWindow(false);
            }
            if (SkillBase.BeNormalSkill)
            {
                // Setting the toggle and calling SkillUpButton makes the skill view active even if
                // the emblem tab was open. Job skills keep whichever tab is showing.
                m_uiSkillUp.value = true;
                SkillUpButton(null);
            }
        }
        //设置等级和描述
        private void SetLevel(CSkillBase aSkillBase, int nLevel, GameObject objLevelRoot, UILabel uiLabelLevel, UILabel uiLabelDesc)
        {
            // caster.currskilllevel is set to nLevel, so the description is evaluated for the
            // requested level and not the skill's actual level.
            SkillEnv env = new SkillEnv(CGameMaster.Instance.MoudlePlay.World.Self.MechSkill, aSkillBase);
            env.SetupVarible("caster.currskilllevel", nLevel);
            string desc = CTools.GetTxtPerfomExpression(aSkillBase.DatSkill.desci18n, env);

            // When the level has no SkillLevelData row, the whole block is hidden. For a skill at
            // its top level, the next-level call asks for one level higher and so hides the
            // next-level block.
            if (SkillLevelData.HaveLevel(aSkillBase.nID, nLevel))
            {
                if (objLevelRoot != null)
                    objLevelRoot.SetActive(true);
                if (uiLabelLevel != null)
                    uiLabelLevel.text = string.Format(CTools.GetTextByStrID(90090623), nLevel);
                if (uiLabelDesc != null)
                    uiLabelDesc.text = desc;
            }
            else
            {
                if (objLevelRoot != null)
                    objLevelRoot.SetActive(false);
            }
        }

        /// <summary>
        /// Used when the emblem red points change: refreshes skill badges, then slots, then the
        /// current skill's emblem tab badge.
        /// </summary>
        public void EventRefreshAllArmRedPoint()
        {
            // Icon badges first, then the slot panels, then the toggle badge for CurSkill.
            RefreshAllSkillRedPoint();
            RefreshSlotPositionInfo();
            SetUpSkillArmRed(m_iLogic.CurSkill);
        }

        /// <summary>
        /// 技能升级记忆纹章红点
        /// </summary>
        /// <param name="aSkillBase"></param>
        public void SetUpSkillArmRed(CSkillBase aSkillBase)
        {
            // RoleInfo decides the emblem badge for the given skill, and the result is shown on
            // the emblem toggle.
            bool bflag = m_iLogic.MoudelPlay.RoleInfo.CheckSkillArmRedPoint(aSkillBase);
            if (m_aArmSlotRedPoint != null)
                m_aArmSlotRedPoint.RedPointStateChange(bflag);
        }

        /// <summary>
        /// 每次重新选择了一个技能，设置红点
        /// </summary>
        /// <param name="aSkillBase"></param>
        public void SetUpSkillRed(CSkillBase aSkillBase)
        {
            // The same flag drives the upgrade button badge and the skill-upgrade toggle badge.
            bool bflag = GetSkillRedPoint(aSkillBase);
            if (m_aRedPointPanel != null)
                m_aRedPointPanel.RedPointStateChange(bflag);
            if (m_aRedPointSkillUp != null)
                m_aRedPointSkillUp.RedPointStateChange(bflag);
        }
        /// <summary>
        /// 是否有技能可以升级刷新一键按钮红点
        /// </summary>
        public void SetAkeyUpgradeRedPoint()
        {
            // With no living Self, the method returns before touching any badge, including the
            // icon badges refreshed at its end.
            if (m_iLogic.MoudelPlay.World.Self == null || m_iLogic.MoudelPlay.World.Self.IsDestroyed)
                return;

            if (m_aRedPointAkeyUpgrade != null)
            {
                bool bflag = false;
                CSelfSkillMechanism SelfMechanism = m_iLogic.MoudelPlay.World.Self.MechSkill as CSelfSkillMechanism;

                if (SelfMechanism == null)
                    return;
                // Normal skills are checked before job skills. The first upgradable skill found in
                // either list lights the badge and ends the scan.
                if (bflag == false && SelfMechanism.NormalSkillList != null)
                {
                    for (int i = 0; i < SelfMechanism.NormalSkillList.Count; ++i)
                    {
                        if (GetSkillRedPoint(SelfMechanism.NormalSkillList[i]))
                        {
                            bflag = true;
                            break;
                        }
                    }
                }
                if (bflag == false && SelfMechanism.JobSkillList != null)
                {
                    for (int i = 0; i < SelfMechanism.JobSkillList.Count; ++i)
                    {
                        if (GetSkillRedPoint(SelfMechanism.JobSkillList[i]))
                        {
                            bflag = true;
                            break;
                        }
                    }
                }
                m_aRedPointAkeyUpgrade.RedPointStateChange(bflag);
            }
            // Icon badges are refreshed even when the one-click badge component is missing.
            RefreshAllSkillRedPoint();
        }
        /// <summary>
        /// 获取技能红点
        /// </summary>
        /// <param name="aSkillBase"></param>
        /// <returns></returns>
        public bool GetSkillRedPoint(CSkillBase aSkillBase)
        {
            if (m_iLogic != null)
            {
                // nifEnough becomes the index of the first required item whose owned count falls
                // short, or stays -1 when every requirement is met. For example, needs [500, 3]
                // with 600 and 2 owned give 1.
                List<IdAndIntValue> someItems = SkillLevelData.GetNextLevelItemNeed(aSkillBase.nID, aSkillBase.nLevel);
                int nifEnough = -1;
                // A null item list for the next level means no badge.
                if (someItems != null)
                {
                    for (int i = 0; i < someItems.Count; ++i)
                    {
                        int aItemCount = m_iLogic.MoudelPlay.ItemLogic.GetItemCountIgnoreBind(someItems[i].nID);
                        if (aItemCount < someItems[i].nValue)
                        {
                            nifEnough = i;
                            break;
                        }
                    }
                }
                else
                    return false;
                // A skill with no next level never shows a badge, even when its item list is
                // present.
                if (!SkillLevelData.HaveLevel(aSkillBase.nID, aSkillBase.nLevel + 1))
                    return false;

                bool bCanLevelUp = true;
                int nNeedLevel = SkillLevelData.GetNextLevelNeed(aSkillBase.nID, aSkillBase.nLevel);

                //如果大于一百万代表是战力值要求
                if (nNeedLevel >= 1000000)
                {
                    // For example, 1000070 becomes a peak requirement of 70. The badge then needs
                    // RolePeakLevel of at least 70 and RoleLevel of at least 61. A value such as
                    // 45 is compared directly with RoleLevel.
                    nNeedLevel = nNeedLevel - 1000000;
                    if ((nNeedLevel > m_iLogic.MoudelPlay.RoleInfo.RolePeakLevel) || (m_iLogic.MoudelPlay.RoleInfo.RoleLevel < 61))
                    {
                        bCanLevelUp = false;
                    }
                }
                else if (nNeedLevel > m_iLogic.MoudelPlay.RoleInfo.RoleLevel)
                {
                    bCanLevelUp = false;
                }
                // The badge is shown only when no item falls short and the level requirement
                // holds.
                return nifEnough < 0 && bCanLevelUp;
            }
            return false;
        }
        /// <summary>
        /// 设置技能设置的技能属性
        /// </summary>
        /// <param name="aSkillBase"></param>
        private void Setup(CSkillBase aSkillBase, bool bReset, bool bUpgrade)
        {
            // A skill without DatSkill is ignored entirely, so CurSkill, the badges and the detail
            // view keep the previous skill.
            if (aSkillBase.DatSkill == null)
                return;
            // bReset scrolls the detail view to the top. Skill-info updates pass false and keep
            // the scroll position.
            if (bReset && m_uiScrollViewDetial != null)
                m_uiScrollViewDetial.ResetPosition();

            //是否有升级可以小红点
            SetUpSkillRed(aSkillBase);
            SetUpSkillArmRed(aSkillBase);
            // Effect panels from the previous skill are released before the new skill is bound.
            ToolsForUI.ClearPanelList<UiFightEffectPanel>(ref m_ltFightEffect, UiLogic, OnReleaseOne);
            // The update handler moves from the old CurSkill to the new one, so only the shown
            // skill's EventSkillInfoUpdate reaches OnSkillInfoUpdateDetial. Setting the same skill
            // again removes the handler and adds it back.
            if (m_iLogic.CurSkill != null)
            {
                m_iLogic.CurSkill.EventSkillInfoUpdate -= OnSkillInfoUpdateDetial;
            }
            m_iLogic.CurSkill = aSkillBase;
            m_iLogic.CurSkill.EventSkillInfoUpdate += OnSkillInfoUpdateDetial;
            // The current and next level blocks use the same routine. The next block is hidden
            // when level + 1 has no data.
            SetLevel(m_iLogic.CurSkill, m_iLogic.CurSkill.nLevel, m_objCurLevel, m_uiLabelCurLevel, m_uiLabelDesc);
            SetLevel(m_iLogic.CurSkill, m_iLogic.CurSkill.nLevel + 1, m_objNextLevel, m_uiLabelNextLevel, m_uiLabelDescNext);
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = m_iLogic.CurSkill.DatSkill.namei18nByLanguage;
            }
            if (m_uiLabelNameNext != null)
            {
                // The next-name label shows the next level number in the same format as the level
                // labels.
                m_uiLabelNameNext.text = string.Format(CTools.GetTextByStrID(90090623), m_iLogic.CurSkill.nLevel + 1);
            }
            
            if (m_uiLabelCastCost != null)
            {
                // MP cost is shown only when it is MP and the value string is not "0".
                if (aSkillBase.aCastCost != null && aSkillBase.aCastCost.eCostType == E_CastCostType.MP && aSkillBase.aCastCost.strCostValue != "0")
                {
                    m_uiLabelCastCost.gameObject.SetActive(true);
                    string costVlaue = CTools.GetTextByStrID(90090625);
                    m_uiLabelCastCost.text = string.Format(costVlaue, aSkillBase.aCastCost.strCostValue);
                }
                else
                {
                    m_uiLabelCastCost.gameObject.SetActive(false);
                }
            }
            if (m_uiLabelHurtType != null)
            {
                // Hurt-type text is shown only for skills whose hurt type is not None.
                if (aSkillBase.DatSkill.affect_hurt_type != SkillTemplate.EHurtType.None)
                {
                    m_uiLabelHurtType.gameObject.SetActive(true);
                    m_uiLabelHurtType.text = string.Format(CTools.GetTextByStrID(90090684), GetHurtTypeTxtById(aSkillBase.DatSkill.affect_hurt_type));
                }
                else
                {
                    m_uiLabelHurtType.gameObject.SetActive(false);
                }
            }
            if (m_uiLabelCoolTime != null)
            {
                // A CD of 0 or less hides the cooldown label.
                if (aSkillBase.CD > 0)
                {
                    m_uiLabelCoolTime.gameObject.SetActive(true);
                    // CD is in milliseconds and is shown in seconds to one decimal place: 12500
                    // becomes 12.5.
                    m_uiLabelCoolTime.text = string.Format(CTools.GetTextByStrID(90090683), CTools.GetRound(aSkillBase.CD / 1000.0f, 1));
                }
                else
                {
                    m_uiLabelCoolTime.gameObject.SetActive(false);
                }
            }
            if (m_uiLabelMultipleHurt != null)
            {
                // The multiple-hit label is shown only when fEffectNum is above 1.
                if (aSkillBase.fEffectNum > 1)
                {
                    m_uiLabelMultipleHurt.gameObject.SetActive(true);
                    m_uiLabelMultipleHurt.text = string.Format(CTools.GetTextByStrID(90090685), aSkillBase.fEffectNum);
                }
                else
                {
                    m_uiLabelMultipleHurt.gameObject.SetActive(false);
                }
            }
            if (m_uiTableSkillProp != null)
            {
                // Re-lays out the property table after labels were shown or hidden, which also
                // triggers OnReposition.
                m_uiTableSkillProp.Reposition();
            }

            //设置属性以及需要的升级的数值
            if (m_uiLabelNextNeed != null)
            {
                string theTxt = CTools.GetTextByStrID(90090628);
                // GetNextLevelNeed uses the same encoding as in GetSkillRedPoint: values from
                // 1000000 up are peak requirements.
                int itemNeedLevel = SkillLevelData.GetNextLevelNeed(aSkillBase.nID, aSkillBase.nLevel);
                //如果大于一百万代表是战力值要求
                if (itemNeedLevel >= 1000000)
                {
                    // For example, 1000050 becomes 50. It is shown with text 90098105 and flagged
                    // as met when RoleLevel is at least 60 and RolePeakLevel is at least 50.
                    itemNeedLevel = itemNeedLevel - 1000000;
                    if (TxtData.Dict.ContainsKey(90095630))
                    {
                        theTxt += ToolsForUI.GetTextByPlus(string.Format(TxtData.Dict[90098105].Txt, itemNeedLevel),
                            (m_iLogic.MoudelPlay.RoleInfo.RoleLevel >= 60 && m_iLogic.MoudelPlay.RoleInfo.RolePeakLevel >= itemNeedLevel));
                    }
                }
                else if (TxtData.Dict.ContainsKey(90095630))
                {
                    // A plain level requirement is flagged as met when it is at or below
                    // RoleLevel. For example, 45 is met at level 45 and not at 44.
                    theTxt += ToolsForUI.GetTextByPlus(string.Format(TxtData.Dict[90095630].Txt, itemNeedLevel), (itemNeedLevel <= m_iLogic.MoudelPlay.RoleInfo.RoleLevel));
                }
                m_uiLabelNextNeed.text = theTxt;
            }
            // The first requirement feeds the coin label and the second the small item panel. Any
            // entries after the second are not shown.
            List<IdAndIntValue> someItems = SkillLevelData.GetNextLevelItemNeed(aSkillBase.nID, aSkillBase.nLevel);
            if (someItems != null)
            {
                if (someItems.Count >= 1)
                {
                    // A first item requirement of 0 is treated as max level. The HaveLevel check
                    // further down sets the same two objects again and wins.
                    if (someItems[0].nValue == 0)
                    {
                        if (m_uiManJiObj != null)
                        {
                            m_uiManJiObj.SetActive(false);
                        }
                        if (m_uiMeiManJiObj != null)
                        {
                            m_uiMeiManJiObj.SetActive(true);
                        }
                    }
                    else
                    {
                        if (m_uiManJiObj != null)
                        {
                            m_uiManJiObj.SetActive(true);
                        }
                        if (m_uiMeiManJiObj != null)
                        {
                            m_uiMeiManJiObj.SetActive(false);
                        }
                    }
                }
            }
            if (someItems != null)
            {
                if (someItems.Count >= 1)
                {
                    if (m_uiLabelCoinNeed != null)
                    {
                        // For example, a need of 500 with 320 owned shows the red-tagged 500, and
                        // with 600 owned it shows plain 500.
                        int iItemCount = m_iLogic.MoudelPlay.ItemLogic.GetItemCountIgnoreBind(someItems[0].nID);
                        if (iItemCount >= someItems[0].nValue)
                        {
                            m_uiLabelCoinNeed.text = someItems[0].nValue.ToString();
                        }
                        else
                        {
                            // The NGUI color tag marks a cost the player cannot afford.
                            m_uiLabelCoinNeed.text = "[fe4366]" + someItems[0].nValue.ToString();
                        }
                    }
                    // A second requirement is shown in the small item panel. With only one
                    // requirement the panel is hidden.
                    if (someItems.Count >= 2)
                    {
                        if (m_aSmallItemPane != null)
                        {
                            m_aSmallItemPane.gameObject.SetActive(true);
                            if (someItems[1] != null)
                            {
                                UiItemConfig aItemConfig = new UiItemConfig();
                                // TryGetValue writes into aItemConfig.aItemData. If the item id is
                                // unknown, the panel stays visible with whatever data it held
                                // before.
                                if (ItemBaseData.Dict.TryGetValue(someItems[1].nID, out aItemConfig.aItemData))
                                {
                                    aItemConfig.eShowType = EItemShowType.E_ShowType_BothUseOwn;
                                    aItemConfig.nUseNum = someItems[1].nValue;
                                    aItemConfig.bCanSelect = true;

                                    //填充数据
                                    m_aSmallItemPane.SetData(aItemConfig, m_iLogic.MoudelPlay, 0, E_WeightOrLevel.E_Weight_Level);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (m_aSmallItemPane != null)
                        {
                            m_aSmallItemPane.gameObject.SetActive(false);
                        }
                    }
                }
            }
            if (SkillLevelData.HaveLevel(aSkillBase.nID, aSkillBase.nLevel + 1))
            {
                if (m_uiManJiObj != null)
                {
                    m_uiManJiObj.SetActive(true);
                }
                if (m_uiMeiManJiObj != null)
                {
                    m_uiMeiManJiObj.SetActive(false);
                }
            }
            else
            {
                if (m_uiManJiObj != null)
                {
                    m_uiManJiObj.SetActive(false);
                }
                if (m_uiMeiManJiObj != null)
                {
                    m_uiMeiManJiObj.SetActive(true);
                }
            }
            // The large skill icon on the emblem tab follows the shown skill.
            if (m_uiSkillSprite != null)
                SetIcon(m_uiSkillSprite, aSkillBase.DatSkill.icon);
            // Slots depend on CurSkill, so they are refreshed last.
            RefreshSlotPositionInfo();
        }
        //播放纹章升级特效
        private void PlayArmLevelUpEffect(int positionId)
        {
            // Every panel whose position id matches plays the effect. The loop does not stop at
            // the first match.
            for (int i = 0; i < m_ltArmSlots.Count; ++i)
            {
                if (m_ltArmSlots[i] != null)
                {
                    if (m_ltArmSlots[i].PositionInfo.slotPositionId == positionId)
                    {
                        m_ltArmSlots[i].PlayLevelUpSuccessEffect();
                    }
                }
            }
        }
        //播放纹章替换或镶嵌的特效
        private void PlayArmChangeOrInlayEffect(int positionId)
        {
            // Matches panels by position id in the same way as the level-up effect.
            for (int i = 0; i < m_ltArmSlots.Count; ++i)
            {
                if (m_ltArmSlots[i] != null)
                {
                    if (m_ltArmSlots[i].PositionInfo.slotPositionId == positionId)
                    {
                        m_ltArmSlots[i].PlayInlayOrChangeArmSuccessEffect();
                    }
                }
            }
        }
        /// <summary>
        /// 刷新记忆纹章界面的纹章显示，纹章槽位置
        /// </summary>
        private void RefreshSlotPositionInfo()
        {
            // Nothing happens at all when the emblem root is not assigned.
            if (m_uiArmRoot != null)
            {
                CMainFuncinfo tempData = m_iLogic.MoudelPlay.LogicUi.GetMainFuncinfo(E_UIForType.E_UIJewel);
                // Without main function info for the jewel feature, the emblem toggle is greyed
                // and the slots, buttons and labels stay as they were.
                if (tempData == null)
                {
                    ToolsForUI.SetBtnGray(m_uiWenzhangUp.gameObject, true);
                    return;
                }
                // CurSkill must be set at this point, because its RamSlotInfo is read without
                // checking CurSkill for null.
                if (m_iLogic.CurSkill.RamSlotInfo == null || m_iLogic.MoudelPlay.IsOpenFunction(E_UIForType.E_UIJewel, false) == false)
                {
                    ToolsForUI.SetBtnGray(m_uiWenzhangUp.gameObject, true);
                    return;
                }
                else
                {
                    ToolsForUI.SetBtnGray(m_uiWenzhangUp.gameObject, false);
                }
                // If the scene has a different number of slot panels than the skill has slots, the
                // slots, buttons and labels keep their previous state.
                if (m_ltArmSlots.Count != m_iLogic.CurSkill.RamSlotInfo.ltSlotPositionInfo.Count)
                {
                    return;
                }
                // The skill's slot list is sorted in place by position id, so panel i shows the
                // i-th lowest position. For example, ids [3,1,2] become [1,2,3] for panels 0, 1
                // and 2.
                m_iLogic.CurSkill.RamSlotInfo.ltSlotPositionInfo.Sort((a, b) =>
                {
                    if (a.slotPositionId < b.slotPositionId)
                        return -1;
                    else if (a.slotPositionId > b.slotPositionId)
                        return 1;
                    else
                        return 0;
                });
                for (int i = 0; i < m_iLogic.CurSkill.RamSlotInfo.ltSlotPositionInfo.Count; ++i)
                {
                    m_ltArmSlots[i].MoudlePlay = m_iLogic.MoudelPlay;
                    m_ltArmSlots[i].EventClickSlot = OnClickSlot;
                    m_ltArmSlots[i].Setup(m_iLogic.CurSkill.RamSlotInfo.ltSlotPositionInfo[i], m_iLogic.CurSkill.nID);
                }
                // With no selection, every panel is reset and the first panel whose bIsLock is
                // false becomes selected. If every panel is locked, currentArmSlotInfo stays null
                // and the upgrade button is greyed.
                if (currentArmSlotInfo == null)
                {
                    for (int i = 0; i < m_ltArmSlots.Count; ++i)
                    {
                        m_ltArmSlots[i].Reset();
                    }
                    for (int i = 0; i < m_ltArmSlots.Count; ++i)
                    {
                        if (m_ltArmSlots[i] != null)
                        {
                            if (m_ltArmSlots[i].bIsLock == false)
                            {
                                currentArmSlotInfo = m_iLogic.CurSkill.RamSlotInfo.ltSlotPositionInfo[i];
                                m_ltArmSlots[i].gameObject.GetComponent<UIToggle>().Set(true);
                                break;
                            }
                        }
                    }

                }
                else
                {
                    // With a selection, its panel is toggled on again and its emblem data is
                    // copied from that panel's PositionInfo. This way a level-up or inlay shows
                    // new values while the same slot stays selected.
                    for (int i = 0; i < m_ltArmSlots.Count; ++i)
                    {
                        if (m_ltArmSlots[i] != null)
                        {
                            if (currentArmSlotInfo.slotPositionId == m_ltArmSlots[i].PositionInfo.slotPositionId)
                            {
                                m_ltArmSlots[i].gameObject.GetComponent<UIToggle>().Set(true);
                                currentArmSlotInfo.armItemInfo = m_ltArmSlots[i].PositionInfo.armItemInfo;
                                currentArmSlotInfo.itemConfigId = m_ltArmSlots[i].PositionInfo.itemConfigId;
                            }
                            else
                            {
                                m_ltArmSlots[i].Reset();
                            }
                        }
                    }
                }


                // The upgrade button is greyed when no slot is selected or the selected slot is
                // empty.
                if (m_uiArmUpgradeBtn != null)
                {
                    if (currentArmSlotInfo == null)
                    {
                        ToolsForUI.SetBtnGray(m_uiArmUpgradeBtn, true);
                    }
                    else
                    {
                        ToolsForUI.SetBtnGray(m_uiArmUpgradeBtn, currentArmSlotInfo.itemConfigId == 0);
                    }
                }

                // The change button caption depends on whether the selected slot is empty. With no
                // selection it keeps its previous text.
                if (m_uiArmChangeBtn != null && currentArmSlotInfo != null)
                {
                    if (currentArmSlotInfo.itemConfigId == 0)
                    {
                        m_uiArmChangeBtn.transform.GetChild(1).GetComponent<UILabel>().text = CTools.GetTextByStrID(90170848);
                    }
                    else
                    {
                        m_uiArmChangeBtn.transform.GetChild(1).GetComponent<UILabel>().text = CTools.GetTextByStrID(90170847);
                    }
                }
                // The property text and button badges are rebuilt last because they read the slot
                // chosen above.
                UpdateArmPropertyInfo();
                RefreshArmButtonsRedPointState();
            }
        }
        /// <summary>
        /// 如果有可以升级的技能直接读取该技能的数据据
        /// </summary>
        private void SkillCanUpToSetUp()
        {
            // Uses the mechanism lists, and the first skill that RoleInfo reports as upgradable is
            // selected. The marker is moved by position only, without reparenting.
            CSelfSkillMechanism SelfMechanism = m_iLogic.MoudelPlay.World.Self.MechSkill as CSelfSkillMechanism;
            if (m_arrNormalSkills != null)
            {
                for (int i = 0; i < m_arrNormalSkills.Length; ++i)
                {
                    if (m_arrNormalSkills[i] != null && i < SelfMechanism.NormalSkillList.Count)
                    {
                        if (m_iLogic.MoudelPlay.RoleInfo.CheckSkillLevelUpRedPoint(SelfMechanism.NormalSkillList[i]))
                        {
                            // This is the CSkillBase overload, so m_CurSkillIcon is not updated by
                            // this selection.
                            OnClickSkill(SelfMechanism.NormalSkillList[i]);
                            m_arrNormalSkills[i].Select();
                            //定位选中指示图标
                            if (m_uiSelect != null)
                            {
                                m_uiSelect.transform.position = m_arrNormalSkills[i].transform.position;
                            }
                            return;
                        }

                    }
                }
            }
            if (m_arrJobSkills != null)
            {
                for (int i = 0; i < m_arrJobSkills.Length; ++i)
                {
                    if (m_arrJobSkills[i] != null && i < SelfMechanism.JobSkillList.Count)
                    {
                        if (m_iLogic.MoudelPlay.RoleInfo.CheckSkillLevelUpRedPoint(SelfMechanism.JobSkillList[i]))
                        {
                            OnClickSkill(SelfMechanism.JobSkillList[i]);
                            m_arrJobSkills[i].Select();
                            //定位选中指示图标
                            if (m_uiSelect != null)
                            {
                                m_uiSelect.transform.position = m_arrJobSkills[i].transform.position;
                            }
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Selecting an empty slot immediately opens the inlay dialog. A filled slot only updates
        /// the property text.
        /// </summary>
        private void OnClickSlot(CSkillArmSlotPositionInfo aArmSlotInfo)
        {
            // The slot is stored first because UpdateArmEssenceCount, UpdateArmPropertyInfo and
            // the badge refresh all read currentArmSlotInfo.
            currentArmSlotInfo = aArmSlotInfo;
            if (m_uiArmUpgradeBtn != null)
            {
                // Empty slots grey the upgrade button, which matches the early return in
                // UpgradeArmBtn.
                ToolsForUI.SetBtnGray(m_uiArmUpgradeBtn, aArmSlotInfo.itemConfigId == 0);
            }
            if (aArmSlotInfo.itemConfigId == 0)
            {
                if (m_uiArmChangeBtn != null)
                {
                    m_uiArmChangeBtn.transform.GetChild(1).GetComponent<UILabel>().text = CTools.GetTextByStrID(90170848);
                }

                if (m_uiCoatOfArmsAttributesLabel != null)
                {
                    m_uiCoatOfArmsAttributesLabel.text = CTools.GetTextByStrID(90170422);
                }
                UpdateArmEssenceCount();
                // Clicking an empty slot opens the change dialog right away with the slot, which
                // the dialog uses for inlaying.
                m_iLogic.MoudelPlay.UiSkillArmChangeLogic.Open(m_iLogic.CurSkill.nID, aArmSlotInfo);
            }
            else
            {
                if (m_uiArmChangeBtn != null)
                {
                    m_uiArmChangeBtn.transform.GetChild(1).GetComponent<UILabel>().text = CTools.GetTextByStrID(90170847);
                }
                UpdateArmPropertyInfo();
            }
            // The change and level-up badges follow the newly clicked slot.
            RefreshArmButtonsRedPointState();
        }
        /// <summary>
        /// 当一键升级技能的时候红点状态刷新
        /// </summary>
        private void EventAkeyUpgradeSkill()
        {
            // Target of MoudelPlay.EventAkeyUpgradeSkill and of OnBagUpdate. Recomputes the
            // one-click badge and, through it, every icon badge.
            SetAkeyUpgradeRedPoint();
        }
        /// <summary>
        /// 当角色的等级和经验值改变的时候，重新刷新整个界面红点
        /// </summary>
        /// <param name="nOldLevel"></param>
        /// <param name="nNewLevel"></param>
        /// <param name="nOldExp"></param>
        /// <param name="nNewExp"></param>
        private void RoleExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            // A level change can change the level checks in GetSkillRedPoint, so icon badges, the
            // one-click badge, the slots and the shown skill's badges are all recomputed.
            RefreshAllSkillRedPoint();
            SetAkeyUpgradeRedPoint();
            RefreshSlotPositionInfo();
            if (m_iLogic.CurSkill != null)
            {
                SetUpSkillRed(m_iLogic.CurSkill);
                SetUpSkillArmRed(m_iLogic.CurSkill);
            }
        }
        /// <summary>
        /// 角色峰值经验等级的改变的时候
        /// </summary>
        /// <param name="nOldLevel"></param>
        /// <param name="nNewLevel"></param>
        /// <param name="nOldExp"></param>
        /// <param name="nNewExp"></param>
        private void RolePeakExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            // Emblem red points are recomputed only when the peak level actually changes and the
            // jewel UI is open.
            if (m_iLogic.MoudelPlay.CheckUiOpenState(E_UIForType.E_UIJewel) && nOldLevel != nNewLevel)
            {
                m_iLogic.MoudelPlay.RoleInfo.CheckSkillArmRedPointState();
                EventRefreshAllArmRedPoint();
            }
        }
        /// <summary>
        /// 当技能初始化之后刷新详情部分
        /// </summary>
        /// <param name="aSkill"></param>
        private void OnSkillInfoUpdateDetial(CSkillBase aSkill)
        {
            if (aSkill == null)
            {
                return;
            }
            // bReset false keeps the scroll position while the shown skill's data changes, for
            // example after it has been upgraded.
            Setup(aSkill, false, true);
            RefreshAllSkillRedPoint();
        }
        /// <summary>
        /// Pairs icons with skill lists by index with no length or null check, which relies on the
        /// icon counts set in Init. Any upgradable skill raises the global PeakAtlasUpdate red
        /// point.
        /// </summary>
        private void RefreshAllSkillRedPoint()
        {
            if (m_iLogic.MoudelPlay.World.Self == null || m_iLogic.MoudelPlay.World.Self.IsDestroyed) return;
            CSelfSkillMechanism SelfMechanism = m_iLogic.MoudelPlay.World.Self.MechSkill as CSelfSkillMechanism;
            if (SelfMechanism == null)
                return;
            bool bFalshAddSkill = false;
            bool bSkillUpOk = false;
            if (m_arrNormalSkills != null && SelfMechanism.NormalSkillList != null)
            {
                for (int i = 0; i < m_arrNormalSkills.Length && i < SelfMechanism.NormalSkillList.Count; i++)
                {
                    // bSkillUpOk is recomputed for each icon, and bFalshAddSkill stays true once
                    // any icon reports an upgradable skill.
                    bSkillUpOk = false;
                    bSkillUpOk = m_arrNormalSkills[i].SetSkillRedPoint(SelfMechanism.NormalSkillList[i]);
                    if (bSkillUpOk)
                    {
                        bFalshAddSkill = true;
                    }
                }
            }
            if (m_arrJobSkills != null && SelfMechanism.JobSkillList != null)
            {
                // This loop is bounded only by the icon array. It relies on JobSkillList having at
                // least as many entries, which Init's sizing gives, and on every icon entry being
                // non-null.
                for (int i = 0; i < m_arrJobSkills.Length; i++)
                {
                    bSkillUpOk = false;
                    bSkillUpOk = m_arrJobSkills[i].SetSkillRedPoint(SelfMechanism.JobSkillList[i]);
                    if (bSkillUpOk)
                    {
                        bFalshAddSkill = true;
                    }
                }
            }
            // The global PeakAtlasUpdate red point is switched off again when no icon reports an
            // upgradable skill.
            m_iLogic.MoudelPlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PeakAtlasUpdate, bFalshAddSkill);
        }

        private void SetSkillPosition()
        {
            SetSkillPosition(true);
        }

        /// <summary>
        /// Each job icon gets its 1-based slot in the logic's skill list, or 0 when the skill is
        /// not equipped. Icons are matched to RoleInfo.SkillInfo.JobSkillList by index.
        /// </summary>
        private void SetSkillPosition(bool EffectKey)
        {
            if (m_arrJobSkills != null)
            {
                // Any missing link in the chain from logic to useSkill leaves every job icon's
                // position unchanged.
                if (m_iLogic == null || m_iLogic.MoudelPlay == null || m_iLogic.MoudelPlay.RoleInfo == null || m_iLogic.MoudelPlay.RoleInfo.SkillInfo == null || m_iLogic.MoudelPlay.RoleInfo.SkillInfo.JobSkillList == null || m_iLogic.MoudelPlay.RoleInfo.SkillInfo.useSkill == null)
                {
                    return;
                }
                // Reads RoleInfo.SkillInfo.JobSkillList, while the icons were bound from the
                // mechanism's JobSkillList. Position i here is applied to icon i, so the two lists
                // must be in the same order.
                for (int i = 0; i < m_iLogic.MoudelPlay.RoleInfo.SkillInfo.JobSkillList.Count; ++i)
                {
                    bool bJobSkill = false;
                    // For example, if lt_SkillInfo holds the icon's skill id at index 2, that icon
                    // gets position 3. An id found several times gets one SetPosition call per
                    // match.
                    for (int j = 0; j < m_iLogic.lt_SkillInfo.Count; j++)
                    {
                        if (m_iLogic.lt_SkillInfo[j] != null && m_iLogic.lt_SkillInfo[j].skillId == m_iLogic.MoudelPlay.RoleInfo.SkillInfo.JobSkillList[i].nID)
                        {

                            if (i < m_arrJobSkills.Length)
                            {
                                m_arrJobSkills[i].SetPosition((j + 1), EffectKey);

                                bJobSkill = true;
                            }
                        }
                    }
                    // Skills not found in lt_SkillInfo get position 0. Index bounds keep list
                    // entries beyond the icon count from being applied.
                    if (!bJobSkill)
                    {
                        if (i < m_arrJobSkills.Length)
                        {
                            m_arrJobSkills[i].SetPosition(0, EffectKey);
                        }
                    }
                }
            }
        }

        //释放一次
        private void OnReleaseOne(UiFightEffectPanel aPanel, int nIndex)
        {
            // Release callback used when ClearPanelList empties m_ltFightEffect.
            aPanel.Release();
        }
        //单个子项在SetupOne中进行初始化
        //创建一次
        private void OnSetupOne(UiFightEffectPanel aPanel, int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            // The effect is taken from CurSkill's arrBattleEffect at nIndex, so CurSkill must be
            // set and nIndex must be in range.
            aPanel.Setup(m_iLogic.MoudelPlay, m_iLogic.CurSkill.DatSkill.arrBattleEffect[nIndex], -1);
        }
        /// <summary>
        /// 根据技能伤害类型获取字符串描述
        /// </summary>
        /// <param name="eHurtType"></param>
        /// <returns></returns>
        private string GetHurtTypeTxtById(SkillTemplate.EHurtType eHurtType)
        {
            // Hurt-type text ids follow 90090685 in enum order, so the enum values must stay
            // aligned with the text table.
            return CTools.GetTextByStrID(90090685 + (int)eHurtType);
        }
        /// <summary>
        /// 滑动
        /// </summary>
        private void OnReposition()
        {
            // Called when either inner table repositions, so the outer detail table re-lays out
            // around the new sizes.
            if (m_uiTableDetial != null)
            {
                m_uiTableDetial.Reposition();
            }
        }
        private void OnClickUpgrade(GameObject go)
        {
            // Only the skill id is sent. This screen makes no affordability or level check before
            // the request.
            if (m_iLogic.CurSkill != null)
            {
                m_iLogic.UpgradeSkill(m_iLogic.CurSkill.nID);
            }
        }
        private void AkeyUpgrade(GameObject go)
        {
            // The one-click upgrade request carries no selection. The badges are refreshed later
            // through EventAkeyUpgradeSkill.
            m_iLogic.AkeyUpgrade();
        }
        private void OnArmBagShowChange(bool bShow)
        {

        }
    }
}
