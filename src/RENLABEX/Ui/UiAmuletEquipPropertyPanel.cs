/*
 * Shows the detail panel for one amulet equip: its name with the talent level, a description, a
 * table of property rows with current and next-level values, the upgrade cost item, and the first
 * skill that is still locked. OnUpdate takes an optional E_PropertyNotifyState in pars[0]. The
 * default state rebuilds every row at once. E_UpdateAll restarts a coroutine that waits, refreshes
 * the rows one at a time with their fly-text effect, and appends rows for new properties. The
 * upgrade button first cuts any running effect short by writing the final values directly, then
 * sends the upgrade request or shows a shortage notice. The coroutine, the click handler, Reset
 * and Release all share bIsUpdateProp, EffectCoroutine and m_ltProperty.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAmuletEquipPropertyPanel : UiDataModelBasePanel<UiAmuletEquipLogic.AmuletEquipPropertyModel> // 详细属性界面总面板 上面是名字描述 左边是技能 右边是属性
    {
        [SerializeField]
        [Header("神器名称")]
        private UILabel m_labelName;  // 神器名称
        [SerializeField]
        [Header("神器描述")]
        private UILabel m_labelDes;  // 神器描述
        [SerializeField]
        [Header("解锁技能")]
        private UILabel m_labelUnlockSkill;  // 解锁技能
        [SerializeField]
        [Header("解锁技能")]
        private RenlabexUISprite m_UnlockSkillIcon;  // 技能图标
        [SerializeField]
        [Header("解锁技能Root")]
        private GameObject m_ObjUnlockSkill;   // UI里的 GodWeaponWindow_SkillInformation的Pattern看做一个整体Root
        [SerializeField]
        [Header("显示当前等级属性的table")]
        private UITable m_curLevelpropertyTabel;  // 右边包含 目前等级和下一等级属性的tabel
        [SerializeField]
        [Header("升级按钮")]
        private GameObject m_upgradeBtn;  // 升级按钮
        [SerializeField]
        [Header("升到最高级需隐藏的根节点")]
        private GameObject m_maxLevelHintRoot;
        [SerializeField]
        [Header("升到最高等级提示")]
        private GameObject m_maxLevelHint;
        [SerializeField]
        [Header("解锁技能根结点 技能全部解锁时不显示")]
        private GameObject m_unlockSkillRoot;
        [SerializeField]
        [Tooltip("消耗神器能量")]
        private UiCommonSmallItemPanel m_aSmallItemPane;
        [SerializeField]
        [Tooltip("获取途径")]
        private GameObject m_AcquiringWayBtn;

        private UiAmuletEquipLogic m_uiAmuletEquipLogic;

        /// <summary>
        /// Rows are kept in the same order as Model.PropertyAddData, so row i shows property i. The
        /// upgrade code extends the list starting from its current count.
        /// </summary>
        private List<UiAmuletEquipPropertyModelPanel> m_ltProperty = new List<UiAmuletEquipPropertyModelPanel>();  // 属性面板列表 PropertyModel

        private string m_redColor = "[fe4366]{0}[-]";//标记红色

        /// <summary>
        /// Created only when the cost item pane exists, so OnUpdate skips the cost display when
        /// there is no pane.
        /// </summary>
        private UiItemConfig m_aConfig;  //灵玉物品配置数据

        /// <summary>
        /// True from the start of UpgradePropertyModelPanel until it runs to the end, or until
        /// OnUpgradeBtnClick, Reset or Release clears it.
        /// </summary>
        private bool bIsUpdateProp = false;  // 正在播放属性飞字动画？
        private Coroutine EffectCoroutine; // 对属性值播放飞字动画的协程

        public Action<CAmuletEquipInfo.AmuletSkillInfo> OnClickSkill;
        /// <summary>
        /// Set by OnUpdate to the first skill in the Lock state, or to null when no skill is
        /// locked. OnClickSkillIcon passes this value on.
        /// </summary>
        CAmuletEquipInfo.AmuletSkillInfo skillInfo;

        public override void Init()
        {
            m_uiAmuletEquipLogic = this.UiLogic as UiAmuletEquipLogic;

            if (m_upgradeBtn != null)
            {
                UIEventListener.Get(m_upgradeBtn).onClick = OnUpgradeBtnClick;
            }

            ToolsForUI.AddClickEvent(m_ObjUnlockSkill, OnClickSkillIcon);

            ToolsForUI.AddClickEvent(m_AcquiringWayBtn, OnClickAcquiringWayBtn);

            if (m_aSmallItemPane != null)
            {
                // The pane receives UiLogic before its Init, the same order used for the property
                // rows.
                m_aSmallItemPane.UiLogic = UiLogic;
                m_aSmallItemPane.Init();
                m_aSmallItemPane.AddClickEvent(m_uiAmuletEquipLogic.MoudlePlay, m_uiAmuletEquipLogic);
                m_aConfig = new UiItemConfig();
            }
            base.Init();
        }

        void OnClickSkillIcon(GameObject go)
        {
            if(OnClickSkill != null)
            {
                OnClickSkill(skillInfo);
            }
        }

        void OnClickAcquiringWayBtn(GameObject go)
        {
            m_uiAmuletEquipLogic.MoudlePlay.NationalTreasureLogic.AmuletEnergyOutputListLogic.Open(Model.AmuletEquipInfo);
        }

        protected override void OnUpdate(params object[] pars)
        {

            // A closed amulet returns here, so every widget keeps what the previous update showed.
            if (!Model.AmuletEquipInfo.isOpen)
            {
                return;
            }

            // The two objects are toggled opposite each other. Below max level the hint root
            // shows; at max level only the max-level hint shows.
            CTools.SetActive(m_maxLevelHintRoot, !Model.AmuletEquipInfo.IsMaxLevel);
            CTools.SetActive(m_maxLevelHint, Model.AmuletEquipInfo.IsMaxLevel);

            if (m_labelName != null)
            {
                m_labelName.text = Model.AmuletEquipInfo.AmuletEquipItemData.name + string.Format(CTools.GetTextByStrID(90172057), Model.AmuletEquipInfo.AmuletEquipTalentData.amulettalentlevel.ToString());
            }

            if (m_labelDes != null)
            {
                m_labelDes.text = CTools.GetTextByStrID(90171924);
            }

            if (m_ltProperty == null)
            {
                m_ltProperty = new List<UiAmuletEquipPropertyModelPanel>();
            }

            var eState = UiAmuletEquipLogic.E_PropertyNotifyState.E_Default;

            // With no parameter the state stays E_Default, so a plain update rebuilds the rows
            // without the effect.
            if (pars.Length > 0)
            {
                eState = (UiAmuletEquipLogic.E_PropertyNotifyState)pars[0];
            }

            // Any other state leaves the rows as they are and refreshes only the rest of the
            // panel.
            switch (eState)
            {
                case UiAmuletEquipLogic.E_PropertyNotifyState.E_Default:
                    CreatePropertyModelPanel();
                    break;

                case UiAmuletEquipLogic.E_PropertyNotifyState.E_UpdateAll:
                    // The running effect is stopped first so that two coroutines never rewrite
                    // m_ltProperty at the same time.
                    if (EffectCoroutine != null)
                    {
                        StopCoroutine(EffectCoroutine);
                    }
                    EffectCoroutine = StartCoroutine(UpgradePropertyModelPanel());
                    break;
            }


            // At max level the method returns here, so the cost item and the skill section are not
            // refreshed and base.OnUpdate is not reached.
            if (Model.AmuletEquipInfo.IsMaxLevel)
            {
                return;
            }

            if (m_aConfig != null)//策划要求灵玉显示  left  no button
            {
                // TryGetValue writes the item data for the configured cost item id straight into
                // m_aConfig. If the id is missing, the cost pane keeps its old data.
                if (LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(GameConfigData.Get().nAmuletcost, out m_aConfig.aItemData))
                {
                    m_aConfig.eShowType = EItemShowType.E_ShowType_BothUseOwn;
                    m_aConfig.bCanSelect = true;
                    // The amount used is the first amulettalentexp value, the same figure
                    // OnUpgradeBtnClick compares against the player's energy.
                    m_aConfig.nUseNum = Model.AmuletEquipInfo.AmuletEquipTalentData.amulettalentexp[0].nValue;
                    m_aSmallItemPane.SetData(m_aConfig, m_uiAmuletEquipLogic.MoudlePlay);
                }
            }

            skillInfo = null;
            // The scan stops at the first locked skill in list order. For skills in the states
            // Activation, Lock, Lock, the second skill is the one shown.
            for (int i = 0; i < Model.AmuletEquipInfo.ltSkillInfo.Count; i++)
            {
                if (Model.AmuletEquipInfo.ltSkillInfo[i].eSkillState == CAmuletEquipInfo.E_SkillState.Lock)
                {
                    skillInfo = Model.AmuletEquipInfo.ltSkillInfo[i];
                    break;
                }
            }

            if (skillInfo != null && skillInfo.SkillData != null)
            {
                if (m_labelUnlockSkill != null)
                {
                    // The format argument is the first skillunlock value of the chosen skill.
                    m_labelUnlockSkill.text = string.Format(CTools.GetTextByStrID(90172433), skillInfo.SkillData.skillunlock[0].nValue);
                }

                if (m_UnlockSkillIcon != null)
                {
                    SetIcon(m_UnlockSkillIcon, skillInfo.GetSkillTemplate().IconPath);
                }
            }

            // Hidden when no skill is still locked.
            CTools.SetActive(m_unlockSkillRoot, skillInfo != null);

            base.OnUpdate(pars);
        }


        // 配置表现效果
        private void CreatePropertyModelPanel()
        {
            // Old rows are released and removed before one new row is built for each entry of
            // PropertyAddData.
            ClearPropertyItem(); // 先清除

            for (int i = 0; i < Model.PropertyAddData.Count; i++)
            {
                GameObject aGameObject = null;

                // If the load fails or the prefab lacks the row component, the method returns.
                // Rows made so far are kept, and Reposition is skipped.
                aGameObject = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/GodWeaponWindow_AttributeModel.prefab",
                                        m_curLevelpropertyTabel.transform);
                if (aGameObject == null)
                {
                    return;
                }

                UiAmuletEquipPropertyModelPanel cellPanel = aGameObject.GetComponent<UiAmuletEquipPropertyModelPanel>();

                if (cellPanel == null)
                {
                    UiLogic.RemovePanel(aGameObject);
                    return;
                }

                cellPanel.UiLogic = UiLogic;
                cellPanel.Init();

                // Next-level values are read from NextPropertyAddData at the same index, so below
                // max level that list needs at least as many entries as PropertyAddData. At max
                // level 0 is passed instead.
                int nextPropertyValue = Model.AmuletEquipInfo.IsMaxLevel ? 0 : Model.NextPropertyAddData[i].nValue;

                cellPanel.Setup(Model.GetPropertyData(Model.PropertyAddData[i].nID), Model.PropertyAddData[i].nValue, nextPropertyValue);    // isUpdateAll=false 意思说不需要播放动画

                m_ltProperty.Add(cellPanel);
            }

            m_curLevelpropertyTabel.Reposition();
        }


        // 属性升级的动画效果
        IEnumerator UpgradePropertyModelPanel()
        {
            bIsUpdateProp = true;

            // Waits amuletequipeff seconds, taken from the game config, before touching any row.
            yield return new WaitForSeconds(GameConfigData.Get().amuletequipeff);  // 先等待 让升级按钮的飞字动画显示出来

            // True when the model now lists more properties than there are rows, as after an
            // upgrade that adds a property.
            var isAdtive = (Model.PropertyAddData.Count - m_ltProperty.Count) > 0; // 移除/增加标识

            // 属性增加了（新属性） 
            for (int i = 0; i < m_ltProperty.Count; ++i)
            {
                // Each existing row is refreshed with the effect flag set, then the loop waits
                // amuletequipeff2 seconds before the next row. For example, with 3 rows and 5
                // properties: rows 0 to 2 refresh with a pause after each, then rows 3 and 4 are
                // created, each after another pause, and the table is repositioned once.
                var nextPropertyValue = Model.AmuletEquipInfo.IsMaxLevel ? 0 : Model.NextPropertyAddData[i].nValue;
                m_ltProperty[i].Setup(Model.GetPropertyData(Model.PropertyAddData[i].nID), Model.PropertyAddData[i].nValue, nextPropertyValue, true); // isUpdateAll=true 意思有飞字动画

                yield return new WaitForSeconds(GameConfigData.Get().amuletequipeff2);  // 间隔后刷新下一条属性效果
            }
            
            if (isAdtive)
            {
                for (int i = m_ltProperty.Count; i < Model.PropertyAddData.Count; ++i)
                {
                    yield return new WaitForSeconds(GameConfigData.Get().amuletequipeff2);  // 间隔后刷新下一属性增加效果
                    GameObject aGameObject = null;

                    aGameObject = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/GodWeaponWindow_AttributeModel.prefab",
                                m_curLevelpropertyTabel.transform);
                    if (aGameObject == null)
                    {
                        // A failed load ends only the append loop. The table is still repositioned
                        // and the flag is still cleared.
                        break;
                    }
                    var cellPanel = aGameObject.GetComponent<UiAmuletEquipPropertyModelPanel>();
                    if (cellPanel == null)
                    {
                        UiLogic.RemovePanel(aGameObject);
                        break;
                    }

                    cellPanel.UiLogic = UiLogic;
                    cellPanel.Init();

                    var nextPropertyValue = Model.AmuletEquipInfo.IsMaxLevel ? 0 : Model.NextPropertyAddData[i].nValue;
                    cellPanel.Setup(Model.GetPropertyData(Model.PropertyAddData[i].nID), Model.PropertyAddData[i].nValue, nextPropertyValue, true);  // isUpdateAll=true 意思有飞字动画
                    m_ltProperty.Add(cellPanel);
                }
                m_curLevelpropertyTabel.Reposition();
            }
            
            // Reached only when the coroutine runs to completion. Any code that stops the
            // coroutine clears the flag itself.
            bIsUpdateProp = false;
        }

        void OnUpgradeBtnClick(GameObject go)
        {
            // A click during the effect stops the coroutine and applies the same final state at
            // once. Existing rows get their values without the effect, and missing rows are
            // created, so the next upgrade starts from a complete set of rows.
            if (bIsUpdateProp)  // 飞字动画在播放过程中 强制停掉
            {
                if (EffectCoroutine != null)
                {
                    StopCoroutine(EffectCoroutine);
                }
                bIsUpdateProp = false;

                var isAdtive = (Model.PropertyAddData.Count - m_ltProperty.Count) > 0;

                for (int i = 0; i < m_ltProperty.Count; ++i)
                {
                    var nextPropertyValue = Model.AmuletEquipInfo.IsMaxLevel ? 0 : Model.NextPropertyAddData[i].nValue;
                    m_ltProperty[i].Setup(Model.GetPropertyData(Model.PropertyAddData[i].nID), Model.PropertyAddData[i].nValue, nextPropertyValue);  // 不带飞字动画
                }

                if (isAdtive)
                {
                    for (int i = m_ltProperty.Count; i < Model.PropertyAddData.Count; ++i)
                    {
                        GameObject aGameObject = null;

                        aGameObject = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/GodWeaponWindow_AttributeModel.prefab",
                                    m_curLevelpropertyTabel.transform);
                        if (aGameObject == null)
                        {
                            break;
                        }
                        var cellPanel = aGameObject.GetComponent<UiAmuletEquipPropertyModelPanel>();
                        if (cellPanel == null)
                        {
                            UiLogic.RemovePanel(aGameObject);
                            break;
                        }

                        cellPanel.UiLogic = UiLogic;
                        cellPanel.Init();

                        var nextPropertyValue = Model.AmuletEquipInfo.IsMaxLevel ? 0 : Model.NextPropertyAddData[i].nValue;
                        cellPanel.Setup(Model.GetPropertyData(Model.PropertyAddData[i].nID), Model.PropertyAddData[i].nValue, nextPropertyValue); // 不带飞字动画
                        m_ltProperty.Add(cellPanel);
                    }
                    m_curLevelpropertyTabel.Reposition();
                }
            }

            // Energy equal to the cost is enough. With 100 energy and a cost of 100 the request is
            // sent; with 99 the shortage notice appears and nothing is sent.
            if (m_uiAmuletEquipLogic.MoudlePlay.RoleInfo.AmuletEquipEnergy >= Model.AmuletEquipInfo.AmuletEquipTalentData.amulettalentexp[0].nValue)
            {
                // Only the amulet id is sent, and this method changes no row values itself.
                m_uiAmuletEquipLogic.SendAmuletEquipUpgradeRequest(Model.AmuletEquipInfo.nId);
            }
            else
            {
                m_uiAmuletEquipLogic.MoudlePlay.ShowNotice(90172421);  // 弹出tips 神器灵玉不足 策划要求显示灵玉不足了
            }
        }

        // 清理属性面板
        private void ClearPropertyItem()
        {
            // Null entries are skipped. Each live row is released before its object is removed,
            // and the list is emptied afterwards.
            for (int i = 0; i < m_ltProperty.Count; i++)
            {
                if (m_ltProperty[i] == null)
                {
                    continue;
                }

                m_ltProperty[i].Release();
                UiLogic.RemovePanel(m_ltProperty[i].gameObject);
            }

            m_ltProperty.Clear();
        }

        public override void Release()
        {
            // 停止属性飞字动画
            bIsUpdateProp = false;

            ClearPropertyItem();
            if (m_aSmallItemPane != null)
            {
                m_aSmallItemPane.Release();
            }

            skillInfo = null;

            base.Release();
        }

        public void Reset()
        {
            // Stops the effect and clears the flag but, unlike Release, leaves the rows in place.
            if (EffectCoroutine != null)
            {
                StopCoroutine(EffectCoroutine); // 停止属性飞字动画
            }
            bIsUpdateProp = false;
        }
    }
}
