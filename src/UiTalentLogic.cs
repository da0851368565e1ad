/*
 * Keeps the talent window's model for the player's two talent trees, both built from static tables
 * and kept in step with the server. InitTalentData fills the career and fight-skill lists from the
 * job's tree ids, and server replies 332, 334 and 336 set levels and unspent points. Each server
 * update also clones the lists and point count into backup copies, so edits to the live lists can
 * be rolled back by CancelOperationAllTalentInfo. Unlock flags depend on other talents' levels and
 * on points spent per tree, so they are recomputed after every level change. Any change to the
 * point count also refreshes the talent red-point state.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;
using System.Collections.Generic;

public class UiTalentLogic : UiFrameViewLogic
{
    private const string m_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_talentwindow/ui_talentwindow.prefab";
    /// <summary>
    /// Tree selector: SelfCareerTalent is 0 and FightSkillTalent is 1, so loops over
    /// (int)E_TalentTypeCount (2) visit exactly these two trees. LeftTalent and RightTalent are
    /// aliases of the same two values.
    /// </summary>
    public enum E_TalentType
    {
        SelfCareerTalent,
        FightSkillTalent,
        E_TalentTypeCount,
        LeftTalent = SelfCareerTalent,
        RightTalent = FightSkillTalent,
        Attack = 5,
    }

    /// <summary>
    /// Several names share a value: CurLevelDes equals CurrentLevelDes (0), and
    /// CheckDistributionPoint and LevelUnlockConditions both equal UnLockConditionsDes (2).
    /// TalentDesCount is 3.
    /// </summary>
    public enum E_TalentDesType
    {
        CurrentLevelDes,                        // 当前等级描述
        NextLevelDes,                           // 下一等级描述
        UnLockConditionsDes,                    // 解锁条件描述

        TalentDesCount,
        CheckDistributionPoint = UnLockConditionsDes,
        CurLevelDes = CurrentLevelDes,
        LevelUnlockConditions = UnLockConditionsDes,
    }

    public delegate void DelegateReturnTalentInfoUpdate();
    public delegate void DelegateItemClickCallBack(GameObject go);
    public delegate void DelegateClearTalentPoint();
    public delegate void DelegateSaveTalentInfo();
    public delegate void DelegateCancelOperation();

    /// <summary>
    /// Raised after a 332 talent-info reply has been applied and unlock states recomputed.
    /// </summary>
    public DelegateReturnTalentInfoUpdate EventReturnTalentInfoUpdate;
    public DelegateItemClickCallBack EventItemClickCallBack;

    /// <summary>
    /// Raised by ReturnClearTalentInfo only when the 336 reply reports success.
    /// </summary>
    public DelegateClearTalentPoint EventClearTalentPoint;
    public DelegateSaveTalentInfo EventSaveTalentInfo;
    /// <summary>
    /// Raised by CancelOperationAllTalentInfo only when its argument is true, so Close restores
    /// data without raising it.
    /// </summary>
    public DelegateCancelOperation EventCancelOperation;

    private CMoudlePlay m_iMoudleplay;
    /// <summary>
    /// Searches the career list first, then the fight-skill list, and returns the first live entry
    /// with a matching id, or null if neither list has it.
    /// </summary>
    public TalentInfo GetTalentInfo(int nTalentId)
    {
        for(int j = 0;j < m_ltCareerTalentInfos.Count; j++)
        {
            if(m_ltCareerTalentInfos[j].nTalentId == nTalentId)
            {
                return m_ltCareerTalentInfos[j];
            }
        }

        for (int i = 0; i < m_ltFightSkillTalentInfos.Count; i++)
        {
            if (m_ltFightSkillTalentInfos[i].nTalentId == nTalentId)
            {
                return m_ltFightSkillTalentInfos[i];
            }
        }
        return null;
    }
    
    public string m_strItemUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_talentwindow/talentwindow_Model.prefab";
    public string m_strLineUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_talentwindow/talentwindow_arrowMode.prefab";
    public string m_strLineBgUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_talentwindow/arrowLine_bgModel.prefab";

    public string m_strTitleLableUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_talentwindow/talentwindow_requestLabelModel.prefab";
    public string m_strContentLableUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_talentwindow/talentwindow_LabelModel.prefab";
    
    /// <summary>
    /// Live (editable) talent entries per tree, sorted by position in the tree; the UI reads and
    /// changes these through the properties below.
    /// </summary>
    private List<TalentInfo> m_ltCareerTalentInfos = new List<TalentInfo>();
    private List<TalentInfo> m_ltFightSkillTalentInfos = new List<TalentInfo>();

    /// <summary>
    /// Backups of the live lists holding cloned entries, taken after each applied server update and
    /// used to restore the live lists on cancel.
    /// </summary>
    private List<TalentInfo> m_ltCopyCareerTalentInfos = new List<TalentInfo>();
    private List<TalentInfo> m_ltCopyFightSkillTalentInfos = new List<TalentInfo>();

    /// <summary>
    /// Set only when a 332 reply arrives and cleared by FinalClose; exposed as IsOpenReturnInfo.
    /// </summary>
    private bool m_bIsReturnInfo;
    /// <summary>
    /// Unspent points in the working state; DelTalentPoint lowers it during edits, while
    /// m_nCopyHaveTalentPoint keeps the last server value for cancel.
    /// </summary>
    private int m_nHaveTalentPoint;
    private int m_nCopyHaveTalentPoint;
    /// <summary>
    /// Copied from washNum in 332 and successful 336 replies.
    /// </summary>
    public int m_nClearPointNumber;


    // 注册消息回调并初始化数据
    public void Preopen()
    {
        // Each handler is registered with the same message id and type that FinalClose later
        // unregisters, so these two methods are meant to be called as a pair.
        RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SSendTalentInfoMsg332>(332, ReturnTalentInfo);
        RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.STalentLevelUpResultMsg334>(334, ReturnSaveTalentInfo);
        RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.STalentWashResultMsg336>(336, ReturnClearTalentInfo);
        // Static talent data is built once here, before any server reply can assign levels to the
        // entries.
        InitTalentData();
    }

    // 释放资源
    public void FinalClose()
    {
        // Resets all live and backup data and points, so the next Preopen rebuilds everything from
        // the tables.
        m_bIsReturnInfo = false;
        m_ltCareerTalentInfos.Clear();
        m_ltFightSkillTalentInfos.Clear();

        m_ltCopyCareerTalentInfos.Clear();
        m_ltCopyFightSkillTalentInfos.Clear();
        m_nHaveTalentPoint = 0;
        m_nCopyHaveTalentPoint = 0;

        RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SSendTalentInfoMsg332>(332, ReturnTalentInfo);
        RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.STalentLevelUpResultMsg334>(334, ReturnSaveTalentInfo);
        RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.STalentWashResultMsg336>(336, ReturnClearTalentInfo);
    }

    // 初始化模块对象
    public UiTalentLogic(CMoudlePlay moudlePlay)
    {
        m_iMoudleplay = moudlePlay;
    }

    public override void Open()
    {
        // The window prefab is queued as a UI resource and the item, arrow, arrow-background and
        // label templates as panel resources.
        AddNeedResources(m_strUiPath, BomberUiLogicBase.TUiResourceType.EUi);
        AddNeedResources(m_strItemUiPath, BomberUiLogicBase.TUiResourceType.EPanel);
        AddNeedResources(m_strLineUiPath, BomberUiLogicBase.TUiResourceType.EPanel);
        AddNeedResources(m_strLineBgUiPath, BomberUiLogicBase.TUiResourceType.EPanel);
        AddNeedResources(m_strTitleLableUiPath, BomberUiLogicBase.TUiResourceType.EPanel);
        AddNeedResources(m_strContentLableUiPath, BomberUiLogicBase.TUiResourceType.EPanel);
        // Recomputed before base.Open because role level, honor level or spent points may have
        // changed since the flags were last set.
        UpdateAllTalentInfoIsUnLock();
        base.Open();
    }

    public override void Close()
    {
        // 取消还原
        CancelOperationAllTalentInfo(false);
        base.Close();
    }

    // 初始化技能数据
    private void InitTalentData()
    {
        RoleBase tRoleBase = null;
        AData<RoleBase>.Dict.TryGetValue(CGameMaster.Instance.MoudlePlay.RoleInfo.JobID, out tRoleBase);
        if (tRoleBase == null)
        {
            BLog.E("CGameMaster.Instance.MoudlePlay.RoleInfo.JobID is a invalid id!!![" + CGameMaster.Instance.MoudlePlay.RoleInfo.JobID + "]");
            return;
        }

        string sTalentTypeId = tRoleBase.sTalentId;

        if (string.IsNullOrEmpty(sTalentTypeId))
            return;

        // Empty segments are dropped, so "3,,4" gives two tree ids; a non-numeric segment makes
        // int.Parse throw.
        string[] tTalentTypeId = sTalentTypeId.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        
        for (int i = 0; i < tTalentTypeId.Length; i++)
        {
            
            TalentTreeData tTalentTreeData = null;

            if (AData<TalentTreeData>.Dict.TryGetValue(int.Parse(tTalentTypeId[i]), out tTalentTreeData) && tTalentTreeData != null)
            {
                if (tTalentTreeData.nTalent_id == null)
                    continue;

                for (int j = 0; j < tTalentTreeData.nTalent_id .Length; j++ )
                {
                    TalentInfo tInfo = new TalentInfo();

                    tInfo.nTalentId = tTalentTreeData.nTalent_id[j];
                    // Index inside the tree's id array; both lists are later sorted by this value.
                    tInfo.nTalentPostion = j;


                    if (i == 0)
                    {
                        tInfo.eType = E_TalentType.SelfCareerTalent;
                        m_ltCareerTalentInfos.Add(tInfo);
                    }
                    else if (i == 1)
                    {
                        tInfo.eType = E_TalentType.FightSkillTalent;
                        m_ltFightSkillTalentInfos.Add(tInfo);
                    }

                    // Ids of zero or less still take a slot in the list but get no static data and
                    // are not marked visible here, so unlock updates skip them.
                    if (tInfo.nTalentId > 0)
                    {
                        TalentData tTalentData = null;
                        if (AData<TalentData>.Dict.TryGetValue(tInfo.nTalentId, out tTalentData) && tTalentData != null)
                        {
                            // 获取静态数据
                            tInfo.sdIcon = tTalentData.oIcon;
                            if (tTalentData.oName != null)
                                tInfo.sTalentName = tTalentData.oName;
                            tInfo.bIsVisible = true;
                            tInfo.nUnlockLevel = tTalentData.nOpen_level;

                            tInfo.nMaxLevel = tTalentData.nMax_lv;
                            tInfo.sPreTalentConditions = tTalentData.nPreTalentConditions;
                            tInfo.nNeedAllTalentPoint = tTalentData.nTalentNeedAllPoint;

                            tInfo.nArrowLastIndex = tTalentData.nArrowPreTalentLocation;
                            tInfo.nNeedHonorLevel = tTalentData.nNeedHonorLevel;
                            // Computed while the lists are still filling, so a prerequisite later
                            // in the tree is not found yet and counts as met; Open recomputes all
                            // flags afterwards.
                            tInfo.bIsUnLock = CheckTalentUpgradeConditions(tInfo, true, true, true);  // 解锁状态

                            TalentLevelData tTalentLevelData = null;
                            // Level-0 data gives the description and the point cost of the first
                            // upgrade.
                            if (tTalentData.nTalentlevelId != null && AData<TalentLevelData>.Dict.TryGetValue(tTalentData.nTalentlevelId[0], out tTalentLevelData) && tTalentLevelData != null)
                            {
                                if (tTalentLevelData.tTalentDes != null)
                                    tInfo.sDes = tTalentLevelData.tTalentDes;
                                tInfo.nNeedTalentPoint = tTalentLevelData.nSpend_num;
                            }
                        }
                    }
                }
            }                       
        }

        // The comparer never returns 0, so entries with equal positions can come out in either
        // order.
        m_ltCareerTalentInfos.Sort(TalentInfoSort);
        m_ltFightSkillTalentInfos.Sort(TalentInfoSort);
    }

    public override void DesignerLoadFinish()
    {
        base.DesignerLoadFinish();
    }

    /// <summary>
    /// Both tree types use the role level; any other value gives 0.
    /// </summary>
    private int GetTypeLevel(E_TalentType eType)
    {
        int nLevel = 0;

        switch (eType)
        {
            case E_TalentType.SelfCareerTalent:
            case E_TalentType.FightSkillTalent:
                nLevel = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel;
                break;
            default:
                break;
        }
        return nLevel;
    }

    /// <summary>
    /// Returns false for types other than the two trees or when RoleInfo is null; otherwise the
    /// role's ComparisonLevel decides for nLevel.
    /// </summary>
    private bool IsOpenTypeLevel(E_TalentType eType, int nLevel)
    {
        bool bIsOpen = false;

        switch (eType)
        {
            case E_TalentType.SelfCareerTalent:
            case E_TalentType.FightSkillTalent:
                if (CGameMaster.Instance.MoudlePlay.RoleInfo != null)
                {
                    bIsOpen = CGameMaster.Instance.MoudlePlay.RoleInfo.ComparisonLevel(nLevel);
                }
                break;
            default:
                break;
        }
        return bIsOpen;
    }

    // 排序
    int TalentInfoSort(TalentInfo a, TalentInfo b)
    {
        if (a.nTalentPostion < b.nTalentPostion)
            return -1;
        else
            return 1;
    }

    // 发送：请求天赋信息
    public void SendRequestTalentInfo()
    {
        message.CGetTalentInfoMsg331 Msg = new message.CGetTalentInfoMsg331();
        RENLABEX.Net.ATPackage.Instance.SendToServer(Msg, CGameMaster.Instance.NetGame, null);
    }

    // 返回 （天赋信息）
    private void ReturnTalentInfo(message.SSendTalentInfoMsg332 _GameData)
    {
        m_bIsReturnInfo = true;
        m_nClearPointNumber = _GameData.washNum;
        UpdateAllTalentInfo(_GameData.leftPoint, _GameData.talentTypeInfo.ToArray(), _GameData.talentInfo.ToArray());

        // 更新解锁状态
        UpdateAllTalentInfoIsUnLock();

        if (EventReturnTalentInfoUpdate != null)
            EventReturnTalentInfoUpdate();
    }

    // 发送 （保存数据）
    public void SendSaveTalent(int[] nTalentIds, int[] nTalentLevels)
    {
        message.CTalentLevelUpMsg333 Msg = new message.CTalentLevelUpMsg333();
        Msg.talentId.AddRange(nTalentIds);
        Msg.talentLv.AddRange(nTalentLevels);
        RENLABEX.Net.ATPackage.Instance.SendToServer(Msg, m_iMoudleplay.Master.NetGame, null);
    }

    // 返回 （保存数据）
    private void ReturnSaveTalentInfo(message.STalentLevelUpResultMsg334 _GameData)
    {
        // A failed save changes nothing here, so the live lists keep the unsaved edits and the
        // backup still holds the previous server state.
        if (_GameData.succ)
        {
            // 提示：保存成功!
            CGameMaster.Instance.MoudlePlay.ShowNotice(90090535, 0);

            // Re-applying the server's levels also refreshes the backup, so a later cancel returns
            // to the saved state.
            UpdateAllTalentInfo(_GameData.leftPoint, _GameData.talentTypeInfo.ToArray(), _GameData.talentInfo.ToArray());

            if (EventSaveTalentInfo != null)
                EventSaveTalentInfo();
        }
    }

    // 发送 （清空天赋数据）
    public void SendClearTalent()
    {
        message.CTalentWashMsg335 Msg = new message.CTalentWashMsg335();
        RENLABEX.Net.ATPackage.Instance.SendToServer(Msg, m_iMoudleplay.Master.NetGame, null);
    }

    // 返回 （清空天赋数据）
    private void ReturnClearTalentInfo(message.STalentWashResultMsg336 _GameData)
    {
        // On success every talent in both trees is reset to level 0, its level-0 data is reloaded
        // and the backup is retaken.
        if (_GameData.succ)
        {
            // 恢复所有数据
            m_nClearPointNumber = _GameData.washNum;
            m_nHaveTalentPoint = _GameData.leftPoint ;
            m_nCopyHaveTalentPoint = m_nHaveTalentPoint;

            // 跟新界面当前数据
            for (int i = 0; i < (int)E_TalentType.E_TalentTypeCount; i++)
            {
                E_TalentType eType = (E_TalentType)i;
                List<TalentInfo> ltCurrentTypeInfos = GetCurrentTypeTalentInfo(eType);

                for (int j = 0; j < ltCurrentTypeInfos.Count; j++)
                {
                    TalentInfo info = ltCurrentTypeInfos[j];
                    info.nTalentLevel = 0;
                    // UpdateTalentInfo writes into the same object it returns, so the list entry
                    // itself is changed.
                    info = UpdateTalentInfo(info);
                }
            }

            CopyTalentInfos();

            // 更新解锁状态
            UpdateAllTalentInfoIsUnLock();

            if (EventClearTalentPoint != null)
                EventClearTalentPoint();


            // 已清空天赋点
            CGameMaster.Instance.MoudlePlay.ShowNotice(90096490, 0);
        }

        // Runs on failure too, so the red point is re-evaluated whatever the reply.
        RefreshTalentRedPoint();
    }


    // 更新天赋具体信息

    /// <summary>
    /// 更新天赋信息
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public TalentInfo UpdateTalentInfo(TalentInfo info)
    {
        TalentData tTalentData = null;
        if (AData<TalentData>.Dict.TryGetValue(info.nTalentId, out tTalentData) && tTalentData != null)
        {
            if (info.nTalentLevel < tTalentData.nTalentlevelId.Length)
            {
                // 根据等级获取等级静态数据
                TalentLevelData tTalentLevelData = null;
                if (AData<TalentLevelData>.Dict.TryGetValue(tTalentData.nTalentlevelId[info.nTalentLevel], out tTalentLevelData) && tTalentLevelData != null)
                {
                    info.sDes = tTalentLevelData.tTalentDes;
                    info.nNeedTalentPoint = tTalentLevelData.nSpend_num;

                    info.sdIcon = tTalentData.oIcon;
                    if(tTalentData.oName != null)
                        info.sTalentName = tTalentData.oName;
                    
                    info.bIsVisible = true;
                    info.nUnlockLevel = tTalentData.nOpen_level;

                    info.nMaxLevel = tTalentData.nMax_lv;
                    info.sPreTalentConditions = tTalentData.nPreTalentConditions;
                    info.nNeedAllTalentPoint = tTalentData.nTalentNeedAllPoint;

                    info.nArrowLastIndex = tTalentData.nArrowPreTalentLocation;
                    info.nNeedHonorLevel = tTalentData.nNeedHonorLevel;

                    info.bIsUnLock = CheckTalentUpgradeConditions(info, true, true, true);  // 解锁状态
                }
            }
        }

        return info;
    }

    #region -- 天赋信息更新
    /// <summary>
    /// 更新所有天赋信息
    /// </summary>
    /// <param name="TalentTypeInfo">天赋类型ID</param>
    /// <param name="TalentInfo">具体天赋信息</param>
    private void UpdateAllTalentInfo(int nHaveTalentPoint, message.TalentTypeInfo[] TalentTypeInfo, message.TalentInfo[] TalentInfo)
    {
        m_nHaveTalentPoint = nHaveTalentPoint;
        m_nCopyHaveTalentPoint = m_nHaveTalentPoint;

        RoleBase tRoleBase = null;
        AData<RoleBase>.Dict.TryGetValue(CGameMaster.Instance.MoudlePlay.RoleInfo.JobID, out tRoleBase);
        string[] Talents = tRoleBase.sTalentId.Split(new char[] { ',' });


        for (int i = 0; i < TalentTypeInfo.Length; i++)
        {
            List<TalentInfo> ltTalentInfos = null;
            if (TalentTypeInfo[i].type == int.Parse(Talents[0]))
            {
                ltTalentInfos = m_ltCareerTalentInfos;
            }
            else
            {
                ltTalentInfos = m_ltFightSkillTalentInfos;
            }

            for (int j = 0; j < TalentInfo.Length; j++)
            {
                int nTalentId = TalentInfo[j].talentId;
                int nTalentLevel = TalentInfo[j].talentLevel;

                for (int k = 0; k < ltTalentInfos.Count; k++)
                {
                    if (ltTalentInfos[k].nTalentId == nTalentId)
                    {
                        ltTalentInfos[k].nTalentLevel = nTalentLevel;
                        ltTalentInfos[k] = UpdateTalentInfo(ltTalentInfos[k]);
                        break;
                    }
                }
            }
        }

        CopyTalentInfos();
        RefreshTalentRedPoint();
    }

    /// <summary>
    /// 更新所有节点解锁状态
    /// </summary>
    private void UpdateAllTalentInfoIsUnLock()
    {
        for (int i = 0; i < (int)E_TalentType.E_TalentTypeCount; i++)
        {
            E_TalentType eType = (E_TalentType)i;
            List<TalentInfo> ltCurrentTypeInfos = GetCurrentTypeTalentInfo(eType);

            for (int j = 0; j < ltCurrentTypeInfos.Count; j++)
            {
                if (ltCurrentTypeInfos[j].bIsVisible)
                {
                    // 更新总的判断
                    ltCurrentTypeInfos[j].bIsUnLock = CheckTalentUpgradeConditions(ltCurrentTypeInfos[j], true, true, true);

                    // 是否有前置要求
                    if (ltCurrentTypeInfos[j].bIsUnLock)
                    {
                        if (ltCurrentTypeInfos[j].sPreTalentConditions != null && ltCurrentTypeInfos[j].sPreTalentConditions.Length > 1)
                        {
                            ltCurrentTypeInfos[j].bIsUnLock = CheckTalentUpgradeConditions(ltCurrentTypeInfos[j], true, true, true);
                        }
                    }

                    // 天赋类型总点数是否达到
                    if (ltCurrentTypeInfos[j].bIsUnLock)
                    {
                        if (ltCurrentTypeInfos[j].nNeedAllTalentPoint > 0)
                        {
                            ltCurrentTypeInfos[j].bIsUnLock = CheckTalentUpgradeConditions(ltCurrentTypeInfos[j], true, true, true);

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 增加天赋点
    /// </summary>
    /// <param name="TalentPoint"></param>
    public void AddHaveTalentPoint(int TalentPoint)
    {
        m_nHaveTalentPoint += TalentPoint;
        m_nCopyHaveTalentPoint += TalentPoint;
        RefreshTalentRedPoint();
    }
    #endregion


    /// <summary>
    /// 取消操作，还原
    /// </summary>
    public void CancelOperationAllTalentInfo(bool b = true)
    {
        m_ltCareerTalentInfos.Clear();
        m_ltFightSkillTalentInfos.Clear();
        m_nHaveTalentPoint = m_nCopyHaveTalentPoint;

        for (int i = 0; i < m_ltCopyCareerTalentInfos.Count; i++)
        {
            m_ltCareerTalentInfos.Add(m_ltCopyCareerTalentInfos[i].Clone());
        }

        for (int j = 0; j < m_ltCopyFightSkillTalentInfos.Count; j++)
        {
            m_ltFightSkillTalentInfos.Add(m_ltCopyFightSkillTalentInfos[j].Clone());
        }

        // 更新解锁状态
        UpdateAllTalentInfoIsUnLock();

        if (b)
        {
            if (EventCancelOperation != null)
                EventCancelOperation();
        }

        RefreshTalentRedPoint();
    }

    /// <summary>
    /// 复制一份数据用作备份，用于取消操作还原
    /// </summary>
    private void CopyTalentInfos()
    {
        m_ltCopyCareerTalentInfos.Clear();
        m_ltCopyFightSkillTalentInfos.Clear();

        for (int i = 0; i < m_ltCareerTalentInfos.Count; i++)
        {
            m_ltCopyCareerTalentInfos.Add(m_ltCareerTalentInfos[i].Clone());
        }

        for (int j = 0; j < m_ltFightSkillTalentInfos.Count; j++)
        {
            m_ltCopyFightSkillTalentInfos.Add(m_ltFightSkillTalentInfos[j].Clone());
        }
    }

    #region -- Get
    public int HaveTalentPoint
    {
        get { return m_nHaveTalentPoint; }
    }

    /// <summary>
    /// 返还天赋所需点数
    /// </summary>
    /// <param name="info"></param>
    public void DelTalentPoint(TalentInfo info)
    {
        if (info != null)
        {
            int nNeedpoint = GetLevelNeedPoint(info.nTalentId, info.nTalentLevel - 1);
            m_nHaveTalentPoint -= nNeedpoint;
            RefreshTalentRedPoint();
        }
    }


    /// <summary>
    /// The red point is on only when the talent function is open, at least one point is unspent and
    /// some unlocked talent in either tree is below its max level; in every other case it is turned
    /// off.
    /// </summary>
    public void RefreshTalentRedPoint()
    {
        if (!MoudlePlay.IsOpenFunction(E_UIForType.UI_Talent))
        {
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SkillTalent, false, false);
            return;
        }


        if (m_nHaveTalentPoint > 0)
        {
            bool bIsHaveCanUpgrade = false;
            for (int i = 0; i < (int)E_TalentType.E_TalentTypeCount; i++)
            {
                // 判断是否有可升级节点
                List<TalentInfo> tCareerTalentInfo = GetCurrentTypeTalentInfo((E_TalentType)i);
                for (int j = 0; j < tCareerTalentInfo.Count; j++)
                {
                    if (tCareerTalentInfo[j].bIsUnLock && tCareerTalentInfo[j].nTalentLevel < tCareerTalentInfo[j].nMaxLevel)
                    {
                        bIsHaveCanUpgrade = true;
                        break;
                    }
                }

                if (bIsHaveCanUpgrade)
                {
                    break;
                }
            }
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SkillTalent, bIsHaveCanUpgrade, false);
        }
        else
        {
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SkillTalent, false, false);
        }
        
    }

    /// <summary>
    /// 是否刷新天赋数据
    /// </summary>
    public bool IsOpenReturnInfo
    {
        get { return m_bIsReturnInfo; }
    }

    /// <summary>
    /// 职业天赋信息
    /// </summary>
    public List<TalentInfo> CareerTalentInfos
    {
        get { return m_ltCareerTalentInfos; }
    }

    /// <summary>
    /// 战斗技能天赋信息
    /// </summary>
    public List<TalentInfo> FightSkillTalentInfos
    {
        get { return m_ltFightSkillTalentInfos; }
    }

    /// <summary>
    /// 获取下一个等级天赋静态数据
    /// </summary>
    /// <param name="cueentInfo"></param>
    /// <returns></returns>
    public TalentInfo GetNextLevelTalentInfo(TalentInfo cueentInfo)
    {
        TalentInfo tNextlevelInfo = cueentInfo.Clone();

        // 下一级天赋信息
        if (tNextlevelInfo.nTalentLevel < tNextlevelInfo.nMaxLevel)
        {
            tNextlevelInfo.nTalentLevel++;
            TalentData tTalentData = null;
            if (AData<TalentData>.Dict.TryGetValue(tNextlevelInfo.nTalentId, out tTalentData) && tTalentData != null)
            {
                if (tNextlevelInfo.nTalentLevel < tTalentData.nTalentlevelId.Length)
                {
                    // 根据等级获取等级静态数据
                    TalentLevelData tTalentLevelData = null;
                    if (AData<TalentLevelData>.Dict.TryGetValue(tTalentData.nTalentlevelId[tNextlevelInfo.nTalentLevel], out tTalentLevelData) && tTalentLevelData != null)
                    {
                        if (tTalentLevelData.tTalentDes != null)
                        {
                            tNextlevelInfo.sDes = tTalentLevelData.tTalentDes;
                        }

                        tNextlevelInfo.nNeedTalentPoint = tTalentLevelData.nSpend_num;
                    }
                }
            }
        }
        return tNextlevelInfo;
    }


    public CMoudlePlay MoudlePlay
    {
        get { return m_iMoudleplay; }
    }


    


    /// <summary>
    /// True only when the level, prerequisite and tree-point checks all pass; evaluation stops at
    /// the first one that fails.
    /// </summary>
    public bool CheckTalentUpgradeConditions( TalentInfo info,
        bool IsOpenLevel = false, 
        bool IsPreTalentPoint = false,
        bool IsCurentTypeTalentPoint = false
        )
    {
        return  (bIsOpenLevel(info)
            && bIsPreTalentPoint(info)
            && bIsCurentTypeTalentPoint(info));
    }

    /// <summary>
    /// 开放等级
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public bool bIsOpenLevel(TalentInfo info)
    {
        CMoudlePlay tMoudlePlay = CGameMaster.Instance.MoudlePlay;
        bool bIsOpen = false;
        bIsOpen = IsOpenTypeLevel(info.eType, info.nUnlockLevel);

        if (tMoudlePlay.HonorLogic != null && tMoudlePlay.HonorLogic.HonorParamModel != null &&
            tMoudlePlay.HonorLogic.HonorParamModel.HonorTempLate != null)
        {
            int nLevel = tMoudlePlay.HonorLogic.HonorParamModel.HonorTempLate.nLevel;

            bIsOpen = bIsOpen && (!(nLevel < info.nNeedHonorLevel));
        }
        
        return bIsOpen;
    }


    /// <summary>
    /// 前置点是否显示
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public bool bIsPreTalentPoint(TalentInfo info)
    {
        bool bIsPreOpen = false;
        TalentInfo tPreTalent = GetPreTalentInfo(info);
        if (tPreTalent != null && info.sPreTalentConditions != null)
        {
            bIsPreOpen = tPreTalent.nTalentLevel >= info.sPreTalentConditions[1];
        }
        else
        {
            bIsPreOpen = true;
        }

        return bIsPreOpen;
    }

    /// <summary>
    /// 当前天赋类型总点数是否达到
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public bool bIsCurentTypeTalentPoint(TalentInfo info)
    {
        bool bIsOpen = false;
        if (GetTypeDistributionPointCount(info.eType) >= info.nNeedAllTalentPoint)
        {
            bIsOpen = true;
        }

        return bIsOpen;
    }

    /// <summary>
    /// 获取前置天赋
    /// </summary>
    /// <param name="currentInfo"></param>
    /// <returns></returns>
    public TalentInfo GetPreTalentInfo(TalentInfo currentInfo)
    {
        TalentInfo tPreInfo = null;

        if (currentInfo.sPreTalentConditions != null && currentInfo.sPreTalentConditions.Length > 1)
        {
            List<TalentInfo> ltInfos = GetCurrentTypeTalentInfo(currentInfo.eType);
            for (int j = 0; j < ltInfos.Count; j++)
            {
                if (ltInfos[j] != null && ltInfos[j].nTalentId == currentInfo.sPreTalentConditions[0])
                {
                    tPreInfo = ltInfos[j];
                    break;
                }
            }
        }
        return tPreInfo;
    }

    /// <summary>
    /// 获取当前天赋类型节点集合
    /// </summary>
    /// <param name="eType"></param>
    /// <returns></returns>
    public List<TalentInfo> GetCurrentTypeTalentInfo(E_TalentType eType)
    {
        List<TalentInfo> ltClickTalentInfos = null;
        switch (eType)
        {
            case E_TalentType.SelfCareerTalent:
                ltClickTalentInfos = m_ltCareerTalentInfos;
                break;
            case E_TalentType.FightSkillTalent:
                ltClickTalentInfos = m_ltFightSkillTalentInfos;
                break;
            default:
                break;
        }
        return ltClickTalentInfos;
    }

    /// <summary>
    /// 当前天赋类型总点数
    /// </summary>
    /// <param name="eType"></param>
    /// <returns></returns>
    public int GetTypeDistributionPointCount(E_TalentType eType)
    {
        int nNeedPoints = 0;
        List<TalentInfo> ltInfos = null;

        switch (eType)
        {
            case UiTalentLogic.E_TalentType.SelfCareerTalent:
                ltInfos = m_ltCareerTalentInfos;
                break;
            case UiTalentLogic.E_TalentType.FightSkillTalent:
                ltInfos = m_ltFightSkillTalentInfos;
                break;
            default:
                break;
        }

        if (ltInfos != null)
        {
            for (int i = 0; i < ltInfos.Count; i++)
            {
                if (ltInfos[i] != null && ltInfos[i].nTalentLevel > 0)
                {
                    for (int k = 0; k < ltInfos[i].nTalentLevel; k++)
                    {
                        nNeedPoints += GetLevelNeedPoint(ltInfos[i].nTalentId, k);
                    }
                }
            }
        }
        return nNeedPoints;
    }

    public int ClearPointNumber
    {
        get { return m_nClearPointNumber; }
    }
    /// <summary>
    /// Returns nSpend_num from the level data at nTalentlevelId[nLevel], or 0 when the talent, the
    /// index or the level data is missing.
    /// </summary>
    private int GetLevelNeedPoint(int nTalentId, int nLevel)
    {
        int nNeedPoint = 0;

        TalentData tTalentData = null;
        if (AData<TalentData>.Dict.TryGetValue(nTalentId, out tTalentData) && tTalentData != null)
        {
            if (nLevel < tTalentData.nTalentlevelId.Length)
            {
                // 根据等级获取等级静态数据
                TalentLevelData tTalentLevelData = null;
                if (AData<TalentLevelData>.Dict.TryGetValue(tTalentData.nTalentlevelId[nLevel], out tTalentLevelData) && tTalentLevelData != null)
                {
                    nNeedPoint = tTalentLevelData.nSpend_num;
                }
            }
        }

        return nNeedPoint;
    }
    #endregion

    /// <summary>
    /// Sets otherInfo's unlock flag from clickInfo's level alone: the level-open and tree-point
    /// checks are not rerun here, and clickInfo's id is not compared with otherInfo's prerequisite
    /// id.
    /// </summary>
    public void UpdateTalentPreIsUnLockState( TalentInfo clickInfo, TalentInfo otherInfo)
    {
        if (clickInfo != null && otherInfo != null && otherInfo.sPreTalentConditions != null && otherInfo.sPreTalentConditions.Length > 1)
        {
            otherInfo.bIsUnLock = clickInfo.nTalentLevel >= otherInfo.sPreTalentConditions[1];
        }
    }

    /// <summary>
    /// Runs the full unlock check for one entry, for example after points spent in its tree have
    /// changed.
    /// </summary>
    public void UpdateTalentAllpointIsUnLockState( TalentInfo info)
    {
        info.bIsUnLock = CheckTalentUpgradeConditions(info, true, true, true);  // 解锁状态
    }


    /// <summary>
    /// Returns the stored backup entry itself, not a clone, so changing the result changes what a
    /// later cancel restores.
    /// </summary>
    public TalentInfo GetTalentBackup(E_TalentType eTalentType, int nTalentId)
    {
        List<TalentInfo> ltTalentInfos = null;

        switch (eTalentType)
        {
            case E_TalentType.SelfCareerTalent:
                ltTalentInfos = m_ltCopyCareerTalentInfos;
                break;
            case E_TalentType.FightSkillTalent:
                ltTalentInfos = m_ltCopyFightSkillTalentInfos;
                break;
        }

        if (ltTalentInfos != null)
        {
            for (int i = 0; i < ltTalentInfos.Count; i++)
            {
                if (ltTalentInfos[i] != null && ltTalentInfos[i].nTalentId == nTalentId)
                {
                    return ltTalentInfos[i];
                }
            }
        }

        return null;
    }

    public override E_UIForType UIType()
    {
        return E_UIForType.UI_Talent;
    }

    /// <summary>
    /// True as soon as any talent in either live tree is above level 0; pending unsaved edits count
    /// too.
    /// </summary>
    public bool IsHavePoint()
    {
        List<TalentInfo> ltCareerTalentInfo = GetCurrentTypeTalentInfo(E_TalentType.SelfCareerTalent);
        if (ltCareerTalentInfo != null)
        {
            for (int i = 0; i < ltCareerTalentInfo.Count; i++)
            {
                if (ltCareerTalentInfo[i].nTalentLevel > 0)
                {
                    return true;
                }
            }
        }

        List<TalentInfo> ltFightSkillTalentInfo = GetCurrentTypeTalentInfo(E_TalentType.FightSkillTalent);
        if (ltFightSkillTalentInfo != null)
        {
            for (int i = 0; i < ltFightSkillTalentInfo.Count; i++)
            {
                if (ltFightSkillTalentInfo[i].nTalentLevel > 0)
                {
                    return true;
                }
            }
        }


        return false;
    }
}
