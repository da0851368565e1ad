/*
 * Runs the marriage instance main screen: the current grade's name, picture, core rewards and
 * level-up cost; the full reward list from configuration; the remaining and buyable attempt
 * counts; and the close, team, fight, buy and level-up buttons. Init subscribes three logic events
 * that refresh the grade, the buy count and the level-up effect, and Release removes them.
 * SetCopyData keeps the grade entry it looks up in data, which OnClickCopyUp later reads for the
 * level-up cost.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 婚恋副本主界面
    /// </summary>
    public class UiMarriageCopyMainDesigner : NGUIDesignerBase
    {

        [SerializeField, Header("返回按钮")]
        GameObject m_objClose;

        [SerializeField, Tooltip("奖励道具UITable")]
        UITable m_TableReward;

        [SerializeField, Header("组队按钮")]
        GameObject m_objTeam;

        [SerializeField, Header("挑战按钮")]
        GameObject m_objFight;

        [SerializeField, Header("+号购买按钮")]
        GameObject m_objBuyMore;

        [SerializeField, Header("购买次数")]
        UILabel m_labBuyMore;

        #region 副本相关
        [Header("左侧副本相关")]
        [SerializeField, Header("副本名字")]
        UILabel m_labCopyName;

        [SerializeField, Header("副本背景")]
        UITexture m_TextrueCopy;

        [SerializeField, Header("副本核心奖励")]
        UITable m_TabReward;


        [SerializeField, Header("副本晋升道具类型")]
        UISprite m_SprNeedGood;

        [SerializeField, Header("副本晋升道具数量")]
        UILabel m_labNeedCount;

        [SerializeField, Header("点击晋升按钮")]
        GameObject m_objCopyUp;

        [SerializeField, Header("特效")]
        UiEffectLoadPanel m_Effect;

        [SerializeField, Header("到达满级出现")]
        GameObject m_objCopyMax;


        #endregion

        UiMarriageCopyLogic m_uiLogic = null;

        /// <summary>
        /// Panels for the configured reward list, cleared and rebuilt on each SetAllData call.
        /// </summary>
        List<UiCommonSmallItemPanel> m_CopyMainSmallItemPanel;

        /// <summary>
        /// Panels for the current grade's rewards, rebuilt whenever SetCopyData finds a grade.
        /// </summary>
        List<UiCommonSmallItemPanel> m_CopyCurSmallItemPanel;
        /// <summary>
        /// Grade entry for the current state, shared by SetCopyData and OnClickCopyUp; Release
        /// clears it.
        /// </summary>
        MarryCopyGradeData data;
        public override void Init()
        {
            m_uiLogic = UiLogic as UiMarriageCopyLogic;

            // Each subscription here is removed in Release; without that, the logic would keep
            // calling into a released designer.
            m_uiLogic.EventRefreshBuyMore += SetBuyCount;
            m_uiLogic.EventRefreshCpoy += SetCopyData;
            m_uiLogic.EventUpLevelEffect += ShowEffect;

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objTeam, OnClickTeam);
            ToolsForUI.AddClickEvent(m_objFight, OnClickFight);
            ToolsForUI.AddClickEvent(m_objBuyMore, OnClickBuyMore);
            ToolsForUI.AddClickEvent(m_objCopyUp, OnClickCopyUp);

            base.Init();
        }

        public override void Release()
        {
            if (m_Effect != null)
            {
                m_Effect.Release();
            }
            data = null;
            m_uiLogic.EventRefreshBuyMore -= SetBuyCount;
            m_uiLogic.EventRefreshCpoy -= SetCopyData;
            m_uiLogic.EventUpLevelEffect -= ShowEffect;
            base.Release();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
            // The grade is loaded first so that data is set before the level-up button can read
            // it; the full reward list and the buy count do not depend on it.
            SetCopyData();
            SetAllData();
            SetBuyCount();
        }

        //所有的奖励
        void SetAllData()
        {
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_CopyMainSmallItemPanel, m_uiLogic);

            MarryConfigData configData = MarryConfigData.Get();

            int[] lt_RewardIds = configData.lt_Reward;

            if (lt_RewardIds != null && lt_RewardIds.Length > 0)
            {
                // Configured rewards are shown with a count of 0. The table is repositioned after
                // all panels are added so the layout includes them.
                ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_CopyMainSmallItemPanel, m_uiLogic, lt_RewardIds.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_TableReward.transform,
                    (UiCommonSmallItemPanel item, int idx) =>
                    {
                        item.UiLogic = m_uiLogic;
                        item.Init();
                        item.SetData(lt_RewardIds[idx], 0);
                    });
                RepositionMainProporty();
            }
        }


        //当前副本数据的更新
        void SetCopyData()
        {
            // The state value is the key into the grade table; if no entry matches, the left side
            // keeps what it showed before.
            if (AData<MarryCopyGradeData>.Dict.TryGetValue((int)m_uiLogic.CurState, out data))
            {
                // Only grade 94000004 shows m_objCopyMax; for that grade the level-up button, cost
                // icon and cost count are hidden.
                CommonDesigner.SetObjectVisable(m_objCopyMax, data.iId == 94000004);
                CommonDesigner.SetObjectVisable(m_objCopyUp, data.iId != 94000004);
                CommonDesigner.SetObjectVisable(m_SprNeedGood, data.iId != 94000004);
                CommonDesigner.SetObjectVisable(m_labNeedCount, data.iId != 94000004);
                if (m_labCopyName != null)
                {
                    m_labCopyName.text = CTools.GetTextByStrID(data.name);
                }

                if (m_TextrueCopy != null)
                {
                    SetTexture(m_TextrueCopy, data.textureID);
                }

                ItemBaseData itemData;

                if (m_SprNeedGood != null && data.lt_UpNeed != null)
                {
                    // Only the first entry of the level-up cost is shown, as its item icon and
                    // required count.
                    if (AData<ItemBaseData>.Dict.TryGetValue(data.lt_UpNeed[0].nID, out itemData)) SetIcon(m_SprNeedGood, itemData.icon);
                }
                if (m_labNeedCount != null && data.lt_UpNeed != null)
                {
                    m_labNeedCount.text = data.lt_UpNeed[0].nValue.ToString();
                }

                if (m_TabReward != null)
                {
                    // Old reward panels are cleared before new ones are added, so a grade change
                    // does not leave the previous grade's rewards behind.
                    ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_CopyCurSmallItemPanel, m_uiLogic);

                    List<IdAndIntValue> lt_RewardIds = data.single_reward;

                    if (lt_RewardIds != null && lt_RewardIds.Count > 0)
                    {
                        ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_CopyCurSmallItemPanel, m_uiLogic, lt_RewardIds.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_TabReward.transform,
                            (UiCommonSmallItemPanel item, int idx) =>
                            {
                                item.UiLogic = m_uiLogic;
                                item.Init();
                                item.SetData(lt_RewardIds[idx].nID, lt_RewardIds[idx].nValue);
                            });

                        RepositionCopyProporty();
                    }
                }
            }
        }
        //设置可购买的次数
        void SetBuyCount()
        {
            MarryConfigData configData = MarryConfigData.Get();
            // Text 90171046 is formatted with the remaining attempts and the configured copy_num.
            // The buy button stays visible while purchases made are below copy_cost_buy: shown at
            // 2 of 3, hidden at 3.
            m_labBuyMore.text = CTools.GetTextByStrID(90171046, m_uiLogic.m_iMoudlePlay.SocialLogic.CurMarriageCopy.m_CurCount, configData.copy_num);
            bool bShow = m_uiLogic.m_iMoudlePlay.SocialLogic.CurMarriageCopy.m_CurBuyTime < MarryConfigData.Get().copy_cost_buy;
            CommonDesigner.SetObjectVisable(m_objBuyMore, bShow);
        }

        //播放副本升级的特效
        void ShowEffect()
        {
            if (m_Effect != null)
            {
                m_Effect.SetActive(true);
            }
        }

        //刷新副本的核心奖励
        void RepositionCopyProporty()
        {
            if (m_TabReward != null)
            {
                m_TabReward.Reposition();
            }
        }

        //刷新所有的奖励
        void RepositionMainProporty()
        {
            if (m_TableReward != null)
            {
                m_TableReward.Reposition();
            }
        }

        void OnClickCopyUp(GameObject go)
        {
            // Counts the first cost item, ignoring binding. With 5 needed and 3 held, the
            // exchange-or-recharge dialog opens with amount 5 instead of sending the level-up.
            int count = m_uiLogic.m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(data.lt_UpNeed[0].nID);
            if (count >= data.lt_UpNeed[0].nValue)
            {
                m_uiLogic.SendLevelUp();
            }
            else
            {
                m_uiLogic.m_iMoudlePlay.OpenExchangeOrRecharge(E_CoinType.commonRecharge, data.lt_UpNeed[0].nValue);
            }
        }

        void OnClickBuyMore(GameObject go)
        {
            m_uiLogic.SendBuyTimes();
        }

        void OnClickFight(GameObject go)
        {
            // A fight request is sent only while attempts remain; at zero, notice 90171220 is
            // shown instead.
            if (m_uiLogic.m_iMoudlePlay.SocialLogic.CurMarriageCopy.m_CurCount > 0)
            {
                m_uiLogic.SendFight();
            }
            else
            {
                m_uiLogic.m_iMoudlePlay.ShowNotice(90171220);
            }
        }

        void OnClickTeam(GameObject go)
        {
            m_uiLogic.TranTeamPanel();
        }

        void OnClickClose(GameObject go)
        {
            m_uiLogic.Close();
        }
    }
}
