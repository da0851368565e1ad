/*
 * Builds the union boss details screen from the boss manager's current boss info. It fills the
 * star rating, name, artwork, the reward and star slots, the button and condition texts, the
 * open-time text and a star-up effect. Init subscribes to two manager events and ShowFinished does
 * the first build; each RefreshTheCurBossInfo event rebuilds the whole screen, while
 * RefreshtheActive only updates the time label. A build clears the pooled star and reward panels
 * held in two lists and refills them through per-index callbacks that read curBossInfo, so that
 * field is set before any panel is added. Release unsubscribes, returns the pooled panels and
 * despawns the effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static RENLABEX.Game.UnionBossManager;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionBossDetailsDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Most setters below check their reference for null and skip it, so a prefab missing one
        /// of these labels or tables still builds the rest.
        /// </summary>
        [SerializeField]
        [Header("boss星星数量")]
        private UILabel theStarNum;
        [SerializeField]
        [Header("boss名字")]
        private UILabel theBossName;
        [SerializeField]
        [Header("boss原画图")]
        private UITexture theBossSprite;
        [SerializeField]
        [Header("奖励物品挂点")]
        private UITable theRewardPos;
        [SerializeField]
        [Header("开启时间")]
        private UILabel theBossStartTime;
        [SerializeField]
        [Header("升星按钮文字")]
        private UILabel theStartUpTxt;
        [SerializeField]
        [Header("星星挂点儿")]
        private UITable theStarsPos;
        [SerializeField]
        [Header("升星条件文字")]
        private UILabel theStartUpConditionTxt;
        [SerializeField]
        [Header("前往按钮文字")]
        private UILabel theGotoTxt;
        [SerializeField]
        [Header("输出按钮")]
        private GameObject theHurtBtn;

        /// <summary>
        /// The screen's logic object, cast in Init; panel pooling, asset loading, the next open
        /// time and closing all go through it, so Init must run before any build.
        /// </summary>
        UiUnionBossDetilInfoLogic mlogic;

        [SerializeField]
        [Header("升星按钮特效挂点")]
        private Transform m_aTraStarEffectRoot;
        [SerializeField]
        [Header("公会拍卖按钮")]
        private GameObject m_aAuctionBtn;

        // data
        List<UinonBossRewardItemPanel> alltheRewardItemPanel=new List<UinonBossRewardItemPanel>();
        /// <summary>
        /// The star and reward panels currently on screen; every build empties both lists before
        /// refilling them, so one refresh never stacks a second set.
        /// </summary>
        List<UiBossStarItemPanel> alltheStars = new List<UiBossStarItemPanel>();
        /// <summary>
        /// Snapshot of the manager's boss info taken at each build; the star and reward callbacks
        /// read it while their panels are created.
        /// </summary>
        CUnionBossInfo curBossInfo;

        /// <summary>
        /// Source table id of the star-up effect; AddStarUpEffect loads nothing if the table has no
        /// entry for it.
        /// </summary>
        private const int nStarUpEffectId = 91101048;
        /// <summary>
        /// The single live effect instance, or null when none is spawned; every replacement and the
        /// final cleanup go through ReleaseEffect.
        /// </summary>
        private Transform m_aEffectTra;

        #region API
        public override void Init()
        {
            // A direct cast, so it throws if the logic attached to this designer is of another
            // type.
            mlogic = (UiUnionBossDetilInfoLogic)UiLogic;
            ToolsForUI.AddClickEvent(m_aAuctionBtn, OnClickUnionAuction);
            // The subscription is made in Init and removed in Release through the same method, so
            // the handlers stay balanced.
            InitTheEvent(true);
            base.Init();
        }
        public override void ShowFinished()
        {
            // The build is done after the show completes, and again on every RefreshTheCurBossInfo
            // event.
            InitTheDesigner();
            base.ShowFinished();
        }
        public override void Release()
        {
            InitTheEvent(false);
            // The pooled star and reward panels and the effect are returned here, so nothing
            // spawned by this screen outlives it.
            ToolsForUI.ClearPanelList<UiBossStarItemPanel>(ref alltheStars, mlogic);
            ToolsForUI.ClearPanelList<UinonBossRewardItemPanel>(ref alltheRewardItemPanel, mlogic);
            ReleaseEffect();
            base.Release();
        }
        #endregion
        #region init

        /// <summary>
        /// Adds or removes both manager handlers together; a second call with true and no false
        /// between would register them twice and rebuild twice per event.
        /// </summary>
        private void InitTheEvent(bool isListening)
        {
            if (true == isListening)
            {
                CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheCurBossInfo += InitTheDesigner;
                CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshtheActive += SetTheTimeShow;
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheCurBossInfo -= InitTheDesigner;
                CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshtheActive -= SetTheTimeShow;
            }
        }

        /// <summary>
        /// Rebuild order matters: curBossInfo is read first, the panel lists are emptied, then
        /// labels, panels, effect, texts and the hurt button are set from that one snapshot.
        /// </summary>
        private void InitTheDesigner()
        {
            curBossInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theUnionBossInfo;
            // With no boss info the previous contents stay on screen and nothing is cleared.
            if (curBossInfo == null)
            {
                return;
            }
            // 清空界面
            ToolsForUI.ClearPanelList<UiBossStarItemPanel>(ref alltheStars, mlogic);
            ToolsForUI.ClearPanelList<UinonBossRewardItemPanel>(ref alltheRewardItemPanel, mlogic);

            // The format text gets the current star count, so with difficult 3 its placeholder is
            // filled with 3.
            SetUIlabel(theStarNum, string.Format(CTools.GetTextByStrID(90095734), curBossInfo.CurUnionBossData.difficult));//公会boss-->星级
            SetUIlabel(theBossName, curBossInfo.CurBossInfo.name);
            SetUITexture(theBossSprite, curBossInfo.CurUnionBossData.monster_pic);
            SetTheBossRewardItem();
            SetTheStarItem();
            // The old effect is despawned before a new load is requested. The load callback
            // releases again, so a late callback cannot leave two effects.
            ReleaseEffect();
            AddStarUpEffect();
            TxtData data;
            // When IsPresident or IsSubpresident is true one go-button text is used, otherwise
            // another; if the id is missing from TxtData the label keeps its old text.
            if (CGameMaster.Instance.MoudlePlay.LogicUnion.IsPresident() || CGameMaster.Instance.MoudlePlay.LogicUnion.IsSubpresident())
            {
                if (TxtData.Dict.TryGetValue(90095730, out data))
                {
                    SetUIlabel(theGotoTxt, data.Txt);//前往按钮文字
                }
            }
            else
            {
                if (TxtData.Dict.TryGetValue(90090064, out data))
                {
                    SetUIlabel(theGotoTxt, data.Txt);//前往按钮文字
                }
            }

            // During a fight this overrides the role-based button text set above.
            if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.isFinghting)
            {
                // The indexer throws if this id is absent, unlike the TryGetValue lookups above.
                SetUIlabel(theGotoTxt, TxtData.Dict[90095732].Txt);
            }
            SetTheTimeShow();

            // 条件文字
            if (!curBossInfo.isCanGradeUp)//不满周目
            {
                // Reached whenever isCanGradeUp is false, even at max difficulty, so this text
                // wins over the max-star text; each of the three texts gets union_boss_maxtime as
                // its argument.
                SetUIlabel(theStartUpConditionTxt, string.Format(CTools.GetTextByStrID(90095702), UnionConfigData.GetData().union_boss_maxtime));
            }
            else if (curBossInfo.CurUnionBossData.difficult == curBossInfo.CurUnionBossData.difficult_max)
            {
                SetUIlabel(theStartUpConditionTxt, string.Format(CTools.GetTextByStrID(90095736), UnionConfigData.GetData().union_boss_maxtime)); // 满级了
            }
            else
            {
                SetUIlabel(theStartUpConditionTxt, string.Format(CTools.GetTextByStrID(90095735), UnionConfigData.GetData().union_boss_maxtime));
            }

            // 升星按钮中间文字
            if (curBossInfo.CurUnionBossData.difficult == curBossInfo.CurUnionBossData.difficult_max)
            {
                // Unlike the condition text above, this choice ignores isCanGradeUp and depends
                // only on difficult reaching difficult_max.
                SetUIlabel(theStartUpTxt, TxtData.Dict[90095728].Txt);//满星级
            }
            else
            {
                SetUIlabel(theStartUpTxt, TxtData.Dict[90095727].Txt);
            }

            if (theHurtBtn != null)
            {
                // The hurt-list button is shown only when the boss info reports a hurt list, and
                // hidden on a rebuild that no longer has one.
                theHurtBtn.SetActive(curBossInfo.isHaveHurtList);
            }
        }

        private void SetTheStarItem()
        {
            if (theStarsPos == null) { return; }
            // One star slot is made for each possible star, up to difficult_max; OnSetTheStar
            // decides which ones are lit.
            ToolsForUI.AddPanelList<UiBossStarItemPanel>(ref alltheStars, mlogic,
            curBossInfo.CurUnionBossData.difficult_max, "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_StarTableModel.prefab",
            theStarsPos.transform, OnSetTheStar);
            // Reposition lays out the slots just added to the table.
            theStarsPos.Reposition();
        }

        /// <summary>
        /// Per-slot callback passed to AddPanelList; a null panel is skipped.
        /// </summary>
        private void OnSetTheStar(UiBossStarItemPanel _item, int index)
        {
            if (_item != null)
            {
                // Index is zero based. With difficult 2 of 5, indexes 2, 3 and 4 get true, so the
                // flag marks slots beyond the current star count.
                _item.SetData(index >= curBossInfo.CurUnionBossData.difficult);
            }
        }

        private void SetTheBossRewardItem()
        {
            if (theRewardPos == null) { return; }
            // One reward panel is requested per entry in allTheRewardItem, and OnSetupInterest
            // fills each one by its index.
            ToolsForUI.AddPanelList<UinonBossRewardItemPanel>(ref alltheRewardItemPanel, mlogic,
            curBossInfo.allTheRewardItem.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_RewardModel.prefab",
            theRewardPos.transform, OnSetupInterest);
            theRewardPos.Reposition();
        }

        private void OnSetupInterest(UinonBossRewardItemPanel vPanel, int nIndex)
        {
            // The bounds check guards against a callback index past the reward list if the list
            // changed.
            if (vPanel != null && nIndex < curBossInfo.allTheRewardItem.Count)
            {
                vPanel.SetData(curBossInfo.allTheRewardItem[nIndex], false);
            }
        }

        /// <summary>
        /// Runs on each build and on every RefreshtheActive event; a boss state not listed in the
        /// switch leaves the label's previous text.
        /// </summary>
        private void SetTheTimeShow()
        {
            if (theBossStartTime != null)
            {
                UnionBossManager manager = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager;
                switch (manager.BossState)
                {
                    case UnionBossState.BATTLE_ING:
                        theBossStartTime.text = CTools.GetTextByStrID(90095365); 
                        break;

                    case UnionBossState.REST_ING:
                        // 下次开启倒计时
                        string timestr = CTools.GetDeltaTimeFormated(mlogic.NextOpenTime);
                        string prefix = CTools.GetTextByStrID(90095363);//下次开启时间：
                        theBossStartTime.text = prefix + timestr;
                        break;

                    case UnionBossState.BATTLE_FINISH:
                        theBossStartTime.text = CTools.GetTextByStrID(90095364);
                        break;

                    case UnionBossState.BATTLE_WAIT:
                        // The text gets two arguments, the union level limit and then the player
                        // level limit from the activity's open condition.
                        theBossStartTime.text = CTools.GetTextByStrID(90098203, manager.UnionActivityInfo.ActivityData.OpenCondition.UnionLimitLevel, manager.UnionActivityInfo.ActivityData.OpenCondition.PlayerLimitLevel);
                        break;
                }
            }
        }

        #endregion
        #region old api
        /// <summary>
        /// A null message keeps the label's current text instead of blanking it.
        /// </summary>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label == null)
            {
                return;
            }

            if (_msg != null)
            {
                m_label.text = _msg;
            }
        }
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite == null)
            {
                return;
            }
            // The indexer throws for an id that is not in the table; the null checks only cover
            // entries that are present.
            if (SourceData.Dict[sourceID] != null)
            {
                if (SourceData.Dict[sourceID].SourcePath != null)
                {
                    SetIcon(m_sprite, SourceData.Dict[sourceID].SourcePath);
                }
            }
        }

        private void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite == null)
            {
                return;
            }
            if (sourcePath != null)
            {
                SetIcon(m_sprite, sourcePath);
            }
        }

        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData data;
            // Only an id present in SourceData reaches SetTexture; an unknown id leaves the
            // texture as it was.
            if (SourceData.Dict.TryGetValue(soureID, out data))
            {
                SetTexture(m_texture, SourceData.Dict[soureID]);
            }
        }

        # endregion
        #region old logic
        /// <summary>
        /// 显示升星特效
        /// </summary>
        private bool AddStarUpEffect()
        {
            // The effect is only for a president or vice president whose boss can still grade up;
            // once both checks pass the result is true even if the effect id is not in the table.
            if (!CGameMaster.Instance.MoudlePlay.LogicUnion.IsPresident() && !CGameMaster.Instance.MoudlePlay.LogicUnion.IsSubpresident())
            {
                return false;
            }
            // No null check here: InitTheDesigner makes this call only after its own return on
            // null boss info.
            if (!CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theUnionBossInfo.isCanGradeUp)
            {
                return false;
            }
            SourceData sourceMsg = null;
            if (SourceData.Dict.TryGetValue(nStarUpEffectId, out sourceMsg))
            {
                // The loaded asset comes back to OnEffectLoaded, which releases any live effect
                // before spawning the new one.
                mlogic.GetAsset(sourceMsg.SourcePath, OnEffectLoaded);
            }
            return true;
        }

        /// <summary>
        /// 光效创建完成
        /// </summary>
        private void OnEffectLoaded(string strPath, UnityEngine.Object obj)
        {
            // A load that does not give a GameObject is ignored, and the current effect is kept.
            GameObject objEffect = obj as GameObject;
            if (objEffect == null)
            {
                return;
            }
            ReleaseEffect();
            // 设置为特效
            m_aEffectTra = LiteCommon.PoolFactory.PoolEffect.Spawn(objEffect.transform, null);
            // If spawning fails or there is no mount point, the spawned effect is not kept, so
            // m_aEffectTra is never left pointing at an unparented effect.
            if (m_aEffectTra != null && m_aTraStarEffectRoot != null)
            {
                // Zero local position and unit scale place the effect exactly on the mount point.
                m_aEffectTra.parent = m_aTraStarEffectRoot;
                m_aEffectTra.localPosition = Vector3.zero;
                m_aEffectTra.localScale = Vector3.one;

            }
            else
            {
                ReleaseEffect();
            }
        }

        /// <summary>
        /// Does nothing when no effect is live, so the calls from build, load and release never
        /// despawn the same instance twice.
        /// </summary>
        private void ReleaseEffect()
        {
            if (m_aEffectTra != null)
            {
                LiteCommon.PoolFactory.PoolEffect.Despawn(m_aEffectTra, null);
                m_aEffectTra = null;
            }
        }

        /// <summary>
        /// 拍卖行
        /// </summary>
        private void OnClickUnionAuction(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_UnionAuction, 0, 0, String.Empty); // 拍卖行
            // The auction window is opened before this screen closes, so the player is moved
            // straight across to it.
            mlogic.Close();
        }
        #endregion
        #region 界面处理
        [BomberUiMethodEditor]
        private void OnClickTheStartUp()
        {
            // The grade-up is handed to the manager; this handler updates no labels itself.
            CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.UpGradeTheBoss();
        }

        [BomberUiMethodEditor]
        private void OnClickTheHurtList()
        {
            CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.OpenTheLastHurtRankListWindow();
        }

        [BomberUiMethodEditor]
        private void OnClickThePlayInfo()
        {
            CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(95000006);
        }

        [BomberUiMethodEditor]
        private void OnClickCallActive()
        {
            CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190114));
        }

        [BomberUiMethodEditor]
        private void OnClickGotoCall()
        {
            // The go button's action is left to the logic; its text was chosen by role and fight
            // state in InitTheDesigner.
            mlogic.OnClickTheGoto();
        }

        [BomberUiMethodEditor]
        private void OnClickTheRewardInfo()
        {
            CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.OpenTheRewardInfoWindow();
        }

        [BomberUiMethodEditor]
        private void OnClickTheBossRank()
        {
            CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.OpenTheBossRankListWindow();

        }

        [BomberUiMethodEditor]
        private void OnClickClose()
        {
            // Closes through the screen logic, as the auction click does.
            mlogic.Close();
        }
        #endregion
    }
}
