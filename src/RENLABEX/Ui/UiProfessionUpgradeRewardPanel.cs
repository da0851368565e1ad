/*
 * Single row of the upgrade reward table; SetItem puts the given text into its label when one is
 * assigned.
 */
using LiteExtra;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiProfessionUpgradeRewardPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("奖励内容")]
        UILabel rewardLabel;

        public void SetItem(string content)
        {
            if (rewardLabel!=null)
            {
                rewardLabel.text = content;
            }
        }
    }

}
