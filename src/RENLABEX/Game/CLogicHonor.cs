/*
 * Client-side logic for the honor rank and its article types. It registers handlers for server
 * messages 1041 and 1052, builds or refreshes a HonorModel from each 1041 reply, and sends upgrade
 * requests as message 1051. After the first 1041 reply it hooks the play module's GS, coin, feng
 * shui and bag events, so the model's red-point state is recomputed when those player values
 * change; Release unhooks them. The three UI logic objects are created lazily and share the play
 * module. m_bOpenFightUpLevel is set when a request is sent and cleared when the 1052 reply
 * arrives.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Ui;
using message;

namespace RENLABEX.Game
{
    public class CLogicHonor : CLogicBase
    {
        /// <summary>
        /// Raised from HandleUpLevelHonor after a successful 1052 reply, with the reply's type cast
        /// back to the article enum.
        /// </summary>
        public delegate void DelegateUpdateHonorLevel(EHonorArticleType eType);
        public DelegateUpdateHonorLevel EventUpdateHonorLevel;
        /// <summary>
        /// Raised from UpdateHonorRedPoint with the caller's condition type, and only when a model
        /// exists.
        /// </summary>
        public delegate void DelegateUpdateHonorArticleCondition(EHonorArticleConditionType eType);
        public DelegateUpdateHonorArticleCondition EventUpdateHonorArticleCondition;

        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Null until the first 1041 reply arrives, so every method here checks it before use.
        /// </summary>
        private HonorModel m_aHonorParamModel;
        /// <summary>
        /// True from SendRankUpLevel until the next 1052 reply, whether that reply succeeds or
        /// fails.
        /// </summary>
        private bool m_bOpenFightUpLevel = false;

        public HonorModel HonorParamModel
        {
            get { return m_aHonorParamModel; }
        }
        /// <summary>
        /// True only while a request is in flight and either the main or the check-article UI is
        /// showing; reading it constructs those two UI objects if they do not exist yet.
        /// </summary>
        public bool BShowFightUpLevel
        {
            get { return m_bOpenFightUpLevel && (aUiHonorMainLogic.IsShowing || aUiHonorCheckArticleLogic.IsShowing ); }
        }

        private UiHonorMainLogic m_uiHonorMainLogic;
        /// <summary>
        /// Created on first read with the stored play module; later reads return the same instance,
        /// as the other two UI properties below do.
        /// </summary>
        public UiHonorMainLogic aUiHonorMainLogic
        {
            get
            {
                if (m_uiHonorMainLogic == null)
                {
                    m_uiHonorMainLogic = new UiHonorMainLogic(m_iMoudlePlay);
                }

                return m_uiHonorMainLogic;
            }
        }

        private UiHonorCheckArticleLogic m_uiHonorCheckArticleLogic;
        public UiHonorCheckArticleLogic aUiHonorCheckArticleLogic
        {
            get
            {
                if (m_uiHonorCheckArticleLogic == null)
                {
                    m_uiHonorCheckArticleLogic = new UiHonorCheckArticleLogic(m_iMoudlePlay);
                }

                return m_uiHonorCheckArticleLogic;
            }
        }

        private UiHonorLevelPandectLogic m_uiHonorLevelPandectLogic;
        public UiHonorLevelPandectLogic aUiHonorLevelPandectLogic
        {
            get
            {
                if (m_uiHonorLevelPandectLogic == null)
                {
                    m_uiHonorLevelPandectLogic = new UiHonorLevelPandectLogic(m_iMoudlePlay);
                }

                return m_uiHonorLevelPandectLogic;
            }
        }

        public CLogicHonor(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// Both handlers are registered before the base Create runs; Release removes them with the
        /// same message IDs and delegates.
        /// </summary>
        public override void Create()
        {
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SHeadRankUpLevelMsg1052>(1052, HandleUpLevelHonor);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SHeadRankInfoMsg1041>(1041, HandleHonorParam);
            base.Create();
        }

        /// <summary>
        /// Runs the model's Honor check only when a 1041 reply has already built the model.
        /// </summary>
        public override void ReconnectSuccess()
        {
            if(HonorParamModel != null)
                HonorParamModel.BHonorRedPoint();
            base.ReconnectSuccess();
        }

        public override void Release()
        {
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SHeadRankUpLevelMsg1052>(1052, HandleUpLevelHonor);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SHeadRankInfoMsg1041>(1041, HandleHonorParam);
            // Each unsubscribe is guarded because HandleHonorParam may never have run; removing a
            // delegate that was never added leaves the event unchanged.
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.EventCoinNumChanged -= RefreshCoinValue;
                if(m_iMoudlePlay.RoleInfo != null)
                {
                    m_iMoudlePlay.RoleInfo.EventRefreshGsValue -= RefreshGsValue;
                    m_iMoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate -= RefreshRoleFengShuiExpOrLevelUpdate;
                }
                if(m_iMoudlePlay.ItemLogic != null)
                    m_iMoudlePlay.ItemLogic.EventOnBagUpdate -= UpdateBag;
            }
            base.Release();
        }

        /// <summary>
        /// Level 0 passes even with no model. Otherwise the current Honor row's nLevel must be at
        /// least the requested level: a row at level 3 satisfies 1 to 3 and fails 4. With no model,
        /// or no row for the current ID, it returns false.
        /// </summary>
        public bool IsSatisfyHonorLevel(int nHonorLevel)
        {
            if (nHonorLevel == 0)
                return true;
            if (m_aHonorParamModel == null || m_aHonorParamModel.HonorTempLate == null)
                return false;

            return m_aHonorParamModel.HonorTempLate.nLevel >= nHonorLevel;
        }

        /// <summary>
        /// Requests the next level of one article type. The IsCanUpgrade call passes tips as true,
        /// so a failed requirement shows a notice. As IsCanUpgrade is shown, only Honor can get
        /// past this check.
        /// </summary>
        public void SendRankUpLevel(EHonorArticleType eType)
        {
            if (m_aHonorParamModel == null)
            {
                LiteCommon.BLog.E("头衔数据为空");
                return;
            }
            if (!m_aHonorParamModel.IsCanUpgrade(eType, true))
                return;
            // -1 marks an enum value that no case handles. Otherwise the target is the current
            // row's level plus one, or 1 when there is no row: current level 4 requests 5.
            int nLevel = -1;
            int nType = (int)eType;
            switch (eType)
            {
                case EHonorArticleType.Compass:
                    {
                        if (m_aHonorParamModel.HonorCompassTempLate == null)
                            nLevel = 1;
                        else
                            nLevel = m_aHonorParamModel.HonorCompassTempLate.nLevel + 1;
                        break;
                    }
                case EHonorArticleType.Amulet:
                    {
                        if (m_aHonorParamModel.HonorAmuletTempLate == null)
                            nLevel = 1;
                        else
                            nLevel = m_aHonorParamModel.HonorAmuletTempLate.nLevel + 1;
                        break;
                    }
                case EHonorArticleType.Geomantic:
                    {
                        if (m_aHonorParamModel.HonorGeomanticTempLate == null)
                            nLevel = 1;
                        else
                            nLevel = m_aHonorParamModel.HonorGeomanticTempLate.nLevel + 1;
                        break;
                    }
                case EHonorArticleType.Honor:
                    {
                        if (m_aHonorParamModel.HonorTempLate == null)
                            nLevel = 1;
                        else
                            nLevel = m_aHonorParamModel.HonorTempLate.nLevel + 1;
                        break;
                    }
            }

            if (nLevel == -1)
            {
                LiteCommon.BLog.E("头衔升级枚举传错" + eType);
                return;
            }

            // The request goes out through the master's network game, and the in-flight flag is
            // set only after sending.
            RENLABEX.Net.ATPackage.Instance.SendToServer(new message.CHeadRankUpLevelMsg1051() { type = nType, level = nLevel }, m_iMoudlePlay.Master.NetGame);
            m_bOpenFightUpLevel = true;
        }

        /// <summary>
        /// The first reply builds the model, and its constructor also refreshes red points. Later
        /// replies reset the model through SetUp, which does not refresh them. In both cases the
        /// rank is copied to role info and, when present, to the world's self entity.
        /// </summary>
        private void HandleHonorParam(SHeadRankInfoMsg1041 msg)
        {
            if (m_aHonorParamModel == null)
            {
                m_aHonorParamModel = new HonorModel(msg);
            }
            else
                m_aHonorParamModel.SetUp(msg);
            CGameMaster.Instance.MoudlePlay.RoleInfo.HonorLevel = msg.powerRank;
            if (CGameMaster.Instance.MoudlePlay.World.Self != null)
                CGameMaster.Instance.MoudlePlay.World.Self.HonorLevel = msg.powerRank;

            // Each handler is removed before it is added, so every 1041 reply leaves exactly one
            // subscription per handler.
            m_iMoudlePlay.RoleInfo.EventRefreshGsValue -= RefreshGsValue;
            m_iMoudlePlay.RoleInfo.EventRefreshGsValue += RefreshGsValue;
            m_iMoudlePlay.EventCoinNumChanged -= RefreshCoinValue;
            m_iMoudlePlay.EventCoinNumChanged += RefreshCoinValue;
            m_iMoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate -= RefreshRoleFengShuiExpOrLevelUpdate;
            m_iMoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate += RefreshRoleFengShuiExpOrLevelUpdate;
            m_iMoudlePlay.ItemLogic.EventOnBagUpdate -= UpdateBag;
            m_iMoudlePlay.ItemLogic.EventOnBagUpdate += UpdateBag;
        }

        private void UpdateBag(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // Any bag change may matter, whatever the current row lists. The next rank's item list
            // is what IsCanUpgrade actually checks.
            if (HonorParamModel == null)
                return;
            m_aHonorParamModel.UpdateRedPoint(EHonorArticleType.Honor);
        }

        /// <summary>
        /// Only Energy changes matter here. Passing false recomputes every article type without
        /// first reading its stored state.
        /// </summary>
        void RefreshCoinValue(E_CoinType eChangeType, int nOldValue, int nNowValue)
        {
            if (eChangeType == E_CoinType.Energy)
            {
                if (m_aHonorParamModel != null)
                    m_aHonorParamModel.UpdateRedPoint(false, EHonorArticleType.Amulet, EHonorArticleType.Compass, EHonorArticleType.Geomantic, EHonorArticleType.Honor);
            }
        }

        private void RefreshGsValue(int nOldValue, int nNowGsValue)
        {
            if (m_aHonorParamModel != null)
                m_aHonorParamModel.UpdateRedPoint(EHonorArticleType.Honor);
        }

        /// <summary>
        /// A recompute happens only when the feng shui level changes; updates that change only
        /// experience are ignored.
        /// </summary>
        void RefreshRoleFengShuiExpOrLevelUpdate(int oldRoleFengShuiLevel, int newRoleFengShuiLevel, int oldRoleFengShuiExp, int newRoleFengShuiExp)
        {
            if (oldRoleFengShuiLevel != newRoleFengShuiLevel)
            {
                if (m_aHonorParamModel != null)
                    m_aHonorParamModel.UpdateRedPoint(EHonorArticleType.Honor);
            }
        }

        /// <summary>
        /// Returns false without a model; otherwise it hands the single condition to the model's
        /// check.
        /// </summary>
        public bool BArticleRedPoint(HonorOpenConditionInfoModel bConditionInfoModel)
        {
            if (HonorParamModel == null)
                return false;
            return HonorParamModel.BArticleRedPoint(bConditionInfoModel);
        }

        /// <summary>
        /// The flag is cleared before the result is checked, so a failed reply also ends the
        /// in-flight state. On success the model is updated. Only an Honor reply also writes the
        /// new level into role info and the self entity. Listeners are told the type for every
        /// successful reply.
        /// </summary>
        private void HandleUpLevelHonor(SHeadRankUpLevelMsg1052 msg)
        {
            m_bOpenFightUpLevel = false;
            if (msg.result == false)
                return;
            if (HonorParamModel != null)
            {
                HonorParamModel.UpdateHonorLevel(msg);
            }

            if (msg.type == (int)EHonorArticleType.Honor)
            {
                CGameMaster.Instance.MoudlePlay.RoleInfo.HonorLevel = msg.level;
                if (CGameMaster.Instance.MoudlePlay.World.Self != null)
                    CGameMaster.Instance.MoudlePlay.World.Self.HonorLevel = msg.level;
            }

            if(EventUpdateHonorLevel != null)
                EventUpdateHonorLevel((EHonorArticleType)msg.type);
        }

        /// <summary>
        /// Recomputes the three article types with bCheck true, so a type whose red point already
        /// reads on is skipped. It then raises the condition event. Both steps are skipped when
        /// there is no model.
        /// </summary>
        public void UpdateHonorRedPoint(EHonorArticleConditionType eType )
        {
            if (HonorParamModel != null)
            {
                HonorParamModel.UpdateRedPoint(true, EHonorArticleType.Geomantic, EHonorArticleType.Amulet, EHonorArticleType.Compass
                     );
                if (EventUpdateHonorArticleCondition != null)
                    EventUpdateHonorArticleCondition(eType);
            }
        }
    }
}
