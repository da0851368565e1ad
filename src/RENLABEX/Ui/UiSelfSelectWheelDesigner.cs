/*
 * Controls the self-select wheel window: it fills the roll buttons, wheel slots, record list and
 * countdown from the shared wheel info, and swaps the record list for the reward selection panel.
 * It subscribes to the operate-extend and item events in Init and removes them in Release. A roll
 * click goes to the logic unless selection mode is on. When the result event arrives, the window
 * either opens the reward window at once or raises a full-screen cover and runs a coroutine that
 * steps a highlight around the slots to each prize before opening it.
 */
using System.Collections;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSelfSelectWheelDesigner : NGUIDesignerBase
    {
        #region SerializeField

        [SerializeField]
        [Header("记录列表界面")]
        private UiSelfSelectWheelRecordListPanel m_uiRecordPanel;

        [SerializeField]
        [Header("自选奖励界面")]
        private UiSelfSelectWheelSelectPanel m_uiSelectPanel;

        [SerializeField]
        [Header("广告图")]
        private UITexture m_uiAdTextrue;

        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_objClose;

        [SerializeField]
        [Header("商店按钮")]
        private GameObject m_objShopBtn;

        [SerializeField]
        [Header("商店按钮红点")]
        private GameObject m_objShopBtnRedPoint;

        [SerializeField]
        [Header("更换奖励按钮")]
        private GameObject m_objSelectBtn;

        [SerializeField]
        [Header("更换奖励按钮提示")]
        private GameObject m_objSelectBtnTip;

        [SerializeField]
        [Header("跳过动画Toggle")]
        private UIToggle m_uiSkipAni;

        [SerializeField]
        [Header("抽一次按钮")]
        private GameObject m_objRollBtn;

        [SerializeField]
        [Header("单次花费货币的节点，也是table")]
        private UITable OneClickCostTable;

        [SerializeField]
        [Header("单次免费label")]
        private UILabel OneClickFreeLabel;

        [SerializeField]
        [Header("单次花费数量label")]
        private UILabel OneClickCostNumLabel;

        [SerializeField]
        [Header("单次花费Icon")]
        private RenlabexUISprite OneClickCostIcon;

        [SerializeField]
        [Header("抽一次的描述label")]
        private UILabel OneClickDesLabel;

        [SerializeField]
        [Header("抽十次按钮")]
        private GameObject m_objMultiRollBtn;

        [SerializeField]
        [Header("多次花费货币的节点，也是table")]
        private UITable MoreClickCostTable;

        [SerializeField]
        [Header("多次消耗数量label")]
        private UILabel MoreClickCostNumLabel;

        [SerializeField]
        [Header("多次消耗Icon")]
        private RenlabexUISprite MoreClickCostIcon;

        [SerializeField]
        [Header("抽几次的描述label")]
        private UILabel MoreClickDesLabel;

        [SerializeField]
        [Header("旋转音效")]
        private GameObject rotateSound;

        [SerializeField]
        [Header("转盘奖励按顺时针顺序")]
        private UiSelfSelectWheelRollItemPanel[] awards;

        [SerializeField]
        [Header("全屏幕遮罩点击空板")]
        private GameObject EmptyClickObj;

        [SerializeField]
        [Header("活动倒计时label")]
        private UILabel m_uiCountDownLabel;

        [SerializeField]
        [Header("转盘货币Icon")]
        private RenlabexUISprite CostIcon;          

        [SerializeField]
        [Header("当前货币数量label")]
        private UILabel CostCurNumLabel;          

        #endregion

        /// <summary>
        /// True while the selection panel is open, and both roll buttons then only show a notice.
        /// OnClickChangeBtn sets it, and OnRefreshAllInfo and Release clear it.
        /// </summary>
        private bool bIsSelecting;
        private UiSelectWheelLogic m_logic;
        /// <summary>
        /// Slot indices along the highlight path of the result being animated, rebuilt for each
        /// result.
        /// </summary>
        private List<int> m_ltPlayIndex = new List<int>();
        /// <summary>
        /// Results being animated, taken from the operate-extend logic when the animation starts.
        /// </summary>
        private List<CSelectWheelRollItemInfo> m_LtGotItems;
        /// <summary>
        /// Slot where the previous highlight stopped; the next result's path starts here.
        /// StopAniCoroutine resets it to 0.
        /// </summary>
        private int m_nLastGotIndex;
        public override void Init()
        {
            base.Init();
            this.m_logic = this.UiLogic as UiSelectWheelLogic;
            if (m_uiSelectPanel != null)
            {
                m_uiSelectPanel.UiLogic = this.UiLogic;
                m_uiSelectPanel.Init();
                // The select panel reports confirm, item and type choices back through these
                // delegates.
                m_uiSelectPanel.EventOnClickSure = OnClickSure;
                m_uiSelectPanel.EventOnSelectItem = OnSelectItem;
                m_uiSelectPanel.EventOnSelectType = OnSelectType;
            }

            if (m_uiRecordPanel != null)
            {
                m_uiRecordPanel.UiLogic = this.UiLogic;
                m_uiRecordPanel.Init();
            }

            if (awards != null)
            {
                for (int i = 0; i < awards.Length; i++)
                {
                    if (awards[i] != null)
                    {
                        awards[i].UiLogic = this.UiLogic;
                        awards[i].Init();
                    }
                }
            }
            // Each handler added here is removed in Release, so a released window stays no longer
            // bound to the shared logic events.
            m_logic.MoudlePlay.LogicOperateExtend.EventRefreshSelectWheel += OnRefreshAllInfo;
            m_logic.MoudlePlay.LogicOperateExtend.EventSelectWheelTypeItems += OnSelectPanelRefresh;
            m_logic.MoudlePlay.LogicOperateExtend.EventSelectRollResult += OnSelectRollResult;
            if (m_logic.MoudlePlay.ItemLogic != null)
            {
                m_logic.MoudlePlay.ItemLogic.EventUpdateMaterial += OnItemUpdated;
            }
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objShopBtn, OnClickShop);
            ToolsForUI.AddClickEvent(m_uiSkipAni, OnClickSkipToggle);
            ToolsForUI.AddClickEvent(m_objSelectBtn, OnClickChangeBtn);
            ToolsForUI.AddClickEvent(m_objRollBtn, OnClickRollOne);
            ToolsForUI.AddClickEvent(m_objMultiRollBtn, OnClickRollMulti);
            ToolsForUI.AddClickEvent(EmptyClickObj, OnClickCover);
        }

        public override void Release()
        {
            // Stops the countdown timer and any running animation before unsubscribing, so no
            // callback reaches released widgets.
            TimeCallBack.StopAllSelf(this);
            StopAniCoroutine();
            this.bIsSelecting = false;
            if (awards != null)
            {
                for (int i = 0; i < awards.Length; i++)
                {
                    if (awards[i] != null)
                    {
                        awards[i].Release();
                    }
                }
            }
            m_logic.MoudlePlay.LogicOperateExtend.EventRefreshSelectWheel -= OnRefreshAllInfo;
            m_logic.MoudlePlay.LogicOperateExtend.EventSelectWheelTypeItems -= OnSelectPanelRefresh;
            m_logic.MoudlePlay.LogicOperateExtend.EventSelectRollResult -= OnSelectRollResult;
            if (m_logic.MoudlePlay.ItemLogic != null)
            {
                m_logic.MoudlePlay.ItemLogic.EventUpdateMaterial -= OnItemUpdated;
            }
            if (m_uiSelectPanel != null)
            {
                m_uiSelectPanel.Release();
            }
            
            if (m_uiRecordPanel != null)
            {
                m_uiRecordPanel.Release();
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            OnRefreshAllInfo();
        }

        public void SetRolLBtnUi()
        {
            CSelectWheelInfo info = m_logic.MoudlePlay.LogicOperateExtend.SelectWheelInfo;
            if (info == null || info.aOneRollCost == null || info.aMultiRollCost == null)
                return;
            // The single roll is free once the stored free time is at or before the current server
            // time.
            bool bFree = info.nFreeOneRollTime <= CGameMaster.Instance.CurServerTime;
            if (bFree)
            {
                ToolsForUI.FastSetActive(OneClickFreeLabel, true);
                SetLabelText(OneClickFreeLabel, CTools.GetTextByStrID(90161171));
                CommonDesigner.SetObjectVisable(OneClickCostTable, false);
            }
            else
            {
                ToolsForUI.FastSetActive(OneClickFreeLabel, false);
                CommonDesigner.SetObjectVisable(OneClickCostTable, true);
                SetIcon(OneClickCostIcon, info.aOneRollCost.aItemData.icon);
                SetLabelText(OneClickCostNumLabel, info.aOneRollCost.nNumber.ToString());
                // Lays the table out again after its icon and count change.
                if (OneClickCostTable != null)
                    OneClickCostTable.Reposition();
            }
            SetLabelText(OneClickDesLabel,CTools.GetTextByStrID(90161173, "1"));

            SetIcon(MoreClickCostIcon, info.aMultiRollCost.aItemData.icon);
            SetLabelText(MoreClickCostNumLabel, info.aMultiRollCost.nNumber.ToString());
            // A multi count of exactly 10 passes "10" to the text, as the single roll passes "1",
            // while any other count is passed as it stands.
            if (info.nMultiRollNum == 10)
                SetLabelText(MoreClickDesLabel, CTools.GetTextByStrID(90161173, "10"));
            else
                SetLabelText(MoreClickDesLabel, CTools.GetTextByStrID(90161173, info.nMultiRollNum));
            if (MoreClickCostTable != null)
                MoreClickCostTable.Reposition();

            // The currency shown at the top is the multi-roll cost item, together with the
            // player's count of it.
            SetIcon(CostIcon, info.aMultiRollCost.aItemData.icon);
            SetLabelText(CostCurNumLabel, m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(info.aMultiRollCost.nItemDataID, true).ToString());
        }

        private void SerRollItemsUi()
        {
            CSelectWheelInfo info = m_logic.MoudlePlay.LogicOperateExtend.SelectWheelInfo;
            if (info == null)
                return;
            if (awards != null)
            {
                if (info.ltRollItems != null)
                {
                    for (int i = 0; i < awards.Length; i++)
                    {
                        if (awards[i] != null)
                        {
                            // Award i shows the roll item whose position id is i + 1, so awards[0]
                            // holds position 1. Awards with no match are hidden, and if the list
                            // is null the awards keep what they showed.
                            CSelectWheelRollItemInfo position = info.ltRollItems.Find((CSelectWheelRollItemInfo p) =>
                            {
                                return p.nPostionId == i + 1;
                            });
                            if (position != null)
                            {
                                CommonDesigner.SetObjectVisable(awards[i], true);
                                awards[i].SetData(position);
                            }
                            else
                            {
                                CommonDesigner.SetObjectVisable(awards[i], false);
                            }
                        }
                    }
                }
            }
        }

        private void SetRecordPanel()
        {
            CSelectWheelInfo info = m_logic.MoudlePlay.LogicOperateExtend.SelectWheelInfo;
            if (info == null)
                return;
            if (m_uiRecordPanel != null)
            {
                m_uiRecordPanel.SetData(info.ltRecords);
            }
        }

        private void SetSelectPanel()
        {
            if (m_uiSelectPanel != null)
            {
                m_uiSelectPanel.SetData(m_logic.MoudlePlay.LogicOperateExtend.ltSelectTypes);
            }
        }

        private void OnRefreshAllInfo()
        {
            // A refresh always leaves selection mode, showing the change button and hiding the
            // cover, even when the info is missing.
            bIsSelecting = false;
            CommonDesigner.SetObjectVisable(m_objSelectBtn, true);
            CommonDesigner.SetObjectVisable(EmptyClickObj, false);
            CSelectWheelInfo aInfo = m_logic.MoudlePlay.LogicOperateExtend.SelectWheelInfo;
            if (aInfo == null)
                return;
            CommonDesigner.SetObjectVisable(m_objSelectBtnTip, aInfo.bIsFirstOpen);
            CommonDesigner.SetObjectVisable(m_objShopBtnRedPoint, !m_logic.MoudlePlay.LogicOperateExtend.bIsHideShopRedPoint);
            DownLoadTheTexture(m_uiAdTextrue, aInfo.strImageUrl, false);
            if (m_uiSkipAni != null)
            {
                // The toggle mirrors the stored skip flag, which OnClickSkipToggle flips.
                m_uiSkipAni.Set(m_logic.MoudlePlay.LogicOperateExtend.IsHideRollAni);
            }
            SetRolLBtnUi();
            SerRollItemsUi();
            // Switches back from the selection panel to the record list.
            CommonDesigner.SetObjectVisable(m_uiRecordPanel, true);
            CommonDesigner.SetObjectVisable(m_uiSelectPanel, false);
            SetRecordPanel();
            if (m_uiCountDownLabel != null)
            {
                // Stops the timer from any previous refresh so that only one countdown loop runs.
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForNormalCallBack(this, 0.2f, p =>
                {
                    // Remaining whole seconds until the activity ends, read from the info captured
                    // at this refresh. Below zero it is clamped to 0 and the loop stops; the
                    // formatter receives milliseconds (seconds times 1000).
                    int co = (int)(aInfo.nActivityTimeLimit - CGameMaster.Instance.CurServerTime);
                    if (co < 0)
                    {
                        co = 0;
                        TimeCallBack.StopAllSelf(this);
                    }
                    m_uiCountDownLabel.text = CTools.GetTextByStrID(90176462, CTools.GetTimeFormatForItemLimitedtimeForTips(co * 1000L));
                }, TimeCallBack.E_Style.Loop);
            }

        }

        private void OnSelectPanelRefresh()
        {
            
        }

        private void OnSelectRollResult(E_RollType eRollType)
        {
            // Refreshes the buttons first. It then opens the reward window at once when skipping
            // is on; otherwise it shows the cover, which a tap turns into a skip, and starts the
            // animation.
            SetRolLBtnUi();
            if (m_logic.MoudlePlay.LogicOperateExtend.IsHideRollAni)
            {
                ShowRewardWnd();
            }
            else
            {
                CommonDesigner.SetObjectVisable(EmptyClickObj, true);
                PlayRewardAni(eRollType);
            }
        }

        private void OnItemUpdated(int itemId)
        {
            CSelectWheelInfo info = m_logic.MoudlePlay.LogicOperateExtend.SelectWheelInfo;

            // Only a change to the multi-roll cost item updates the currency count; other items
            // are ignored.
            if (info != null && info.aMultiRollCost != null && info.aMultiRollCost.nItemDataID == itemId)
            {
                SetLabelText(CostCurNumLabel, m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(info.aMultiRollCost.nItemDataID, true).ToString());
            }
        }

        #region UI Call Back

        void OnSelectItem(CSelectWheelRollItemInfo refreshItem)
        {
            if (awards != null)
            {
                for (int i = 0; i < awards.Length; i++)
                {
                    // Compares by reference, so only the panel holding that same info object
                    // refreshes.
                    if (awards[i] != null && awards[i].RollItemInfo == refreshItem)
                    {
                        awards[i].RefreshItemPanelShow();
                    }
                }
            }
        }

        void OnSelectType(CSelectWheelSelectType typeInfo)
        {
            if (awards != null)
            {
                for (int i = 0; i < awards.Length; i++)
                {
                    // Every award that has roll info gets the chosen type; awards without info are
                    // skipped.
                    if (awards[i] != null && awards[i].RollItemInfo != null)
                    {
                        awards[i].SetCurSelectShow(typeInfo);
                    }
                }
            }
        }

        void OnClickSure()
        {
            m_logic.OnClickChangeRollItem();
        }

        private void OnClickClose(GameObject go)
        {
            base.UiLogic.Close();
        }

        private void OnClickShop(GameObject go)
        {
            m_logic.OpenShopWindow();
            CommonDesigner.SetObjectVisable(m_objShopBtnRedPoint, false);
        }

        private void OnClickSkipToggle(GameObject go)
        {
            // Flips the stored flag on each click rather than reading the toggle state.
            m_logic.MoudlePlay.LogicOperateExtend.IsHideRollAni = !m_logic.MoudlePlay.LogicOperateExtend.IsHideRollAni;
        }

        private void OnClickChangeBtn(GameObject go)
        {
            // Enters selection mode: hides the change button, swaps the record list for the select
            // panel and fills it with the select types.
            this.bIsSelecting = true;
            CommonDesigner.SetObjectVisable(m_objSelectBtn, false);
            CommonDesigner.SetObjectVisable(m_uiRecordPanel, false);
            CommonDesigner.SetObjectVisable(m_uiSelectPanel, true);
            SetSelectPanel();
        }

        private void OnClickRollOne(GameObject go)
        {
            // While selecting, a roll click only shows a notice.
            if (bIsSelecting)
            {
                m_logic.MoudlePlay.ShowNotice(90176440, (int)UiMainNoticeLogic.ENoticeType.Normal);
            }
            else
            {
                m_logic.OnClickRoll(E_RollType.eOneTime);
            }
        }

        private void OnClickRollMulti(GameObject go)
        {
            if (bIsSelecting)
            {
                m_logic.MoudlePlay.ShowNotice(90176440, (int)UiMainNoticeLogic.ENoticeType.Normal);
            }
            else
            {
                m_logic.OnClickRoll(E_RollType.eMultiTime);
            }
        }

        private void OnClickCover(GameObject go)
        {
            // Tapping the cover cuts the animation short and opens the reward window at once.
            StopAniCoroutine();
            ShowRewardWnd();
        }

        #endregion

        #region Roll Effect
        /// <summary>
        /// ShowRewardWnd
        /// </summary>
        private void ShowRewardWnd()
        {
            // Calls PlayGotEffect with false on every award, hides the cover and refreshes the
            // records before opening the reward window.
            if (awards != null)
            {
                for (int i = 0; i < awards.Length; i++)
                {
                    if (awards[i] != null)
                    {
                        awards[i].PlayGotEffect(false);
                    }
                }
            }
            CommonDesigner.SetObjectVisable(EmptyClickObj, false);
            SetRecordPanel();
            m_logic.MoudlePlay.LogicOperateExtend.OpenSelectWheelRewardWnd();
        }

        /// <summary>
        /// 停止动画
        /// </summary>
        private void StopAniCoroutine()
        {
            // Stops PlayEffect and its nested PlayIndexRollEffect, then resets the path state so
            // the next animation starts from slot 0.
            StopAllCoroutines();
            m_LtGotItems = null;
            m_ltPlayIndex.Clear();
            m_nLastGotIndex = 0;
            CTools.SetActive(rotateSound, false);
        }

        /// <summary>
        /// Slot PlayRewardAni
        /// </summary>
        /// <param name="eRollType"></param>
        private void PlayRewardAni(E_RollType eRollType)
        {
            // Keeps the list for the coroutine; with no results it logs an error and starts
            // nothing.
            m_LtGotItems = m_logic.MoudlePlay.LogicOperateExtend.LtGotItems;
            if (m_LtGotItems == null || m_LtGotItems.Count == 0)
            {
                BLog.E("SelectWheel LtGotItems is Null Or Empty!");
                return;
            }
            StartCoroutine(PlayEffect());
        }

        /// <summary>
        /// 播放每个得到物体的动画
        /// </summary>
        /// <returns></returns>
        private IEnumerator PlayEffect()
        {
            // Each result hops from the slot where the last one stopped. Slots with no entry are
            // skipped, and a result that matches no slot lands on slot 0.
            for (int i = 0; i < m_LtGotItems.Count; i++)
            {
                m_ltPlayIndex.Clear();
                CSelectWheelRollItemInfo iGotItem = m_LtGotItems[i];
                int gotIndex = 0;
                // Counts every award, including null ones, so the path wraps over the full array.
                int nRollItemCount = awards.Length;
                for (int j = 0; j < nRollItemCount; j++)
                {
                    UiSelfSelectWheelRollItemPanel rollItemPanel = awards[j];
                    if (rollItemPanel != null && rollItemPanel.RollItemInfo != null && iGotItem.nPostionId == rollItemPanel.RollItemInfo.nPostionId)
                    {
                        gotIndex = j;
                        break;
                    }
                }
                // The path ends at gotIndex after one extra full lap. If gotIndex is behind the
                // last stop it moves a lap forward, then 1 and another lap are added to make an
                // exclusive bound. With eight slots, last stop 6 and gotIndex 2, the bound goes 2
                // to 10 to 19, so j runs from 6 to 18: thirteen steps ending on 18 - 16 = 2. When
                // gotIndex equals the last stop, the path is a full lap of nine steps back to the
                // same slot.
                int endIdex = gotIndex;
                if (endIdex < m_nLastGotIndex)
                {
                    endIdex += nRollItemCount;
                }
                endIdex++;
                endIdex += nRollItemCount;
                for (int j = m_nLastGotIndex; j < endIdex; j++)
                {
                    int temp = j;
                    // Wraps j into the array; j stays below three laps, so this subtracts at most
                    // twice.
                    while (temp >= nRollItemCount)
                    {
                        temp -= nRollItemCount;
                    }
                    m_ltPlayIndex.Add(temp);
                }
                // Waits for the nested coroutine to finish before the next result is computed.
                yield return PlayIndexRollEffect(m_ltPlayIndex, i);
            }
            // Reached only after every result has played; a cover tap stops the coroutine and
            // opens the window itself.
            ShowRewardWnd();
        }

        /// <summary>
        /// 播放指针的roll效果
        /// </summary>
        /// <param name="ltPlayIndex"></param>
        /// <param name="playNum">第几次抽卡</param>
        /// <returns></returns>
        private IEnumerator PlayIndexRollEffect(List<int> ltPlayIndex,int playNum)
        {
            if(ltPlayIndex == null ||  ltPlayIndex.Count == 0)
                yield break;
            // Steps are slowest for the first result: 0.1 s per slot, then 0.05 s for the second
            // result and 0.02 s for every later one. A first path of 13 slots takes 1.3 s, plus
            // the 0.5 s pause at the end.
            var playSpeedTime = 0.1f;
            if (playNum == 0)
                playSpeedTime = 0.1f;
            else if (playNum == 1)
                playSpeedTime = 0.05f;
            else
                playSpeedTime = 0.02f;
            int count = ltPlayIndex.Count;
            for (int i = 0; i < count; i++)
            {
                PlayRollItemPointEffect(ltPlayIndex[i]);
                yield return new WaitForSeconds(playSpeedTime);
            }
            // The last slot of the path is the prize slot, and storing it makes it the start of
            // the next path.
            m_nLastGotIndex = ltPlayIndex[count - 1];
            PlayRollItemGotEffect(m_nLastGotIndex);
            yield return new WaitForSeconds(0.5f);
        }

        /// <summary>
        /// 播放警示灯光点
        /// </summary>
        /// <param name="nIndex"></param>
        void PlayRollItemPointEffect(int nIndex)
        {
            // Bounds-checked, so an index past the array does nothing.
            if (awards != null && awards.Length > nIndex)
            {
                if (awards[nIndex] != null)
                {
                    awards[nIndex].PlayPointEffect();
                    // Turning the sound object off and on again restarts it for each step.
                    CTools.SetActive(rotateSound, false);
                    CTools.SetActive(rotateSound, true);
                }
            }
        }

        /// <summary>
        /// 播中奖动画
        /// </summary>
        /// <param name="nIndex"></param>
        void PlayRollItemGotEffect(int nIndex)
        {
            if (awards != null && awards.Length > nIndex)
            {
                if (awards[nIndex] != null)
                {
                    awards[nIndex].PlayGotEffect(true);
                }
            }
        }
        #endregion

    }
}
