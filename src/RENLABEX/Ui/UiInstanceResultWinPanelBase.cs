/*
 * Shows the victory result of an instance with a clear message, the time used, an optional
 * countdown, an effect and a list of award items. Init caches the panel's logic as
 * BomberUiLogicBase, and SetUp must run after it because award items are created and removed
 * through that logic. SetUp fills the labels through virtual hooks and hands the remaining-time
 * label to the caller when a countdown is wanted. It then plays the effect, runs the subclass hook
 * for special UI and builds the award list. Subclasses customise the panel by overriding
 * GetPassTipsText, GetConsumeTimeText, SetUpSpecialUi and IsShowCountDown, and Release destroys
 * the award panels and the effect.
 */
using UnityEngine;
using System;
using RENLABEX.Ui;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 普通的副本结算界面管理类
    /// </summary>
    public class UiInstanceResultWinPanelBase : NGUIPanelBase
    {
        /// <summary>
        /// 通关数据底板
        /// </summary>
        [SerializeField, Header("胜利结算界面根结点")]
        private GameObject m_uiShowSwitch = null;

        //--------------------------------文本-----------------------------------

        //通关提示文本
        [SerializeField, Header("通关提示文本"), Header("文本")]
        private UILabel m_uiPassTips = null;

        //通关耗时文本
        [SerializeField, Header("通关耗时文本")]
        private UILabel m_uiNowUseTime = null;

        //挑战第n关
        [SerializeField, Header("挑战第n关")]
        private UILabel m_uiBtnChallengLevelText = null;

        //奖励物品的挂点
        [SerializeField, Header("奖励物品的挂点")]
        private UITable m_uiAwardItem = null;

        //剩余时间的文字
        [SerializeField, Header("剩余时间的文字")]
        private UILabel m_uiResidueTime = null;

        //--------------------------------按钮-----------------------------------

        //查看详情的按钮
        [SerializeField, Header("查看详情的按钮"), Header("按钮")]
        private GameObject m_uiBtnExamineDetails = null;

        //离开的按钮
        [SerializeField, Header("离开的按钮")]
        private GameObject m_uiBtnLeave = null;

        //挑战下一关
        [SerializeField, Header("挑战下一关")]
        private GameObject m_uiBtnChallengeNextLevel = null;

        //胜利特效挂点
        [SerializeField, Header("胜利特效挂点")]
        private UiEffectLoadPanel m_uiVictoryEffect = null;

        //逻辑分布类
        private BomberUiLogicBase m_uiLogic = null;

        //奖励条目的列表
        private List<UiCommonSmallItemPanel> m_arrItemPanel = null;
        /// <summary>
        /// Holds the effect id last passed to SetUp.
        /// </summary>
        int effectId;


        #region 方法区
        public override void Init()
        {
            base.Init();
            // The as-cast yields null when UiLogic is not a BomberUiLogicBase; Release then skips
            // clearing the award panels.
            m_uiLogic = UiLogic as BomberUiLogicBase;
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            if (m_uiLogic != null)
            {
                // The award panels are cleared through the same logic object that created them.
                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_arrItemPanel, m_uiLogic);
            }

            if (m_uiVictoryEffect != null)
            {
                m_uiVictoryEffect.Release();
            }
            // The base release runs last, after this panel's own items and effect are gone.
            base.Release();
        }
        /// <summary>
        /// 设置界面显示
        /// </summary>
        /// <param name="aModel">通用结算界面的数据基类</param>
        /// <param name="_callBackResidueTime">剩余时间的回调</param>
        public void SetUp(ResultModelBase aModel, Action<UILabel, bool> _callBackResidueTime,int _effectId)
        {
            if (m_uiPassTips != null)
            {
                m_uiPassTips.text = GetPassTipsText(aModel);
            }
            if (m_uiNowUseTime != null)
            {
                m_uiNowUseTime.text = GetConsumeTimeText(aModel);
            }
            if (m_uiResidueTime != null)
            {
                // The label is emptied first so no old text stays when the countdown is not shown.
                m_uiResidueTime.text = string.Empty;
            }

            //是否显示倒计时
            if (IsShowCountDown() && _callBackResidueTime != null)
            {
                _callBackResidueTime(m_uiResidueTime, true);
            }

            effectId = _effectId;
            if (m_uiVictoryEffect != null)
            {
                // The effect id comes from the caller and is stored first in effectId.
                m_uiVictoryEffect.SetEffectIdAndParent(effectId, null, true);
                m_uiVictoryEffect.SetActive(true);
            }

            // The subclass hook runs after the common labels and the effect, and before the awards
            // are built.
            SetUpSpecialUi(aModel);

            InitAward(aModel);
        }
        /// <summary>
        /// 获取通关提示的文本
        /// </summary>
        /// <param name="aModel"></param>
        /// <returns></returns>
        protected virtual string GetPassTipsText(ResultModelBase aModel)
        {
            // By default no clear message is shown; subclasses supply the text.
            return string.Empty;
        }
        //获取通关耗时的文本
        protected virtual string GetConsumeTimeText(ResultModelBase aModel)
        {
            // nNowUseTime is multiplied by 1000 before formatting, so 75 is passed as 75000; the
            // result is inserted into a localized text template.
            return CTools.GetTextByStrID(90171466, CTools.Get00_00TimeFormat(aModel.nNowUseTime * 1000));
        }

        //设置特有的ui面板
        protected virtual void SetUpSpecialUi(ResultModelBase aModel) { }

        //判断该副本是否倒计时
        protected virtual bool IsShowCountDown()
        {
            return false;
        }

        //设置奖励条目信息
        private void InitAward(ResultModelBase aModel)
        {
            //清理
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_arrItemPanel, m_uiLogic);

            // With no table or no award list, nothing is built and the examine-details button
            // keeps its earlier visibility.
            if (m_uiAwardItem == null || aModel.ArrAwardItems == null)
            {
                return;
            }

            // A new list is made on each call, because the previous one was just cleared.
            m_arrItemPanel = new List<UiCommonSmallItemPanel>();

            GameObject _objItem = null;
            UiCommonSmallItemPanel _sItemData = null;
            int count = aModel.ArrAwardItems.Count;
            //不少于6个时，只显示5个通关奖励，并显示查看详情按钮
            CommonDesigner.SetObjectVisable(m_uiBtnExamineDetails, count>=6);
            if (m_uiBtnExamineDetails != null)
            {
                // The button is detached from the table before items are added; attaching it again
                // afterwards makes it the last child, placing it behind the new items.
                m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform.parent;
            }
            // With 8 awards the button is shown and 5 items are built; with 6 awards it is also 5
            // items; with 5 awards the button is hidden and all 5 are built.
            if (count >= 6)
            {
                count = 5;
            }

            for (int i = 0; i < count; i++)
            {
                // Each item is created from the small-item prefab under the table through
                // m_uiLogic, which needs Init to have run.
                _objItem = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAwardItem.transform);

                if (_objItem == null)
                {
                    // If creation fails, the loop stops and the remaining awards are skipped.
                    break;
                }

                _sItemData = _objItem.GetComponent<UiCommonSmallItemPanel>();

                if (_sItemData == null)
                {
                    // An object without the item component is removed again and skipped, so the
                    // list may hold fewer panels than count.
                    m_uiLogic.RemovePanel(_objItem);
                    continue;
                }

                // Items are created in order, so index i reads the matching award's data and
                // amount.
                _sItemData.SetData(aModel.ArrAwardItems[i].aItemData, aModel.ArrAwardItems[i].nNumber);
                m_arrItemPanel.Add(_sItemData);
            }
            //修改查看详情按钮的层级,保证其总是位于奖励物品列表的下一层.
            //然后调用排版函数排版
            if (m_uiBtnExamineDetails != null)
            {
                // Attaching the button again puts it after all the item panels in the table.
                m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform;
            }
            if (m_uiAwardItem != null)
            {
                // The table is laid out only after the items and the button are in place.
                m_uiAwardItem.Reposition();
            }
        }
        //添加事件,这个时候界面必须要开启
        public void AddEvent(UIEventListener.VoidDelegate _callExamine, UIEventListener.VoidDelegate _callChallengeNextLevel, UIEventListener.VoidDelegate _callLeave)
        {
            // Assigning onClick replaces earlier handlers, so each button has only the delegates
            // from the latest call.
            if (m_uiBtnExamineDetails != null)
            {
                UIEventListener.Get(m_uiBtnExamineDetails).onClick = _callExamine;
            }

            if (m_uiBtnLeave != null)
            {
                UIEventListener.Get(m_uiBtnLeave).onClick = _callLeave;
            }

            if (m_uiBtnChallengeNextLevel != null)
            {
                UIEventListener.Get(m_uiBtnChallengeNextLevel).onClick = _callChallengeNextLevel;
            }
        }
        #endregion
    }
}
