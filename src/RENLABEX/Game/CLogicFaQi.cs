/*
 * Client logic for 法器 items: it sends info, upgrade and skill-level requests, applies the server
 * replies to FaQimainInfo, notifies the UI through events and recomputes the red point. The info
 * reply rebuilds the config map of upgrade entry to instrument, loads the server data and
 * refreshes the red point. The upgrade and skill replies update the data, fire the events and
 * refresh both the red point and the list tips. The red point is lit when any item, or any of its
 * skills, can be raised with owned items. GetPowerValue adds up the properties of all items and
 * their skills into DicAllProperty and turns them into one power value.
 */
using RENLABEX.Ui;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteExtra;

namespace RENLABEX.Game

{
    /// <summary>
    /// 法器逻辑
    /// </summary>
    public class CLogicFaQi : CLogicBase
    {
        /// <summary>
        /// Supplies the world, item counts, red-point logic, role info and network connection used
        /// below.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;

        FaQiMainInfo m_FaQimainInfo;

        /// <summary>
        /// 模块引擎
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// 红点
        /// </summary>
        bool bShowFaQiRedPoint = false;

        /// <summary>
        /// 所有法器的等阶等级
        /// </summary>
        public Dictionary<int, int> dic_AllFaQiLevelData = new Dictionary<int, int>();

        /// <summary>
        /// Bonus properties of the level just reached, replaced on each successful upgrade reply;
        /// empty until the first upgrade, or when the new level has no config entry.
        /// </summary>
        List<IdAndIntValue> lt_addValue = new List<IdAndIntValue>();

        //法器主界面
        RENLABEX.Ui.UiFaQiMainLogic m_UiFaQiMainLogic;

        /// <summary>
        /// 法器显示属性
        /// </summary>
        RENLABEX.Ui.UiFaQiShowPropLogic m_UiFaQiShowPropLogic;

        /// <summary>
        /// 专用于刷新 法器详情主界面上的技能列表 (可只刷新列表，不刷新详情界面)
        /// </summary>
        public System.Action EventSkillUpgrade;

        /// <summary>
        /// 法器升级
        /// </summary>
        public System.Action<bool> EventFaQiUpgrade;
        /// <summary>
        /// 技能升级
        /// </summary>
        public System.Action EventFaQiSkillList;

        /// <summary>
        /// 刷新右边的界面
        /// </summary>
        public System.Action EventRefreshFaQiCenterPanel;

        /// <summary>
        /// 法器升级数据（升级消耗，升级加成）
        /// </summary>
        FaQiEquipUpgradeData FaqiUpdate;

        /// <summary>
        /// 法器的详情
        /// </summary>
        FaQiEquipUpgradeData Itemdata;

        /// <summary>
        /// 法器的主界面
        /// </summary>
        public FaQiMainInfo FaQimainInfo
        {
            get
            {
                // Created on first read, so the handlers and red-point checks can use it before
                // any info reply has arrived.
                if (m_FaQimainInfo == null)
                {
                    m_FaQimainInfo = new FaQiMainInfo();
                }
                return m_FaQimainInfo;
            }
        }
        /// <summary>
        /// 当前选中的法器信息
        /// </summary>
        public FaQiItemInfo CurFaQiItem { get; private set; }

        /// <summary>
        /// 法器主界面
        /// </summary>
        public RENLABEX.Ui.UiFaQiMainLogic UiFaQiMainLogic
        {
            get
            {
                if (m_UiFaQiMainLogic == null)
                {
                    m_UiFaQiMainLogic = new RENLABEX.Ui.UiFaQiMainLogic(this);
                }
                return m_UiFaQiMainLogic;
            }
        }

        /// <summary>
        /// 法器主界面属性展示
        /// </summary>
        public RENLABEX.Ui.UiFaQiShowPropLogic UiFaQiShowPropLogic
        {
            get
            {
                if (m_UiFaQiShowPropLogic == null)
                {
                    m_UiFaQiShowPropLogic = new RENLABEX.Ui.UiFaQiShowPropLogic(this);
                }
                return m_UiFaQiShowPropLogic;
            }
        }

