/*
 * Tracks a role's career-transfer progress, which is made of meridian lines of acupoints, using
 * server messages, and from it drives UI refresh and stage-transition events, red-point hints and
 * the total property bonus. Create registers handlers for messages 1981 and 1982, and both
 * handlers can replace the current CRoleMeridians snapshot. A successful 1981 may also build a
 * fully lit snapshot of the previous line, fire events and schedule a delayed transition callback.
 * Bonus totals come from three scratch dictionaries that each getter clears and refills, so a
 * result must be used before the same getter runs again.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Ui;
using System.Collections.Generic;
namespace RENLABEX.Game
{
    public class CLogicRoleChangeCareer : CLogicBase
    {
        /// <summary>
        /// Owning play module, set once in the constructor; every role, item, red-point and network
        /// lookup in this class goes through it.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;
        public CLogicRoleChangeCareer(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        #region Var
        /// <summary>
        /// 游戏逻辑模块
        /// </summary>
        public CMoudlePlay MoudlePlay {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// 角色可加属性脏数据
        /// </summary>
        Dictionary<int, float> _DictPropInfo;

        /// <summary>
        /// 循环激活转职技表，存储途中达到的transId 
        /// </summary>
        List<int> m_ltAlreadyTransIds;

        /// <summary>
        /// Scratch buffer returned by GetPropByTransId; it is cleared on each call, so a caller
        /// holding the reference sees it change on the next call.
        /// </summary>
        Dictionary<int, float> dictTransProp = new Dictionary<int, float>();
        /// <summary>
        /// Scratch buffer returned by GetPropByMeridiansId; it is kept apart from the acupoint
        /// buffer because that method calls GetPropByAcupointsId, which clears its own buffer for
        /// every acupoint.
        /// </summary>
        Dictionary<int, float> dictMeridiansProp = new Dictionary<int, float>();
        /// <summary>
        /// Scratch buffer returned by GetPropByAcupointsId, cleared on every call.
        /// </summary>
        Dictionary<int, float> dictAcupointsprop = new Dictionary<int, float>();
        #endregion

        #region Property
        /// <summary>
        /// 当前转职ID
        /// </summary>
        public int CurTransCareerId
        {
            get
            {
                // Grade 0 or missing base data yields 0, and callers such as
                // CheckChangeCareerRedPoint treat 0 as "no transfer node matched".
                if (MoudlePlay.RoleInfo.CurrTurnJobGrade != 0 && MoudlePlay.RoleInfo.RoleBaseData != null && MoudlePlay.RoleInfo.RoleBaseData.transferNodeRole != null)
                {
                    int[] _TransferNodeRole = MoudlePlay.RoleInfo.RoleBaseData.transferNodeRole;
                    // Returns the first node whose table grade equals the role's grade; e.g. nodes
                    // [101,102,103] with grades 1,2,3 and CurrTurnJobGrade 2 give 102. Node ids
                    // missing from the table are skipped.
                    for (int i = 0; i < _TransferNodeRole.Length; ++i)
                    {
                        int _TransferNodeId = _TransferNodeRole[i];
                        RoletransferData _RoletransferData = null;
                        if (RoletransferData.Dict.TryGetValue(_TransferNodeId, out _RoletransferData))
                        {
                            if (_RoletransferData != null && MoudlePlay.RoleInfo.CurrTurnJobGrade == _RoletransferData.transferGarde)
                            {
                                return _TransferNodeId;
                            }
                        }
                    }

                }
                return 0;
            }
        }

        /// <summary>
        /// 是否处于激活经脉状态
        /// </summary>
        public bool IsActivingMeridians {
            get {
                // Status 0 (normal lighting) and 1 (a line about to complete) count as active; 2,
                // 3 and the -1 default of a CRoleMeridians built from an id alone do not.
                if (RoleMeridiansInfo != null)
                {
                    if (RoleMeridiansInfo.Status == 0 || RoleMeridiansInfo.Status == 1)
                    {
                        return true; 
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// 当前经脉
        /// </summary>
        CRoleMeridians m_roleMeridians;
        public CRoleMeridians RoleMeridiansInfo
        {
            get{return m_roleMeridians;}
        }
        /// <summary>
        /// 进阶前的经脉
        /// </summary>
        CRoleMeridians m_beforeRoleMeridians;
        public CRoleMeridians BeforeRoleMeridiansInfo
        {
            get { return m_beforeRoleMeridians; }
        }

        #region UI
        /// <summary>
        /// 转职主面板
        /// </summary>
        UiChangeCareerMainLogic m_uiChangeCareerMainLogic;
        public UiChangeCareerMainLogic UiChangeCareerMainLogic
        {
            get
            {
                // Panel logic objects are created on first access and then reused for the life of
                // this object.
                if (m_uiChangeCareerMainLogic == null)
                {
                    m_uiChangeCareerMainLogic = new UiChangeCareerMainLogic(MoudlePlay);
                }
                return m_uiChangeCareerMainLogic;
            }
        }

        /// <summary>
        /// 激活穴位界面
        /// </summary>
        UiAcupointAddPropLogic m_uiAcupointAddPropLogic;
        public UiAcupointAddPropLogic UiAcupointAddPropLogic
        {
            get
            {
                if (m_uiAcupointAddPropLogic == null)
                {
                    m_uiAcupointAddPropLogic = new UiAcupointAddPropLogic(MoudlePlay);
                }
                return m_uiAcupointAddPropLogic;
            }
        }
        /// <summary>
        /// 转职成功界面
        /// </summary>
        UiChangeCareerSuccessLogic m_uiChangeCareerSuccessLogic;
        public UiChangeCareerSuccessLogic UiChangeCareerSuccessLogic
        {
            get
            {
                if(m_uiChangeCareerSuccessLogic == null)
                {
                    m_uiChangeCareerSuccessLogic = new UiChangeCareerSuccessLogic(MoudlePlay);
                }
                return m_uiChangeCareerSuccessLogic;
            }
        }
        /// <summary>
        /// 转职属性预览
        /// </summary>
        UiChangeCareerRewardShowLogic m_uiChangeCareerRewardShowLogic;
        public UiChangeCareerRewardShowLogic UiChangeCareerRewardShowLogic
        {
            get
            {
                if(m_uiChangeCareerRewardShowLogic == null)
                {
                    m_uiChangeCareerRewardShowLogic = new UiChangeCareerRewardShowLogic(MoudlePlay);
                }
                return m_uiChangeCareerRewardShowLogic;
            }
        }

        #endregion

        /// <summary>
        /// 刷新经脉信息事件
        /// </summary>
        public DelegateRefreshRoleMeridiansInfo EventRefreshRoleMeridiansInfo;
        /// <summary>
        /// 经脉全部点亮转职事件
        /// </summary>
        public DelegateTurnToNextStage EventTurnToNextStage;

        /// <summary>
        /// Raised with the effect field of the line just completed (or the current line at status
        /// 3), before the delayed transition callback fires.
        /// </summary>
        public DelegatePlayTurnToNextStageEffect EventPlayTurnToNextStageEffect;

        #endregion

        #region EventFunction
        /// <summary>
        /// 转职激活穴位响应
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSTurnJobAcupointsResultMsg(message.STurnJobAcupointsResultMsg1981 msg)
        {
            // A failed result changes no state, fires no event and leaves the red point as it was.
            if (msg.result)
            {
                // Any successful lighting changes the bonus total, so the next
                // GetAllPropertiesAwarded call rebuilds it instead of returning the cached
                // dictionary.
                m_bNeedRefreshPorpAward = true;
                //普通点亮----

                if (msg.status == 0)
                {
                    // Status 0 only replaces the snapshot and refreshes listeners with it; no
                    // effect or timer is started.
                    m_roleMeridians = new CRoleMeridians(msg.info.lineId, msg.status, msg.info.pList);
                    if (EventRefreshRoleMeridiansInfo != null)
                    {
                        EventRefreshRoleMeridiansInfo(RoleMeridiansInfo);
                    }
                }

                //一条经脉即将点亮----
                if (msg.status == 1)
                {
                    // The new snapshot is stored now, but listeners first get the line just
                    // finished (lineId - 1), rebuilt from the table with all acupoints lit, so the
                    // UI can show it complete before switching.
                    m_roleMeridians = new CRoleMeridians(msg.info.lineId, msg.status, msg.info.pList);
                    m_beforeRoleMeridians = new CRoleMeridians(msg.info.lineId - 1);
                    //对上一个阶段的穴位做最后更新
                    if (EventRefreshRoleMeridiansInfo != null)
                    {
                        EventRefreshRoleMeridiansInfo(BeforeRoleMeridiansInfo);
                    }
                    if (EventPlayTurnToNextStageEffect != null)
                    {
                        EventPlayTurnToNextStageEffect(BeforeRoleMeridiansInfo.CurMeridiansData.effectPath);
                    }
                    // After 4.5 seconds TurnToNextLine pushes the already stored new snapshot to
                    // listeners; this delay gives the effect time to play.
                    TimeCallBack.BeginForNormalCallBack(this, 4.5f, TurnToNextLine, TimeCallBack.E_Style.E_Style_Once);
                }
                //一个阶段即将点亮----
                if (msg.status == 2)
                {
                    // Same as status 1, except that after 4 seconds the stage-transition event
                    // fires instead of a line refresh.
                    m_roleMeridians = new CRoleMeridians(msg.info.lineId, msg.status, msg.info.pList);
                    m_beforeRoleMeridians = new CRoleMeridians(msg.info.lineId - 1);
                    //对上一个阶段的穴位做最后更新
                    if (EventRefreshRoleMeridiansInfo != null)
                    {
                        EventRefreshRoleMeridiansInfo(BeforeRoleMeridiansInfo);
                    }
                    if (EventPlayTurnToNextStageEffect != null)
                    {
                        EventPlayTurnToNextStageEffect(BeforeRoleMeridiansInfo.CurMeridiansData.effectPath);
                    }
                    TimeCallBack.BeginForNormalCallBack(this, 4f, TurnToNextStage, TimeCallBack.E_Style.E_Style_Once);
                }
                //阶段全部点亮----
                
                if (msg.status == 3)
                {
                    // At status 3 the current snapshot itself is refreshed and its own effect
                    // played, since no further line follows; IsMaxTrans becomes true for it.
                    m_roleMeridians = new CRoleMeridians(msg.info.lineId, msg.status, msg.info.pList );
                    if (EventRefreshRoleMeridiansInfo != null)
                    {
                        EventRefreshRoleMeridiansInfo(RoleMeridiansInfo);
                    }
                    if (EventPlayTurnToNextStageEffect != null)
                    {
                        EventPlayTurnToNextStageEffect(RoleMeridiansInfo.CurMeridiansData.effectPath);
                    }
                    TimeCallBack.BeginForNormalCallBack(this, 4f, TurnToNextStage, TimeCallBack.E_Style.E_Style_Once);
                }

                // The red point is recomputed after every successful result, whatever the status.
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ChangeCareer, CheckChangeCareerRedPoint(), false);
            }
        }

        /// <summary>
        /// 直接转到下一条经脉(单个阶段从1条到2条)
        /// </summary>
        /// <param name="target"></param>
        void TurnToNextLine(object target)
        {
            // Timer callback; it reads RoleMeridiansInfo when it fires, so it sends whatever
            // snapshot is current at that moment.
            if (EventRefreshRoleMeridiansInfo != null)
            {
                EventRefreshRoleMeridiansInfo(RoleMeridiansInfo);
            }
        }
        
        /// <summary>
        /// 阶段转到下一状态
        /// </summary>
        /// <param name="target"></param>
        void TurnToNextStage(object target)
        {
            // Timer callback that only forwards to EventTurnToNextStage; the target argument is
            // not used.
            if (EventTurnToNextStage != null)
            {
                EventTurnToNextStage();
            }
        }
        /// <summary>
        /// 转职激活穴位信息更新响应
        /// </summary>
        /// <param name="msg"></param>
        private void HeadleSTurnJobAcupointsInfoMsg(message.STurnJobAcupointsInfoMsg1982 msg)
        {
            // Full state sync: the snapshot is replaced outright from the message, with no event
            // raised, and only the red point is updated.
            m_roleMeridians = new CRoleMeridians(msg);
            if (MoudlePlay.LogicRedPoint != null)
            {
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ChangeCareer, CheckChangeCareerRedPoint(), false);
            }
        }

        /// <summary>
        /// 转职-检测穴位激活红点
        /// </summary>
        public bool CheckChangeCareerRedPoint()
        {
            // With no matching transfer node, or when not lighting acupoints, the hint depends on
            // the partial-transfer check; only while lighting does it depend on affordability of
            // the next acupoint.
            if (CurTransCareerId == 0)
            {
                return CheckChangeCareerPartRedPoint();
            }
            else if (IsActivingMeridians)
            {
                return CheckAcupointRedPoint();
            }
            else
            {
                return CheckChangeCareerPartRedPoint();
            }
        }
        /// <summary>
        /// 转职-穴位激活红点
        /// </summary>
        public bool CheckAcupointRedPoint()
        {
            if (RoleMeridiansInfo == null)
            {
                return false;
            }

            // Only statuses 0 and 1 can need lighting; the list is sorted by id, so the first
            // unlit acupoint is the one with the lowest id.
            if (RoleMeridiansInfo.Status == 0 || RoleMeridiansInfo.Status == 1)
            {
                CRoleAcupoint _NeedActivingRoleAcupoint = null;
                for (int i = 0; i < RoleMeridiansInfo.LtRoleAcupoints.Count; ++i)
                {
                    if (RoleMeridiansInfo.LtRoleAcupoints[i].LightUpNum == 0)
                    {
                        _NeedActivingRoleAcupoint = RoleMeridiansInfo.LtRoleAcupoints[i];
                        break;
                    }
                }
                // All acupoints of the line already lit means nothing to buy, so no hint.
                if (_NeedActivingRoleAcupoint == null)
                {
                    return false;
                }

                
                // Both costs must be covered: consume[1] is compared with its item count and
                // consume[0] with its own count. For example, consume[0] needs 500 with 600 held
                // and consume[1] needs 3 with 2 held, which gives false.
                int _ItemContain = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(_NeedActivingRoleAcupoint.CurAcupointsData.consume[1].nID, true);
                int _currency_1 = _NeedActivingRoleAcupoint.CurAcupointsData.consume[1].nValue;
                int _Currency_0 = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(_NeedActivingRoleAcupoint.CurAcupointsData.consume[0].nID, true);
                int _Needmoney_0 = _NeedActivingRoleAcupoint.CurAcupointsData.consume[0].nValue;
                if (_ItemContain >= _currency_1 && _Currency_0 >= _Needmoney_0)
                {
                    return true;
                }
                return false;

            }
            return false;
        }
        /// <summary>
        /// 检测转职-部分转职完成红点
        /// </summary>
        /// <returns></returns>
        public bool CheckChangeCareerPartRedPoint()
        {
            RoletransferData _TurnJobInfo = null;
            RoletransferData.Dict.TryGetValue(CurTransCareerId, out _TurnJobInfo);
            // A node at the maximum transfer grade never shows this hint; when CurTransCareerId is
            // 0 the lookup usually fails and the check continues.
            if (_TurnJobInfo!= null && _TurnJobInfo.IsTransGradeMax)
            {
                return false;
            }

            // True only when the turn-job map is non-empty and none of its values is 0; e.g. {a:1,
            // b:0} gives false and an empty map gives false.
            bool HasFinishiedPartTurnJob = true;
            if (MoudlePlay.m_TurnJobInfo.Count == 0)
            {
                HasFinishiedPartTurnJob = false;
            }
            //找到今日没有可转职的
            foreach (int i in MoudlePlay.m_TurnJobInfo.Values)
            {
                if (i == 0)
                {
                    HasFinishiedPartTurnJob = false;
                    break;
                }
            }
            return HasFinishiedPartTurnJob;
        }

        #endregion

        #region ImplementMethod
        public override void Create()
        {
            // Handlers are bound to message ids 1981 and 1982; Release must unregister the same
            // delegate instances.
            Net.ATPackage.Instance.RegistResponseCallback<message.STurnJobAcupointsResultMsg1981>(1981, HandleSTurnJobAcupointsResultMsg);
            Net.ATPackage.Instance.RegistResponseCallback<message.STurnJobAcupointsInfoMsg1982>(1982, HeadleSTurnJobAcupointsInfoMsg);
            base.Create();
        }

        public override void Release()
        {
            // Handlers are removed before the snapshots are cleared, so an incoming message cannot
            // rebuild them afterwards.
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.STurnJobAcupointsResultMsg1981>(1981, HandleSTurnJobAcupointsResultMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.STurnJobAcupointsInfoMsg1982>(1982, HeadleSTurnJobAcupointsInfoMsg);

            if (m_roleMeridians != null)
            {
                m_roleMeridians.Release(); ;
            }
            if (m_beforeRoleMeridians != null)
            {
                m_beforeRoleMeridians.Release();
            }
            m_roleMeridians = null;
            m_beforeRoleMeridians = null;
            base.Release();
        }
        #endregion

        #region netMessage
        /// <summary>
        /// 请求激活穴位
        /// </summary>
        /// <param name="AcupointId"></param>
        public void RequestTurnJobAcupointsMsg(int AcupointId)
        {
            // Only sends the request; local state changes only when a 1981 or 1982 message reaches
            // the registered handlers.
            message.CTurnJobAcupointsMsg1980 _Msg = new message.CTurnJobAcupointsMsg1980();
            _Msg.pId = AcupointId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(_Msg, MoudlePlay.Master.NetGame, null);
        }
        #endregion


        /// <summary>
        /// Dirty flag for the cached bonus total; set by successful lighting results and by the
        /// first call to GetAllPropertiesAwarded.
        /// </summary>
        public bool m_bNeedRefreshPorpAward { get; set; }

        /// <summary>
        /// 获取当前所有属性加成
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, float> GetAllPropertiesAwarded()
        {
            // The first call creates the cache and forces a build; afterwards the same dictionary
            // instance is returned, so changing it changes the cache.
            if (_DictPropInfo == null)
            {
                _DictPropInfo = new Dictionary<int, float>();
                m_bNeedRefreshPorpAward = true;
            }
            if (!m_bNeedRefreshPorpAward)
            {
                return _DictPropInfo;
            }
            _DictPropInfo.Clear();
            if (m_ltAlreadyTransIds == null)
            {
                m_ltAlreadyTransIds = new List<int>();
            }

            m_ltAlreadyTransIds.Clear();
            // RoleBaseData and RoleMeridiansInfo are dereferenced without checks, so both must be
            // set before this is called.
            int[] _TransferNodeRole= MoudlePlay.RoleInfo.RoleBaseData.transferNodeRole;
            int _CurCareerId = MoudlePlay.World.Self.CurTurnJobId;
            {
                //构造已点亮转职阶段的数组
                for (int i = 0; i < _TransferNodeRole.Length; ++i)
                {
                    // Collects the nodes before the current career id; when IsMaxTrans is set the
                    // loop never breaks and every node, the current one included, is counted in
                    // full. For example, nodes [101,102,103] with current 102, not at max, give
                    // [101].
                    if (_TransferNodeRole[i] == _CurCareerId && !RoleMeridiansInfo.IsMaxTrans)
                    {
                        break;
                    }
                    m_ltAlreadyTransIds.Add(_TransferNodeRole[i]);
                }
            }


            RoletransferData _TransDataIterator = null;
            //遍历每个转职阶段得到属性，直接转到大属性
            for (int i = 0; i < m_ltAlreadyTransIds.Count; ++i)
            {
                // Node id 0 is skipped for its own bonus; the table lookup below handles it
                // separately.
                if (m_ltAlreadyTransIds[i] == 0)
                {
                    continue;
                }
                // The scratch dictionary is read to the end before the next GetPropByTransId call
                // clears it.
                Dictionary<int, float> _DicTransAward = GetPropByTransId(m_ltAlreadyTransIds[i]);
                foreach (KeyValuePair<int, float> _kv in _DicTransAward)
                {
                    if (_DictPropInfo.ContainsKey(_kv.Key))
                    {
                        _DictPropInfo[_kv.Key] += _kv.Value;
                    }
                    else
                    {
                        _DictPropInfo.Add(_kv.Key, _kv.Value);
                    }
                }

                //如果已点亮到这个转职阶段，遍历它的每条经脉
                if (RoletransferData.Dict.TryGetValue(m_ltAlreadyTransIds[i], out _TransDataIterator))
                {
                    // A completed node also adds every acupoint of every meridian it lists.
                    for (int j = 0; j < _TransDataIterator.meridianId.Length; ++j)
                    {
                        Dictionary<int, float> _DicTransMeridiansAward = GetPropByMeridiansId(_TransDataIterator.meridianId[j]);
                        foreach (KeyValuePair<int, float> _kv in _DicTransMeridiansAward)
                        {
                            if (_DictPropInfo.ContainsKey(_kv.Key))
                            {
                                _DictPropInfo[_kv.Key] += _kv.Value;
                            }
                            else
                            {
                                _DictPropInfo.Add(_kv.Key, _kv.Value);
                            }
                        }
                    }
                    _TransDataIterator = null;
                }
            }


            // When everything is lit, the current stage was already counted in full above.
            if (RoleMeridiansInfo.IsMaxTrans)
            {
                return _DictPropInfo;
            }

            // The list is reused for the meridian ids of the current node that come before the
            // current meridian; e.g. meridians [11,12,13] with current 12 give [11], counted in
            // full.
            m_ltAlreadyTransIds.Clear();
            //如果当前职业已激活一个转职阶段
            RoletransferData _CurrentTransData = null;
            // If the current career id has no table row, no earlier meridians are added and only
            // lit acupoints of the current line count.
            if (RoletransferData.Dict.TryGetValue(_CurCareerId, out _CurrentTransData))
            {
                for (int i = 0; i < _CurrentTransData.meridianId.Length; ++i)
                {
                    if (_CurrentTransData.meridianId[i] == RoleMeridiansInfo.MeridiansId)
                    {
                        break;
                    }
                    m_ltAlreadyTransIds.Add(_CurrentTransData.meridianId[i]);
                }
            }
            //遍历点亮到当前经脉的经脉表,构造经脉数组
            for (int i = 0; i < m_ltAlreadyTransIds.Count; ++i)
            {
                Dictionary<int, float> _DicMeridiansAward = GetPropByMeridiansId(m_ltAlreadyTransIds[i]);
                foreach (KeyValuePair<int, float> _kv in _DicMeridiansAward)
                {
                    if (_DictPropInfo.ContainsKey(_kv.Key))
                    {
                        _DictPropInfo[_kv.Key] += _kv.Value;
                    }
                    else
                    {
                        _DictPropInfo.Add(_kv.Key, _kv.Value);
                    }
                }
            }

            //加上单个穴位属性
            for (int i = 0; i < RoleMeridiansInfo.LtRoleAcupoints.Count; ++i)
            {
                if (RoleMeridiansInfo.LtRoleAcupoints[i].LightUpNum == 1)
                {
                    Dictionary<int,float> dicAcupointAward = GetPropByAcupointsId(RoleMeridiansInfo.LtRoleAcupoints[i].AcupointId);
                    foreach(KeyValuePair<int,float> _kv in dicAcupointAward)
                    {
                        if(_DictPropInfo.ContainsKey(_kv.Key))
                        {
                            _DictPropInfo[_kv.Key] += _kv.Value;
                        }
                        else
                        {
                            _DictPropInfo.Add(_kv.Key, _kv.Value);
                        }
                    }
                }
            }

            return _DictPropInfo;
        }


        /// <summary>
        /// 查某转职ID奖励 返回脏数据
        /// </summary>
        /// <param name="transId"></param>
        /// <returns></returns>
        public Dictionary<int, float> GetPropByTransId(int transId)
        {
            // Sums propAddition by property id; repeated ids add up, e.g. entries (5,10) and (5,3)
            // give {5:13}. An unknown transId gives an empty result.
            if (dictTransProp == null)
            {
                dictTransProp = new Dictionary<int, float>();
            }
            dictTransProp.Clear();
            RoletransferData _Iterator = null;
            if (RoletransferData.Dict.TryGetValue(transId, out _Iterator))
            {
                for (int i = 0; i < _Iterator.propAddition.Count; ++i)
                {
                    if (dictTransProp.ContainsKey(_Iterator.propAddition[i].nID))
                    {
                        dictTransProp[_Iterator.propAddition[i].nID] += _Iterator.propAddition[i].nValue;
                    }
                    else
                    {
                        dictTransProp.Add(_Iterator.propAddition[i].nID, _Iterator.propAddition[i].nValue);    
                    }
                }
            }
            return dictTransProp;
        }


        /// <summary>
        /// 查某经脉ID奖励 返回脏数据
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public Dictionary<int, float> GetPropByMeridiansId(int Id)
        {
            if (dictMeridiansProp == null)
            {
                dictMeridiansProp = new Dictionary<int,float>();
            }
            dictMeridiansProp.Clear();
            MeridiansData _Iterator = null;
            // A meridian's bonus is the sum over its acupoints; an unknown id gives an empty
            // result.
            if (MeridiansData.Dict.TryGetValue(Id, out _Iterator))
            {
                for (int i = 0; i < _Iterator.acupointId.Length; ++i)
                {
                    // The acupoint buffer is cleared on each call, so its contents are merged into
                    // the meridian buffer before the next acupoint is read.
                    Dictionary<int, float> _Dict = GetPropByAcupointsId(_Iterator.acupointId[i]);
                    foreach(KeyValuePair<int, float> _kv in _Dict)
                    {
                        if(dictMeridiansProp.ContainsKey(_kv.Key))
                        {
                            dictMeridiansProp[_kv.Key] += _kv.Value;
                        }
                        else
                        {
                            dictMeridiansProp.Add(_kv.Key, _kv.Value);
                        }
                    }
                }
            }
            return dictMeridiansProp;
        }


        /// <summary>
        /// 获取单个穴位ID属性 返回脏数据
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public Dictionary<int, float> GetPropByAcupointsId(int Id)
        {
            if(dictAcupointsprop == null)
            {
                dictAcupointsprop = new Dictionary<int,float>();
            }
            dictAcupointsprop.Clear();
            AcupointsData _Iterator = null;
            // Sums getProp entries of one acupoint by property id; an unknown id gives an empty
            // result.
            if (AcupointsData.Dict.TryGetValue(Id, out _Iterator))
            {
                for (int i = 0; i < _Iterator.getProp.Count; ++i)
                {
                    if(dictAcupointsprop.ContainsKey(_Iterator.getProp[i].nID))
                    {
                        dictAcupointsprop[_Iterator.getProp[i].nID] += _Iterator.getProp[i].nValue;
                    }
                    else
                    {
                        dictAcupointsprop.Add(_Iterator.getProp[i].nID, _Iterator.getProp[i].nValue);
                    }
                }
            }
            return dictAcupointsprop;
        }

        #region Delegate
        public delegate void DelegateRefreshRoleMeridiansInfo(CRoleMeridians info);
        public delegate void DelegateTurnToNextStage();
        /// <summary>
        /// The effect is passed as an int value taken from the meridian table.
        /// </summary>
        public delegate void DelegatePlayTurnToNextStageEffect(int effectId);
        #endregion
    }
    /// <summary>
    /// 经脉类，管理穴位
    /// </summary>
    public class CRoleMeridians
    {
        #region Var
        /// <summary>
        /// Meridian (line) id; 0 after Release.
        /// </summary>
        int meridiansId;
        /// <summary>
        /// -1 means no server status; statuses 0 to 3 come from messages, and only 3 marks the
        /// whole transfer as complete.
        /// </summary>
        int status = -1;
        /// <summary>
        /// Lazily filled table row; see CurMeridiansData.
        /// </summary>
        RENLABEX.Data.MeridiansData m_MeridiansData;   
        /// <summary>
        /// Acupoints of this line, always kept sorted by ascending AcupointId after construction.
        /// </summary>
        List<CRoleAcupoint> ltRoleAcupoint = new List<CRoleAcupoint>();
        #endregion

        #region Property
        /// <summary>
        /// 经脉ID
        /// </summary>
        public int MeridiansId
        {
            get
            {
                return meridiansId;
            }
        }
        /// <summary>
        /// 当前状态
        /// </summary>
        public int Status
        {
            get
            {
                return status;
            }
        }
        /// <summary>
        /// 当前转职已达最大值
        /// </summary>
        public bool IsMaxTrans {
            get {
                // Status 3 is the final state; GetAllPropertiesAwarded then counts every node in
                // full.
                return (Status == 3);
            }
        }
        /// <summary>
        /// Builds a line from the table with every acupoint lit (LightUpNum 1); used to show the
        /// just-finished line, and it needs a table row for the id.
        /// </summary>
        public CRoleMeridians(int id)
        {
            this.meridiansId = id;
            CRoleAcupoint _roleAcupoint = null;
            for (int i = 0; i < CurMeridiansData.acupointId.Length; ++i)
            {
                _roleAcupoint = new CRoleAcupoint(CurMeridiansData.acupointId[i], 1);
                ltRoleAcupoint.Add(_roleAcupoint);
            }
            ltRoleAcupoint.Sort((a, b) => { return a.AcupointId.CompareTo(b.AcupointId); });
        }
        /// <summary>
        /// 当前经脉表
        /// </summary>
        public RENLABEX.Data.MeridiansData CurMeridiansData
        {
            get
            {
                // A failed lookup leaves the field null, so the lookup runs again on each access
                // until a row exists.
                if (m_MeridiansData == null)
                {
                    MeridiansData.Dict.TryGetValue(meridiansId, out m_MeridiansData);
                }
                return m_MeridiansData;
            }
        }
        /// <summary>
        /// 经脉包含的穴位头表
        /// </summary>
        public List<CRoleAcupoint> LtRoleAcupoints
        {
            get
            {
                return ltRoleAcupoint;
            }
        }
        #endregion

        /// <summary>
        /// Fills this object from a full 1982 sync message through SetUp.
        /// </summary>
        public CRoleMeridians(message.STurnJobAcupointsInfoMsg1982 msg)
        {
            SetUp(msg);
        }
        /// <summary>
        /// Builds a snapshot from a server line id, status and key/value pairs of acupoint id and
        /// light state.
        /// </summary>
        public CRoleMeridians(int id, int curStatus, List<message.IntIntKeyVal> ltKv)
        {
            if (ltRoleAcupoint.Count > 0)
            {
                ltRoleAcupoint.Clear();
            }

            this.meridiansId = id;
            this.status = curStatus;
            CRoleAcupoint _roleAcupoint = null;
            for (int i = 0; i < ltKv.Count; ++i)
            {
                _roleAcupoint = new CRoleAcupoint(ltKv[i]);
                ltRoleAcupoint.Add(_roleAcupoint);
            }
            // Sorting keeps the order by id that CheckAcupointRedPoint relies on to pick the next
            // acupoint.
            ltRoleAcupoint.Sort((a, b) => { return a.AcupointId.CompareTo(b.AcupointId); } );
        }
        void SetUp(message.STurnJobAcupointsInfoMsg1982 msg)
        {
            if (ltRoleAcupoint.Count > 0)
            {
                ltRoleAcupoint.Clear();
            }

            // Same construction as the constructor that takes key/value pairs, with the values
            // read from the sync message.
            this.meridiansId = msg.info.lineId;
            this.status = msg.status;
            CRoleAcupoint _roleAcupoint = null;
            for (int i = 0; i < msg.info.pList.Count; ++i)
            {
                _roleAcupoint = new CRoleAcupoint(msg.info.pList[i]);
                ltRoleAcupoint.Add(_roleAcupoint);
            }
            ltRoleAcupoint.Sort((a, b) => { return a.AcupointId.CompareTo(b.AcupointId); } );
        }

        /// <summary>
        /// Resets to id 0 and status -1 and drops the cached row, so IsActivingMeridians and
        /// IsMaxTrans both read false afterwards.
        /// </summary>
        public void Release()
        {
            meridiansId = 0;
            status = -1;
            ltRoleAcupoint.Clear();
            m_MeridiansData = null;
            
        }
    }

    /// <summary>
    /// 穴位类
    /// </summary>
    public class CRoleAcupoint
    {
        #region Var
        int m_acupointId;
        /// <summary>
        /// Light state; the code treats 0 as not yet lit and 1 as lit.
        /// </summary>
        int m_lightUpNum;
        RENLABEX.Data.AcupointsData m_acupointsData;
        #endregion

        #region Property
        /// <summary>
        /// 穴位ID
        /// </summary>
        public int AcupointId
        {
            get
            {
                return m_acupointId;
            }
        }

        /// <summary>
        /// 是否激活
        /// </summary>
        public int LightUpNum
        {
            get
            {
                return m_lightUpNum;
            }
        }
        public RENLABEX.Data.AcupointsData CurAcupointsData
        {
            get
            {
                // A failed lookup leaves the field null, so it is retried on the next access.
                if (m_acupointsData == null)
                {
                    AcupointsData.Dict.TryGetValue(m_acupointId, out m_acupointsData);
                }
                return m_acupointsData;
            }
        }
        #endregion

        /// <summary>
        /// 穴位本体
        /// </summary>
        /// <param name="id">穴位ID</param>
        public CRoleAcupoint(int id, int num)
        {
            // Table-built acupoint with an explicit light state, e.g. 1 for a line shown as
            // completed.
            this.m_acupointId = id;
            this.m_lightUpNum = num;
        }

        /// <summary>
        /// 穴位传值
        /// </summary>
        /// <param name="kv"></param>
        public CRoleAcupoint(message.IntIntKeyVal kv)
        {
            // Server-built acupoint: key is the acupoint id and value is its light state.
            m_acupointId = kv.key;
            m_lightUpNum = kv.value;
        }
    }
}
