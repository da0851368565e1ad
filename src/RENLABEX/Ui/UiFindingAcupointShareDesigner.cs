/*
 * Detail window for one shared entry held in the logic's Info. ShowFinished fills in the owner,
 * the map name, the level requirement, the remaining count and the template's show_drop items. It
 * then starts a timer keyed on refreshLastTimeObj that rewrites the remaining time once per
 * second. The goto button checks the world's level requirement against the role before calling the
 * logic's OnClickGotoBtn. Init must run first, since it sets m_logic and creates the reward table;
 * Release stops the timer and clears the rows.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiFindingAcupointShareDesigner : NGUIDesignerBase
    {
        //--------------------------------------
        //----UI自由数据
        [SerializeField]
        [Tooltip("分享人名称")]
        private UILabel ownerLabel;

        [SerializeField]
        [Tooltip("所在地图名称")]
        private UILabel mapNameLabel;

        [SerializeField]
        [Tooltip("等级限制需求")]
        private UILabel levelNeedLabel;

        [SerializeField]
        [Tooltip("剩余时间")]
        private UILabel lastTimeLabel;

        [SerializeField]
        [Tooltip("剩余次数")]
        private UILabel lastCountLabel;

        [SerializeField]
        [Tooltip("分享人名称")]
        private UITable itemTable;

        UiFindingAcupointShareLogic m_logic;
        DynamicTable<UiCommonSmallItemPanel> rewardPanels;

        /// <summary>
        /// A private key object for TimeCallBack, so Release stops only this window's timer.
        /// </summary>
        object refreshLastTimeObj = new object();

        [BomberUiMethodEditor]
        private void OnClickCloseBtn()
        {
            UiLogic.Close();
        } 
        
        [BomberUiMethodEditor]
        private void OnClickGotoBtn()
        {
            if (m_logic != null && m_logic.Info.World != null)
            {
                //等级不足
                int needLevel = 0;
                // GetPlayerLevel fills needLevel and returns whether it is a peak level; that
                // result picks which role level is compared and which notice appears.
                bool isPeakLevel = CommonLogicDesigner.GetPlayerLevel(m_logic.Info.World.event_level, ref needLevel);
                if (isPeakLevel)
                {
                    if (needLevel > m_logic.MoudlePlay.RoleInfo.RolePeakLevel)
                    {
                        m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90096486, needLevel));
                        return;
                    }
                }
                else
                {
                    if (needLevel > m_logic.MoudlePlay.RoleInfo.RoleLevel)
                    {
                        m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90096485, needLevel));
                        return;
                    }
                }

                // Only reached when the role's matching level is at least needLevel.
                m_logic.OnClickGotoBtn();

            }
        }

        public override void Init()
        {
            m_logic = UiLogic as UiFindingAcupointShareLogic;

            rewardPanels = new DynamicTable<UiCommonSmallItemPanel>(UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", itemTable.transform, OnRewardItemLoaded);

            base.Init();
        }

        private void OnRewardItemLoaded(UiCommonSmallItemPanel panel)
        {
            panel.AddClickEvent(m_logic.MoudlePlay, UiLogic, null);
        }

        public override void ShowFinished()
        {
            if (m_logic != null)
            {
                if (ownerLabel != null)
                {
                    ownerLabel.text = m_logic.Info.createName;
                }
                if (m_logic.Info.World != null)
                {

                    if (mapNameLabel != null)
                    {
                        mapNameLabel.text = m_logic.Info.World.name;
                    }

                    int needLevel = 0;
                    if (levelNeedLabel != null)
                    {
                        bool isPeakLevel = CommonLogicDesigner.GetPlayerLevel(m_logic.Info.World.event_level, ref needLevel);
                        // The same peak-or-normal split as the goto check picks which requirement
                        // text is shown.
                        levelNeedLabel.text = CTools.GetTextByStrID(isPeakLevel ? 90094665 : 90094664, needLevel);
                    }
                }
                if (lastTimeLabel != null)
                {
                    lastTimeLabel.text = m_logic.Info.lastTime + "";
                }
                if (lastCountLabel != null)
                {
                    // Shown as remaining count over the template's share_count, e.g. 2/5.
                    lastCountLabel.text = m_logic.Info.lastCount + "/" + m_logic.Info.Template.share_count;
                }

                {

                    // Without the table, the reward rows are neither resized nor filled.
                    if (itemTable != null)
                    {
                        //道具分享显示的道具
                        rewardPanels.Resize(m_logic.Info.Template.show_drop.Length);

                        for (int i = 0; i < m_logic.Info.Template.show_drop.Length; i++)
                        {
                            ItemBaseData itemData = m_logic.Info.Template.show_drop[i];
                            rewardPanels[i].SetItemData(itemData, false);
                        }

                        itemTable.Reposition();
                    }
                }

            }


            // A direct first call writes the formatted time at once instead of waiting a second,
            // replacing the raw number set above.
            RefreshLastTime(null);
            // The repeat style keeps firing every 1f until Release stops it through the same key.
            TimeCallBack.BeginForNormalCallBack(refreshLastTimeObj, 1f, RefreshLastTime, TimeCallBack.E_Style.E_Style_Repeat); //按秒刷新

            base.ShowFinished();
        }


        void RefreshLastTime(object iTarget = null)
        {
            if (lastTimeLabel != null)
            {
                // Reads m_logic.Info.lastTime again on each tick and formats it with
                // Get00_00TimeFormat.
                lastTimeLabel.text = CTools.Get00_00TimeFormat(m_logic.Info.lastTime);
            }
        }

        public override void Release()
        {
            // Stopping the repeating timer here keeps it from calling RefreshLastTime on a
            // released window.
            TimeCallBack.StopAllSelf(refreshLastTimeObj);

            if (rewardPanels != null)
            {
                rewardPanels.Clear(); rewardPanels = null;
            }

            base.Release();
        }

    }
}
