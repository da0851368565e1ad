/*
 * Drives the detail window for one honor article. It shows the current level's icon, name, level,
 * description and bonus properties, and, while a next level exists, it also shows the energy cost,
 * required items, unlock condition and upgrade button. Init subscribes to upgrade, condition and
 * currency events on the logic object and Release unsubscribes them, so the two must stay paired.
 * ShowFinished fills the view, wires the buttons and resets the effect state. After an upgrade the
 * view refreshes and plays the effect, then a timer opens a property-change panel, which closes on
 * a second timer or on two background clicks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using static RENLABEX.Ui.BomberUiLogicBase;
namespace RENLABEX.Ui
{
    /// <summary>
    /// Reads its data from UiHonorCheckArticleLogic, and most methods dereference m_iUiLogic
    /// without a null check, so the panel only works when UiLogic is that type.
    /// </summary>
    public class UiHonorCheckArticleDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("物件的图片")]
        UISprite m_uiArticleIcon;

        [SerializeField]
        [Tooltip("物件的名字")]
        UILabel m_uiArticleName;

        [SerializeField]
        [Tooltip("物件的等级")]
        UILabel m_uiArticleLevel;

        [SerializeField]
        [Tooltip("物件的描述")]
        UILabel m_uiArticleDepict;

        [SerializeField]
        [Tooltip("物件的属性提成的挂点")]
        UITable m_uiPropertyTable;

        [SerializeField]
        [Tooltip("需要消耗的煞气值")]
        UILabel m_uiNeedEnergy;

        [SerializeField]
        [Tooltip("满级的时候显示的文字")]
        UILabel m_uiMaxLevelLabel;

        [SerializeField]
        [Tooltip("需要的物品的挂点")]
        UITable m_uiNeedItemTable;

        [Header("开关")]
        [SerializeField]
        [Tooltip("播放特效显示的开关")]
        GameObject m_uiPlayEffectSwitch;
        [SerializeField]
        [Tooltip("不播放特效显示的开关")]
        GameObject m_uiUnPlayEffectSwitch;

        [SerializeField]
        [Tooltip("物件没有达到最大等级的开关")]
        GameObject m_uiUnMaxLevelSwitch;

        [SerializeField]
        [Tooltip("物件达到最大等级的开关")]
        GameObject m_uiMaxLevelSwitch;

        [Header("按钮")]
        [SerializeField]
        [Tooltip("升级的按钮")]
        UiButtonStateManageModel m_btnUpLevel;


        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject m_btnClose;

        [SerializeField]
        [Tooltip("需要刷新锚点")]
        List<UIRect> m_uiRefreshAnchor;

        /// <summary>
        /// Seconds the upgrade effect plays before the property-change panel opens; with the
        /// default 5 and m_fShowPropertyChangge at 3, the panel closes itself 8 seconds after the
        /// upgrade.
        /// </summary>
        [SerializeField]
        [Tooltip("特效播放的时间")]
        float m_fplayEffectTime = 5;

        [Header("新增")]
        [SerializeField]
        [Tooltip("物件升级达到上限的时候显示的Ui")]
        GameObject m_uiUpMaxLevelSwitch;

        [SerializeField]
        [Tooltip("物件升级达到上限的时候显示的文本")]
        UILabel m_uiUiMaxLevelText;

        [SerializeField]
        [Tooltip("物件升级动画")]
        Animator m_uiEffectPlayState;

        [SerializeField]
        [Tooltip("解锁条件")]
        UiHonorFinishConditionPanel m_aFinishConditionPanel;

        [SerializeField]
        [Tooltip("强化的时候背景的碰撞")]
        BoxCollider m_objBgCollider;

        /// <summary>
        /// Item panels built by InitNeedItem, one per required item of the next level, in the same
        /// order as arrNeedItem so UpdateBagUpdate can pair them by index.
        /// </summary>
        List<UiCommonSmallItemPanel> m_arrNeedItem;

        /// <summary>
        /// Property rows built by InitProperty, cleared and rebuilt on each UpdateHonor.
        /// </summary>
        List<UiHonorConditionDetailsPanel> m_arrHonorPropertyPanel;

        /// <summary>
        /// Seconds the property-change panel stays open before closing itself.
        /// </summary>
        private float m_fShowPropertyChangge = 3;

        private UiHonorCheckArticleLogic m_iUiLogic;

        public override void Init()
        {
            // If UiLogic is another type, m_iUiLogic stays null and no events are hooked;
            // ShowFinished then also skips filling the view.
            m_iUiLogic = UiLogic as UiHonorCheckArticleLogic;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventHonorUpLevel += UpdateHonorUpLevel;     
                m_iUiLogic.MoudlePlay.HonorLogic.EventUpdateHonorArticleCondition += UpdateHonorArticleCondition;        //3014 任务修改的时候揭露
                m_iUiLogic.MoudlePlay.EventCoinNumChanged += EventUpdateCoinNum;
            }
            // A MainWindow background is swapped for R_Style_3 before base.Init runs, so the base
            // class sees the replaced value.
            if (m_eBackgroundType == E_BackGroundType.MainWindow)
                m_eBackgroundType = E_BackGroundType.R_Style_3;
            base.Init();
        }

        private void EventUpdateCoinNum(E_CoinType coinType, int lastValue, int newValue)
        {
            // Only energy changes matter here, because the energy label, the item counts and the
            // upgrade button's gray state all depend on it.
            if (coinType == E_CoinType.Energy)    //煞气值
            {
                UpdateNeedEnergy();
                UpdateBagUpdate(null, E_BagUpdateType.ChangeCount);
                UpdateBtn();

            }
        }

        void UpdateBtn()
        {
            if (m_btnUpLevel != null)
            {
                // Grayed whenever the honor model reports that this article type cannot be
                // upgraded now.
                m_btnUpLevel.SetGray(!m_iUiLogic.aHonorModel.IsCanUpgrade(m_iUiLogic.eHonorArticleType));
            }
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                // Order matters: UpdateHonor builds the content, InitBtn wires the handlers,
                // RefreshAnchor recomputes layout for the filled content, and
                // SetUpPlayEffect(false) puts the view in its idle state with the background
                // collider off.
                UpdateHonor();
                InitBtn();
                RefreshAnchor();
                SetUpPlayEffect(false);
            }
            base.ShowFinished();
        }

        void RefreshAnchor()
        {
            if (m_uiRefreshAnchor != null)
            {
                for (int i = 0; i < m_uiRefreshAnchor.Count; i++)
                {
                    if (m_uiRefreshAnchor[i] != null)
                    {
                        m_uiRefreshAnchor[i].ResetAnchors();
                    }
                }
            }
        }

        void UpdateBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // At max level NextHonorArticleParamModel is null, so there is nothing to refresh.
            if (m_arrNeedItem == null || m_arrNeedItem.Count == 0 || m_iUiLogic == null || m_iUiLogic.NextHonorArticleParamModel == null)
                return;

            ItemNeed[] items = m_iUiLogic.NextHonorArticleParamModel.arrNeedItem;
            for (int i = 0; i < m_arrNeedItem.Count; i++)
            {
                // Panels and required items are paired by index; if the list holds more panels
                // than items, the extra panels are left unchanged.
                if (m_arrNeedItem[i] != null && items.Length > i && items[i] != null)
                    m_arrNeedItem[i].SetItemCount(m_iUiLogic.MoudlePlay, items[i].nItemDataID, items[i].nNumber);
            }
        }

        void InitNeedItem()
        {
            // Requires NextHonorArticleParamModel to be non-null; UpdateHonor only calls this in
            // its non-max-level branch.
            if (m_uiNeedItemTable == null || m_iUiLogic.NextHonorArticleParamModel.arrNeedItem == null || m_iUiLogic.NextHonorArticleParamModel.arrNeedItem.Length == 0)
                return;

            // Existing panels are released before rebuilding, so repeated upgrades do not stack
            // duplicate item panels.
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_arrNeedItem, m_iUiLogic);

            if (m_arrNeedItem == null)
                m_arrNeedItem = new List<UiCommonSmallItemPanel>();

            GameObject goPanel = null;
            UiCommonSmallItemPanel compPanel = null;

            ItemNeed[] items = m_iUiLogic.NextHonorArticleParamModel.arrNeedItem;
            for (int i = 0; i < items.Length; i++)
            {
                goPanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", m_uiNeedItemTable.transform);
                if (goPanel == null)
                {
                    m_iUiLogic.RemovePanel(goPanel);
                    break;
                }
                compPanel = goPanel.GetComponent<UiCommonSmallItemPanel>();
                if (compPanel == null)
                    break;
                compPanel.UiLogic = UiLogic;
                // Each panel shows the required count against the owned count from
                // GetItemCountIgnoreBind.
                compPanel.SetData(new UiMessageBoxWithItemLogic.ItemDisplayInfo(items[i].nItemDataID, items[i].nNumber, m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(items[i].nItemDataID, true), UiMessageBoxWithItemLogic.EItemShowType.HaveNum_NoMax, true));
                compPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic);
                m_arrNeedItem.Add(compPanel);
            }
            // Reposition lays out the table immediately, once all panels are added.
            m_uiNeedItemTable.Reposition();
        }

        void InitBtn()
        {
            if (m_btnClose != null)
            {
                UIEventListener.Get(m_btnClose).onClick = OnClickClose;
            }

            if (m_objBgCollider != null)
            {
                UIEventListener.Get(m_objBgCollider.gameObject).onClick = OnClickBGCLose;
            }

            if (m_btnUpLevel != null)
            {
                m_btnUpLevel.SetUp(OnClickUpLevel);
                // Weapon, household and cloth articles each get their own red-point type; any
                // other type gets none.
                switch (m_iUiLogic.eHonorArticleType)
                {
                    case EHonorArticleType.Weapon:              //武器
                        m_btnUpLevel.SetUpRedPoint(RedPointFunctionType.HONOR_ARTICLE_STRENGTHEN_WEAPON);
                        break;
                    case EHonorArticleType.householdGoods:      //家居
                        m_btnUpLevel.SetUpRedPoint(RedPointFunctionType.HONOR_ARTICLE_STRENGTHEN_HOUSEHOLD);
                        break;
                    case EHonorArticleType.Cloth:              //服装
                        m_btnUpLevel.SetUpRedPoint(RedPointFunctionType.HONOR_ARTICLE_STRENGTHEN_COSTUME);
                        break;
                    default:
                        break;
                }

                UpdateBtn();
            }
        }

        void UpdateHonorArticleCondition(EHonorArticleConditionType eType)
        {
            bool bUI = false;
            if (m_aFinishConditionPanel != null)
            {
                // Once the condition panel reports finished, later condition events are ignored.
                if (m_aFinishConditionPanel.bFinsh)     //清泪早解锁完成，就不用在走了
                    return;
                // Only an event whose type matches the condition panel's target UI type triggers a
                // rebuild; others are dropped.
                if (m_aFinishConditionPanel.aModel.aGoInfo.eToUiType == eType)
                {
					bUI = true;
                }
			}

			if (bUI)
			{
				InitFinshCondition();
				UpdateBtn();
			}
        }

        void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
                m_iUiLogic.Close();
        }

        /// <summary>
        /// Counts background clicks while the upgrade effect runs; ClosePropertyChanggeLogic resets
        /// it to 0.
        /// </summary>
        int nPlayerEffectClose = 0;
        void OnClickBGCLose(GameObject go)
        {
            // The collider is enabled only while the effect plays, so the first click is absorbed
            // and the second runs the same close path as the timers.
            nPlayerEffectClose++;
            if(nPlayerEffectClose>=2)
            {
                ClosePropertyChanggeLogic();
                m_iUiLogic.OpenPropertyChanggeLogic(null);
            }
        }

        void OnClickUpLevel(GameObject go)
        {
            if (m_iUiLogic != null)
                m_iUiLogic.OnClickArticleUpLevel();
        }
        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventHonorUpLevel -= UpdateHonorUpLevel;
                m_iUiLogic.MoudlePlay.HonorLogic.EventUpdateHonorArticleCondition -= UpdateHonorArticleCondition;        //3014 任务修改的时候揭露

                m_iUiLogic.MoudlePlay.EventCoinNumChanged -= EventUpdateCoinNum;

                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_arrNeedItem, m_iUiLogic);
            }

            // Stops any pending effect or auto-close timers so they cannot fire after release.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        void UpdateHonorUpLevel()
        {
            // Refreshes the view for the new level first, then switches to the effect state, which
            // enables the background collider.
            UpdateHonor();
            SetUpPlayEffect(true);
            //一进来的时候，就创建当前界面的定时器方法
            TimeCallBack.DelegateNormalCallBack aCallBack = delegate (object obj)
             {
                 // Runs when the first timer fires: it opens the panel with a close callback for
                 // manual closing and starts a second timer for auto-close; if the logic is gone,
                 // it only resets the view.
                 if(m_iUiLogic != null)
                 {
                     m_iUiLogic.OpenPropertyChanggeLogic(ClosePropertyChanggeLogic);             //玩家可以自己点击关闭
                     TimeCallBack.BeginForNormalCallBack(this, m_fShowPropertyChangge, ClosePropertyChanggeLogic, TimeCallBack.E_Style.E_Style_Once);    //属性面板自动关闭
                 }
                 else
                 {
                     ClosePropertyChanggeLogic();
                 }
             };
     
            // Starts the first timer, m_fplayEffectTime seconds long; both timers are keyed to
            // this object so StopAllSelf can cancel them.
            TimeCallBack.BeginForNormalCallBack(this, m_fplayEffectTime, aCallBack, TimeCallBack.E_Style.E_Style_Once);
        }

        /// <summary>
        /// This parameterless overload is handed to the panel as its close callback, while the
        /// object overload fits TimeCallBack's delegate type.
        /// </summary>
        void ClosePropertyChanggeLogic()
        {
            ClosePropertyChanggeLogic(null);
        }

        void ClosePropertyChanggeLogic(object obj)
        {
            nPlayerEffectClose = 0;
            // Cancels both timers, so closing by hand before either fires prevents a late reopen
            // or a double close.
            TimeCallBack.StopAllSelf(this);
            SetUpPlayEffect(false);
            if (m_iUiLogic != null)
                m_iUiLogic.ClosePropertyChanggeLogic();
        }

        void SetUpPlayEffect(bool bPlay)
        {
            CommonDesigner.SetObjectVisable(m_uiPlayEffectSwitch, bPlay);
            CommonDesigner.SetObjectVisable(m_uiUnPlayEffectSwitch, !bPlay);
            if (m_uiEffectPlayState != null)
            {
                // Uses the animator state "work" while the effect plays and "stand" when idle.
                m_uiEffectPlayState.Play(bPlay ? "work":"stand");                
            }
            // The background collider only catches clicks during the effect.
            if (m_objBgCollider != null)
                m_objBgCollider.enabled = bPlay;
        }

        void UpdateHonor()
        {
            SetIcon(m_uiArticleIcon, m_iUiLogic.HonorArticleParamModel.nIcon);

            if (m_uiArticleName != null)
            {
                m_uiArticleName.text = CTools.GetTextByStrID(m_iUiLogic.HonorArticleParamModel.nName);
            }

            

            if (m_uiArticleLevel != null)
            {
                m_uiArticleLevel.text = CTools.GetTextByStrID(90060906, m_iUiLogic.HonorArticleParamModel.nLevel.ToString());
            }

            if (m_uiArticleDepict != null)
            {
                m_uiArticleDepict.text = CTools.GetTextByStrID(m_iUiLogic.HonorArticleParamModel.nDepict);
            }

            InitProperty();

            // A null next-level model means the article is at max level: the max-level UI and text
            // are shown, and cost, items and condition are skipped.
            if (m_iUiLogic.NextHonorArticleParamModel == null)
            {
                CommonDesigner.SetObjectVisable(m_uiUnMaxLevelSwitch, false);
                CommonDesigner.SetObjectVisable(m_uiMaxLevelSwitch, true);
                if (m_uiMaxLevelLabel != null)
                {
                    m_uiMaxLevelLabel.text = CTools.GetTextByStrID(90060892, CTools.GetTextByStrID(m_iUiLogic.HonorArticleParamModel.nName));
                }
            }
            else
            {
                // The next level may need a higher honor level than the one held; for example,
                // nNeedHonorLevel 5 against a current level of 4 gives false, so the cap UI
                // appears with text built from the next honor template's role-level parameter.
                bool bIsPosePlayerLevel = m_iUiLogic.NextHonorArticleParamModel.nNeedHonorLevel <= m_iUiLogic.aHonorModel.HonorTempLate.nLevel;
                CommonDesigner.SetObjectVisable(m_uiUpMaxLevelSwitch, !bIsPosePlayerLevel);
                if (!bIsPosePlayerLevel && m_uiUiMaxLevelText != null)
                {
                    m_uiUiMaxLevelText.text = CTools.GetTextByStrID(90060903, HonorData.GetHonorParamByType(m_iUiLogic.aHonorModel.HonorNextTemplate.nLevel, HonorData.EHonorParamType.RoleLevel));
                }
                CommonDesigner.SetObjectVisable(m_uiUnMaxLevelSwitch, true);
                CommonDesigner.SetObjectVisable(m_uiMaxLevelSwitch, false);

                UpdateNeedEnergy();
                InitFinshCondition();
                UpdateBtn();
                InitNeedItem();
            }
        }

        void UpdateNeedEnergy()
        {
            if (m_iUiLogic.NextHonorArticleParamModel == null)
                return;
            if (m_uiNeedEnergy != null)
            {
                int nHasEnergy = m_iUiLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Energy, true);
                int nNeedEnergy = m_iUiLogic.NextHonorArticleParamModel.GetNeedEnergyNum();
                // Above 100000 the held amount is divided by 10000 with integer division and
                // passed into a localized format string, so 123456 becomes 12; at or below that,
                // the exact number is shown.
                string strEnergy = nHasEnergy > 100000 ? CTools.GetTextByStrID(90097433, nHasEnergy / 10000) : nHasEnergy.ToString();
                // The held amount is tagged green when it covers the cost and red otherwise,
                // followed by a closing tag and the cost in another color; for example, 500 held
                // against 800 needed gives "[ff0000]500[-][65B2D6]/800".
                m_uiNeedEnergy.text = (nHasEnergy >= nNeedEnergy ? "[00ff00]" : "[ff0000]") + strEnergy + "[-][65B2D6]/" + nNeedEnergy;
            }
        }

        void InitProperty()
        {
            if (m_uiPropertyTable == null || m_iUiLogic.HonorArticleParamModel.nPromotionProperty == null)
                return;

            GameObject go = null;
            UiHonorConditionDetailsPanel compPanel = null;
            ToolsForUI.ClearPanelList<UiHonorConditionDetailsPanel>(ref m_arrHonorPropertyPanel, m_iUiLogic);

            if (m_arrHonorPropertyPanel == null)
                m_arrHonorPropertyPanel = new List<UiHonorConditionDetailsPanel>();

            ItemNeed[] propertys = m_iUiLogic.HonorArticleParamModel.nPromotionProperty;
            for (int i = 0; i < propertys.Length; i++)
            {
                // Null entries are skipped; a load failure or a missing component stops building
                // the remaining rows.
                if (propertys[i] == null)
                    continue;
                go = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_PropertyModel.prefab", m_uiPropertyTable.transform);
                if (go == null)
                    break;
                compPanel = go.GetComponent<UiHonorConditionDetailsPanel>();
                if (compPanel == null)
                {
                    m_iUiLogic.RemovePanel(go);
                    break;
                }
                compPanel.UiLogic = UiLogic;
                compPanel.Init();
                compPanel.SetProperty(propertys[i]);
                m_arrHonorPropertyPanel.Add(compPanel);
            }
            // Setting repositionNow lets NGUI lay out the table on its next update rather than at
            // once.
            m_uiPropertyTable.repositionNow = true;
        }

        void InitFinshCondition()
        {
            // Only the first condition of the next level is shown; without conditions the panel
            // keeps whatever it showed last.
            if (m_aFinishConditionPanel == null || m_iUiLogic.NextHonorArticleParamModel.aCondition == null || m_iUiLogic.NextHonorArticleParamModel.aCondition.Count <= 0)
                return;
            m_aFinishConditionPanel.UiLogic = UiLogic;
            m_aFinishConditionPanel.Init();
            m_aFinishConditionPanel.SetUp(m_iUiLogic.NextHonorArticleParamModel.aCondition[0], m_iUiLogic);
           
        }
    }
}
