/*
 * Drives the in-battle HUD for this event: floor name, remaining-time countdown, treasure count,
 * transfer button text and a red point. Init subscribes to four events of CLogicRaidersLostArk,
 * and Release removes the same four. The battle and state events re-read CurRaidersLostArkInfo and
 * redraw everything. Two plain objects serve as keys for repeating one-second TimeCallBack timers:
 * one updates the countdown, and the other watches NextChangeCampTime and opens the camp-change
 * countdown when it is near. The transfer button checks treasure on floor 1, asks for confirmation
 * and sends the change-world message for the current floor map.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiRaidersLostArkFightDesigner : NGUIPanelBase
    {    
        [SerializeField]
        [Header("楼层名字")]
        private UILabel m_uiFloorLabel;
        [SerializeField]
        [Header("倒计时")]
        private UILabel m_uiTimeDownLabel;  
        [SerializeField]
        [Header("宝藏数量")]
        private UILabel m_uiTreasureCountLabel;      
        [SerializeField]
        [Header("传送按钮")]
        private GameObject m_uiTransferObj;  
        [SerializeField]
        [Header("传送按钮文字")]
        private UILabel m_uiTransferLabel;         
        [SerializeField]
        [Header("红点")]
        private GameObject m_uiRedPointObj;
        [SerializeField]
        [Header("帮助")]
        private GameObject m_uiHelpObj;

        private UiRaidersLostArkFightLogic m_iLogic;
        /// <summary>
        /// Re-read from the logic on the battle and state events; the Show methods dereference it,
        /// so it must be set before ShowUi runs.
        /// </summary>
        private RaidersLostArkInfo curRaidersLostArkInfo;
        private bool m_bAnim;
        /// <summary>
        /// Each object is only a key, so StopAllSelf on one stops its own timer without touching
        /// the other.
        /// </summary>
        private System.Object m_timeDownObj = new System.Object();         // 倒计时回调对象-假的
        private System.Object m_changeCampObj = new System.Object();       // 换阵营倒计时回调对象-假的

        public override void Init()
        {
            base.Init();

            m_iLogic = this.UiLogic as UiRaidersLostArkFightLogic;

            // 事件
            CLogicRaidersLostArk logic = m_iLogic.MoudlePlay.LogicRaidersLostArk;
            // Every handler added here is removed in Release by the same method, so the logic
            // stops calling into a released panel.
            logic.EventRaidersLostArkBattle += RaidersLostArkBattle;
            logic.EventBattleStateChange += BattleStateChange;
            logic.EventChangeCampTime += ChangeCampTime;
            logic.EventUpStairTips += UpStairTips;

            // 数据
            curRaidersLostArkInfo = m_iLogic.MoudlePlay.LogicRaidersLostArk.CurRaidersLostArkInfo;

            ToolsForUI.AddClickEvent(m_uiTransferObj, OnClickTransfer);
            ToolsForUI.AddClickEvent(m_uiHelpObj, OnClickHelp);
            // The red point starts hidden; UpStairTips turns it on and being on floor 2 turns it
            // off.
            CTools.SetActive(m_uiRedPointObj, false);

        }

        public override void Release()
        {
            // 清除倒计时对象
            TimeCallBack.StopAllSelf(m_timeDownObj);
            // Both timers stop before the handlers and data are cleared, because their ticks read
            // curRaidersLostArkInfo and m_iLogic.
            TimeCallBack.StopAllSelf(m_changeCampObj);

            // 清除事件
            CLogicRaidersLostArk logic = m_iLogic.MoudlePlay.LogicRaidersLostArk;
            logic.EventRaidersLostArkBattle -= RaidersLostArkBattle;
            logic.EventBattleStateChange -= BattleStateChange;
            logic.EventChangeCampTime -= ChangeCampTime;
            logic.EventUpStairTips -= UpStairTips;

            // 清除数据
            curRaidersLostArkInfo = null;
            m_bAnim = false;

            base.Release();
        }


        public override void ShowFinished()
        {
            base.ShowFinished();

            // ShowCampChange restarts the camp watch on every show, after the HUD text is drawn.
            ShowUi();
            ShowCampChange();

            // 关闭小地图
            if (m_iLogic.MoudlePlay.UISmallMap != null && m_iLogic.MoudlePlay.UISmallMap.IsShowing) {
                // The small map is closed only when it exists and is showing.
                m_iLogic.MoudlePlay.UISmallMap.Close();
            }
        }

        public void ShowUi()
        {         
            // 宝藏数量
            ShowTreasure();
      
            // 倒计时
            ShowTimeDown();
       
            // 楼层数  
            ShowFloor();

            // 按钮名字
            ShowButton();
        }

        private void ShowTreasure()
        {
            if (m_uiTreasureCountLabel != null) {
                m_uiTreasureCountLabel.text = CTools.GetTextByStrID(90176783, curRaidersLostArkInfo.CurTreasure);
            }
        }

        private void ShowTimeDown()
        {
            // Remaining seconds are CurRemainTime minus server time, so an end of 1000 at time 940
            // gives 60, which is formatted from 60000 milliseconds.
            int remain = (curRaidersLostArkInfo.CurRemainTime - (int)CGameMaster.Instance.CurServerTime);
            if (remain > 0) {
                CommonDesigner.SetObjectVisable(m_uiTimeDownLabel,true);
                if (m_uiTimeDownLabel != null) {
                    m_uiTimeDownLabel.text = CTools.GetTextByStrID(90176802, CTools.Get00_00TimeFormat((remain) * 1000));
                    TimeCallBack.BeginForNormalCallBack(m_timeDownObj, 1, RefreshTimeDown, TimeCallBack.E_Style.E_Style_Repeat);
                }
            } else {
                CommonDesigner.SetObjectVisable(m_uiTimeDownLabel, false);
            }
        }

        private void RefreshTimeDown(System.Object iTarget)
        {
            int remain = (curRaidersLostArkInfo.CurRemainTime - (int)CGameMaster.Instance.CurServerTime);
            if (remain > 0) {
                CommonDesigner.SetObjectVisable(m_uiTimeDownLabel, true);
                if (m_uiTimeDownLabel != null) {
                    m_uiTimeDownLabel.text = CTools.GetTextByStrID(90176802, CTools.Get00_00TimeFormat((remain) * 1000));
                }
            } else {
                // At zero or below the repeating tick stops and the label hides; only a later
                // ShowTimeDown with positive time starts it again.
                remain = 0;
                TimeCallBack.StopAllSelf(m_timeDownObj);
                CommonDesigner.SetObjectVisable(m_uiTimeDownLabel, false);
            }
        }

        private void ShowFloor()
        {
            if (m_uiFloorLabel != null) {
                // Every floor other than 2 keeps this first text.
                m_uiFloorLabel.text = CTools.GetTextByStrID(90176780);
                if (m_iLogic.MoudlePlay.LogicRaidersLostArk.GetCurFloor() == 2) {
                    m_uiFloorLabel.text =  CTools.GetTextByStrID(90176781);
                }
            }

            // Reaching floor 2 clears any red point raised by UpStairTips.
            if (m_iLogic.MoudlePlay.LogicRaidersLostArk.GetCurFloor() == 2) {
                CTools.SetActive(m_uiRedPointObj, false);
            }
        }

        private bool BCheckEnoughTreasure()
        {
            int treasureCount = curRaidersLostArkInfo.CurTreasure;
            // Only floor 1 is gated: if raiders_up_item is 10 and CurTreasure is 7, a notice shows
            // and the transfer is blocked. Other floors always pass.
            if (m_iLogic.MoudlePlay.LogicRaidersLostArk.GetCurFloor() == 1 && treasureCount < RaiderLostArkConfigData.Get().raiders_up_item) {
                m_iLogic.MoudlePlay.ShowNotice(90176790);
                return false;
            }
            return true;
        }

        private void ShowButton()
        {
            if (m_uiTransferLabel != null) {
                // Floor 1 uses one button text and every other floor the other.
                if (m_iLogic.MoudlePlay.LogicRaidersLostArk.GetCurFloor() == 1) {
                    m_uiTransferLabel.text = CTools.GetTextByStrID(90176787);
                } else {
                    m_uiTransferLabel.text = CTools.GetTextByStrID(90176786);
                }
            }
        }

        private void ShowCampChange()
        {
            // Stopping first keeps repeated ChangeCampTime events from stacking a second watcher
            // on the same key.
            TimeCallBack.StopAllSelf(m_changeCampObj);
            TimeCallBack.BeginForNormalCallBack(m_changeCampObj, 1, RefreshChangeCampTimeDown, TimeCallBack.E_Style.E_Style_Repeat);
        }

        private void RefreshChangeCampTimeDown(System.Object iTarget)
        {
            int remain = (m_iLogic.MoudlePlay.LogicRaidersLostArk.NextChangeCampTime - (int)CGameMaster.Instance.CurServerTime);
            // With NextChangeCampTime at 2000 and server time 1989, remain is 11, so the watcher
            // stops and the countdown window opens once. A time already past triggers on the first
            // tick.
            if (remain <= 11) {        
                remain = 0;
                TimeCallBack.StopAllSelf(m_changeCampObj);
                ShowCampChangeEff();
            }
        }

        private void ShowCampChangeEff()
        {
            CGameMaster.Instance.MoudlePlay.UICountDownLogic.Open(12, E_CountDownType.eTypeRaidersLostArkCampChange, _nMaxContinueTime: 100, lastEffectTime: 0.7f, _IsUnionWarCountDown: false);
        }

        #region 事件监听

        /// <summary>
        /// Re-reads the info before redrawing, so the HUD follows the logic's current record.
        /// </summary>
        private void RaidersLostArkBattle()
        {
            curRaidersLostArkInfo = m_iLogic.MoudlePlay.LogicRaidersLostArk.CurRaidersLostArkInfo;
            ShowUi();
        }

        private void BattleStateChange()
        {
            curRaidersLostArkInfo = m_iLogic.MoudlePlay.LogicRaidersLostArk.CurRaidersLostArkInfo;
            ShowUi();
        }

        private void ChangeCampTime()
        {
            ShowCampChange();
        }

        private void UpStairTips()
        {
            // Set only here; ShowFloor clears it on floor 2.
            CTools.SetActive(m_uiRedPointObj, true);
        }
        #endregion

        #region 按钮

        private void OnClickTransfer(GameObject go)
        {
            if (BCheckEnoughTreasure()) {

                // The scene id is read at click time and captured by both confirm actions, so the
                // message is sent only if the player confirms.
                int sceneId = m_iLogic.MoudlePlay.LogicRaidersLostArk.GetCurFloorMapId();
                // Floor 2 with the first configured scene uses a different prompt, but both
                // prompts send the same message.
                if (m_iLogic.MoudlePlay.LogicRaidersLostArk.GetCurFloor() == 2 && sceneId == RaiderLostArkConfigData.Get().arrScene_id[0]) {
                    m_iLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90176788, () => { m_iLogic.MoudlePlay.LogicRaidersLostArk.SendCChangeRaiderLostArkWorldMsg2634(sceneId); }, string.Empty);
                } else {
                    m_iLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90176798, () => { m_iLogic.MoudlePlay.LogicRaidersLostArk.SendCChangeRaiderLostArkWorldMsg2634(sceneId); }, string.Empty);
                }
            }
        }

        private void OnClickHelp(GameObject go)
        {
            m_iLogic.OnClickHelpButton();
        }

        #endregion
    }
}    
