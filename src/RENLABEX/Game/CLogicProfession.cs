/*
 * Keeps the client-side state of secondary professions and exchanges it with the server. Create
 * registers five server reply handlers and builds one ProfessionInfo per configured profession,
 * each starting at level 0. The list and single-info replies then fill in level, exp, status and
 * formulas, recount active professions and refresh the profession red point from lastStudyNum.
 * Four send methods issue upgrade, manufacture, learn and forget requests, and the matching
 * handlers raise the public events. ProfessionInfo wraps one profession's server data with lazily
 * cached templates, and ProfessionFormulaInfo wraps one formula.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Net;
using RENLABEX.Data;
using message;
using RENLABEX.Ui;
using System.Linq;
using LiteExtra;

namespace RENLABEX.Game
{
    public class CLogicProfession : CLogicBase
    {
        /// <summary>
        /// One entry per ProfessionData template, in dictionary order. Server messages only update
        /// these entries and never add new ones, so a profession id with no template is ignored.
        /// </summary>
        List<ProfessionInfo> professions;

        /// <summary>
        /// Raised after a full list reply, after a single-profession reply, and after a successful
        /// manufacture reply.
        /// </summary>
        public System.Action OnProfessionUpdate; //有职业信息刷新

        public System.Action OnProfessionLearnOrForget;//职业学习或者遗忘成功的时候触发
        /// <summary>
        /// 职业学习成功的时候触发
        /// </summary>
        public System.Action<ProfessionInfo> OnLearnProfession;
        /// <summary>
        /// 职业遗忘成功的时候触发
        /// </summary>
        public System.Action<ProfessionInfo> OnForgetProfession;

        /// <summary>
        /// 成功升级职业的时候触发
        /// </summary>
        public System.Action OnExpItemUsed;

        /// <summary>
        /// 获得职业经验的时候触发
        /// </summary>
        public System.Action<ProfessionInfo, int> OnExpGet;


        public int studyNum { get; private set; } //可以学习的职业数
        /// <summary>
        /// Becomes negative when more professions are active than the role level allows; the red
        /// point is lit only when this is above zero.
        /// </summary>
        public int lastStudyNum { get { return studyNum - activedNum; } }//可以学习的数量减去已激活的数量
        public int forgottenNum { get; private set; } //剩余可以遗忘次数
        public long forgetCDTime { get; private set; }//遗忘CD结束时间
        /// <summary>
        /// Recomputed from scratch by both the list and the single-info handler, and it counts only
        /// professions whose status is exactly 1.
        /// </summary>
        public int activedNum { get; private set; }//已经激活职业的数量

        /// <summary>
        /// 每个职业对应的职业经验物品类型
        /// </summary>
        Dictionary<int, E_CoinType> ProfessionExpItemDic = new Dictionary<int, E_CoinType>()
        {
            {60000001, E_CoinType.Profession_1 },
            {60000002, E_CoinType.Profession_2 },
            {60000003, E_CoinType.Profession_3 },
            {60000004, E_CoinType.Profession_4 },
            {60000005, E_CoinType.Profession_5 },
            {60000006, E_CoinType.Profession_6 },
            {60000007, E_CoinType.Profession_7 },
            {60000008, E_CoinType.Profession_8 },
            {60000009, E_CoinType.Profession_9 },
        };

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        UiProfessionFrameLogic m_uiProfessionFrameLogic;
        /// <summary>
        /// Creates the frame logic on first read, so the IsShowing checks in the message handlers
        /// also construct it if it does not exist yet.
        /// </summary>
        public UiProfessionFrameLogic uiProfessionFrameLogic
        {
            get
            {
                if (m_uiProfessionFrameLogic == null)
                    m_uiProfessionFrameLogic = new UiProfessionFrameLogic(MoudlePlay);
                return m_uiProfessionFrameLogic;
            }
        }

        /// <summary>
        /// 延迟属性变化
        /// </summary>
        object delayTimeObj = new object();

        /// <summary>
        /// Only stores the module; the profession list stays empty until Create runs.
        /// </summary>
        public CLogicProfession(CMoudlePlay aMoudlePlay)
        {
            professions = new List<ProfessionInfo>();
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// The profession list is rebuilt from the templates here, so every ProfessionInfo begins
        /// at level 0 with no exp until the first server list reply arrives.
        /// </summary>
        public override void Create()
        {
            //注册协议
            ATPackage.Instance.RegistResponseCallback<SSecondProfessionListMsg1259>((int)ProtocolId.Server.SSecondProfessionListMsg1259, HandleSSecondProfessionListMsg);
            ATPackage.Instance.RegistResponseCallback<SSecondProfessionInfoMsg1252>((int)ProtocolId.Server.SSecondProfessionInfoMsg1252, HandleSSecondProfessionInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SSecondProfessionForgetNumMsg1254>((int)ProtocolId.Server.SSecondProfessionForgetNumMsg1254, HandleSSecondProfessionForgetNumMsg);
            ATPackage.Instance.RegistResponseCallback<SSecondProfessionManufactureMsg1256>((int)ProtocolId.Server.SSecondProfessionManufactureMsg1256, HandleSSecondProfessionManufactureMsg);
            ATPackage.Instance.RegistResponseCallback<SSecondProfessionUpLevelMsg1258>((int)ProtocolId.Server.SSecondProfessionUpLevelMsg1258, HandleSSecondProfessionUpLevelMsg);

            // Clearing first keeps a repeated Create from duplicating entries.
            professions.Clear();
            foreach (ProfessionData data in AData<ProfessionData>.Dict.Values)
            {
                professions.Add(new ProfessionInfo(data.iId));
            }

            base.Create();
        }

        /// <summary>
        /// Kept apart from Create so it can be called once RoleInfo exists; Release removes the
        /// same handler.
        /// </summary>
        public void RegisterRoleInfoEvents()
        {
            MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += OnRoleExpOrLevelUpdate;
        }

        /// <summary>
        /// Undoes Create and RegisterRoleInfoEvents, closes the frame logic if it was ever created,
        /// and cancels any pending delayed property popup so it cannot fire after release.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SSecondProfessionListMsg1259>((int)ProtocolId.Server.SSecondProfessionListMsg1259, HandleSSecondProfessionListMsg);
            ATPackage.Instance.UnregistResponseCallBack<SSecondProfessionInfoMsg1252>((int)ProtocolId.Server.SSecondProfessionInfoMsg1252, HandleSSecondProfessionInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SSecondProfessionForgetNumMsg1254>((int)ProtocolId.Server.SSecondProfessionForgetNumMsg1254, HandleSSecondProfessionForgetNumMsg);
            ATPackage.Instance.UnregistResponseCallBack<SSecondProfessionManufactureMsg1256>((int)ProtocolId.Server.SSecondProfessionManufactureMsg1256, HandleSSecondProfessionManufactureMsg);
            ATPackage.Instance.UnregistResponseCallBack<SSecondProfessionUpLevelMsg1258>((int)ProtocolId.Server.SSecondProfessionUpLevelMsg1258, HandleSSecondProfessionUpLevelMsg);

            MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate -= OnRoleExpOrLevelUpdate;

            professions.Clear();

            if (null != m_uiProfessionFrameLogic)
            {
                m_uiProfessionFrameLogic.Close();
                m_uiProfessionFrameLogic = null;
            }

            TimeCallBack.StopAllSelf(delayTimeObj);
            base.Release();
        }

        /// <summary>
        /// 角色等级或经验变化时触发
        /// </summary>
        void OnRoleExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            // Crossing a level threshold can raise the number of professions that may be learned,
            // which also changes the red point.
            RefreshCanStudyNum();
        }

        #region 处理单个职业信息变更
        /// <summary>
        /// Applies one profession's new state and compares it with the cached old state first. From
        /// that comparison it shows the level-up effect, reports gained exp and schedules a popup
        /// of property changes. It then recounts active professions over the whole list.
        /// </summary>
        void HandleSSecondProfessionInfoMsg(SSecondProfessionInfoMsg1252 msg)
        {
            // Reset here and rebuilt by the loop below, which visits every profession and not only
            // the one in the message.
            activedNum = 0;
            for (int i = 0; i < professions.Count; i++)
            {
                if (professions[i].professionId == msg.secondProfessionId)
                {
                    ProfessionInfo profession = professions[i];
                    if (msg.level != profession.level)
                    {
                        // The global level-up effect is played only while the profession frame is
                        // closed.
                        if (!uiProfessionFrameLogic.IsShowing)
                        {
                            //成功升级职业的时候弹特殊效果提示
                            MoudlePlay.CommonNoticeEffectLogic.PlayEffect(91101281, 2f, UnityEngine.Vector3.zero);
                        }
                    }

                    // Level 0 means the profession was not open before, so opening it reports no
                    // exp gain and shows no property popup.
                    if (profession.level != 0)
                    {
                        int increasedExp = 0;//增加的经验值
                        if (msg.level == profession.level && msg.currExp > profession.exp)
                        {
                            //如果等级没变，并且当前经验比原来多，那么经验增加值=当前经验-原有经验
                            increasedExp = msg.currExp - profession.exp;
                            OnProfessionExpIncreased(profession, increasedExp);
                        }
                        else if (msg.level != profession.level)
                        {
                            //如果等级不一样，说明升级了，经验增加值=当前等级升级所需经验-原有经验+中间经过的升级所需经验+现有经验
                            increasedExp += profession.LevelTemplate.levelup_exp - profession.exp;
                            // Adds the full requirement of each level skipped entirely; if the
                            // level rose by only one, this loop does not run.
                            for (int j = profession.level + 1; j < msg.level; j++)
                            {
                                ProfessionLevelData levelTemplate = profession.GetLevelTemplate(j);
                                increasedExp += levelTemplate.levelup_exp;
                            }
                            increasedExp += msg.currExp;
                            OnProfessionExpIncreased(profession, increasedExp);
                        }
                    }

                    //职业的当前等级跟服务器校验之后不符合，需要计算并提示属性变化
                    if (profession.level != 0 && msg.level != profession.level)
                    {
                        // Builds the net per-property change as new level values minus old level
                        // values. Example: old {attack 10, defence 5}, new {attack 15, defence 5}
                        // gives {attack -10, defence -5} after the first loop. After the second
                        // loop attack is +5 and defence is dropped at 0.
                        Dictionary<int, int> propertyChangeDic = new Dictionary<int, int>();
                        int oldLevel = profession.level;
                        int newLevel = msg.level;

                        //加上职业等级之前属性值
                        var oldLevelProperty = profession.GetLevelTemplate(oldLevel).property;
                        for (int j = 0; j < oldLevelProperty.Length; j++)
                        {
                            int propertyKey = oldLevelProperty[j].Key;
                            int propertyValue = oldLevelProperty[j].Value;
                            if (propertyChangeDic.ContainsKey(propertyKey))
                                propertyChangeDic[propertyKey] -= propertyValue;
                            else
                            {
                                propertyChangeDic.Add(propertyKey, -propertyValue);
                            }
                        }

                        //加上职业等级之后的属性值
                        var newLevelProperty = profession.GetLevelTemplate(newLevel).property;
                        for (int j = 0; j < newLevelProperty.Length; j++)
                        {
                            int propertyKey = newLevelProperty[j].Key;
                            int propertyValue = newLevelProperty[j].Value;
                            if (propertyChangeDic.ContainsKey(propertyKey))
                            {
                                propertyChangeDic[propertyKey] += propertyValue;
                                // Properties that cancel out are removed so the popup lists only
                                // real changes.
                                if (propertyChangeDic[propertyKey] == 0)
                                    propertyChangeDic.Remove(propertyKey);
                            }
                            else
                                propertyChangeDic.Add(propertyKey, propertyValue);
                        }

                        ItemNeed[] itemNeeds = new ItemNeed[propertyChangeDic.Count];
                        int x = 0;
                        foreach (var propertyChangeKey in propertyChangeDic.Keys)
                        {
                            itemNeeds[x] = new ItemNeed(propertyChangeKey, propertyChangeDic[propertyChangeKey]);
                            x++;
                        }

                        // Cancels a popup still waiting from an earlier level change, so quick
                        // successive level-ups show only the latest difference.
                        TimeCallBack.StopAllSelf(delayTimeObj);
                        //延时1s显示属性增加效果
                        TimeCallBack.BeginForNormalCallBack(delayTimeObj, 1f, delegate (object obj)
                        {
                            //这里进行属性变化提示
                            if (MoudlePlay.ItemLogic.PropertyChanggeLogic.IsShowing)
                            {
                                MoudlePlay.ItemLogic.PropertyChanggeLogic.Close();
                            }
                            MoudlePlay.ItemLogic.PropertyChanggeLogic.Open(itemNeeds);
                        }, TimeCallBack.E_Style.E_Style_Once);
                    }


                    // Must run after the comparisons above, because they read the old level, exp
                    // and level template.
                    professions[i].Update(msg);
                }
                // Checked after Update, so the updated profession is counted by its new status.
                if(professions[i].IsActived)
                {
                    activedNum += 1;
                }
            }  

            if (null != OnProfessionUpdate)
            {
                OnProfessionUpdate();
            }

            // Lit while more professions may still be learned than are active.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ProfessionList, lastStudyNum > 0);
        }

        /// <summary>
        /// 当职业经验增加时的处理逻辑
        /// </summary>
        void OnProfessionExpIncreased(ProfessionInfo profession, int increasedExp)
        {
            // Shows a notice with the exp item's quality-formatted name and the amount, but only
            // if the profession frame is open and the profession has an entry in
            // ProfessionExpItemDic. A missing item template or an empty name also suppresses the
            // notice.
            E_CoinType coinType;
            //如果是职业界面已经打开，回加经验
            if (uiProfessionFrameLogic.IsShowing && ProfessionExpItemDic.TryGetValue(profession.professionId, out coinType))
            {
                ItemBaseData baseData = null;
                int itemId = CTools.GetCurrencyId(coinType);
                AData<ItemBaseData>.Dict.TryGetValue(itemId, out baseData);
                if (baseData != null && !string.IsNullOrEmpty(baseData.name))
                {
                    string professionExpName = TxtData.GetItemNameFormatedByQuality(baseData.quality, baseData.name);
                    if (!string.IsNullOrEmpty(professionExpName))
                    {
                        MoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090229), professionExpName, increasedExp), 0);
                    }
                }
            }
            // OnExpGet is raised whether or not the notice was shown.
            if (null != OnExpGet)
            {
                OnExpGet(profession, increasedExp);
            }
        }
        #endregion


        #region 所有职业信息
        /// <summary>
        /// Applies the full profession list and the forget counters. It recounts active professions
        /// only among the entries present in the message.
        /// </summary>
        void HandleSSecondProfessionListMsg(SSecondProfessionListMsg1259 msg)
        {
            activedNum = 0;
            for (int i = 0; i < msg.info.Count; i++)
            {
                for (int j = 0; j < professions.Count; j++)
                {
                    // Entries whose id matches no configured profession are skipped.
                    if (professions[j].professionId == msg.info[i].secondProfessionId)
                    {
                        professions[j].Update(msg.info[i]);
                        if(professions[j].IsActived)
                        {
                            activedNum += 1;
                        }
                    }
                }
            }

            // Both values are replaced from the server rather than adjusted.
            forgottenNum = msg.forgetNum;
            forgetCDTime = msg.cdTime;

            if (null != OnProfessionUpdate)
            {
                OnProfessionUpdate();
            }

            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ProfessionList, lastStudyNum > 0);
        }
        #endregion

        #region 喂养经验道具
        /// <summary>
        /// On a successful reply, adds the reply's type value to the matching profession's used
        /// count. OnExpItemUsed is raised once per successful reply.
        /// </summary>
        void HandleSSecondProfessionUpLevelMsg(SSecondProfessionUpLevelMsg1258 msg)
        {
            if (msg.result && professions != null)
            {
                for (int i = 0, Max = professions.Count; i < Max; i++)
                {
                    if (professions[i].professionId == msg.secondProfessionId)
                    {
                        professions[i].OnUseExpItemSucceed(msg.type);
                    }
                }
                if (OnExpItemUsed != null)
                {
                    OnExpItemUsed();
                }
            }
        }
        #endregion

        #region 生产物品
        /// <summary>
        /// 处理生产物品返回结果
        /// </summary>
        void HandleSSecondProfessionManufactureMsg(SSecondProfessionManufactureMsg1256 msg)
        {
            // Nothing is cached for manufacturing; a successful reply only asks listeners to
            // refresh.
            if (msg.result && OnProfessionUpdate != null)
            {
                OnProfessionUpdate();
            }
        }
        #endregion

        #region 遗忘或学习职业协议
        /// <summary>
        /// Handles the reply to a learn or forget request. Type 1 shows the learned notice and
        /// raises OnLearnProfession, type 2 updates the forget counters and raises
        /// OnForgetProfession. OnProfessionLearnOrForget is raised before either, and a failed
        /// reply changes nothing.
        /// </summary>
        void HandleSSecondProfessionForgetNumMsg(SSecondProfessionForgetNumMsg1254 msg)
        {
            if (msg.result)
            {
                // Looked up by id; GetProfession returns null for an unknown id.
                ProfessionInfo profession = GetProfession(msg.secondProfessionId);
                if (null != OnProfessionLearnOrForget)
                {
                    OnProfessionLearnOrForget();
                }
                // type=1是学习
                // type=2是遗忘
                if (msg.type == 1)
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098450, CTools.GetTextByStrID(profession.Template.name)));
                    if (null != OnLearnProfession)
                    {
                        OnLearnProfession(profession);
                    }
                }
                else if (msg.type == 2)
                {
                    forgottenNum++;
                    // The reply's forget time replaces the stored cooldown end.
                    forgetCDTime = msg.forgetTime;
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098451));
                    if (null != OnForgetProfession)
                    {
                        OnForgetProfession(profession);
                    }
                }
            }
        }
        #endregion

        #region 外部调用方法
        /// <summary>
        /// 根据职业Id判断某个职业是否已开启（功能在开启）
        /// </summary>
        public bool IsOpenedProfessions(int professionId)
        {
            // Searches by profession id and returns the first match's IsActived, so a profession
            // with status 2 reports false. It also returns false when the id is not found.
            if (null != professions)
            {
                for (int i = 0, max = professions.Count; i < max; i++)
                {
                    if (professions[i].professionId == professionId)
                    {
                        return professions[i].IsActived;
                    }
                }
            }
            return false;
        }

        public bool IsOpenedProfessionsTemp(ProfessionEnum professionEnum)
        {
            return IsOpenedProfessions((int)professionEnum);
        }

        /// <summary>
        /// Treats the argument as a position in the profession list, not as a profession id, and
        /// returns false outside the list's range.
        /// </summary>
        public bool IsOpenedProfessionsTemp( int professionId)
        {
            if (null != professions)
            {
                if (professionId >= 0 && professionId < professions.Count)
                {
                    return professions[professionId].IsActived;
                }
            }
            return false;
        }

        /// <summary>
        /// 职业升级
        /// </summary>
        public void SendUpgradeMsg(int professionId, int itemId, int count)
        {
            // The requested count travels in the message's type field.
            CSecondProfessionUpLevelMsg1257 msg = new CSecondProfessionUpLevelMsg1257();
            msg.secondProfessionId = professionId;
            msg.type = count;
            msg.itemId = itemId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 生产物品
        /// </summary>
        public void SendProductionMsg(int professionId, int formulaId)
        {
            CSecondProfessionManufactureMsg1255 msg = new CSecondProfessionManufactureMsg1255();
            msg.secondProfessionId = professionId;
            msg.formulaId = formulaId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 学习职业
        /// </summary>
        public void SendLearnMsg(int professionId)
        {
            CSecondProfessionStudyOrForgetMsg1253 msg = new CSecondProfessionStudyOrForgetMsg1253();
            msg.secondProfessionId = professionId;
            // Type 1 matches the learn branch in HandleSSecondProfessionForgetNumMsg.
            msg.type = 1;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 遗忘职业
        /// </summary>
        public void SendForgetMsg(int professionId)
        {
            CSecondProfessionStudyOrForgetMsg1253 msg = new CSecondProfessionStudyOrForgetMsg1253();
            msg.secondProfessionId = professionId;
            // Type 2 matches the forget branch in HandleSSecondProfessionForgetNumMsg.
            msg.type = 2;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by callers affect this logic.
        /// </summary>
        public List<ProfessionInfo> GetProfessions()
        {
            return professions;
        }

        /// <summary>
        /// Sets studyNum from the interest_level pairs, where Key is a role level and Value a
        /// profession count. The last pair whose level the role has reached wins. Example: pairs
        /// (10, 1) and (30, 2) at role level 35 give 2. If no pair is reached, studyNum keeps its
        /// previous value, which starts at 0.
        /// </summary>
        public void RefreshCanStudyNum()
        {
            var interest_level = ProfessionConfigData.Get().interest_level;
            int roleLevel = MoudlePlay.RoleInfo.RoleLevel;
            for (int i = 0; i < interest_level.Length; i++)
            {
                if (roleLevel >= interest_level[i].Key)
                {
                    studyNum = interest_level[i].Value;
                }
            }
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ProfessionList, lastStudyNum > 0);
        }

        /// <summary>
        /// 通过职业Id获取职业
        /// </summary>
        public ProfessionInfo GetProfession(ProfessionEnum professionEnum)
        {
            return GetProfession((int)professionEnum);
        }
        #endregion

        /// <summary>
        /// 通过职业Id获取职业
        /// </summary>
        public ProfessionInfo GetProfession(int professionId)
        {
            // Linear search by id; returns null when no profession matches.
            for (int i = 0; i < professions.Count; i++)
            {
                if (professions[i].professionId == professionId)
                {
                    return professions[i];
                }
            }
            return null;
        }
    }

    /// <summary>
    /// One profession's server state, such as level, exp, status, used count and learned formulas,
    /// together with lazily looked-up template data.
    /// </summary>
    public class ProfessionInfo
    {
        /// <summary>
        /// Formulas granted by the template. Entries are removed permanently once a learned formula
        /// covers their group, and the list is null when the template does not exist.
        /// </summary>
        List<ProfessionFormulaInfo> defaultFormulas;//默认配方

        /// <summary>
        /// Learned formulas keyed by formula id, rebuilt on every Update. GetFormula can also add
        /// entries that are not active.
        /// </summary>
        Dictionary<int, ProfessionFormulaInfo> formulas = new Dictionary<int, ProfessionFormulaInfo>();

        #region 缓存技术
        List<ProfessionFormulaInfo> cacheGetFormulas;
        ProfessionData cacheTemplate;
        /// <summary>
        /// Holds the level template together with the level it was fetched for, so a level change
        /// triggers a new lookup.
        /// </summary>
        KeyValuePair<int, ProfessionLevelData> cacheLevelTemplate;
        #endregion

        public ProfessionInfo(int professionId)
        {
            this.professionId = professionId;
            cacheTemplate = null;

            level = 0;

            // Default formulas are built only when the template exists, and they start inactive.
            if (null != Template)
            {
                defaultFormulas = new List<ProfessionFormulaInfo>();
                for (int i = 0; i < Template.default_formula.Length; i++)
                {
                    defaultFormulas.Add(new ProfessionFormulaInfo(Template.default_formula[i], false));
                }
            }
        }

        #region 由服务器下发的职业信息更新
        /// <summary>
        /// Update from the full list message. Unlike the single-info variant, it also replaces
        /// usedCount.
        /// </summary>
        public void Update(SecondProfessionInfo msg)
        {
            level = msg.level;
            exp = msg.currExp;
            status = msg.status;
            usedCount = msg.canUseCount;
            formulaIds = msg.formulaId.ToArray();

            // Clearing also drops any inactive entries that GetFormula added. Dictionary.Add
            // throws if the message repeats a formula id.
            formulas.Clear();
            for (int i = 0; i < formulaIds.Length; i++)
            {
                int formulaId = formulaIds[i];
                formulas.Add(formulaId, new ProfessionFormulaInfo(formulaId, true));
            }
            // Must follow the rebuild so default formulas are checked against the new learned set.
            RecheckDefaultFormulas();

            // Invalidates the merged and sorted list so GetFormulas rebuilds it on the next call.
            cacheGetFormulas = null;
        }

        /// <summary>
        /// Update from a single-profession message; usedCount is left as it was.
        /// </summary>
        public void Update(SSecondProfessionInfoMsg1252 msg)
        {
            level = msg.level;
            exp = msg.currExp;
            formulaIds = msg.formulaId.ToArray();
            status = msg.status;

            formulas.Clear();
            for (int i = 0; i < formulaIds.Length; i++)
            {
                int formulaId = formulaIds[i];
                formulas.Add(formulaId, new ProfessionFormulaInfo(formulaId, true));
            }
            RecheckDefaultFormulas();

            cacheGetFormulas = null;
        }
        #endregion

        public List<ProfessionFormulaInfo> GetDefaultFormulas()
        {
            return defaultFormulas;
        }

        /// <summary>
        /// 重复刷新“技”类职业默认配方
        /// </summary>
        void RecheckDefaultFormulas()
        {
            // Gathers the group ids of all learned formulas that have templates, then drops every
            // default formula whose group is among them. Stepping the index back after RemoveAt
            // keeps the next element from being skipped.
            List<int> formulaGroupIds = new List<int>();
            var enumerator = formulas.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Value.Template != null)
                {
                    int groupId = enumerator.Current.Value.Template.group_id;
                    if (!formulaGroupIds.Contains(groupId))
                    {
                        formulaGroupIds.Add(groupId);
                    }
                }
            }

            for (int i = 0; i < defaultFormulas.Count; i++)
            {
                if (null != defaultFormulas[i].Template && formulaGroupIds.Contains(defaultFormulas[i].Template.group_id))
                {
                    defaultFormulas.RemoveAt(i);
                    i--;
                }
            }
        }

        #region 提升技巧
        /// <summary>
        /// Adds the server-confirmed number of exp item uses to today's used count.
        /// </summary>
        public void OnUseExpItemSucceed(int num)
        {
            usedCount += num;
        }
        #endregion

        #region 基础属性
        public int professionId { get; private set; }
        /// <summary>
        /// 0代表未开放
        /// 1代表已经开放，当前等级为1，无经验值
        /// </summary>
        public int level { get; private set; }
        public int exp { get; private set; }
        public int usedCount { get; private set; } //已经使用次数
        /// <summary>
        /// Daily limit of the current level minus uses so far; it can be negative if usedCount
        /// exceeds the limit.
        /// </summary>
        public int canUpgradeCount { get { return LevelTemplate.book_daily - usedCount; } } //剩余可使用次数

        /// <summary>
        /// Reports locked when no role info exists yet; otherwise locked while the role level is
        /// below the template's opening level.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                if (CGameMaster.Instance.MoudlePlay.RoleInfo == null)
                    return true;
                return Template.open_level > CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel;
            }
        }
        #endregion

        #region 职业已激活配方信息
        public int[] formulaIds { get; private set; }
        /// <summary>
        /// 职业状态0未激活（与有无exp有关）
        /// 1、激活
        /// 2、自动激活（与等级有关）
        /// </summary>
        public int status { get; private set; }
        #endregion

        #region 模板数据
        /// <summary>
        /// 职业信息模板
        /// </summary>
        public ProfessionData Template
        {
            get
            {
                // Looked up once and cached; a missing template stays null and is looked up again
                // on each read.
                if (null == cacheTemplate)
                {
                    AData<ProfessionData>.Dict.TryGetValue(professionId, out cacheTemplate);
                }
                return cacheTemplate;
            }
        }

        /// <summary>
        /// 职业等级模板
        /// </summary>
        public ProfessionLevelData LevelTemplate
        {
            get
            {
                if (null != Template)
                {
                    // Refetches when nothing is cached yet or when the cached level differs from
                    // the current level. A null lookup result is therefore retried on every read.
                    if (null == cacheLevelTemplate.Value || cacheLevelTemplate.Key != level)
                    {
                        ProfessionLevelData levelTemplate = GetLevelTemplate(level);
                        cacheLevelTemplate = new KeyValuePair<int, ProfessionLevelData>(level, levelTemplate);
                    }
                }
                else
                {
                    // With no template, an error is logged and the last cached value is returned,
                    // which is null unless a lookup succeeded before.
                    LiteCommon.BLog.E(this, "ProfessionId = " + professionId + "不存在");
                }

                return cacheLevelTemplate.Value;
            }
        }

        /// <summary>
        /// 根据职业Id和职业Level获取模板
        /// </summary>
        /// <param name="level">职业等级</param>
        public ProfessionLevelData GetLevelTemplate(int level)
        {
            ProfessionLevelData temp;
            // The key is the template's level index plus the level; for example, index 1000 at
            // level 3 gives key 1003. Returns null when no entry exists, and needs a non-null
            // Template.
            AData<ProfessionLevelData>.Dict.TryGetValue(Template.profession_lv_index + level, out temp);
            return temp;
        }
        #endregion

        /// <summary>
        /// 返回是否激活
        /// </summary>
        public bool IsActived
        {
            get
            {
                // Status 2 (auto-activated) does not count as active here.
                return status == 1;
            }
        }

        /// <summary>
        /// Merges learned formulas with default formulas for type 1 professions and sorts them by
        /// order_id. The result is cached until the next Update. Pairs where either template is
        /// missing compare as equal, and List.Sort does not keep the order of equal items.
        /// </summary>
        public List<ProfessionFormulaInfo> GetFormulas()
        {
            if (null == cacheGetFormulas)
            {
                cacheGetFormulas = new List<ProfessionFormulaInfo>();
                cacheGetFormulas.AddRange(formulas.Values);
                if (Template.type == 1)//“技”类职业默认配方假象成获取配方
                {
                    cacheGetFormulas.AddRange(defaultFormulas);
                }
                cacheGetFormulas.Sort(delegate(ProfessionFormulaInfo a, ProfessionFormulaInfo b)
                {
                    return (null != a.Template && null != b.Template) ? a.Template.order_id.CompareTo(b.Template.order_id) : 0;
                });
            }
            return cacheGetFormulas;
        }

        /// <summary>
        /// Returns the learned formula if there is one. Otherwise, when a formula template exists,
        /// it creates an inactive entry and stores it for later calls, and returns null for unknown
        /// ids.
        /// </summary>
        public ProfessionFormulaInfo GetFormula(int formulaId)
        {
            if (formulas.ContainsKey(formulaId))
            {
                return formulas[formulaId];
            }
            ProfessionFormulaData temp;
            if (AData<ProfessionFormulaData>.Dict.TryGetValue(formulaId, out temp))
            {
                ProfessionFormulaInfo ret = new ProfessionFormulaInfo(formulaId, false);
                formulas.Add(formulaId, ret);
                return ret;
            }
            return null;
        }
    }

    /// <summary>
    /// One formula id, its active flag and its lazily looked-up template.
    /// </summary>
    public class ProfessionFormulaInfo
    {
        ProfessionFormulaData cacheTemplate;
        #region 基础属性
        public int formulaId { get; private set; }
        public RENLABEX.Data.ProfessionFormulaData Template
        {
            get
            {
                if (null == cacheTemplate)
                {
                    AData<ProfessionFormulaData>.Dict.TryGetValue(formulaId, out cacheTemplate);
                }
                // The error is logged on every read while the template stays missing.
                if (null == cacheTemplate)
                {
                    LiteCommon.BLog.E(this, "配方模板不存在！Id = " + formulaId);
                }

                return cacheTemplate;
            }
        }

        /// <summary>
        /// True for formulas that came from the server's learned list; false for default formulas
        /// and lookups made through GetFormula.
        /// </summary>
        public bool actived { get; private set; }
        #endregion

        public ProfessionFormulaInfo(int formulaId, bool actived)
        {
            this.formulaId = formulaId;
            this.actived = actived;
            cacheTemplate = null;
        }

        /// <summary>
        /// 以现在的逻辑isActived作为不显示激活提示条件，所以接受所有激活配方不显示tips。
        /// </summary>
        public void SetActived(bool actived)
        {
            this.actived = actived;
        }
    }
}
