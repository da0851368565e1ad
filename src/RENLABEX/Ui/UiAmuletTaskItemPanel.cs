/*
 * Renders one amulet task row from an AmuletTaskModel that pairs static task data with runtime
 * task info. Setup fills the icon, name, progress, first reward and the button look from the task
 * state. It remembers the previous task id and state, so the claim effect plays only when the same
 * task moves from canTake to hasTake. Setup runs when a model is bound and on OnUpdate, which can
 * delay it by the logic's EffectPlayTime. A click forwards the model to the owning
 * UiAmuletMainLogic.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAmuletTaskItemPanel : UiDataModelBasePanel<UiAmuletMainLogic.AmuletTaskModel>
    {
        #region Inspector

        /// <summary>
        /// 任务icon
        /// </summary>
        [UnityEngine.HeaderAttribute("任务icon")]
        [SerializeField]
        private UISprite m_spriteIcon;

        /// <summary>
        /// 任务名称
        /// </summary>
        [UnityEngine.HeaderAttribute("任务名称")]
        [SerializeField]
        private UILabel m_labelName;

        /// <summary>
        /// 任务进度
        /// </summary>
        [UnityEngine.HeaderAttribute("任务进度")]
        [SerializeField]
        private UILabel m_labelProgress;

        /// <summary>
        /// 奖励icon
        /// </summary>
        [UnityEngine.HeaderAttribute("奖励Icon")]
        [SerializeField]
        private UISprite m_spriteReward;

        /// <summary>
        /// 奖励数量
        /// </summary>
        [UnityEngine.HeaderAttribute("奖励数量")]
        [SerializeField]
        private UILabel m_labelReward;

        /// <summary>
        /// 按钮背景
        /// </summary>
        [UnityEngine.HeaderAttribute("按钮背景")]
        [SerializeField]
        private RenlabexUISprite m_spriteBtn;

        /// <summary>
        /// 按钮文字
        /// </summary>
        [UnityEngine.HeaderAttribute("按钮文字")]
        [SerializeField]
        private UILabel m_labelBtn;

        /// <summary>
        /// 领取红点
        /// </summary>
        [UnityEngine.HeaderAttribute("红点")]
        [SerializeField]
        private GameObject m_objRedPoint;

        /// <summary>
        /// 点击碰撞
        /// </summary>
        [UnityEngine.HeaderAttribute("点击碰撞")]
        [SerializeField]
        private GameObject m_objClick;

        /// <summary>
        /// 领取完成特效
        /// </summary>
        [UnityEngine.HeaderAttribute("领取完成特效")]
        [SerializeField]
        private UiEffectLoadPanel m_effGet;

        #endregion

        #region 内部字段

        /// <summary>
        /// Set in Init by casting UiLogic; it is null if UiLogic is not a UiAmuletMainLogic.
        /// </summary>
        private UiAmuletMainLogic m_iUiLogic;
        /// <summary>
        /// The id and state seen by the previous Setup; the next Setup compares against them to
        /// detect a claim.
        /// </summary>
        private int m_nTasjId = 0;
        private AmuletTaskState m_eTaskState = AmuletTaskState.None;

        #endregion

        #region 初始化

        public override void Init()
        {
            base.Init();

            m_iUiLogic = UiLogic as UiAmuletMainLogic;

            ToolsForUI.AddClickEvent(m_objClick, OnClickBtn);
        }

        public override void Release()
        {
            // Clearing the remembered id and state keeps a recycled row from playing the claim
            // effect for its next model.
            m_nTasjId = 0;
            m_eTaskState = AmuletTaskState.None;
            // Cancels any delayed Setup still pending for this row.
            TimeCallBack.StopAllSelf(this);

            base.Release();
        }
        #endregion

        #region NGUIPanelBase

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();

            // Setup needs both the data and the info; without either, the row keeps what it showed
            // before.
            if (Model.TaskData == null || Model.TaskInfo == null)
            {
                return;
            }

            Setup();
        }

        #endregion

        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);

            bool bImmediately = false;

            if (pars != null && 0 < pars.Length)
            {
                // A first parameter, if given, must be a bool; true delays the refresh.
                bImmediately = (bool)pars[0];
            }

            if (bImmediately)
            {
                // Earlier pending callbacks are cancelled first, so two quick delayed updates give
                // a single Setup, EffectPlayTime after the second.
                TimeCallBack.StopAllSelf(this);

                TimeCallBack.BeginForNormalCallBack(this, m_iUiLogic.EffectPlayTime, (object p) =>
                {
                    Setup();
                });
            }
            else
            {
                Setup();
            }
        }

        #region 界面逻辑

        private void Setup()
        {
            if (Model.TaskData == null || Model.TaskInfo == null)
            {
                return;
            }

            if (m_effGet != null)
            {
                bool bEffGetShow = false;

                // Example: the last Setup saw task 5 as canTake and the model now has task 5 as
                // hasTake, so the effect shows; a different id or any other pair of states hides
                // it.
                if (m_nTasjId == Model.TaskInfo.nTaskId
                && m_eTaskState == AmuletTaskState.canTake
                && Model.TaskInfo.eTaskState == AmuletTaskState.hasTake)
                {
                    bEffGetShow = true;
                }

                m_effGet.SetActive(bEffGetShow);
            }

            // Stored only after the comparison, so the next Setup compares against this one.
            m_nTasjId = Model.TaskInfo.nTaskId;
            m_eTaskState = Model.TaskInfo.eTaskState;

            //任务icon
            SetIcon(m_spriteIcon, Model.TaskData.Amulettaskicon);

            //任务名称
            if (m_labelName)
                m_labelName.text = CTools.GetTextByStrID(Model.TaskData.Amulettaskname);

            //任务进度
            if (m_labelProgress)
            {
                // The progress text id is formatted with the current and the maximum count.
                m_labelProgress.text = CTools.GetTextByStrID(90098343, Model.TaskInfo.nCurNum, Model.TaskInfo.nMaxNum);
            }

            //奖励物品
            if (Model.TaskData.RewardItemNeed != null && 0 < Model.TaskData.RewardItemNeed.Length)
            {
                // Only the first reward entry is shown; with no entries, the reward icon and label
                // keep their previous contents.
                ItemNeed tItemNeed = Model.TaskData.RewardItemNeed[0];
                SetIcon(m_spriteReward, tItemNeed.aItemData.icon);

                if (m_labelReward != null)
                {
                    m_labelReward.text = ToolsForUI.GetOverCount(tItemNeed.nNumber);
                }
            }

            //领取情况
            AmuletTaskState eTaskState = Model.TaskInfo.eTaskState;

            // The button sprite id depends only on whether the task is claimable.
            SetIcon(m_spriteBtn, eTaskState == AmuletTaskState.canTake ? 91203068 : 91203067);
            CTools.SetActive(m_objRedPoint, eTaskState == AmuletTaskState.canTake);
            // The button background is hidden once the reward has been claimed.
            CommonDesigner.SetObjectVisable(m_spriteBtn, !(eTaskState == AmuletTaskState.hasTake));

            if (m_labelBtn != null)
            {
                // The default text covers every state other than hasTake and canTake.
                int nTextId = 90098175;

                if (eTaskState == AmuletTaskState.hasTake)
                {
                    //已领取
                    nTextId = 90171104;
                }
                else if (eTaskState == AmuletTaskState.canTake)
                {
                    nTextId = 90091364;
                }

                m_labelBtn.text = CTools.GetTextByStrID(nTextId);
            }
        }

        #endregion

        /// <summary>
        /// 点击按钮
        /// </summary>
        private void OnClickBtn(GameObject go)
        {
            // The click passes the current model on unchanged; the logic decides what follows.
            m_iUiLogic.OnClickGoToBtn(Model);
        }
    }
}
