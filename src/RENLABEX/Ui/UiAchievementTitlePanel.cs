/*
 * Drives one achievement menu button that can act as a first-level entry holding second-level
 * child buttons of the same class. SetUp resets callbacks and shows the label; SetUpBtnPanel
 * spawns children from secondary catalog IDs under m_uiTable. SetToggle keeps toggle, scale tween
 * and callback in step, and destroys the children whenever the button turns off. A child reports
 * through EventClicMenukPanel to its parent's OnClickChild, which raises EventClickBtnPanel with
 * the parent and child IDs. Red points are read from the achievement module.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiAchievementTitlePanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("按钮的文字")]
        UILabel m_uiName;

        [SerializeField]
        [Tooltip("按钮选中的文字")]
        UILabel m_uiSelectName;

        [SerializeField]
        [Tooltip("一级按钮的table 刷新二级按钮位置")]
        UITable m_uiTable;

        [SerializeField]
        UIToggle m_uiToggle;

        [SerializeField]
        [Tooltip("一级按钮的动画")]
        TweenScale m_uiTweenScale;

        [SerializeField]
        [Tooltip("红点")]
        GameObject m_uiRedPoint;

        public delegate void DelegateClickMenuPanel(UiAchievementTitlePanel panel,bool bSet);

        /// <summary>
        /// Raised on every SetToggle with the new on or off state, including the off state.
        /// </summary>
        public DelegateClickMenuPanel EventClicMenukPanel;//点击一级按钮回调

        public delegate void DelegateClickBtnPanel(int nMenuId, int nBtnID);

        public DelegateClickBtnPanel EventClickBtnPanel;//点击二级按钮回调

        /// <summary>
        /// 当前panel对应ID
        /// </summary>
        public int m_nAchievementTypeId;

        List<UiAchievementTitlePanel> m_ltTitlePanel;

        /// <summary>
        /// True for first-level buttons, whose clicks flip the toggle; false for children, whose
        /// clicks only turn it on.
        /// </summary>
        bool m_bTrueOnClick;//只有一级按钮能用所以搞个开关 不然打包的时候没法看TRUE FALSE

        bool m_bToggle;//当前按钮的toggle

        public void SetUp(int nid, string strText, bool bTrueOnClick = true)
        {
            // Clearing both callbacks lets a reused panel drop old listeners; callers must assign
            // them after SetUp, as SetUpBtnPanel does.
            EventClickBtnPanel = null;
            EventClicMenukPanel = null;

            transform.localPosition = Vector3.zero;
            m_bTrueOnClick = bTrueOnClick;

            m_nAchievementTypeId = nid;
            if (null != m_uiName)
            {
                m_uiName.text = strText;
            }

            if (null != m_uiSelectName)
            {
                m_uiSelectName.text = strText;
            }

            // Starts off, which also frees any children left from earlier use.
            SetToggle(false);

            if (null != m_uiToggle)
            {
                UIEventListener.Get(m_uiToggle.gameObject).onClick = OnClickToggle;
            }

            if(null != m_uiTweenScale)
            {
                m_uiTweenScale.duration = 0;//一开始默认没有动画
            }

            RefreshRedPoint();

        }

        /// <summary>
        /// 刷新红点 这儿写死玩家点击全部按钮发协议 其他的情况不发协议
        /// </summary>
        public void RefreshRedPoint()
        {
            // A first-level button passes its own ID twice; a child passes 0 and its own ID.
            CommonDesigner.SetObjectVisable(m_uiRedPoint,CGameMaster.Instance.MoudlePlay.LogicAchievement.GetRedPointAchievement(m_bTrueOnClick ? m_nAchievementTypeId : 0,m_nAchievementTypeId));
        }


        /// <summary>
        /// 刷新二级按钮红点
        /// 这里个人认为不合理 红点应该是由主界面管理而不是放到子panel上
        /// </summary>
        public void RefreshChilRedPoint()
        {
            if(null != m_ltTitlePanel)
            {
                for(int i = 0;i < m_ltTitlePanel.Count;i ++)
                {
                    if(null != m_ltTitlePanel[i])
                    {
                        m_ltTitlePanel[i].RefreshRedPoint();
                    }
                }
            }
        }

        void OnClickToggle(GameObject go)
        {
            if(!m_bTrueOnClick)
            {
                m_bToggle = true;
                SetToggle(true);
            }
            else
            {
                m_bToggle = !m_bToggle;
                SetToggle(m_bToggle);
            }
        }

        /// <summary>
        /// 外界调用 刷新当前状态
        /// </summary>
        /// <param name="bSet"></param>
        public void OnClickToggle(bool bSet)
        {
            m_bToggle = bSet;
            SetToggle(m_bToggle);
        }

        void OnClickChild(UiAchievementTitlePanel panel,bool bset)
        {
            // Only the on state is forwarded, so a child turning off raises nothing.
            if (null != EventClickBtnPanel && bset)
            {
                EventClickBtnPanel(m_nAchievementTypeId,panel.m_nAchievementTypeId);
            }
        }

        //定位指定菜单序号的样式
        public void SetClickIndex(int index)
        {
            // Turns this button on without spawning children, so the indexed child is found only
            // if SetUpBtnPanel already built them; a larger index is ignored.
            OnClickToggle(true);
            if (null != m_ltTitlePanel && m_ltTitlePanel.Count > index)
            {
                var aChild = m_ltTitlePanel[index].GetComponent<UiAchievementTitlePanel>();
                aChild.OnClickToggle(true);
            }
        }

        public override void Release()
        {
            base.Release();
            SetToggle(false);
            EventClicMenukPanel = null;
            EventClickBtnPanel = null;
            if(null != m_uiToggle)
            {
                UIEventListener.Get(m_uiToggle.gameObject).onClick = null;
            }
        }

        void SetToggle(bool bSet)
        {
            if(null != m_uiToggle)
            {
                m_uiToggle.Set(bSet);
            }

            if (!bSet)
            {
                // Turning off frees the children, so the next SetUpBtnPanel builds them again.
                ToolsForUI.ClearPanelList<UiAchievementTitlePanel>(ref m_ltTitlePanel, UiLogic);
            }

            if(null != m_uiTweenScale)
            {
                m_uiTweenScale.Play(bSet);
            }

            if (null != EventClicMenukPanel)
            {
                EventClicMenukPanel(this,bSet);
            }
        }

        public void SetUpBtnPanel(int[] ltID,string strPath,int nSelseID = -1)
        {
            if (null == m_uiTable)
            {
                return;
            }

            if (null == m_ltTitlePanel)
            {
                m_ltTitlePanel = new List<UiAchievementTitlePanel>();
            }
            else
            {
                // Existing children stop the call, so opening again does not duplicate them.
                if (m_ltTitlePanel.Count > 0)
                {
                    return;
                }
            }

            GameObject aObj = null;
            UiAchievementTitlePanel aComponent = null;

            AchievementSecondCatalogData aSecondCatalogData = null;

            UiAchievementTitlePanel aSelsePanel = null;
            for (int i = 0; i < ltID.Length; i++)
            {
                aObj = UiLogic.AddPanelWithPathAndLoacalData(strPath, m_uiTable.transform);
                if(null != aObj)
                {
                    aComponent = aObj.GetComponent<UiAchievementTitlePanel>();

                    if(null != aComponent)
                    {
                        aComponent.transform.localPosition = Vector3.zero;

                        // A child whose ID has no catalog entry is not SetUp, so its ID and text
                        // stay as loaded.
                        if (AData<AchievementSecondCatalogData>.Dict.TryGetValue(ltID[i], out aSecondCatalogData))
                        {
                            aComponent.SetUp(ltID[i], aSecondCatalogData.nName,false);
                        }
                        // The callback is set before SetToggle(false), so the parent receives an
                        // off call that OnClickChild ignores.
                        aComponent.EventClicMenukPanel = OnClickChild;
                        aComponent.SetToggle(false);

                        if(nSelseID == ltID[i])
                        {
                            aSelsePanel = aComponent;
                        }
                        aComponent.UiLogic = UiLogic;
                        m_ltTitlePanel.Add(aComponent);
                    }

                }
            }

            if(null != aSelsePanel)
            {
                // Selecting after all children exist raises OnClickChild and then
                // EventClickBtnPanel for the chosen ID.
                aSelsePanel.OnClickToggle(true);
            }

            if(null != m_uiTable)
            {
                m_uiTable.Reposition();
            }
        }
    }
}
