/*
 * Drives the pet skill-study screen: it shows the selected pet's skill slots, lets the player lock
 * some of them, lists the owned skill books, and plays a slot-cycling animation when a study
 * result arrives. Skill slots are built by InitSkill, which rebuilds the lock list, and that list
 * drives the currency price, the book filter and the study request. A study runs in three steps:
 * OnClickStudySkill sends the request, the EventSavePetSkillStudy result starts the Study
 * animation, and StudyEnd rebuilds the slots and plays a finish effect on the replaced slot.
 * Animation timers are keyed to objStudy so they can be stopped as a group, while the
 * finish-effect timer is keyed to the designer itself.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Init subscribes four module events and Release removes the same four, so a handler added in
    /// one must also be removed in the other.
    /// </summary>
    public class UiPetStudySkillDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 没有技能书显示的UI
        /// </summary>
        [SerializeField, Tooltip("没有技能书显示的UI"), Header("开关")]
        private GameObject m_uiNoHasSkillSwitch;

        /// <summary>
        /// 没有锁定技能的时候隐藏货币的挂点
        /// </summary>
        [SerializeField, Tooltip("没有锁定技能的时候隐藏货币的挂点")]
        private GameObject m_uiNoLockSkillSwitch;


        /// <summary>
        /// 宠物详情的挂点
        /// </summary>
        [SerializeField, Tooltip("宠物详情的挂点")]
        private Transform m_uiPetDetailsTraPoint;

        /// <summary>
        /// 宠物详情
        /// </summary>
        [SerializeField, Tooltip("宠物详情")]
        private UiPetDetailsInfoPanel m_uiPetDetails;

        /// <summary>
        /// 技能挂点
        /// </summary>
        [SerializeField, Tooltip("技能挂点")]
        private UITable m_uiSkillTable;

        /// <summary>
        /// 洗练技能需要的金钱图标
        /// </summary>
        [SerializeField, Tooltip("洗练技能需要的金钱图标")]
        private UISprite m_uiConciseSkillNeedMoneyIcon;


        /// <summary>
        /// 洗练技能需要的金钱数量
        /// </summary>
        [SerializeField, Tooltip("洗练技能需要的金钱数量")]
        private UILabel m_uiConciseSkillNeedMoneyNum;


        /// <summary>
        /// 帮助按钮
        /// </summary>
        [SerializeField, Tooltip("帮助按钮"), Header("按钮")]
        private GameObject m_uiBtnHelp;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_uiBtnClose;

        /// <summary>
        /// 学习技能的按钮
        /// </summary>
        [SerializeField, Tooltip("学习技能的按钮")]
        private GameObject m_uiBtnStudySkill;

        /// <summary>
        /// 技能图鉴的按钮
        /// </summary>
        [SerializeField, Tooltip("技能图鉴的按钮")]
        private GameObject m_uiBtnSkillArchive;

        /// <summary>
        /// 向左按钮
        /// </summary>
        [SerializeField, Tooltip("向左按钮")]
        private GameObject m_uiBtnLeft;

        /// <summary>
        /// 向右按钮
        /// </summary>
        [SerializeField, Tooltip("向右按钮")]
        private GameObject m_uiBtnRight;


        /// <summary>
        /// 学习技能的时候切换的框
        /// </summary>
        [SerializeField, Tooltip("学习技能的时候切换的框")]
        private GameObject m_uiStudySkill;

        /// <summary>
        /// 学习技能的时候切换的特效
        /// </summary>
        [SerializeField, Tooltip("学习技能的时候切换的特效")]
        private UiEffectLoadPanel m_uiStudySkillEffect;

        /// <summary>
        /// 学习技能替换的时候的特效
        /// </summary>
        [SerializeField, Tooltip("学习技能替换特效"), Header("特效")]
        private UiEffectLoadPanel m_uiStudySkillFinshEffect;

        /// <summary>
        /// 学习技能替换特效的时间
        /// </summary>
        [SerializeField, Tooltip("学习技能替换特效的时间")]
        private float m_fStudySkillFinshEffectTime = 0.5f;

        /// <summary>
        /// 学习技能替换特效父节点
        /// </summary>
        [SerializeField, Tooltip("学习技能替换特效父节点")]
        private Transform m_uiTraStudySkillFinshPoint;


        /// <summary>
        /// 技能描述
        /// </summary>
        [SerializeField, Tooltip("技能描述")]
        private UILabel m_uiSelectSkillDepict;

        /// <summary>
        /// 学习技能挂点
        /// </summary>
        [SerializeField, Tooltip("学习技能挂点")]
        private UITable m_uiStudySkillTable;

        /// <summary>
        /// 学习技能挂点ScrollView
        /// </summary>
        [SerializeField, Tooltip("学习技能挂点ScrollView")]
        private UIScrollView m_uiStudySkillScrollView;


        /// <summary>
        /// 学习技能的时候的碰撞
        /// </summary>
        [SerializeField, Tooltip("学习技能的时候的碰撞"), Header("新增")]
        private BoxCollider m_uiPlayEffectCollider;


        /// <summary>
        /// Screen logic cast from UiLogic in Init; most methods dereference it, so Init must run
        /// first.
        /// </summary>
        private UiPetStudySkillLogic m_aUiLogic;


        /// <summary>
        /// 当前技能挂点
        /// </summary>
        private List<UiPetSkillModelPanel> m_arrNowSkill;

        /// <summary>
        /// Slot panel whose skill position matched nSelectLockPos in the last slot rebuild; cleared
        /// on Release and on a skill-list update.
        /// </summary>
        private UiPetSkillModelPanel aSelectLockSkill;

        /// <summary>
        /// Skill position reported by the study result, or -1 when there is none; the animation
        /// stops on the slot holding this position, and StudyEnd uses the panel at index nStudyPos
        /// - 1.
        /// </summary>
        private int nStudyPos = -1;

        /// <summary>
        /// Key object for TimeCallBack: every animation timer is started on it, so
        /// StopAllSelf(objStudy) cancels the animation without touching timers keyed to the
        /// designer.
        /// </summary>
        private object objStudy = new object();

        /// <summary>
        /// Item id of the selected skill book; 0 means no book is selected and blocks the study
        /// request.
        /// </summary>
        private int aSelectStudySkillBookId;

        /// <summary>
        /// Skill position treated as selected when slots are built and skipped by the animation; -1
        /// selects and skips nothing.
        /// </summary>
        private int nSelectLockPos = -1;

        /// <summary>
        /// Currency owned and currency required, cached by UpdateConciseMoney; OnClickStudySkill
        /// reads nNeedMoney, so it is only meaningful after that method has run.
        /// </summary>
        private int nHasMoney = -1;
        private int nNeedMoney = -1;

        /// <summary>
        /// Book panels currently shown; cleared and rebuilt by every InitPetSkillBooks call.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_arrPetSkillBook;

        /// <summary>
        /// Skill positions (nSkillPos) the player has locked; replaced with an empty list on every
        /// slot rebuild and on Release, so locks never survive a rebuild.
        /// </summary>
        public List<int> m_aLockSkillList = new List<int>();

        private const float fStudyTime = 1f;
        /// <summary>
        /// Number of fast 0.1 second steps the cycling frame makes before it slows down and starts
        /// looking for the result slot.
        /// </summary>
        private const int nStudyCount = 10;
        private const float fStudyEndOffsetTime = 0.3f;

        /// <summary>
        /// Set by InitSkill to the pet's unlocked slot count, not the total slot count; it bounds
        /// both the lock limit and the animation's index range.
        /// </summary>
        private int m_nMaxSkillNum;

        /// <summary>
        /// 宠物学习技能类型
        /// </summary>
        private EPetStudySkillType m_eStudySkillType;

        /// <summary>
        /// Original parent of the study frame, captured in Init before the animation re-parents the
        /// frame under skill panels.
        /// </summary>
        private Transform m_uiStudySkillPar;

        /// <summary>
        /// 宠物学习技能类型
        /// </summary>
        public enum EPetStudySkillType
        {
            /// <summary>
            /// 默认
            /// </summary>
            Default = 0,

            /// <summary>
            /// 学习
            /// </summary>
            Study = 1,

            /// <summary>
            /// 学习结束
            /// </summary>
            StudyEnd = 2,
        }

        /// <summary>
        /// Animation cursor: the index into m_arrNowSkill where the frame currently sits.
        /// </summary>
        int nStudyIndex;
        /// <summary>
        /// Ticks taken so far; compared with nStudyCount to switch to the slow phase.
        /// </summary>
        int nStudyCountIndex;
        /// <summary>
        /// True once the slow phase has begun; only then does a step check whether it has reached
        /// the result slot.
        /// </summary>
        bool bStudyEnd;
        /// <summary>
        /// Direction of travel, +1 or -1, flipped when the next step would leave 0 to
        /// m_nMaxSkillNum - 1.
        /// </summary>
        int nStudyOffset = 1;
        public override void Init()
        {
            // The handlers below all rely on m_aUiLogic, so nothing is subscribed when the cast
            // fails.
            m_aUiLogic = this.UiLogic as UiPetStudySkillLogic;
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.PetLogic.EventUpdatePetCompleteParam += UpdatePetComplete;
                m_aUiLogic.MoudlePlay.PetLogic.EventSavePetSkillStudy += SavePetSkillStudyResule;
                m_aUiLogic.MoudlePlay.EventCoinNumChanged += RefreshCoinNumChanged;
                m_aUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += RefreshPetSkillItem;
            }
            // The parent must be recorded here, before PlayStudy moves the frame, or
            // SetUpStudyEffect could not put it back.
            if (m_uiStudySkill != null)
            {
                m_uiStudySkillPar = m_uiStudySkill.transform.parent;
            }
            base.Init();
        }

        /// <summary>
        /// Tears the screen down in the reverse direction of Init and ShowFinished: effects
        /// released, cached money and lock state reset, animation timers stopped, effect point
        /// moved back, events unsubscribed.
        /// </summary>
        public override void Release()
        {
            if (m_uiStudySkillFinshEffect != null)
            {
                m_uiStudySkillFinshEffect.Release();
            }
            if (m_uiStudySkillEffect != null)
            {
                m_uiStudySkillEffect.Release();
            }
            // Back to the -1 initial values so a reopened screen does not use the last cost or
            // lock selection.
            nHasMoney = -1;
            nNeedMoney = -1;
            aSelectLockSkill = null;
            nSelectLockPos = -1;
            m_aLockSkillList = new List<int>();
            if (m_uiPetDetails != null)
            {
                m_uiPetDetails.Release();
            }
            // Stops any running study animation so no tick fires after the screen is released.
            TimeCallBack.StopAllSelf(objStudy);
            nStudyPos = -1;
            // The finish effect point may still sit under a skill slot panel; moving it under the
            // designer keeps it from being removed with those panels.
            if (m_uiTraStudySkillFinshPoint != null)
            {
                m_uiTraStudySkillFinshPoint.transform.parent = this.transform;
            }
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.PetLogic.EventUpdatePetCompleteParam -= UpdatePetComplete;
                m_aUiLogic.MoudlePlay.PetLogic.EventSavePetSkillStudy -= SavePetSkillStudyResule;
                m_aUiLogic.MoudlePlay.EventCoinNumChanged -= RefreshCoinNumChanged;
                m_aUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= RefreshPetSkillItem;
            }
            base.Release();
        }


        /// <summary>
        /// Rebuilds the book list only when the changed item is a pet skill book; any other
        /// material change, or an id missing from ItemBaseData, is ignored.
        /// </summary>
        private void RefreshPetSkillItem(int nItemId)
        {
            RENLABEX.Data.ItemBaseData itemData = null;
            if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(nItemId, out itemData) && itemData != null)
            {
                if (itemData.type == (int)EDataType_Item.PetSkill)
                {
                    InitPetSkillBooks();
                }
            }
        }
        /// <summary>
        /// Reacts only to skill-list (ePUPT_ssList) updates for the pet currently shown; a running
        /// animation is stopped and the slots rebuilt from the new list with no lock selected.
        /// </summary>
        private void UpdatePetComplete(string strSpriteID, RENLABEX.Game.E_PetUpdateParamType eType)
        {
            if (m_aUiLogic.aSelectPetModel != null)
            {
                if (m_aUiLogic.aSelectPetModel.SpriteID.Equals(strSpriteID))
                {
                    if (eType == RENLABEX.Game.E_PetUpdateParamType.ePUPT_ssList)
                    {
                        // Stopping first returns the study frame to its original parent before
                        // InitSkill clears the slot panels it may be attached to.
                        StopStudy();
                        nSelectLockPos = -1;
                        aSelectLockSkill = null;
                        InitSkill(EPetStudySkillType.Default);
                    }
                }
            }
        }
        void RefreshCoinNumChanged(E_CoinType type, int oldvalue, int newvalue)
        {
            // Coin changes refresh the display whenever the amount changes.
            if (oldvalue == newvalue)
            {
                return;
            }
            UpdateConciseMoney();
        }

        /// <summary>
        /// ShowFinished does not build skill slots itself; in this class they are built by
        /// UpdatePetComplete on a skill-list update, or at the end of a study.
        /// </summary>
        public override void ShowFinished()
        {
            if (m_aUiLogic != null)
            {
                // Pet details and arrows go first so the pet model is set before the buttons and
                // books that read it.
                UpdatePetParam();
                InitBtn();
                InitUi();
                InitPetSkillBooks();
            }
            base.ShowFinished();
        }

        /// <summary>
        /// Turns the lock count into an index for PetStudySkillLockMoney: 0 locks and 1 lock both
        /// give 0, 2 locks give 1, 3 give 2, so the first lock costs the same as none.
        /// </summary>
        public int GetLockSkillBookCount()
        {
            int nReult = 0;
            if (m_aLockSkillList.Count > 0)
            {
                return m_aLockSkillList.Count - 1;
            }
            return nReult;
        }


        /// <summary>
        /// Sets the default skill description, the currency icon for the current lock count, and
        /// both effects, then shows the idle state: study frame hidden, cost refreshed, tap
        /// collider off.
        /// </summary>
        private void InitUi()
        {
            if (m_uiSelectSkillDepict != null)
            {
                m_uiSelectSkillDepict.text = CTools.GetTextByStrID(90098506);
            }
            if (m_uiConciseSkillNeedMoneyIcon != null)
            {
                RENLABEX.Data.ItemBaseData itemBaseData= null;
                // The icon comes from the item id in the price entry for the current lock count;
                // if ItemBaseData has no such item, the icon stays as it was.
                if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(RENLABEX.Data.PetConfigData.Get().PetStudySkillLockMoney[GetLockSkillBookCount()].nID, out itemBaseData))
                {
                    SetIcon(m_uiConciseSkillNeedMoneyIcon, itemBaseData.icon);
                }
            }     
            if (m_uiStudySkillEffect != null)
            {
                m_uiStudySkillEffect.UiLogic = this.UiLogic;
                m_uiStudySkillEffect.Init();
            }
            if (m_uiStudySkillFinshEffect!=null)
            {
                m_uiStudySkillFinshEffect.UiLogic = this.UiLogic;
                m_uiStudySkillFinshEffect.Init();
            }
            CommonDesigner.SetObjectVisable(m_uiStudySkill, false);
            UpdateConciseMoney();
            // The tap collider is only enabled while the study animation plays, so it starts
            // disabled.
            SetUpPlayEffectColliderEnabled(false);
        }

        /// <summary>
        ///  开关用来点击的Collider
        /// </summary>
        /// <param name="bCanCollider"></param>
        private void SetUpPlayEffectColliderEnabled(bool bCanCollider)
        {
            if (m_uiPlayEffectCollider != null)
            {
                m_uiPlayEffectCollider.enabled = bCanCollider;
            }
        }

        /// <summary>
        /// The frame is returned to its original parent before being shown or hidden, so a hidden
        /// frame is never left under a slot panel that a later rebuild clears.
        /// </summary>
        private void SetUpStudyEffect(bool bShow)
        {
            if (m_uiStudySkill != null)
            {
                m_uiStudySkill.transform.parent = m_uiStudySkillPar;
            }
            CommonDesigner.SetObjectVisable(m_uiStudySkill, bShow);
            if (m_uiStudySkillEffect != null)
            {
                m_uiStudySkillEffect.SetUpEffectShowSwitch(bShow);
            }
        }

        /// <summary>
        /// Wires every button that is assigned; onClick is assigned rather than added, so calling
        /// this again replaces the handlers instead of stacking them.
        /// </summary>
        private void InitBtn()
        {
            if (m_uiBtnLeft != null)
            {
                UIEventListener.Get(m_uiBtnLeft).onClick = OnClickLeft;
            }

            if (m_uiBtnRight != null)
            {
                UIEventListener.Get(m_uiBtnRight).onClick = OnClickRight;
            }
            if (m_uiBtnClose != null)
            {
                UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
            }
            if (m_uiBtnHelp != null)
            {
                UIEventListener.Get(m_uiBtnHelp).onClick = OnClickHelp;
            }
            if (m_uiBtnStudySkill != null)
            {
                UIEventListener.Get(m_uiBtnStudySkill).onClick = OnClickStudySkill;
            }
            if (m_uiBtnSkillArchive != null)
            {
                UIEventListener.Get(m_uiBtnSkillArchive).onClick = OnClickSkillArchive;
            }

            if (m_uiPlayEffectCollider != null)
            {
                UIEventListener.Get(m_uiPlayEffectCollider.gameObject).onClick = OnClickPlayEffectCollider;
            }
        }

        /// <summary>
        /// 学习技能
        /// </summary>
        /// <param name="go"></param>
        private void OnClickStudySkill(GameObject go)
        {
            // Checks run in order: a book is selected, the currency for the current lock count is
            // enough, and at least as many copies of the book are owned as skills are locked; the
            // first failing check stops the request.
            if (m_aUiLogic != null)
            {
                if (aSelectStudySkillBookId == 0)
                {
                    m_aUiLogic.MoudlePlay.ShowNotice(90098480);
                    return;
                }
                List<int> LtLockSkill = new List<int>();
                LtLockSkill.AddRange(m_aLockSkillList);

                // Uses nNeedMoney cached by UpdateConciseMoney; even with no locks, entry 0's
                // amount is checked.
                if (!m_aUiLogic.MoudlePlay.ItemLogic.IsConsumeItemEnough(RENLABEX.Data.PetConfigData.Get().PetStudySkillLockMoney[GetLockSkillBookCount()].nID, nNeedMoney))
                {
                    return;
                }
                // Example: with 2 locked skills and 1 copy of the selected book the request is
                // refused with a notice.
                if (m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aSelectStudySkillBookId) < m_aLockSkillList.Count)
                {
                    m_aUiLogic.MoudlePlay.ShowNotice(90162674);
                    return;
                }
                // The result comes back through EventSavePetSkillStudy, handled by
                // SavePetSkillStudyResule, which starts the animation.
                m_aUiLogic.OnClickStudy(aSelectStudySkillBookId, m_aLockSkillList);
            }
        }

        /// <summary>
        /// Tapping during the Study animation skips it: pending ticks are cancelled and the result
        /// is shown at once; taps in other states do nothing.
        /// </summary>
        private void OnClickPlayEffectCollider(GameObject go)
        {
            if (m_eStudySkillType == EPetStudySkillType.Study)
            {
                TimeCallBack.StopAllSelf(objStudy);
                InitSkill(EPetStudySkillType.StudyEnd);
            }
        }
        /// <summary>
        /// 技能图鉴
        /// </summary>
        /// <param name="go"></param>
        private void OnClickSkillArchive(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.PetLogic.UIPetArchiveLogic.Open(PetArchiveType.SkillArchive);
            }
        }

        /// <summary>
        /// Refreshes everything tied to the selected pet: details panel, the pet's own parameters,
        /// and which arrow buttons to show; called on show and after switching pets.
        /// </summary>
        private void UpdatePetParam()
        {
            InitPetModel();
            if (m_aUiLogic.aSelectPetModel != null)
            {
                m_aUiLogic.aSelectPetModel.UpdatePetCompleteParam();
            }
            UpdateBtnShow();
        }

        /// <summary>
        /// The logic decides, through the ref flags, whether an earlier or later pet exists; both
        /// arrows stay hidden unless it sets them.
        /// </summary>
        private void UpdateBtnShow()
        {
            bool bLeft = false;
            bool bRight = false;
            m_aUiLogic.UpdateArrows(ref bLeft, ref bRight);

            CommonDesigner.SetObjectVisable(m_uiBtnLeft, bLeft);
            CommonDesigner.SetObjectVisable(m_uiBtnRight, bRight);
        }

        /// <summary>
        /// Creates the details panel from its prefab only when none is assigned, then on every call
        /// re-inits it and binds the current pet.
        /// </summary>
        private void InitPetModel()
        {
            if (m_uiPetDetails == null)
            {
                if (m_uiPetDetailsTraPoint == null)
                {
                    return;
                }
                GameObject go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_leftPetShow.prefab", m_uiPetDetailsTraPoint);
                if (go == null)
                {
                    return;
                }
                m_uiPetDetails = go.GetComponent<UiPetDetailsInfoPanel>();
                // A prefab instance without the expected component is removed at once so no unused
                // object stays under the point.
                if (m_uiPetDetails == null)
                {
                    this.UiLogic.RemovePanel(go);
                    return;
                }

            }
            m_uiPetDetails.UiLogic = this.UiLogic;
            m_uiPetDetails.Init();
            m_uiPetDetails.SetUp(m_aUiLogic.aSelectPetModel);
        }

        private void OnClickHelp(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.ePetStudySkill);
            }
        }
        private void OnClickClose(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.Close();
            }
        }

        /// <summary>
        /// The details refresh only when the logic reports that the selection actually moved.
        /// </summary>
        private void OnClickRight(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                if (m_aUiLogic.OnClickRight())
                {
                    UpdatePetParam();
                }
            }
        }

        private void OnClickLeft(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                if (m_aUiLogic.OnClickLeft())
                {
                    UpdatePetParam();
                }
            }
        }

        /// <summary>
        /// 初始化宠物技能
        /// </summary>
        /// <param name="traPoint"></param>
        /// <param name="arrSkill"></param>
        /// <param name="arrPanel"></param>
        private void InitSkill(UITable traPoint, List<RENLABEX.Game.CPetSkillModel> arrSkill, int nMaxSkillNum,int nMaxLockNum,bool bShowLock, out List<UiPetSkillModelPanel> arrPanel)
        {
            // Builds nMaxSkillNum slot panels under traPoint: the first nMaxLockNum slots are
            // open, the rest show as Lock. An open slot holding a non-zero skill gets SetUpLock
            // or, when its position equals nSelectLockPos, CanelLock (only when bShowLock), and an
            // empty open slot gets Equip. Example with 4 open slots and 2 skills: slots 0-1
            // lockable, 2-3 Equip, 4-5 Lock. The lock click handler is only given to slots that
            // have skill data.
            arrPanel = new List<UiPetSkillModelPanel>();
            if (traPoint == null || arrSkill == null)
            {
                return;
            }
            GameObject GosSkillModel = null;
            UiPetSkillModelPanel PanSkillModel = null;
            bool bLoadSkillData = false;
            E_PetSkillState eSkillState = E_PetSkillState.None;
            // Rebuilding the slots drops every lock; the UI lock marks are recreated from
            // nSelectLockPos only, so the list must start empty to match them.
            m_aLockSkillList = new List<int>();
            System.Action<UiPetSkillModelPanel> action = null;
            // Stores the open slot count, which limits locks and the animation range.
            m_nMaxSkillNum = nMaxLockNum;
            if (bShowLock)
            {
                action = (obj) => OnClickSetUpLock(obj);
            }
            for (int i = 0; i < nMaxSkillNum; i++)
            {
                GosSkillModel = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetSkillItemModel.prefab", traPoint.transform);
                if (GosSkillModel == null)
                {
                    continue;
                }
                PanSkillModel = GosSkillModel.GetComponent<UiPetSkillModelPanel>();
                if (PanSkillModel == null)
                {
                    this.UiLogic.RemovePanel(GosSkillModel);
                    continue;
                }
                PanSkillModel.UiLogic = this.UiLogic;
                PanSkillModel.Init();
                // Slots past the end of the pet's skill list get no skill data and no click
                // handler.
                bLoadSkillData = i < arrSkill.Count;
                if (i < nMaxLockNum)
                {
                    //需要判断的状态  当前锁定还是取消锁定  还没有技能的时候锁定 
                    if (i < arrSkill.Count && arrSkill[i].nSkillId != 0 && bShowLock)
                    {
                        // The matching panel is kept in aSelectLockSkill.
                        if (arrSkill[i] != null && arrSkill[i].nSkillPos == nSelectLockPos)
                        {
                            eSkillState = E_PetSkillState.CanelLock;
                            aSelectLockSkill = PanSkillModel;
                        }
                        else
                        {
                            eSkillState = E_PetSkillState.SetUpLock;
                        }
                    }
                    else
                    {
                        eSkillState = E_PetSkillState.Equip;
                    }
                }
                else
                {
                    eSkillState = E_PetSkillState.Lock;
                }
                PanSkillModel.SetUpSkill(m_aUiLogic.aSelectPetModel, bLoadSkillData ? arrSkill[i] : null, eSkillState, bLoadSkillData ? action : null);
                arrPanel.Add(PanSkillModel);
            }
            // Lays the new panels out once, after all have been added.
            traPoint.Reposition();
        }

        /// <summary>
        /// Toggles the lock on a slot, only while no study is playing. Locking is refused when the
        /// list already holds m_nMaxSkillNum - 1 positions, e.g. with 4 open slots at most 3 can be
        /// locked. Books and price are refreshed afterwards because both depend on the lock count.
        /// </summary>
        private void OnClickSetUpLock(UiPetSkillModelPanel panel)
        {
            if (m_eStudySkillType != EPetStudySkillType.Default)
            {
                return;
            }
            if (panel.m_aSelectLockPetSkill)
            {
                if (m_aLockSkillList.Count >= m_nMaxSkillNum - 1)
                {
                    m_aUiLogic.MoudlePlay.ShowNotice(90162672);
                    return;
                }

                panel.SetUpLock(E_PetSkillState.CanelLock);
                // The skill position, not the panel index, is stored, and that is what the study
                // request sends.
                m_aLockSkillList.Add(panel.aPetSkillModel.nSkillPos);
                InitPetSkillBooks();
            }
            else
            {
                panel.SetUpLock(E_PetSkillState.SetUpLock);
                m_aLockSkillList.Remove(panel.aPetSkillModel.nSkillPos);
                InitPetSkillBooks();
            }
            UpdateConciseMoney();
        }


        /// <summary>
        /// Shows the cost holder only when something is locked, then reads the price entry for the
        /// current lock count: nID is the currency item and nValue the amount needed. Text is
        /// "need/have", with the owned amount wrapped in NGUI red markup when short, e.g. need 50
        /// and own 30 gives "50/" plus a red 30.
        /// </summary>
        private void UpdateConciseMoney()
        {
            CommonDesigner.SetObjectVisable(m_uiNoLockSkillSwitch, m_aLockSkillList.Count > 0);
            if (m_uiConciseSkillNeedMoneyNum != null)
            {
                nHasMoney = m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(RENLABEX.Data.PetConfigData.Get().PetStudySkillLockMoney[GetLockSkillBookCount()].nID);
                nNeedMoney = RENLABEX.Data.PetConfigData.Get().PetStudySkillLockMoney[GetLockSkillBookCount()].nValue;
                m_uiConciseSkillNeedMoneyNum.text = nNeedMoney.ToString() + "/" + (nHasMoney >= nNeedMoney ? CTools.ShowWPipecesOver(nHasMoney) : "[ff0000]" + CTools.ShowWPipecesOver(nHasMoney) + "[-]");
            }
        }

        /// <summary>
        /// 初始化宠物技能
        /// </summary>
        private void InitSkill(EPetStudySkillType eType)
        {
            //当前技能数量上限
            int nMaxSkillNum = 6;
            int nUnLockSkillNum = m_aUiLogic.aSelectPetModel.GetPetUnlockSkillNum();
            // The state is stored before the switch so click handlers see the new state while it
            // is being applied.
            m_eStudySkillType = eType;
            switch (eType)
            {
                case EPetStudySkillType.Default:
                    {
                        if (m_uiTraStudySkillFinshPoint != null)
                        {
                            m_uiTraStudySkillFinshPoint.transform.parent = this.transform;
                        }
                        // The effect point is moved back first, then the old slot panels are
                        // cleared and rebuilt from the pet's current skills.
                        ToolsForUI.ClearPanelList(ref m_arrNowSkill, this.UiLogic);
                        InitSkill(m_uiSkillTable, m_aUiLogic.aSelectPetModel.PetSkillManage.aPetSkill, nMaxSkillNum, nUnLockSkillNum, true, out this.m_arrNowSkill);
                        UpdateConciseMoney();
                    }
                    break;
                case EPetStudySkillType.Study:
                    {
                        PlayStudyAnimate();
                    }
                    break;
                case EPetStudySkillType.StudyEnd:
                    {
                        // StudyEnd first leaves the animation state, then rebuilds the slots so
                        // the learned skill shows, and finally plays the finish effect on the slot
                        // at nStudyPos - 1.
                        SetUpPlayEffectColliderEnabled(false);
                        SetUpStudyEffect(false);
                        InitSkill(EPetStudySkillType.Default);
                        if (m_uiPetDetails != null)
                        {
                            m_uiPetDetails.UpdateParam();
                        }
                        // Only a valid index gets the effect: nStudyPos 3 with 6 panels uses index
                        // 2, while nStudyPos -1 gives -2 and skips the effect.
                        if (m_arrNowSkill != null && m_arrNowSkill.Count > nStudyPos - 1 && nStudyPos - 1 >= 0)
                        {
                            if (m_uiTraStudySkillFinshPoint != null)
                            {
                                // The effect point is moved under the replaced slot's panel.
                                // Release and the Default pass move it back under this designer so
                                // it is not destroyed along with the skill panels that get cleared.
                                m_uiTraStudySkillFinshPoint.transform.parent = m_arrNowSkill[nStudyPos - 1].transform;
                                m_uiTraStudySkillFinshPoint.transform.localPosition = Vector3.zero;
                            }
                            // Keyed to the designer, not objStudy, so StopStudy and tap-to-skip do
                            // not cancel it; after m_fStudySkillFinshEffectTime seconds it hides
                            // the effect and opens the GS value window.
                            TimeCallBack.BeginForNormalCallBack(this, m_fStudySkillFinshEffectTime, (obj) =>
                            {
                                if (m_uiStudySkillFinshEffect != null)
                                {
                                    m_uiStudySkillFinshEffect.SetActive(false);
                                }
                                if (m_aUiLogic != null)
                                {
                                    m_aUiLogic.OpenRefreshGsValueUi();
                                }
                            });
                            if (m_uiStudySkillFinshEffect != null)
                            {
                                m_uiStudySkillFinshEffect.SetActive(true);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 让学习终止
        /// </summary>
        private void StopStudy()
        {
            // Cancels every animation timer and hides the study frame, putting it back under its
            // original parent.
            TimeCallBack.StopAllSelf(objStudy);
            SetUpStudyEffect(false);
        }

        /// <summary>
        /// Resets the cursor to slot 0 moving right, makes one step at once, then repeats a step
        /// every 0.1 seconds. Without a study frame the animation is skipped and the result is
        /// shown directly.
        /// </summary>
        private void PlayStudyAnimate()
        {
            if (m_uiStudySkill != null)
            {
                SetUpStudyEffect(true);
                nStudyIndex = 0;
                nStudyCountIndex = 0;
                nStudyOffset = 1;
                bStudyEnd = false;
                // Passing null calls the object overload, so the first step is counted like a
                // timer tick.
                PlayStudy(null);
                SetUpPlayEffectColliderEnabled(true);
                TimeCallBack.BeginForNormalCallBack(objStudy, 0.1f, PlayStudy, TimeCallBack.E_Style.E_Style_Repeat);
            }
            else
            {
                InitSkill(EPetStudySkillType.StudyEnd);
            }
        }

        /// <summary>
        /// Timer tick: the first nStudyCount ticks (this includes the immediate call) move the
        /// frame at 0.1 seconds. The next tick only swaps to a 0.4 second repeat and sets
        /// bStudyEnd, without moving. Every later tick moves the frame and checks for the result
        /// slot.
        /// </summary>
        private void PlayStudy(object iTarget)
        {
            // The !bStudyEnd guard keeps the switch from firing again, since nStudyCountIndex
            // keeps growing in the slow phase.
            if (nStudyCountIndex >= nStudyCount && !bStudyEnd)
            {
                TimeCallBack.StopAllSelf(objStudy);
                bStudyEnd = true;
                TimeCallBack.BeginForNormalCallBack(objStudy, 0.4f, PlayStudy, TimeCallBack.E_Style.E_Style_Repeat);
                return;
            }
            PlayStudy(bStudyEnd);
            nStudyCountIndex++;
        }
        /// <summary>
        /// Moves the frame one slot, bouncing between 0 and m_nMaxSkillNum - 1. With 3 open slots,
        /// starting at 0 moving right, it visits 1, 2, 1, 0, 1 and so on; the first step lands on
        /// slot 1, not 0.
        /// </summary>
        private void PlayStudy(bool bEnd = false)
        {
            // Steps over slot index nSelectLockPos - 1, e.g. nSelectLockPos 2 makes the frame jump
            // from 0 straight to 2. With nSelectLockPos -1 the target is -2, which the sum (never
            // below -1) cannot reach.
            if (nStudyIndex + nStudyOffset == nSelectLockPos - 1)
            {
                nStudyIndex = nStudyIndex + nStudyOffset;
            }
            // If the step, after any skip, would leave the range, the direction flips before
            // moving.
            if (nStudyIndex + nStudyOffset < 0 || nStudyIndex + nStudyOffset >= m_nMaxSkillNum)
            {
                nStudyOffset = -nStudyOffset;
            }
            if (nStudyIndex + nStudyOffset >= 0 && nStudyIndex + nStudyOffset < m_nMaxSkillNum)
            {
                nStudyIndex = nStudyIndex + nStudyOffset;
            }
            if (m_uiStudySkill != null)
            {
                // Hiding and re-showing the frame on each step restarts whatever the frame plays
                // when it becomes active.
                CommonDesigner.SetObjectVisable(m_uiStudySkill, false);
                CommonDesigner.SetObjectVisable(m_uiStudySkill, true);
                // The frame is parented to the current slot panel so it moves with that slot's
                // layout.
                m_uiStudySkill.transform.parent = m_arrNowSkill[nStudyIndex].transform;
                m_uiStudySkill.transform.localPosition = Vector3.zero;
            }

            if (bEnd)
            {
                // In the slow phase, once the frame sits on the slot whose skill position equals
                // nStudyPos, the repeat timer stops and StudyEnd follows 0.5 seconds later on
                // objStudy, so a tap can still skip it.
                if (m_arrNowSkill[nStudyIndex].aPetSkillModel != null && m_arrNowSkill[nStudyIndex].aPetSkillModel.nSkillPos == nStudyPos)
                {
                    TimeCallBack.StopAllSelf(objStudy);
                    TimeCallBack.BeginForNormalCallBack(objStudy, 0.5f, (obj) =>
                    {
                        InitSkill(EPetStudySkillType.StudyEnd);
                    });
                }
            }
        }

        /// <summary>
        /// 存储的结果
        /// </summary>
        private void SavePetSkillStudyResule(string strSpriteId, int nPetSkillPos)
        {
            // Handles the study result only for the pet on screen: it stores the changed position,
            // clears the book selection and description, and starts the Study animation.
            if (m_aUiLogic.aSelectPetModel != null)
            {
                if (m_aUiLogic.aSelectPetModel.SpriteID.Equals(strSpriteId))
                {
                    nStudyPos = nPetSkillPos;
                    // Clearing the book id means the next request needs a new book selection.
                    aSelectStudySkillBookId = 0;
                    if (m_uiSelectSkillDepict != null)
                    {
                        m_uiSelectSkillDepict.text = CTools.GetTextByStrID(90098506);
                    }
                    InitSkill(EPetStudySkillType.Study);
                }
            }
        }


        /// <summary>
        /// 初始化宠物技能书
        /// </summary>
        private void InitPetSkillBooks()
        {
            // Rebuilds the book list: books are sorted, stacks of the same model are merged with
            // their counts summed, and books with fewer copies than locked skills are left out.
            if (m_uiStudySkillTable == null)
            {
                return;
            }
            // Old panels are removed before the list is replaced so none are left in the table.
            ToolsForUI.ClearPanelList(ref m_arrPetSkillBook, this.UiLogic);
            m_arrPetSkillBook = new List<UiCommonSmallItemPanel>();
            var arrItem = m_aUiLogic.MoudlePlay.ItemLogic.GetPetSkillBook();
            // With no books at all, the no-book UI is shown and the previous panels stay cleared.
            if (arrItem == null || arrItem.Count == 0)
            {
                CommonDesigner.SetObjectVisable(m_uiNoHasSkillSwitch, true);
                return;
            }
            // Sorting puts stacks of one model next to each other, which the merge loop below
            // relies on.
            arrItem.Sort(SortSkillBoos);
            List<RENLABEX.Data.ItemBaseData> LtSkillItem = new List<RENLABEX.Data.ItemBaseData>();
            List<int> LtSkillNum = new List<int>();
            int nLastModelId = 0;
            int nNowNum = 0;
            int nAddOffset = 0;
            for (int i = 0; i < arrItem.Count; i++)
            {
                LtSkillItem.Add(arrItem[i].Meta.aModelData);
                nLastModelId = arrItem[i].Meta.nModelId;
                nNowNum = arrItem[i].Count;
                // Adds counts of the following stacks while they share the model id. Example:
                // stacks A:3, A:2, B:1 give items A and B with counts 5 and 1, and i jumps to the
                // last A stack.
                for (int j = i + 1; j < arrItem.Count; j++)
                {
                    if (arrItem[j].Meta.nModelId == nLastModelId)
                    {
                        nNowNum += arrItem[j].Count;
                        nAddOffset = j;
                    }
                    else
                    {
                        break;
                    }
                }
                i = nAddOffset > i ? nAddOffset : i;
                LtSkillNum.Add(nNowNum);
            }
            if (LtSkillItem.Count != LtSkillNum.Count)
            {
                LiteCommon.BLog.E(this, "LtSkillItem.Count != ltSkillNum.Count");
            }
            GameObject GosSkillModel = null;
            UiCommonSmallItemPanel PanSkillModel = null;
            for (int i = 0; i < LtSkillItem.Count; i++)
            {
                // A book is only listed when it has at least one copy per locked skill, e.g. with
                // 2 locks a book with a single copy is hidden.
                if (LtSkillNum[i] < m_aLockSkillList.Count)
                {
                    continue;
                }
                GosSkillModel = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", m_uiStudySkillTable.transform);
                if (GosSkillModel == null)
                {
                    continue;
                }
                PanSkillModel = GosSkillModel.GetComponent<UiCommonSmallItemPanel>();
                if (PanSkillModel == null)
                {
                    this.UiLogic.RemovePanel(GosSkillModel);
                    continue;
                }
                PanSkillModel.UiLogic = this.UiLogic;
                PanSkillModel.Init();

                if (LtSkillNum[i] >= m_aLockSkillList.Count)
                {
                    PanSkillModel.SetItemData(LtSkillItem[i], LtSkillNum[i], false, (obj) => OnClickSkillBoos(obj));
                    m_arrPetSkillBook.Add(PanSkillModel);
                }

            }

            m_uiStudySkillTable.Reposition();
            if (m_uiStudySkillScrollView != null)
            {
                m_uiStudySkillScrollView.ResetPosition();
            }
            // Reaching this line means at least one book was found, so the no-book UI is hidden
            // even if every book was filtered out by the lock count.
            CommonDesigner.SetObjectVisable(m_uiNoHasSkillSwitch, arrItem.Count <= 0);
        }

        /// <summary>
        /// Comparer for the book list: higher quality first, then higher model id first; equal
        /// quality and model give 0, so stacks of one model end up together.
        /// </summary>
        private int SortSkillBoos(RENLABEX.Game.CItemBaseCell x, RENLABEX.Game.CItemBaseCell y)
        {
            //品质排序
            if (x.Meta.aModelData.quality > y.Meta.aModelData.quality)
            {
                return -1;
            }
            else if (x.Meta.aModelData.quality < y.Meta.aModelData.quality)
            {
                return 1;
            }
            if (x.Meta.nModelId > y.Meta.nModelId)
            {
                return -1;
            }
            else if (x.Meta.nModelId < y.Meta.nModelId)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Selects a book only while no study is playing: marks its toggle, stores its item id for
        /// the request, and shows its skill description.
        /// </summary>
        private void OnClickSkillBoos(GameObject go)
        {
            if (m_eStudySkillType != EPetStudySkillType.Default)
            {
                return;
            }
            UiCommonSmallItemPanel PanSkillModel = go.GetComponent<UiCommonSmallItemPanel>();
            if (PanSkillModel != null && PanSkillModel.ItemData != null)
            {
                if (PanSkillModel.m_uiToggleSelect != null)
                {
                    PanSkillModel.m_uiToggleSelect.enabled = true;
                    PanSkillModel.m_uiToggleSelect.Set(true);
                }
                // The item id, not the model id, is what the study request sends and what the
                // owned-copy check counts.
                aSelectStudySkillBookId = PanSkillModel.ItemData.iId;
                if (m_uiSelectSkillDepict != null)
                {
                    RENLABEX.Data.PetSkillData petSkillData = null;
                    // para4 of the item is used as the key into PetSkillData; when no entry exists
                    // the description is left unchanged.
                    if (RENLABEX.Data.PetSkillData.Dict.TryGetValue(PanSkillModel.ItemData.para4, out petSkillData))
                    {
                        if (petSkillData!= null)
                        {
                            m_uiSelectSkillDepict.text = PanSkillModel.ItemData.name + ":" + petSkillData.strSkillDepict;
                        }
                    }
                }
            }
        }
    }
}
