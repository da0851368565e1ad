/*
 * Shows a parkour reward window with a personal-reward tab and a rank-reward tab, plus a close
 * button that calls the logic's Close. Each tab click calls SetRewardItemList, which rebuilds the
 * list of UiParkourRewardItemPanel rows from the matching RunData array. SetupItem reads
 * m_eRewardType to fill each row, so the type must be set before rows are created. Init wires the
 * clicks and opens the personal tab.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
  public class UiParkourRewardDetailDesigner : NGUIDesignerBase
  {
    [SerializeField]
    [Header("个人奖励toggle")]
    UIToggle m_uiTogglePersonalReward;

    [SerializeField]
    [Header("排行奖励toggle")]
    UIToggle m_uiToggleRankReward;

    [SerializeField]
    [Header("tabel")]
    UITable m_uiTable;

    [SerializeField]
    [Header("奖励列表ScrollView")]
    UIScrollView m_rankScrollView;

    [SerializeField]
    [Header("关闭按钮")]
    GameObject m_uiBtnClose;
    UiParkourRewardDetailLogic m_uiLogic;
    List<UiParkourRewardItemPanel> m_ltRewardItemPanel;

    /// <summary>
    /// None means no list is built yet; it is the starting value and is restored by Release.
    /// </summary>
    public enum E_RewardType
    {
      None,
      PersonalReward,
      RankReward
    }
    E_RewardType m_eRewardType = E_RewardType.None;

    public override void Init()
    {
      base.Init();
      m_uiLogic = UiLogic as UiParkourRewardDetailLogic;
      ToolsForUI.AddClickEvent(m_uiTogglePersonalReward, OnPersonalRewardToggleClick);
      ToolsForUI.AddClickEvent(m_uiToggleRankReward, OnRankRewardToggleClick);
      ToolsForUI.AddClickEvent(m_uiBtnClose, OnCloseBtnClick);
      if (m_uiTogglePersonalReward != null)
      {
        m_uiTogglePersonalReward.Set(true);
      }
      // The handler ignores its argument, so null is enough to build the personal list at startup.
      OnPersonalRewardToggleClick(null);
    }

    public override void Release()
    {
      // Resetting the type keeps a later Init from being skipped by SetRewardItemList's same-type
      // check.
      m_eRewardType = E_RewardType.None;
      ToolsForUI.ClearPanelList(ref m_ltRewardItemPanel, m_uiLogic);
      base.Release();
    }

    private void SetRewardItemList(E_RewardType rewardType)
    {
      if (m_uiLogic != null)
      {
        // Clicking the tab already shown keeps the existing rows instead of rebuilding them.
        if (m_eRewardType == rewardType)
        {
          return;
        }
        // Set before AddPanelList because SetupItem reads it for every row it fills.
        m_eRewardType = rewardType;
        ToolsForUI.ClearPanelList(ref m_ltRewardItemPanel, m_uiLogic);
        switch (m_eRewardType)
        {
          case E_RewardType.PersonalReward:
            // One row per personal_reward entry; an empty array leaves the table empty.
            ToolsForUI.AddPanelList(ref m_ltRewardItemPanel, m_uiLogic, m_uiLogic.RunData.personal_reward.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_ParkourWindow/RankingWindow_Model .prefab", m_uiTable.transform, SetupItem);
            break;
          case E_RewardType.RankReward:
            ToolsForUI.AddPanelList(ref m_ltRewardItemPanel, m_uiLogic, m_uiLogic.RunData.rank_reward.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_ParkourWindow/RankingWindow_Model .prefab", m_uiTable.transform, SetupItem);
            break;
        }
        // The table is repositioned and the scroll view reset to the top after the row count
        // changes.
        if (m_uiTable != null)
        {
          m_uiTable.Reposition();
        }
        if (m_rankScrollView != null)
        {
          m_rankScrollView.ResetPosition();
        }
      }
    }

    /// <summary>
    /// _index runs over the array chosen by m_eRewardType, the same array whose Length set the row
    /// count.
    /// </summary>
    private void SetupItem(UiParkourRewardItemPanel _panel, int _index)
    {
      if (_panel != null)
      {
        _panel.UiLogic = m_uiLogic;
        _panel.Init();
        switch (m_eRewardType)
        {
          case E_RewardType.PersonalReward:
            _panel.SetUpPersonalReward(m_uiLogic.RunData.personal_reward[_index]);
            break;
          case E_RewardType.RankReward:
            _panel.SetUpRankReward(m_uiLogic.RunData.rank_reward[_index]);
            break;
        }
      }
    }

    private void OnPersonalRewardToggleClick(GameObject go)
    {
      SetRewardItemList(E_RewardType.PersonalReward);
    }

    private void OnRankRewardToggleClick(GameObject go)
    {
      SetRewardItemList(E_RewardType.RankReward);
    }

    private void OnCloseBtnClick(GameObject go)
    {
      if (m_uiLogic != null)
      {
        m_uiLogic.Close();
      }
    }
  }
}
