/*
 * Left-side ranking panel for a union invasion, with two toggles that switch between the invading
 * list and the guarding list of the battle info. Show sets the panel depth, hooks the toggles and
 * the rank refresh event, binds OnAddTheItem as the list control's item factory, and starts a
 * coroutine. One frame later, that coroutine turns on the toggle for the player's side and fills
 * the list. Each refresh copies the chosen list into m_ltRankData, which OnAddTheItem indexes by
 * row. The self row gets data only when the selected toggle matches the player's side. Hide undoes
 * the hooks and releases the list and the self row; Release always goes through Hide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX;
using LiteCommon;
using LiteCommon.Coroutine;

/// <summary>
/// 公会入侵倡导UI左侧排行.
/// </summary> 
namespace RENLABEX.Ui
{

    [BomberUiPanelEditor]
    public class UiUnionInvadeLeftRankListPanel : UiMainWndLeftSubPanel
    {
        #region//通用UI
        /// <summary>
        /// Its value chooses the list: true reads ltInvadeInfos and false reads ltGuardInfos, while
        /// defendToggle only adds a change handler and a start-up selection.
        /// </summary>
        [UnityEngine.Header("入侵排行")]
        [SerializeField] public UIToggle invadeToggle;
        [UnityEngine.Header("防守排行")]
        [SerializeField] public UIToggle defendToggle;

        [UnityEngine.Header("排行类型（击杀数或伤害值）")]
        [SerializeField]
        UILabel m_uiRankType = null;
        [UnityEngine.Header("ListControl挂点")]
        [SerializeField]
        RENLABEXListControl m_aListControl = null;


        [UnityEngine.Header("排行panel")]
        [SerializeField]
        UIPanel m_uiRankPanel = null;

        [UnityEngine.Header("排行ScrollView")]
        [SerializeField]
        UIScrollView m_uiRankScrollView = null;

        [UnityEngine.Header("我的排名")]
        [SerializeField]
        UiUnionInvadeRankListItem m_uiSelfPanel = null;
        #endregion

        bool m_bNeedReposition = true;

        /// <summary>
        /// Rebuilt by GetArrRankData on every refresh. OnAddTheItem reads it by index, so it must
        /// be filled before RefreshCellCount runs.
        /// </summary>
        List<CUnionInvadeRankInfo> m_ltRankData = new List<CUnionInvadeRankInfo>();

        /// <summary>
        /// Player's own rank entry; it is null outside the invasion rank page or when the battle
        /// info has none, which leads to SetSelfWithNoData.
        /// </summary>
        CUnionInvadeRankInfo MySelfRankData;

        /// <summary>
        /// Called by the list control for a row index. It reuses a queued cell when one exists,
        /// otherwise loads the item prefab, then initialises the item and binds row _nIndex. It
        /// returns null, after removing the object, when the object lacks the item component.
        /// </summary>
        UnityEngine.GameObject OnAddTheItem(int _nIndex)
        {
            UnityEngine.GameObject aObj = null;
            if (m_aListControl != null)
            {
                // The queued cells belong to the list control, so recycled rows skip loading a
                // prefab.
                if (m_aListControl.CellQueue.Count > 0)
                {
                    aObj = m_aListControl.CellQueue.Dequeue();
                }
            }
            if (aObj == null)
            {
                aObj = m_logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/mainLeftListwindow_unionIntrusionList_model.prefab", m_aListControl.transform);
            }
            if (aObj != null)
            {
                UiUnionInvadeRankListItem aItem = aObj.GetComponent<UiUnionInvadeRankListItem>();
                if (aItem == null)
                {
                    m_logic.RemovePanel(aObj);
                    return null;
                }
                // Init runs on every use, recycled cells included, before SetData binds the row
                // with its second argument false.
                aItem.UiLogic = UiLogic;
                aItem.Init();
                aItem.SetData(m_ltRankData[_nIndex], false);
            }
            return aObj;
        }
        /// <summary>
        /// 显示.[从隐藏态转到显示态]
        /// </summary>
        public override void Show()
        {
            m_bNeedReposition = true;
            if (m_uiRankPanel != null)
            {   // [UI框架使用: 界面深度]
                // One above the window depth, so the rank panel draws over its window.
                m_uiRankPanel.depth = m_logic.WindowDepth + 1;
            }
            if (invadeToggle != null)
            {
                // Removing the handler before adding it keeps one handler per toggle even when
                // Show runs more than once.
                global::EventDelegate.Remove(invadeToggle.onChange, OnToggleChange);
                global::EventDelegate.Add(invadeToggle.onChange, OnToggleChange);
            }
            if (defendToggle != null)
            {
                global::EventDelegate.Remove(defendToggle.onChange, OnToggleChange);
                global::EventDelegate.Add(defendToggle.onChange, OnToggleChange);
            }

            // The same remove-then-add step keeps a single rank refresh subscription.
            m_logic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeRankRefresh -= OnRankRefresh;
            m_logic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeRankRefresh += OnRankRefresh;
            if (m_aListControl != null)
            {	//绑定创建Item的事件.
                m_aListControl.EventSetupObj = OnAddTheItem;
            }
            // Filling the list is deferred to the ShowFinished coroutine, which first waits one
            // frame.
            CoroutineManager.Instance.StartCoroutineSingle(ShowFinished(), null);
            base.Show();
        }

        /// <summary>
        /// Rebuilds m_ltRankData and MySelfRankData from the battle info. Outside the invasion rank
        /// page, or without invadeToggle, they end up empty and null.
        /// </summary>
        public void GetArrRankData()
        {
            if (m_ltRankData == null)
            {
                m_ltRankData = new List<CUnionInvadeRankInfo>();
            }
            m_ltRankData.Clear();
            MySelfRankData = null;
            if (m_aMainWndLeftPageType == MainWndLeftPageType.UNION_INVADE_RANK && invadeToggle != null)
            {
                bool isInvadeData = invadeToggle.value;
                List<CUnionInvadeRankInfo> aDate = null;
                if (isInvadeData)
                {
                    aDate = m_logic.MoudlePlay.LogicUnion.UnionInvade.UnionInvadeBattleInfo.ltInvadeInfos;
                }
                else
                {
                    aDate = m_logic.MoudlePlay.LogicUnion.UnionInvade.UnionInvadeBattleInfo.ltGuardInfos;
                }
                if (aDate != null)
                {
                    // The entries go into this panel's own list, so clearing it on the next
                    // refresh leaves the battle info list untouched.
                    for (int i = 0; i < aDate.Count; i++)
                    {
                        m_ltRankData.Add(aDate[i]);
                    }
                }
                MySelfRankData = m_logic.MoudlePlay.LogicUnion.UnionInvade.UnionInvadeBattleInfo.SelfRankInfo;
            }
        }

        /// <summary>
        /// 初始化显示数据
        /// </summary>
        void InitPanelShow()
        {
            SetRankTypeLabel();
            // A toggle change passes true to reposition the list, while a rank refresh event
            // passes false.
            RefreshTheList(true);
        }

        void RefreshTheList(bool bNeedReposition)
        {
            GetArrRankData();
            if (m_aListControl != null)
            {
                // Items created afterwards through OnAddTheItem read their rows from m_ltRankData.
                m_aListControl.RefreshCellCount(m_ltRankData.Count, bNeedReposition, true);
            }
            if (m_uiSelfPanel != null)
            {
                // The self row gets data only when the selected list belongs to the player's side;
                // otherwise SetAllHashTags is used.
                if (GetIsShowSelfSide())
                {   //显示数据
                    if (MySelfRankData == null)
                    {
                        m_uiSelfPanel.SetSelfWithNoData();
                    }
                    else
                    {
                        m_uiSelfPanel.SetData(MySelfRankData, false);
                    }
                }
                else
                {   //设置为空
                    m_uiSelfPanel.SetAllHashTags();
                }
            }
        }



        /// <summary>
        /// 设置Label类型
        /// </summary>
        void SetRankTypeLabel()
        {
            // Without invadeToggle the label is left as it was.
            if (m_uiRankType != null&&invadeToggle!=null)
            {
                if (invadeToggle.value)
                {//击杀数
                    m_uiRankType.text = CTools.GetTextByStrID(90161393);
                }
                else
                {//伤害值
                    m_uiRankType.text = CTools.GetTextByStrID(90161394);
                }
            }
        }
        
        /// <summary>
        /// 隐藏.[从显示态转换为隐藏态]
        /// </summary>
        public override void Hide()
        {
            // Releases the self row and the list items, then drops the toggle and refresh hooks so
            // a hidden panel gets no updates.
            if (m_uiSelfPanel != null)
            {
                m_uiSelfPanel.Release();
            }
            if (m_aListControl != null)
            {
                m_aListControl.Release(m_logic);
            }
            if (invadeToggle != null)
            {
                global::EventDelegate.Remove(invadeToggle.onChange, OnToggleChange);
            }
            if (defendToggle != null)
            {
                global::EventDelegate.Remove(defendToggle.onChange, OnToggleChange);
            }
            m_logic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeRankRefresh -= OnRankRefresh;
            base.Hide();
        }

        /// <summary>
        /// 释放.[从显示态或隐藏态转为释放态]
        /// </summary>
        public override void Release()
        {
            // Release always runs Hide first, so the hooks are removed even if the panel was never
            // hidden.
            Hide();
            base.Release();
        }

        void OnRankRefresh()
        {
            RefreshTheList(false);
        }

        void OnToggleChange()
        {
            // Any toggle change resets the rank type label and rebuilds the list with
            // repositioning.
            InitPanelShow();
        }

        /// <summary>
        /// 判断是群侧显示
        /// </summary>
        /// <returns></returns>
        bool GetIsShowSelfSide()
        {
            // Without invadeToggle the self row is never filled with data.
            if (invadeToggle == null)
            {
                return false;
            }
            bool aIsInvade = invadeToggle.value;
            bool isAttacker = m_logic.MoudlePlay.LogicUnion.UnionInvade.UnionInvadeBattleInfo.eUnionInvadeSide == E_UnionInvadeSide.E_ATTACKER;
            // Example: the player attacks and the invade toggle is on, so both values are true and
            // the self row shows; switching to the defend list makes them differ.
            bool isTheSame = aIsInvade == isAttacker;
            return isTheSame;
        }

        IEnumerator ShowFinished()
        {
            // Set(true) below may raise onChange and call InitPanelShow. The explicit call at the
            // end still fills the list when the toggle was already on.
            yield return null;
            // Selects the player's own side, so the first list shown is theirs.
            if (m_logic.MoudlePlay.LogicUnion.UnionInvade.UnionInvadeBattleInfo.eUnionInvadeSide == E_UnionInvadeSide.E_ATTACKER)
            {
                if (invadeToggle != null)
                {
                    invadeToggle.Set(true);
                }
            }
            else
            {
                if (defendToggle != null)
                {
                    defendToggle.Set(true);
                }
            }
            InitPanelShow();
        }
    }
}
