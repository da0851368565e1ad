/*
 * Runs the union instance main window, showing the level list, the remaining time and the fight
 * count from an UnionInstanceDetail. Init wires the buttons and subscribes to two UnionInstance
 * events, while Release unsubscribes and frees the currency panel and the list. ShowFinished draws
 * the first page from the logic's current detail. Each SetPageInfo call stores the detail,
 * rebuilds the list through SetUpObj, scrolls it near the current level and restarts a repeating
 * countdown timer. When the countdown reaches the end time, it stops and asks UnionInstance for
 * fresh info.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionInstanceMainWndDesigner : NGUIDesignerBase
    {
        [Header("关闭按钮")]
        public GameObject          m_objCloseBtn;
        
        [Header("成员进度按钮")]
        public GameObject          m_objMemberProcessBtn;

        [Header("快速打开当前关卡")]
        public GameObject          m_objQuickOpenCurLevel;
        
        [Header("倒计时文本")]
        public UILabel             m_CountdownLabel;
        
        [Header("帮助按钮")]
        public GameObject          m_objHelpBtn;
        
        [Header("剩余挑战次数")]
        public UILabel             m_FightCountLabel;
        
        [SerializeField][Header("货币挂点")]
        public  UiCommonCurrencyPanel    m_uiCommonCurrencyPanel;

        [Header("Item挂点 listcontrol")]
        public RENLABEXListControl       m_aListControl;

        [Header("scrollView")]
        public UIScrollView          m_aScrollView;

        private UiUnionInstanceMainWndLogic m_uiLogic;
        /// <summary>
        /// The detail last passed to SetPageInfo, read by the list callbacks, the countdown and the
        /// quick-open button.
        /// </summary>
        private UnionInstanceDetail m_InstanceDetailInfo; 

        public override void Init()
        {
            m_uiLogic = UiLogic as UiUnionInstanceMainWndLogic;
            ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickClose);
            ToolsForUI.AddClickEvent(m_objMemberProcessBtn, OnClickMemberProcessBtn);
            ToolsForUI.AddClickEvent(m_objHelpBtn, OnClickHelp);
            ToolsForUI.AddClickEvent(m_objQuickOpenCurLevel, OnClickOpenCurLevel);
            // Release removes both handlers, and without that the UnionInstance events would keep
            // calling this window after it is released.
            m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshInstanceMainInfo += SetPageInfo; 
            m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshCReceiveAward += RefreshAwardBox;
            base.Init();
        }

        public override void ShowFinished()
        {
            if (null != m_uiCommonCurrencyPanel)
            {
                m_uiCommonCurrencyPanel.Init(UiLogic);
                m_uiCommonCurrencyPanel.Setup(m_uiLogic.ShowCurrency);
            }

            // The currency panel is set up before the page, and the page is drawn from the logic's
            // detail without waiting for an event.
            SetPageInfo(m_uiLogic.GetUnionCopyDetail());
            base.ShowFinished();
        }

        public override void Release()
        {
            m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshInstanceMainInfo -= SetPageInfo; 
            m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshCReceiveAward    -= RefreshAwardBox;

            if (null != m_uiCommonCurrencyPanel)
            {
                m_uiCommonCurrencyPanel.Release();
            }
            if (null != m_aListControl)
            {
                m_aListControl.Release(UiLogic);
            }
            m_InstanceDetailInfo = null;
            base.Release();
        }
        
        /// <summary>
        /// A null detail is ignored and the page keeps its previous content.
        /// </summary>
        private void SetPageInfo(UnionInstanceDetail detail)
        {
            if (null == detail)
            {
                return;
            }
            m_InstanceDetailInfo = detail;
            
            RefreshList();

            // Timers owned by this window are stopped first, so repeated refresh events never
            // stack several repeating countdowns. The countdown is then drawn once right away
            // instead of waiting for the first tick.
            TimeCallBack.StopAllSelf(this);
            RefreshCountDown(this);
            TimeCallBack.BeginForNormalCallBack(this, 1,RefreshCountDown,TimeCallBack.E_Style.E_Style_Repeat);


            if (null != m_FightCountLabel)
            {
                // Passes max minus leftNum and then max to the text. With a max of 3 and a leftNum
                // of 1, it passes 2 and 3.
                m_FightCountLabel.text = CTools.GetTextByStrID(90171046,UnionInstanceConfigData.GetData().m_nFightMaxNum - m_InstanceDetailInfo.leftNum, UnionInstanceConfigData.GetData().m_nFightMaxNum);
            }
        }

        private void RefreshCountDown(object itarget)
        {
            if (null == m_CountdownLabel || null == m_InstanceDetailInfo)
            {
                return;
            }
                
                
            // Remaining milliseconds, used only to detect the end. The label itself formats the
            // span between the server time and the end time as DateTime values.
            long nLeftTime       =(m_InstanceDetailInfo.m_nEndTime - m_uiLogic.MoudlePlay.Master.CurServerTimeMS);
                
            DateTime d1 = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
            DateTime d2 = CTools.ConvertIntMsDateTime(m_InstanceDetailInfo.m_nEndTime);
            bool bLessZero = false;
                
            // At or past the end, the timer stops and new info is requested, and the label stays
            // unchanged until then.
            if ( nLeftTime <= 0)
            {
                TimeCallBack.StopAllSelf(this);
                m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RequestUnionCopyInfo();
                return;
            }

            // The stage picks between two texts, and both receive the same remaining-time string.
            if (m_InstanceDetailInfo.m_nStage == E_InstanceOpenState.Opening)
            {
                m_CountdownLabel.text = CTools.GetTextByStrID(90171053,CTools.GetTheTimeLeftBetweenTwoPoint(d1, d2, ref bLessZero));
            }
            else
            {
                m_CountdownLabel.text = CTools.GetTextByStrID(90171054,CTools.GetTheTimeLeftBetweenTwoPoint(d1, d2, ref bLessZero));
            }

        }
        
        private void RefreshList()
        {
            if (null != m_aListControl)
            {
                m_aListControl.EventSetupObj = SetUpObj;
                m_aListControl.EventSetupObjCallback =  SetupFinishCallBack;
                // The cell count comes from the stored detail, while the scroll index below uses
                // the count from the logic's current detail.
                m_aListControl.RefreshCellCount(m_InstanceDetailInfo.m_ltUnionCopyLevelInfoList.Count,true,true);
                
                var nInstanceDataCount = m_uiLogic.GetUnionCopyDetail().m_ltUnionCopyLevelInfoList.Count;
                var nCurLevelIndex = m_uiLogic.GetCurrentLevelIndex();
                // Puts the current level about two cells from the start. With 10 levels, index 1
                // gives 0, index 5 gives 3, and index 8 or 9 gives 5, which is the last start that
                // still fills five cells.
                int nCurIndex = 0;
                if (nCurLevelIndex - 2 < 0)
                {
                    nCurIndex = 0;
                }
                else if (nCurLevelIndex >= (nInstanceDataCount-2))
                {
                    nCurIndex = nInstanceDataCount - 5;
                }
                else
                {
                    nCurIndex = nCurLevelIndex -2;
                }

                m_aListControl.GotoIndex(nCurIndex);
            }
        }

        
        /// <summary>
        /// Takes a recycled cell from CellQueue when one is waiting, and otherwise creates the
        /// prefab under the list. A cell without the item component is removed and yields null.
        /// UiLogic is set and Init is called before SetData, because the item uses the logic when
        /// it builds its stars.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject go = null;
            if (m_aListControl.CellQueue.Count > 0)
            {
                go = m_aListControl.CellQueue.Dequeue();
            }
            else
            {
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/UnionCopyWindow_SelectList.prefab", m_aListControl.transform);
            }

            if (null == go)
            {
                return null;
            }

            var ui  = go.GetComponent<UiUnionInstanceMainListItemPanel>();
            if (null == ui)
            {
                UiLogic.RemovePanel(go);
                return null;
            }

            ui.UiLogic = UiLogic;
            ui.Init();
            
            ui.SetData(m_InstanceDetailInfo.m_ltUnionCopyLevelInfoList[nIndex]);
            return go;
        }
        /// <summary>
        /// The received info is not used, and the visible cells are refreshed with the argument
        /// false.
        /// </summary>
        private void RefreshAwardBox(CSimpleUnionInstanceInfo  obj)
        {
            m_aListControl.Refresh(false);
        }
        private void OnClickHelp(GameObject go)
        {
            m_uiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.UnionInstance);
        }

        private void OnClickMemberProcessBtn(GameObject go)
        {
            m_uiLogic.OpenMemberSchedule();
        }
        
        private void OnClickClose (GameObject go)
        {
            m_uiLogic.Close();
        }

        private void OnClickOpenCurLevel(GameObject go)
        {
            // Relies on SetPageInfo having stored a detail. When there is no current battle
            // instance, a notice is shown instead.
            if (null != m_InstanceDetailInfo.CurrentBattleInstance)
            {
                m_uiLogic.OpenUnionInsDetail(m_InstanceDetailInfo.CurrentBattleInstance.InstanceId);
            }
            else
            {
                m_uiLogic.MoudlePlay.ShowNotice(90171350);
            }
        }
        
        /// <summary>
        /// Runs after a cell is set up, so the star table hidden in the item's SetData is shown and
        /// repositioned.
        /// </summary>
        private void SetupFinishCallBack(GameObject obj)
        {
            UiUnionInstanceMainListItemPanel ui = obj.GetComponent<UiUnionInstanceMainListItemPanel>();
            ui.RefreshStarPos();
        }
    }
}
