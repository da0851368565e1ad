/*
 * Builds the upgrade panel: the stage name and icon, a sorted list of current properties, a
 * ten-star row for progress within the current block of levels, the materials needed, and the
 * upgrade, auto-upgrade and cancel buttons. Item rows are recreated from scratch on each refresh
 * through ClearPanelList and AddPanelList. Manual upgrade calls DoUpgrate once. Auto-upgrade
 * repeats it on a 0.7 second timer keyed by m_OneKey until the card is missing, the level is full,
 * materials run short or the user cancels. The red tip is recomputed whenever materials, coins or
 * the displayed level change.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.UI
{
    public class UiNewMouthCardUpradePanel : NGUIPanelBase
    {
        /// <summary>
        /// 阶段名字
        /// </summary>
        [SerializeField, Tooltip("阶段名字")]
        private UILabel m_LabUpgradeName;

        /// <summary>
        /// 图片
        /// </summary>
        [SerializeField, Tooltip("图片")]
        private RenlabexUISprite m_SprUpgrade;

        /// <summary>
        /// 属性挂点
        /// </summary>
        [SerializeField, Tooltip("属性挂点")]
        private UITable m_uiTabProps;

        /// <summary>
        /// star挂点
        /// </summary>
        [SerializeField, Tooltip("star挂点")]
        private UITable m_uiTabStars;

        /// <summary>
        /// 升级道具Table
        /// </summary>
        [SerializeField, Tooltip("升级道具Table")]
        private UITable m_uiTabUpgradeGoods;

        /// <summary>
        /// 按钮组控显隐
        /// </summary>
        [SerializeField, Tooltip("按钮组控显隐")]
        private GameObject m_objBtnShow;

        /// <summary>
        /// 升级按钮
        /// </summary>
        [SerializeField, Tooltip("升级按钮")]
        private GameObject m_objUpgrade;

        /// <summary>
        /// 一键升级按钮
        /// </summary>
        [SerializeField, Tooltip("一键升级按钮")]
        private GameObject m_objAutoUpgrade;

        /// <summary>
        /// 取消升级按钮
        /// </summary>
        [SerializeField, Tooltip("取消升级按钮")]
        private GameObject m_objUnUpgrade;

        /// <summary>
        /// 红点
        /// </summary>
        [SerializeField, Tooltip("红点")]
        private GameObject m_objRedTip;

        /// <summary>
        /// 等级满了的展示
        /// </summary>
        [SerializeField, Tooltip("等级满了的展示")]
        private GameObject m_objNone;

        /// <summary>
        /// 月卡失效的展示
        /// </summary>
        [SerializeField, Tooltip("月卡失效的展示")]
        private GameObject m_objNotEffect;

        /// <summary>
        /// Scratch field shared by SetStarPanel, SetNeedItemPanel and SetRedTipState. Each of them
        /// nulls it and looks it up again for CurLevelID, so none relies on another's value.
        /// </summary>
        private NewMouthCardUpgradeData data;

        private UiNewMouthCardUpradeLogic m_uiLogic;

        /// <summary>
        /// The three lists hold spawned row panels. They are cleared before each rebuild and in
        /// Release so that rows do not pile up.
        /// </summary>
        private List<UiNewMouthCardUpradePropPanel> m_PropPanel;

        private List<UiFaQiUpgradeStarPanel> m_starPanel;

        private List<UiCommonSmallItemPanel> m_SmallItemPanel;

        /// <summary>
        /// True while the repeating timer runs. The designer reads it through AutoState, and
        /// ShowPanel uses it to keep the cancel button visible across level-ups.
        /// </summary>
        private bool m_bIsAutoUpgrate = false;

        /// <summary>
        /// Private copy of the logic's property list, so sorting it never reorders the logic's own
        /// list. The row lambda indexes into it.
        /// </summary>
        private List<IdAndIntValue> lt_PropIds = new List<IdAndIntValue>();
        /// <summary>
        /// Identity key for the auto-upgrade timer. StopAllSelf with this key cancels only this
        /// panel's timer.
        /// </summary>
        private object m_OneKey = new object();

        public override void Init()
        {
            this.m_uiLogic = base.UiLogic as UiNewMouthCardUpradeLogic;
            // Removing before adding keeps each handler subscribed exactly once, even if Init runs
            // again without Release.
            this.m_uiLogic.EventRefreshUpgrate -= ShowItemUpgradePanel;
            this.m_uiLogic.EventRefreshUpgrate += ShowItemUpgradePanel;

            m_uiLogic.MoudlePlay.LogicNewMouthCard.EventUpStepLevel -= ShowPanel;
            m_uiLogic.MoudlePlay.LogicNewMouthCard.EventUpStepLevel += ShowPanel;
            m_uiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= SetRedTipState;
            m_uiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += SetRedTipState;
            // A fresh delegate wrapping the same method still compares equal, so this removal
            // matches the earlier subscription.
            m_uiLogic.MoudlePlay.EventCoinNumChanged -= new System.Action<E_CoinType, int, int>(UpdateItemMaterial);
            m_uiLogic.MoudlePlay.EventCoinNumChanged += new System.Action<E_CoinType, int, int>(UpdateItemMaterial);

            ToolsForUI.AddClickEvent(m_objAutoUpgrade, this.TryAutoUpgrade);
            ToolsForUI.AddClickEvent(m_objUpgrade, this.TryUpgrade);
            ToolsForUI.AddClickEvent(m_objUnUpgrade, this.UnUpgrade);
            base.Init();
        }
        public override void Release()
        {
            data = null;
            // Stops auto-upgrade first, while m_uiLogic is still usable by SetRedTipState inside
            // UnUpgrade.
            UnUpgrade(null);
            m_uiLogic.EventRefreshUpgrate -= ShowItemUpgradePanel;
            m_uiLogic.MoudlePlay.LogicNewMouthCard.EventUpStepLevel -= ShowPanel;
            m_uiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= SetRedTipState;
            m_uiLogic.MoudlePlay.EventCoinNumChanged -= new System.Action<E_CoinType, int, int>(UpdateItemMaterial);

            ToolsForUI.ClearPanelList(ref m_PropPanel, m_uiLogic);
            ToolsForUI.ClearPanelList(ref m_starPanel, m_uiLogic);
            ToolsForUI.ClearPanelList(ref m_SmallItemPanel, m_uiLogic);
            base.Release();
        }

        /// <summary>
        /// Cancel handler, also called directly with null. It shows the upgrade and auto buttons
        /// and hides the cancel, full-level and not-effect views.
        /// </summary>
        public void UnUpgrade(GameObject go)
        {
            m_bIsAutoUpgrate = false;
            global::TimeCallBack.StopAllSelf(m_OneKey);
            SetUpgrateBtnActive(false, false, false);
            SetRedTipState();
        }

        private void TryUpgrade(GameObject go)
        {
            DoUpgrate(null);
        }

        /// <summary>
        /// Switches the buttons to cancel-only, then runs DoUpgrate repeatedly every 0.7 seconds.
        /// DoUpgrate itself stops the timer when a check fails.
        /// </summary>
        private void TryAutoUpgrade(GameObject go)
        {
            m_bIsAutoUpgrate = true;
            SetUpgrateBtnActive(true, false, false);
            global::TimeCallBack.BeginForNormalCallBack(m_OneKey, 0.7f, DoUpgrate, global::TimeCallBack.E_Style.E_Style_Repeat);
        }

        public void ShowPanel(NewMouthCardUpgradeData Updatedata)
        {
            if (Updatedata != null)
            {
                if (m_LabUpgradeName != null)
                {
                    // Name label comes from a format text looked up by ID, filled with the
                    // localized stage name and its state value.
                    m_LabUpgradeName.text = CTools.GetTextByStrID(90201051, CTools.GetTextByStrID(Updatedata.name), Updatedata.state);
                }
                base.SetIcon(m_SprUpgrade, Updatedata.icon);
            }

            bool isFullLevel = this.m_uiLogic.IsFullLevel();
            // Passes the current auto flag, so a level-up that arrives during auto-upgrade keeps
            // showing only the cancel button.
            SetUpgrateBtnActive(m_bIsAutoUpgrate, isFullLevel);
        }

        /// <summary>
        /// 升级属性部分
        /// </summary>
        public void ShowItemUpgradePanel(bool isShow = false)
        {
            // Order matters only in that the red tip is computed last, after SetStarPanel and
            // SetNeedItemPanel have refreshed the shared data field.
            SetPropPanel(isShow);
            SetStarPanel(isShow);
            SetNeedItemPanel();
            SetRedTipState();
        }

        private void SetPropPanel(bool isShow = false)
        {
            if (m_uiTabProps != null)
            {
                ToolsForUI.ClearPanelList(ref m_PropPanel, m_uiLogic);
                lt_PropIds.Clear();
                List<IdAndIntValue> ProPlists = m_uiLogic.GetCurProp();
                // Copies each entry into a new IdAndIntValue instead of holding the logic's
                // objects.
                foreach (var item in ProPlists)
                {
                    IdAndIntValue idAndInt = new IdAndIntValue();
                    idAndInt.nID = item.nID;
                    idAndInt.nValue = item.nValue;
                    lt_PropIds.Add(idAndInt);
                }
                // With no properties, no rows are spawned and the table is just repositioned
                // empty.
                if (lt_PropIds.Count != 0)
                {
                    lt_PropIds.Sort(FaQiPropSort);
                    ToolsForUI.AddPanelList(ref m_PropPanel, m_uiLogic, lt_PropIds.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/MonthlyCard_Strengthen_List.prefab", m_uiTabProps.transform,
                        (UiNewMouthCardUpradePropPanel item, int idx) =>
                        {
                            item.UiLogic = m_uiLogic;
                            item.Init();
                            item.SetData(lt_PropIds[idx].nID, lt_PropIds[idx].nValue, isShow);
                        });
                }
                m_uiTabProps.Reposition();
            }
        }

        /// <summary>
        /// Ascending order by nID. For example, nID 3 against 5 returns -1, so property 3 is listed
        /// first. Equal IDs keep no defined order.
        /// </summary>
        public int FaQiPropSort(IdAndIntValue a, IdAndIntValue b)
        {
            if (a.nID > b.nID)
                return 1;
            else if (a.nID < b.nID)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// star部分
        /// </summary>
        private void SetStarPanel(bool isUpgrade = false)
        {
            if (m_uiTabStars != null)
            {
                ToolsForUI.ClearPanelList(ref m_starPanel, m_uiLogic);

                int nStarCount = 0;
                data = null;
                // Lit star count rules: a full level lights 10, level 0 lights 0, and otherwise
                // level modulo 10 is used with 0 mapped to 10. Level 23 gives 3 and level 20 gives
                // 10. With no record for the ID, 0 stars are lit.
                if (AData<NewMouthCardUpgradeData>.Dict.TryGetValue(m_uiLogic.CurLevelID, out data))
                {
                    if (m_uiLogic.IsFullLevel())
                    {
                        nStarCount = 10;
                    }
                    else if (data.level == 0)
                    {
                        nStarCount = 0;
                    }
                    else
                    {
                        nStarCount = data.level % 10;
                        if (nStarCount == 0)
                        {
                            nStarCount = 10;
                        }
                    }
                }

                // Always spawns 10 stars. Star idx+1 is lit when nStarCount is at least idx+1, so
                // a count of 3 lights stars 1 to 3.
                ToolsForUI.AddPanelList(ref m_starPanel, m_uiLogic, 10, "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/MonthlyCard_Strengthen_StarModel.prefab", m_uiTabStars.transform,
                    (UiFaQiUpgradeStarPanel item, int idx) =>
                    {
                        item.UiLogic = m_uiLogic;
                        item.Init();
                        item.SetStarEffectData(idx + 1, nStarCount, isUpgrade, (nStarCount >= idx + 1));
                    });
                m_uiTabStars.Reposition();
            }
        }

        /// <summary>
        /// 升级消耗道具部分
        /// </summary>
        private void SetNeedItemPanel()
        {
            if (m_uiTabUpgradeGoods != null)
            {
                ToolsForUI.ClearPanelList(ref m_SmallItemPanel, m_uiLogic);
                data = null;
                // With no record or an empty needs list, no material rows are shown.
                if (AData<NewMouthCardUpgradeData>.Dict.TryGetValue(m_uiLogic.CurLevelID, out data))
                {
                    List<IdAndIntValue> UpdateNeedItem = data.lt_Needs;

                    if (UpdateNeedItem != null && UpdateNeedItem.Count != 0)
                    {
                        ToolsForUI.AddPanelList(ref m_SmallItemPanel, m_uiLogic, UpdateNeedItem.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/MonthlyCard_Strengthen_ItemModel.prefab", m_uiTabUpgradeGoods.transform,
                            (UiCommonSmallItemPanel item, int idx) =>
                            {
                                item.UiLogic = m_uiLogic;
                                item.Init();
                                ItemBaseData itemdata = null;
                                // If the item ID has no ItemBaseData, itemdata stays null and is
                                // passed on with the required count.
                                AData<ItemBaseData>.Dict.TryGetValue(UpdateNeedItem[idx].nID, out itemdata);
                                item.SetItemData(itemdata, UpdateNeedItem[idx].nValue);
                            });
                    }
                }
                m_uiTabUpgradeGoods.Reposition();
            }
        }


        /// <summary>
        /// Priority of views: isHadEffect hides every button and the full-level view and shows the
        /// not-effect view. Otherwise isMax shows the full-level view and hides the buttons.
        /// Otherwise auto mode shows only cancel, and manual mode shows upgrade and auto.
        /// </summary>
        private void SetUpgrateBtnActive(bool bIsAuto, bool isMax = false, bool isHadEffect = false)
        {
            CTools.SetActive(m_objNotEffect, isHadEffect);
            if (isHadEffect == true)
            {
                CTools.SetActive(m_objNone, false);
                m_objUpgrade.gameObject.SetActive(false);
                m_objAutoUpgrade.gameObject.SetActive(false);
                m_objUnUpgrade.gameObject.SetActive(false);
            }
            else
            {
                CTools.SetActive(m_objNone, isMax);

                if (isMax)
                {
                    m_objUpgrade.gameObject.SetActive(false);
                    m_objAutoUpgrade.gameObject.SetActive(false);
                    m_objUnUpgrade.gameObject.SetActive(false);
                }
                else
                {
                    if (bIsAuto)
                    {
                        m_objUpgrade.gameObject.SetActive(false);
                        m_objAutoUpgrade.gameObject.SetActive(false);
                        m_objUnUpgrade.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_objUpgrade.gameObject.SetActive(true);
                        m_objAutoUpgrade.gameObject.SetActive(true);
                        m_objUnUpgrade.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// 刷新背包时，更新红点
        /// </summary>
        private void UpdateItemMaterial(E_CoinType coinType, int lastValue, int newValue)
        {
            SetRedTipState();
        }

        /// <summary>
        /// 设置是否显示升级td红点
        /// </summary>
        private void SetRedTipState(int num = 0)
        {
            bool show = true;
            if (m_uiLogic.MoudlePlay.LogicNewMouthCard.isHadCard == false)
            {
                show = false;
            }
            else if (m_uiLogic.IsFullLevel())
            {
                show = false;
            }
            else
            {
                data = null;
                AData<NewMouthCardUpgradeData>.Dict.TryGetValue(m_uiLogic.CurLevelID, out data);

                if (data == null)
                {
                    show = false;
                }
                else
                {
                    List<IdAndIntValue> UpdateNeedItem = data.lt_Needs;
                    for (int i = 0; i < UpdateNeedItem.Count; i++)
                    {
                        int count = m_uiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(UpdateNeedItem[i].nID, true);
                        if (count < UpdateNeedItem[i].nValue)
                        {
                            show = false;
                            break;
                        }
                    }
                }
            }
            CTools.SetActive(m_objRedTip, show);
        }


        public bool AutoState
        {
            get { return m_bIsAutoUpgrate; }
        }

        /// <summary>
        /// Checks run in order: card held, then level not full, then materials enough. Each failure
        /// shows a notice, redraws the buttons, refreshes the red tip, clears the auto flag and
        /// stops the timer.
        /// </summary>
        private void DoUpgrate(object iTarget)
        {
            if (m_uiLogic == null) return;

            if (m_uiLogic.MoudlePlay.LogicNewMouthCard.isHadCard == false)
            {
                m_uiLogic.MoudlePlay.ShowNotice(90201083, 0);
                SetUpgrateBtnActive(false, false, true);
                SetRedTipState();
                m_bIsAutoUpgrate = false;
                global::TimeCallBack.StopAllSelf(m_OneKey);
                return;
            }

            if (m_uiLogic.IsFullLevel())
            {
                m_uiLogic.MoudlePlay.ShowNotice(90201084, 0);
                SetUpgrateBtnActive(false, true);
                SetRedTipState();
                m_bIsAutoUpgrate = false;
                global::TimeCallBack.StopAllSelf(m_OneKey);
                return;
            }

            bool isEnough = m_uiLogic.CheckEnough();
            if (isEnough)
            {
                // Success only sends the request. The panel redraws when the logic raises the
                // events subscribed in Init. The timer keeps repeating, so auto-upgrade sends one
                // request per tick until a check fails or the user cancels.
                m_uiLogic.SendUpdateMsg();
            }
            else
            {
                SetUpgrateBtnActive(false);
                SetRedTipState();
                m_bIsAutoUpgrate = false;
                global::TimeCallBack.StopAllSelf(m_OneKey);
                m_uiLogic.MoudlePlay.ShowNotice(90201080, 0);
            }
        }
    }
}
