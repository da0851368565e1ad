/*
 * Shows one candidate in the dragon vein leader vote. SetData stores a role, and SetUi fills the
 * name, power, profession, title and vote count. It loads a 3D model only for the king, in the
 * notify state, or when the logic wants the animation. A vote goes through a confirm box, sends
 * the select message and raises EventSelfVoted. RefreshVoteDoneState either plays the reveal or
 * jumps to its end state. The reveal is the king animation, then after a delay a move or a fade.
 * EventLeaderPanelMoveFinish fires when the king reaches its spot. Release restores the position,
 * alpha, timer and the reparented vote effect.
 */
using UnityEngine;
using System;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDragonVeinSelectLeaderPanel : NGUIPanelBase
    {
        #region [  序列化  ]
        [SerializeField, Tooltip("战力值")]
        public UILabel m_aGsValueLabel;

        [SerializeField, Tooltip("职业名称")]
        UILabel m_aProfession;

        [SerializeField, Tooltip("玩家名字")]
        UILabel m_aPlayerName;

        [SerializeField, Tooltip("玩家头衔")]
        UISprite m_aPlayerTitleSprite;

        [SerializeField, Tooltip("模型的挂点")]
        public Transform m_aModelAttachment;

        [SerializeField, Tooltip("票数")]
        UILabel m_aVoteCount;

        [SerializeField, Tooltip("显隐的开关")]
        public GameObject m_aRoleInfoObj;

        [SerializeField, Tooltip("龙王投票")]
        GameObject m_aDragonKingSpecialEffectObj;

        [SerializeField, Tooltip("投票特效")]
        GameObject m_aDragonVoteSpecialEffectObj;

        [SerializeField, Tooltip("投票状态切换")]
        UIToggle m_aVoteToggle;

        [SerializeField, Tooltip("投票按钮")]
        GameObject m_aCastVoteBtn;

        [SerializeField, Tooltip("投票完成")]
        GameObject m_aCastVoteFinishedBtn;

        /// <summary>
        /// This position is restored in Release and is also the start point of the king's tween.
        /// </summary>
        [SerializeField, Tooltip(" Panel初始位置")]
        Vector3 m_vecInitPosVector = Vector3.zero;

        /// <summary>
        /// This is where the king panel ends up, either by the tween in PlayAni or directly in
        /// SkipLeaderAniPlay.
        /// </summary>
        [SerializeField, Tooltip(" Panel龙王位置")]
        Vector3 m_vecKingPosVector = Vector3.zero;
        #endregion


        #region [  成员变量  ]
        UiDragonVeinSelectLeaderLogic m_iUiLogic = null;
        private CDragonRoleInfo m_DragonRoleInfo = null;
        private CSpriteModel m_SpriteModel = null;
        private Transform m_aVoteParentTrans = null;      //记录投票时的父节点

        public Action EventLeaderPanelMoveFinish = null;
        public Action EventSelfVoted = null;
        /// <summary>
        /// This flag is set when the king animation is asked for before the model body exists.
        /// OnModelLoadFinish consumes it once and plays the animation then.
        /// </summary>
        bool m_bIsShowAni = false;
        /// <summary>
        /// This is the last vote count seen. RefreshVoteCount compares against it to decide whether
        /// to replay the vote effect.
        /// </summary>
        int m_curVoteCount = 0;
        /// <summary>
        /// This panel owns a single timer, so stopping it cancels only this panel's pending reveal.
        /// </summary>
        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();
        #endregion
        #region [  成员方法  ]
        public override void Init()
        {
            base.Init();
            m_iUiLogic = this.UiLogic as UiDragonVeinSelectLeaderLogic;

            ToolsForUI.AddClickEvent(m_aCastVoteBtn, OnClickCastVoteBtn);

            // The original parent must be saved before the reparent below, because Release puts
            // the effect back under it.
            if (null != m_aDragonVoteSpecialEffectObj)
                m_aVoteParentTrans = m_aDragonVoteSpecialEffectObj.transform.parent;

            // Parenting the vote effect under the high 2D camera lifts it out of this panel's
            // hierarchy, and it stays there until Release.
            if (null != m_aDragonVoteSpecialEffectObj)
                m_aDragonVoteSpecialEffectObj.transform.parent = BomberUiManager.Instance.Camera2DHigh.transform;
        }

        public override void Release()
        {
            m_bIsShowAni = false;

            m_DragonRoleInfo = null;
            m_curVoteCount = 0;
            // This cancels a pending reveal, so PlayAni cannot run on a released panel.
            TimeCallBack.StopAllSelf(m_timer);

            if (null != m_SpriteModel)
            {
                m_SpriteModel.Destroy();
                m_SpriteModel = null;
            }

            // These lines undo what PlayAni or SkipLeaderAniPlay may have changed, so a reused
            // panel starts at its initial spot and fully visible.
            transform.localPosition = m_vecInitPosVector;
            transform.GetComponent<UIWidget>().alpha = 1.0f;

            if (null != m_aDragonVoteSpecialEffectObj && null != m_aVoteParentTrans)
                m_aDragonVoteSpecialEffectObj.transform.parent = m_aVoteParentTrans;

            base.Release();
        }

        public void SetData(CDragonRoleInfo dragonRoleInfo)
        {
            m_DragonRoleInfo = dragonRoleInfo;
            SetUi();
        }
        void SetUi()
        {
            if (m_DragonRoleInfo == null)
                return;

            // The previous candidate's model is dropped before a new one is possibly loaded.
            if (null != m_SpriteModel)
            {
                m_SpriteModel.Destroy();
                m_SpriteModel = null;
            }

            // In the plain voting view, candidates other than the king get no model at all.
            if (m_DragonRoleInfo.Job == E_DragonVeinRoleJob.DVRJ_King || m_iUiLogic.ESelectState == E_SelectLeaderShowState.Leader_Notify
                || m_iUiLogic.IsNeedShowAni)//龙王的模型直接显示出来
            {
                // OnModelLoadFinish is passed as the load callback, and it plays a deferred king
                // animation if one was requested.
                m_SpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.UI, m_DragonRoleInfo.Avatar, OnModelLoadFinish);
                if (m_SpriteModel != null)
                {
                    m_SpriteModel.ChangeLayer(m_aModelAttachment.gameObject.layer);
                    m_SpriteModel.RootFitTo(m_aModelAttachment, true);
                    BomberUiManager.Instance.Attach3DSpriteModel(this.UiLogic, m_SpriteModel, m_aModelAttachment);
                }
            }

            CTools.SetActive(m_aRoleInfoObj, true);

            if (null != m_aGsValueLabel)
                m_aGsValueLabel.text = m_DragonRoleInfo.Compower.ToString();
            if (null != m_aProfession)
            {
                // A career missing from the role table leaves the profession label text unchanged.
                if (LiteExtra.AData<RENLABEX.Data.RoleBase>.Dict.ContainsKey(m_DragonRoleInfo.Career))
                {
                    m_aProfession.text = LiteExtra.AData<RENLABEX.Data.RoleBase>.Dict[m_DragonRoleInfo.Career].oName;
                }
            }
            if (null != m_aPlayerName)
                m_aPlayerName.text = m_DragonRoleInfo.Name;

            if (null != m_aVoteCount)
            {
                m_aVoteCount.text = m_DragonRoleInfo.BeSelectNum.ToString();
                // The baseline is set only when the label exists, and it lets later
                // RefreshVoteCount calls spot increases.
                m_curVoteCount = m_DragonRoleInfo.BeSelectNum;
            }

            bool honorLevelIcon = SetHonorIconByID(m_aPlayerTitleSprite, m_DragonRoleInfo.powerRankLevel, m_DragonRoleInfo.Career);
            CommonDesigner.SetObjectVisable(m_aPlayerTitleSprite, honorLevelIcon);

            // The vote effect starts hidden and is shown only by a count increase.
            CTools.SetActive(m_aDragonVoteSpecialEffectObj, false);

            RefreshVoteButtonState();
        }

        private void ShowLeaderAniPlay()
        {
            if (m_DragonRoleInfo == null)
                return;

            // The vote button is hidden as soon as the reveal begins.
            CTools.SetActive(m_aCastVoteBtn, false);

            if (m_DragonRoleInfo.Job == E_DragonVeinRoleJob.DVRJ_King && null != m_SpriteModel)
            {
                // If the body isn't loaded yet, the animation is deferred through m_bIsShowAni to
                // OnModelLoadFinish.
                if (m_SpriteModel.HaveBody)
                {
                    m_SpriteModel.AnimatorPlay("longwang");//播放龙王的动作
                }
                else
                {
                    m_bIsShowAni = true;
                }
            }
            
            //出现5秒后移动
            TimeCallBack.StopAllSelf(m_timer);
            // Stopping the timer first leaves at most one PlayAni pending on m_timer.
            TimeCallBack.BeginForNormalCallBack(m_timer, 5f, PlayAni, TimeCallBack.E_Style.E_Style_Once);
        }

        private void SkipLeaderAniPlay()
        {
            if (m_DragonRoleInfo == null)
                return;

            TimeCallBack.StopAllSelf(m_timer);

            CTools.SetActive(m_aRoleInfoObj, false);

            // The skip path reaches PlayAni's end state at once. The king is placed at its spot
            // and the move-finished event fires without a tween. Other candidates lose their model
            // and become fully transparent.
            if (m_DragonRoleInfo.Job == E_DragonVeinRoleJob.DVRJ_King)
            {
                transform.localPosition = m_vecKingPosVector;

                TweenFinish();
            }
            else
            {
                if (null != m_SpriteModel)
                {
                    m_SpriteModel.Destroy();
                    m_SpriteModel = null;
                }

                UIWidget uiWiget = gameObject.GetComponent<UIWidget>();
                if (uiWiget != null)
                {
                    uiWiget.alpha = 0;
                }
            }
        }

        /// <summary>
        /// 改变位置
        /// </summary>
        /// <param name="obj"></param>
        void PlayAni(object obj)
        {
            if (m_DragonRoleInfo == null)
                return;

            TimeCallBack.StopAllSelf(m_timer);

            // Role info stays visible on non-kings while they fade, but the king hides it while it
            // moves.
            CTools.SetActive(m_aRoleInfoObj, m_DragonRoleInfo.Job != E_DragonVeinRoleJob.DVRJ_King);

            if (m_DragonRoleInfo.Job == E_DragonVeinRoleJob.DVRJ_King)
            {
                TweenPosition tweenPosition = gameObject.GetComponentOrAdd<TweenPosition>();
                tweenPosition.from = m_vecInitPosVector;
                tweenPosition.to = m_vecKingPosVector;
                // GetComponentOrAdd can return a tween left over from an earlier play, so it is
                // reset before playing forward from m_vecInitPosVector.
                tweenPosition.ResetToBeginning();
                tweenPosition.method = UITweener.Method.EaseInOut;
                tweenPosition.duration = 0.3f;
                // Removing before adding keeps TweenFinish registered only once on a reused tween,
                // so the move-finished event fires a single time.
                EventDelegate.Remove(tweenPosition.onFinished, TweenFinish);
                EventDelegate.Add(tweenPosition.onFinished, TweenFinish);
                tweenPosition.PlayForward();
            }
            else
            {
                if (null != m_SpriteModel)
                {
                    m_SpriteModel.Destroy();
                    m_SpriteModel = null;
                }
                // Non-king panels fade from 1 to 0 over 0.3 seconds instead of moving.
                TweenAlpha tweenAlpha = gameObject.GetComponentOrAdd<TweenAlpha>();
                
                tweenAlpha.from = 1;
                tweenAlpha.to = 0;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.method = UITweener.Method.EaseInOut;
                tweenAlpha.duration = 0.3f;
                tweenAlpha.PlayForward();
            }
        }

        public void RefreshVoteButtonState()
        {
            if (m_DragonRoleInfo == null)
                return;

            // A candidate counts as selected when its role id equals the id this player voted for.
            bool bSelected = m_DragonRoleInfo.RoleId == m_iUiLogic.DragonVeinBattleInfo.MyVoteRoleId;
            CTools.SetActive(m_aCastVoteBtn, !bSelected);
            CTools.SetActive(m_aCastVoteFinishedBtn, bSelected);

            if (!bSelected)     //如果是未投票状态则刷新Button状态
            {
                //如果已经完成投票则爱莫能助了。
                ToolsForUI.SetBtnGray(m_aCastVoteBtn, m_iUiLogic.DragonVeinBattleInfo.IsSelectedLeader);
            }
        }

        public void RefreshVoteCount()
        {
            if (m_DragonRoleInfo == null)
                return;

            int iCurBeSelectNum = m_DragonRoleInfo.BeSelectNum;

            if (null != m_aVoteCount)
            {
                m_aVoteCount.text = iCurBeSelectNum.ToString();
            }

            // The effect plays only on an increase. For example, with a baseline of 3, a new count
            // of 5 plays it and sets the baseline to 5. A repeat of 5 or a drop to 4 updates only
            // the label.
            if (m_curVoteCount < iCurBeSelectNum)   //播放特效
            {
                // Turning the object off and then on restarts the effect even if it is already
                // playing.
                CTools.SetActive(m_aDragonVoteSpecialEffectObj, false);
                CTools.SetActive(m_aDragonVoteSpecialEffectObj, true);
                
                m_curVoteCount = iCurBeSelectNum;
            }
        }

        public void RefreshVoteDoneState(bool bIsShowAni)
        {
            if (m_DragonRoleInfo == null)
                return;

            // The king effect is on only for the king and off for every other candidate.
            CTools.SetActive(m_aDragonKingSpecialEffectObj, m_DragonRoleInfo.Job == E_DragonVeinRoleJob.DVRJ_King);

            // Outside the Dragon_Battle state, only the king effect changes here.
            if (m_iUiLogic.ESelectState == E_SelectLeaderShowState.Dragon_Battle)
            {
                if (bIsShowAni)
                    ShowLeaderAniPlay();
                else
                    SkipLeaderAniPlay();
            }
        }

        void TweenFinish()
        {
            if (null != EventLeaderPanelMoveFinish)
                EventLeaderPanelMoveFinish();
        }

        #region [  按钮回调  ]
        void OnClickCastVoteBtn(GameObject go)
        {
            // If the player has already voted, the click does nothing.
            if (m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.IsSelectedLeader)
                return;

            //选择之后提示框
            m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90091256, new System.Object[] { m_DragonRoleInfo.Name }), SendCastVote);
        }

        /// <summary>
        /// This runs only as the confirm callback of the ask box. It changes no UI here and only
        /// tells listeners of EventSelfVoted that the player voted.
        /// </summary>
        void SendCastVote()
        {
            //点击确认之后发送投票事件
            m_iUiLogic.MoudlePlay.LogicDragonVein.SendCSelectDragonLeaderMsg(m_DragonRoleInfo.RoleId);

            if (null != EventSelfVoted)
                EventSelfVoted();
        }
        #endregion

        #region [  模型回调  ]
        void OnModelLoadFinish()
        {
            // Without a pending request, a load completion does nothing, so models loaded outside
            // the reveal don't animate.
            if (!m_bIsShowAni)
            {
                return;
            }
            m_bIsShowAni = false;

            if (null != m_SpriteModel)
            {
                m_SpriteModel.AnimatorPlay("longwang");     //如果模型晚显示，那么动画稍后加上
            }
        }
        #endregion

        #endregion
    }
}
