/*
 * Drives the main amulet screen from a data model: SetPage fills name, power text, experience bar,
 * cost items, ad block, per-career skill and the amulet-equipment block, while
 * RefreshStarPanelShow lays out star markers on one of three anchor sets. Init subscribes to item,
 * coin and red-point events that refresh the cost panels and awaken-button dot, and Release
 * unsubscribes them, frees effects, pooled panels and timers. OnUpdate, AfterModelSetup and the
 * custom notifications decide which refreshes run, and notification 2 plays the upgrade effect
 * under two timers. Every refresh path first requires AmuletBaseData, AmuletLevelData and
 * AmuletMainInfo to be non-null.
 */
using LiteCommon;
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiAmuletMainShowPanel : UiDataModelBasePanel<UiAmuletMainLogic.AmuletMainModel>
    {
        [SerializeField][Header("名字")]
        UILabel m_labelName;
        [SerializeField][Header("总战力提升文字")]
        UILabel m_labelGsUp;
        [SerializeField][Header("进度条整体")]
        GameObject m_objProgress;
        [SerializeField][Header("进度条")]
        UISlider m_silderProgress;
        [SerializeField][Header("进度当前值")]
        UILabel m_labelProgress;
        [SerializeField][Header("进度条满了之后的特效")]
        UiEffectLoadPanel m_effectProgress;
        [SerializeField][Header("强化按键")]
        GameObject m_objStrengthenBtn;
        [SerializeField][Header("强化按键红点")]
        GameObject m_objStrengthenRedPoint;
        [SerializeField][Header("进阶按键")]
        GameObject m_objUpgradeBtn;
        [SerializeField][Header("进阶按键红点")]
        GameObject m_objUpgradeRedPoint;
        [SerializeField][Header("消耗物品Table")]
        UITable m_table;
        /// <summary>
        /// Cost item panels built into m_table; SetPage clears and rebuilds the whole list on each
        /// call, and the material and coin event handlers refresh them in place.
        /// </summary>
        List<UIConsumeItemPanel> m_ltItemList;
        [SerializeField][Header("广告整体")]
        GameObject m_objAd;
        [SerializeField][Header("广告文字")]
        UILabel m_labelAd;
        [SerializeField][Header("广告图片")]
        UITexture m_spriteAd;
        [SerializeField][Header("强化按键的特效")]
        UiEffectLoadPanel m_effectStrengthen;
        [SerializeField][Header("进阶的特效")]
        UiEffectLoadPanel m_effectUpgrade;
        /// <summary>
        /// How long the upgrade effect stays visible after notification 2; it is timed on m_timer,
        /// separate from the refresh delay taken from the logic's EffectPlayTime.
        /// </summary>
        [SerializeField][Header("进阶特效播放时间")]
        float m_fEffectTime = 3f;
        [SerializeField][Header("最大等级显示文字")]
        GameObject m_objMaxShowTips;
        [SerializeField][Header("最大等级隐藏节点")]
        GameObject m_objStrengthenRoot;
        [SerializeField][Header("技能整体")]
        GameObject m_objSkill;
        [SerializeField][Header("技能图片")]
        UISprite m_spriteSkill;
        [SerializeField][Header("技能名字")]
        UILabel m_labelSkillName;
        [SerializeField][Header("技能描述")]
        UILabel m_labelSkillDes;
        [SerializeField][Header("神器装备整体")]
        GameObject m_objAmuletEquip;
        [SerializeField][Header("神器名称")]
        UILabel m_labelAmuletEquipName;
        [SerializeField][Header("神器EquipedItem")]
        UiEquipedItem m_uiEquipedItem;
        [SerializeField][Header("未领取时显示的label父节点")]
        GameObject m_labelRootUnReceive;
        [SerializeField][Header("领取需要等级")]
        UILabel m_labelReceiveLevel;
        [SerializeField][Header("领取需要神器等阶")]
        UILabel m_labelReceiveAmuletLevel;
        [SerializeField][Header("满足领取条件后显示文本  点击领取  点击装备  装备中")]
        UILabel m_labelHint;
        [SerializeField][Header("满足领取条件后显示图片  点击领取  点击装备  装备中")]
        UISprite m_spriteHint;
        [SerializeField][Header("神器觉醒按钮")]
        GameObject m_btnAmuletEquipAwaken;
        [SerializeField][Header("神器觉醒按钮红点")]
        UISprite m_amuletEquipBtnRedPoint;
        [SerializeField][Header("领取和穿戴按钮")]
        GameObject m_btnReceiveOrDress;
        [SerializeField][Header("神器装备说明按钮")]
        GameObject m_btnAmuletEquipExplain;
        [SerializeField][Header("摸金符图标特效")]
        UiEffectLoadPanel m_texAmulet;
        [SerializeField][Header("摸金符进度fill")]
        UITexture m_texFill;

        [SerializeField][Header("星级显示整体")]
        GameObject m_objStarRoot;
        /// <summary>
        /// Anchor transforms for each star layout; GetLtStarTrans picks one list by Amuletlevelmax,
        /// and each star panel is parented under the anchor with the same index.
        /// </summary>
        [SerializeField][Header("2星级点位")]
        List<Transform> m_ltTransTwo;
        [SerializeField][Header("4星级点位")]
        List<Transform> m_ltTransFour;
        [SerializeField][Header("8星级点位")]
        List<Transform> m_ltTransEight;

        UiAmuletMainLogic m_iUiLogic;
        List<UiAmuletStarItemPanel> m_ltStarList;
        /// <summary>
        /// Separate timer owner so the effect-hiding callback can be stopped and restarted without
        /// touching the refresh timer that is owned by the panel itself.
        /// </summary>
        TimeCallBack.Timer m_timer = new TimeCallBack.Timer();
        //防止星级个数变化 导致节点不匹配
        List<Transform> ltLastStarTrans;

        /// <summary>
        /// Requires UiLogic to be a UiAmuletMainLogic, since every handler below goes through
        /// m_iUiLogic. Each event is removed before being added, so running Init again leaves one
        /// subscription per handler rather than two.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_iUiLogic = UiLogic as UiAmuletMainLogic;
            ToolsForUI.AddClickEvent(m_objStrengthenBtn, OnClickStrengthenBtn);
            ToolsForUI.AddClickEvent(m_objUpgradeBtn, OnClickUpgradeBtn);
            ToolsForUI.AddClickEvent(m_btnAmuletEquipExplain, OnAmuletEquipExplainBtnClick);

            m_iUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateItemMaterial;
            m_iUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += UpdateItemMaterial;
            m_iUiLogic.MoudlePlay.EventCoinNumChanged -= UpdateCoinMaterial;
            m_iUiLogic.MoudlePlay.EventCoinNumChanged += UpdateCoinMaterial;

            m_iUiLogic.MoudlePlay.NationalTreasureLogic.EventUpdateMainRedPoint -= UpdateAmuletEquipBtnRedPoint;
            m_iUiLogic.MoudlePlay.NationalTreasureLogic.EventUpdateMainRedPoint += UpdateAmuletEquipBtnRedPoint;
        }

        /// <summary>
        /// Undoes Init's subscriptions and clears IsPlayingUpgrade, so the logic is not left
        /// flagged as mid-upgrade if the panel closes while the effect timer is pending. Nulling
        /// ltLastStarTrans makes the next RefreshStarPanelShow treat the layout as new and clear
        /// the star list.
        /// </summary>
        public override void Release()
        {
            m_iUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateItemMaterial;
            m_iUiLogic.MoudlePlay.EventCoinNumChanged -= UpdateCoinMaterial;

            m_iUiLogic.MoudlePlay.NationalTreasureLogic.EventUpdateMainRedPoint -= UpdateAmuletEquipBtnRedPoint;
            m_iUiLogic.IsPlayingUpgrade = false;
            ltLastStarTrans = null;

            if (m_effectProgress != null)
                m_effectProgress.Release();
            if (m_effectStrengthen != null)
                m_effectStrengthen.Release();
            if (m_effectUpgrade != null)
                m_effectUpgrade.Release();
            if (m_texAmulet != null)
                m_texAmulet.Release();

            ToolsForUI.ClearPanelList(ref m_ltItemList, UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltStarList, UiLogic);
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.StopAllSelf(m_timer);
            base.Release();
        }

        /// <summary>
        /// Full refresh with the upgrade effect forced off, because SetPage and
        /// RefreshStarPanelShow never touch that effect themselves.
        /// </summary>
        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);
            SetPage();
            RefreshStarPanelShow();
            if (m_effectUpgrade != null)
                m_effectUpgrade.SetActive(false);
        }

        /// <summary>
        /// The first parameter, when present, is read as an AmuletMsg1911Type and otherwise stays
        /// at its default. Ids 0 to 3 choose the work: 2 plays the upgrade effect, 1 reruns
        /// SetPage, 0 reruns SetPage and the stars, 3 only refreshes red points; other ids do only
        /// the strengthen check at the end.
        /// </summary>
        protected override void OnCustomNotify(int notifyId,params object[] pars)
        {
            base.OnCustomNotify(notifyId,pars);
            AmuletMsg1911Type eType = default(AmuletMsg1911Type);
            if (pars!=null && pars.Length > 0)
            {
                eType = (AmuletMsg1911Type)pars[0];
            }
            // Both timers are stopped before being started again, so a second upgrade notice
            // restarts the delays instead of leaving an earlier pair pending; the page refresh
            // waits EffectPlayTime while the effect hides after m_fEffectTime.
            if(notifyId == 2)
            {
                if (m_effectUpgrade != null)
                    m_effectUpgrade.SetActive(true);
                m_iUiLogic.IsPlayingUpgrade = true;
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForNormalCallBack(this, m_iUiLogic.EffectPlayTime, OnTimerCallBackRefresh);
                TimeCallBack.StopAllSelf(m_timer);
                TimeCallBack.BeginForNormalCallBack(m_timer, m_fEffectTime, (object p) =>
                {
                    if (m_effectUpgrade != null)
                        m_effectUpgrade.SetActive(false);
                    m_iUiLogic.IsPlayingUpgrade = false;
                });
            }else if(notifyId == 1)
            {
                SetPage();
            }else if (notifyId == 0)
            {
                SetPage();
                RefreshStarPanelShow();
            }else if (notifyId == 3)
            {
                RefreshRedPoint();
            }
            // Runs after the id branches on purpose: SetPage switches the strengthen effect off,
            // so for ids 0 and 1 it is turned back on here once the page has been rebuilt.
            if(eType == AmuletMsg1911Type.Strengthen)
            {
                if (m_effectStrengthen != null)
                    m_effectStrengthen.SetActive(true);
            }
        }

        /// <summary>
        /// Skips the whole first fill when any of the three model parts is missing; the same three
        /// checks guard SetPage, RefreshStarPanelShow and RefreshRedPoint.
        /// </summary>
        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            if (Model.AmuletBaseData == null || Model.AmuletLevelData == null || Model.AmuletMainInfo == null)
                return;
            SetPage();
            RefreshStarPanelShow();
            if (m_effectUpgrade != null)
                m_effectUpgrade.SetActive(false);
        }

        /// <summary>
        /// Delayed refresh started by notification 2, so the page and stars update only after the
        /// upgrade effect has had EffectPlayTime to play.
        /// </summary>
        void OnTimerCallBackRefresh(object iTarget)
        {
            SetPage();
            RefreshStarPanelShow();
        }

        /// <summary>
        /// The coin type and both counts are ignored; every cost panel re-reads its own counts
        /// through RefreshItem, so any coin change refreshes the whole list.
        /// </summary>
        void UpdateCoinMaterial(E_CoinType type, int n, int m)
        {
            if (m_ltItemList != null && m_ltItemList.Count > 0)
            {
                for (int i = 0; i < m_ltItemList.Count; i++)
                {
                    UIConsumeItemPanel tPanel = m_ltItemList[i];
                    if (tPanel != null)
                    {
                        tPanel.RefreshItem();
                    }
                }
            }
        }

        /// <summary>
        /// Same as UpdateCoinMaterial: the item id is not checked, so a change to any item
        /// refreshes all cost panels.
        /// </summary>
        void UpdateItemMaterial(int nItemId)
        {
            if (m_ltItemList != null && m_ltItemList.Count > 0)
            {
                for (int i = 0; i < m_ltItemList.Count; i++)
                {
                    UIConsumeItemPanel tPanel = m_ltItemList[i];
                    if (tPanel != null)
                    {
                        tPanel.RefreshItem();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the page for the current show state. Strengthen and Upgrade show the bar and
        /// cost list and AD shows the ad block. When equipment info exists it replaces the skill
        /// block with the equipment block and finishes with RefreshRedPoint.
        /// </summary>
        void SetPage()
        {
            if (Model.AmuletBaseData == null || Model.AmuletLevelData == null || Model.AmuletMainInfo == null)
                return;
            if (m_labelName != null)
                m_labelName.text = CTools.GetTextByStrID(Model.AmuletBaseData.AmuletName);
            if (m_labelGsUp != null)
                m_labelGsUp.text = CTools.GetTextByStrID(Model.AmuletLevelData.Propertypercenttext);
            ToolsForUI.ClearPanelList(ref m_ltItemList, UiLogic);
            UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState eShowState = Model.CurrShowState;

            //显示进度条,是强化显示，进阶显示
            bool IsShowProgress = (eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.Strengthen || eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.Upgrade);
            // The maximum case needs both conditions: the current amulet id equals
            // GameConfigData's amuletmax and the state is Upgrade; then the max tips appear and
            // the strengthen root and bar are hidden.
            if (GameConfigData.Get().amuletmax == Model.AmuletBaseData.iId && eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.Upgrade)
            {
                CTools.SetActive(m_objMaxShowTips, true);
                CTools.SetActive(m_objStrengthenRoot, false);
                IsShowProgress = false;
            }else
            {
                CTools.SetActive(m_objMaxShowTips, false);
                CTools.SetActive(m_objStrengthenRoot, true);
            }
            CTools.SetActive(m_objProgress, IsShowProgress);
            //修改进度条 以及消耗材料 广告 UI按键
            float progress = Mathf.Clamp((float)Model.AmuletMainInfo.nCurrExp / (float)Model.AmuletLevelData.expMax, 0, 1);
            if (IsShowProgress)
            {
                if (m_silderProgress != null)
                    m_silderProgress.value = progress;
                if (m_labelProgress != null)
                    m_labelProgress.text = CTools.GetTextByStrID(90098343, Model.AmuletMainInfo.nCurrExp, Model.AmuletLevelData.expMax);
                // The full-bar effect shows only in Upgrade state, meaning the bar is treated as
                // full and waiting for the advance.
                if (m_effectProgress != null)
                    m_effectProgress.SetActive(eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.Upgrade);
                // Strengthen takes its costs from the level data and Upgrade from the base data's
                // grade-up costs; the cost list is built only when the array has at least one
                // entry and m_table is set.
                ItemNeed[] costs = null;
                if (eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.Strengthen)
                {
                    costs = Model.AmuletLevelData.CostItemNeed;
                }
                else if (eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.Upgrade)
                {
                    costs = Model.AmuletBaseData.GradeUpCostItemNeed;
                }
                if (m_table != null && costs!=null && costs.Length>0)
                {
                    // Called once per cost index to set up a pooled panel: nNeedNum actually holds
                    // the bag count of the item, passed to SetItems with the required number after
                    // it.
                    NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UIConsumeItemPanel> update = (UIConsumeItemPanel aPanel, int nIndex) =>
                    {
                        if (aPanel != null)
                        {
                            aPanel.UiLogic = UiLogic;
                            aPanel.Init();
                            int nNeedNum = 0;//背包里的Item
                            nNeedNum = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(costs[nIndex].nItemDataID, true);
                            aPanel.SetItems(costs[nIndex].nItemDataID, nNeedNum, costs[nIndex].nNumber);
                            aPanel.OnClickEvent = OnClickCostItem;
                        }
                    };
                    ToolsForUI.AddPanelList(ref m_ltItemList, UiLogic, costs.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/MojinWindow_Model.prefab",
                        m_table.transform, update);
                    // Repositions the table after adding the panels so the new items are laid out
                    // in a row.
                    m_table.Reposition();
                }
            }

            if(m_texFill!=null)
            {
                if(Model.AmuletLevelData.star<1)
                {
                    BLog.E("Config Error,AmuletLevelData.star <1");
                }
                // One star step is 1/Amuletlevelmax, filled for each completed star plus a
                // fraction by experience. Example: Amuletlevelmax 4, star 2, progress 0.5 gives
                // 1/4 + 0.5/4 = 0.375.
                float extraFill = (1f / (float)Model.AmuletBaseData.Amuletlevelmax) * progress;
                m_texFill.fillAmount = ((float)(Model.AmuletLevelData.star - 1) / (float)Model.AmuletBaseData.Amuletlevelmax) + extraFill;
            }


            //设置按键
            CTools.SetActive(m_objStrengthenBtn,eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.Strengthen);
            // Exactly one of the strengthen, upgrade and ad nodes is active when the state is one
            // of those three; other states hide all three.
            CTools.SetActive(m_objUpgradeBtn, eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.Upgrade);
            CTools.SetActive(m_objAd, eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.AD);
            if (eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.AD)
            {
                if (m_labelAd != null)
                    m_labelAd.text = CTools.GetTextByStrID(Model.AmuletLevelData.ADtext2);
                SetTexture(m_spriteAd, Model.AmuletLevelData.ADtext);
            }

            //技能的显示
            int skillID = 0;
            // CareerType is treated as 1-based, so career 1 reads AmuletSkill[0]; a negative index
            // or a too-short array leaves skillID at 0, which means no skill is shown.
            int nCareerIndex = m_iUiLogic.MoudlePlay.RoleInfo.CareerType - 1;
            if(nCareerIndex>=0 && Model.AmuletLevelData.AmuletSkill!=null && Model.AmuletLevelData.AmuletSkill.Length > nCareerIndex)
            {
                skillID = Model.AmuletLevelData.AmuletSkill[nCareerIndex];
            }
            bool bIsShowSkill = (skillID == 0 ? false : true);
            CTools.SetActive(m_objSkill, bIsShowSkill);
            if(bIsShowSkill)
            {
                SkillTemplate template = null;
                // Icon and name are set only when the skill template exists; the description is
                // read from the parallel AmuletSkilltext array by the same career index.
                if(SkillTemplate.Dict.TryGetValue(skillID,out template))
                {
                    SetIcon(m_spriteSkill, template.icon);
                    if(m_labelSkillName!=null)
                    {
                        m_labelSkillName.text = template.namei18n;
                    }
                }
                if (m_labelSkillDes != null && Model.AmuletLevelData.AmuletSkilltext!=null && Model.AmuletLevelData.AmuletSkilltext.Length > nCareerIndex)
                {
                    m_labelSkillDes.text = CTools.GetTextByStrID(Model.AmuletLevelData.AmuletSkilltext[nCareerIndex]);
                }
            }

            // Turned off on every page rebuild; OnCustomNotify shows it again after SetPage when
            // the message type is Strengthen.
            if(m_effectStrengthen!=null)
            {
                m_effectStrengthen.SetActive(false);
            }

            ToolsForUI.FastSetActive(m_amuletEquipBtnRedPoint, m_iUiLogic.MoudlePlay.NationalTreasureLogic.GetAmuletEquipAwakenRedPoint());

            //显示装备页面与按键
            if (Model.AmuletMainInfo.amuletEquipInfo == null)
            {
                CTools.SetActive(m_objAmuletEquip, false);
                CTools.SetActive(m_objSkill, bIsShowSkill);
                return;
            }
            CTools.SetActive(m_objSkill, false);
            CTools.SetActive(m_objAmuletEquip, true);

            //EquipedItem
            if (Model.AmuletMainInfo != null && Model.AmuletMainInfo.amuletEquipInfo != null && m_uiEquipedItem != null)
            {
                if (m_uiEquipedItem.uiSpriteIcon != null)
                {
                    // The part icon is hidden because this slot shows the amulet equipment's own
                    // icon and quality only.
                    m_uiEquipedItem.uiSpriteIcon.gameObject.SetActive(true);
                    SetIcon(m_uiEquipedItem.uiSpriteIcon, Model.AmuletMainInfo.amuletEquipInfo.AmuletEquipItemData.icon);
                }
                if (m_uiEquipedItem.uiSpriteQuality != null)
                {
                    SetQualityIcon(m_uiEquipedItem.uiSpriteQuality, Model.AmuletMainInfo.amuletEquipInfo.AmuletEquipItemData.quality);
                    m_uiEquipedItem.SetQualityEffect(Model.AmuletMainInfo.amuletEquipInfo.AmuletEquipItemData.quality);
                }
                if (m_uiEquipedItem.uiSpritePartIcon != null)
                {
                    m_uiEquipedItem.uiSpritePartIcon.gameObject.SetActive(false);
                }
            }
            if (m_uiEquipedItem != null)
            {
                // Handlers are assigned with = rather than added, so repeated SetPage calls keep
                // one click handler per button.
                UIEventListener.Get(m_uiEquipedItem.gameObject).onClick = OnAmuletEquipClick;
            }
            if (m_btnAmuletEquipAwaken != null)
            {
                UIEventListener.Get(m_btnAmuletEquipAwaken).onClick = OnAmuletEquipAwakenBtnClick;
            }
            if (m_btnReceiveOrDress != null)
            {
                UIEventListener.Get(m_btnReceiveOrDress).onClick = OnAmuletReceiveOrDressBtnClick;
            }
            if (m_labelAmuletEquipName != null)
            {
                m_labelAmuletEquipName.text = Model.AmuletMainInfo.amuletEquipInfo.AmuletEquipItemData.name;
            }

            //设置几个状态 不能领取与未装备  未获取//查看装备//已装备
            bool IsGetEquip = false;
            // UnReceive shows the two requirement labels, each passed through GetTextByPlus with
            // true once its condition is met; Receive and HasEquip show the hint text and icon
            // instead, and HasEquip chooses them by whether the logic reports the amulet as
            // equipped.
            switch (Model.AmuletMainInfo.amuletEquipInfo.eAmuletEquipState)
            {
                case AmuletEquipState.UnReceive:
                    IsGetEquip = false;
                    string showLevelStr = string.Format(CTools.GetTextByStrID(90171898), Model.AmuletMainInfo.amuletEquipInfo.EquipData.amuletgetlevel - 1000000);
                    if (Model.AmuletMainInfo.amuletEquipInfo.IsLevelAchieve())
                    {
                        m_labelReceiveLevel.text = ToolsForUI.GetTextByPlus(showLevelStr, true);
                    }
                    else
                    {
                        m_labelReceiveLevel.text = showLevelStr;
                    }
                    string gradeShowStr = string.Format(CTools.GetTextByStrID(90171899), m_iUiLogic.GetGradeFromId(Model.AmuletMainInfo.amuletEquipInfo.EquipData.amuletget));
                    if (m_iUiLogic.IsGradeComplete(Model.AmuletMainInfo.amuletEquipInfo.EquipData.amuletget))
                    {
                        m_labelReceiveAmuletLevel.text = ToolsForUI.GetTextByPlus(gradeShowStr, true);
                    }
                    else
                    {
                        m_labelReceiveAmuletLevel.text = gradeShowStr;
                    }
                    break;
                case AmuletEquipState.Receive:
                    IsGetEquip = true;
                    m_labelReceiveLevel.text = ToolsForUI.GetTextByPlus(CTools.GetTextByStrID(90171900), true);
                    if (m_labelHint != null)
                    {
                        m_labelHint.text = ToolsForUI.GetTextByPlus(CTools.GetTextByStrID(90171900), true);
                    }
                    SetIcon(m_spriteHint, 91205163);
                    break;
                case AmuletEquipState.HasEquip:
                    IsGetEquip = true;
                    if (m_iUiLogic.AmuletIsEquiped())
                    {
                        m_labelReceiveLevel.text = ToolsForUI.GetTextByPlus(CTools.GetTextByStrID(90171902), true);
                        if (m_labelHint != null)
                        {
                            m_labelHint.text = ToolsForUI.GetTextByPlus(CTools.GetTextByStrID(90171902), true);
                        }
                        SetIcon(m_spriteHint, 91205164);
                    }
                    else
                    {
                        m_labelReceiveLevel.text = ToolsForUI.GetTextByPlus(CTools.GetTextByStrID(90171901), true);
                        if (m_labelHint != null)
                        {
                            m_labelHint.text = ToolsForUI.GetTextByPlus(CTools.GetTextByStrID(90171901), true);
                        }
                        SetIcon(m_spriteHint, 91205162);
                    }
                    break;
            }
            // IsGetEquip switches between the requirement labels for an unreceived item and the
            // hint text and icon for a received one.
            CTools.SetActive(m_labelRootUnReceive, !IsGetEquip);
            CommonDesigner.SetObjectVisable(m_labelHint, IsGetEquip);
            CommonDesigner.SetObjectVisable(m_spriteHint, IsGetEquip);
            RefreshRedPoint();
        }

        /// <summary>
        /// Opens the detail dialog for the equipment item info taken from the logic.
        /// </summary>
        void OnAmuletEquipClick(GameObject go)
        {
            if(m_iUiLogic!=null)
                m_iUiLogic.OpenDetialDialog(m_iUiLogic.GetAmuletEquipItemBaseInfo());
        }

        void OnAmuletEquipAwakenBtnClick(GameObject go)
        {
            if(m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.OpenUiForType(E_UIForType.SubNationalAmuletEquip);
            }
        }

        /// <summary>
        /// One button serves receiving and equipping; the logic decides which applies from the
        /// current equipment state.
        /// </summary>
        void OnAmuletReceiveOrDressBtnClick(GameObject go)
        {
            m_iUiLogic.OnClickGetAmuletEquip();
        }

        /// <summary>
        /// Loads the amulet icon effect and, when Amuletlevelmax is above 1, fills the chosen
        /// anchor set with star panels, lit for indices below the current star count.
        /// </summary>
        void RefreshStarPanelShow()
        {
            if (Model.AmuletBaseData == null || Model.AmuletLevelData == null || Model.AmuletMainInfo == null)
                return;
            if (m_texAmulet != null)
            { 
                m_texAmulet.SetEffectIdAndParent(Model.AmuletBaseData.AmuletIcon, null, true);
                m_texAmulet.SetActive(true);
            }
            bool m_bShowStar = Model.AmuletBaseData.Amuletlevelmax > 1;
            CTools.SetActive(m_objStarRoot, m_bShowStar);
            if (m_bShowStar)
            {
                List<Transform> ltStarTrans = GetLtStarTrans();
                // The anchor lists are compared by reference; a different list means the star
                // count layout changed, so existing panels are cleared rather than left under the
                // wrong anchors.
                if(ltLastStarTrans == null || ltLastStarTrans != ltStarTrans)
                {
                    ToolsForUI.ClearPanelList(ref m_ltStarList, UiLogic);
                }
                ltLastStarTrans = ltStarTrans;
                //根据星级补足
                if (ltStarTrans == null)
                {
                    BLog.E("LtStarTrans is Null!");
                    return;
                }
                if (m_ltStarList == null)
                    m_ltStarList = new List<UiAmuletStarItemPanel>();
                UiAmuletStarItemPanel tStarPanel = null;
                for (int i = 0; i < ltStarTrans.Count; i++)
                {
                    // Star panels are created lazily, one per anchor. A failed load or a prefab
                    // without UiAmuletStarItemPanel stops the loop, leaving the remaining anchors
                    // without a star.
                    if (i >= m_ltStarList.Count)
                    {
                        GameObject obj = UiLogic.AddPanelWithPathAndLoacalData(
                           "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/MoJin_LevelUp_PointModel.prefab",ltStarTrans[i]);
                        if (obj == null)
                            break; 
                        tStarPanel = obj.GetComponent<UiAmuletStarItemPanel>();
                        if (tStarPanel == null)
                        {
                            UiLogic.RemovePanel(obj);
                            break;
                        }   
                        m_ltStarList.Add(tStarPanel);
                    }
                    else
                    {
                        tStarPanel = m_ltStarList[i];
                    }
                    // Star index i is lit while star > i; with star 3 on four anchors, indices 0
                    // to 2 are lit and 3 is hidden. SetShow(true) is called only on a hidden panel
                    // so lit stars are not shown again.
                    bool m_bShowStarItem = Model.AmuletLevelData.star > i;
                    if (m_bShowStarItem)
                    {
                        if(!tStarPanel.IsShow)
                            tStarPanel.SetShow(true);
                    }
                    else
                    {
                        tStarPanel.SetShow(false);
                    }
                }
                //为防止后面有多余的Star 没Release ！只是一个检测  V2.0
                if (m_ltStarList.Count > ltStarTrans.Count)
                {
                    BLog.E(this, "KIRO:m_ltStarList.Count Error!");
                    // Removes surplus panels from the end backwards, so each RemoveAt index stays
                    // valid while the list shrinks down to the anchor count.
                    for (int i = m_ltStarList.Count - 1; i > ltStarTrans.Count - 1; i--)
                    {
                        UiAmuletStarItemPanel tempPanel = m_ltStarList[i];
                        if (tempPanel != null)
                        {
                            tempPanel.Release();
                            UiLogic.RemovePanel(tempPanel.gameObject);
                        }
                        m_ltStarList.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Both dots are off in AD state and at the configured maximum amulet; otherwise the dot
        /// for the current state is lit when the bag holds every cost item in the required amount.
        /// A null cost array leaves IsReach true.
        /// </summary>
        void RefreshRedPoint()
        {
            if (Model.AmuletBaseData == null || Model.AmuletLevelData == null || Model.AmuletMainInfo == null)
                return;
            UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState eShowState = Model.CurrShowState;
            if (eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.AD)
            {
                CTools.SetActive(m_objStrengthenRedPoint, false);
                CTools.SetActive(m_objUpgradeRedPoint, false);
                return;
            }
            if (GameConfigData.Get().amuletmax == Model.AmuletBaseData.iId)
            {
                CTools.SetActive(m_objStrengthenRedPoint, false);
                CTools.SetActive(m_objUpgradeRedPoint, false);
                return;
            }
            ItemNeed[] costs = null;
            if (eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.Strengthen)
            {
                costs = Model.AmuletLevelData.CostItemNeed;
            }
            else if (eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.Upgrade)
            {
                costs = Model.AmuletBaseData.GradeUpCostItemNeed;
            }
            bool IsReach = true;
            if (costs != null)
            {
                for (int i = 0; i < costs.Length; i++)
                {
                    int nNeedNum = 0;//背包里的Item
                    nNeedNum = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(costs[i].nItemDataID, true);
                    if (costs[i].nNumber > nNeedNum)
                    {
                        IsReach = false;
                        break;
                    }
                }
            }
            CTools.SetActive(m_objStrengthenRedPoint, eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.Strengthen && IsReach);
            CTools.SetActive(m_objUpgradeRedPoint, eShowState == UiAmuletMainLogic.AmuletMainModel.AmuletMainShowState.Upgrade && IsReach);
        }

        /// <summary>
        /// The two special item ids open the exchange or recharge flow for BindDiamond and Gold
        /// with the needed amount; any other id opens item tips only if ItemBaseData.Dict knows it,
        /// and does nothing otherwise.
        /// </summary>
        void OnClickCostItem(int itemId,int _neednum)
        {
            //切换界面的绑定
            if (itemId == 50000001)
            {
                m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.BindDiamond, _neednum, false);
            }
            else if (itemId == 50000002)
            {
                m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, _neednum, false);
            }
            else
            {
                ItemBaseData tempItem = null;
                if (ItemBaseData.Dict.TryGetValue(itemId, out tempItem))
                {
                    m_iUiLogic.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(tempItem, m_iUiLogic, null, false, false, true, false, _neednum);
                }
            }
        }

        void OnClickStrengthenBtn(GameObject go)
        {
            m_iUiLogic.OnClickStrengthenBtn();
        }

        void OnClickUpgradeBtn(GameObject go)
        {
            m_iUiLogic.OnClickUpgradeBtn();
        }

        void OnAmuletEquipExplainBtnClick(GameObject go)
        {
            m_iUiLogic.OnClickDetail();
        }

        /// <summary>
        /// Maps the maximum star count to its anchor list; 1 and any value other than 2, 4 or 8
        /// return null, which RefreshStarPanelShow reports as an error.
        /// </summary>
        List<Transform> GetLtStarTrans()
        {
            switch (Model.AmuletBaseData.Amuletlevelmax)
            {
                case 1: return null;
                case 2: return m_ltTransTwo;
                case 4: return m_ltTransFour;
                case 8: return m_ltTransEight;
                default: return null;
            }
        }

        /// <summary>
        /// Handler for NationalTreasureLogic's main red-point event; it sets the same awaken-button
        /// dot that SetPage sets on each rebuild.
        /// </summary>
        public void UpdateAmuletEquipBtnRedPoint()
        {
            ToolsForUI.FastSetActive(m_amuletEquipBtnRedPoint, m_iUiLogic.MoudlePlay.NationalTreasureLogic.GetAmuletEquipAwakenRedPoint());
        }
    }
}
