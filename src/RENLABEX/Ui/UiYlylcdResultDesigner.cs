//tolua.tolua_export
using LitJson;
using System;
using System.Collections.Generic;


using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Game;
//tolua.tolua_end

namespace RENLABEX.Ui
{
    /// <summary>
    /// Results window. Init reads the state of m_Logic.YlylcdInfo, picks a title texture and fills
    /// up to showRewardCount rows from either the past or the current reward list.
    /// </summary>
    public class UiYlylcdResultDesigner : NGUIDesignerBase
    {
        // Declare Begin
        // 声明UI控件对象

        // 中奖结果贴图
        [SerializeField]
        [Header("title贴图(上期中奖结果/本期中奖结果)")]
        UITexture m_uiTitleTex = null;

        //上期中奖结果item table
        [SerializeField]
        [Header("中奖结果item table")]
        UITable m_uiYlylcdResultTable = null;

        [SerializeField]
        [Header("Scroll View")]
        UIScrollView m_uiYlylcdResultScrollView = null;

        //关闭按钮
        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_uiCloseBtn = null;
        // 逻辑管理
        UiYlylcdResultLogic m_Logic;
        // Declare End
        // 上期中奖结果ItemPanel集合
        List<UiYlylcdResultItemPanel> m_ltYlylcdResultItemPanel = new List<UiYlylcdResultItemPanel>();
        public override void Init()
        {
            // A direct cast, so a UiLogic of any other type throws InvalidCastException here
            // instead of yielding null.
            m_Logic = (UiYlylcdResultLogic)UiLogic;
            // Init Begin 
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnCloseBtnClick);
            // Rows are built once, during Init, from the state at that moment.
            RefreshUI();
            // Init End

            base.Init();
        }
        //显示奖励个数
        int showRewardCount = 3;
        public override void Release()
        {
            // Row panels are cleared through ToolsForUI with the same logic that created them.
            ToolsForUI.ClearPanelList(ref m_ltYlylcdResultItemPanel, m_Logic);
            base.Release();
        }
        // 刷新UI
        void RefreshUI()
        {
            // Clears any earlier rows, so a repeated call rebuilds the list instead of appending
            // to it.
            ToolsForUI.ClearPanelList(ref m_ltYlylcdResultItemPanel, m_Logic);
            // Only Running and Stop create rows. Any other state leaves the table empty but still
            // repositions it and resets the scroll view.
            switch (m_Logic.YlylcdInfo.YlylcdState)
            {
                case CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Running:
                    {
                        // Running and Stop use different title texture IDs; the rows for each come
                        // from different lists, as chosen in SetupItem.
                        SetTexture(m_uiTitleTex, 91205847);
                        // Requests showRewardCount rows. SetupItem initializes every row but
                        // leaves any row past the end of the list without data.
                        ToolsForUI.AddPanelList(ref m_ltYlylcdResultItemPanel, m_Logic, showRewardCount, "Assets/Source_UI/UISource/Source_Prefab/package_ui_GGLWindow/WinningResultsWindow_Model.prefab", m_uiYlylcdResultTable.transform, (panel, index) =>
                        {
                            SetupItem(panel, index);
                        });
                    }
                    break;
                case CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Stop:
                    {
                        SetTexture(m_uiTitleTex, 91205848);
                        ToolsForUI.AddPanelList(ref m_ltYlylcdResultItemPanel, m_Logic, showRewardCount, "Assets/Source_UI/UISource/Source_Prefab/package_ui_GGLWindow/WinningResultsWindow_Model.prefab", m_uiYlylcdResultTable.transform, (panel, index) =>
                        {
                            SetupItem(panel, index);
                        });
                    }
                    break;
            }

            if (null != m_uiYlylcdResultTable)
            {
                m_uiYlylcdResultTable.Reposition();
            }

            if (m_uiYlylcdResultScrollView != null)
            {
                m_uiYlylcdResultScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Initializes a row, then binds it to the entry at _index in the list matching the current
        /// state: LtPastRewardInfos for Running, LtRewardInfos for Stop. For example, with two past
        /// results in Running, the third row (index 2) gets Init but no SetUp.
        /// </summary>
        void SetupItem(UiYlylcdResultItemPanel _panel, int _index)
        {
            if (_panel != null)
            {
                _panel.UiLogic = m_Logic;
                _panel.Init();

                switch (m_Logic.YlylcdInfo.YlylcdState)
                {
                    case CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Running:
                        {
                            if (_index < m_Logic.YlylcdInfo.LtPastRewardInfos.Count)
                            {
                                _panel.SetUp(m_Logic.YlylcdInfo.LtPastRewardInfos[_index]);
                            }
                        }
                        break;
                    case CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Stop:
                        {
                            if (_index < m_Logic.YlylcdInfo.LtRewardInfos.Count)
                            {
                                _panel.SetUp(m_Logic.YlylcdInfo.LtRewardInfos[_index]);
                            }
                        }
                        break;
                }
            }
        }

        #region UI 消息
        private void OnCloseBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                // The null check covers a click that arrives before Init has assigned m_Logic.
                m_Logic.Close();
            }
        }
        #endregion
    }//UiYlylcdResultDesigner


}