        public CLogicFaQi(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Create()
        {
            // Each registration is paired with an unregistration in Release using the same
            // delegate.
            ATPackage.Instance.RegistResponseCallback<message.SSacrificeInstrumentInfoMsg2637>((int)ProtocolId.Server.SSacrificeInstrumentInfoMsg2637, HandleSSacrificeInstrumentInfoMsg2637);//进入界面法器信息
            ATPackage.Instance.RegistResponseCallback<message.SStrengthenSacrificeResultMsg2639>((int)ProtocolId.Server.SStrengthenSacrificeResultMsg2639, HandleSStrengthenSacrificeResultMsg2639);//法器升级结果
            ATPackage.Instance.RegistResponseCallback<message.SSkillLeveUpResultMsg2641>((int)ProtocolId.Server.SSkillLeveUpResultMsg2641, HandleSSkillLeveUpResultMsg2641);

            base.Create();
        }

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SSacrificeInstrumentInfoMsg2637>((int)ProtocolId.Server.SSacrificeInstrumentInfoMsg2637, HandleSSacrificeInstrumentInfoMsg2637);
            ATPackage.Instance.UnregistResponseCallBack<message.SStrengthenSacrificeResultMsg2639>((int)ProtocolId.Server.SStrengthenSacrificeResultMsg2639, HandleSStrengthenSacrificeResultMsg2639);
            ATPackage.Instance.UnregistResponseCallBack<message.SSkillLeveUpResultMsg2641>((int)ProtocolId.Server.SSkillLeveUpResultMsg2641, HandleSSkillLeveUpResultMsg2641);

            base.Release();

            // The level map is cleared after base release, while FaQimainInfo, lt_addValue and the
            // window logic objects are kept.
            dic_AllFaQiLevelData.Clear();
        }

        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();
            // After a reconnect the main window is closed, so it is not left showing data from
            // before the drop.
            ReleaseInfo();
        }

        /// <summary>
        /// 清理界面数据
        /// </summary>
        private void ReleaseInfo()
        {
            if (UiFaQiMainLogic.IsShowing)
            {
                UiFaQiMainLogic.Close();
            }
        }

        #region 消息回调
        /// <summary>
        /// 技能升级结果
        /// </summary>
        private void HandleSSkillLeveUpResultMsg2641(message.SSkillLeveUpResultMsg2641 obj)
        {
            // A failed result does nothing. On success, the data is updated first so that every
            // event, the red point and the list tips read the new skill level; each event is
            // null-checked, so having no subscribers is fine.
            if (obj.result)
            {
                FaQimainInfo.SetSkillUpgrade(obj, obj.skillId);

                if (EventSkillUpgrade != null)
                {
                    EventSkillUpgrade();
                }
                if (EventFaQiSkillList != null)
                {
                    EventFaQiSkillList();
                }
                if (EventRefreshFaQiCenterPanel != null)
                {
                    EventRefreshFaQiCenterPanel();
                }
                ReSetRedPoint();
                UiFaQiMainLogic.RefreshFaQiListRedTip();
            }
        }

        /// <summary>
        /// 法器升级结果
        /// </summary>
        private void HandleSStrengthenSacrificeResultMsg2639(message.SStrengthenSacrificeResultMsg2639 obj)
        {
            if (obj.result)
            {
                FaQimainInfo.SetFaQiUpgrade(obj);
                // Both branches start a fresh list, so the previous level's bonuses are dropped
                // even when the new level has no config entry.
                if (lt_addValue != null)
                {
                    lt_addValue = new List<IdAndIntValue>();
                }
                else
                {
                    lt_addValue = new List<IdAndIntValue>();
                }
                FaqiUpdate = null;
                // newLevel is used as the key into the upgrade config, and the matching entry's
                // lt_Porps becomes the bonus list.
                int newId = obj.newLevel;
                if (AData<FaQiEquipUpgradeData>.Dict.TryGetValue(newId, out FaqiUpdate))
                {
                    lt_addValue = FaqiUpdate.lt_Porps;
                }
                // The event passes true; subscribers are called in a fixed order: upgrade, center
                // panel, then skill list.
                if (EventFaQiUpgrade != null)
                    EventFaQiUpgrade(true);
                if (EventRefreshFaQiCenterPanel != null)
                {
                    EventRefreshFaQiCenterPanel();
                }
                if (EventFaQiSkillList != null)
                {
                    EventFaQiSkillList();
                }
                ReSetRedPoint();                
                UiFaQiMainLogic.RefreshFaQiListRedTip();
            }
        }

        /// <summary>
        /// 法器主信息
        /// </summary>
        private void HandleSSacrificeInstrumentInfoMsg2637(message.SSacrificeInstrumentInfoMsg2637 obj)
        {
            // On every info reply, the map is rebuilt from config, then the server data is stored,
            // then the red point is recomputed from that data.
            SetAllLevelData();
            FaQimainInfo.SetAllData(obj);
            ReSetRedPoint();
        }

