/*
 * Fills one row of the parkour reward list in one of two layouts. SetUpPersonalReward shows the
 * personal root with a time text, a box icon and a grade icon. SetUpRankReward shows the rank root
 * with a rank text. Both then fill the reward slots through SetRewardList.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
  public class UiParkourRewardItemPanel : NGUIPanelBase
  {
    [SerializeField]
    [Header("个人奖励根节点")]
    GameObject m_uiRootPersonalReward;

    [SerializeField]
    [Header("个人奖励描述")]
    UILabel m_uiPersonalRewardDesLabel;

    [SerializeField]
    [Header("评分图标")]
    UISprite m_uiGradeIcon;

    [SerializeField]
    [Header("宝箱icon")]
    UISprite m_uiBoxIcon;

    [SerializeField]
    [Header("排行奖励根节点")]
    GameObject m_uiRootRankReward;

    [SerializeField]
    [Header("当前名次")]
    UILabel m_uiRankDesLabel;

    [SerializeField]
    [Header("奖励")]
    UiCommonSmallItemPanel[] m_uiArrReward;

    public override void Init()
    {
      base.Init();
    }

    public override void Release()
    {
      base.Release();
    }

    public void SetUpPersonalReward(ActivityRunData.ParkourPersonalReward rewardData)
    {
      CTools.SetActive(m_uiRootPersonalReward, true);
      CTools.SetActive(m_uiRootRankReward, false);
      if (m_uiPersonalRewardDesLabel != null)
      {
        // Splits time into quotient and remainder by 60; for example, 125 gives 2 and 5.
        m_uiPersonalRewardDesLabel.text = CTools.GetTextByStrID(90178802, rewardData.time / 60, rewardData.time % 60);
      }
      SetIcon(m_uiBoxIcon, rewardData.boxId);
      SetIcon(m_uiGradeIcon, GetGradeIconIdByGrade(rewardData.grade));
      SetRewardList(rewardData.ltReward);
    }

    public void SetUpRankReward(ActivityRunData.ParkourRankReward rewardData)
    {
      CTools.SetActive(m_uiRootPersonalReward, false);
      CTools.SetActive(m_uiRootRankReward, true);
      if (m_uiRankDesLabel != null)
      {
        // Equal limits use a text with one number. A lowerLimit of -1 uses a text with only
        // upperLimit. Otherwise both limits are passed, so 4 and 10 give a two-number text.
        if (rewardData.upperLimit == rewardData.lowerLimit)
        {
          m_uiRankDesLabel.text = CTools.GetTextByStrID(90178803, rewardData.upperLimit);
        }
        else if (rewardData.lowerLimit == -1)
        {
          m_uiRankDesLabel.text = CTools.GetTextByStrID(90178805, rewardData.upperLimit);
        }
        else
        {
          m_uiRankDesLabel.text = CTools.GetTextByStrID(90178804, rewardData.upperLimit, rewardData.lowerLimit);
        }
      }
      SetRewardList(rewardData.ltReward);
    }

    private void SetRewardList(List<ItemNeed> rewardList)
    {
      // Every slot is hidden first, so slots filled for earlier data do not stay visible.
      for (int i = 0; i < m_uiArrReward.Length; ++i)
      {
        CTools.SetActive(m_uiArrReward[i].gameObject, false);
      }
      for (int i = 0; i < rewardList.Count; ++i)
      {
        // Rewards beyond the slot count are dropped; five rewards with three slots show three.
        if (i < m_uiArrReward.Length)
        {
          CTools.SetActive(m_uiArrReward[i].gameObject, true);
          m_uiArrReward[i].UiLogic = UiLogic;
          m_uiArrReward[i].SetData(rewardList[i].nItemDataID, rewardList[i].nNumber);
        }
      }
    }

    /// <summary>
    /// Grades 1 to 3 map to fixed icon ids; any other grade returns 0.
    /// </summary>
    private int GetGradeIconIdByGrade(int grade)
    {
      int _iconId = 0;
      switch (grade)
      {
        case 1:
          _iconId = 91207577;
          break;
        case 2:
          _iconId = 91207578;
          break;
        case 3:
          _iconId = 91207579;
          break;
      }
      return _iconId;
    }
  }
}
