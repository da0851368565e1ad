/*
 * Drives the pet war-soul bag window: it shows the bag's souls filtered by type, keeps one
 * selected soul, and fills a right-hand panel with that soul's level effects, upgrade materials
 * and action buttons. Init subscribes to the logic's open-bag and soul-level-up events, and
 * ShowFinished wires the click handlers. Each refresh follows one path: RefreshUi fetches the
 * filtered list, RefreshRightSoulInfo picks the selection and button state, and InitSoulList
 * rebuilds the scrolling cells, which read that selection. Button clicks send inlay, unload,
 * upgrade or recycle requests through the logic object, and Release undoes the event subscriptions
 * and frees all created panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Designer half of the window. The paired UiPetWarSoulBackPackLogic supplies the data, the
    /// entry context (which slot or bag item opened the window) and the requests; this class holds
    /// only the view state and the current selection.
    /// </summary>
    public class UiPetWarSoulBackPackDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Shown when the filtered list has at least one soul; RefreshRightSoulInfo toggles it
        /// against the empty-state root below.
        /// </summary>
        [SerializeField, Tooltip("有战魂根节点")]
        private GameObject m_uiHavePetSoulRoot = null;
        [SerializeField, Tooltip("没有战魂根节点")]
        private GameObject m_uiNoPetSoulRoot = null;
        /// <summary>
        /// The three filter toggles map one-to-one to E_PetSoulBackPackType.AllType, Global and
        /// Skill in RefreshUi.
        /// </summary>
        [Header("Toggle")]
        [SerializeField, Tooltip("总览按钮")]
        private UIToggle m_uiBtnAllType = null;
        [SerializeField, Tooltip("全局按钮")]
        private UIToggle m_uiBtnGlobalType = null;
        [SerializeField, Tooltip("技能按钮")]
        private UIToggle m_uiBtnSkillType = null;
        [SerializeField, Tooltip("战魂列表ScrollView")]
        private UIScrollView m_uiScrollView = null;
        /// <summary>
        /// Recycling list control whose cells are created or reused through SetUpObj; it is handed
        /// m_uiScrollView in InitSoulList before any cells are counted.
        /// </summary>
        [SerializeField, Tooltip("战魂无限列表")]
        private RENLABEXListControl m_uiSoulList = null;
        [SerializeField, Tooltip("目标鬼宠名字")]
        private UILabel m_uiTargetPetName = null;
        [SerializeField, Tooltip("当前等级效果描述")]
        private UILabel m_uiCurLevelDesc = null;
        [SerializeField, Tooltip("下一级效果描述")]
        private UILabel m_uiNextLevelDesc = null;
        /// <summary>
        /// Parent for the upgrade-material panels built by AddUpgradeNeedGoods; repositioned after
        /// each rebuild.
        /// </summary>
        [SerializeField, Tooltip("升级需求道具列表")]
        private UITable m_uiUpgradeNeedItemTable = null;
        /// <summary>
        /// Holds the four action buttons, so it must be repositioned after their visibility changes
        /// to close the gaps left by hidden buttons.
        /// </summary>
        [SerializeField, Tooltip("按钮列表")]
        private UITable m_uiBtnTable = null;
        [SerializeField, Tooltip("升级按钮")]
        private UIButton m_uiBtnUpgrade = null;
        [SerializeField, Tooltip("镶嵌按钮")]
        private UIButton m_uiBtnXiangQian = null;
        [SerializeField, Tooltip("卸下按钮")]
        private UIButton m_uiBtnXieXia = null;
        [SerializeField, Tooltip("回收按钮")]
        private UIButton m_uiBtnReversion = null;

        /// <summary>
        /// Material panels currently under m_uiUpgradeNeedItemTable; always cleared through
        /// ToolsForUI.ClearPanelList before a rebuild and on Release.
        /// </summary>
        private List<UiCommonSmallItemPanel> ltLevelUpConsumeItemPanel = new List<UiCommonSmallItemPanel>();//升级消耗物品

        private UiPetWarSoulBackPackLogic m_aUiLogic = null;
        /// <summary>
        /// First cell index of the row the selection is in, as computed in InitSoulList; it is
        /// reset to 0 on Release.
        /// </summary>
        private int m_curStlectRowIndex = 0;
        /// <summary>
        /// The selected soul. SetUpObj, the button handlers and the description methods read it
        /// without a null check, so a selection must exist before the list is built or a button can
        /// act.
        /// </summary>
        public CPetSoulSpriteBagInfo m_aSelectSoulSpriteInfo = null;//当前选中的战魂精灵信息
        /// <summary>
        /// Souls matching the active filter, replaced on every RefreshUi; list cell indexes point
        /// into it.
        /// </summary>
        private List<CPetSoulSpriteBagInfo> arrBackPackSpriteInfoList = null;
        /// <summary>
        /// Button state last applied by SetBtnOpenStatus. PetSoulLevelUp reuses it to redraw the
        /// materials without recomputing the state; Release resets it to None.
        /// </summary>
        private E_OpenFunctionBtnType m_curSelectBtnType = E_OpenFunctionBtnType.BagSoulItem;//当前按钮状态
        /// <summary>
        /// Subscribes before base.Init runs. Release removes the same two handlers, so the pair
        /// must stay in step or the window keeps receiving events after it closes.
        /// </summary>
        public override void Init()
        {
            m_aUiLogic = UiLogic as UiPetWarSoulBackPackLogic;
            if (m_aUiLogic != null)
            {
                m_aUiLogic.EventOpenBackPackUi += RefreshUi;
                m_aUiLogic.MoudlePlay.PetLogic.EventPetSoulLevelUp += PetSoulLevelUp;
            }
            base.Init();
        }

        /// <summary>
        /// Handles a soul's level change in two places. First it finds the first visible cell whose
        /// soul id matches, writes the new level, redraws the cell and plays its effect. Then, if
        /// the selected soul has that id, it updates the selection's level and redraws the effect
        /// texts and materials. Cells that are not currently in LtUsed are not touched here.
        /// </summary>
        private void PetSoulLevelUp(int soulId, int soulLevel)
        {
            UiPetWarSoulBackPackItemPanel aSoulItem = null;
            for (int i = 0; i < m_uiSoulList.LtUsed.Count; i++)
            {
                if (m_uiSoulList.LtUsed[i] != null)
                {
                    aSoulItem = m_uiSoulList.LtUsed[i].GetComponent<UiPetWarSoulBackPackItemPanel>();
                    if (aSoulItem != null && aSoulItem.m_aSoulSpriteInfo != null && aSoulItem.m_aSoulSpriteInfo.soulSpriteId == soulId)
                    {
                        aSoulItem.m_aSoulSpriteInfo.soulLevel = soulLevel;
                        aSoulItem.UpdateParam();
                        aSoulItem.SetPlayLevelUpEffect();
                        break;
                    }
                }
            }
            // The selection is checked separately because it may be scrolled out of view, in which
            // case the loop above found no cell.
            if (m_aSelectSoulSpriteInfo != null && m_aSelectSoulSpriteInfo.soulSpriteId == soulId)
            {
                m_aSelectSoulSpriteInfo.soulLevel = soulLevel;
                RefreshSoulDesc();
                RefreshAddUpgradeNeedGoods(m_curSelectBtnType);
            }
        }

        /// <summary>
        /// The click handlers are wired only when the logic cast in Init succeeded.
        /// </summary>
        public override void ShowFinished()
        {
            if (m_aUiLogic != null)
            {
                InitUi();
            }
            base.ShowFinished();
        }

        /// <summary>
        /// Uses assignment, not +=, on UIEventListener.onClick, so calling this again replaces each
        /// handler instead of stacking duplicates.
        /// </summary>
        void InitUi()
        {
            if (m_uiBtnAllType != null)
            {
                UIEventListener.Get(m_uiBtnAllType.gameObject).onClick = OnClickAllType;
            }

            if (m_uiBtnGlobalType != null)
            {
                UIEventListener.Get(m_uiBtnGlobalType.gameObject).onClick = OnClickGlobalType;
            }

            if (m_uiBtnSkillType != null)
            {
                UIEventListener.Get(m_uiBtnSkillType.gameObject).onClick = OnClickSkillType;
            }

            if (m_uiBtnXiangQian != null)
            {
                UIEventListener.Get(m_uiBtnXiangQian.gameObject).onClick = OnClickXiangQian;
            }
            if (m_uiBtnUpgrade != null)
            {
                UIEventListener.Get(m_uiBtnUpgrade.gameObject).onClick = OnClickUpgrade;
            }
            if (m_uiBtnXieXia != null)
            {
                UIEventListener.Get(m_uiBtnXieXia.gameObject).onClick = OnClickXieXia;
            }
            if (m_uiBtnReversion != null)
            {
                UIEventListener.Get(m_uiBtnReversion.gameObject).onClick = OnClickmReversion;
            }
        }

        //全部类型按钮点击响应
        void OnClickAllType(GameObject go)
        {
            // Passing true makes RefreshRightSoulInfo select the first soul of the new filter
            // rather than choose one from the entry context.
            RefreshUi(E_PetSoulBackPackType.AllType, true);
        }

        //全局类型按钮点击响应
        void OnClickGlobalType(GameObject go)
        {
            RefreshUi(E_PetSoulBackPackType.Global, true);
        }

        //技能类型按钮点击响应
        void OnClickSkillType(GameObject go)
        {
            RefreshUi(E_PetSoulBackPackType.Skill, true);
        }

        //镶嵌操作点击响应
        private void OnClickXiangQian(GameObject go)
        {
            // Builds the request from the slot that opened the window (its target pet and slot
            // index) together with the soul chosen in the bag. The operation code is what
            // separates this request from the unload request below.
            if (m_aUiLogic != null && m_aUiLogic.CurEnterSelectSoulInfo != null)
            {
                CPetSoulXQXXInfo soulInfo = new CPetSoulXQXXInfo();
                soulInfo.targetPetId = m_aUiLogic.CurEnterSelectSoulInfo.targetPetId;
                soulInfo.soulSpriteId = m_aSelectSoulSpriteInfo.soulSpriteId;
                soulInfo.soulPosIndex = m_aUiLogic.CurEnterSelectSoulInfo.soulPosIndex;
                m_aUiLogic.SendRequestPetSoulXiangQian((int)E_XiangQianXieXiaOperate.XiangQian, soulInfo);
            }
        }

        //升级操作点击响应
        private void OnClickUpgrade(GameObject go)
        {
            if (m_aUiLogic != null && m_aSelectSoulSpriteInfo != null)
            {
                // Example: with a max level of 10, a soul at level 9 may request an upgrade and a
                // soul at level 10 gets the max-level notice. The request carries only the soul
                // id; the new level arrives later through PetSoulLevelUp.
                if (m_aSelectSoulSpriteInfo.soulLevel < m_aSelectSoulSpriteInfo.PetSoulTempLate.nSoulMaxLevel)
                {
                    if (CheckLevelUpNeedGood())
                    {
                        int nSpiritId = m_aSelectSoulSpriteInfo.soulSpriteId;
                        m_aUiLogic.SendRequestPetSoulLevelUpView(nSpiritId);
                    }
                    else
                    {
                        // Shown when the owned materials do not reach the requirement checked by
                        // CheckLevelUpNeedGood.
                        m_aUiLogic.MoudlePlay.ShowNotice((int)E_Language.OutText_2623);
                    }
                }
                else
                {
                    //战魂已达到最高等级
                    m_aUiLogic.MoudlePlay.ShowNotice((int)E_Language.OutText_2622);
                }
            }
        }

        //检查升级需要的已绑定道具+未绑定道具>=升级需求值
        private bool CheckLevelUpNeedGood()
        {
            // Reads the requirement rows for the next level, then adds up the owned count of each
            // row's item, counting bound and unbound alike. After each addition the running total
            // is compared with the first row's nValue. Example: rows A (need 5) and B; owning 3 A
            // gives 3 < 5, then 4 B brings the total to 7 >= 5, so the method returns true. It
            // returns false if the rows run out first, including when there are no rows.
            List<IdAndIntValue> ltLevelUpNeed = PetSoulUpgradeData.GetNextLevelAllPowerfulNeed(m_aSelectSoulSpriteInfo.soulSpriteId, m_aSelectSoulSpriteInfo.soulLevel + 1);
            int count = 0;
            for (int i = 0; i < ltLevelUpNeed.Count; i++)
            {
                count += CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(ltLevelUpNeed[i].nID, true);
                if (count >= ltLevelUpNeed[0].nValue)
                {
                    return true;
                }
            }
            return false;
        }

        //卸下按钮点击响应
        private void OnClickXieXia(GameObject go)
        {
            if (m_aUiLogic != null && m_aUiLogic.CurEnterSelectSoulInfo != null)
            {
                CPetSoulXQXXInfo soulInfo = new CPetSoulXQXXInfo();
                soulInfo.targetPetId = m_aUiLogic.CurEnterSelectSoulInfo.targetPetId;
                soulInfo.soulSpriteId = m_aSelectSoulSpriteInfo.soulSpriteId;
                soulInfo.soulPosIndex = m_aUiLogic.CurEnterSelectSoulInfo.soulPosIndex;
                m_aUiLogic.SendRequestPetSoulXiangQian((int)E_XiangQianXieXiaOperate.XieXia, soulInfo);
            }
        }

        //回收操作点击响应
        private void OnClickmReversion(GameObject go)
        {
            // Recycling is allowed only when the soul template's nIsResolve equals E_STATE.YES;
            // otherwise the cannot-recycle notice is shown.
            if (m_aUiLogic != null && m_aSelectSoulSpriteInfo != null && m_aSelectSoulSpriteInfo.PetSoulTempLate != null)
            {
                if (m_aSelectSoulSpriteInfo.PetSoulTempLate.nIsResolve == (int)E_STATE.YES)
                {
                    int nSpiritId = m_aSelectSoulSpriteInfo.soulSpriteId;
                    m_aUiLogic.SendRequestPetSoulBackView(nSpiritId);
                }
                else
                {
                    //战魂无法分解
                    m_aUiLogic.MoudlePlay.ShowNotice((int)E_Language.OutText_2621);
                }
            }
        }

        /// <summary>
        /// 全局刷新
        /// </summary>
        private void RefreshUi(E_PetSoulBackPackType fgType = E_PetSoulBackPackType.AllType, bool manuallyOnClick = false)
        {
            // Used both as the handler for the logic's open-bag event and by the filter toggles.
            // It stores the filter on the logic, then sets the matching toggle on. The order that
            // follows matters: the list must be fetched before the selection is picked, and the
            // selection must be picked before InitSoulList, because cell setup and scrolling read
            // it.
            m_aUiLogic.CurSelectSoulBackPackType = fgType;
            switch (fgType)
            {
                case E_PetSoulBackPackType.AllType:
                    if (m_uiBtnAllType != null)
                    {
                        m_uiBtnAllType.Set(true);
                    }
                    break;
                case E_PetSoulBackPackType.Global:
                    if (m_uiBtnGlobalType != null)
                    {
                        m_uiBtnGlobalType.Set(true);
                    }
                    break;
                case E_PetSoulBackPackType.Skill:
                    if (m_uiBtnSkillType != null)
                    {
                        m_uiBtnSkillType.Set(true);
                    }
                    break;
            }

            arrBackPackSpriteInfoList = m_aUiLogic.GetPetSoulBackPackSpriteListByType(fgType);
            RefreshRightSoulInfo(manuallyOnClick);
            InitSoulList();
        }

        /// <summary>
        /// Points the list control at the scroll view and cell factory, then sets the cell count;
        /// the two flags passed are the negation of bRefresh. It then scrolls to the start of the
        /// selection's group of three. Example: selection at index 7 gives 7 / 3f = 2.33, floored
        /// to 2, times 3 = 6.
        /// </summary>
        public void InitSoulList(bool bRefresh = false)
        {
            if (m_uiSoulList != null)
            {
                m_uiSoulList.m_uiScrollView = m_uiScrollView;
                m_uiSoulList.EventSetupObj = SetUpObj;
                m_uiSoulList.RefreshCellCount(arrBackPackSpriteInfoList.Count, !bRefresh, !bRefresh);
                m_curStlectRowIndex = arrBackPackSpriteInfoList.IndexOf(m_aSelectSoulSpriteInfo);
                m_curStlectRowIndex = (int)(Mathf.Floor(m_curStlectRowIndex / 3f)) * 3;
                m_uiSoulList.GotoIndex(m_curStlectRowIndex);
            }
        }

        /// <summary>
        /// Cell factory for the list control. It reuses a queued cell when one exists and otherwise
        /// loads the item prefab under the list. A cell without UiPetWarSoulBackPackItemPanel is
        /// removed and null is returned. The cell matching the selected soul id is marked as
        /// selected. Any exception in this process is logged with the index and list size, and the
        /// partly set-up cell is still returned.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject item = null;
            try
            {
                if (m_uiSoulList.CellQueue.Count > 0)
                {
                    item = m_uiSoulList.CellQueue.Dequeue();
                }
                else
                {
                    item = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/GhostBagWindow_Model.prefab", m_uiSoulList.transform);
                }
                if (item == null)
                {
                    return null;
                }
                UiPetWarSoulBackPackItemPanel soulItem = item.GetComponent<UiPetWarSoulBackPackItemPanel>();
                if (soulItem == null)
                {
                    UiLogic.RemovePanel(item);
                    return null;
                }
                soulItem.UiLogic = UiLogic;
                soulItem.Init();
                soulItem.SetUp(arrBackPackSpriteInfoList[nIndex], OnClickBagSoulItem, true);
                // The match is by soul id, not by reference, so the highlight survives a new list
                // fetched with fresh info objects.
                if (arrBackPackSpriteInfoList[nIndex].soulSpriteId == m_aSelectSoulSpriteInfo.soulSpriteId)
                {
                    soulItem.SetUpSelectItemShow();
                }
                // The cell is placed at the local origin; its final position appears to be left to
                // the list control.
                soulItem.transform.localPosition = Vector3.zero;

            }
            catch (Exception)
            {
                UnityEngine.Debug.LogError("  nIndex: " + nIndex + "  arrFieldGuideSpriteInfoList.count:" + arrBackPackSpriteInfoList.Count);
            }
            return item;
        }

        /// <summary>
        /// 背包战魂点击响应
        /// </summary>
        /// <param name="selectSoulSpriteBagInfo"></param>
        void OnClickBagSoulItem(CPetSoulSpriteBagInfo selectSoulSpriteBagInfo)
        {
            // Ignores a null pick and a re-click on the already selected soul, so the panel is not
            // redrawn for no change.
            if (selectSoulSpriteBagInfo == null || (selectSoulSpriteBagInfo != null && selectSoulSpriteBagInfo.soulSpriteId == m_aSelectSoulSpriteInfo.soulSpriteId))
            {
                return;
            }

            m_aSelectSoulSpriteInfo = selectSoulSpriteBagInfo;
            if (arrBackPackSpriteInfoList != null && arrBackPackSpriteInfoList.Count > 0)
            {
                // Chooses buttons from how the window was opened. When it was opened from an
                // occupied fighting slot, only the soul that is in that slot gets the unload
                // state; any other soul is offered for wearing (BagSoulWaitWearItem).
                switch (m_aUiLogic.OpenFunctionBtnType)
                {
                    case E_OpenFunctionBtnType.BagSoulItem:
                        SetBtnOpenStatus(E_OpenFunctionBtnType.BagSoulItem);
                        break;
                    case E_OpenFunctionBtnType.FightingSoulPosItem:
                        if (m_aUiLogic.CurEnterSelectSoulInfo != null && m_aUiLogic.CurEnterSelectSoulInfo.soulSpriteId == selectSoulSpriteBagInfo.soulSpriteId)
                        {
                            SetBtnOpenStatus(E_OpenFunctionBtnType.FightingSoulPosItem);
                        }
                        else
                        {
                            SetBtnOpenStatus(E_OpenFunctionBtnType.BagSoulWaitWearItem);
                        }
                        break;
                    case E_OpenFunctionBtnType.FightingSoulPosEmptyItem:
                        SetBtnOpenStatus(E_OpenFunctionBtnType.FightingSoulPosEmptyItem);
                        break;
                }
            }
        }

        //刷新右面战魂信息
        private void RefreshRightSoulInfo(bool manuallyOnClick = false)
        {
            // With an empty filtered list, only the empty-state root is shown and the method
            // returns early. The old selection and button state stay as they were, and nothing
            // below runs.
            if (arrBackPackSpriteInfoList == null || arrBackPackSpriteInfoList.Count <= 0)
            {
                CommonDesigner.SetObjectVisable(m_uiHavePetSoulRoot, false);
                CommonDesigner.SetObjectVisable(m_uiNoPetSoulRoot, true);
                return;
            }

            CommonDesigner.SetObjectVisable(m_uiHavePetSoulRoot, true);
            CommonDesigner.SetObjectVisable(m_uiNoPetSoulRoot, false);

            // A toggle click always selects the first soul and then maps the open type to a button
            // state, using the same rules as OnClickBagSoulItem.
            if (manuallyOnClick)
            {
                m_aSelectSoulSpriteInfo = arrBackPackSpriteInfoList[0];
                switch (m_aUiLogic.OpenFunctionBtnType)
                {
                    case E_OpenFunctionBtnType.BagSoulItem:
                        SetBtnOpenStatus(E_OpenFunctionBtnType.BagSoulItem);
                        break;
                    case E_OpenFunctionBtnType.FightingSoulPosItem:
                        if (m_aUiLogic.CurEnterSelectSoulInfo != null && m_aUiLogic.CurEnterSelectSoulInfo.soulSpriteId == m_aSelectSoulSpriteInfo.soulSpriteId)
                        {
                            SetBtnOpenStatus(E_OpenFunctionBtnType.FightingSoulPosItem);
                        }
                        else
                        {
                            SetBtnOpenStatus(E_OpenFunctionBtnType.BagSoulWaitWearItem);
                        }
                        break;
                    case E_OpenFunctionBtnType.FightingSoulPosEmptyItem:
                        SetBtnOpenStatus(E_OpenFunctionBtnType.FightingSoulPosEmptyItem);
                        break;
                }
            }
            else
            {
                // Without a click, the selection follows the entry context. From the bag it is the
                // first soul. From an occupied slot it is the soul whose id matches that slot; if
                // none matches, the previous selection is kept. From an empty slot it is the first
                // soul with targetPetId 0, or the first soul if every one has a target pet.
                switch (m_aUiLogic.OpenFunctionBtnType)
                {
                    case E_OpenFunctionBtnType.BagSoulItem:
                        m_aSelectSoulSpriteInfo = arrBackPackSpriteInfoList[0];
                        break;
                    case E_OpenFunctionBtnType.FightingSoulPosItem:
                        for (int i = 0; i < arrBackPackSpriteInfoList.Count; i++)
                        {
                            if (arrBackPackSpriteInfoList[i].soulSpriteId == m_aUiLogic.CurEnterSelectSoulInfo.soulSpriteId)
                            {
                                m_aSelectSoulSpriteInfo = arrBackPackSpriteInfoList[i];
                                break;
                            }
                        }
                        break;
                    case E_OpenFunctionBtnType.FightingSoulPosEmptyItem:
                        bool isBreak = false;
                        for (int i = 0; i < arrBackPackSpriteInfoList.Count; i++)
                        {
                            if (arrBackPackSpriteInfoList[i].targetPetId == 0)
                            {
                                isBreak = true;
                                m_aSelectSoulSpriteInfo = arrBackPackSpriteInfoList[i];
                                break;
                            }
                        }
                        if (!isBreak)
                        {
                            m_aSelectSoulSpriteInfo = arrBackPackSpriteInfoList[0];
                        }
                        break;
                }
                // This path applies the open type itself, so BagSoulWaitWearItem is never chosen
                // here.
                SetBtnOpenStatus(m_aUiLogic.OpenFunctionBtnType);
            }
        }

        /// <summary>
        /// 设置按钮的开启状态
        /// </summary>
        private void SetBtnOpenStatus(E_OpenFunctionBtnType eType)
        {
            // Stored first so later refreshes (PetSoulLevelUp) reuse the same state. Visibility
            // per state: None hides all four buttons; BagSoulItem shows upgrade and recycle;
            // FightingSoulPosItem shows upgrade, unload and recycle; FightingSoulPosEmptyItem
            // shows inlay and recycle; BagSoulWaitWearItem shows upgrade, inlay and recycle. Every
            // visible state then redraws the descriptions, the target pet name and the materials.
            m_curSelectBtnType = eType;
            switch (eType)
            {
                case E_OpenFunctionBtnType.None:
                    CommonDesigner.SetObjectVisable(m_uiBtnUpgrade, false);
                    CommonDesigner.SetObjectVisable(m_uiBtnXiangQian, false);
                    CommonDesigner.SetObjectVisable(m_uiBtnXieXia, false);
                    CommonDesigner.SetObjectVisable(m_uiBtnReversion, false);
                    m_uiBtnTable.Reposition();
                    break;
                case E_OpenFunctionBtnType.BagSoulItem:
                    CommonDesigner.SetObjectVisable(m_uiBtnUpgrade, true);
                    CommonDesigner.SetObjectVisable(m_uiBtnXiangQian, false);
                    CommonDesigner.SetObjectVisable(m_uiBtnXieXia, false);
                    CommonDesigner.SetObjectVisable(m_uiBtnReversion, true);
                    m_uiBtnTable.Reposition();
                    break;
                case E_OpenFunctionBtnType.FightingSoulPosItem:
                    CommonDesigner.SetObjectVisable(m_uiBtnUpgrade, true);
                    CommonDesigner.SetObjectVisable(m_uiBtnXiangQian, false);
                    CommonDesigner.SetObjectVisable(m_uiBtnXieXia, true);
                    CommonDesigner.SetObjectVisable(m_uiBtnReversion, true);
                    m_uiBtnTable.Reposition();
                    break;
                case E_OpenFunctionBtnType.FightingSoulPosEmptyItem:
                    CommonDesigner.SetObjectVisable(m_uiBtnUpgrade, false);
                    CommonDesigner.SetObjectVisable(m_uiBtnXiangQian, true);
                    CommonDesigner.SetObjectVisable(m_uiBtnXieXia, false);
                    CommonDesigner.SetObjectVisable(m_uiBtnReversion, true);
                    m_uiBtnTable.Reposition();
                    break;
                case E_OpenFunctionBtnType.BagSoulWaitWearItem:
                    CommonDesigner.SetObjectVisable(m_uiBtnUpgrade, true);
                    CommonDesigner.SetObjectVisable(m_uiBtnXiangQian, true);
                    CommonDesigner.SetObjectVisable(m_uiBtnXieXia, false);
                    CommonDesigner.SetObjectVisable(m_uiBtnReversion, true);
                    m_uiBtnTable.Reposition();
                    break;
            }
            RefreshSoulDesc();
            RefreshTragetPetName();
            RefreshAddUpgradeNeedGoods(eType);
        }

        /// <summary>
        /// 刷新当前和预期效果描述
        /// </summary>
        private void RefreshSoulDesc()
        {
            // The current-level text is always filled. The next-level text is filled only when
            // soulLevel + 1 <= nSoulMaxLevel; otherwise it shows the max-level text. Example: with
            // a max of 10, level 9 shows the level 10 effect, and level 10 shows the max-level
            // text.
            SetDescByLevel(m_aSelectSoulSpriteInfo.soulLevel, m_uiCurLevelDesc);
            if (m_aSelectSoulSpriteInfo.soulLevel + 1 <= m_aSelectSoulSpriteInfo.PetSoulTempLate.nSoulMaxLevel)
            {
                SetDescByLevel(m_aSelectSoulSpriteInfo.soulLevel + 1, m_uiNextLevelDesc);
            }
            else
            {
                m_uiNextLevelDesc.text = CTools.GetTextByStrID((int)E_Language.OutText_2622);//战魂已达到最高等级
            }
        }

        /// <summary>
        /// 刷新目标鬼宠名字
        /// </summary>
        private void RefreshTragetPetName()
        {
            // The name comes from the entry slot's targetPetId, coloured by quality. When the slot
            // info exists but that id is not in PetInfoData.Dict, the label keeps its previous
            // text and visibility.
            if (m_aUiLogic != null && m_aUiLogic.CurEnterSelectSoulInfo != null)
            {
                PetInfoData pbPetTempLate = null;
                if (PetInfoData.Dict.TryGetValue(m_aUiLogic.CurEnterSelectSoulInfo.targetPetId, out pbPetTempLate))
                {
                    CommonDesigner.SetObjectVisable(m_uiTargetPetName, true);
                    SetLabelText(m_uiTargetPetName, TxtData.GetItemNameFormatedByQuality(pbPetTempLate.nPetQuality, CTools.GetTextByStrID(pbPetTempLate.nPetName)));
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiTargetPetName, false);
            }
        }

        /// <summary>
        /// 添加升级需求道具或关闭升级需求道具列表
        /// </summary>
        private void RefreshAddUpgradeNeedGoods(E_OpenFunctionBtnType eType)
        {
            // Materials are listed only for the three states that show the upgrade button, and
            // only below max level; every other case clears the list.
            if (eType == E_OpenFunctionBtnType.BagSoulItem || eType == E_OpenFunctionBtnType.FightingSoulPosItem || eType == E_OpenFunctionBtnType.BagSoulWaitWearItem)
            {
                if (m_aSelectSoulSpriteInfo.soulLevel < m_aSelectSoulSpriteInfo.PetSoulTempLate.nSoulMaxLevel)
                {
                    AddUpgradeNeedGoods();
                }
                else
                {
                    ToolsForUI.ClearPanelList(ref ltLevelUpConsumeItemPanel, m_aUiLogic);
                }
            }
            else
            {
                ToolsForUI.ClearPanelList(ref ltLevelUpConsumeItemPanel, m_aUiLogic);
            }
        }

        //添加升级需求道具
        private void AddUpgradeNeedGoods()
        {
            // Rebuilds one small item panel per requirement row, each showing its item and
            // required count. If the table or the rows are missing or empty, nothing is cleared,
            // so the previous panels stay. A row whose item id is not in ItemBaseData.Dict leaves
            // its panel initialised but without item data.
            List<IdAndIntValue> arrSoulUpgradeNeed = PetSoulUpgradeData.GetNextLevelAllPowerfulNeed(m_aSelectSoulSpriteInfo.soulSpriteId, m_aSelectSoulSpriteInfo.soulLevel + 1);
            if (m_uiUpgradeNeedItemTable != null && arrSoulUpgradeNeed != null && arrSoulUpgradeNeed.Count > 0)
            {
                int nCount = arrSoulUpgradeNeed.Count;
                ToolsForUI.ClearPanelList(ref ltLevelUpConsumeItemPanel, m_aUiLogic);
                ToolsForUI.AddPanelList(ref ltLevelUpConsumeItemPanel, UiLogic, nCount, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiUpgradeNeedItemTable.transform, (item, idx) =>
                {
                    item.UiLogic = UiLogic;
                    item.Init();
                    item.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
                    ItemBaseData itemTempLate = null;
                    if (ItemBaseData.Dict.TryGetValue(arrSoulUpgradeNeed[idx].nID, out itemTempLate))
                    {
                        item.SetItemData(itemTempLate, arrSoulUpgradeNeed[idx].nValue, true);
                    }
                });
                m_uiUpgradeNeedItemTable.Reposition();
            }
        }

        /// <summary>
        /// 按等级刷新效果描述
        /// </summary>
        private void SetDescByLevel(int nLevel, UILabel uiLabelDesc)
        {
            // Both branches format the template's nSoulDescDetailed text. When attribute values
            // exist, they fill the text's parameters in row order. When there are none, the text
            // is evaluated as an expression with caster.petsoullevel set to nLevel.
            if (m_aSelectSoulSpriteInfo == null || m_aSelectSoulSpriteInfo.PetSoulTempLate == null)
            {
                return;
            }
            // Level 0 has no upgrade row, so its values come from the soul template's own
            // arrFortifiedAttribute.
            if (nLevel == (int)E_SoulLevelType.None)    //等级为0时
            {
                if (m_aSelectSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute.Count > 0)
                {
                    int[] arrParam = new int[m_aSelectSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute.Count];
                    for (int i = 0; i < m_aSelectSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute.Count; i++)
                    {
                        arrParam[i] = m_aSelectSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute[i].nValue;
                    }
                    uiLabelDesc.text = CTools.GetTextByIdAndArrParam(m_aSelectSoulSpriteInfo.PetSoulTempLate.nSoulDescDetailed, arrParam);
                }
                else
                {
                    ExpressionEnv exprEnv = new ExpressionEnv();
                    exprEnv.SetupVarible("caster.petsoullevel", nLevel);
                    string onlyName = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(m_aSelectSoulSpriteInfo.PetSoulTempLate.nSoulDescDetailed), 1, exprEnv);
                    uiLabelDesc.text = onlyName;
                }
            }
            else
            {
                // Levels above 0 read the upgrade row for this soul and level. A missing row or
                // one with no attributes falls back to the expression path.
                PetSoulUpgradeData pbTempLate = PetSoulUpgradeData.GetPetSoulCurLevelData(m_aSelectSoulSpriteInfo.soulSpriteId, nLevel);
                if(pbTempLate != null && pbTempLate.arrFortifiedAttribute.Count > 0)
                {
                    int[] arrParam = new int[pbTempLate.arrFortifiedAttribute.Count];
                    for (int i = 0; i < pbTempLate.arrFortifiedAttribute.Count; i++)
                    {
                        arrParam[i] = pbTempLate.arrFortifiedAttribute[i].nValue;
                    }
                    uiLabelDesc.text = CTools.GetTextByIdAndArrParam(m_aSelectSoulSpriteInfo.PetSoulTempLate.nSoulDescDetailed, arrParam);
                }
                else
                {
                    ExpressionEnv exprEnv = new ExpressionEnv();
                    exprEnv.SetupVarible("caster.petsoullevel", nLevel);
                    string onlyName = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(m_aSelectSoulSpriteInfo.PetSoulTempLate.nSoulDescDetailed), 1, exprEnv);
                    uiLabelDesc.text = onlyName;
                }
            }
        }

        /// <summary>
        /// Teardown runs only when the logic cast succeeded. It resets the selection, row index,
        /// button state and the logic's filter, so the next open starts from AllType with nothing
        /// selected. It then unsubscribes the Init handlers and frees the material panels and every
        /// list cell.
        /// </summary>
        public override void Release()
        {
            if (m_aUiLogic != null)
            {
                m_curStlectRowIndex = 0;
                m_aSelectSoulSpriteInfo = null;
                m_curSelectBtnType = E_OpenFunctionBtnType.None;
                m_aUiLogic.CurSelectSoulBackPackType = E_PetSoulBackPackType.AllType;
                m_aUiLogic.EventOpenBackPackUi -= RefreshUi;
                m_aUiLogic.MoudlePlay.PetLogic.EventPetSoulLevelUp -= PetSoulLevelUp;
                ToolsForUI.ClearPanelList(ref ltLevelUpConsumeItemPanel, m_aUiLogic);

                if (m_uiSoulList != null)
                {
                    m_uiSoulList.Release(ReleaseListControl);
                }
            }
            base.Release();
        }

        /// <summary>
        /// Called by the list control once per cell it releases. The item panel is released before
        /// the object is removed through the logic, so the panel's own cleanup runs first.
        /// </summary>
        private void ReleaseListControl(GameObject aObj)
        {
            UiPetWarSoulBackPackItemPanel soulItem = aObj.GetComponent<UiPetWarSoulBackPackItemPanel>();
            if (soulItem != null)
            {
                soulItem.Release();
            }
            m_aUiLogic.RemovePanel(aObj);
        }
    }
}