        /// <summary>
        /// 请求进入界面 打开法器信息
        /// </summary>
        public void SendCSacrificeInstrumentInfoMsg2636(int FaQiId)
        {
            // Sends the request only; the reply arrives in HandleSSacrificeInstrumentInfoMsg2637.
            var pro = new message.CSacrificeInstrumentInfoMsg2636();
            pro.sacrificeId = FaQiId;
            ATPackage.Instance.SendToServer(pro, MoudlePlay.Master.NetGame, null);
        }
        /// <summary>
        /// 升级法器
        /// </summary>
        /// <param name="FaQiId">法器id</param>
        public void SendCStrengthenSacrificeMsg2638(int FaQiId)
        {
            // The reply arrives in HandleSStrengthenSacrificeResultMsg2639, which updates the data
            // and lt_addValue.
            var pro = new message.CStrengthenSacrificeMsg2638();
            pro.sacrificeId = FaQiId;
            ATPackage.Instance.SendToServer(pro, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 法器技能升级
        /// </summary>
        /// <param name="FaQiId">法器id</param>
        /// <param name="skillID">技能id</param>
        public void SendCSkillLeveUpMsg2640(int FaQiId, int skillID)
        {
            // The reply arrives in HandleSSkillLeveUpResultMsg2641.
            var pro = new message.CSkillLeveUpMsg2640();
            pro.sacrificeId = FaQiId;
            pro.skillId = skillID;
            ATPackage.Instance.SendToServer(pro, MoudlePlay.Master.NetGame, null);
        }

        #endregion
        /// <summary>
        /// 提供 UiFaqiMain 使用
        /// 仅用于进阶
        /// </summary>
        public int GetUpdateAddValueByID(int id)
        {
            // Linear scan where the first match wins; 0 when the list is empty or the id is
            // absent. For example, with [(3,50),(5,20)], id 5 gives 20 and id 7 gives 0.
            if (lt_addValue != null && lt_addValue.Count > 0)
            {
                for (int i = 0; i < lt_addValue.Count; i++)
                {
                    if (id == lt_addValue[i].nID)
                    {
                        return lt_addValue[i].nValue;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 设置当前选中的法器信息
        /// </summary>
        public void SetCurSelectItem(int id)
        {
            // Replaces the current selection with the item that FaQimainInfo returns for this id.
            CurFaQiItem = FaQimainInfo.GetFaQiItemByID(id);
        }

        private void SetAllLevelData()
        {
            // Maps each upgrade entry's iId to its sacrifice_instrument_id; null entries are
            // skipped, and Dictionary.Add throws if two entries share an iId.
            dic_AllFaQiLevelData.Clear();
            var enumerator = AData<FaQiEquipUpgradeData>.Dict.GetEnumerator();
            while (enumerator.MoveNext())            //配置文件中的每个数据
            {
                if (enumerator.Current.Value != null)
                {
                    dic_AllFaQiLevelData.Add(enumerator.Current.Value.iId, enumerator.Current.Value.sacrifice_instrument_id);
                }
            }
        }

        #region 刷新红点提示

        /// <summary>
        /// 物品 (存在可升级的)
        /// </summary>
        public bool FaQiItemRedTip()
        {
            // When the function is locked, no red point is shown.
            if (!CGameMaster.Instance.MoudlePlay.IsOpenFunction(E_UIForType.UI_FaQiMian))
            {
                return false;
            }
            // Stops at the first item that is not at full level and whose upgrade entry, looked up
            // by its m_faqiLevel, has every need met by owned counts, bound items included. Items
            // with no config entry are skipped.
            for (int i = 0; i < FaQimainInfo.FaQiAllList.Count; i++) //从服务器读取的信息
            {
                //这个法器是否满级了
                if (UiFaQiMainLogic.IsFullLevel(FaQimainInfo.FaQiAllList[i]) == false)
                {
                    FaQiEquipUpgradeData data1 = null;
                    AData<FaQiEquipUpgradeData>.Dict.TryGetValue(FaQimainInfo.FaQiAllList[i].m_faqiLevel, out data1);//这是配置文件中的每个法器的属性
                    if (data1 != null)
                    {
                        //升级需求  从最下层到最上层设置是否有红点
                        bool isEnought = true;
                        List<IdAndIntValue> needs = data1.lt_UpNeed;

                        for (int j = 0; j < needs.Count; j++)//配置文件中的该法器所需物品
                        {
                            int itemID = needs[j].nID;
                            var needCount = needs[j].nValue;

                            //足够升级
                            if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemID, true) < needCount)
                            {
                                // The loop keeps going after a shortfall, but one unmet need is
                                // enough to rule the item out. For example, with needs of 5 and 2
                                // and holdings of 6 and 1, the item cannot be upgraded.
                                isEnought = false;
                            }
                        }

                        if (isEnought)
                        {
                            return isEnought;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 技能 (可升级的)
        /// </summary>
        public bool FaQiSkillRedTip()
        {
            if (!CGameMaster.Instance.MoudlePlay.IsOpenFunction(E_UIForType.UI_FaQiMian))
            {
                return false;
            }
            for (int i = 0; i < FaQimainInfo.FaQiAllList.Count; i++) //从服务器读取的信息
            {
                // Each entry pairs a skill id (Key) with its current level (Value), and that level
                // indexes the skill's need arrays.
                foreach (KeyValuePair<int, int> item in FaQimainInfo.FaQiAllList[i].m_faqiSkills) //每一个技能
                {
                    FaQiSkillData skillData;
                    AData<FaQiSkillData>.Dict.TryGetValue(item.Key, out skillData);    //技能配置文件
                    // A further level exists only while lt_skillNeeds is longer than the current
                    // level: with length 5, level 4 can still rise and level 5 cannot.
                    if (skillData != null && skillData.lt_skillNeeds.Length > item.Value) //从服务端读取的技能信息，必须在可升级范围之内
                    {
                        bool isEnough = true;

                        FaQiEquipUpgradeData faQiData = null;
                        //法器等阶限制
                        if (!AData<FaQiEquipUpgradeData>.Dict.TryGetValue(FaQimainInfo.FaQiAllList[i].m_faqiLevel, out faQiData) || faQiData.level - 1 >= skillData.lt_skillNeeds[item.Value])
                        {
                            // Items needed to raise the skill from its current level; as above, a
                            // single shortfall rules the skill out.
                            List<IdAndIntValue> needs = skillData.SkillUpdateData(item.Value);//每个法器技能升级所需的物品
                            for (int j = 0; j < needs.Count; j++)
                            {
                                int itemID = needs[j].nID;
                                var needCount = needs[j].nValue;

                                ///足够升级
                                if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemID, true) < needCount)
                                {
                                    isEnough = false;
                                }
                            }

                            if (isEnough)
                            {
                                return isEnough;
                            }
                        }

                    }
                }

            }
            return false;
        }
        #endregion 刷新红点提示

        /// <summary>
        /// 设置法器的红点
        /// </summary>
        public void ReSetRedPoint()
        {
            // When the function is locked, the red point is left in whatever state it already had.
            if (!CGameMaster.Instance.MoudlePlay.IsOpenFunction(E_UIForType.UI_FaQiMian))
            {
                return;
            }
            // The || short-circuits, so the skill scan is skipped once an item upgrade is found.
            bShowFaQiRedPoint = FaQiItemRedTip() || FaQiSkillRedTip();
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FaQiMain, bShowFaQiRedPoint, false);
        }

        /// <summary>
        /// 全部法器总战斗力
        /// </summary>
        float PowerValue = 0;

        /// <summary>
        /// 计算战斗力使用
        /// </summary>
        public Dictionary<int, float> DicAllProperty = new Dictionary<int, float>();
        /// <summary>
        /// 计算法器总战斗力
        /// </summary>
        public float GetPowerValue()
        {
            // Totals are rebuilt from scratch on every call, so DicAllProperty always holds the
            // sums from the latest call.
            Itemdata = null;
            PowerValue = 0;
            DicAllProperty.Clear();
            for (int i = 0; i < FaQimainInfo.FaQiAllList.Count; i++) //getall顺序
            {
                Itemdata = null;
                // Base properties are added up by property id across items; for example, two items
                // with 100 and 50 of the same property give 150.
                foreach (KeyValuePair<int, int> item in FaQimainInfo.FaQiAllList[i].m_faqiProp)
                {
                    if (DicAllProperty.ContainsKey(item.Key))
                    {
                        DicAllProperty[item.Key] += item.Value;
                    }
                    else
                    {
                        DicAllProperty.Add(item.Key, item.Value);
                    }
                }

                //技能属性加成
                foreach (KeyValuePair<int, List<IdAndIntValue>> item in FaQimainInfo.FaQiAllList[i].m_faqiSkillProp)
                {
                    //技能的属性加成
                    for (int j = 0; j < item.Value.Count; j++)
                    {
                        // Skill property bonuses are added into the same totals as the base
                        // properties.
                        if (DicAllProperty.ContainsKey(item.Value[j].nID))
                        {
                            DicAllProperty[item.Value[j].nID] += item.Value[j].nValue;
                        }
                        else
                        {
                            DicAllProperty.Add(item.Value[j].nID, item.Value[j].nValue);
                        }
                    }
                }
            }
            // Converted by CTools for the role's career type, then truncated to a whole number;
            // for example, 1234.7 becomes 1234.
            PowerValue = (int)CTools.GetGsValueByProperty(DicAllProperty, MoudlePlay.RoleInfo.CareerType);
            return PowerValue;
        }
    }
}
