/*
 * Drives the mount spirit stone socket screen, tying a dashboard of sockets to a panel that shows
 * the selected socket's equipment. Init wires the panels and subscribes to CLogicMount and UI
 * logic events, and those events either re-read a socket or rebuild the whole view through
 * RefreshMountRefitInfo. The last clicked socket is kept in m_aLastSelectOpenHole, which every
 * refresh path reads back to redraw the equip panel. Clicks and logic-driven selections both end
 * in OnClickHole, and m_bRefreshingHole marks re-selections made during a refresh. Release must
 * run to drop every subscription made here.
 */
using UnityEngine;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX;

namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneDesigner : NGUIDesignerBase
    {
        #region 序列化字段
        /// <summary>
        /// 部件面板
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("部件面板")]
        private UiMountSpiritStoneDashboardPanel m_aDashboard;


        /// <summary>
        /// 部件装备面板
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("部件装备面板")]
        private UiMountSpiritStonePartItemInfoPanel m_aMountPartItemPanel;



        #endregion

        #region 成员字段
        /// <summary>
        /// ui逻辑
        /// </summary>
        private UiMountSpiritStoneLogic m_iUiLogic;

        /// <summary>
        /// Socket most recently chosen through OnClickHole or SetupCurHole, open or locked; null
        /// until the first selection and again after Release.
        /// </summary>
        private CMountSpiritStoneHoleInfo m_aLastSelectOpenHole = null;

        /// <summary>
        /// True while RefreshMountRefitInfo re-selects the socket on the dashboard.
        /// </summary>
        private bool m_bRefreshingHole = false;

        #endregion

        #region 共有方法
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (null != UiLogic)
            {
                // The cast assumes the attached logic is a UiMountSpiritStoneLogic; if UiLogic is
                // null, m_iUiLogic stays null and every handler below does nothing.
                m_iUiLogic = (UiMountSpiritStoneLogic)UiLogic;
            }
            // Subscriptions need m_iUiLogic, so they come after the cast.
            InitMountRefit();

            #region 部件
            if (m_aDashboard != null)
            {
                m_aDashboard.UiLogic = UiLogic;
                m_aDashboard.Init();
                // From here, socket clicks on the dashboard are routed to OnClickHole.
                m_aDashboard.EventOnClickHole = OnClickHole;
            }
            #endregion

            #region 部件装备
            if (m_aMountPartItemPanel != null)
            {
                m_aMountPartItemPanel.UiLogic = UiLogic;
                m_aMountPartItemPanel.Init();
                // The equip panel starts in its empty state until a socket is chosen.
                m_aMountPartItemPanel.SetNoEquipTips();
            }
            #endregion

            #region 
            if (m_aDashboard != null)
            {
                // Runs last, after EventOnClickHole is assigned and the equip panel is
                // initialised, so any selection it makes can reach OnClickHole and a ready panel.
                m_aDashboard.FindFirstHole();
            }
            #endregion
        }

        /// <summary>
        /// 显示出来
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            // Rebuilds subscriptions and the selected socket's view each time the window finishes
            // showing.
            RefreshMountRefitInfo();
        }

        #endregion

        #region 私有方法



        /// <summary>
        /// UI选定的装备中
        /// </summary>
        private void OnMountRefitSuccess()
        {
            if (m_aMountPartItemPanel != null)
            {
                // Redraws the equip panel for the remembered socket when spirit stone data is
                // refreshed; if no socket was chosen, the null hole is passed on unchanged.
                m_aMountPartItemPanel.SetHasEquipTips(m_aLastSelectOpenHole);
                m_aMountPartItemPanel.Setup(m_aLastSelectOpenHole);
            }
        }

        private void OnPutOnOffEquip(E_MountEquptPutType eType, int nHole)
        {
            // Only the socket number is used; the put-on or take-off type does not change what is
            // redrawn.
            CMountSpiritStoneHoleInfo holeinfo = this.m_iUiLogic.MoudlePlay.LogicMount.GetHole(nHole);

            SetHoleEquipList(holeinfo);
        }

        /// <summary>
        /// 初始化装备炼化信息
        /// </summary>
        private void InitMountRefit()
        {
            if (m_iUiLogic != null)
            {
                //响应穿装备和脱装备事件
                CLogicMount pkLogicMount = m_iUiLogic.MoudlePlay.LogicMount;
                // Each += here has a matching -= in ReleaseMountRefit, which RefreshMountRefitInfo
                // calls first so handlers are not added twice.
                pkLogicMount.EventPutOnOffMountSpiritStoneEquip += OnPutOnOffEquip;
                m_iUiLogic.MoudlePlay.LogicMount.EventRefreshSpiritStone += OnMountRefitSuccess;
                //刷新部件
                m_iUiLogic.MoudlePlay.LogicMount.EventSpiritStonePosUnlock += RefreshMountRefitInfo;

                //继承了更新部件
                m_iUiLogic.EventUpDataHoleDesigner += OnMountUpdateHole;

                //刷新部件
                m_iUiLogic.MoudlePlay.LogicMount.EventHaveMountChange += RefreshMountRefitInfo;
            }
        }

        /// <summary>
        /// 更新钻孔
        /// </summary>
        /// <param name="aMountHoleInfo"></param>
        private void OnMountUpdateHole(CMountSpiritStoneHoleInfo aMountHoleInfo)
        {
            // The dashboard passes the socket back to OnClickHole, so its highlight follows a
            // socket picked by the logic and not by a click.
            if (m_aDashboard != null)
            {
                m_aDashboard.OnClickHole(aMountHoleInfo);
            }
            else
            {
                OnClickHole(aMountHoleInfo);
            }
        }

        /// <summary>
        /// 刷新装备炼化信息
        /// </summary>
        private void RefreshMountRefitInfo()
        {
            //响应穿装备和脱装备事件
            ReleaseMountRefit();
            // Releasing and then subscribing again leaves exactly one registration per handler,
            // even though RefreshMountRefitInfo is itself one of the handlers.
            InitMountRefit();

            if (m_iUiLogic != null && m_iUiLogic.MoudlePlay != null)
            {
                if (m_aLastSelectOpenHole != null)
                {
                    // Replaces the held socket with the object GetHole returns for the same id, so
                    // the redraw uses the logic's current data.
                    m_aLastSelectOpenHole = m_iUiLogic.GetHole(m_aLastSelectOpenHole.HoleId);

                    if (m_aDashboard != null)
                    {
                        m_aDashboard.SetMountRefitInfo();
                        // The flag stays true only while the dashboard re-selects the socket, so
                        // OnClickHole skips the unlock notice for a locked socket and the user is
                        // not prompted by a refresh.
                        m_bRefreshingHole = true;
                        m_aDashboard.OnClickHole(m_aLastSelectOpenHole);
                        m_bRefreshingHole = false;
                    }

                    //刷新部件信息
                    if (m_aMountPartItemPanel != null)
                    {
                        SetHoleEquipList(m_aLastSelectOpenHole);
                    }
                }
                else if (m_aMountPartItemPanel != null)
                {
                    // Reached only when no socket has been selected, so the empty-state tips get a
                    // null socket.
                    m_aMountPartItemPanel.SetNoEquipTips(m_aLastSelectOpenHole);
                }
            }

        }

        /// <summary>
        /// 点击部件
        /// </summary>
        /// <param name="aHole"></param>
        private void OnClickHole(CMountSpiritStoneHoleInfo aHole)
        {

            if (aHole != null && null != m_iUiLogic)
            {
                // Recorded before the open or locked branch, so a locked socket also becomes the
                // remembered selection.
                m_aLastSelectOpenHole = aHole;

                if (aHole.Open)
                {
                    if (m_aMountPartItemPanel != null && m_aLastSelectOpenHole != null && m_aLastSelectOpenHole.HoleId == aHole.HoleId)
                    {

                        // Open socket: the equip panel switches between its has-equipment and
                        // no-equipment tips.
                        SetHoleEquipList(aHole);

                    }
                }
                else
                {
                    // Locked socket: its MountSpiritStoneData supplies the unlock text shown as a
                    // notice.
                    MountSpiritStoneData iData = AData<MountSpiritStoneData>.Dict[aHole.HoleId];
                    if (iData != null)
                    {
                        if (!m_bRefreshingHole)
                            m_iUiLogic.MoudlePlay.ShowNotice(iData.UnLockStr);

                        if (m_aLastSelectOpenHole != null && m_aLastSelectOpenHole.HoleId == aHole.HoleId)
                        {
                            SetHoleEquipList(aHole);
                        }
                    }
                    else
                    {
                        // Logged when the socket id has no configured entry; in that case the
                        // equip panel is not updated.
                        BLog.E(aHole.HoleId + "对应的提示信息为空");
                    }
                }

                if (m_aDashboard != null && m_aDashboard.aLastMountHolePanel != null)
                {
                    // Marks the dashboard's last socket panel as selected for any non-null socket,
                    // open or locked.
                    m_aDashboard.aLastMountHolePanel.SetTrue(true);
                }
            }
        }

        private void SetHoleEquipList(CMountSpiritStoneHoleInfo aHole)
        {
            if (m_iUiLogic != null)
            {
                if (m_aMountPartItemPanel != null && m_aMountPartItemPanel != null)
                {
                    // Has-equipment tips need a non-null socket whose GetMountSpiritStone
                    // collection is non-null and non-empty; a null socket or an empty or missing
                    // collection falls through to the no-equipment tips.
                    if (aHole != null && m_iUiLogic.GetMountSpiritStone(aHole.HoleId) != null && m_iUiLogic.GetMountSpiritStone(aHole.HoleId).Count > 0)
                    {
                        m_aMountPartItemPanel.SetHasEquipTips(aHole);
                    }
                    else
                    {
                        m_aMountPartItemPanel.SetNoEquipTips(aHole);
                    }
                }
            }

        }

        /// <summary>
        /// 选择装备
        /// </summary>
        /// <param name="aHole"></param>
        private void SetupCurHole(CMountSpiritStoneHoleInfo aHole)
        {
            if (m_aMountPartItemPanel != null)
            {
                SetHoleEquipList(aHole);
                //部件信息变化监听
                if (m_aLastSelectOpenHole != null)
                {
                    // Moves the EventUpdate subscription from the previous socket to the new one,
                    // so only one socket at a time calls OnHoleUpdate.
                    m_aLastSelectOpenHole.EventUpdate -= OnHoleUpdate;
                }

                m_aLastSelectOpenHole = aHole;
                m_aLastSelectOpenHole.EventUpdate += OnHoleUpdate;

                m_aMountPartItemPanel.Setup(aHole);
            }

        }

        /// <summary>
        /// 部件数据更新
        /// </summary>
        private void OnHoleUpdate()
        {
            // Redraws the tips for whichever socket is remembered when that socket raises
            // EventUpdate.
            SetHoleEquipList(m_aLastSelectOpenHole);
        }


        private void ReleaseMountRefit()
        {
            if (m_iUiLogic != null)
            {
                //响应穿装备和脱装备事件
                CLogicMount pkLogicMount = m_iUiLogic.MoudlePlay.LogicMount;
                pkLogicMount.EventPutOnOffMountSpiritStoneEquip -= OnPutOnOffEquip;
                m_iUiLogic.MoudlePlay.LogicMount.EventRefreshSpiritStone -= OnMountRefitSuccess;
                //刷新部件
                m_iUiLogic.MoudlePlay.LogicMount.EventSpiritStonePosUnlock -= RefreshMountRefitInfo;

                //继承了更新部件
                m_iUiLogic.EventUpDataHoleDesigner -= OnMountUpdateHole;

                //刷新部件
                m_iUiLogic.MoudlePlay.LogicMount.EventHaveMountChange -= RefreshMountRefitInfo;
            }

            if (m_aLastSelectOpenHole != null)
            {
                // Also detaches OnHoleUpdate from the remembered socket, covering any subscription
                // made by SetupCurHole.
                m_aLastSelectOpenHole.EventUpdate -= OnHoleUpdate;
            }
        }



        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Unsubscribes first, while m_iUiLogic and the remembered socket are still set and the
            // events can be detached.
            ReleaseMountRefit();

            #region 部件
            if (m_aDashboard != null)
            {
                m_aDashboard.Release();
            }
            #endregion


            #region 部件装备
            if (m_aMountPartItemPanel != null)
            {
                m_aMountPartItemPanel.Release();
            }
            #endregion

            // Cleared after ReleaseMountRefit has used it, and before base.Release runs last.
            m_aLastSelectOpenHole = null;
            base.Release();
        }

        #endregion
    }
}
