/*
 * Drives a trial-selection window with four tabs: Exp, Mounts, Pet and BingYong. Clicking a tab,
 * or opening the window on the tab given by the logic's OpenType, records the tab in
 * e_currTrialType. The Exp tab shows a dedicated info panel; the other three filter the logic's
 * trial entries into ltPetOrMountsTrialInfos and size a recycled cell list from it, with each cell
 * built on demand by SetUpTrialItemObj. The same current tab decides what the buy-count, help and
 * fight actions send to the logic. Events from the play module refresh the remaining-count label
 * and the reward and red-point state while the window is alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiNewTrialListDesigner : NGUIDesignerBase
    {
        #region Fact designer variables

        //===============  Fact designer variables  ===============

        [SerializeField]
        [Tooltip("经验")]
        private UIToggle uiExpTrialToggle;

        [SerializeField]
        [Tooltip("座驾")]
        private UIToggle uiMountsTrialToggle;

        [SerializeField]
        [Tooltip("鬼宠")]
        private UIToggle uiPetTrialToggle;

        [SerializeField]
        [Tooltip("兵俑")]
        private UIToggle uiBingYongTrialToggle;

        [SerializeField]
        [Tooltip("座驾红点")]
        private GameObject uiMountsTrialRedPoint;

        [SerializeField]
        [Tooltip("鬼宠红点")]
        private GameObject uiPetTrialRedPoint;

        [SerializeField]
        [Tooltip("兵俑红点")]
        private GameObject uiBingYongTrialRedPoint;

        [SerializeField]
        [Tooltip("ListControl")]
        private RENLABEXListControl uiTrialListList;

        [SerializeField]
        [Tooltip("可购买的次数")]
        private UILabel uiBuyCountLabel;

        [SerializeField]
        [Tooltip("购买次数按钮")]
        private GameObject uiBuyCountBtn;

        [SerializeField]
        [Tooltip("购买次数帮助按钮")]
        private GameObject uiBuyCountHelpBtn;


        [SerializeField]
        [Tooltip("3星通关描述")]
        private UILabel uiPassDes;

        [SerializeField]
        [Tooltip("经验成长本挂点")]
        private UiNewExpTrialInfoPanel uiNewExpTrialInfoPanel;

        [SerializeField]
        [Tooltip("鬼宠或座驾副本挂点")]
        private GameObject uiPetOrMountsTrial;

        [SerializeField]
        [Tooltip("帮助按钮")]
        private GameObject uiHelpBtn;

        //===============  Fact designer variables End  ===============

        #endregion

        #region Fact Code Variables

        private UiNewTrialLogic m_logic;

        /// <summary>
        /// Current tab; BuyTrialCount, OnClickHelp and ShowCurToggle branch on it, and every tab
        /// handler overwrites it before doing anything else.
        /// </summary>
        private E_NewTrialType e_currTrialType = E_NewTrialType.Exp;
        /// <summary>
        /// Entries of the current non-Exp tab, in the order GetNewPetTrialData returns them;
        /// SetUpTrialItemObj indexes it directly, so it must be filled before the list control is
        /// told its cell count.
        /// </summary>
        List<NewPetOrMountsTrialInfos> ltPetOrMountsTrialInfos;
        /// <summary>
        /// Index the list scrolls to after a non-Exp tab is chosen; it is kept between tab switches
        /// rather than recreated per call.
        /// </summary>
        int nRemIndex;
        #endregion

        #region Base

        /// <summary>
        /// Wires the logic's events and the click handlers; it must run before ShowFinished, which
        /// uses m_logic and the list created here.
        /// </summary>
        public override void Init()
        {
            m_logic = base.UiLogic as UiNewTrialLogic;
            // Removing the handler before adding it keeps a single subscription even if Init runs
            // more than once on the same panel.
            m_logic.MoudlePlay.NewTrialLogic.EventRefreshTrialCount -= RefreshCurrTrailCount;
            m_logic.MoudlePlay.NewTrialLogic.EventRefreshTrialCount += RefreshCurrTrailCount;

            m_logic.MoudlePlay.InstanceLogic.EventGotFirstRewardRefresh -= RefreshBoxReward;
            m_logic.MoudlePlay.InstanceLogic.EventGotFirstRewardRefresh += RefreshBoxReward;

            ToolsForUI.AddClickEvent(uiExpTrialToggle, OnClickExpTrialToggle);
            ToolsForUI.AddClickEvent(uiMountsTrialToggle, OnClickMountsTrialToggle);
            ToolsForUI.AddClickEvent(uiPetTrialToggle, OnClickPetTrialToggle);
            ToolsForUI.AddClickEvent(uiBingYongTrialToggle, OnClickBingYongTrialToggle);
            ToolsForUI.AddClickEvent(uiBuyCountBtn, BuyTrialCount);
            ToolsForUI.AddClickEvent(uiBuyCountHelpBtn, OnClickHelp);
            ToolsForUI.AddClickEvent(uiHelpBtn, OnClickRuleHelp);
            // Created here and only cleared afterwards, so the cell factory can always index a
            // non-null list.
            ltPetOrMountsTrialInfos = new List<NewPetOrMountsTrialInfos>();
            if (uiTrialListList != null)
            {
                // The cell factory is assigned before base.Init so the list control has it before
                // any cell is requested.
                uiTrialListList.EventSetupObj = SetUpTrialItemObj;
            }

            base.Init();
        }

        /// <summary>
        /// Order matters: the BingYong toggle visibility and red points are set first, then
        /// ShowCurToggle selects a tab, which fills the list and scrolls it.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            SetBingYongButtonState();
            ShowRedPoint();
            ShowCurToggle();
        }

        public override void Release()
        {
            // Mirrors the subscriptions made in Init so the module events stop calling into this
            // panel once it is released.
            m_logic.MoudlePlay.NewTrialLogic.EventRefreshTrialCount -= RefreshCurrTrailCount;
            m_logic.MoudlePlay.InstanceLogic.EventGotFirstRewardRefresh -= RefreshBoxReward;
            base.Release();
        }

        /// <summary>
        /// Supplies the GameObject for cell nIndex, reusing a queued cell when one exists and
        /// loading the prefab under the list otherwise; a reused cell is re-initialised and
        /// re-bound, so it never keeps data from its previous index.
        /// </summary>
        private GameObject SetUpTrialItemObj(int nIndex)
        {
            GameObject obj = null;
            if (uiTrialListList.CellQueue.Count > 0)
            {
                obj = uiTrialListList.CellQueue.Dequeue();
            }
            else
            {
                obj = base.UiLogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BrokenArrayWindow/BrokenArrayWindow_OtherModel.prefab",
                    uiTrialListList.transform);

            }
            if (obj != null)
            {
                UiNewTrialItemPanel itemPanel = obj.GetComponent<UiNewTrialItemPanel>();
                if (itemPanel != null && m_logic != null)
                {
                    itemPanel.UiLogic = m_logic;
                    itemPanel.Init();
                    // The index comes from the list control and must be below
                    // ltPetOrMountsTrialInfos.Count, which holds because RefreshCellCount is
                    // called with that same count.
                    itemPanel.SetUpInfo(ltPetOrMountsTrialInfos[nIndex], OnClickFight);
                }
            }
            return obj;
        }

        #endregion

        #region function
        /// <summary>
        /// The GameObject argument is unused, which lets ShowCurToggle call this handler with null.
        /// </summary>
        private void OnClickExpTrialToggle(GameObject go)
        {
            e_currTrialType = E_NewTrialType.Exp;
            // Shows the Exp info panel and hides the list container and pass description.
            MountsPetOrExpTrial(true);
            uiExpTrialToggle.Set(true);
            uiMountsTrialToggle.Set(false);
            uiPetTrialToggle.Set(false);
            uiBingYongTrialToggle.Set(false);

            // Looked up before the table row so the panel receives the player's current state
            // alongside the static data.
            NewTrialInfo info = m_logic.MoudlePlay.NewTrialLogic.GetCurrTrialTypeInfo(e_currTrialType);

            if (uiNewExpTrialInfoPanel != null)
            {
                TrialData expData;
                // The panel is only filled when this TrialData row exists; otherwise it stays
                // visible with whatever it showed before.
                if (AData<TrialData>.Dict.TryGetValue(45000005, out expData))
                {                   
                    uiNewExpTrialInfoPanel.SetUpInfo(m_logic, expData, info);
                }

            }

        }

        /// <summary>
        /// Switching to Mounts rebuilds the list for that type, then scrolls toward the first entry
        /// in the Start state.
        /// </summary>
        private void OnClickMountsTrialToggle(GameObject go)
        {
            e_currTrialType = E_NewTrialType.Mounts; 
            uiExpTrialToggle.Set(false);
            uiMountsTrialToggle.Set(true);
            uiPetTrialToggle.Set(false);
            uiBingYongTrialToggle.Set(false);
            MountsPetOrExpTrial(false);
            // Also refreshes the remaining-count label for the new type.
            MountsOrPetListControl(e_currTrialType);

            // Finds the first entry in the Start state; if none exists, nRemIndex keeps its value
            // from an earlier tab switch.
            for (int i = 0; i < ltPetOrMountsTrialInfos.Count; i++)
            {
                if (ltPetOrMountsTrialInfos[i] != null && ltPetOrMountsTrialInfos[i].e_CurTrialState == E_CurTrialState.Start)
                {
                    nRemIndex = i;
                    break;
                }
            }
            // Steps back one row so the entry before it stays in view: a Start entry at index 4
            // gives GotoIndex(3), while index 0 stays 0.
            if (nRemIndex > 0)
            {
                nRemIndex = nRemIndex - 1;
            }
            uiTrialListList.GotoIndex(nRemIndex);
        }

        /// <summary>
        /// Same flow as the Mounts handler, with the Pet type and the same one-row step back when
        /// scrolling.
        /// </summary>
        private void OnClickPetTrialToggle(GameObject go)
        {
            e_currTrialType = E_NewTrialType.Pet;
            uiExpTrialToggle.Set(false);
            uiMountsTrialToggle.Set(false);
            uiPetTrialToggle.Set(true);
            uiBingYongTrialToggle.Set(false);
            MountsPetOrExpTrial(false);
            MountsOrPetListControl(e_currTrialType);

            for (int i = 0; i < ltPetOrMountsTrialInfos.Count; i++)
            {
                if (ltPetOrMountsTrialInfos[i] != null && ltPetOrMountsTrialInfos[i].e_CurTrialState == E_CurTrialState.Start)
                {
                    nRemIndex = i;
                    break;
                }
            }
            if (nRemIndex > 0)
            {
                nRemIndex = nRemIndex - 1;
            }
            uiTrialListList.GotoIndex(nRemIndex);
        }

        /// <summary>
        /// Same flow as the Mounts handler for the BingYong type; the order of hiding the Exp panel
        /// and setting toggles differs but ends in the same state.
        /// </summary>
        private void OnClickBingYongTrialToggle(GameObject go)
        {
            e_currTrialType = E_NewTrialType.BingYong;
            MountsPetOrExpTrial(false);
            uiExpTrialToggle.Set(false);
            uiMountsTrialToggle.Set(false);
            uiPetTrialToggle.Set(false);
            uiBingYongTrialToggle.Set(true);
            MountsOrPetListControl(e_currTrialType);

            for (int i = 0; i < ltPetOrMountsTrialInfos.Count; i++)
            {
                if (ltPetOrMountsTrialInfos[i] != null && ltPetOrMountsTrialInfos[i].e_CurTrialState == E_CurTrialState.Start)
                {
                    nRemIndex = i;
                    break;
                }
            }
            if (nRemIndex > 0)
            {
                nRemIndex = nRemIndex - 1;
            }
            uiTrialListList.GotoIndex(nRemIndex);
        }

        /// <summary>
        /// Opens a confirmation box for the current tab and, on confirm, asks the logic to buy more
        /// attempts; on the Exp tab nothing happens.
        /// </summary>
        private void BuyTrialCount(GameObject go)
        {
            if (e_currTrialType == E_NewTrialType.Mounts)
            {
                NewTrialSetUpData setUpData;
                // consume[0] is the item id, looked up to name it in the prompt, and consume[1] is
                // the amount shown and sent; the box only opens when both table rows exist.
                if (AData<NewTrialSetUpData>.Dict.TryGetValue(10510000, out setUpData))
                {
                    ItemBaseData itemData;
                    if (AData<ItemBaseData>.Dict.TryGetValue(setUpData.consume[0], out itemData))
                    {
                        m_logic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(
                                 CTools.GetTextByStrID(90174824, itemData.name, setUpData.consume[1], CTools.GetTextByStrID(90174814)),
                                 () =>
                                 {
                                     // The lambda reads e_currTrialType when the player confirms,
                                     // not when the box opens, and passes the enum value minus one
                                     // together with the amount and the item id.
                                     m_logic.OnClickBuyTrialCount((int)e_currTrialType - 1, setUpData.consume[1], setUpData.consume[0]);
                                 });
                    }
                }
            }
            else if (e_currTrialType == E_NewTrialType.Pet)
            {
                NewTrialSetUpData setUpData;
                // Same as the Mounts branch but with the Pet setup row and a different suffix text
                // in the prompt.
                if (AData<NewTrialSetUpData>.Dict.TryGetValue(10520000, out setUpData))
                {
                    ItemBaseData itemData;
                    if (AData<ItemBaseData>.Dict.TryGetValue(setUpData.consume[0], out itemData))
                    {
                        m_logic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(
                                 CTools.GetTextByStrID(90174824, itemData.name, setUpData.consume[1], CTools.GetTextByStrID(90174815)),
                                 () =>
                                 {
                                     m_logic.OnClickBuyTrialCount((int)e_currTrialType - 1, setUpData.consume[1], setUpData.consume[0]);
                                 });
                    }
                }
            }
            // 金甲兵俑--购买次数
            else if (e_currTrialType == E_NewTrialType.BingYong)
            {
                NewTrialSetUpData setUpData;
                // Uses the BingYong setup row for the purchase, but the prompt is a fixed text
                // with no item name or amount filled in.
                if (AData<NewTrialSetUpData>.Dict.TryGetValue(10530000, out setUpData))
                {
                    ItemBaseData itemData;
                    if (AData<ItemBaseData>.Dict.TryGetValue(setUpData.consume[0], out itemData))
                    {
                        m_logic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(
                                 CTools.GetTextByStrID(90175767),
                                 () =>
                                 {
                                     m_logic.OnClickBuyTrialCount((int)e_currTrialType - 1, setUpData.consume[1], setUpData.consume[0]);
                                 });
                    }
                }
            }
        }

        /// <summary>
        /// Opens the explanation matching the current tab; the Exp tab has no branch, so clicking
        /// here does nothing there.
        /// </summary>
        private void OnClickHelp(GameObject go)
        {
            if (e_currTrialType == E_NewTrialType.Mounts)
            {
                CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.MountsTrialCount);
            }
            else if (e_currTrialType == E_NewTrialType.Pet)
            {
                CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.PetTrialCount);
            }
            else if (e_currTrialType == E_NewTrialType.BingYong)
            {
                CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.NewBingYongTrialCount);
            }
        }

        /// <summary>
        /// true shows the Exp panel and hides the list container and pass description; false does
        /// the reverse. Each target is skipped when its reference is null.
        /// </summary>
        private void MountsPetOrExpTrial(bool m_ShowOrHide)
        {
            if (uiNewExpTrialInfoPanel != null)
            {
                CTools.SetActive(uiNewExpTrialInfoPanel.gameObject, m_ShowOrHide);
            }

            if (uiPetOrMountsTrial != null)
            {
                CTools.SetActive(uiPetOrMountsTrial, !m_ShowOrHide);
            }
           

            if (uiPassDes != null)
            {
                CTools.SetActive(uiPassDes.gameObject, !m_ShowOrHide);
                // The description text is set on every call, whether it is being shown or hidden.
                uiPassDes.text = CTools.GetTextByStrID(90174817);
            }
        }

        /// <summary>
        /// Handler for the logic's count-refresh event; nType is cast straight to E_NewTrialType,
        /// and the Exp type has no count label, so it returns at once.
        /// </summary>
        private void RefreshCurrTrailCount(int nType)
        {
            NewTrialInfo info;
            E_NewTrialType trialType = (E_NewTrialType)nType;
            if (trialType == E_NewTrialType.Exp)
            {
                return;
            }
            // The label only changes when the logic already holds info for this type.
            if (m_logic.MoudlePlay.NewTrialLogic.newTrialInfos.TryGetValue(trialType, out info))
            {
                VipPrivilegeData vipPrivilegeData = CTools.GetVipPrivilege();
                int nVipNum = 0;
                if (vipPrivilegeData != null)
                {
                    // Any type other than Mounts or Pet takes the soldier_number bonus; without
                    // VIP data the bonus stays 0.
                    nVipNum = trialType == E_NewTrialType.Mounts ? vipPrivilegeData.mount_number : (trialType == E_NewTrialType.Pet ? vipPrivilegeData.pet_number : vipPrivilegeData.soldier_number);
                }
                // Setup rows: Mounts uses 10510000, Pet 10520000, and every other type reaching
                // here 10530000.
                int SetUpID = trialType == E_NewTrialType.Mounts ? 10510000 : (trialType == E_NewTrialType.Pet ? 10520000 : 10530000);

                if (uiBuyCountLabel != null)
                {
                    NewTrialSetUpData setUpData;
                    if (AData<NewTrialSetUpData>.Dict.TryGetValue(SetUpID, out setUpData))
                    {
                        // Example: fight_time 3 with a VIP bonus of 2 gives a maximum of 5, shown
                        // beside nTodayLeft.
                        int nMaxCount = setUpData.fight_time + nVipNum;
                        uiBuyCountLabel.text = CTools.GetTextByStrID(90174816, info.nTodayLeft, nMaxCount);
                    }
                }
            }
        }

        /// <summary> 刷新宝箱状态显示  红点 </summary>
        private void RefreshBoxReward()
        {
            // Refresh(false) redraws the existing cells so their reward boxes update; the red
            // points are refreshed only when the list control exists.
            if (uiTrialListList != null)
            {
                uiTrialListList.Refresh(false);
                ShowRedPoint();
            }
        }       

        /// <summary>
        /// Rebuilds the count label and the list for a non-Exp type; Exp and any other value return
        /// before the list is touched, so the previous entries stay.
        /// </summary>
        private void MountsOrPetListControl(E_NewTrialType type)
        {
            // The info is only read for nTodayLeft when the label exists and the setup row is
            // found.
            NewTrialInfo info = m_logic.MoudlePlay.NewTrialLogic.GetCurrTrialTypeInfo(type);
            int SetUpID;
            if (type == E_NewTrialType.Mounts)
            {
                SetUpID = 10510000;
            }
            else if (type == E_NewTrialType.Pet)
            {
                SetUpID = 10520000 ;
            }
            else if (type == E_NewTrialType.BingYong)
            {
                SetUpID = 10530000;
            }
            else 
            {
                return;
            }
            if (uiBuyCountLabel != null)
            {
                VipPrivilegeData vipPrivilegeData = CTools.GetVipPrivilege();
                int nVipNum = 0;
                if (vipPrivilegeData != null)
                {
                    // Same bonus rule as RefreshCurrTrailCount: Mounts uses mount_number, Pet
                    // pet_number, and BingYong soldier_number.
                    nVipNum = type == E_NewTrialType.Mounts ? vipPrivilegeData.mount_number : (type == E_NewTrialType.Pet ? vipPrivilegeData.pet_number : vipPrivilegeData.soldier_number);

                }
                NewTrialSetUpData setUpData;
                if (AData<NewTrialSetUpData>.Dict.TryGetValue(SetUpID, out setUpData))
                {
                    int nMaxCount = setUpData.fight_time + nVipNum;
                    // Uses the same setup-row plus VIP-bonus rule as RefreshCurrTrailCount, so
                    // both paths show the same maximum.
                    uiBuyCountLabel.text = CTools.GetTextByStrID(90174816, info.nTodayLeft, nMaxCount);

                }
            }
            // Filters the logic's full entry list down to the requested type, keeping the original
            // order; a null list leaves the view empty.
            List<NewPetOrMountsTrialInfos> datalist = m_logic.GetNewPetTrialData();
            ltPetOrMountsTrialInfos.Clear();

            if (datalist != null)
            {
                for (int i = 0; i < datalist.Count; i++)
                {
                    if (datalist[i].e_newTrialType == type)
                    {
                        ltPetOrMountsTrialInfos.Add(datalist[i]);
                    }
                }
            }

            if (uiTrialListList != null)
            {
                // Sizes the list to the filtered count; the cells are then produced by
                // SetUpTrialItemObj.
                uiTrialListList.RefreshCellCount(ltPetOrMountsTrialInfos.Count, true, true);
            }


        }

        /// <summary>
        /// Callback given to each cell; sends the type, the entry's table id and a mode value to
        /// the logic.
        /// </summary>
        private void OnClickFight(NewPetOrMountsTrialInfos info)
        {
            if (info != null)
            {
                // Each type reads its id from its own data object: NewMountsTrialDatas,
                // NewPetTrialDatas or NewBingYongTrialDatas.
                if (info.e_newTrialType == E_NewTrialType.Mounts)
                {
                    // A Done entry, or a Start entry with nStartCount of 3, sends mode 1; a Start
                    // entry with any other count sends 2; entries in other states send nothing.
                    if (info.e_CurTrialState == E_CurTrialState.Done)
                    {
                        m_logic.OnClickStartFight((int)info.e_newTrialType, info.NewMountsTrialDatas.iId, 1);
                    }
                    else if (info.e_CurTrialState == E_CurTrialState.Start)
                    {
                        if (info.nStartCount == 3)
                        {
                            m_logic.OnClickStartFight((int)info.e_newTrialType, info.NewMountsTrialDatas.iId, 1);
                        }
                        else
                        {
                            m_logic.OnClickStartFight((int)info.e_newTrialType, info.NewMountsTrialDatas.iId, 2);
                        }
                    }
                }
                else if (info.e_newTrialType == E_NewTrialType.Pet)
                {
                    if (info.e_CurTrialState == E_CurTrialState.Done)
                    {
                        m_logic.OnClickStartFight((int)info.e_newTrialType, info.NewPetTrialDatas.iId, 1);
                    }
                    else if (info.e_CurTrialState == E_CurTrialState.Start)
                    {
                        if (info.nStartCount == 3)
                        {
                            m_logic.OnClickStartFight((int)info.e_newTrialType, info.NewPetTrialDatas.iId, 1);
                        }
                        else
                        {
                            m_logic.OnClickStartFight((int)info.e_newTrialType, info.NewPetTrialDatas.iId, 2);
                        }
                    }
                }
                else if (info.e_newTrialType == E_NewTrialType.BingYong)
                {
                    if (info.e_CurTrialState == E_CurTrialState.Done)
                    {
                        m_logic.OnClickStartFight((int)info.e_newTrialType, info.NewBingYongTrialDatas.iId, 1);
                    }
                    else if (info.e_CurTrialState == E_CurTrialState.Start)
                    {
                        if (info.nStartCount == 3)
                        {
                            m_logic.OnClickStartFight((int)info.e_newTrialType, info.NewBingYongTrialDatas.iId, 1);
                        }
                        else
                        {
                            m_logic.OnClickStartFight((int)info.e_newTrialType, info.NewBingYongTrialDatas.iId, 2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the rule explanation, the same one for every tab.
        /// </summary>
        private void OnClickRuleHelp(GameObject go)
        {
            m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.NewMountPetTrialRule);
        }

        /// <summary> 显示红点 </summary>
        private void ShowRedPoint()
        {
            // 座驾进阶
            CTools.SetActive(uiMountsTrialRedPoint, m_logic.MoudlePlay.NewTrialLogic.ShowRedPoint(E_NewTrialType.Mounts));
            // 鬼宠修炼
            CTools.SetActive(uiPetTrialRedPoint, m_logic.MoudlePlay.NewTrialLogic.ShowRedPoint(E_NewTrialType.Pet));
            // 金甲兵俑
            CTools.SetActive(uiBingYongTrialRedPoint, m_logic.MoudlePlay.NewTrialLogic.ShowRedPoint(E_NewTrialType.BingYong));
        }

        // 金甲试炼是否开放
        private void SetBingYongButtonState()
        {
            // When the function is not open, the BingYong toggle is hidden so that tab cannot be
            // picked by clicking.
            bool bolState = CGameMaster.Instance.MoudlePlay.IsOpenFunction(E_UIForType.new_bingyong_trial);
            ToolsForUI.FastSetActive(uiBingYongTrialToggle, bolState);
        }

        private void ShowCurToggle()
        {
            // OpenType is one higher than the enum value; a result matching none of the four tabs
            // falls back to the Exp tab. ShowCurToggle does not check whether the BingYong
            // function is open before selecting that tab.
            e_currTrialType = (E_NewTrialType)(m_logic.OpenType - 1);
            if (e_currTrialType == E_NewTrialType.Exp)
            {
                OnClickExpTrialToggle(null);
            }
            else if (e_currTrialType == E_NewTrialType.Mounts)
            {
                OnClickMountsTrialToggle(null);
            }
            else if (e_currTrialType == E_NewTrialType.Pet)
            {
                OnClickPetTrialToggle(null);
            }
            else if (e_currTrialType == E_NewTrialType.BingYong)
            {
                OnClickBingYongTrialToggle(null);
            }
            else
            {
                OnClickExpTrialToggle(null);
            }
        }
        #endregion



    }
}
