/*
 * Fills the trial result (victory) screen once it has finished showing. InitUi hands the result
 * model to the nested TrialResultWin. Its SetUp writes the pass texts for whichever trial kind is
 * active, loads a victory effect chosen by pass grade, builds at most five reward cells, and
 * passes the remaining-time label back to UpdateBtnTime. UpdateBtnTime runs a once-per-second
 * countdown that ends by quitting the trial. Init must run first so the win block gets its
 * designer reference, which it uses to load and remove the effect. Release removes the effect and
 * the cells and stops the countdown keyed by aTimeObj.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    public class UiTrialResultDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 胜利相关的Ui
        /// </summary>
        [Serializable]
        public class TrialResultWin
        {
            [SerializeField]
            [Header("胜利的开关")]
            private GameObject m_uiShowSwitch;

            #region Ui组件
            [Header("文本")]
            [SerializeField]
            [Tooltip("通关信息描述")]
            private UILabel m_uiPassDesc;
            [SerializeField]
            [Tooltip("操作描述")]
            private UILabel m_uiOperateDesc;
            [SerializeField]
            [Tooltip("剩余时间的文字")]
            private UILabel m_uiResidueTime;

            [SerializeField]
            [Header("奖励物品的挂点")]
            private UITable m_uiAwardItem;

            [Header("按钮")]
            [SerializeField]
            [Tooltip("查看详情的按钮")]
            private GameObject m_uiBtnExamineDetails;
            [SerializeField]
            [Tooltip("继续冒险的按钮")]
            private GameObject m_uiBtnContinue;
            [SerializeField]
            [Tooltip("离开的按钮")]
            private GameObject m_uiBtnLeave;

            [Header("胜利特效挂点")]
            [SerializeField]
            private GameObject m_uiVictoryEffect;
            #endregion

            /// <summary>
            /// Set in SetUp; Release clears reward cells only when SetUp has stored it.
            /// </summary>
            private UiTrialResultLogic aUiLogic;

            /// <summary>
            /// 奖励物品的Panel
            /// </summary>
            private List<UiCommonSmallItemPanel> m_arrItemPanel;
            /// <summary>
            /// Set by the outer designer's Init; SetUp and Release use it to load and remove the
            /// victory effect.
            /// </summary>
            public UiTrialResultDesigner m_aUiTrialResultDesigner;
            public void SetActive(bool bActive)
            {
                CommonDesigner.SetObjectVisable(m_uiShowSwitch, bActive);
            }
            public void SetUp(TrialResultModel aModel, UiTrialResultLogic UiLogic, Action<UILabel> _callBackResidueTime)
            {
                // The trial kinds are tried in order (grottoes, armory, pool, hidden rat), and the
                // first with data picks the texts; if none has data, both labels keep their old
                // text.
                aUiLogic = UiLogic;

                //设置本地文本
                TrialGrottoesData data1 = aUiLogic.MoudlePlay.TrialLogic.GetGrottoesData();
                if (data1 != null)
                {
                    if (m_uiPassDesc != null) m_uiPassDesc.text = CTools.GetTextByStrID(90100418, aModel.param);
                    // UsedTime is multiplied by 1000 before formatting, as the countdown does with
                    // its whole-second values.
                    if (m_uiOperateDesc != null) m_uiOperateDesc.text = CTools.GetTextByStrID(90100408, aModel.WaveCount, CTools.Get00_00TimeFormat(aModel.UsedTime * 1000));
                }
                else
                {
                    TrialArmoryData data2 = aUiLogic.MoudlePlay.TrialLogic.GetArmoryData();
                    if (data2 != null)
                    {
                        if (m_uiPassDesc != null) m_uiPassDesc.text = CTools.GetTextByStrID(90100419, aModel.param);
                        if (m_uiOperateDesc != null) m_uiOperateDesc.text = CTools.GetTextByStrID(90100408, aModel.WaveCount, CTools.Get00_00TimeFormat(aModel.UsedTime * 1000));
                    }
                    else
                    {
                        TrialPoolData data3 = aUiLogic.MoudlePlay.TrialLogic.GetPoolData();
                        if (data3 != null)
                        {
                            if (m_uiPassDesc != null) m_uiPassDesc.text = CTools.GetTextByStrID(90100420, aModel.param);
                            if (m_uiOperateDesc != null) m_uiOperateDesc.text = CTools.GetTextByStrID(90100408, aModel.WaveCount, CTools.Get00_00TimeFormat(aModel.UsedTime * 1000));
                        }
                        else
                        {
                            TrialHiddenRatData data4 = aUiLogic.MoudlePlay.TrialLogic.GetHiddenRatData();
                            if (data4 != null)
                            {
                                if (m_uiPassDesc != null) m_uiPassDesc.text = CTools.GetTextByStrID(90100421, aModel.param);
                                // The hidden rat result shows the HP percentage instead of the
                                // wave count, truncated by the int cast: 0.456 becomes 45.
                                if (m_uiOperateDesc != null) m_uiOperateDesc.text = CTools.GetTextByStrID(90100409, (int)(data4.hpPercent * 100), CTools.Get00_00TimeFormat(aModel.UsedTime * 1000));
                            }
                        }
                    }
                }

                //播放特效
                int eff = aUiLogic.GetPassGrade(aModel);
                if (m_aUiTrialResultDesigner != null)
                {
                    if (m_uiVictoryEffect != null)
                    {
                        // Grades 0 and 1 share one effect, and 2, 3 and 4 each have their own. Any
                        // other grade keeps the current effectID, which is its initial value or
                        // the one picked by an earlier SetUp.
                        switch (eff)
                        {
                            case 0:
                                effectID = 91100962;
                                break;
                            case 1:
                                effectID = 91100962;
                                break;
                            case 2:
                                effectID = 91100961;
                                break;
                            case 3:
                                effectID = 91100960;
                                break;
                            case 4:
                                effectID = 91100959;
                                break;
                            default:
                                break;
                        }
                    }//m_uiVictoryEffect
                }//m_aUiTrialResultDesigner

                // The chosen effect is attached under the victory effect node. EffectKey is
                // updated by reference and passed back to RemoveUiEffect in Release.
                m_aUiTrialResultDesigner.LoadUiEffect(effectID, m_uiVictoryEffect.transform, ref EffectKey);


                //物品信息
                InitAward(aModel);

                //剩余时间
                if (_callBackResidueTime != null)
                {
                    // The caller gets the label here; the designer's UpdateBtnTime starts the
                    // countdown on it.
                    _callBackResidueTime(m_uiResidueTime);
                }
            }
            /// <summary>
            /// For example, 8 awards show the details button and 5 cells, 5 awards hide the button
            /// and show 5 cells, and 3 awards show 3 cells.
            /// </summary>
            private void InitAward(TrialResultModel aModel)
            {
                // Old cells are cleared before the early return, so calling SetUp again never
                // stacks cells, and a null award list leaves none.
                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_arrItemPanel, aUiLogic);
                if (m_uiAwardItem == null || aModel.ArrAwardItems == null)
                {
                    return;
                }

                m_arrItemPanel = new List<UiCommonSmallItemPanel>();

                GameObject aObj = null;
                UiCommonSmallItemPanel aItemPanel = null;

                int nNum = aModel.ArrAwardItems.Count;

                // The button is shown only when there are at least 6 awards, because only 5 are
                // drawn.
                CommonDesigner.SetObjectVisable(m_uiBtnExamineDetails, nNum >= 6);

                if (m_uiBtnExamineDetails != null)
                {
                    // The button is moved out of the table while cells are added and moved back
                    // before Reposition, so the table lays it out along with the item cells.
                    m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform.parent;
                }

                if (nNum >= 6)
                {
                    nNum = 5;
                }

                for (int i = 0; i < nNum; ++i)
                {
                    aObj = aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAwardItem.transform);
                    if (aObj == null)
                    {
                        // A failed load stops the loop, so later awards are not attempted.
                        break;
                    }

                    aItemPanel = aObj.GetComponent<UiCommonSmallItemPanel>();
                    if (aItemPanel == null)
                    {
                        // A loaded object without the expected component is removed, and that
                        // award is skipped.
                        aUiLogic.RemovePanel(aObj);
                        continue;
                    }

                    aItemPanel.SetData(aModel.ArrAwardItems[i].aItemData, aModel.ArrAwardItems[i].nNumber, false, false);

                    m_arrItemPanel.Add(aItemPanel);
                }

                if (m_uiBtnExamineDetails != null)
                {
                    m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform;
                }

                if (m_uiAwardItem != null)
                {
                    m_uiAwardItem.Reposition();
                }
            }
            /// <summary>
            /// onClick is assigned, not added to, so calling this again replaces the handlers
            /// instead of stacking them.
            /// </summary>
            public void AddEvent(UIEventListener.VoidDelegate _callExamine, UIEventListener.VoidDelegate _callContinue, UIEventListener.VoidDelegate _callLeave)
            {
                if (m_uiBtnExamineDetails != null)
                {
                    UIEventListener.Get(m_uiBtnExamineDetails).onClick = _callExamine;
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
            public void Release(UiTrialResultLogic logic)
            {
                if (aUiLogic != null)
                {
                    ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_arrItemPanel, aUiLogic);
                }

                // The effect is removed with the same effectID and EffectKey that SetUp used to
                // load it.
                this.m_aUiTrialResultDesigner.RemoveUiEffect(effectID, this.m_uiVictoryEffect.transform, ref EffectKey);

            }
            bool EffectKey = false;
            /// <summary>
            /// The start value matches grades 0 and 1 and is used when the grade is outside 0 to 4.
            /// </summary>
            int effectID = 91100962;
        }


        /// <summary>
        /// 胜利相关的Ui
        /// </summary>
        [SerializeField]
        [Header("胜利相关Ui")]
        private TrialResultWin m_uiResultWin;

        private const int nEndInstanceTime = 10;

        /// <summary>
        /// Cached in Init; the cast there throws InvalidCastException if UiLogic is not a
        /// UiTrialResultLogic.
        /// </summary>
        private UiTrialResultLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();

            m_iUiLogic = (UiTrialResultLogic) this.UiLogic;

            if(m_uiResultWin!=null)
            {
                // Gives the serialized win block its owner, which it needs before SetUp loads the
                // effect.
                m_uiResultWin.m_aUiTrialResultDesigner = this;
            }
           
        }
        public override void Release()
        {
            if (m_uiResultWin != null)
            {
                m_uiResultWin.Release(m_iUiLogic);
            }

            // Stops the countdown so it cannot quit the trial after the screen is gone.
            TimeCallBack.StopAllSelf(this.aTimeObj);

            base.Release();
        }

        /// <summary>
        /// 界面显示完成
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();

            // Content is built after the show finishes; with no logic, the screen stays empty.
            if (m_iUiLogic != null)
            {
                InitUi();
            }
        }

        private void InitUi()
        {
            // Without a result model, nothing is shown or wired.
            if (m_iUiLogic.ResultModel != null)
            {
                if (m_uiResultWin != null)
                {
                    m_uiResultWin.SetActive(true);

                    // SetUp runs before the buttons are wired, and it starts the countdown through
                    // UpdateBtnTime.
                    m_uiResultWin.SetUp(m_iUiLogic.ResultModel, m_iUiLogic, UpdateBtnTime);
                    m_uiResultWin.AddEvent(OnClickLookAwardDetails, OnClickContinueInstanceBtn, OnClickQuitInstanceBtn);
                }

            }
        }

        private void OnClickUpPower(E_UIForType eType)
        {
            m_iUiLogic.OnClickUpPower(eType);
        }

        #region 单击事件

        private void OnClickLookAwardDetails(GameObject go)
        {
            m_iUiLogic.OnClickLookAwardDetails();
        }
        /// <summary>
        /// Owner key for TimeCallBack, so StopAllSelf cancels only this designer's timers.
        /// </summary>
        object aTimeObj = new object();
        /// <summary>
        /// 更新按钮的计时
        /// </summary>
        private void UpdateBtnTime(UILabel uiLabel)
        {
            // Any running countdown is stopped first, so a repeated call never runs two in
            // parallel.
            TimeCallBack.StopAllSelf(this.aTimeObj);
            int nTime = m_iUiLogic.ResultModel.leaveTime;
            // Each tick shows nTime and then decreases it. With leaveTime 3, the label shows 3, 2,
            // 1 and 0 one second apart. On the next tick nTime is -1, so it is reset to 0, the
            // timer stops, the trial is quit, and 0 is shown again.
            TimeCallBack.DelegateNormalCallBack aCall = (obj =>
            {
                if (nTime < 0)
                {
                    nTime = 0;
                    
                    TimeCallBack.StopAllSelf(this.aTimeObj);

                    OnClickQuitInstanceBtn(null);
                }

                if (uiLabel != null)
                {
                    uiLabel.text = CTools.GetTextByStrID(90096437, CTools.Get00_00TimeFormat(nTime * 1000));
                }

                nTime--;
            });

            // This first call runs at once, so the label shows the full time without waiting a
            // second.
            aCall(null);

            TimeCallBack.BeginForNormalCallBack(this.aTimeObj, 1f, aCall, TimeCallBack.E_Style.E_Style_Repeat);
        }

        private void OnClickContinueInstanceBtn(GameObject go)
        {
            // Continue only closes the result screen and leaves the trial running.
            if(m_iUiLogic!=null)
            {
                m_iUiLogic.Close();
            }
        }
        private void OnClickQuitInstanceBtn(GameObject go)
        {
            if(m_iUiLogic!=null)
            {              
                // Reached by the Leave button and by the countdown reaching its end: it sets the
                // friend flag, sends the quit message and then exits the trial.
                m_iUiLogic.MoudlePlay.InstanceLogic.isAddFriend = true;
                m_iUiLogic.MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
                m_iUiLogic.MoudlePlay.TrialLogic.ExitTrial();
            }
        }
        #endregion
    }
}
