/*
 * Drives the center section of an artifact equip window from its data model. OnUpdate switches
 * between the unlocked and locked views, rebuilds the skill icon list from a prefab, fills in
 * level, name and icon, and animates the combat power label from its previous value. Init wires
 * two child detail panels to the shared UiLogic and to that logic's data models; the skill detail
 * panel starts hidden and opens when a skill icon is clicked, which hands the chosen skill to the
 * logic's skill data model. Extra OnUpdate arguments, a state plus a skill id, can open the
 * details view, play the level-up effect, or play one skill's level-up effect. Release frees the
 * child panels, the loaded effect and the skill icons.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;
using System;
namespace RENLABEX.Ui
{
    /// <summary>
    /// Model is typed as the logic's center model, and everything OnUpdate displays is read from
    /// Model.EquipInfo.
    /// </summary>
    public class UiAmuletEquipCenterPanel : UiDataModelBasePanel<UiAmuletEquipLogic.AmuletEquipCenterModel>
    {
        [SerializeField]
        [Header("神器装备属性面板")]
        private UiAmuletEquipPropertyPanel m_uiAmuletEquipPropertyPanel;

        [SerializeField]
        [Header("技能属性面板")]
        private UiAmuletEquipSkillPropertyPanel m_uiAmuletEquipSkillPropertyPanel;

        [SerializeField]
        [Header("未解锁提示")]
        private GameObject m_lockHint;

        [SerializeField]
        [Header("技能列表ScrollView")]
        private UIScrollView m_skillScrollView;

        [SerializeField]
        [Header("技能列表Table")]
        private UITable m_skillTable;

        [SerializeField]
        [Header("神器等级")]
        private UILabel m_labelLevel;

        [SerializeField]
        [Header("中间部分显示神器等级")]
        private UILabel m_labelLevelCenter;

        [SerializeField]
        [Header("神器图标")]
        private UiEffectLoadPanel m_amuletEquipEffect;

        [SerializeField]
        [Header("神器名称")]
        private UILabel m_labelName;

        [SerializeField]
        [Header("名字排位置Table")]
        private UITable m_NameTable;

        [SerializeField]
        [Header("中间部分根节点")]
        private GameObject m_centerRoot;

        [SerializeField]
        [Header("未解锁时中间部分提示")]
        private GameObject m_lockCenterHint;

        [SerializeField]
        [Header("战斗力gs")]
        private UILabel m_labelGS;

        [SerializeField]
        [Header("升级特效挂点")]
        private UiEffectLoadPanel m_upgradeEffect;

        [SerializeField]
        [Header("红点")]
        private UISprite m_redPoint;

        [SerializeField]
        [Header("神器装备说明按钮")]
        private GameObject m_btnAmuletEquipExplain;

        /// <summary>
        /// Set in Init by casting UiLogic with as, so the handlers and OnUpdate below rely on Init
        /// having run with a UiAmuletEquipLogic.
        /// </summary>
        private UiAmuletEquipLogic m_uiAmuletEquipLogic;
        
        /// <summary>
        /// Path passed to the loader by AddEffect's callback; RemoveEffect releases the resource
        /// through it and then clears it. It is set even when the loaded object came back null.
        /// </summary>
        private string effectSourcePath;

        /// <summary>
        /// Pooled effect instance created by AddEffect; RemoveEffect returns it to the Engine pool.
        /// </summary>
        private GameObject qualityEffectGo;

        /// <summary>
        /// Skill icon components built in OnUpdate; the click handlers search this list by click
        /// root or by skill id.
        /// </summary>
        private List<AmuletEquipSkillInfo> m_ltSkillPanel;

        /// <summary>
        /// -1 means no combat power has been shown yet: the first update writes the value directly,
        /// and later ones animate from this stored value, e.g. 1200 to 1350.
        /// </summary>
        private int m_oldGSValue = -1;

        public override void Init()
        {
            m_uiAmuletEquipLogic = UiLogic as UiAmuletEquipLogic;

            if(m_redPoint != null)
                ToolsForUI.FastSetActive(m_redPoint, false);

            if (m_upgradeEffect != null)
            {
                m_upgradeEffect.UiLogic = UiLogic;
                m_upgradeEffect.Init();
            }

            // The property panel shows the logic's property data model, and its skill click
            // callback is routed to OnSkillClick so the panel can open a skill's details.
            if (m_uiAmuletEquipPropertyPanel != null)
            {
                m_uiAmuletEquipPropertyPanel.UiLogic = UiLogic;
                m_uiAmuletEquipPropertyPanel.Init();
                m_uiAmuletEquipPropertyPanel.Setup(m_uiAmuletEquipLogic.AmuletEquipPropertyDataModel);
                m_uiAmuletEquipPropertyPanel.OnClickSkill = OnSkillClick;
            }

            // The skill detail panel is set up now but kept hidden until a skill icon is clicked.
            if (m_uiAmuletEquipSkillPropertyPanel != null)
            {
                m_uiAmuletEquipSkillPropertyPanel.UiLogic = UiLogic;
                m_uiAmuletEquipSkillPropertyPanel.Init();
                m_uiAmuletEquipSkillPropertyPanel.Setup(m_uiAmuletEquipLogic.AmuletEquipSkillPropertyDataModel);
                CTools.SetActive(m_uiAmuletEquipSkillPropertyPanel.gameObject, false);
            }

            if (m_btnAmuletEquipExplain != null)
            {
                UIEventListener.Get(m_btnAmuletEquipExplain).onClick = OnExplainBtnClick;
            }

            // The base Init runs only after the child panels and click handlers are wired.
            base.Init();
        }

        protected override void OnUpdate(params object[] pars)
        {
            // Without equip info nothing is refreshed, and base.OnUpdate is skipped as well.
            if (Model.EquipInfo == null)
                return;
            // An open artifact with no level data is logged as an error and the update stops,
            // since the level below would be read from that null.
            if (Model.EquipInfo.AmuletEquipTalentData == null && Model.EquipInfo.isOpen)
            {
                Debug.LogError("未获得等级id且状态为激活状态！！！！！！！！！！！！");
                return;
            }

            // Exactly one of the center root and the locked center hint is visible, chosen by
            // isOpen.
            CTools.SetActive(m_centerRoot, Model.EquipInfo.isOpen);
            CTools.SetActive(m_lockCenterHint, !Model.EquipInfo.isOpen);

            //设置技能图标
            if (m_skillTable != null)
            {
                // The old icons are cleared on every update so the list is rebuilt to match
                // ltSkillInfo; the null check below covers a list that is still null at this
                // point.
                ToolsForUI.ClearPanelList(ref m_ltSkillPanel, UiLogic);

                if (m_ltSkillPanel == null)
                    m_ltSkillPanel = new List<AmuletEquipSkillInfo>();
                for (int i = 0; i < Model.EquipInfo.ltSkillInfo.Count; i++)
                {
                    // Each skill gets a new prefab instance under the table. If the instance lacks
                    // an AmuletEquipSkillInfo component it is removed, so the icon list can end up
                    // shorter than ltSkillInfo.
                    GameObject P_item = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/GodWeaponWindow_SkillModel.prefab", m_skillTable.transform);
                    if (P_item != null)
                    {
                        AmuletEquipSkillInfo skillItem = P_item.GetComponent<AmuletEquipSkillInfo>();
                        if (skillItem != null)
                        {
                            skillItem.UiLogic = UiLogic;
                            skillItem.transform.localPosition = Vector3.zero;
                            skillItem.transform.localScale = Vector3.one;
                            skillItem.Init();
                            skillItem.SetUp(Model.EquipInfo.ltSkillInfo[i], this);
                            // Icon clicks open skill details only while the artifact is open; in
                            // the locked state the handler is cleared so the icons do nothing.
                            if (Model.EquipInfo.isOpen)
                            {
                                UIEventListener.Get(skillItem.m_rootClick).onClick = this.OnSkillClick;
                            }
                            else
                            {
                                UIEventListener.Get(skillItem.m_rootClick).onClick = null;
                            }
                            m_ltSkillPanel.Add(skillItem);
                        }
                        else
                            UiLogic.RemovePanel(P_item);
                    }
                }
                // The table is repositioned after every icon is added, and the scroll view is then
                // reset so the rebuilt list starts from its initial position.
                m_skillTable.Reposition();
            }


            if (m_skillScrollView != null)
            {
                m_skillScrollView.ResetPosition();
            }

            // This branch reads AmuletEquipTalentData, which the check at the top guarantees is
            // non-null whenever isOpen is true.
            if (Model.EquipInfo.isOpen)
            {
                //神器等级
                if (m_labelLevel != null)
                {
                    CTools.SetActive(m_labelLevel.gameObject, true);
                    m_labelLevel.text = CTools.GetTextByStrID(90172847, Model.EquipInfo.AmuletEquipTalentData.amulettalentlevel.ToString());
                }

                if (m_labelName != null)
                {
                    m_labelName.text  =Model.EquipInfo.AmuletEquipItemData.name;
                }
                if (m_NameTable != null)
                {
                    m_NameTable.Reposition();
                }

                if (m_amuletEquipEffect != null)
                {
                    m_amuletEquipEffect.SetEffectIdAndParent(Model.EquipInfo.EquipData.amuletinpanel);
                }

                // The combat power is computed on the client from the logic's base item info. On
                // the first update it is written directly; after that it animates from the
                // previous value. The new value is then stored as the starting point for the next
                // update.
                if (m_labelGS != null && m_uiAmuletEquipLogic.GetAmuletEquipItemBaseInfo() != null)
                {
                    CEquipItemInfo caculatedEquip = GetCaculatedAmuletEquipInfo();
                    if (caculatedEquip != null)
                    {
                        if (m_oldGSValue == -1)
                        {
                            m_labelGS.text = caculatedEquip.nGSValue.ToString();
                        }
                        else
                        {
                            RefreshGsValue(m_oldGSValue, caculatedEquip.nGSValue);
                        }
                        m_oldGSValue = caculatedEquip.nGSValue;
                    }
                }

                if(m_labelLevelCenter != null)
                {
                    m_labelLevelCenter.text = string.Format(CTools.GetTextByStrID(90172057), Model.EquipInfo.AmuletEquipTalentData.amulettalentlevel.ToString());
                }
            }
            else
            {
                // When locked, only the name is shown and the level label is hidden. The combat
                // power and center level labels are left as they were.
                if (m_labelName != null)
                {
                    m_labelName.text = Model.EquipInfo.AmuletEquipItemData.name;
                }
                if (m_labelLevel != null)
                {
                    CTools.SetActive(m_labelLevel.gameObject, false);
                }
            }

            // pars[0] is the notify state and pars[1] the skill id, which must be a boxed int.
            // With fewer than two arguments no notification runs.
            UiAmuletEquipLogic.E_CenterNotifyState e_notifyState = UiAmuletEquipLogic.E_CenterNotifyState.None;
            int skillId = 0;
            if (pars.Length >= 2)
            {
                e_notifyState = (UiAmuletEquipLogic.E_CenterNotifyState)pars[0];
                skillId = (int)pars[1];
                switch (e_notifyState)
                {
                    case UiAmuletEquipLogic.E_CenterNotifyState.None:
                        break;
                    case UiAmuletEquipLogic.E_CenterNotifyState.AmuletEquipClick:
                        // A null sender is passed because the details handler reads only Model,
                        // not its argument.
                        OnAmuletEquipClick(null);
                        break;
                    case UiAmuletEquipLogic.E_CenterNotifyState.LevelupClick:
                        ShowLevelupEffect();
                        break;
                    case UiAmuletEquipLogic.E_CenterNotifyState.ShowSkillLevelupEffect:

                        // The effect plays on every icon whose skill id matches. If the prefab
                        // step dropped that skill's icon, nothing plays.
                        for (int i = 0; i < m_ltSkillPanel.Count; i++)
                        {
                            if (m_ltSkillPanel[i].skillInfo.skillId == skillId)
                            {
                                m_ltSkillPanel[i].ShowLevelupEffect();
                            }
                        }

                        break;
                    default:
                        break;
                }
            }

           
            // The base update runs last, after all of this panel's widgets are refreshed.
            base.OnUpdate(pars);
        }


        /// <summary>
        /// 刷新装备战力
        /// 之所以会有一个老的GS值，是因为UIGrid的重新排列是通过Update实现的，
        /// 而GCD框架又不是每帧都Update Panel，这可能导致当战力刷新是排列没有刷新
        /// 目前的解决方法是传入上一帧的值，在实现滚动效果前隐藏GS，并且在重新排列结束执行滚动战力值得效果
        /// </summary>
        /// <param name="nOldValue"></param>
        /// <param name="nNowGsValue"></param>
        private void RefreshGsValue(int nOldValue, int nNowGsValue)
        {
            // Any running tween on this label is stopped first so that two callbacks never write
            // to it at once.
            TimeCallBack.StopAllSelf(m_labelGS);

            // The callback interpolates by factor and truncates to an int, e.g. old 1200, new
            // 1350, factor 0.5 gives 1275.
            TimeCallBack.DelegateFactorCallBack gsChangeCB = (obj, fFactor) =>
                {
                    m_labelGS.text = ((int)Mathf.Lerp(nOldValue, nNowGsValue, fFactor)).ToString();
                };

            // The tween runs with a duration argument of 1.0, is keyed on the label, and has no
            // completion callback.
            TimeCallBack.BeginForFactorCallBack(m_labelGS, 1.0f, gsChangeCB,null);

            if (m_labelGS != null)
            {
                CEquipItemInfo caculatedEquip = GetCaculatedAmuletEquipInfo();
                if (caculatedEquip != null)
                {
                    m_labelGS.text = caculatedEquip.nGSValue.ToString();
                }
            }
        }

        /// <summary>
        /// 显示神器装备详细属性
        /// </summary>
        /// <param name="go"></param>
        private void OnAmuletEquipClick(GameObject go)
        {
            // When locked, the property panel is reset and hidden and the lock hint is shown. When
            // open, the panel is shown and its model is rebuilt from the current EquipInfo.
            if (m_uiAmuletEquipPropertyPanel != null)
            {
                //未解锁时重置
                if (!Model.EquipInfo.isOpen)
                {
                    m_uiAmuletEquipPropertyPanel.Reset();
                }
                m_uiAmuletEquipPropertyPanel.gameObject.SetActive(Model.EquipInfo.isOpen);
            }
            //未开启时提示神器解锁等级
            if (m_lockHint != null)
            {
                m_lockHint.gameObject.SetActive(!Model.EquipInfo.isOpen);
            }

            //显示详细属性
            if (Model.EquipInfo.isOpen)
            {
                m_uiAmuletEquipLogic.AmuletEquipPropertyDataModel.MakePropertyModel(Model.EquipInfo, UiAmuletEquipLogic.E_PropertyNotifyState.None);
            }
        }


        /// <summary>
        /// 显示神器技能详细属性
        /// </summary>
        /// <param name="go"></param>
        private void OnSkillClick(GameObject go)
        {
            // Finds the icon whose click root is the clicked object, shows the skill detail panel
            // and fills its model with that icon's skill. The search stops at the first match, and
            // an unmatched object does nothing.
            for (int i = 0; i < m_ltSkillPanel.Count; i++)
            {
                if (m_ltSkillPanel[i].m_rootClick == go)
                {
                    if (m_uiAmuletEquipSkillPropertyPanel != null)
                    {
                        CTools.SetActive(m_uiAmuletEquipSkillPropertyPanel.gameObject, true);
                    }
                    m_uiAmuletEquipLogic.AmuletEquipSkillPropertyDataModel.MakeSkillPeopertyModel(m_ltSkillPanel[i].skillInfo);
                    return;
                }
            }
        }

        /// <summary>
        /// 技能红点引导时，显示技能详细属性
        /// </summary>
        /// <param name="skillInfo"></param>
        private void OnSkillClick(CAmuletEquipInfo.AmuletSkillInfo skillInfo)
        {
            // The icon matching the skill id is toggled on and opened through the GameObject
            // overload; every other icon is toggled off, so one selection stays highlighted.
            for (int i = 0; i < m_ltSkillPanel.Count; i++)
            {
                if (m_ltSkillPanel[i].skillInfo.skillId == skillInfo.skillId)
                {
                    m_ltSkillPanel[i].gameObjectToggle.Set(true);
                    OnSkillClick(m_ltSkillPanel[i].m_rootClick);
                }
                else
                {
                    m_ltSkillPanel[i].gameObjectToggle.Set(false);
                }
            }
        }


        private void OnExplainBtnClick(GameObject go)
        {
            // The explain button only forwards to the logic, which decides what to show.
            m_uiAmuletEquipLogic.OnClickAmuletExplain();
        }

        public override void Release()
        {
            // The child panels are released first, then the upgrade effect, the effect loaded by
            // AddEffect, and the skill icons, before the base release.
            if (m_uiAmuletEquipPropertyPanel != null)
            {
                m_uiAmuletEquipPropertyPanel.Release();
            }

            if (m_uiAmuletEquipSkillPropertyPanel != null)
            {
                m_uiAmuletEquipSkillPropertyPanel.Release();
            }

            if (m_upgradeEffect != null)
            {
                m_upgradeEffect.Release();
            }
            RemoveEffect();

            ToolsForUI.ClearPanelList(ref m_ltSkillPanel, UiLogic);
            base.Release();

        }


        /// <summary>
        /// 添加特效
        /// </summary>
        /// <param name="effectId"></param>
        /// <param name="aTransform"></param>
        public void AddEffect(int effectId, Transform aTransform)
        {
            // Ids missing from the SourceData table do nothing. Otherwise the resource loads
            // asynchronously through a callback, so the instance may appear after this method
            // returns.
            GameObject giGameObject = null;
            if (AData<SourceData>.Dict.ContainsKey(effectId))
            {
                ResourceManager.DelegateResourceLoaded createAction = delegate(string strResourcePath, UnityEngine.Object objResource)
                {
                    effectSourcePath = strResourcePath;
                    if (objResource != null)
                    {
                        // A pooled instance is taken under aTransform, reset to unit scale at the
                        // local origin, remembered for RemoveEffect, and moved onto the parent's
                        // layer so it renders with the parent.
                        Transform ti = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.Engine,
                            Vector3.zero, Quaternion.identity, aTransform, null);
                        if (ti != null)
                        {
                            giGameObject = ti.gameObject;
                            giGameObject.transform.parent = aTransform;
                            giGameObject.transform.localScale = Vector3.one;
                            giGameObject.transform.localPosition = Vector3.zero;
                            qualityEffectGo = giGameObject;
                            CEngineTools.ChangeLayer(ti, aTransform.gameObject.layer);
                        }
                    }
                };
                ResourceManager.Instance.LoadResource(
                    AData<SourceData>.Dict[effectId].SourcePath,
                    ResourceManager.E_ResourcePersistType.Dynamic,
                    createAction);
            }
        }

        public void RemoveEffect()
        {
            // The pooled instance is returned before the resource is released, and both fields are
            // cleared so a repeated call does nothing.
            if (qualityEffectGo != null)
            {
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Engine, qualityEffectGo.transform);
                qualityEffectGo = null;
            }

            if (effectSourcePath != null )
            {
                ResourceManager.Instance.ReleaseResource(effectSourcePath);
            }
            effectSourcePath = null;
        }


        /// <summary>
        /// 显示升级特效
        /// </summary>
        public void ShowLevelupEffect()
        {
            if (m_upgradeEffect != null)
            {
                // The level-up effect is only switched on here; its loading and playback belong to
                // the effect panel.
                m_upgradeEffect.SetUpEffectShowSwitch(true);
            }
        }


        /// <summary>
        ///获星值计算（客户端计算）
        /// </summary>
        private CEquipItemInfo GetCaculatedAmuletEquipInfo()
        {
            // Returns null when the logic or its base item info is missing, or when that info is
            // not a CEquipItemInfo. Otherwise the item logic derives a calculated copy whose
            // nGSValue feeds the combat power label.
            if (m_uiAmuletEquipLogic != null && m_uiAmuletEquipLogic.GetAmuletEquipItemBaseInfo() != null)
            {
                CEquipItemInfo equipIteminfo = m_uiAmuletEquipLogic.GetAmuletEquipItemBaseInfo() as CEquipItemInfo;
                if (equipIteminfo != null)
                {
                    CEquipItemInfo calculateInfo = m_uiAmuletEquipLogic.MoudlePlay.ItemLogic.GetCaculatedEquip(equipIteminfo);
                    return calculateInfo;
                }
            }
           return null;
        }
    }
}
