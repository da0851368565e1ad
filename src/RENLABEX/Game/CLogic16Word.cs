/*
 * Tracks the client state for two parallel progression systems, 16-word and look-star, and checks
 * which step each can take next: a star-level upgrade or an advance, chosen by the op type the
 * server last reported. Server messages 2468/2470 and 2738/2740 update the cached info objects,
 * which look up their configuration rows. The handlers then add newly earned properties to running
 * totals and recompute the red-point flags. The result messages also detect crits and notify open
 * windows with the values from before the update. Item and coin change events rerun the red-point
 * checks, and requests go out as 2469 and 2739 carrying the current op type and the auto-buy and
 * one-key toggles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using message;
using RENLABEX.Net;
using fastJSON;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Ui;
namespace RENLABEX.Game
{
    /// <summary>
    /// The UI logic objects and the look-star info are created on first property access, so reading
    /// those properties never returns null.
    /// </summary>
    public class CLogic16Word : CLogicBase
    {
        /// <summary>
        /// Receives the state from before an update: op type, chapter id, advance level and value,
        /// star level and exp, and whether the gain counted as a crit. The look-star path always
        /// passes 0 for the chapter argument.
        /// </summary>
        public delegate void DelegateRefreshWindow(E16WordOPType op, int lc, int lad, int ladv, int ls, int lsv, bool iscrit);

        /// <summary>
        /// Holds the last 16-word server state together with the configuration rows it resolves to.
        /// Only Set changes it, so each row always matches the key it was looked up from.
        /// </summary>
        public class C16WordFengshuiInfo
        {
            public E16WordOPType OpType { get; private set; }

            public int StarLevel { get; private set; }

            public int StarExp { get; private set; }

            public int AdvanceLevel { get; private set; }

            public int AdvanceValue { get; private set; }

            public int ChaperId { get; private set; }

            public C16WordStarLevelData StarLevelData { get; private set; }

            public C16WordAdvanceData AdvanceData { get; private set; }

            /// <summary>
            /// Row for AdvanceLevel + 1, left null when the table has no next row. It is refreshed
            /// only together with AdvanceData.
            /// </summary>
            public C16WordAdvanceData NextAdvanceData { get; private set; }

            public C16WordFengshuiBaseData FengshuiBaseData { get; private set; }

            /// <summary>
            /// Each table row is looked up again when its key changes or while it is still null.
            /// AdvanceValue and StarExp are overwritten every time. A new instance starts with all
            /// keys at 0, so a first server value of 0 still loads its rows.
            /// </summary>
            public void Set(int type, int wordId, int grade, int gradeValue, int level, int levelExp)
            {
                OpType = (E16WordOPType)type;
                if (ChaperId != wordId || FengshuiBaseData == null)
                {
                    ChaperId = wordId;
                    FengshuiBaseData = null;
                    if (AData<C16WordFengshuiBaseData>.Dict.ContainsKey(ChaperId))
                    {
                        FengshuiBaseData = AData<C16WordFengshuiBaseData>.Dict[ChaperId];
                    }
                }
                if (AdvanceLevel != grade || AdvanceData == null)
                {
                    AdvanceLevel = grade;
                    AdvanceData = null;
                    if (AData<C16WordAdvanceData>.Dict.ContainsKey(AdvanceLevel))
                    {
                        AdvanceData = AData<C16WordAdvanceData>.Dict[AdvanceLevel];
                    }
                    NextAdvanceData = null;
                    if (AData<C16WordAdvanceData>.Dict.ContainsKey(AdvanceLevel + 1))
                    {
                        NextAdvanceData = AData<C16WordAdvanceData>.Dict[AdvanceLevel + 1];
                    }
                }
                AdvanceValue = gradeValue;
                if (StarLevel != level || StarLevelData == null)
                {
                    StarLevel = level;
                    StarLevelData = null;
                    if (AData<C16WordStarLevelData>.Dict.ContainsKey(StarLevel))
                    {
                        StarLevelData = AData<C16WordStarLevelData>.Dict[StarLevel];
                    }
                }
                StarExp = levelExp;
            }
        }

        /// <summary>
        /// Invoked only from the 2470 handler, after properties and red points have already been
        /// updated.
        /// </summary>
        public DelegateRefreshWindow OnRefreshWindowNotify;

        /// <summary>
        /// Receives the crit multiple. Both systems' result handlers raise it.
        /// </summary>
        public Action<int> EventOnShowCrit;

        /// <summary>
        /// Reused for every 16-word request, so only one message object is allocated. Release drops
        /// it, and the next request creates a new one.
        /// </summary>
        private CUpPulseBaseLevelMsg2469 msg2469;

        public bool AutoBuyOnceTipKey;

        /// <summary>
        /// Highest advance id already added into allProp. The value -1 means nothing has been added
        /// yet and makes AddProp pick its start id.
        /// </summary>
        private int lastAdvanceId = -1;

        private int lastStarLevelId = -1;

        /// <summary>
        /// Running property totals keyed by property id. Only AddProp adds to them, and only
        /// Release clears them.
        /// </summary>
        private Dictionary<int, int> allProp = new Dictionary<int, int>();

        private int lastAdvanceLookStarId = -1;

        private int lastStarLevelLookStarId = -1;

        /// <summary>
        /// Look-star counterpart of allProp with float values. AddPropLookStar fills it and
        /// GetLookStarValue reads it.
        /// </summary>
        private Dictionary<int, float> allPropLookStar = new Dictionary<int, float>();

        /// <summary>
        /// Equals the id that Get16WordBaseData adds its index to.
        /// </summary>
        private const int baseDataStartId = 42030001;

        /// <summary>
        /// Null until the first 2468 or 2470 response arrives. The handlers create it once and
        /// afterwards change it only through Set.
        /// </summary>
        public C16WordFengshuiInfo Cur16WordFengshuiInfo { get; private set; }

        public CMoudlePlay MoudlePlay { get; private set; }

        /// <summary>
        /// Sent as isAutoBuy with each 16-word request and changed only through SetAutoUseMoney.
        /// </summary>
        public bool IsSelectAutoBuy { get; private set; }

        public bool IsOneKey { get; private set; }

        private UiLookStarPropTipsLogic m_UiLookStarPropTipsLogic;

        private UiLookStarUpgradeLogic m_UiLookStarUpgradeLogic;

        private CLookStarInfo m_CLookStarMainInfo;

        /// <summary>
        /// Holds the chapter id of the latest 16-word response. Release sets it to -1.
        /// </summary>
        public int ChapterId { get; private set; }

        public DelegateRefreshWindow OnRefreshWindowNotifyLookStar;

        private Ui16WordUpgradeLogic _ui16WordUpgradeLogic;

        /// <summary>
        /// Created on first access and then reused for the life of this object.
        /// </summary>
        public Ui16WordUpgradeLogic Ui16WordUpgrade
        {
            get
            {
                if (_ui16WordUpgradeLogic == null)
                {
                    _ui16WordUpgradeLogic = new Ui16WordUpgradeLogic(MoudlePlay);
                }
                return _ui16WordUpgradeLogic;
            }
        }

        public CLogic16Word(CMoudlePlay moudlePlay)
        {
            MoudlePlay = moudlePlay;
        }

        /// <summary>
        /// The handlers must be registered before the server sends these four message ids. The item
        /// event is subscribed only if ItemLogic already exists at this point, and Release
        /// unsubscribes under the same condition.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SResponsePulseBaseMsg2468>(2468, OnReciveSResponsePulseBaseMsg2468);
            ATPackage.Instance.RegistResponseCallback<SUpPulseBaseLevelResultMsg2470>(2470, OnReciveSUpPulseBaseLevelResultMsg2470);
            ATPackage.Instance.RegistResponseCallback<SResponseLookStarMsg2738>(2738, OnSResponseLookStarMsg2738);
            ATPackage.Instance.RegistResponseCallback<SUpPulseLookStarResultMsg2740>(2740, OnSUpPulseLookStarResultMsg2740);
            if (MoudlePlay.ItemLogic != null)
            {
                MoudlePlay.ItemLogic.EventUpdateMaterial += OnItemUpdated;
            }
            MoudlePlay.EventCoinNumChanged += OnCoinChanged;
            base.Create();
        }

        /// <summary>
        /// Undoes everything Create registered and clears the callbacks. It also resets the
        /// accumulation cursors to -1 and empties the totals, so the next responses rebuild allProp
        /// and allPropLookStar from their seed ids. Clearing m_CLookStarMainInfo makes the
        /// CLookStarMainInfo getter build a new object, while Cur16WordFengshuiInfo is kept.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SResponsePulseBaseMsg2468>(2468, OnReciveSResponsePulseBaseMsg2468);
            ATPackage.Instance.UnregistResponseCallBack<SUpPulseBaseLevelResultMsg2470>(2470, OnReciveSUpPulseBaseLevelResultMsg2470);
            ATPackage.Instance.UnregistResponseCallBack<SResponseLookStarMsg2738>(2738, OnSResponseLookStarMsg2738);
            ATPackage.Instance.UnregistResponseCallBack<SUpPulseLookStarResultMsg2740>(2740, OnSUpPulseLookStarResultMsg2740);
            msg2469 = null;
            OnRefreshWindowNotify = null;
            OnRefreshWindowNotifyLookStar = null;
            if (MoudlePlay.ItemLogic != null)
            {
                MoudlePlay.ItemLogic.EventUpdateMaterial -= OnItemUpdated;
            }
            MoudlePlay.EventCoinNumChanged -= OnCoinChanged;
            allProp.Clear();
            allPropLookStar.Clear();
            lastAdvanceLookStarId = -1;
            lastStarLevelLookStarId = -1;
            ChapterId = -1;
            lastAdvanceId = -1;
            lastStarLevelId = -1;
            AutoBuyOnceTipKey = false;
            IsOneKey = false;
            m_CLookStarMainInfo = null;
            IsOneKeyLookStar = false;
            base.Release();
        }

        /// <summary>
        /// After a reconnect only the windows are closed. Cached state and property totals stay as
        /// they are until the server's next responses update them.
        /// </summary>
        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();
            ReleaseInfo();
        }

        private void ReleaseInfo()
        {
            UiMainFrameLogic uiMainFrameLogic = MoudlePlay.GetUiMainFrameLogic(E_UIForType.Ui_16Word);
            if (uiMainFrameLogic != null && uiMainFrameLogic.IsShowing)
            {
                uiMainFrameLogic.Close();
            }
            // Reading these properties creates their logic objects if they do not exist yet, so
            // the IsShowing checks work even if neither window has ever opened.
            if (UiLookStarUpgradeLogic.IsShowing)
            {
                UiLookStarUpgradeLogic.Close();
            }
            if (UiLookStarPropTipsLogic.IsShowing)
            {
                UiLookStarPropTipsLogic.Close();
            }
        }

        /// <summary>
        /// Requires Cur16WordFengshuiInfo to exist, which happens on the first 2468 or 2470
        /// response. The op type sent is the one the server last reported, so the server's state
        /// decides whether this is a star upgrade or an advance.
        /// </summary>
        public void RequestUpgradeOrAdvance()
        {
            if (msg2469 == null)
            {
                msg2469 = new CUpPulseBaseLevelMsg2469();
            }
            msg2469.currType = (int)Cur16WordFengshuiInfo.OpType;
            msg2469.isAutoBuy = IsSelectAutoBuy;
            msg2469.isOneKey = IsOneKey;
            ATPackage.Instance.SendToServer(msg2469, MoudlePlay.Master.NetGame);
        }

        public void SetAutoUseMoney(bool isAtuo)
        {
            IsSelectAutoBuy = isAtuo;
        }

        public void SetOneKey(bool isOneKey)
        {
            IsOneKey = isOneKey;
        }

        /// <summary>
        /// Full level is tested first. IsFullLevel returns false when the info is null, so a null
        /// info still reaches the second check and yields false. An op type other than the two
        /// cases below leaves the result true.
        /// </summary>
        public bool CheckCanUpgrate()
        {
            if (IsFullLevel())
            {
                return false;
            }
            if (Cur16WordFengshuiInfo == null)
            {
                return false;
            }
            bool result = true;
            switch (Cur16WordFengshuiInfo.OpType)
            {
                // Money cost entries and item cost entries are both counted with
                // GetItemCountIgnoreBind, and the first shortfall ends its loop with false: a need
                // of 5 with 3 held fails. Null entries are skipped, and a null or empty array sets
                // no requirement.
                case E16WordOPType.RisingStar:
                    {
                        if (Cur16WordFengshuiInfo.StarLevelData == null)
                        {
                            return false;
                        }
                        if (Cur16WordFengshuiInfo.StarLevelData.arrLevelMoneyCost != null)
                        {
                            for (int j = 0; j < Cur16WordFengshuiInfo.StarLevelData.arrLevelMoneyCost.Length; j++)
                            {
                                if (Cur16WordFengshuiInfo.StarLevelData.arrLevelMoneyCost[j] != null)
                                {
                                    int nItemId2 = Cur16WordFengshuiInfo.StarLevelData.arrLevelMoneyCost[j].nItemId;
                                    int itemCountIgnoreBind2 = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId2);
                                    if (itemCountIgnoreBind2 < Cur16WordFengshuiInfo.StarLevelData.arrLevelMoneyCost[j].nMoneyNum)
                                    {
                                        result = false;
                                        break;
                                    }
                                }
                            }
                        }
                        if (Cur16WordFengshuiInfo.StarLevelData.arrLevelup_cost != null && Cur16WordFengshuiInfo.StarLevelData.arrLevelup_cost.Length != 0)
                        {
                            for (int i = 0; i < Cur16WordFengshuiInfo.StarLevelData.arrLevelup_cost.Length; i++)
                            {
                                if (Cur16WordFengshuiInfo.StarLevelData.arrLevelup_cost[i] != null && MoudlePlay.ItemLogic.GetItemCountIgnoreBind(Cur16WordFengshuiInfo.StarLevelData.arrLevelup_cost[i].nItemId) < Cur16WordFengshuiInfo.StarLevelData.arrLevelup_cost[i].nCount)
                                {
                                    result = false;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                case E16WordOPType.Advance:
                    {
                        C16WordAdvanceData c16WordAdvanceData = Cur16WordFengshuiInfo.AdvanceData;
                        // A positive grade on the current star row selects which advance row is
                        // charged, in place of the cached AdvanceData. A grade of 0 keeps
                        // AdvanceData.
                        if (Cur16WordFengshuiInfo.StarLevelData.grade > 0)
                        {
                            c16WordAdvanceData = AData<C16WordAdvanceData>.Dict[Cur16WordFengshuiInfo.StarLevelData.grade];
                        }
                        // An empty gradeup_cost array leaves the result true. A missing row or a
                        // null array makes it false.
                        if (c16WordAdvanceData != null && c16WordAdvanceData.gradeup_cost != null && c16WordAdvanceData.gradeup_cost.Length != 0)
                        {
                            for (int k = 0; k < c16WordAdvanceData.gradeup_cost.Length; k++)
                            {
                                if (c16WordAdvanceData.gradeup_cost[k] != null && MoudlePlay.ItemLogic.GetItemCountIgnoreBind(c16WordAdvanceData.gradeup_cost[k].nItemId) < c16WordAdvanceData.gradeup_cost[k].nCount)
                                {
                                    result = false;
                                    break;
                                }
                            }
                        }
                        else if (c16WordAdvanceData == null)
                        {
                            result = false;
                        }
                        else if (c16WordAdvanceData.gradeup_cost == null)
                        {
                            result = false;
                        }
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// A star row whose grade is 0 marks the maximum. Returns false while no server state has
        /// arrived.
        /// </summary>
        public bool IsFullLevel()
        {
            return Cur16WordFengshuiInfo != null && Cur16WordFengshuiInfo.StarLevelData.grade == 0;
        }

        /// <summary>
        /// Handles the initial state: creates the info on first use, applies the server values,
        /// adds the properties of any newly reached levels and refreshes the 16-word red points. No
        /// window callback is raised here.
        /// </summary>
        private void OnReciveSResponsePulseBaseMsg2468(SResponsePulseBaseMsg2468 msg)
        {
            if (Cur16WordFengshuiInfo == null)
            {
                Cur16WordFengshuiInfo = new C16WordFengshuiInfo();
            }
            ChapterId = msg.currChapterId;
            Cur16WordFengshuiInfo.Set(msg.currType, msg.currChapterId, msg.currGrade, msg.currGradeValue, msg.currLevel, msg.currLevelExp);
            AddProp();
            CheckRedPoint();
        }

        private void OnReciveSUpPulseBaseLevelResultMsg2470(SUpPulseBaseLevelResultMsg2470 msg)
        {
            if (Cur16WordFengshuiInfo == null)
            {
                Cur16WordFengshuiInfo = new C16WordFengshuiInfo();
            }
            ChapterId = msg.currChapterId;
            bool iscrit = false;
            // The exp gain is measured against StarExp before Set overwrites it. A gain larger
            // than one step's get_exp counts as a crit, and the multiple is the integer quotient:
            // going from 100 to 400 with get_exp 100 is a gain of 300, so 3 is raised. A gain
            // exactly equal to get_exp is not a crit, and neither is a zero or negative gain.
            if (Cur16WordFengshuiInfo.StarLevelData != null && msg.currLevelExp - Cur16WordFengshuiInfo.StarExp > Cur16WordFengshuiInfo.StarLevelData.get_exp)
            {
                iscrit = true;
                int num = (msg.currLevelExp - Cur16WordFengshuiInfo.StarExp) / Cur16WordFengshuiInfo.StarLevelData.get_exp;
                if (EventOnShowCrit != null)
                {
                    EventOnShowCrit(num);
                }
            }
            // These copies keep the values from before the update, because Set replaces them on
            // the shared info object.
            E16WordOPType oldOp = Cur16WordFengshuiInfo.OpType;
            int chaperId = Cur16WordFengshuiInfo.ChaperId;
            int advanceValue = Cur16WordFengshuiInfo.AdvanceValue;
            int advanceLevel = Cur16WordFengshuiInfo.AdvanceLevel;
            int starLevel = Cur16WordFengshuiInfo.StarLevel;
            int starExp = Cur16WordFengshuiInfo.StarExp;
            Cur16WordFengshuiInfo.Set(msg.currType, msg.currChapterId, msg.currGrade, msg.currGradeValue, msg.currLevel, msg.currLevelExp);
            // AddProp runs before the callback. By then lastAdvanceId already holds the new grade,
            // so the grade captured before Set is passed as the advance argument.
            AddProp();
            CheckRedPoint();
            if (OnRefreshWindowNotify != null)
            {
                OnRefreshWindowNotify(oldOp, chaperId, advanceLevel, advanceValue, starLevel, starExp, iscrit);
            }
        }

        /// <summary>
        /// Each checker sets its red point on every call, so both flags are rewritten each time.
        /// </summary>
        private void CheckRedPoint()
        {
            if (Cur16WordFengshuiInfo != null)
            {
                CheckUpgradeCost();
                CheckAdvanceCost();
            }
        }

        /// <summary>
        /// The upgrade red point can be lit only while the op type is RisingStar. Otherwise it is
        /// set to false. Item needs are compared with GetItemCount(id, false) and money needs with
        /// the role's currency count, and money entries whose id maps to currency type 0 are
        /// skipped. This differs from CheckCanUpgrate, which counts money entries through the item
        /// logic.
        /// </summary>
        private void CheckUpgradeCost()
        {
            bool flag = Cur16WordFengshuiInfo.OpType == E16WordOPType.RisingStar;
            if (flag)
            {
                if (Cur16WordFengshuiInfo != null && Cur16WordFengshuiInfo.StarLevelData != null)
                {
                    if (Cur16WordFengshuiInfo.StarLevelData.arrLevelup_cost != null)
                    {
                        for (int i = 0; i < Cur16WordFengshuiInfo.StarLevelData.arrLevelup_cost.Length; i++)
                        {
                            if (Cur16WordFengshuiInfo.StarLevelData.arrLevelup_cost[i] != null)
                            {
                                int itemCount = MoudlePlay.ItemLogic.GetItemCount(Cur16WordFengshuiInfo.StarLevelData.arrLevelup_cost[i].nItemId, false);
                                if (Cur16WordFengshuiInfo.StarLevelData.arrLevelup_cost[i].nCount > itemCount)
                                {
                                    flag = false;
                                    break;
                                }
                            }
                        }
                    }
                    // Money is checked only when every item requirement is met, so the first
                    // shortfall found decides the flag.
                    if (flag && Cur16WordFengshuiInfo.StarLevelData.arrLevelMoneyCost != null)
                    {
                        for (int j = 0; j < Cur16WordFengshuiInfo.StarLevelData.arrLevelMoneyCost.Length; j++)
                        {
                            if (Cur16WordFengshuiInfo.StarLevelData.arrLevelMoneyCost[j] != null)
                            {
                                E_CoinType currencyType = CTools.GetCurrencyType(Cur16WordFengshuiInfo.StarLevelData.arrLevelMoneyCost[j].nItemId);
                                if (currencyType != 0)
                                {
                                    int currencyNum = MoudlePlay.RoleInfo.GetCurrencyNum(currencyType, true);
                                    if (Cur16WordFengshuiInfo.StarLevelData.arrLevelMoneyCost[j].nMoneyNum > currencyNum)
                                    {
                                        flag = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.E16WordFengShui_Upgrade, flag, false);
        }

        /// <summary>
        /// Can be lit only while the op type is Advance, using the same grade override as
        /// CheckCanUpgrate. A cost entry is counted as a currency when its id maps to a nonzero
        /// currency type, and as an item otherwise.
        /// </summary>
        private void CheckAdvanceCost()
        {
            bool flag = Cur16WordFengshuiInfo.OpType == E16WordOPType.Advance;
            if (flag && Cur16WordFengshuiInfo != null)
            {
                C16WordAdvanceData c16WordAdvanceData = Cur16WordFengshuiInfo.AdvanceData;
                if (Cur16WordFengshuiInfo.StarLevelData.grade > 0)
                {
                    c16WordAdvanceData = AData<C16WordAdvanceData>.Dict[Cur16WordFengshuiInfo.StarLevelData.grade];
                }
                if (c16WordAdvanceData != null && c16WordAdvanceData.gradeup_cost != null)
                {
                    for (int i = 0; i < c16WordAdvanceData.gradeup_cost.Length; i++)
                    {
                        if (c16WordAdvanceData.gradeup_cost[i] != null)
                        {
                            int num = 0;
                            int nItemId = c16WordAdvanceData.gradeup_cost[i].nItemId;
                            E_CoinType currencyType = CTools.GetCurrencyType(nItemId);
                            if (currencyType != 0)
                            {
                                num = MoudlePlay.RoleInfo.GetCurrencyNum(currencyType, true);
                            }
                            else
                            {
                                num = MoudlePlay.ItemLogic.GetItemCount(nItemId, false);
                            }
                            if (c16WordAdvanceData.gradeup_cost[i].nCount > num)
                            {
                                flag = false;
                                break;
                            }
                        }
                    }
                }
            }
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.E16WordFengShui_Advance, flag, false);
        }

        /// <summary>
        /// Both systems' red points are recomputed on any item change, but only once 16-word state
        /// exists.
        /// </summary>
        private void OnItemUpdated(int itemId)
        {
            if (Cur16WordFengshuiInfo != null)
            {
                CheckRedPoint();
                CheckRedPointLookStar();
            }
        }

        /// <summary>
        /// Unlike OnItemUpdated, this has no outer check. CheckRedPoint and CheckRedPointLookStar
        /// each do nothing when their info is missing.
        /// </summary>
        private void OnCoinChanged(E_CoinType e_CoinType, int old, int now)
        {
            CheckRedPoint();
            CheckRedPointLookStar();
        }

        /// <summary>
        /// Computes how much currency covers the shortfall of the current star row's costs. Money
        /// entries with a shortfall add a converted amount for their id and the sum is rounded up,
        /// then shop-priced items add their price_gold. If the total exceeds Gold plus NoBindGold
        /// it is converted to Jade, and enough turns false only when Jade also falls short. Returns
        /// Gold, 0 and true when there is no star row.
        /// </summary>
        public void GetCostMoneyValue(int nLevel, out E_CoinType coinType, out int value, out bool enough)
        {
            coinType = E_CoinType.Gold;
            value = 0;
            enough = true;
            C16WordStarLevelData starLevelData = Cur16WordFengshuiInfo.StarLevelData;
            if (starLevelData == null)
            {
                return;
            }
            float num = 0f;
            if (starLevelData.arrLevelMoneyCost != null)
            {
                for (int i = 0; i < starLevelData.arrLevelMoneyCost.Length; i++)
                {
                    if (starLevelData.arrLevelMoneyCost[i] != null)
                    {
                        int nItemId = starLevelData.arrLevelMoneyCost[i].nItemId;
                        int itemCountIgnoreBind = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId);
                        // Only a shortfall adds anything. For the first id the missing amount is
                        // divided by goldtosilver_ratio, for the second it is added as is, and for
                        // the third it is multiplied by guyutogold_ratio. Other ids add nothing.
                        // For example, a shortfall of 250 under the first id with a ratio of 100
                        // adds 2.5.
                        if (itemCountIgnoreBind < starLevelData.arrLevelMoneyCost[i].nMoneyNum)
                        {
                            if (nItemId == 50000001)
                            {
                                num += (float)(starLevelData.arrLevelMoneyCost[i].nMoneyNum - itemCountIgnoreBind) / (float)GameConfigData.Get().goldtosilver_ratio;
                            }
                            if (nItemId == 50000002)
                            {
                                num += starLevelData.arrLevelMoneyCost[i].nMoneyNum - itemCountIgnoreBind;
                            }
                            if (nItemId == 50000003)
                            {
                                num += (float)(starLevelData.arrLevelMoneyCost[i].nMoneyNum - itemCountIgnoreBind) * (float)GameConfigData.Get().guyutogold_ratio;
                            }
                        }
                    }
                }
            }
            // Rounded up once after summing, so contributions of 2.5 and 1.2 give 4, not 5.
            value = (int)Math.Ceiling(num);
            // Shop ids pair with arrLevelup_cost by index: the MallData for arrCostShopId[j]
            // prices the item at arrLevelup_cost[j], and each missing unit costs price_gold, so 2
            // missing at 30 adds 60. The Jade switch below is reached only when this array is
            // non-empty. Otherwise the method reports gold with enough still true.
            if (starLevelData.arrCostShopId != null && starLevelData.arrCostShopId.Length != 0)
            {
                MallData x = null;
                for (int j = 0; j < starLevelData.arrCostShopId.Length; j++)
                {
                    x = AData<MallData>.Dict[starLevelData.arrCostShopId[j]];
                    if (x != null)
                    {
                        int itemCountIgnoreBind2 = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(starLevelData.arrLevelup_cost[j].nItemId);
                        int nCount = starLevelData.arrLevelup_cost[j].nCount;
                        if (itemCountIgnoreBind2 < nCount)
                        {
                            value += x.price_gold * (nCount - itemCountIgnoreBind2);
                        }
                    }
                }
                // The conversion rounds up: 1500 with guyutogold_ratio 10 becomes 150 Jade, and
                // 1505 becomes 151.
                if (value > MoudlePlay.RoleInfo.Gold + MoudlePlay.RoleInfo.NoBindGold)
                {
                    coinType = E_CoinType.Jade;
                    value = (int)Mathf.Ceil((float)value / (float)GameConfigData.Get().guyutogold_ratio);
                    if (value > MoudlePlay.RoleInfo.Jade)
                    {
                        enough = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same calculation for the advance row whose key is nLevel, but counts and balances are
        /// read through CGameMaster.Instance instead of this object's MoudlePlay. Returns Gold, 0
        /// and true when that row or its cost array is missing.
        /// </summary>
        public void GetCostMoneyValue_Advance(int nLevel, out E_CoinType coinType, out int value, out bool enough)
        {
            coinType = E_CoinType.Gold;
            value = 0;
            enough = true;
            float num = 0f;
            C16WordAdvanceData c16WordAdvanceData = null;
            if (AData<C16WordAdvanceData>.Dict.ContainsKey(nLevel))
            {
                c16WordAdvanceData = AData<C16WordAdvanceData>.Dict[nLevel];
            }
            if (c16WordAdvanceData != null && c16WordAdvanceData.gradeup_cost != null)
            {
                MallData x = null;
                for (int i = 0; i < c16WordAdvanceData.gradeup_cost.Length; i++)
                {
                    // Entries whose id is one of the three money ids are converted as in the star
                    // version. Every other entry is priced through the row's single shop_id, so
                    // all non-money items share one price_gold.
                    if (c16WordAdvanceData.gradeup_cost[i].nItemId == 50000001 || c16WordAdvanceData.gradeup_cost[i].nItemId == 50000002 || c16WordAdvanceData.gradeup_cost[i].nItemId == 50000003)
                    {
                        int itemCountIgnoreBind = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(c16WordAdvanceData.gradeup_cost[i].nItemId);
                        int nCount = c16WordAdvanceData.gradeup_cost[i].nCount;
                        if (nCount - itemCountIgnoreBind > 0)
                        {
                            if (c16WordAdvanceData.gradeup_cost[i].nItemId == 50000001)
                            {
                                num += (float)(nCount - itemCountIgnoreBind) / (float)GameConfigData.Get().goldtosilver_ratio;
                            }
                            if (c16WordAdvanceData.gradeup_cost[i].nItemId == 50000002)
                            {
                                num += nCount - itemCountIgnoreBind;
                            }
                            if (c16WordAdvanceData.gradeup_cost[i].nItemId == 50000003)
                            {
                                num += (float)(nCount - itemCountIgnoreBind) * (float)GameConfigData.Get().guyutogold_ratio;
                            }
                        }
                    }
                    else
                    {
                        x = AData<MallData>.Dict[c16WordAdvanceData.shop_id];
                        if (x != null)
                        {
                            int itemCountIgnoreBind2 = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(c16WordAdvanceData.gradeup_cost[i].nItemId);
                            int nCount2 = c16WordAdvanceData.gradeup_cost[i].nCount;
                            if (itemCountIgnoreBind2 < nCount2)
                            {
                                // Shop prices go into the same float sum as the money amounts, so
                                // rounding happens once over everything.
                                num += x.price_gold * (nCount2 - itemCountIgnoreBind2);
                            }
                        }
                    }
                }
                // Unlike the star version, the Jade switch applies whenever the row and its cost
                // array exist.
                value = (int)Math.Ceiling(num);
                if (value > CGameMaster.Instance.MoudlePlay.RoleInfo.Gold + CGameMaster.Instance.MoudlePlay.RoleInfo.NoBindGold)
                {
                    coinType = E_CoinType.Jade;
                    value = (int)Mathf.Ceil((float)value / (float)GameConfigData.Get().guyutogold_ratio);
                    if (value > CGameMaster.Instance.MoudlePlay.RoleInfo.Jade)
                    {
                        enough = false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the properties of levels reached since the last call, so each row is counted once
        /// however many responses arrive. It walks ids from the cursor plus one up to the current
        /// level and skips ids with no row. With lastAdvanceId at -1 the walk starts at 42020101: a
        /// current level of 42020103 adds three rows and moves the cursor there, and a later
        /// 42020104 adds only one. A level at or below the cursor adds nothing and removes nothing.
        /// </summary>
        private void AddProp()
        {
            if (Cur16WordFengshuiInfo != null)
            {
                // Full level forces this block to run even without a higher advance level. With
                // the level unchanged the loop body does not execute, and the cursor is only
                // reassigned.
                if (IsFullLevel() || Cur16WordFengshuiInfo.AdvanceLevel > lastAdvanceId)
                {
                    if (lastAdvanceId == -1)
                    {
                        lastAdvanceId = 42020100;
                    }
                    for (int i = lastAdvanceId + 1; i <= Cur16WordFengshuiInfo.AdvanceLevel; i++)
                    {
                        C16WordAdvanceData c16WordAdvanceData = null;
                        if (AData<C16WordAdvanceData>.Dict.ContainsKey(i))
                        {
                            c16WordAdvanceData = AData<C16WordAdvanceData>.Dict[i];
                            if (c16WordAdvanceData.arrGrateup_prop != null)
                            {
                                for (int j = 0; j < c16WordAdvanceData.arrGrateup_prop.Length; j++)
                                {
                                    if (c16WordAdvanceData.arrGrateup_prop[j] != null)
                                    {
                                        int nPropId = c16WordAdvanceData.arrGrateup_prop[j].nPropId;
                                        int nPropValue = c16WordAdvanceData.arrGrateup_prop[j].nPropValue;
                                        // The same property id appearing in several rows adds up.
                                        // Its first occurrence inserts the key.
                                        if (!allProp.ContainsKey(nPropId))
                                        {
                                            allProp.Add(nPropId, nPropValue);
                                        }
                                        else
                                        {
                                            allProp[nPropId] += nPropValue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    lastAdvanceId = Cur16WordFengshuiInfo.AdvanceLevel;
                }
                // Star levels use their own cursor, and on the first call the walk starts at
                // 42010000.
                if (Cur16WordFengshuiInfo.StarLevel > lastStarLevelId)
                {
                    if (lastStarLevelId == -1)
                    {
                        lastStarLevelId = 42009999;
                    }
                    for (int k = lastStarLevelId + 1; k <= Cur16WordFengshuiInfo.StarLevel; k++)
                    {
                        C16WordStarLevelData c16WordStarLevelData = null;
                        if (AData<C16WordStarLevelData>.Dict.ContainsKey(k))
                        {
                            c16WordStarLevelData = AData<C16WordStarLevelData>.Dict[k];
                            if (c16WordStarLevelData.arrLevelup_prop != null)
                            {
                                for (int l = 0; l < c16WordStarLevelData.arrLevelup_prop.Length; l++)
                                {
                                    if (c16WordStarLevelData.arrLevelup_prop[l] == null)
                                    {
                                        continue;
                                    }
                                    int nPropId2 = c16WordStarLevelData.arrLevelup_prop[l].nPropId;
                                    int nPropValue2 = c16WordStarLevelData.arrLevelup_prop[l].nPropValue;
                                    if (!allProp.ContainsKey(nPropId2))
                                    {
                                        allProp.Add(nPropId2, nPropValue2);
                                    }
                                    else
                                    {
                                        allProp[nPropId2] += nPropValue2;
                                    }
                                }
                            }
                        }
                    }
                    lastStarLevelId = Cur16WordFengshuiInfo.StarLevel;
                }
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy. Callers see later additions, and any change
        /// they make alters the stored totals.
        /// </summary>
        public Dictionary<int, int> GetAllProp()
        {
            return allProp;
        }

        /// <summary>
        /// Index 0 reads id 42030001 and index 3 reads 42030004. Returns null when that id has no
        /// row.
        /// </summary>
        public C16WordFengshuiBaseData Get16WordBaseData(int index)
        {
            if (AData<C16WordFengshuiBaseData>.Dict.ContainsKey(42030001 + index))
            {
                return AData<C16WordFengshuiBaseData>.Dict[42030001 + index];
            }
            return null;
        }

        /// <summary>
        /// Does nothing until look-star info exists. Reading m_CLookStarMainInfo directly avoids
        /// creating it here.
        /// </summary>
        private void CheckRedPointLookStar()
        {
            if (m_CLookStarMainInfo != null)
            {
                CheckLookStarUpgradeCost();
                CheckLookStarAdvanceCost();
            }
        }

        /// <summary>
        /// Mirrors CheckUpgradeCost for look-star: items are counted with GetItemCount(id, false),
        /// money with the role's currency count, money entries of currency type 0 are skipped, and
        /// money is checked only when the items suffice.
        /// </summary>
        private void CheckLookStarUpgradeCost()
        {
            bool flag = CLookStarMainInfo.OpType == E16WordOPType.RisingStar;
            if (flag && CLookStarMainInfo != null && CLookStarMainInfo.StarLevelData != null)
            {
                if (CLookStarMainInfo.StarLevelData.CostItemNeed != null)
                {
                    for (int i = 0; i < CLookStarMainInfo.StarLevelData.CostItemNeed.Length; i++)
                    {
                        if (CLookStarMainInfo.StarLevelData.CostItemNeed[i] != null)
                        {
                            int itemCount = MoudlePlay.ItemLogic.GetItemCount(CLookStarMainInfo.StarLevelData.CostItemNeed[i].nItemDataID, false);
                            if (CLookStarMainInfo.StarLevelData.CostItemNeed[i].nNumber > itemCount)
                            {
                                flag = false;
                                break;
                            }
                        }
                    }
                }
                if (flag && CLookStarMainInfo.StarLevelData.MoneyNeed != null)
                {
                    for (int j = 0; j < CLookStarMainInfo.StarLevelData.MoneyNeed.Length; j++)
                    {
                        if (CLookStarMainInfo.StarLevelData.MoneyNeed[j] != null)
                        {
                            E_CoinType currencyType = CTools.GetCurrencyType(CLookStarMainInfo.StarLevelData.MoneyNeed[j].nItemDataID);
                            if (currencyType != 0)
                            {
                                int currencyNum = MoudlePlay.RoleInfo.GetCurrencyNum(currencyType, true);
                                if (CLookStarMainInfo.StarLevelData.MoneyNeed[j].nNumber > currencyNum)
                                {
                                    flag = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ELookStar_UpgradeLevel, flag, false);
        }

        /// <summary>
        /// Uses the same grade override as the 16-word advance check, but item needs are counted
        /// with GetItemCountIgnoreBind and no entry is treated as a currency.
        /// </summary>
        private void CheckLookStarAdvanceCost()
        {
            bool flag = CLookStarMainInfo.OpType == E16WordOPType.Advance;
            if (flag && CLookStarMainInfo != null)
            {
                CLookStarAdvanceData cLookStarAdvanceData = CLookStarMainInfo.AdvanceData;
                if (CLookStarMainInfo.StarLevelData.grade > 0)
                {
                    cLookStarAdvanceData = AData<CLookStarAdvanceData>.Dict[CLookStarMainInfo.StarLevelData.grade];
                }
                if (cLookStarAdvanceData != null && cLookStarAdvanceData.CostItemNeed != null)
                {
                    for (int i = 0; i < cLookStarAdvanceData.CostItemNeed.Length; i++)
                    {
                        if (cLookStarAdvanceData.CostItemNeed[i] != null)
                        {
                            int nItemId = cLookStarAdvanceData.CostItemNeed[i].nItemDataID;
                            int itemCountIgnoreBind = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId);
                            if (cLookStarAdvanceData.CostItemNeed[i].nNumber > itemCountIgnoreBind)
                            {
                                flag = false;
                                break;
                            }
                        }
                    }
                }
            }
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ELookStar_UpgradeAdvance, flag, false);
        }

        /// <summary>
        /// Uses the same crit rule and the same copying of pre-update values as the 2470 handler.
        /// Going through CLookStarMainInfo creates the info if it does not exist, so this message
        /// can be the one that builds it.
        /// </summary>
        private void OnSUpPulseLookStarResultMsg2740(SUpPulseLookStarResultMsg2740 msg)
        {
            bool iscrit = false;
            if (CLookStarMainInfo.StarLevelData != null && msg.currLevelExp - CLookStarMainInfo.StarExp > CLookStarMainInfo.StarLevelData.get_exp)
            {
                iscrit = true;
                int num = (msg.currLevelExp - CLookStarMainInfo.StarExp) / CLookStarMainInfo.StarLevelData.get_exp;
                if (EventOnShowCrit != null)
                {
                    EventOnShowCrit(num);
                }
            }
            E16WordOPType oldOp = CLookStarMainInfo.OpType;
            int lastAdvance = CLookStarMainInfo.AdvanceLevel;
            int advanceValue = CLookStarMainInfo.AdvanceValue;
            int starLevel = CLookStarMainInfo.StarLevel;
            int starExp = CLookStarMainInfo.StarExp;
            CLookStarMainInfo.Set(msg.currType, msg.currGrade, msg.currGradeValue, msg.currLevel, msg.currLevelExp);
            AddPropLookStar();
            CheckRedPointLookStar();
            if (OnRefreshWindowNotifyLookStar != null)
            {
                // The look-star path has no chapter, so 0 fills that delegate argument.
                OnRefreshWindowNotifyLookStar(oldOp, 0, lastAdvance, advanceValue, starLevel, starExp, iscrit);
            }
        }
        /// <summary>
        /// Handles the initial look-star state. Like the 2468 handler, it raises no window
        /// callback.
        /// </summary>
        private void OnSResponseLookStarMsg2738(SResponseLookStarMsg2738 msg)
        {
            CLookStarMainInfo.Set(msg.currType, msg.currGrade, msg.currGradeValue, msg.currLevel, msg.currLevelExp);
            AddPropLookStar();
            CheckRedPointLookStar();
        }

        public UiLookStarPropTipsLogic UiLookStarPropTipsLogic
        {
            get
            {
                if (m_UiLookStarPropTipsLogic == null)
                {
                    m_UiLookStarPropTipsLogic = new UiLookStarPropTipsLogic(MoudlePlay);
                }
                return m_UiLookStarPropTipsLogic;
            }
        }

        public UiLookStarUpgradeLogic UiLookStarUpgradeLogic
        {
            get
            {
                if (m_UiLookStarUpgradeLogic == null)
                {
                    m_UiLookStarUpgradeLogic = new UiLookStarUpgradeLogic(MoudlePlay);
                }
                return m_UiLookStarUpgradeLogic;
            }
        }

        /// <summary>
        /// Never returns null. Release clears the backing field, so the next read starts from a new
        /// object.
        /// </summary>
        public CLookStarInfo CLookStarMainInfo
        {
            get
            {
                if (m_CLookStarMainInfo == null)
                {
                    m_CLookStarMainInfo = new CLookStarInfo();
                }
                return m_CLookStarMainInfo;
            }
        }

        public bool IsOneKeyLookStar { get; private set; }

        public void SetOneKeyLookStar(bool isOneKey)
        {
            IsOneKeyLookStar = isOneKey;
        }

        /// <summary>
        /// Scores allPropLookStar for the role's career and drops the fraction before returning it
        /// as float, so 12.7 becomes 12.
        /// </summary>
        public float GetLookStarValue()
        {
            return (int)CTools.GetGsValueByProperty(allPropLookStar, MoudlePlay.RoleInfo.CareerType);
        }

        /// <summary>
        /// A new message is built on each call. It carries the last reported look-star op type and
        /// the one-key toggle.
        /// </summary>
        public void SendUpgradeMsg()
        {
            CUpPulseLookStarMsg2739 cUpPulseLookStarMsg = new CUpPulseLookStarMsg2739();
            cUpPulseLookStarMsg.currType = (int)CLookStarMainInfo.OpType;
            cUpPulseLookStarMsg.isOneKey = IsOneKeyLookStar;
            ATPackage.Instance.SendToServer(cUpPulseLookStarMsg, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Reads the field rather than the property, so it returns false without creating the info.
        /// </summary>
        public bool IsFullLevelLookStar()
        {
            return m_CLookStarMainInfo != null && m_CLookStarMainInfo.StarLevelData.grade == 0;
        }

        /// <summary>
        /// Same structure and outcomes as CheckCanUpgrate, using MoneyNeed and CostItemNeed counted
        /// with GetItemCountIgnoreBind.
        /// </summary>
        public bool CheckCanUpgrateLookStar()
        {
            if (IsFullLevelLookStar())
            {
                return false;
            }
            if (m_CLookStarMainInfo == null)
            {
                return false;
            }
            bool result = true;
            switch (m_CLookStarMainInfo.OpType)
            {
                case E16WordOPType.RisingStar:
                    {
                        if (m_CLookStarMainInfo.StarLevelData == null)
                        {
                            return false;
                        }
                        if (m_CLookStarMainInfo.StarLevelData.MoneyNeed != null)
                        {
                            for (int j = 0; j < m_CLookStarMainInfo.StarLevelData.MoneyNeed.Length; j++)
                            {
                                if (m_CLookStarMainInfo.StarLevelData.MoneyNeed[j] != null)
                                {
                                    int nItemId2 = m_CLookStarMainInfo.StarLevelData.MoneyNeed[j].nItemDataID;
                                    int itemCountIgnoreBind2 = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId2);
                                    if (itemCountIgnoreBind2 < m_CLookStarMainInfo.StarLevelData.MoneyNeed[j].nNumber)
                                    {
                                        result = false;
                                        break;
                                    }
                                }
                            }
                        }
                        if (m_CLookStarMainInfo.StarLevelData.CostItemNeed != null && m_CLookStarMainInfo.StarLevelData.CostItemNeed.Length != 0)
                        {
                            for (int i = 0; i < m_CLookStarMainInfo.StarLevelData.CostItemNeed.Length; i++)
                            {
                                if (m_CLookStarMainInfo.StarLevelData.CostItemNeed[i] != null && MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_CLookStarMainInfo.StarLevelData.CostItemNeed[i].nItemDataID) < m_CLookStarMainInfo.StarLevelData.CostItemNeed[i].nNumber)
                                {
                                    result = false;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                case E16WordOPType.Advance:
                    {
                        CLookStarAdvanceData cLookStarAdvanceData = m_CLookStarMainInfo.AdvanceData;
                        // A positive star-row grade selects which advance row is charged, in place
                        // of the cached AdvanceData.
                        if (m_CLookStarMainInfo.StarLevelData.grade > 0)
                        {
                            cLookStarAdvanceData = AData<CLookStarAdvanceData>.Dict[m_CLookStarMainInfo.StarLevelData.grade];
                        }
                        if (cLookStarAdvanceData != null && cLookStarAdvanceData.CostItemNeed != null && cLookStarAdvanceData.CostItemNeed.Length != 0)
                        {
                            for (int k = 0; k < cLookStarAdvanceData.CostItemNeed.Length; k++)
                            {
                                if (cLookStarAdvanceData.CostItemNeed[k] != null && MoudlePlay.ItemLogic.GetItemCountIgnoreBind(cLookStarAdvanceData.CostItemNeed[k].nItemDataID) < cLookStarAdvanceData.CostItemNeed[k].nNumber)
                                {
                                    result = false;
                                    break;
                                }
                            }
                        }
                        else if (cLookStarAdvanceData == null)
                        {
                            result = false;
                        }
                        else if (cLookStarAdvanceData.CostItemNeed == null)
                        {
                            result = false;
                        }
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Look-star counterpart of AddProp. Advance ids are walked from their cursor, and star ids
        /// start at 42040001 on the first pass, with star properties taken from CLookStarBaseData
        /// rows.
        /// </summary>
        private void AddPropLookStar()
        {
            if (CLookStarMainInfo != null)
            {
                // On the first pass the loop starts at 42050001.
                if (IsFullLevelLookStar() || CLookStarMainInfo.AdvanceLevel > lastAdvanceLookStarId)
                {
                    if (lastAdvanceLookStarId == -1)
                    {
                        lastAdvanceLookStarId = 42050000;
                    }
                    for (int i = lastAdvanceLookStarId + 1; i <= CLookStarMainInfo.AdvanceLevel; i++)
                    {
                        CLookStarAdvanceData cLookStarAdvanceData = null;
                        if (AData<CLookStarAdvanceData>.Dict.ContainsKey(i))
                        {
                            cLookStarAdvanceData = AData<CLookStarAdvanceData>.Dict[i];
                            if (cLookStarAdvanceData.gradeup_prop != null)
                            {
                                for (int j = 0; j < cLookStarAdvanceData.gradeup_prop.Count; j++)
                                {
                                    if (cLookStarAdvanceData.gradeup_prop[j] != null)
                                    {
                                        int nID = cLookStarAdvanceData.gradeup_prop[j].nID;
                                        int num = cLookStarAdvanceData.gradeup_prop[j].nValue;
                                        if (!allPropLookStar.ContainsKey(nID))
                                        {
                                            allPropLookStar.Add(nID, num);
                                        }
                                        else
                                        {
                                            allPropLookStar[nID] += num;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    lastAdvanceLookStarId = CLookStarMainInfo.AdvanceLevel;
                }
                // Returning here ends the method when no new star level was reached. The advance
                // part has already run by this point.
                if (CLookStarMainInfo.StarLevel <= lastStarLevelLookStarId)
                {
                    return;
                }
                if (lastStarLevelLookStarId == -1)
                {
                    lastStarLevelLookStarId = 42040000;
                }
                for (int k = lastStarLevelLookStarId + 1; k <= CLookStarMainInfo.StarLevel; k++)
                {
                    CLookStarBaseData cLookStarBaseData = null;
                    if (AData<CLookStarBaseData>.Dict.ContainsKey(k))
                    {
                        cLookStarBaseData = AData<CLookStarBaseData>.Dict[k];
                        if (cLookStarBaseData.Levelup_prop != null)
                        {
                            for (int l = 0; l < cLookStarBaseData.Levelup_prop.Count; l++)
                            {
                                if (cLookStarBaseData.Levelup_prop[l] == null)
                                {
                                    continue;
                                }
                                int nID2 = cLookStarBaseData.Levelup_prop[l].nID;
                                int num3 = cLookStarBaseData.Levelup_prop[l].nValue;
                                if (!allPropLookStar.ContainsKey(nID2))
                                {
                                    allPropLookStar.Add(nID2, num3);
                                }
                                else
                                {
                                    allPropLookStar[nID2] += num3;
                                }
                            }
                        }
                    }
                }
                lastStarLevelLookStarId = CLookStarMainInfo.StarLevel;
            }
        }

        /// <summary>
        /// Returns the live dictionary, so later additions show up through the caller's reference.
        /// </summary>
        public Dictionary<int, float> GetAllPropLookStar()
        {
            return allPropLookStar;
        }
    }
}
