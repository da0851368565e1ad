/*
 * Runs the pet main window: Init subscribes to pet, bag and jewel-skill events and Release
 * unsubscribes them, while ShowFinished picks a pet, builds the list and binds the buttons. The
 * selected pet is kept in m_aSelectPet, and every refresh of the detail, property and aptitude
 * panels, the exp labels and the red points reads from it. Hold-to-feed works in steps:
 * OnPressClick arms the state, Update eats one exp item per interval through EatExpItem, and
 * UpdateEatExp starts a repeating TimeCallBack keyed on objEatItem that animates the bar through
 * UpdatePetExpPro. OnClickLoosen then sends the eaten count in one FeedPet call, and
 * ClearUpLevelAnim resets all of this feeding state on selection change, release or when a server
 * exp result is applied.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    /// <summary>
    /// Relies on UiLogic being a UiPetMainLogic; when the cast fails, no events are bound and
    /// ShowFinished builds nothing.
    /// </summary>
    public class UiPetMainDesigner : NGUIDesignerBase
    {
        [Tooltip("左侧宠物列表")]
        [SerializeField]
        RENLABEXListControl m_uiPetList = null;
        [Tooltip("当前宠物的数量")]
        [SerializeField]
        UILabel m_uiPetNum = null;
        [Tooltip("宠物的信息模板")]
        [SerializeField]
        UiPetDetailsInfoPanel m_uiPetDetailsInfo = null;
        [Tooltip("宠物的等级")]
        [SerializeField]
        UILabel m_uiPetLevel = null;
        [Tooltip("宠物的经验")]
        [SerializeField]
        UILabel m_uiPetExp = null;
        [Tooltip("宠物的经验条")]
        [SerializeField]
        UIProgressBar m_uiPetExpBar = null;
        [Tooltip("宠物的升级消耗物品的挂点")]
        [SerializeField]
        UITable m_uiUpLevelItemLevel = null;
        [Header("开关")]
        [Tooltip("基础属性的页签")]
        [SerializeField]
        UiPetBasicsPropertyPanel m_uiBasicePropertyPanel = null;
        [Tooltip("资质潜能的页签")]
        [SerializeField]
        UiPetAptitudePotencyPanel m_uiAptitudePotencyPanel = null;
        [Tooltip("有宠物的开关")]
        [SerializeField]
        GameObject m_uiHasPetSwitch = null;
        [Tooltip("没有有宠物的开关")]
        [SerializeField]
        GameObject m_uiUnHasPetSwitch = null;

        [Header("按钮")]
        [Tooltip("基础属性的按钮")]
        [SerializeField]
        UIToggle m_uiBtnBasics = null;
        [Tooltip("资质潜能的按钮")]
        [SerializeField]
        UIToggle m_uiBtnComplete = null;
        [Tooltip("宠物的转生按钮")]
        [SerializeField]
        GameObject m_uiBtnReincarn = null;
        [Tooltip("宠物的升级按钮")]
        [SerializeField]
        GameObject m_uiBtnUpLevel = null;
        [Tooltip("宠物图鉴的按钮")]
        [SerializeField]
        GameObject m_uiBtnPetArchive = null;
        [Tooltip("宠物的帮助按钮")]
        [SerializeField]
        GameObject m_uiBtnHelp = null;
        [Tooltip("宠物一键喂养按钮")]
        [SerializeField]
        GameObject m_uiBtnOneKeyFeed = null;
        [Tooltip("宠物传承")]
        [SerializeField]
        GameObject m_uiBtnPetInherit = null;

        [Header("红点")]
        [Tooltip("宠物的转生按钮红点")]
        [SerializeField]
        GameObject m_uiReincarnRedPoint = null;
        [Tooltip("宠物的升级按钮红点")]
        [SerializeField]
        GameObject m_uiUpLevelRedPoint = null;
        [Tooltip("宠物的一键升级按钮红点")]
        [SerializeField]
        GameObject m_uiOnKeyFeedRedPoint = null;

        [Header("特效")]
        [Tooltip("升级特效")]
        [SerializeField]
        UiEffectLoadPanel m_uiEffectUpLevel = null;
        [Tooltip("转生特效")]
        [SerializeField]
        UiEffectLoadPanel m_uiEffectBreakThrough = null;
        /// <summary>
        /// Set when a CU_Exp update for the selected pet arrives. RefeshRedPoint consumes and
        /// clears it, so the real values are reloaded once per result, either at once or after the
        /// running bar animation ends.
        /// </summary>
        bool bPetEatItemResult = false;

        UiPetMainLogic m_aUiLogic;
        CPetModel m_aSelectPet;


        /// <summary>
        /// Built lazily on the first level-up click, with one panel per entry of arrPetAddExpItemId
        /// and in the same order, which UpdateBagUpdate relies on when it indexes both arrays
        /// together.
        /// </summary>
        List<UiCommonSmallItemPanel> arrNeedUpLevel;

        /// <summary>
        /// Given to every list cell as its NGUI toggle group, so selecting one cell clears the
        /// toggle on the others.
        /// </summary>
        const int nToggleGroup = 4;
        /// <summary>
        /// 一键升级
        /// </summary>
        bool bShowUpLevel = false;
        /// <summary>
        ///  是否继续吃道具
        /// </summary>
        bool bContinueEatItem = false;
        /// <summary>
        /// 使用的道具
        /// </summary>
        UiCommonSmallItemPanel aUseItemPanel = null;
        /// <summary>
        /// 使用道具的数量
        /// </summary>
        int aUseNum = 0;
        /// <summary>
        /// Tick count in milliseconds after which Update may eat the next item.
        /// </summary>
        int nTimer = 0;
        /// <summary>
        /// Tick of the last press, used to show a notice when presses come less than 2000 ms apart.
        /// </summary>
        int nOnClickItemTimer = 0;
        /// <summary>
        /// Owner key for TimeCallBack, so StopAllSelf can cancel the repeating exp-bar callback
        /// started in UpdateEatExp.
        /// </summary>
        object objEatItem = new object();
        /// <summary>
        /// A press that arrives while the bar is animating is parked here, and UpdatePetExpPro
        /// replays it through OnPressClick when the animation ends.
        /// </summary>
        UiCommonSmallItemPanel aAgainUseItemPanel = null;
        /// <summary>
        /// Set when EatExpItem refuses an item, for example when items run out, and it stops Update
        /// from retrying until the press is released.
        /// </summary>
        bool bEatNeedItemFull = false;
        /// <summary>
        /// True while the repeating bar callback runs; a CU_Exp result that arrives meanwhile is
        /// deferred until it ends.
        /// </summary>
        bool bPlayEatItemAnimate = false;
        /// <summary>
        /// Set once the simulated level reaches the pet's max level; it blocks further eating and
        /// the batch send on release.
        /// </summary>
        bool bMaxLevel = false;


        /// <summary>
        /// Simulated level and exp shown while feeding, ahead of the server result. Both being zero
        /// means feeding has not started, and EatExpItem then seeds them from the pet.
        /// </summary>
        int nEatNowLevel = 0;
        int nEatNowExp = 0;
        /// <summary>
        /// Items eaten in the current hold; sent as the count to FeedPet and subtracted from
        /// aUseNum for the shown count.
        /// </summary>
        int nEatItemNum = 0;
        /// <summary>
        /// Step counter of the current bar animation. It is zero only between animations, which
        /// Update checks before eating the next item.
        /// </summary>
        int nEatIndex = 0;
        /// <summary>
        /// Exp added per animation step; nEatMaxExp holds the exp of the current item still left to
        /// animate.
        /// </summary>
        int nAddProValue = 0;
        int nEatMaxExp = 0;

        /// <summary>
        /// Seconds per item, recomputed in UpdateEatExp as fUpLevelMaxTimer minus (items eaten /
        /// fSpeedUpCondition) * fOnceSpeedUp, clamped at fUpLevelMinTimer. With 0 items eaten it is
        /// 1 s; with 1 it is 1 - 0.667 * 1.5 = 0, clamped to 0.05 s.
        /// </summary>
        float fUpLevelTimer = 1;
        float fUpLevelMaxTimer = 1;
        float fUpLevelMinTimer = 0.05f;
        float fSpeedUpCondition = 1.5f;
        float fOnceSpeedUp = 1.5f;

        /// <summary>
        /// Animation steps per item: nUpLevelMaxCount minus (items eaten / 1.5) *
        /// nOnceSpeedUpCount, at least nUpLevelMinCount. Eaten 0 gives 20, 1 gives 18, 3 gives 14,
        /// and 5 or more gives 10; the starting 30 is overwritten by the first UpdateEatExp.
        /// </summary>
        int nUpLevelCount = 30;
        int nUpLevelMaxCount = 20;
        int nUpLevelMinCount = 10;
        int nOnceSpeedUpCount = 3;

        public UiPetMainDesigner() { }

        /// <summary>
        /// Subscribes only when the cast succeeds, and Release unsubscribes under the same check,
        /// so the pairs stay matched. The effect panels receive UiLogic before their own Init.
        /// </summary>
        public override void Init()
        {
            m_aUiLogic = UiLogic as UiPetMainLogic;
            if (m_aUiLogic != null)
            {
                CLogicPet aLogicPet = m_aUiLogic.MoudlePlay.PetLogic;
                aLogicPet.EventUpdatePetCompleteParam += UpdatePetParam;

                CLogicItem aLogicItem = m_aUiLogic.MoudlePlay.ItemLogic;
                aLogicItem.EventOnBagUpdate += UpdateBagUpdate;
                m_aUiLogic.MoudlePlay.PetLogic.UiPetJewelSkillLogic.EventUpdate += RefreshSkill;
            }
            base.Init();
            if (m_uiEffectUpLevel != null)
            {
                m_uiEffectUpLevel.UiLogic = UiLogic;
                m_uiEffectUpLevel.Init();
            }
            if (m_uiEffectBreakThrough != null)
            {
                m_uiEffectBreakThrough.UiLogic = UiLogic;
                m_uiEffectBreakThrough.Init();
            }
        }

        /// <summary>
        /// 刷新是否有宠物的表现
        /// </summary>
        void UpdateHasPet()
        {
            // Exactly one of the two switches is shown, chosen by whether the pet list is empty.
            CommonDesigner.SetObjectVisable(m_uiHasPetSwitch,
                m_aUiLogic.arrPetModel.Count == 0 ? false : true);
            CommonDesigner.SetObjectVisable(m_uiUnHasPetSwitch,
               m_aUiLogic.arrPetModel.Count == 0 ? true : false);
        }

        /// <summary>
        /// Jewel-skill changes only need the detail panel to reload its values.
        /// </summary>
        void RefreshSkill()
        {
            m_uiPetDetailsInfo.UpdateParam();
        }

        /// <summary>
        /// 更新是转生按钮还是升级按钮
        /// </summary>
        void UpdateSetUpLevelOrReincarn()
        {
            // A pet that can reincarnate shows the reincarnation button in place of the level-up
            // button.
            bool bTagReincarn = m_aSelectPet.IsCanReincarn();
            CommonDesigner.SetObjectVisable(m_uiBtnUpLevel, !bTagReincarn);
            CommonDesigner.SetObjectVisable(m_uiBtnReincarn, bTagReincarn);

            //不可以升级且播放的是转生
            //或是经验宠物
            if (bTagReincarn || m_aSelectPet.PetTempLate.BIsExpPet)
            {
                // Closes the feed item table for reincarnation or exp pets, even if it was open
                // for the previous pet.
                bShowUpLevel = false;
            }
            if (m_uiUpLevelItemLevel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiUpLevelItemLevel.gameObject, bShowUpLevel);
                // The one-key feed button shows only while the item table is hidden, so the two
                // never appear together.
                CommonDesigner.SetObjectVisable(m_uiBtnOneKeyFeed
                    , !bTagReincarn && !m_uiUpLevelItemLevel.gameObject.activeSelf);
            }
        }



        /// <summary>
        /// 刷新宠物参数
        /// </summary>
        void UpdatePetParam(string strSpriteID, E_PetUpdateParamType eType)
        {
            // Adding a pet or changing the battle team rebuilds the whole list. Other types that
            // come before CU_Indoctrinate in the enum refresh the existing cells in place, so this
            // depends on the enum's declared order.
            if (eType == E_PetUpdateParamType.CU_AddPet || eType == E_PetUpdateParamType.CU_BattleTeamTagChange)
            {
                InitPetList(true);
            }
            else if (eType != E_PetUpdateParamType.None && eType < E_PetUpdateParamType.CU_Indoctrinate)
            {
                UpdatePetListParam();
            }

            //红点刷新
            if (eType == E_PetUpdateParamType.CU_Exp
                || eType == E_PetUpdateParamType.CU_AddPet
                || eType == E_PetUpdateParamType.CU_ReincarnRedPoint
                || eType == E_PetUpdateParamType.CU_Reincarn
                || eType == E_PetUpdateParamType.CU_Attri
                || eType == E_PetUpdateParamType.CU_BattleTeam)
            {
                UpdatePetListRedPoint();
            }
            if (eType == E_PetUpdateParamType.CU_WishRefresh)
            {
                UpdatePetListRedPoint();
                if (m_uiAptitudePotencyPanel != null)
                {
                    m_uiAptitudePotencyPanel.RefreshPetModel(m_aSelectPet);
                }
                RefreshRedPoint();
            }
            // Runs for any pet's reincarnation, before the check that the event belongs to the
            // selected pet.
            if (eType == E_PetUpdateParamType.CU_Reincarn)
            {
                if (m_uiPetDetailsInfo != null)
                {
                    m_uiPetDetailsInfo.PlayEffect(91101234);
                }
                if (m_uiEffectBreakThrough != null)
                {
                    m_uiEffectBreakThrough.SetUpEffectShowSwitch();
                }

            }
            // Everything below applies only to events for the pet currently shown.
            if (m_aSelectPet != null && m_aSelectPet.SpriteID == strSpriteID)
            {
                if (eType == E_PetUpdateParamType.CU_IndoctrinateStatus
                    || eType == E_PetUpdateParamType.CU_Attri
                    || eType == E_PetUpdateParamType.CU_Reincarn
                    || eType == E_PetUpdateParamType.CU_AddPet)
                {
                    // An indoctrinate status change passes true, which makes
                    // UpdateBasiceOrComplete switch to the aptitude tab.
                    SetUpSelectPetModel(eType == E_PetUpdateParamType.CU_IndoctrinateStatus);
                }
                if (eType == E_PetUpdateParamType.CU_Reincarn && m_uiAptitudePotencyPanel != null)
                {
                    m_uiAptitudePotencyPanel.RefreshBtn();
                }

                if (eType != E_PetUpdateParamType.None)
                {
                    if (eType == E_PetUpdateParamType.CU_Name)
                    {
                        if (m_uiPetDetailsInfo != null)
                        {
                            m_uiPetDetailsInfo.UpdateName();
                        }
                    }
                    else if (eType == E_PetUpdateParamType.CU_Exp)
                    {
                        // The real exp is applied at once when no bar animation is running;
                        // otherwise UpdatePetExpPro applies it when its last step finishes.
                        bPetEatItemResult = true;
                        if (!bPlayEatItemAnimate)
                        {
                            RefeshRedPoint(true);
                        }
                    }
                    else if (eType == E_PetUpdateParamType.CU_Skill || eType == E_PetUpdateParamType.CU_TalentSkill)
                    {
                        if (m_uiBasicePropertyPanel != null)
                        {
                            m_uiBasicePropertyPanel.RefreshPetModel(m_aSelectPet);
                        }
                        if (m_uiAptitudePotencyPanel != null)
                        {
                            m_uiAptitudePotencyPanel.UpdateSkill();
                        }
                    }

                }
                if (eType == E_PetUpdateParamType.CU_Exp
                    || eType == E_PetUpdateParamType.CU_Reincarn
                    || eType == E_PetUpdateParamType.CU_IndoctrinateStatus)
                {
                    RefreshRedPoint();
                }
            }
            // Runs for every event type, so a removed or added pet updates the empty-list
            // switches.
            UpdateHasPet();
        }

        /// <summary>
        /// Applies a pending server exp result: drops the simulated feeding state, reloads the
        /// selected pet's real values and passes isPetUpLevel on so the level-up effect can play.
        /// The flag is cleared even when nothing was pending.
        /// </summary>
        void RefeshRedPoint(bool isPetUpLevel = false)
        {
            if (bPetEatItemResult)
            {
                ClearUpLevelAnim();
                SetUpSelectPetModel(false, isPetUpLevel);

                UpdateSetUpLevelOrReincarn();
            }
            bPetEatItemResult = false;
        }

        /// <summary>
        /// The up-level dot and the one-key feed dot both read the UpLevel red-point type, so they
        /// always match.
        /// </summary>
        void RefreshRedPoint()
        {
            if (m_aSelectPet == null)
            {
                return;
            }
            if (m_uiReincarnRedPoint != null)
            {
                CommonDesigner.SetObjectVisable(m_uiReincarnRedPoint,
                   m_aSelectPet.IsRedPoint(E_PetRedPointType.Reincarn));
            }
            if (m_uiUpLevelRedPoint != null)
            {
                CommonDesigner.SetObjectVisable(m_uiUpLevelRedPoint,
                   m_aSelectPet.IsRedPoint(E_PetRedPointType.UpLevel));
            }

            if (m_uiOnKeyFeedRedPoint != null)
            {
                CommonDesigner.SetObjectVisable(m_uiOnKeyFeedRedPoint,
                   m_aSelectPet.IsRedPoint(E_PetRedPointType.UpLevel));
            }
        }

        /// <summary>
        /// Walks only the cells currently in use by the list; pooled cells are refreshed when
        /// SetUpObj reuses them.
        /// </summary>
        void UpdatePetListRedPoint()
        {
            if (m_uiPetList != null)
            {
                UiPetListModelPanel aPetPanel = null;
                for (int i = 0; i < m_uiPetList.LtUsed.Count; i++)
                {
                    aPetPanel = m_uiPetList.LtUsed[i].GetComponent<UiPetListModelPanel>();
                    if (aPetPanel != null)
                    {
                        aPetPanel.RefreshRedPoint();
                    }
                }
            }
        }

        void UpdatePetListParam()
        {
            if (m_uiPetList != null)
            {
                UiPetListModelPanel aPetPanel = null;
                for (int i = 0; i < m_uiPetList.LtUsed.Count; i++)
                {
                    aPetPanel = m_uiPetList.LtUsed[i].GetComponent<UiPetListModelPanel>();
                    if (aPetPanel != null)
                    {
                        aPetPanel.UpdateParam();
                    }
                }
            }
        }

        /// <summary>
        /// The pet is selected in InitPetParam before InitPetList builds cells, so SetUpObj can
        /// mark the selected cell. The basic tab is shown first so the panels start on a known tab.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_aUiLogic != null)
            {
                OnClickBasice(null);
                InitPetParam();
                InitPetList();
                InitBtn();
                UpdateHasPet();
            }
        }





        /// <summary>
        /// Animation state and the timer callback are cleared before unsubscribing, so no feed step
        /// runs against released panels. The child panels are released before base.Release.
        /// </summary>
        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref arrNeedUpLevel, UiLogic);
            m_aSelectPet = null;
            ClearUpLevelAnim();
            bShowUpLevel = false;
            if (m_aUiLogic != null)
            {
                CLogicPet aLogicPet = m_aUiLogic.MoudlePlay.PetLogic;
                aLogicPet.EventUpdatePetCompleteParam -= UpdatePetParam;

                CLogicItem aLogicItem = m_aUiLogic.MoudlePlay.ItemLogic;
                aLogicItem.EventOnBagUpdate -= UpdateBagUpdate;

                m_aUiLogic.MoudlePlay.PetLogic.UiPetJewelSkillLogic.EventUpdate -= RefreshSkill;
            }
            if (m_uiPetList != null)
            {
                m_uiPetList.Release(UiLogic);
            }
            if (m_uiPetDetailsInfo != null)
            {
                m_uiPetDetailsInfo.Release();
            }
            if (m_uiBasicePropertyPanel != null)
            {
                m_uiBasicePropertyPanel.Release();
            }
            if (m_uiAptitudePotencyPanel != null)
            {
                m_uiAptitudePotencyPanel.Release();
            }
            if (m_uiEffectUpLevel != null)
            {
                m_uiEffectUpLevel.Release();
            }
            if (m_uiEffectBreakThrough != null)
            {
                m_uiEffectBreakThrough.Release();
            }
            base.Release();
        }

        /// <summary>
        /// onClick is assigned rather than added, so calling this on every ShowFinished replaces
        /// the handlers instead of stacking them.
        /// </summary>
        void InitBtn()
        {
            if (m_uiBtnBasics != null)
            {
                UIEventListener.Get(m_uiBtnBasics.gameObject).onClick = OnClickBasice;
            }
            if (m_uiBtnComplete != null)
            {
                UIEventListener.Get(m_uiBtnComplete.gameObject).onClick = OnClickComplete;
            }
            if (m_uiBtnReincarn != null)
            {
                UIEventListener.Get(m_uiBtnReincarn.gameObject).onClick = OnClickReincarn;
            }
            if (m_uiBtnUpLevel != null)
            {
                UIEventListener.Get(m_uiBtnUpLevel.gameObject).onClick = OnClickUpLevel;
            }
            if (m_uiBtnOneKeyFeed != null)
            {
                UIEventListener.Get(m_uiBtnOneKeyFeed.gameObject).onClick = OnClickOneKeyFeed;
            }
            if (m_uiBtnPetArchive != null)
            {
                UIEventListener.Get(m_uiBtnPetArchive.gameObject).onClick = OnClickPetArchive;
            }
            if (m_uiBtnHelp != null)
            {
                UIEventListener.Get(m_uiBtnHelp).onClick = OnClickHelp;
            }
            m_uiBtnPetInherit.AddClickEvent(OnClickInherit);

            if (m_uiAptitudePotencyPanel != null)
            {
                m_uiAptitudePotencyPanel.UiLogic = UiLogic;
                // The aptitude panel gets UiLogic before its callbacks are wired to the window
                // logic.
                m_uiAptitudePotencyPanel.SetUpCallBack(m_aUiLogic);
            }
        }

        void OnCliceOnKeyFeed(UnityEngine.GameObject go)
        {
            // Sends a one-key feed only while a hold-feed count is pending in nEatItemNum.
            if (m_aUiLogic != null && m_aSelectPet != null && nEatItemNum != 0)
            {
                m_aUiLogic.OnKeyFeedPet(m_aSelectPet.SpriteID);
            }
        }

        void OnClickHelp(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Pet);

        }

        void OnClickPetArchive(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.PetLogic.UIPetArchiveLogic.Open(PetArchiveType.Pet);
            }
        }

        void OnClickReincarn(GameObject go)
        {
            // Pets that cannot be reborn get a notice, and no request is sent.
            if (!m_aSelectPet.IsCanRebirth())
            {
                m_aUiLogic.MoudlePlay.ShowNotice(90098072);
                return;
            }
            if (m_aUiLogic != null && m_aSelectPet != null)
            {
                m_aUiLogic.Reincarn(m_aSelectPet.SpriteID);
            }
        }

        void OnClickUpLevel(GameObject go)
        {
            // Exp pets cannot be levelled through this table; a notice is shown instead.
            if (m_aSelectPet.PetTempLate.BIsExpPet)
            {
                m_aUiLogic.MoudlePlay.ShowNotice(90098074);
                return;

            }
            // The item panels are created on the first open only; later opens reuse them, and bag
            // updates keep their counts current.
            if (arrNeedUpLevel == null)
            {
                InitNeedUpLevelItem();
            }
            // Each click toggles the table. Reposition lays the freshly shown cells out in the
            // NGUI table.
            bShowUpLevel = !bShowUpLevel;
            if (m_uiUpLevelItemLevel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiUpLevelItemLevel.gameObject, bShowUpLevel);
                CommonDesigner.SetObjectVisable(m_uiBtnOneKeyFeed, !m_uiUpLevelItemLevel.gameObject.activeSelf);
                if (bShowUpLevel)
                {
                    m_uiUpLevelItemLevel.Reposition();
                }
            }
        }

        /// <summary>
        /// Sends a one-key feed only when at least one configured exp item is owned. The loop stops
        /// at the first owned item, and each ItemDisplayInfo is built only to read its nOwn count.
        /// </summary>
        void OnClickOneKeyFeed(GameObject go)
        {
            if (m_aUiLogic == null || m_aSelectPet == null || m_aSelectPet.SpriteID == null)
            {
                BLog.E(" Pet Info Error in OnClickOneKeyFeed");
                return;
            }

            int[] arrItemID = PetConfigData.Get().arrPetAddExpItemId;
            CLogicItem aLogicItem = m_aUiLogic.MoudlePlay.ItemLogic;
            bool bHasItem = false;
            for (int i = 0; i < arrItemID.Length; i++)
            {
                UiMessageBoxWithItemLogic.ItemDisplayInfo aDisplayInfo = new UiMessageBoxWithItemLogic.ItemDisplayInfo(
                 arrItemID[i],
                 1,
                 aLogicItem.GetItemCountIgnoreBind(arrItemID[i], true),
                     UiMessageBoxWithItemLogic.EItemShowType.Pet,
                     true
                     );
                if (aDisplayInfo.nOwn > 0)
                {
                    bHasItem = true;
                    break;
                }
            }
            if (bHasItem)
            {
                m_aUiLogic.OnKeyFeedPet(m_aSelectPet.SpriteID);
            }
            else
            {
                // No exp item is owned, so a notice is shown and nothing is sent.
                m_aUiLogic.MoudlePlay.ShowNotice(90162680);
            }
        }
        void OnClickInherit(GameObject go)
        {
            if (m_aUiLogic == null || m_aSelectPet == null || m_aSelectPet.SpriteID == null)
            {
                BLog.E(" Pet Info Error in OnClickInherit");
                return;
            }
            m_aUiLogic.OnClickInherit(m_aSelectPet.SpriteID);
        }


        /// <summary>
        ///  创建升级道具挂点
        /// </summary>
        void InitNeedUpLevelItem()
        {
            // Clears any earlier panels before rebuilding. On a failed load or a prefab lacking
            // the panel component it stops early, leaving only the panels built so far, so the
            // list may be shorter than the id array.
            if (m_uiUpLevelItemLevel == null)
            {
                return;
            }
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref arrNeedUpLevel, UiLogic);
            arrNeedUpLevel = new List<UiCommonSmallItemPanel>();

            GameObject aItem = null;
            UiCommonSmallItemPanel aSmallItem = null;
            int[] arrItemID = PetConfigData.Get().arrPetAddExpItemId;
            CLogicItem aLogicItem = m_aUiLogic.MoudlePlay.ItemLogic;
            for (int i = 0; i < arrItemID.Length; i++)
            {
                aItem = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PetShowFeedItem.prefab",
                    m_uiUpLevelItemLevel.transform);
                if (aItem == null)
                {
                    return;
                }
                aSmallItem = aItem.GetComponent<UiCommonSmallItemPanel>();
                if (aSmallItem == null)
                {
                    UiLogic.RemovePanel(aItem);
                    return;
                }
                aSmallItem.UiLogic = UiLogic;
                aSmallItem.Init();
                aSmallItem.SetData(new UiMessageBoxWithItemLogic.ItemDisplayInfo(arrItemID[i],
                        1, aLogicItem.GetItemCountIgnoreBind(arrItemID[i], true),
                        UiMessageBoxWithItemLogic.EItemShowType.Pet, true));
                // Press starts hold-feeding, and release sends the eaten batch; the click handler
                // does nothing.
                aSmallItem.AddClickEvent(OnClickUseItem, OnPressClick, OnClickLoosen);
                // Each item sits at the table slot origin, and the table's Reposition places it.
                aSmallItem.transform.localPosition = Vector3.zero;
                arrNeedUpLevel.Add(aSmallItem);
            }
        }
        /// <summary>
        /// Bag init events are ignored, and nothing runs before the item panels exist. Counts are
        /// updated index by index, with the length check guarding a panel list longer than the id
        /// array.
        /// </summary>
        void UpdateBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            if (eType == E_BagUpdateType.Inited || eType == E_BagUpdateType.Init)
            {
                return;
            }
            if (arrNeedUpLevel == null || arrNeedUpLevel.Count == 0)
            {
                return;
            }
            if (m_aUiLogic == null)
            {
                return;
            }
            int[] arrItemID = PetConfigData.Get().arrPetAddExpItemId;
            for (int i = 0; i < arrNeedUpLevel.Count; i++)
            {
                if (arrNeedUpLevel[i] != null)
                {
                    if (arrItemID.Length > i)
                    {
                        arrNeedUpLevel[i].SetItemCount(m_aUiLogic.MoudlePlay, arrItemID[i]);
                    }
                }
            }
        }
        /// <summary>
        /// Zeroing nEatNowLevel and nEatNowExp makes the next EatExpItem reseed them from the pet.
        /// Stopping the callback first ensures no pending step runs on the reset values.
        /// </summary>
        void ClearUpLevelAnim()
        {
            TimeCallBack.StopAllSelf(objEatItem);
            bPlayEatItemAnimate = false;
            bContinueEatItem = false;
            bEatNeedItemFull = false;
            bMaxLevel = false;

            nAddProValue = 0;
            nEatMaxExp = 0;
            nEatItemNum = 0;
            nEatIndex = 0;
            nEatNowLevel = 0;
            nEatNowExp = 0;
        }
        /// <summary>
        /// On release, every item eaten during the hold goes to the server in one FeedPet call. It
        /// is skipped after max level, since EatExpItem already sent that batch, and when nothing
        /// was eaten.
        /// </summary>
        void OnClickLoosen(UiCommonSmallItemPanel panel)
        {
            bEatNeedItemFull = false;
            if (bContinueEatItem && !bMaxLevel && m_aUiLogic != null && m_aSelectPet != null && nEatItemNum != 0)
            {
                m_aUiLogic.FeedPet(m_aSelectPet.SpriteID, panel.ItemData.iId, nEatItemNum);
            }

            bContinueEatItem = false;
            aAgainUseItemPanel = null;
        }

        /// <summary>
        /// Refuses at max level. Presses closer than 2000 ms show a notice but still continue. A
        /// press while the bar animates is queued rather than started.
        /// </summary>
        void OnPressClick(UiCommonSmallItemPanel panel)
        {
            if (m_aSelectPet.PetMaxLevel <= m_aSelectPet.PetLevel)
            {
                m_aUiLogic.MoudlePlay.ShowNotice(90098247);
                return;
            }

            if (CTools.TickCount() - nOnClickItemTimer < 2000)
            {
                m_aUiLogic.MoudlePlay.ShowNotice(90098505);
            }
            nOnClickItemTimer = CTools.TickCount();

            if (panel == null || panel.ItemData == null || bPlayEatItemAnimate)
            {
                aAgainUseItemPanel = panel;
                return;
            }
            aAgainUseItemPanel = null;
            // Resets any earlier hold before arming the new one, so each hold counts items from
            // zero.
            ClearUpLevelAnim();

            bContinueEatItem = true;
            aUseItemPanel = panel;
            // Snapshot of the owned count; EatExpItem compares items eaten against it instead of
            // rereading the bag.
            aUseNum = m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(panel.ItemData.iId, true);
        }

        void OnClickUseItem(UiCommonSmallItemPanel panel)
        {
        }


        /// <summary>
        /// Eats an item only when the deadline has passed and no bar animation is mid-way, since
        /// nEatIndex is zero only between animations. A refused item sets bEatNeedItemFull, which
        /// stops eating until release.
        /// </summary>
        void Update()
        {
            if (!bContinueEatItem || bEatNeedItemFull || aUseItemPanel == null )
            {
                return;
            }
            if (CTools.TickCount() > nTimer && nEatIndex == 0)
            {
                if (!EatExpItem(aUseItemPanel.ItemData, aUseNum))
                {
                    bEatNeedItemFull = true;
                }
                else
                {
                    // Shows the remaining count locally, for example 10 owned minus 3 eaten shows
                    // 7, before the server confirms.
                    aUseItemPanel.SetItemNum(aUseNum - nEatItemNum);
                }
                // fUpLevelTimer has just been shortened by UpdateEatExp, so later items follow
                // each other faster.
                nTimer = CTools.TickCount() + (int)(fUpLevelTimer * 1000);
            }
        }


        /// <summary>
        /// Returns false for a null item or pet, a non exp-item type, max level reached or no items
        /// left. Otherwise it counts the item and starts its bar animation. Each item is worth
        /// para4 exp.
        /// </summary>
        bool EatExpItem(ItemBaseData aItemData, int nHasNum, bool bTips = false)
        {
            if (aItemData == null || m_aSelectPet == null)
            {
                return false;
            }
            if (aItemData.type != (int)EItemType.E_PetExp)
            {
                return false;
            }
            if (bMaxLevel)
            {
                m_aUiLogic.MoudlePlay.ShowNotice(90098247);
                return false;
            }
            // Zero level and zero exp is the reset state left by ClearUpLevelAnim, so the
            // simulation starts from the pet's real level and exp.
            if (nEatNowExp == 0 && nEatNowLevel == 0)
            {
                nEatNowLevel = m_aSelectPet.PetLevel;
                nEatNowExp = m_aSelectPet.PetExp;
                nEatItemNum = 0;
            }
            // For example, with 3 owned and 3 already eaten, a fourth is refused with a notice.
            if (nEatItemNum + 1 > nHasNum)
            {
                if (m_aUiLogic != null)
                {
                    m_aUiLogic.MoudlePlay.ShowNotice(90090148);
                }
                return false;
            }
            int nNeedExp = m_aSelectPet.GetPetLevelExp(nEatNowLevel);
            // Only checks whether this item would cross a level, to detect the max level early;
            // the simulated level itself advances in UpdatePetExpPro. Example: level 5, exp 80,
            // need 100, para4 50 gives level 6 with 30 left over.
            if (nNeedExp <= nEatNowExp + aItemData.para4)
            {
                int nNowLevel = nEatNowLevel + 1;
                int  nIndex = nEatNowExp + aItemData.para4 - nNeedExp;
                nNeedExp = m_aSelectPet.GetPetLevelExp(nNowLevel);
                while(nNeedExp <= nIndex)
                {
                    // A requirement of zero or less ends the loop, which would otherwise never
                    // exit because nIndex would not shrink.
                    if (nNeedExp <= 0)
                    {
                        break;
                    }
                    nNowLevel++;
                    nIndex -= nNeedExp;
                    nNeedExp = m_aSelectPet.GetPetLevelExp(nNowLevel);
                }
               
                // On reaching max level the item is counted and sent to the server right away, and
                // bMaxLevel blocks any further items. The later release in OnClickLoosen sends
                // nothing more, because it checks bMaxLevel.
                if (m_aSelectPet.PetMaxLevel <= nNowLevel)
                {
                    nEatItemNum += 1;
                    UpdateEatExp(aItemData);
                    m_aUiLogic.MoudlePlay.ShowNotice(90098247);
                    bMaxLevel = true;
                    if (m_aUiLogic != null && m_aSelectPet != null && nEatItemNum >= 1)
                    {
                        m_aUiLogic.FeedPet(m_aSelectPet.SpriteID, aItemData.iId, nEatItemNum);
                    }
                    return true;
                }
            }
            // In this path the animation is computed from the count before this item, while the
            // max-level path above counts the item first.
            UpdateEatExp(aItemData);
            nEatItemNum += 1;
            return true;
        }

        /// <summary>
        /// Nothing is animated when no exp bar is assigned. Example: for the first item, 1 s and 20
        /// steps give a 0.05 s interval; if para4 is 500, each step adds 25.
        /// </summary>
        void UpdateEatExp(ItemBaseData aItemData)
        {
            if (m_uiPetExpBar != null)
            {
                TimeCallBack.StopAllSelf(objEatItem);
                nEatMaxExp = aItemData.para4;
                float nConditon = (nEatItemNum / fSpeedUpCondition);
                float nTime = fUpLevelMaxTimer - nConditon * fOnceSpeedUp;
                fUpLevelTimer = nTime < fUpLevelMinTimer ? fUpLevelMinTimer : nTime;

                float nTimes = nUpLevelMaxCount - nConditon * nOnceSpeedUpCount;
                nUpLevelCount = nTimes < nUpLevelMinCount ? nUpLevelMinCount : (int)nTimes;

                // Floor division drops the remainder from the animated amount; 50 exp over 18
                // steps adds 2 per step, 36 in all.
                nAddProValue = Mathf.FloorToInt((float)nEatMaxExp / (float)nUpLevelCount);
                nEatIndex = 0;
                bPlayEatItemAnimate = true;
                // The first step runs at once, and the repeating callback then runs the rest every
                // fUpLevelTimer / nUpLevelCount seconds.
                UpdatePetExpPro();
                TimeCallBack.BeginForNormalCallBack(objEatItem, fUpLevelTimer / nUpLevelCount, UpdatePetExpPro,
                    TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        /// <summary>
        /// Runs one animation step. It adds the step amount, capped by the exp still left to
        /// animate, rolls over levels while the exp covers the requirement, and shows the simulated
        /// values.
        /// </summary>
        void UpdatePetExpPro(object iTarget = null)
        {
            nEatIndex++;
            int nNeedExp = m_aSelectPet.GetPetLevelExp(nEatNowLevel);
            nEatNowExp += nAddProValue > nEatMaxExp ? nEatMaxExp : nAddProValue;
            nEatMaxExp -= nAddProValue;
            if (nEatMaxExp < 0)
            {
                nEatMaxExp = 0;
            }
            while (nNeedExp <= nEatNowExp)
            {
                if (nNeedExp <= 0)
                {
                    break;
                }
                // The level-up effect plays once for each level crossed in this step.
                if (m_uiEffectUpLevel != null)
                {
                    m_uiEffectUpLevel.SetUpEffectShowSwitch();
                }
                nEatNowLevel = nEatNowLevel + 1;
                nEatNowExp = nEatNowExp - nNeedExp;
                nNeedExp = m_aSelectPet.GetPetLevelExp(nEatNowLevel);
            }

            UpdatetPetExp(nEatNowLevel, nEatNowExp, nNeedExp);


            // Ends after nUpLevelCount steps, or when the level table has no positive requirement.
            // It then applies any deferred server result and replays a press queued during the
            // animation.
            if (nEatIndex >= nUpLevelCount || nNeedExp <= 0)
            {
                TimeCallBack.StopAllSelf(objEatItem);
                bPlayEatItemAnimate = false;
                RefeshRedPoint();
                nEatIndex = 0;
                if (aAgainUseItemPanel != null)
                {
                    OnPressClick(aAgainUseItemPanel);
                }
                return;
            }
        }

        void OnClickComplete(GameObject go)
        {
            // Without a selected pet and its template the aptitude tab does not open, and the
            // toggle state is left as it was.
            if (m_aSelectPet == null || m_aSelectPet.PetTempLate == null)
            {
                return;
            }
            if (m_uiBtnComplete != null)
            {
                m_uiBtnComplete.Set(true);
            }
            SetUpShowTag(false);
        }

        void OnClickBasice(GameObject go)
        {
            if (m_uiBtnBasics != null)
            {
                m_uiBtnBasics.Set(true);
            }
            SetUpShowTag(true);
        }

        /// <summary>
        /// Exactly one of the two tab panels is shown.
        /// </summary>
        void SetUpShowTag(bool bBasice)
        {
            if (m_uiBasicePropertyPanel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiBasicePropertyPanel.gameObject, bBasice);
            }
            if (m_uiAptitudePotencyPanel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiAptitudePotencyPanel.gameObject, !bBasice);
            }
        }

        /// <summary>
        /// A null pet only clears the detail panel and keeps the previous m_aSelectPet. Inherit is
        /// hidden for exp pets or when there is no template. Any feeding in progress for the
        /// previous pet is dropped.
        /// </summary>
        public void SetUpSelectPetModel(CPetModel aPetModel)
        {
            if (aPetModel == null)
            {
                if (m_uiPetDetailsInfo != null)
                {
                    m_uiPetDetailsInfo.SetUp(null);
                }
                return;
            }
            m_aSelectPet = aPetModel;
            if (m_aSelectPet.PetTempLate == null)
            {
                m_uiBtnPetInherit.FastSetActive(false);
            }
            else
            {
                m_uiBtnPetInherit.FastSetActive(!m_aSelectPet.PetTempLate.BIsExpPet);
            }
            ClearUpLevelAnim();
            m_aSelectPet.UpdatePetCompleteParam();
        }

        /// <summary>
        /// Refreshes every panel from m_aSelectPet, with -1 telling UpdatetPetExp to read the real
        /// exp. Both tab panels are made visible, then UpdateBasiceOrComplete hides one again;
        /// bSetTag forces the aptitude tab.
        /// </summary>
        public void SetUpSelectPetModel(bool bSetTag = false, bool isPetUplevel = false)
        {
            if (m_aSelectPet == null)
            {
                return;
            }
            if (m_uiPetDetailsInfo != null)
            {
                CommonDesigner.SetObjectVisable(m_uiPetDetailsInfo.gameObject, true);
                m_uiPetDetailsInfo.UiLogic = UiLogic;
                m_uiPetDetailsInfo.SetUp(m_aSelectPet);
                m_uiPetDetailsInfo.SetPetBattleTeamLeader();
            }
            UpdatetPetExp(-1, -1, -1, isPetUplevel);
            if (m_uiBasicePropertyPanel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiBasicePropertyPanel.gameObject, true);
                m_uiBasicePropertyPanel.UiLogic = UiLogic;
                m_uiBasicePropertyPanel.RefreshPetModel(m_aSelectPet);
            }
            if (m_uiAptitudePotencyPanel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiAptitudePotencyPanel.gameObject, true);
                m_uiAptitudePotencyPanel.UiLogic = UiLogic;
                m_uiAptitudePotencyPanel.RefreshPetModel(m_aSelectPet);
            }

            UpdateBasiceOrComplete(bSetTag);
            UpdateSetUpLevelOrReincarn();
        }

        /// <summary>
        /// A level of -1 reads the real level and exp and clamps the exp to the requirement. The
        /// feed animation passes its own simulated values instead.
        /// </summary>
        void UpdatetPetExp(int nPetLevel = -1, int nPetExp = -1, int nPetMaxExp = -1,bool isUpLevel=false)
        {
            if (nPetLevel == -1)
            {
                if (m_aSelectPet == null)
                {
                    return;
                }
                nPetMaxExp = m_aSelectPet.GetPetLevelExp();
                nPetLevel = m_aSelectPet.PetLevel;
                nPetExp = m_aSelectPet.PetExp;

                if (nPetExp > nPetMaxExp)
                {
                    nPetExp = nPetMaxExp;
                }
            }
            // At max level the bar is drawn full, using the max level's requirement for both
            // numbers.
            if (nPetLevel >= m_aSelectPet.PetMaxLevel)//满级
            {
                nPetMaxExp = m_aSelectPet.GetPetLevelExp(m_aSelectPet.PetMaxLevel);
                nPetExp = nPetMaxExp;
            }
            // A zero requirement is replaced by the current exp, so the bar shows full instead of
            // dividing by zero when the exp is positive.
            if (nPetMaxExp == 0)
            {
                nPetMaxExp = nPetExp;
            }
            if (m_uiPetExp != null)
            {
                m_uiPetExp.text = CTools.ShowWPipecesOver(nPetExp) + "/" + CTools.ShowWPipecesOver(nPetMaxExp);
            }
            if (m_uiPetExpBar != null)
            {
                m_uiPetExpBar.value = (float)nPetExp / (float)nPetMaxExp;
            }
            if (m_uiPetLevel != null)
            {
                m_uiPetLevel.text = nPetLevel + "/" + m_aSelectPet.PetMaxLevel;
            }
            // The level-up effect plays only when the caller marks a level-up and the window
            // logic's IsUpdateLevl agrees.
            if (m_uiEffectUpLevel !=null
                && m_aUiLogic.IsUpdateLevl()
                && isUpLevel)
            {
                m_uiEffectUpLevel.SetUpEffectShowSwitch();
            }
        }

        void UpdateBasiceOrComplete(bool bSetTag = false)
        {
            // Keeps the aptitude tab when its toggle is already on, so refreshing a pet does not
            // jump back to the basic tab.
            if (bSetTag || (m_uiBtnComplete != null && m_uiBtnComplete.value))
            {
                OnClickComplete(null);
            }
            else
            {
                OnClickBasice(null);
            }
        }

        public void InitPetList(bool bRefresh = false)
        {
            if (m_uiPetList != null)
            {
                m_uiPetList.EventSetupObj = SetUpObj;
                // On a refresh with no pet selected, for example after the first pet is added, a
                // pet is chosen after the cells are rebuilt.
                m_uiPetList.RefreshCellCount(m_aUiLogic.arrPetModel.Count, !bRefresh, !bRefresh);
                if (bRefresh)
                {
                    m_uiPetList.Refresh(bRefresh);
                }
                if (bRefresh && m_aSelectPet == null)
                {
                    InitPetParam();
                }
            }
            if (m_uiPetNum != null)
            {
                // Counts above the maximum are wrapped in NGUI colour markup; 12 pets with a limit
                // of 10 shows "[ff0000]12[-]/10".
                string strRed = m_aUiLogic.arrPetModel.Count > PetConfigData.Get().nCanHasPetMaxNum
                ? "[ff0000]" + m_aUiLogic.arrPetModel.Count + "[-]" : m_aUiLogic.arrPetModel.Count.ToString();
                m_uiPetNum.text = strRed + "/" + PetConfigData.Get().nCanHasPetMaxNum;
            }
        }

        void InitPetParam()
        {
            if (m_aUiLogic.arrPetModel != null && m_aUiLogic.arrPetModel.Count > 0)
            {
                // In guidance mode the first pet showing a reincarnation red point is chosen,
                // falling back to the first pet; otherwise the first pet is chosen. An empty list
                // clears the detail panel.
                if (m_aUiLogic.bIsGuidance)
                {
                    CPetModel aPetModel = null;
                    int nLenth = m_aUiLogic.arrPetModel.Count;
                    for (int i = 0; i < nLenth; i++)
                    {
                        if (m_aUiLogic.arrPetModel[i].IsReincarnRedPoint())
                        {
                            aPetModel = m_aUiLogic.arrPetModel[i];
                            break;
                        }
                    }
                    if (aPetModel == null)
                    {
                        aPetModel = m_aUiLogic.arrPetModel[0];
                    }
                    SetUpSelectPetModel(aPetModel);
                }
                else
                {
                    SetUpSelectPetModel(m_aUiLogic.arrPetModel[0]);
                }
            }
            else
            {
                SetUpSelectPetModel(null);
            }
        }

        /// <summary>
        /// Reuses a pooled cell from CellQueue before loading the prefab. Returns null when the
        /// load fails or the prefab has no list-model component. The selected pet's cell gets its
        /// toggle marked.
        /// </summary>
        GameObject SetUpObj(int nIndex)
        {
            GameObject aItem = null;
            try
            {
                if (m_uiPetList.CellQueue.Count > 0)
                {
                    aItem = m_uiPetList.CellQueue.Dequeue();
                }
                else
                {
                    aItem = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetListModel.prefab",
                        m_uiPetList.transform);
                }
                if (aItem == null)
                {
                    return null;
                }
                UiPetListModelPanel aPetListModel = aItem.GetComponent<UiPetListModelPanel>();
                if (aPetListModel == null)
                {
                    UiLogic.RemovePanel(aItem);
                    return null;
                }

                aPetListModel.UiLogic = UiLogic;
                aPetListModel.Init();
                aPetListModel.SetUp(m_aUiLogic.arrPetModel[nIndex], OnClickPetModel, true, false, false, true);
                aPetListModel.SetUpToggleGroup(nToggleGroup);

                if (m_aUiLogic.arrPetModel[nIndex] == m_aSelectPet)
                {
                    aPetListModel.SetUpSelectToggleShow();
                }
                aPetListModel.transform.localPosition = Vector3.zero;
            }
            catch (System.Exception)
            {
                // Any exception is logged with the index and list count, and the partly set-up
                // cell is still returned.
                UnityEngine.Debug.LogError("  nIndex: " + nIndex + "  m_aUiLogic.arrPetModel.length:"
                    + m_aUiLogic.arrPetModel.Count);
            }
            return aItem;
        }

        void OnClickPetModel(CPetModel aPetModel, UiPetListModelPanel panel)
        {
            // Clicking the pet already shown, matched by SpriteID, does nothing, so its feeding
            // state is not reset.
            if (aPetModel == null || (m_aSelectPet != null && aPetModel.SpriteID == m_aSelectPet.SpriteID))
            {
                return;
            }
            SetUpSelectPetModel(aPetModel);
        }
    }
}
