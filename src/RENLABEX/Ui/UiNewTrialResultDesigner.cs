/*
 * Shows the result screen after a trial and routes its buttons to UiNewTrialResultLogic. Init
 * casts the generic logic to the result logic and gives the nested NewTrialResult panel a
 * reference back to this designer. ShowFinished then fills the panel, but only when that logic and
 * its ResultModel exist. The panel loads a victory effect whose ID comes from the logic's pass
 * grade for the model, and it builds up to five item panels each for the normal rewards and the
 * star rewards. The continue button appears only for a three-star result that has a next trial.
 * Release frees the panel's item panels and effect, stops the timers owned by aTimeObj, and then
 * runs the base release.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Net;
using message;
using RENLABEX.Game;
using System;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Designer half of the result window: it holds the serialized panel and forwards each button
    /// click to the result logic, but only when Init found a logic object.
    /// </summary>
    public class UiNewTrialResultDesigner : NGUIDesignerBase
    {
        #region 胜利相关Ui
        /// <summary>
        /// If this block is not assigned in the inspector, Init, InitUi and Release skip every
        /// panel step.
        /// </summary>
        [Header("胜利相关Ui")]
        [SerializeField] private NewTrialResult m_uiResultWin = null;
        #endregion


        private const int nEndInstanceTime = 10;
        private UiNewTrialResultLogic m_iUiLogic = null;  // 界面的逻辑

        /// <summary>
        /// 计时器对象
        /// </summary>
        private object aTimeObj = new object();

        /// <summary>
        /// The direct cast throws if UiLogic is not null and is some other logic type. The
        /// back-reference must be set here because SetUp and Release call the designer's effect
        /// methods through it.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_iUiLogic = (UiNewTrialResultLogic)UiLogic;  // 从逻辑对象中拿到更具体的子逻辑类
            if (m_uiResultWin != null)
            {
                m_uiResultWin.m_aUiTrialResultDesigner = this;
            }
        }

        public override void Release()
        {
            if (m_uiResultWin != null)
            {
                m_uiResultWin.Release(m_iUiLogic);  // 通知Ui面板释放（通常在使用或者销毁时有相应的逻辑需要释放资源）
            }
            // Stops every timer callback registered under aTimeObj as its owner, so none of them
            // fire after the window is released.
            TimeCallBack.StopAllSelf(aTimeObj);
            base.Release();
        }



        public override void ShowFinished()
        {
            // InitUi runs only after the show has finished and only when Init found a logic
            // object. ResultModel is read from the logic at that moment.
            base.ShowFinished();
            if (m_iUiLogic != null)
            {
                // 初始化Ui
                InitUi();
            }
        }

        /// <summary>
        /// 初始化Ui
        /// </summary>
        private void InitUi()
        {
            if (m_iUiLogic.ResultModel != null)
            {
                if (m_uiResultWin != null)
                {
                    m_uiResultWin.SetActive(true);
                    m_uiResultWin.SetUp(m_iUiLogic.ResultModel, m_iUiLogic);
                    // Each listener's onClick is assigned rather than added to, so running InitUi
                    // again replaces the callbacks instead of stacking them.
                    m_uiResultWin.AddEvent(OnClickLookAwardDetails, OnClickLookStarAwardDetails, OnClickContinueInstanceBtn, OnClickQuitInstanceBtn);
                }
            }
        }

        #region 各个按钮点击事件


        void OnClickUpPower(E_UIForType eType)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickUpPower(eType);
            }
        }


        void OnClickLookAwardDetails(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickLookNormalAwardDetails();
            }
        }


        void OnClickLookStarAwardDetails(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickLookStartLevelAwardDetails();
            }
        }


        void OnClickContinueInstanceBtn(GameObject go)
        {
            // The continue button is visible only when SetUp saw three stars and a NextTrialID
            // above zero. The request carries the current NType and that next ID.
            if (m_iUiLogic != null)
            {
                // 继续试练
                m_iUiLogic.ReqStartNewTrial(m_iUiLogic.ResultModel.NType, m_iUiLogic.ResultModel.NextTrialID, 2);
            }
        }

        void OnClickQuitInstanceBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // 1组队的试练，退出副本后，需要加好友
                m_iUiLogic.MoudlePlay.InstanceLogic.isAddFriend = true;
                // The add-friend flag is set before SendQuitInstanceMsg, so it is already in place
                // when the quit is sent. ExitTrial on the trial logic is called last.
                m_iUiLogic.MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
                m_iUiLogic.MoudlePlay.NewTrialLogic.ExitTrial();
            }
        }

        #endregion


        /// <summary>
        /// 结算界面样式
        /// </summary>
        [System.Serializable]
        public class NewTrialResult
        {
            #region 胜利的开关
            [Header("胜利的开关")]
            [SerializeField] private GameObject m_uiShowSwitch = null;
            #endregion


            #region 文本
            [Header("文本")]
            [SerializeField, Tooltip("通关信息描述")] private UILabel m_uiPassDesc = null;
            [SerializeField, Tooltip("操作描述")] private UILabel m_uiOperateDesc = null;
            [SerializeField, Tooltip("剩余时间的文字")] private UILabel m_uiResidueTime = null;
            #endregion


            #region 奖励物品的挂点
            [Header("奖励物品的挂点")]
            [SerializeField] private UITable m_uiAwardItem;
            [Header("星级奖励物品的挂点")]
            [SerializeField] private UITable m_uiStarAwardItem;
            #endregion


            #region 按钮
            [Header("按钮")]
            [SerializeField, Tooltip("查看详情的按钮")] private GameObject m_uiBtnExamineDetails = null;
            [SerializeField, Tooltip("星级查看详情的按钮")] private GameObject m_uiBtnStarExamineDetails = null;
            [SerializeField, Tooltip("继续冒险的按钮")] private GameObject m_uiBtnContinue = null;
            [SerializeField, Tooltip("离开的按钮")] private GameObject m_uiBtnLeave = null;
            #endregion

            #region 胜利特效挂点
            [Header("胜利特效挂点")]
            [SerializeField] private GameObject m_uiVictoryEffect;
            #endregion


            /// <summary>
            /// SetUp stores this field. Release clears the reward panels only when it is set, which
            /// means only after SetUp has run.
            /// </summary>
            private UiNewTrialResultLogic aUiLogic = null;
            /// <summary>
            /// Holds the panels created for normal rewards so the next SetUp or Release can remove
            /// them. It stays null until InitNormalAward gets past its early return.
            /// </summary>
            private List<UiCommonSmallItemPanel> m_arrItemPanel = null;
            private List<UiCommonSmallItemPanel> m_arrStarItemPanel = null;

            /// <summary>
            /// The outer designer's Init sets this. SetUp and Release call it without a check, so
            /// it must be set before either one runs.
            /// </summary>
            public UiNewTrialResultDesigner m_aUiTrialResultDesigner = null;

            /// <summary>
            /// EffectKey is passed by ref to both LoadUiEffect and RemoveUiEffect. SetUp overwrites
            /// effectID before loading, so Release removes the same ID that was loaded. If SetUp
            /// never ran, Release uses this initial value.
            /// </summary>
            bool EffectKey = false;
            int effectID = 91100962;

            /// <summary>
            /// 设置开关
            /// </summary>
            /// <param name="bActive"></param>
            public void SetActive(bool bActive)
            {
                CommonDesigner.SetObjectVisable(m_uiShowSwitch, bActive);
            }

            /// <summary>
            /// 监听点击事件
            /// </summary>
            /// <param name="_callExamine">普通奖励点击事件</param>
            /// <param name="_callStarExamine">星级奖励点击事件</param>
            /// <param name="_callContinue">继续点击事件</param>
            /// <param name="_callLeave">离开点击事件</param>
            public void AddEvent(UIEventListener.VoidDelegate _callExamine,
                UIEventListener.VoidDelegate _callStarExamine,
                UIEventListener.VoidDelegate _callContinue,
                UIEventListener.VoidDelegate _callLeave)
            {
                if (m_uiBtnExamineDetails != null)
                {
                    UIEventListener.Get(m_uiBtnExamineDetails).onClick = _callExamine;
                }
                if (m_uiBtnStarExamineDetails != null)
                {
                    UIEventListener.Get(m_uiBtnStarExamineDetails).onClick = _callStarExamine;
                }
                if (m_uiBtnContinue != null)
                {
                    UIEventListener.Get(m_uiBtnContinue).onClick = _callContinue;
                }
                if (m_uiBtnLeave != null)
                {
                    UIEventListener.Get(m_uiBtnLeave).onClick = _callLeave;
                }
            }

            /// <summary>
            /// 设置面板数据
            /// </summary>
            /// <param name="aModel">面板数据</param>
            /// <param name="UiLogic">面板逻辑</param>
            public void SetUp(NewTrialResultModel aModel, UiNewTrialResultLogic UiLogic)
            {
                aUiLogic = UiLogic;
                // The effect ID is stored in the field so Release can remove that exact effect.
                // m_uiVictoryEffect must be assigned, because its transform is read without a null
                // check.
                effectID = aUiLogic.GetPassGrade(aModel);
                m_aUiTrialResultDesigner.LoadUiEffect(effectID, m_uiVictoryEffect.transform, ref EffectKey);
                // 设置普通奖励
                InitNormalAward(aModel);
                // 设置星级奖励
                InitStarAward(aModel);

                // Continue shows only when both conditions hold. For example, NStarLevel 3 with
                // NextTrialID 12 shows it, while NStarLevel 2 or NextTrialID 0 hides it.
                if (aModel.NStarLevel == 3 && aModel.NextTrialID > 0)
                {
                    CTools.SetActive(m_uiBtnContinue, true);
                }
                else
                {
                    CTools.SetActive(m_uiBtnContinue, false);
                }
            }

            /// <summary>
            /// 设置普通奖励
            /// </summary>
            /// <param name="aModel"></param>
            void InitNormalAward(NewTrialResultModel aModel)
            {
                // Old panels are cleared before the early return below. That way a repeated SetUp
                // never leaves stale reward items behind, even when the new model has no rewards.
                ToolsForUI.ClearPanelList(ref m_arrItemPanel, aUiLogic);
                if (m_uiAwardItem == null || aModel.ArrNormalAwardItems == null)
                    return;
                m_arrItemPanel = new List<UiCommonSmallItemPanel>();
                GameObject aObj = null;
                UiCommonSmallItemPanel aItemPanel = null;

                int nCount = aModel.ArrNormalAwardItems.Count;
                // 大于5个奖励时，显示“查看详情”的按钮
                CommonDesigner.SetObjectVisable(m_uiBtnExamineDetails, nCount >= 6);
                if (m_uiBtnExamineDetails != null)
                {
                    // Reparents the button so it sits beside the reward table as a sibling rather
                    // than inside it.
                    m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform.parent;
                }

                if (nCount >= 6)
                {
                    nCount = 5;
                }
                for (int i = 0; i < nCount; i++)
                {
                    aObj = aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAwardItem.transform);
                    // If a load fails, the loop stops. If a loaded object lacks the item
                    // component, it is removed and skipped, so fewer than nCount items can appear.
                    if (aObj == null)
                    {
                        break;
                    }
                    aItemPanel = aObj.GetComponent<UiCommonSmallItemPanel>();
                    if (aItemPanel == null)
                    {
                        aUiLogic.RemovePanel(aObj);
                        continue;
                    }
                    UiItemConfig aData = new UiItemConfig();
                    // When the item ID is missing from ItemBaseData.Dict, TryGetValue sets
                    // aItemData to its default and the panel is still filled and listed.
                    ItemBaseData.Dict.TryGetValue(aModel.ArrNormalAwardItems[i].aItemData.iId, out aData.aItemData);

                    aData.eShowType = EItemShowType.E_ShowType_OnlyOwnNum;
                    aData.nUseNum = aModel.ArrNormalAwardItems[i].nNumber;
                    // Each item shows only the reward count from nNumber, because eShowType is set
                    // to E_ShowType_OnlyOwnNum.
                    aItemPanel.SetRewardData(aData, aUiLogic.MoudlePlay, 0, E_WeightOrLevel.LT_BaseLevel, true);
                    m_arrItemPanel.Add(aItemPanel);
                }

                if (m_uiAwardItem != null)
                {
                    m_uiAwardItem.Reposition();
                }
            }


            /// <summary>
            /// 设置星级奖励
            /// </summary>
            /// <param name="aModel"></param>
            void InitStarAward(NewTrialResultModel aModel)
            {
                // Follows the same steps as InitNormalAward, applied to the star rewards, their
                // table and their own details button, with the same six-or-more rule and five-item
                // cap.
                ToolsForUI.ClearPanelList(ref m_arrStarItemPanel, aUiLogic);
                if (m_uiStarAwardItem == null || aModel.ArrStarAwardItems == null)
                    return;
                m_arrStarItemPanel = new List<UiCommonSmallItemPanel>();
                GameObject aObj = null;
                UiCommonSmallItemPanel aItemPanel = null;

                int nCount = aModel.ArrStarAwardItems.Count;
                // 大于5个奖励时，显示“查看详情”的按钮
                CommonDesigner.SetObjectVisable(m_uiBtnStarExamineDetails, nCount >= 6);
                if (m_uiBtnStarExamineDetails != null)
                {
                    // Keeps the star details button beside its table rather than inside it, as in
                    // the normal reward case.
                    m_uiBtnStarExamineDetails.transform.parent = m_uiStarAwardItem.transform.parent;
                }
                if (nCount >= 6)
                {
                    nCount = 5;
                }
                for (int i = 0; i < nCount; i++)
                {
                    aObj = aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiStarAwardItem.transform);
                    if (aObj == null)
                    {
                        break;
                    }
                    aItemPanel = aObj.GetComponent<UiCommonSmallItemPanel>();
                    if (aItemPanel == null)
                    {
                        aUiLogic.RemovePanel(aObj);
                        continue;
                    }
                    UiItemConfig aData = new UiItemConfig();
                    ItemBaseData.Dict.TryGetValue(aModel.ArrStarAwardItems[i].aItemData.iId, out aData.aItemData);

                    aData.eShowType = EItemShowType.E_ShowType_OnlyOwnNum;
                    aData.nUseNum = aModel.ArrStarAwardItems[i].nNumber;
                    aItemPanel.SetRewardData(aData, aUiLogic.MoudlePlay, 0, E_WeightOrLevel.LT_BaseLevel, true);
                    m_arrStarItemPanel.Add(aItemPanel);
                }

                if (m_uiStarAwardItem != null)
                {
                    m_uiStarAwardItem.Reposition();
                }
            }


            /// <summary>
            /// Reward panels are cleared through the logic stored by SetUp, and only if SetUp ran.
            /// The effect removal below runs in either case.
            /// </summary>
            public void Release(UiNewTrialResultLogic logic)
            {
                if (aUiLogic != null)
                {
                    // 释放普通奖励缓存的Ui
                    ToolsForUI.ClearPanelList(ref m_arrItemPanel, aUiLogic);
                    // 释放星级奖励缓存的Ui
                    ToolsForUI.ClearPanelList(ref m_arrStarItemPanel, aUiLogic);
                }
                // Removes the effect using the last effectID and the shared EffectKey, so it
                // matches the load made in SetUp.
                m_aUiTrialResultDesigner.RemoveUiEffect(effectID, m_uiVictoryEffect.transform, ref EffectKey);
            }



        }

    }
}
