/*
 * Advertisement task window. On show, it downloads the Background_3 image once per distinct value
 * and fills a fixed, serialized list of task item panels from the logic's task list, each with its
 * reward status. Clicking an item asks the logic for that reward. The logic's update event calls
 * UpdateUi with a key, and only panels whose curPosition matches are redrawn with their new
 * status. Init and Release pair the event subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiAdvertisementTaskDesigner : NGUIDesignerBase 
    {
        #region 字段
        [SerializeField, Header("关闭按钮")]
        private GameObject m_uiCloseBtn;
        [SerializeField, Header("Texture")]
        private UITexture m_uiBgTexture;
        [SerializeField, Header("列表")]
        private List<UiAdvertisementTaskItemPanel> m_ltItemPanel; 

        private UiAdvertisementTaskLogic m_iLogic;
        /// <summary>
        /// Last requested background name, used to skip downloading the same image again. It is
        /// cleared on Release so the next show downloads again.
        /// </summary>
        private string curTexture = string.Empty;
        #endregion

        #region 方法
        public override void Init()
        {
            base.Init();
            m_iLogic = this.UiLogic as UiAdvertisementTaskLogic;
            m_iLogic.EventUpdateCurFuncPreheatInfo += UpdateUi;
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
        }

        public override void Release()
        {
            curTexture = string.Empty;
            m_iLogic.EventUpdateCurFuncPreheatInfo -= UpdateUi;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            ShowUi();
            ShowItem();
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        private void ShowUi()
        {
            if (curTexture != m_iLogic.CurFuncPreheatInfo.Background_3) 
            {
                curTexture = m_iLogic.CurFuncPreheatInfo.Background_3;
                DownLoadTheTexture(m_uiBgTexture, m_iLogic.CurFuncPreheatInfo.Background_3);
            }
        }

        /// <summary>
        /// 提示Item
        /// </summary>
        private void ShowItem()
        {
            List<IdAndIntValue> ltIdAndDataValue = m_iLogic.GetAdvertisementTaskList();
            if (m_ltItemPanel != null && m_ltItemPanel.Count > 0 && ltIdAndDataValue != null)
            {
                // Panels with an entry are shown and extra panels are hidden whenever there are at
                // least as many panels as entries.
                if (m_ltItemPanel.Count >= ltIdAndDataValue.Count)
                {
                    for (int i = 0; i < ltIdAndDataValue.Count; i++)
                    {
                        m_ltItemPanel[i].SetGameObjectActive(true);
                    }

                    for (int i = ltIdAndDataValue.Count; i < m_ltItemPanel.Count; i++)
                    {
                        m_ltItemPanel[i].SetGameObjectActive(false);
                    }
                }

                for (int i = 0; i < ltIdAndDataValue.Count; i++)
                {
                    // Each entry's nID is the key for its reward status and is passed as the
                    // panel's first argument, which the panel keeps as curPosition; nValue goes
                    // second.
                    var contentId = ltIdAndDataValue[i].nID;
                    var positionId = ltIdAndDataValue[i].nValue;
                    RewardStaus rewardStaus = m_iLogic.CurFuncPreheatInfo.GetRewardStausByKey(contentId);

                    m_ltItemPanel[i].UiLogic = this.UiLogic;
                    // Init and SetData run again on every show, so a panel's data is always
                    // replaced.
                    m_ltItemPanel[i].Init();
                    m_ltItemPanel[i].SetData(contentId, positionId, rewardStaus, OnClickButton);
                }
            }            
        }    

        /// <summary>
        /// 更新界面
        /// </summary>
        /// <param name="positionId"></param>
        private void UpdateUi(int positionId)
        {
            ShowUi();
            for (int i = 0; i < m_ltItemPanel.Count; i++)
            {
                // Compares against the value each panel stored as curPosition, so only the
                // matching item changes status.
                if (positionId == m_ltItemPanel[i].curPosition )
                {
                    RewardStaus rewardStaus = m_iLogic.CurFuncPreheatInfo.GetRewardStausByKey(positionId);
                    m_ltItemPanel[i].ShowCurStaus(rewardStaus);
                }
            }
        }     
        #endregion

        #region 回调&事件
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="go"></param>
        private void OnClickClose(GameObject go)
        {
            this.m_iLogic.Close();
        }

        /// <summary>
        /// 点击按钮
        /// </summary>
        /// <param name="positionId"></param>
        private void OnClickButton(int positionId)
        {
            // Only requests the reward; the shown status changes in UpdateUi, not here.
            m_iLogic.GetReward(positionId);
        }
        #endregion
    }
}
