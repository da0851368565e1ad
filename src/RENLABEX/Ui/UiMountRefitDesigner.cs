/*
 * Runs the mount refit screen by tying a slot dashboard and a part-equipment panel to the shared
 * UiMountRefitLogic and to mount logic events, keeping one stored slot selection between them.
 * Dashboard clicks reach OnClickHole, which stores the slot and, for open slots, fills the panel
 * from the parts the logic returns for that slot id. Equip changes, refit success, per-slot
 * updates, weight changes and a change of mount arrive as events and re-render the panel or
 * dashboard. Init must run before those events matter, and Release detaches the handlers that
 * InitMountRefit and SetupCurHole attached.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiMountRefitDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("部件面板")]
        UiMountRefitDashboardPanel m_aDashboard;
        [SerializeField]
        [Tooltip("部件装备面板")]
        UiMountPartItemInfoPanel m_aMountPartItemPanel;
        /// <summary>
        /// Typed view of the base UiLogic, set in Init; while it is null, InitMountRefit subscribes
        /// nothing and OnClickHole and SetHoleEquipList do nothing.
        /// </summary>
        private UiMountRefitLogic m_iUiLogic;

        /// <summary>
        /// Besides marking the selection, this is the hole whose EventUpdate drives OnHoleUpdate,
        /// and RefreshMountRefitInfo looks it up again by HoleId for the new mount.
        /// </summary>
        private CMountHoleInfo m_aLastSelectOpenHole;//上一次选择的开启状态栏
        private bool m_bRefreshingHole;//RefreshMountRefitInfo re-selects the slot

        /// <summary>
        /// Order matters: the logic cast comes first because InitMountRefit needs it, the child
        /// panels are initialised and given the click callback next, and FindFirstHole comes last.
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_iUiLogic = (UiMountRefitLogic)UiLogic;
            }
            InitMountRefit();
            if (m_aDashboard != null)
            {
                m_aDashboard.UiLogic = UiLogic;
                m_aDashboard.Init();
                // A plain assignment, so it replaces any callback the dashboard held before.
                m_aDashboard.EventOnClickHole = OnClickHole;
            }
            if (m_aMountPartItemPanel != null)
            {
                m_aMountPartItemPanel.UiLogic = UiLogic;
                m_aMountPartItemPanel.Init();
                m_aMountPartItemPanel.SetNoEquipTips();
            }

            if(m_aDashboard != null)
            {
                // Comes after the panel is initialised, so if the dashboard selects a slot through
                // EventOnClickHole, the panel is ready to be filled.
                m_aDashboard.FindFirstHole();
            }
        }

        //私有部分===============================================================

        /// <summary>
        /// 坐骑改造成功
        /// </summary>
        private void OnMountRefitSuccess(CMountHoleInfo aHole)
        {
            // Uses the hole passed by the event rather than the stored selection, then re-runs the
            // panel's Setup for that hole.
            if (m_aMountPartItemPanel != null)
            {
                m_aMountPartItemPanel.SetHasEquipTips(aHole);
                m_aMountPartItemPanel.Setup(aHole);
            }
        }

        /// <summary>
        /// 穿脱坐骑装备成功
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="nHole"></param>
        private void OnPutOnOffEquip(E_MountEquptPutType eType, int nHole)
        {
            // eType is not read; the hole is fetched again by number from the current mount's part
            // data, and only the tip state is recomputed, not the panel's Setup.
            CMountHoleInfo aTmepHole = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.Part.GetHole(nHole);
            SetHoleEquipList(aTmepHole);
        }

        /// <summary>
        /// Subscribes with +=, so calling it twice without ReleaseMountRefit in between would
        /// register each handler twice; RefreshMountRefitInfo therefore releases first.
        /// </summary>
        private void InitMountRefit()
        {
            if(m_iUiLogic != null)
            {
                m_iUiLogic.EventMountWeightChange += OnRefreshWeightChange;
                m_iUiLogic.MoudlePlay.LogicMount.EventPutOnOffMountEquip += OnPutOnOffEquip;
                m_iUiLogic.MoudlePlay.LogicMount.EventReformMountEquipSuccess += OnMountRefitSuccess;
                m_iUiLogic.EventUpDataHoleDesigner += OnMountUpdateHole;
                m_iUiLogic.MoudlePlay.LogicMount.EventHaveMountChange += RefreshMountRefitInfo;
            }
        }


        /// <summary>
        /// Has the dashboard move its highlight to the slot; the dashboard passes it back to
        /// OnClickHole, which updates this designer's selection and list.
        /// </summary>
        private void OnMountUpdateHole(CMountHoleInfo aMountHoleInfo)
        {
            m_aDashboard.OnClickHole(aMountHoleInfo);
        }
        
        /// <summary>
        /// 换坐骑刷新界面数据
        /// </summary>
        private void RefreshMountRefitInfo()
        {
            // Releasing also detaches EventUpdate from the old stored hole; for an open slot, the
            // re-selection below attaches it again through OnClickHole and SetupCurHole.
            ReleaseMountRefit();
            InitMountRefit();
            if(m_iUiLogic != null && m_iUiLogic.MoudlePlay != null )
            {
                if(m_iUiLogic.MoudlePlay.LogicMount.aMountInfo !=null 
                    && m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.Part !=null)
                {
                    if (m_aLastSelectOpenHole != null)
                    {
                        // The stored object belongs to the previous mount, so it is replaced by
                        // the slot with the same HoleId in the current part data; a null result
                        // falls through to the no-equip tips.
                        m_aLastSelectOpenHole = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.Part.GetHole(m_aLastSelectOpenHole.HoleId);
                        if (m_aDashboard != null)
                        {
                            // Runs only when a slot had been selected before the mount changed.
                            m_aDashboard.SetMountRefitInfo();
                        }
                    }
                    if (m_aLastSelectOpenHole != null)
                    {
                        if (m_aDashboard != null)
                        {
                            m_bRefreshingHole = true;
                            m_aDashboard.OnClickHole(m_aLastSelectOpenHole);
                            m_bRefreshingHole = false;
                        }
                        if (m_aMountPartItemPanel != null)
                        {
                            // Runs after the re-selection for open and locked slots alike, so the
                            // tip state always matches the new mount's parts.
                            SetHoleEquipList(m_aLastSelectOpenHole);
                        }
                    }
                    else if(m_aMountPartItemPanel != null)
                    {
                        // Reached when no slot was selected before, or when the lookup by HoleId
                        // found none.
                        m_aMountPartItemPanel.SetNoEquipTips();
                    }
                }
            }
        }

        /// <summary>
        /// 点击孔槽
        /// </summary>
        /// <param name="aHole"></param>
        private void OnClickHole(CMountHoleInfo aHole)
        {
            // A null hole or a missing logic leaves the selection and the panel unchanged.
            if(aHole != null && m_iUiLogic != null)
            {
                m_aLastSelectOpenHole = aHole;
                // Only open slots update the list; a locked slot just shows its unlock tip (not
                // when a refresh re-selects it), yet still becomes the stored selection.
                if (aHole.Open)
                {
                   if(m_aMountPartItemPanel != null && m_aLastSelectOpenHole !=null
                       && m_aLastSelectOpenHole.HoleId == aHole.HoleId)
                    {
                        SetupCurHole(aHole);
                    }
                }
                else
                {
                    MountHoleData LackRank = AData<MountHoleData>.Dict[aHole.HoleId];
                    // The configuration row for this HoleId supplies the unlock text; a null row
                    // logs an error instead of a notice.
                    if (LackRank != null)
                    {
                        if (!m_bRefreshingHole)
                            m_iUiLogic.MoudlePlay.ShowNotice(LackRank.unlock_tips, 0, true, false);         
                    }
                    else
                    {
                        LiteCommon.BLog.E(aHole.HoleId + "对应的提示信息为空");
                    }
                }
                //选中特效
                if(m_aDashboard != null && m_aDashboard.aLastMountHolePanel != null)
                {
                    // Turns on the selection effect of the dashboard's last slot panel for open
                    // and locked slots.
                    m_aDashboard.aLastMountHolePanel.SetTrue(true);
                }
            }
        }

        /// <summary>
        /// Calls GetMountPartItem with the slot id, then reads the list from the parameterless
        /// GetMountPartItem; a null or empty list shows the no-equip tips, otherwise the has-equip
        /// tips for aHole. aHole must not be null.
        /// </summary>
        private void SetHoleEquipList(CMountHoleInfo aHole)
        {
            if(m_iUiLogic != null && m_aMountPartItemPanel != null)
            {
                m_iUiLogic.GetMountPartItem(aHole.HoleId);
                if (m_aMountPartItemPanel != null)
                {
                    if (m_iUiLogic.GetMountPartItem() != null && m_iUiLogic.GetMountPartItem().Count > 0)
                    {
                        m_aMountPartItemPanel.SetHasEquipTips(aHole);
                    }
                    else
                    {
                        m_aMountPartItemPanel.SetNoEquipTips();
                    }
                }
            }
        }

        /// <summary>
        /// Moves the EventUpdate subscription from the stored hole to aHole, so one hole at a time
        /// drives OnHoleUpdate. OnClickHole stores aHole before calling here, so the -= and += then
        /// hit the same object and leave one subscription. aHole must not be null.
        /// </summary>
        private void SetupCurHole(CMountHoleInfo aHole)
        {
            if (m_aMountPartItemPanel != null)
            {
                SetHoleEquipList(aHole);
                if (m_aLastSelectOpenHole != null)
                {
                    m_aLastSelectOpenHole.EventUpdate -= OnHoleUpdate;
                }
                m_aLastSelectOpenHole = aHole;
                m_aLastSelectOpenHole.EventUpdate += OnHoleUpdate;
                m_aMountPartItemPanel.Setup(aHole);
            }
        }

        private void OnHoleUpdate()
        {
            SetHoleEquipList(m_aLastSelectOpenHole);
        }

        /// <summary>
        /// The event supplies the maximum first, but SetWeight takes the current value first, so
        /// the arguments swap: max 100 and current 40 become SetWeight(40, 100).
        /// </summary>
        private void OnRefreshWeightChange(int nMax, int nCur)
        {
            if (m_aDashboard != null)
            {
                m_aDashboard.SetWeight(nCur, nMax);
            }
        }

        /// <summary>
        /// 释放部件改造资源
        /// </summary>
        private void ReleaseMountRefit()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventMountWeightChange -= OnRefreshWeightChange;
                m_iUiLogic.MoudlePlay.LogicMount.EventPutOnOffMountEquip -= OnPutOnOffEquip;
                m_iUiLogic.MoudlePlay.LogicMount.EventReformMountEquipSuccess -= OnMountRefitSuccess;
                m_iUiLogic.EventUpDataHoleDesigner -= OnMountUpdateHole;
                m_iUiLogic.MoudlePlay.LogicMount.EventHaveMountChange -= RefreshMountRefitInfo;
            }

            if (m_aLastSelectOpenHole != null)
            {
                m_aLastSelectOpenHole.EventUpdate -= OnHoleUpdate;
            }
        }

        /// <summary>
        /// Detaches the events first, then releases both child panels, and calls the base release
        /// last.
        /// </summary>
        public override void Release()
        {
            ReleaseMountRefit();
            if (m_aDashboard != null)
            {
                m_aDashboard.Release();
            }
            if (m_aMountPartItemPanel != null)
            {
                m_aMountPartItemPanel.Release();
            }
            // Cleared only after ReleaseMountRefit, which still needs this reference to detach
            // EventUpdate.
            m_aLastSelectOpenHole = null;
            base.Release();
        }


    }
}
