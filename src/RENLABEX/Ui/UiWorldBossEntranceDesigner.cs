/*
 * Drives the world boss entrance window: the boss name and 3D model, a ticking open-time label,
 * the action buttons, and two ranking views (player and union) of the historical rank info. Init
 * subscribes to the logic's rank refresh event. ShowFinished then wires the buttons, sets up both
 * rank views, builds the boss model and starts the timer, but only when UiLogic is a
 * UiWorldBossEntranceLogic. Selecting a rank toggle records the type, shows only that view and
 * asks the logic to check its data; later refresh events update only the selected view. Release
 * undoes the subscription, the timer and the model.
 */
using System.Linq;
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiWorldBossEntranceDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("个人排行")]
        WorldBossEntranceTypeModel m_uiPlayerRank;

        [SerializeField]
        [Header("工会排行")]
        WorldBossEntranceTypeModel m_uiUnionRank;

        [SerializeField]
        [Tooltip("Boss的名字")]
        UILabel m_uiBossName;

        [SerializeField]
        [Tooltip("Boss的模型")]
        Transform m_uiBossModelTra;

        [SerializeField]
        [Tooltip("开始或者结束时间")]
        UILabel m_uiBossOpenTime;

        //挑战 规则 关闭
        [Header("按钮")]
        [SerializeField]
        [Tooltip("挑战按钮")]
        GameObject m_uiBtnChallenge;
        [SerializeField]
        [Tooltip("帮助按钮")]
        GameObject m_uiBtnHelp;
        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject m_uiBtnColse;
        [SerializeField]
        [Tooltip("查看奖励")]
        GameObject m_uiBtnCheckAwark;

        /// <summary>
        /// Typed logic; it is null when UiLogic is another type, in which case ShowFinished sets
        /// nothing up and every button handler does nothing.
        /// </summary>
        UiWorldBossEntranceLogic m_aUiLogic;
        /// <summary>
        /// Rank view chosen by the last toggle click; it is None until then, so refresh events are
        /// ignored before any toggle is clicked.
        /// </summary>
        E_WorldBossRankType eSelectWorldBossRankType = E_WorldBossRankType.None;
        /// <summary>
        /// Key object passed to TimeCallBack both when starting and when stopping the open-time
        /// timer.
        /// </summary>
        object objOpenTime = new object();
        /// <summary>
        /// Boss model currently attached to m_uiBossModelTra, or null when none is attached.
        /// </summary>
        CSpriteModel m_aBossModel;
        public override void Init()
        {
            m_aUiLogic = UiLogic as UiWorldBossEntranceLogic;
            if (m_aUiLogic != null)
            {
                m_aUiLogic.EventRefreshWorldBossRank += RefreshWorldBossRank;
            }
            base.Init();
        }

        /// <summary>
        /// Refreshes only the view for the currently selected type; an event for the other type is
        /// dropped, for example a union event while the player view is shown.
        /// </summary>
        void RefreshWorldBossRank(E_WorldBossRankType eType)
        {
            if (eSelectWorldBossRankType == eType)
            {
                switch (eSelectWorldBossRankType)
                {
                    case E_WorldBossRankType.Player:
                        if (m_uiPlayerRank != null)
                        {
                            m_uiPlayerRank.RefreshListControl(false, m_aUiLogic.aWorldBossHistorInfo);
                        }
                        break;
                    case E_WorldBossRankType.Union:
                        if (m_uiUnionRank != null)
                        {
                            m_uiUnionRank.RefreshListControl(false, m_aUiLogic.aWorldBossHistorInfo);
                        }
                        break;
                }
            }
        }
        public override void ShowFinished()
        {
            if (m_aUiLogic != null)
            {
                InitBtn();

                InitUi();

                InitBoss();

                InitOpenTime();
            }
            base.ShowFinished();
        }
        /// <summary>
        /// Starts a repeating one-second callback and also refreshes at once, so the label is
        /// filled without waiting for the first tick; without a label no timer is started.
        /// </summary>
        void InitOpenTime()
        {
            if (m_uiBossOpenTime!=null)
            {
                TimeCallBack.BeginForNormalCallBack(objOpenTime, 1f, RefreshOpenTime, TimeCallBack.E_Style.E_Style_Repeat);
                RefreshOpenTime(null);
            }
        }
        void RefreshOpenTime(object iTarget)
        {
            if (m_aUiLogic!=null)
            {
                if (m_uiBossOpenTime!=null)
                {
                    m_uiBossOpenTime.text = m_aUiLogic.GetBossShowTimeText();
                }
                // An end time of -1 stops the ticking after this last text update.
                if (m_aUiLogic.nEndTime == -1)
                {
                    TimeCallBack.StopAllSelf(objOpenTime);
                }
            }
        }
        /// <summary>
        /// Both views are activated and given the history info, their selection callback and
        /// SendRankParam; only the player view then gets SetUpSelect.
        /// </summary>
        void InitUi()
        {
            if (m_uiUnionRank != null)
            {
                m_uiUnionRank.SetActive(true);

                m_uiUnionRank.SetUp(m_aUiLogic.aWorldBossHistorInfo, E_WorldBossRankType.Union, UiLogic, OnClickUnionToggle, SendRankParam);
            }
            if (m_uiPlayerRank != null)
            {
                m_uiPlayerRank.SetActive(true);

                m_uiPlayerRank.SetUp(m_aUiLogic.aWorldBossHistorInfo, E_WorldBossRankType.Player, UiLogic, OnClickPlayerToggle, SendRankParam);

                m_uiPlayerRank.SetUpSelect();
            }
            
        }
        /// <summary>
        /// Passed to the rank views as their request callback, forwarding the type to the logic.
        /// </summary>
        void SendRankParam(E_WorldBossRankType eType)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.SendWorldBossRankInfo(eType);
            }
        }
        /// <summary>
        /// Looks up the configured boss id in MonsterData; when no entry exists, the name and model
        /// are left unchanged.
        /// </summary>
        void InitBoss()
        {
            int nBossId = WorldBossConfigData.Get().nWorldBossId;
            MonsterData aBossData = null;
            if (MonsterData.Dict.TryGetValue(nBossId, out aBossData) && aBossData != null)
            {
                if (m_uiBossName != null)
                {
                    m_uiBossName.text = aBossData.name;
                }
                if (m_uiBossModelTra != null)
                {
                    // Drops any model from an earlier ShowFinished before creating a new one, so
                    // only one boss model stays attached.
                    DestroyPetModel();
                    m_aBossModel = new CSpriteModel(null);
                    m_aBossModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.RemainMemory;
                    m_aBossModel.Create("BossModel", aBossData.Mod, true, 20);

                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aBossModel, m_uiBossModelTra);
                }
            }
        }
        void DestroyPetModel()
        {
            if (m_aBossModel != null)
            {
                m_aBossModel.Destroy();
                m_aBossModel = null;
            }
        }
        /// <summary>
        /// The type is recorded before the logic check, so any refresh event that the check raises
        /// for this type is not ignored by RefreshWorldBossRank.
        /// </summary>
        void OnClickPlayerToggle(GameObject go)
        {
            eSelectWorldBossRankType = E_WorldBossRankType.Player;
            SetUpShowRankInfo(eSelectWorldBossRankType);

            CheckHasRankInfo(eSelectWorldBossRankType);
        }
        void OnClickUnionToggle(GameObject go)
        {
            eSelectWorldBossRankType = E_WorldBossRankType.Union;
            SetUpShowRankInfo(eSelectWorldBossRankType);

            CheckHasRankInfo(eSelectWorldBossRankType);
        }
        void CheckHasRankInfo(E_WorldBossRankType eType)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.CheckHasRankInfo(eType);
            }
        }

        /// <summary>
        /// Shows only the view for eType; passing None would hide both views.
        /// </summary>
        void SetUpShowRankInfo(E_WorldBossRankType eType)
        {
            if (m_uiPlayerRank != null)
            {
                m_uiPlayerRank.SetActive(eType == E_WorldBossRankType.Player);
            }
            if (m_uiUnionRank != null)
            {
                m_uiUnionRank.SetActive(eType == E_WorldBossRankType.Union);
            }
        }

        /// <summary>
        /// Undoes Init and ShowFinished: it unsubscribes, releases both views, stops the timer and
        /// destroys the boss model.
        /// </summary>
        public override void Release()
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.EventRefreshWorldBossRank -= RefreshWorldBossRank;
            }
            if (m_uiUnionRank != null)
            {
                m_uiUnionRank.Release();
            }
            if (m_uiPlayerRank != null)
            {
                m_uiPlayerRank.Release();
            }

            TimeCallBack.StopAllSelf(objOpenTime);

            DestroyPetModel();
            base.Release();
        }
        

        /// <summary>
        /// Assigning onClick replaces any earlier handler, so running this on each ShowFinished
        /// does not stack handlers.
        /// </summary>
        void InitBtn()
        {
            if (m_uiBtnChallenge != null)
            {
                UIEventListener.Get(m_uiBtnChallenge).onClick = OnClickChallenge;
            }
            if (m_uiBtnHelp != null)
            {
                UIEventListener.Get(m_uiBtnHelp).onClick = OnClickHelp;
            }
            if (m_uiBtnColse != null)
            {
                UIEventListener.Get(m_uiBtnColse).onClick = OnClickColse;
            }
            if (m_uiBtnCheckAwark != null)
            {
                UIEventListener.Get(m_uiBtnCheckAwark).onClick = OnClickCheckAwark;
            }
        }
        void OnClickCheckAwark(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.OnClickCheckAwark();
            }
        }
        void OnClickColse(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.Close();
            }
        }
        void OnClickChallenge(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.OnClickChallenge();
            }
        }
        void OnClickHelp(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.OnClickHelp();
            }
        }
    }
}
