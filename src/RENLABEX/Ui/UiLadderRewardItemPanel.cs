/*
 * Fills one reward row of the ladder result screen from a result item parameter. One item ID,
 * marked by the existing comment, takes its own path: its gained amount is colour-tagged by win or
 * loss and the cap label shows the weekly total after this gain, with the cap-reached marker
 * always off. Every other item shows a standard value from the play module and an obtained/max
 * counter, with the full and not-full markers set by comparing the two. Both paths then set the
 * icons and quality background from the item table.
 */
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiLadderRewardItemPanel : UiItemCommonPanelBase
    {
        #region 事件
        #endregion

        #region 序列化变量
        [SerializeField, Tooltip("多倍开关")]
        private GameObject m_objTwiceSwitch;

        [SerializeField, Header("奖励归属"), Tooltip("归属ICON")]
        private UISprite m_uiIcon;
        [SerializeField, Tooltip("归属背景")]
        private UISprite m_uiBg;

        [SerializeField, Header("奖励物品"), Tooltip("奖励物品")]
        private UISprite m_uiRewardIcon;
        [SerializeField, Tooltip("奖励物品数量")]
        private UILabel m_uiRewardNum;
        [SerializeField, Tooltip("奖励物品上线")]
        private UILabel m_uiRewardMaxNum;

        [SerializeField, Tooltip("满足最大数量是显示的开关")]
        private GameObject m_objSwitchFullMax;
        [SerializeField, Tooltip("未满足最大数量是显示的开关")]
        private GameObject m_objSwitchUnFullMax;
        #endregion

        #region 成员属性
        #endregion

        #region 方法
        public void SetUp(LadderResultBase aResult, LadderResultItemParam model)
        {
            // A null parameter leaves the row as it was; aResult is only read on the special item
            // path and must be non-null there.
            if (null == model)
            {
                return;
            }

            // The multiplier switch is always hidden by this method, whatever the item.
            CommonDesigner.SetObjectVisable(m_objTwiceSwitch, false);

            if (model.nItemID == 50000025)//荣耀币特殊处理
            {
                if (null != m_uiRewardNum)
                {
                    // NGUI colour tags pick one colour for a win and another for a loss; only a
                    // win gets a plus sign, so a negative nAddNum keeps its own minus sign.
                    m_uiRewardNum.text = 
                        aResult.bIsWin ?
                        "[24ff71]+" + model.nAddNum.ToString() + "[-]" :
                        "[ff000e]" + model.nAddNum.ToString() + "[-]";
                }

                if (null != m_uiRewardMaxNum)
                {
                    // Shows the weekly total including this gain, for example 40 obtained before
                    // plus 15 gained shows 55, with no maximum shown.
                    m_uiRewardMaxNum.text = (model.nWeekNewObtain + model.nAddNum).ToString();
                }

                if (null != m_objSwitchFullMax)
                {
                    m_objSwitchFullMax.SetActive(false);
                }
                if (null != m_objSwitchUnFullMax)
                {
                    m_objSwitchUnFullMax.SetActive(true);
                }

            }
            else
            {
                if (null != m_uiRewardNum)
                {
                    m_uiRewardNum.text = CGameMaster.Instance.MoudlePlay.GetItemStandardValue(E_WeightOrLevel.Level, model.nItemID, model.nAddNum).ToString();
                }

                if (null != m_uiRewardMaxNum)
                {
                    // Shows obtained over cap, for example 30/50.
                    m_uiRewardMaxNum.text = model.nWeekNewObtain + "/" + model.nWeekMaxObtain;
                }

                if (null != m_objSwitchFullMax)
                {
                    // At or above the cap the full marker shows (50/50 or 60/50), and the two
                    // markers are exact complements of each other.
                    m_objSwitchFullMax.SetActive(model.nWeekNewObtain >= model.nWeekMaxObtain);
                      

                }
                if (null != m_objSwitchUnFullMax)
                {
                    m_objSwitchUnFullMax.SetActive(model.nWeekNewObtain < model.nWeekMaxObtain);
                }

            }



            ItemBaseData aItemData = null;
            // Icons are set only when the item exists; otherwise an error is logged and the
            // sprites keep their previous images while the labels above are already updated.
            if (AData<ItemBaseData>.Dict.TryGetValue(model.nItemID, out aItemData))
            {
                SetIcon(m_uiIcon, aItemData.icon);
                SetQualityIcon(m_uiBg, aItemData.quality);
                SetIcon(m_uiRewardIcon, aItemData.icon);
            }
            else
            {
                BLog.E("物品没找到ID" + model.nItemID);
            }
        }
        #endregion

        #region 回调函数
        #endregion

        #region 消息处理
        #endregion
    }
} 
