/*
 * Lists the pending join requests for the player's team and keeps the list in step with
 * UiApplyTeamLogic events. Init subscribes to new-request and request-handled events, builds one
 * row per entry of BeApplyJoinTeamList from a prefab, and shows the auto-agree setting. Each row
 * forwards agree and refuse clicks to the logic; when the logic reports a handled request, the row
 * with that sprite id is released and removed. ltApplyTeamList holds the created rows, and list
 * changes end with a table reposition and, except after clearing all, an update of the empty-list
 * tip.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiApplyTeamDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Prefab loaded for each request row by both ShowApplyList and ShowNewApply.
        /// </summary>
        private const string ApplyModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformApply_ApplyModel.prefab";

        [SerializeField]
        [Header("没有入队申请的底板提示")]
        GameObject EmptyTipsObj;
        [SerializeField]
        [Header("自动同意")]
        private UIToggle ui_aAgreeAutomatically;

        public UITable m_UITableApplyList;
        public UIScrollView m_UIScrollView;
        /// <summary>
        /// 主ULogic
        /// </summary>
        private UiApplyTeamLogic m_ApplyTeamLogic;
        /// <summary>
        /// 所有入队申请的列表
        /// </summary>
        private List<UiApplyTeamItemPanel> ltApplyTeamList = new List<UiApplyTeamItemPanel>();

        public override void Init()
        {
            base.Init();
            // An explicit cast, so a logic of another type throws here, while a null UiLogic gives
            // null and skips the subscriptions.
            m_ApplyTeamLogic = (UiApplyTeamLogic)UiLogic;
            if (m_ApplyTeamLogic != null)
            {
                m_ApplyTeamLogic.EventApplyJoinNew += ShowNewApply;
                m_ApplyTeamLogic.EventApplyJoinOpration += ApplyJoinResult;

                // Rows for requests already known are built right after subscribing; requests
                // arriving later come through ShowNewApply.
                ShowApplyList();

                if (m_UITableApplyList != null)
                {
                    m_UITableApplyList.keepWithinPanel = true;
                }
            }

            if (ui_aAgreeAutomatically != null)
            {
                // The toggle starts from the saved auto-agree setting; OnChangeSetting writes it
                // back on click.
                ui_aAgreeAutomatically.value = m_ApplyTeamLogic.MoudlePlay.Master.LogicSetting.SocializingConfigSetter.AutoAgreeApply;
                ToolsForUI.AddClickEvent(this.ui_aAgreeAutomatically.gameObject, OnChangeSetting);
            }
            // Returns the scroll view to its start once the rows are in place.
            this.m_UIScrollView.ResetPosition();
        }

        private void OnChangeSetting(GameObject go)
        {
            if (ui_aAgreeAutomatically != null)
            {
                m_ApplyTeamLogic.MoudlePlay.Master.LogicSetting.SocializingConfigSetter.AutoAgreeApply = ui_aAgreeAutomatically.value;
                // The new value is saved at once, then a confirmation notice is shown.
                m_ApplyTeamLogic.MoudlePlay.Master.LogicSetting.SaveAll();
                m_ApplyTeamLogic.MoudlePlay.Master.LogicSetting.Master.MoudlePlay.ShowNotice(90094093, 0);
            }
        }

        /// <summary>
        /// 显示入队申请列表
        /// </summary>
        private void ShowApplyList()
        {
            if (m_UITableApplyList != null && m_ApplyTeamLogic != null)
            {
                // Existing rows are released first, so calling this again rebuilds the list
                // instead of duplicating it.
                ReleaseApplyList();
                List<RENLABEX.Game.CLogicTeam.CBeApplyJoinTeamPlayerInfo> ltList = m_ApplyTeamLogic.BeApplyJoinTeamList;
                for (int i = 0; i < ltList.Count; i++)
                {
                    RENLABEX.Game.CLogicTeam.CBeApplyJoinTeamPlayerInfo info = ltList[i];
                    if (info != null)
                    {
                        GameObject obj = m_ApplyTeamLogic.AddPanelWithPathAndLoacalData(ApplyModelPath, m_UITableApplyList.transform);
                        // A row that fails to load or lacks its script makes the method log and
                        // return, keeping rows built so far and skipping the reposition and empty
                        // tip below.
                        if (obj == null)
                        {
                            LiteCommon.BLog.E(ApplyModelPath + " Can't Load GameObject!");
                            return;
                        }
                        UiApplyTeamItemPanel panel = obj.GetComponent<UiApplyTeamItemPanel>();
                        if (panel == null)
                        {
                            // The loaded object is removed again so no row without a script stays
                            // in the table.
                            UiLogic.RemovePanel(obj);
                            LiteCommon.BLog.E(ApplyModelPath + " Can't Load <UiApplyTeamItemPanel> Script!");
                            return;
                        }

                        panel.UiLogic = UiLogic;
                        // Removing the handlers first keeps each one attached only once even if
                        // the panel already carried them.
                        panel.EventAgree -= m_ApplyTeamLogic.AgreeApplyJoinTeam;
                        panel.EventRefuse -= m_ApplyTeamLogic.RefuseApplyJoinTeam;

                        panel.EventAgree += m_ApplyTeamLogic.AgreeApplyJoinTeam;
                        panel.EventRefuse += m_ApplyTeamLogic.RefuseApplyJoinTeam;

                        panel.SetData(info);
                        ltApplyTeamList.Add(panel);
                    }
                }
            }

            m_UITableApplyList.Reposition();
            ShowEmptyApplyTip(ltApplyTeamList.Count == 0);
        }

        /// <summary>
        /// 显示新增的入队申请
        /// </summary>
        /// <param name="result"></param>
        private void ShowNewApply(RENLABEX.Game.CLogicTeam.CBeApplyJoinTeamPlayerInfo result)
        {
            if (m_UITableApplyList != null && m_ApplyTeamLogic != null && result != null)
            {
                GameObject obj = m_ApplyTeamLogic.AddPanelWithPathAndLoacalData(ApplyModelPath, m_UITableApplyList.transform);
                if (obj == null)
                {
                    LiteCommon.BLog.E(ApplyModelPath + " Can't Load GameObject!");
                    return;
                }
                UiApplyTeamItemPanel panel = obj.GetComponent<UiApplyTeamItemPanel>();
                if (panel == null)
                {
                    UiLogic.RemovePanel(obj);
                    LiteCommon.BLog.E(ApplyModelPath + " Can't Load <UiApplyTeamItemPanel> Script!");
                    return;
                }

                panel.UiLogic = UiLogic;
                // Same wiring as in ShowApplyList, without the prior removal.
                panel.EventAgree += m_ApplyTeamLogic.AgreeApplyJoinTeam;
                panel.EventRefuse += m_ApplyTeamLogic.RefuseApplyJoinTeam;

                panel.SetData(result);
                ltApplyTeamList.Add(panel);

                m_UITableApplyList.Reposition();
                ShowEmptyApplyTip(ltApplyTeamList.Count == 0);
            }
        }

        /// <summary>
        /// nSpringId is matched against each row's SpriteId; only the first match is removed, and
        /// the break stops the loop after RemoveAt has shifted the list.
        /// </summary>
        private void ApplyJoinResult(int nSpringId)
        {
            if (m_UITableApplyList != null && m_ApplyTeamLogic != null)
            {
                for (int i = 0; i < ltApplyTeamList.Count; i++)
                {
                    UiApplyTeamItemPanel panel = ltApplyTeamList[i];
                    if (panel != null && panel.gameObject != null && panel.SpriteId == nSpringId)
                    {
                        // The row is released first, which drops its agree and refuse handlers,
                        // before its object is removed.
                        panel.Release();
                        m_ApplyTeamLogic.RemovePanel(panel.gameObject);
                        ltApplyTeamList.RemoveAt(i);
                        break;
                    }
                }

                m_UITableApplyList.Reposition();
                ShowEmptyApplyTip(ltApplyTeamList.Count == 0);
            }
        }

        private void ReleaseApplyList()
        {
            if (m_UITableApplyList != null && m_ApplyTeamLogic != null)
            {
                for (int i = 0; i < ltApplyTeamList.Count; i++)
                {
                    UiApplyTeamItemPanel panel = ltApplyTeamList[i];
                    if (panel != null)
                    {
                        panel.Release();
                        m_ApplyTeamLogic.RemovePanel(panel.gameObject);
                    }
                }
                ltApplyTeamList.Clear();
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            if (m_ApplyTeamLogic != null)
            {
                // Unsubscribing before ReleaseApplyList stops logic events from reaching rows
                // being torn down.
                m_ApplyTeamLogic.EventApplyJoinNew -= ShowNewApply;
                m_ApplyTeamLogic.EventApplyJoinOpration -= ApplyJoinResult;
            }

            ReleaseApplyList();
            base.Release();
        }

        [BomberUiMethodEditor]
        public void ClickClearAll()
        {
            if (m_ApplyTeamLogic != null)
            {
                // Rows are removed only when the logic reports that clearing succeeded.
                bool bRes = m_ApplyTeamLogic.ClearAllApply();
                if (bRes)
                {
                    ReleaseApplyList();
                    m_UITableApplyList.Reposition();
                }
            }
        }

        [BomberUiMethodEditor]
        private void ClickClose()
        {
            base.UiLogic.Close();
        }

        private void ShowEmptyApplyTip(bool _bShowTip)
        {
            CTools.SetActive(this.EmptyTipsObj, _bShowTip);
        }
    }
}
