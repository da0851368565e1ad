/*
 * Builds the auto-fight settings panel. Init copies stored values into toggles and a slider: sell,
 * pickup and AutoUseBlood values come from the logic object's AutoSellConfigSetter, and plan
 * selections come from the role's current skill and jewel plans. It then attaches click and slider
 * handlers. The sell, pickup and AutoUseBlood handlers write widget state back to the config. When
 * MoudlePlay.bInBattleServer is set, they instead restore the widgets from the stored config and
 * show notice 90160800. Plan clicks are forwarded to the logic object, and its
 * EventRefreshSkillPlan and EventRefreshJewelPlan re-sync the plan toggles when they fire. Release
 * undoes the slider delegate and the event subscriptions made in Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [Serializable]
    public class UiAutoFightSettingBoard : UiSettingBoardBase
    {
        /// <summary>
        /// Pairs an item quality with its toggle; m_eQualityType is the key looked up in
        /// AutoSellChannel or PickupItemChannel, depending on which array holds the entry.
        /// </summary>
        [Serializable]
        public class AutoFightSettingCheckBoxItem
        {
            public E_Quality m_eQualityType;
            public UIToggle m_uiToggleCheck = null;
        };

        /// <summary>
        /// Toggle and slider for the AutoUseBlood config: the toggle mirrors ConfigState, the
        /// slider mirrors ConfigValue, and both are sent together through SetTempConfig.
        /// </summary>
        [Serializable]
        public class AutoUseBloodSetting
        {
            public UIToggle m_uiToggleCheck = null;
            public UISlider m_uiSliderValue = null;
        };

        /// <summary>
        /// Pairs a plan value with its toggle; the toggle is on when m_ePlanCheckType equals the
        /// role's CurSelectSkill (skill array) or CurSelectSkillJewel (jewel array).
        /// </summary>
        [Serializable]
        public class FightSettingPlanCheckBoxItem
        {
            public E_CheckSkillPlan m_ePlanCheckType;
            public UIToggle m_uiToggleCheck = null;
        };



        /// <summary>
        /// Auto-sell toggles, one per quality; entries that are null or lack a toggle are skipped
        /// by every loop that reads or writes them.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("自动售卖")]
        private AutoFightSettingCheckBoxItem[] m_arrAutoSellCheckBox = null;

        /// <summary>
        /// Auto-pickup toggles, handled like the auto-sell ones but backed by PickupItemChannel
        /// instead of AutoSellChannel.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("自动拾取")]
        private AutoFightSettingCheckBoxItem[] m_arrPickupItemCheckBox = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("自动使用血瓶")]
        private AutoUseBloodSetting m_AutoUseBlood = null;

        /// <summary>
        /// Skill-plan toggles; after Init or a refresh, only the toggles whose plan equals
        /// CurSelectSkill are on.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("设置技能方案")]
        private FightSettingPlanCheckBoxItem[] m_arrSetUseSkillPlan = null;

        /// <summary>
        /// Jewel-plan toggles, synced against CurSelectSkillJewel in the same way as the skill-plan
        /// toggles.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("设置符石方案")]
        private FightSettingPlanCheckBoxItem[] m_arrSetUseJewelPlan = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("挂机ScrollView")]
        private UIScrollView m_uiScrollView = null;


        /// <summary>
        /// Kept so that Release can remove the same EventDelegate instance that Init added to the
        /// slider's onChange list.
        /// </summary>
        private EventDelegate eventUseBloodChange;


        public override void Init(UiSettingLogic iLogic)
        {
            // Everything after the base call depends on m_iLogic; if it is null, no widget is
            // loaded and no handler is attached.
            base.Init(iLogic);

            if (m_iLogic != null)
            {
                #region 更新技能和符石的方案选择
                // Removing before adding keeps one subscription per handler even if Init runs more
                // than once on the same board; Release removes them again.
                m_iLogic.EventRefreshJewelPlan -= RefreshJewelChcek;
                m_iLogic.EventRefreshJewelPlan += RefreshJewelChcek;

                m_iLogic.EventRefreshSkillPlan -= RefreshSkillCheck;
                m_iLogic.EventRefreshSkillPlan += RefreshSkillCheck;
                #endregion

                m_iLogic.CurrentConfigType = m_iLogic.AutoSellConfigSetter;

                //数据初始化
                #region 自动售卖
                if (m_arrAutoSellCheckBox != null)
                {
                    for (int i = 0; i < m_arrAutoSellCheckBox.Length; i++)
                    {
                        if (m_arrAutoSellCheckBox[i] != null && m_arrAutoSellCheckBox[i].m_uiToggleCheck != null)
                        {
                            // A quality missing from AutoSellChannel shows as unchecked; for
                            // example, if the channel holds an entry for only one quality, every
                            // other toggle is Set(false).
                            if (m_iLogic.AutoSellConfigSetter.AutoSellChannel.ContainsKey(m_arrAutoSellCheckBox[i].m_eQualityType))
                            {
                                bool checkValue = m_iLogic.AutoSellConfigSetter.AutoSellChannel[m_arrAutoSellCheckBox[i].m_eQualityType];
                                //设置选中
                                m_arrAutoSellCheckBox[i].m_uiToggleCheck.Set(checkValue);
                            }
                            else
                            {
                                m_arrAutoSellCheckBox[i].m_uiToggleCheck.Set(false);
                            }

                            // The handler ignores which toggle was clicked and rewrites every
                            // quality from the current toggle states.
                            ToolsForUI.AddClickEvent(m_arrAutoSellCheckBox[i].m_uiToggleCheck.gameObject, OnChangeSettingAutoSell);
                        }
                    }
                }
                #endregion

                #region 自动拾取
                if (m_arrPickupItemCheckBox != null)
                {
                    for (int i = 0; i < m_arrPickupItemCheckBox.Length; i++)
                    {
                        if (m_arrPickupItemCheckBox[i] != null && m_arrPickupItemCheckBox[i].m_uiToggleCheck != null)
                        {
                            // Same missing-key-is-unchecked rule as auto-sell, applied against
                            // PickupItemChannel.
                            if (m_iLogic.AutoSellConfigSetter.PickupItemChannel.ContainsKey(m_arrPickupItemCheckBox[i].m_eQualityType))
                            {
                                bool checkValue = m_iLogic.AutoSellConfigSetter.PickupItemChannel[m_arrPickupItemCheckBox[i].m_eQualityType];
                                //设置选中
                                m_arrPickupItemCheckBox[i].m_uiToggleCheck.Set(checkValue);
                            }
                            else
                            {
                                m_arrPickupItemCheckBox[i].m_uiToggleCheck.Set(false);
                            }

                            ToolsForUI.AddClickEvent(m_arrPickupItemCheckBox[i].m_uiToggleCheck.gameObject, OnChangeSettingPickUp);
                        }
                    }
                }
                #endregion

                #region 技能切换方案
                if (m_arrSetUseSkillPlan != null)
                {
                    for (int i = 0; i < m_arrSetUseSkillPlan.Length; i++)
                    {
                        if (m_arrSetUseSkillPlan[i] != null && m_arrSetUseSkillPlan[i].m_uiToggleCheck != null)
                        {
                            // Each entry is explicitly set on or off, so after this loop the
                            // toggles match CurSelectSkill.
                            bool checkValue = m_iLogic.Master.MoudlePlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.CurSelectSkill == m_arrSetUseSkillPlan[i].m_ePlanCheckType;
                            m_arrSetUseSkillPlan[i].m_uiToggleCheck.Set(checkValue);


                            ToolsForUI.AddClickEvent(m_arrSetUseSkillPlan[i].m_uiToggleCheck.gameObject, OnSettingSkill);
                        }
                    }

                }

                #endregion

                #region 技能符石切换方案
                if (m_arrSetUseJewelPlan != null)
                {
                    for (int i = 0; i < m_arrSetUseJewelPlan.Length; i++)
                    {
                        if (m_arrSetUseJewelPlan[i] != null && m_arrSetUseJewelPlan[i].m_uiToggleCheck != null)
                        {
                            // Same sync as the skill plans, compared against CurSelectSkillJewel.
                            bool checkValue = m_iLogic.Master.MoudlePlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.CurSelectSkillJewel == m_arrSetUseJewelPlan[i].m_ePlanCheckType;
                            m_arrSetUseJewelPlan[i].m_uiToggleCheck.Set(checkValue);


                            ToolsForUI.AddClickEvent(m_arrSetUseJewelPlan[i].m_uiToggleCheck.gameObject, OnSettingSkillJewel);
                        }
                    }
                }
                #endregion

                #region 自动使用血瓶
                // This block needs the container, the toggle and the slider; if any is missing, no
                // handler is attached and eventUseBloodChange stays null.
                if (m_AutoUseBlood != null&& m_AutoUseBlood.m_uiToggleCheck != null&& m_AutoUseBlood.m_uiSliderValue != null)
                {
                    // AutoUseBlood.Init runs before ConfigState and ConfigValue are read, so the
                    // widgets show whatever state it prepares.
                    m_iLogic.AutoSellConfigSetter.AutoUseBlood.Init();
                    //设置
                    m_AutoUseBlood.m_uiToggleCheck.Set(m_iLogic.AutoSellConfigSetter.AutoUseBlood.ConfigState);
                    // The slider value is assigned before eventUseBloodChange is added, so this
                    // initial assignment cannot reach OnAutoUseBloodSliderValueChange.
                    m_AutoUseBlood.m_uiSliderValue.value = m_iLogic.AutoSellConfigSetter.AutoUseBlood.ConfigValue;

                    ToolsForUI.AddClickEvent(m_AutoUseBlood.m_uiToggleCheck.gameObject, OnChangeSettingAutoUseBlood);

                    eventUseBloodChange = new EventDelegate(OnAutoUseBloodSliderValueChange);
                    m_AutoUseBlood.m_uiSliderValue.onChange.Add(eventUseBloodChange);
         
                }
                #endregion
            }
        }

        /// <summary>
        /// 更新技能方案的选择
        /// </summary>
        private void RefreshSkillCheck()
        {
            // Runs on EventRefreshSkillPlan; repeats the Init sync of the skill toggles without
            // attaching the click handlers again.
            if (m_arrSetUseSkillPlan != null)
            {
                for (int i = 0; i < m_arrSetUseSkillPlan.Length; i++)
                {
                    if (m_arrSetUseSkillPlan[i] != null && m_arrSetUseSkillPlan[i].m_uiToggleCheck != null)
                    {
                        bool checkValue = m_iLogic.Master.MoudlePlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.CurSelectSkill == m_arrSetUseSkillPlan[i].m_ePlanCheckType;
                        m_arrSetUseSkillPlan[i].m_uiToggleCheck.Set(checkValue);
                    }
                }

            }
        }
        /// <summary>
        /// 更新符石方案的选择
        /// </summary>
        private void RefreshJewelChcek()
        {
            // Runs on EventRefreshJewelPlan; repeats the Init sync of the jewel toggles without
            // attaching the click handlers again.
            if (m_arrSetUseJewelPlan != null)
            {
                for (int i = 0; i < m_arrSetUseJewelPlan.Length; i++)
                {
                    if (m_arrSetUseJewelPlan[i] != null && m_arrSetUseJewelPlan[i].m_uiToggleCheck != null)
                    {
                        bool checkValue = m_iLogic.Master.MoudlePlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.CurSelectSkillJewel == m_arrSetUseJewelPlan[i].m_ePlanCheckType;
                        m_arrSetUseJewelPlan[i].m_uiToggleCheck.Set(checkValue);
                    }
                }
            }
        }
        /// <summary>
        /// 点击技能方案
        /// </summary>
        /// <param name="go"></param>
        private void OnSettingSkill(GameObject go)
        {
            // go is not used: every checked toggle is forwarded to SetSkillPlan in array order.
            // With two toggles checked, SetSkillPlan is called twice; with none checked, it is not
            // called.
            if (m_arrSetUseSkillPlan != null)
            {
                for (int i = 0; i < m_arrSetUseSkillPlan.Length; i++)
                {
                    if (m_arrSetUseSkillPlan[i] != null && m_arrSetUseSkillPlan[i].m_uiToggleCheck != null && m_arrSetUseSkillPlan[i].m_uiToggleCheck.value)
                    {
                        m_iLogic.SetSkillPlan(m_arrSetUseSkillPlan[i].m_ePlanCheckType);
                    }
                }

            }
        }

        /// <summary>
        /// 点击符石方案
        /// </summary>
        /// <param name="go"></param>
        private void OnSettingSkillJewel(GameObject go)
        {
            // Same scan as OnSettingSkill, forwarding each checked jewel plan to
            // SetSkillJewelPlan.
            if (m_arrSetUseJewelPlan != null)
            {
                for (int i = 0; i < m_arrSetUseJewelPlan.Length; i++)
                {
                    if (m_arrSetUseJewelPlan[i] != null && m_arrSetUseJewelPlan[i].m_uiToggleCheck != null && m_arrSetUseJewelPlan[i].m_uiToggleCheck.value)
                    {
                        m_iLogic.SetSkillJewelPlan(m_arrSetUseJewelPlan[i].m_ePlanCheckType);
                    }
                }
            }
        }
        /// <summary>
        /// 改变系统设置 自动售卖
        /// </summary>
        /// <param name="go"></param>
        private void OnChangeSettingAutoSell(GameObject go)
        {
            if (m_iLogic != null)
            {
                //复原显示
                if (m_iLogic.Master.MoudlePlay.bInBattleServer)
                {
                    // On the battle server the click is rejected: the toggles are restored from
                    // AutoSellChannel with the same missing-key-is-false rule as Init, so the
                    // user's change is undone before the notice is shown.
                    for (int i = 0; i < m_arrAutoSellCheckBox.Length; i++)
                    {
                        if (m_arrAutoSellCheckBox[i] != null && m_arrAutoSellCheckBox[i].m_uiToggleCheck != null)
                        {
                            if (m_iLogic.AutoSellConfigSetter.AutoSellChannel.ContainsKey(m_arrAutoSellCheckBox[i].m_eQualityType))
                            {
                                bool checkValue = m_iLogic.AutoSellConfigSetter.AutoSellChannel[m_arrAutoSellCheckBox[i].m_eQualityType];
                                //设置选中
                                m_arrAutoSellCheckBox[i].m_uiToggleCheck.Set(checkValue);
                            }
                            else
                            {
                                m_arrAutoSellCheckBox[i].m_uiToggleCheck.Set(false);
                            }
                        }
                    }
                    m_iLogic.Master.MoudlePlay.ShowNotice(90160800);
                    // Returning here leaves AutoSellChannel untouched.
                    return;
                }

                if (m_arrAutoSellCheckBox != null)
                {
                    for (int i = 0; i < m_arrAutoSellCheckBox.Length; i++)
                    {
                        if (m_arrAutoSellCheckBox[i] != null && m_arrAutoSellCheckBox[i].m_uiToggleCheck != null)
                        {
                            // Writes every toggle through the indexer, not only the clicked one;
                            // for example, ticking one quality writes true for it and rewrites the
                            // others with their unchanged values.
                            m_iLogic.AutoSellConfigSetter.AutoSellChannel[m_arrAutoSellCheckBox[i].m_eQualityType] = m_arrAutoSellCheckBox[i].m_uiToggleCheck.value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 改变系统设置 自动拾取
        /// </summary>
        /// <param name="go"></param>
        private void OnChangeSettingPickUp(GameObject go)
        {
            if (m_iLogic != null)
            {
                //复原显示
                if (m_iLogic.Master.MoudlePlay.bInBattleServer)
                {
                    // The battle-server rejection for pickup mirrors the auto-sell one, restoring
                    // the toggles from PickupItemChannel.
                    for (int i = 0; i < m_arrPickupItemCheckBox.Length; i++)
                    {
                        if (m_arrPickupItemCheckBox[i] != null && m_arrPickupItemCheckBox[i].m_uiToggleCheck != null)
                        {
                            if (m_iLogic.AutoSellConfigSetter.PickupItemChannel.ContainsKey(m_arrPickupItemCheckBox[i].m_eQualityType))
                            {
                                bool checkValue = m_iLogic.AutoSellConfigSetter.PickupItemChannel[m_arrPickupItemCheckBox[i].m_eQualityType];
                                //设置选中
                                m_arrPickupItemCheckBox[i].m_uiToggleCheck.Set(checkValue);
                            }
                            else
                            {
                                m_arrPickupItemCheckBox[i].m_uiToggleCheck.Set(false);
                            }
                        }
                    }
                    m_iLogic.Master.MoudlePlay.ShowNotice(90160800);
                    return;
                }

                if (m_arrPickupItemCheckBox != null)
                {
                    for (int i = 0; i < m_arrPickupItemCheckBox.Length; i++)
                    {
                        if (m_arrPickupItemCheckBox[i] != null && m_arrPickupItemCheckBox[i].m_uiToggleCheck != null)
                        {
                            // All pickup toggles are written back, as in OnChangeSettingAutoSell.
                            m_iLogic.AutoSellConfigSetter.PickupItemChannel[m_arrPickupItemCheckBox[i].m_eQualityType] = m_arrPickupItemCheckBox[i].m_uiToggleCheck.value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 改变系统设置 自动使用血瓶
        /// </summary>
        /// <param name="go"></param>
        private void OnChangeSettingAutoUseBlood(GameObject go)
        {
            // In battle, the toggle and slider are reset from the stored AutoUseBlood config and
            // the notice is shown; nothing is saved.
            if (m_iLogic.Master.MoudlePlay.bInBattleServer)
            {
                m_AutoUseBlood.m_uiToggleCheck.Set(m_iLogic.AutoSellConfigSetter.AutoUseBlood.ConfigState);
                m_AutoUseBlood.m_uiSliderValue.value = m_iLogic.AutoSellConfigSetter.AutoUseBlood.ConfigValue;
                m_iLogic.Master.MoudlePlay.ShowNotice(90160800);
                return;
            }

            // Outside battle, the toggle click reuses the slider handler, which sends the toggle
            // state and the slider value together.
            OnAutoUseBloodSliderValueChange();
        }
        /// <summary>
        /// 改变系统设置 状态改变时
        /// </summary>
        private void OnAutoUseBloodSliderValueChange()
        {
            // Called both by the slider's onChange and by the toggle click; the battle-server
            // branch restores the widgets and returns before SetTempConfig.
            if (m_iLogic.Master.MoudlePlay.bInBattleServer)
            {
                m_AutoUseBlood.m_uiToggleCheck.Set(m_iLogic.AutoSellConfigSetter.AutoUseBlood.ConfigState);
                m_AutoUseBlood.m_uiSliderValue.value = m_iLogic.AutoSellConfigSetter.AutoUseBlood.ConfigValue;
                (m_AutoUseBlood.m_uiSliderValue.thumb.Find("label")).GetComponent<UILabel>().text = (int)(m_iLogic.AutoSellConfigSetter.AutoUseBlood.ConfigValue * 100) + "%";
                m_iLogic.Master.MoudlePlay.ShowNotice(90160800);
                return;
            }

            // SetTempConfig receives both current widget values, so moving the slider also resends
            // the toggle state, and a toggle click also resends the slider value.
            m_iLogic.AutoSellConfigSetter.AutoUseBlood.SetTempConfig(m_AutoUseBlood.m_uiToggleCheck.value, m_AutoUseBlood.m_uiSliderValue.value);
        }

        public override void Release()
        {
            // Removes the exact delegate added in Init, guarded by the container and slider
            // checks.
            if (m_AutoUseBlood != null && m_AutoUseBlood.m_uiSliderValue != null)
            {
                m_AutoUseBlood.m_uiSliderValue.onChange.Remove(eventUseBloodChange);
            }
            if (m_iLogic != null)
            {
                // Drops the refresh subscriptions made in Init, so these handlers are no longer
                // called through the logic object's events.
                m_iLogic.EventRefreshJewelPlan -= RefreshJewelChcek;
                m_iLogic.EventRefreshSkillPlan -= RefreshSkillCheck;
            }
        }
    }
}
