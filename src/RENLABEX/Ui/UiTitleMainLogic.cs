/*
 * Drives the data side of a pop-up window for titles, head frames and chat bubbles. Open registers
 * the prefabs the window needs and subscribes to the role's head-frame and chat-bubble refresh
 * events. Close unsubscribes, drops the cached lists and sends read messages for any red points
 * still pending. Between those calls, query methods filter and sort the role's owned titles, the
 * configured title table and the frame and bubble lists, and add up their property bonuses.
 * GetGsValue rebuilds the shared m_ltTitleProp list, grouping title properties by display type
 * before turning them into a combat-power total. Each Send method wraps one request message and
 * hands it to ATPackage for the game connection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Built around a CMoudlePlay whose RoleInfo, ItemLogic, World and Master.NetGame are read
    /// throughout. Many members dereference it without a null check, so the constructor argument
    /// must be non-null.
    /// </summary>
    public class UiTitleMainLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 称号界面加载图片
        /// </summary>
        private const string constStrTitleMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/ui_DesignationWindow.prefab";
        /// <summary>
        /// 称号界面类型按钮
        /// </summary>
        public const string constStrTitleTypeItemToggle1Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_ClassifyModel.prefab";
        /// <summary>
        /// Further type-button prefabs, registered alongside the first one in Open.
        /// </summary>
        public const string constStrTitleTypeItemToggle2Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/Designation_toggleModel2.prefab";
        public const string constStrTitleTypeItemToggle3Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/Designation_toggleModel3.prefab";
        /// <summary>
        /// 称号列表项
        /// </summary>
        public const string const_StrTitleItemPathh = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_ListModel.prefab";
        /// <summary>
        /// 徽章列表项
        /// </summary>
        public const string const_StrTittleItemNewPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_ListModel_New.prefab";
        /// <summary>
        /// 属性列表项
        /// </summary>
        public const string const_StrTittlePropItemNewPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_PropModel.prefab";
        /// <summary>
        /// 消耗列表项
        /// </summary>
        public const string const_StrTittleConsumItemNewPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";
        /// <summary>
        /// Chat-bubble and head-frame list-item prefabs, also registered in Open.
        /// </summary>
        public const string const_StrChatPopItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_PopChatModel.prefab";
        public const string const_StrHeadFrameItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_HeadFrameModel.prefab";
        /// <summary>
        /// 称号类型列表项
        /// </summary>
        public const string const_StrTypeItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/Designation_toggleModel6.prefab";
        /// <summary>
        /// 称号属性
        /// </summary>
        private List<CTitlePropType> m_ltTitleProp = new List<CTitlePropType>();

        /// <summary>
        /// Set once by the constructor and exposed through MoudlePlay; this class never reassigns
        /// it.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// 称号加成的战斗力
        /// </summary>
        private float m_nGsValue;
        /// <summary>
        /// 角色拥有的称号列表
        /// </summary>
        private List<CRoleTitleInfo> m_ltRoleTitleInfo;
        /// <summary>
        /// 更新头像框一列表项回调
        /// </summary>
        public Action EventRefreshHeadFrameItem;
        /// <summary>
        /// 更新聊天气泡列表项回调
        /// </summary>
        public Action EventRefreshPopChatItem;
        /// <summary>
        /// 头像框对应类型属性集合
        /// </summary>
        private List<CHeadFrameItemInfo> m_ltTempHeadFrame;
        /// <summary>
        /// 聊天气泡对应类型属性集合
        /// </summary>
        private List<CChatPopItemInfo> m_ltTempChatPop;

        /// <summary>
        /// 头像框属性
        /// </summary>
        private Dictionary<int, float> _DictPropInfo;

        /// <summary>
        /// 局内逻辑类
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="iMoudlePlay"></param>
        public UiTitleMainLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// 称号栏位战斗力
        /// </summary>
        public float nGsValue
        {
            // Returns the total left by the last GetGsValue call; it stays 0 until that method has
            // run.
            get
            {
                return m_nGsValue;
            }
        }

        /// <summary>
        /// 界面类型
        /// </summary>
        /// <returns></returns>
        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_Designation;
        }

        /// <summary>
        /// 界面打开
        /// </summary>
        public override void Open()
        {
            // Reopening a window that is already shown first runs Close. That detaches the event
            // handlers and drops the caches before they are set up again; without it, each reopen
            // would add another subscription to the same RoleInfo events.
            if (IsShowing)
            {
                Close();
            }
            // Every resource is registered before base.Open runs: the window prefab as EUi and
            // each list-item template as EPanel.
            AddNeedResources(constStrTitleMainPath, TUiResourceType.EUi, false);
            AddNeedResources(constStrTitleTypeItemToggle1Path, TUiResourceType.EPanel, false);
            AddNeedResources(constStrTitleTypeItemToggle2Path, TUiResourceType.EPanel, false);
            AddNeedResources(constStrTitleTypeItemToggle3Path, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrTitleItemPathh, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrTittleItemNewPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrTittlePropItemNewPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrTittleConsumItemNewPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrChatPopItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrHeadFrameItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrTypeItemPath, TUiResourceType.EPanel, false);

            // These subscriptions pair with the removals in Close. The handlers only forward to
            // the public EventRefreshHeadFrameItem and EventRefreshPopChatItem callbacks.
            MoudlePlay.RoleInfo.EventRefreshHeadFrame += OnEventRefreshHeadFrame;
            MoudlePlay.RoleInfo.EventRefreshChatPop += OnEventRefreshChatPop;
            base.Open();
        }

        /// <summary>
        /// 界面关闭
        /// </summary>
        public override void Close()
        {
            // Dropping the filtered caches makes the next GetFrameItemInfosByType or
            // GetChatPopItemInfosByType call allocate fresh lists.
            m_ltTempChatPop = null;
            m_ltTempHeadFrame = null;
            MoudlePlay.RoleInfo.EventRefreshHeadFrame -= OnEventRefreshHeadFrame;
            MoudlePlay.RoleInfo.EventRefreshChatPop -= OnEventRefreshChatPop;
            // The title check message is sent with titleId 0, and only while the role still
            // reports a title red point.
            if (m_iMoudlePlay.RoleInfo.CheckRedPointByTitle())
            {
                SendCheckMsg(0);
            }
            // 请求关闭头像框红点
            if (m_iMoudlePlay.RoleInfo.IsHaveHeadFrameRedPoint())
            {
                // The red point is cleared locally first, and then the server is told the head
                // frames were read; the chat-bubble branch below follows the same order.
                m_iMoudlePlay.RoleInfo.ClearHeadFrameRedPoint();
                SendCHeadFrameReadMsg2717();
            }
            // 请求关闭聊天气泡红点
            if (m_iMoudlePlay.RoleInfo.IsHaveChatPopRedPoint())
            {
                m_iMoudlePlay.RoleInfo.ClearChatPopRedPoint();
                SendCChatPopReadMsg2721();
            }
            // 关闭称号要检查首页称号红点
            CLogicItem iLogicItem = m_iMoudlePlay.ItemLogic;
            // ItemLogic may be null, in which case the main-screen title red point check is
            // skipped.
            if (iLogicItem != null)
            {
                iLogicItem.CheckTittleRedPoint();
            }
            // Clearing the shared property list and nulling the owned-title cache makes GetGsValue
            // and ltRoleTitleInfo rebuild from RoleInfo the next time they are used.
            if(m_ltTitleProp!=null)
            {
                m_ltTitleProp.Clear();
            }
            m_ltRoleTitleInfo = null;
            base.Close();
        }

        /// <summary>
        /// 角色拥有的称号列表
        /// </summary>
        public List<CRoleTitleInfo> ltRoleTitleInfo {

            // Caches RoleInfo.ltRoleTitleInfo on the first read and returns null when RoleInfo is
            // null. Until Close resets the cache, a list reference replaced on RoleInfo is not
            // picked up here.
            get
            {
                if(m_iMoudlePlay.RoleInfo!=null)
                {
                    if (m_ltRoleTitleInfo == null)
                    {
                        m_ltRoleTitleInfo = m_iMoudlePlay.RoleInfo.ltRoleTitleInfo;
                    }
                    return m_ltRoleTitleInfo;
                }
                return null;
            }
        }

        

        /// <summary>
        /// 发送称号穿戴消息 723
        /// </summary>
        /// <param name="type"></param>
        /// 称号类型
        /// <param name="nTitleId"></param>
        /// 称号ID
        public void SendTitleEquipMsg(E_TitleType type, int nTitleId)
        {
            // Message 723 carries the title id and the E_TitleType cast to int, and is sent on the
            // game connection.
            CTitleEquipMsg723 msg = new CTitleEquipMsg723();
            msg.titleId = nTitleId;
            msg.type = (int)type;
            ATPackage.Instance.SendToServer(msg,m_iMoudlePlay.Master.NetGame);
        }


        /// <summary>
        /// 界面层级
        /// </summary>
        /// <returns></returns>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }


        /// <summary>
        /// 当前称号是否存在
        /// </summary>
        /// <param name="nTitleId"></param>
        /// <returns></returns>
        public bool IsExist(int nTitleId)
        {
            // Linear scan of the cached owned-title list that stops at the first matching id. It
            // returns false when the module, RoleInfo or that list is missing.
            if (m_iMoudlePlay!=null && m_iMoudlePlay.RoleInfo!=null && ltRoleTitleInfo!=null)
            {
                for(int i=0;i< ltRoleTitleInfo.Count;i++)
                {
                    if (ltRoleTitleInfo[i].nTitleId == nTitleId)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 根据id 获取称号信息
        /// </summary>
        /// <param name="nTitleId"></param>
        public CRoleTitleInfo GetTitleInfoById(int nTitleId)
        {
            // Same scan as IsExist, but it returns the first matching entry or null. Unlike
            // IsExist, it reads m_iMoudlePlay without checking it for null.
            if (m_iMoudlePlay.RoleInfo != null && ltRoleTitleInfo != null)
            {
                for (int i = 0; i < ltRoleTitleInfo.Count; i++)
                {
                    if (ltRoleTitleInfo[i].nTitleId == nTitleId)
                        return ltRoleTitleInfo[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 根据类型取得称号列表
        /// </summary>
        /// <param name="nType"></param>
        /// <returns></returns>
        public List<TitleData> GetTitleListByType(int nType)
        {
            // Always builds a new list of TitleData whose title_type2 equals nType, which may end
            // up empty. Null is returned only when the TitleData table itself is null.
            List<TitleData> ltTitleDatas = new List<TitleData>();
            if (AData<TitleData>.Dict != null)
            {
                // By default every key of the TitleData table is visited. When RoleInfo has a
                // non-empty visible-id list, that list is the source instead, so only those ids
                // are considered.
                IEnumerator<int> vEnumerator = AData<TitleData>.Dict.Keys.GetEnumerator();
                if (m_iMoudlePlay.RoleInfo != null && m_iMoudlePlay.RoleInfo.ltRoleTitleCanSeeIds != null && m_iMoudlePlay.RoleInfo.ltRoleTitleCanSeeIds.Count > 0)
                {
                    vEnumerator = m_iMoudlePlay.RoleInfo.ltRoleTitleCanSeeIds.GetEnumerator();
                }
                if (vEnumerator != null)
                {
                    TitleData data = null;
                    while (vEnumerator.MoveNext())
                    {
                        // Ids from the visible list that are not in the table are skipped.
                        if (AData<TitleData>.Dict.ContainsKey(vEnumerator.Current))
                        {
                            data = AData<TitleData>.Dict[vEnumerator.Current];
                            // A title qualifies when its config has is_show set or the role owns
                            // it. For example, a title with is_show false that is not owned is
                            // skipped even when its type matches.
                            if (data != null && (data.is_show || IsExist(data.iId)))
                            {
                                if (data.title_type2 == nType)
                                {
                                    // Titles whose title_type1 equals 3 are added only when owned,
                                    // even if is_show is true.
                                    if(data.title_type1 == 3)
                                    {
                                        if(IsExist(data.iId))
                                        { 
                                            ltTitleDatas.Add(data);
                                        }
                                    }
                                    else
                                    {
                                        ltTitleDatas.Add(data);
                                    }
                                }
                            }
                        }
                    }
                }
                return ltTitleDatas;
            }
            return null;
        }

        /// <summary>
        /// 发送称号升级消息 2420
        /// </summary>
        /// <param name="nTittleID">称号ID</param>
        public void ReqSendUpDateTittleLeveMsg(int nTittleID)
        {
            CUpTitleLvMsg2420 msg = new CUpTitleLvMsg2420();
            msg.titleId = nTittleID;
            ATPackage.Instance.SendToServer(msg,m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 打开称号Tips界面
        /// </summary>
        public void OpenTitleTips(E_TitlePanelType panelType = E_TitlePanelType.Title)
        {
            if (m_iMoudlePlay !=null)
            {
                // A new UiTitleTipLogic is created on each call. Titles pass the owned-title list,
                // while head frames and chat bubbles pass a summed property dictionary; any other
                // panel type opens nothing. Both property getters fill the same _DictPropInfo
                // object, so the next call to either one clears and refills the dictionary passed
                // here.
                UiTitleTipLogic titleTipsLogic = new UiTitleTipLogic(m_iMoudlePlay);
                if (panelType == E_TitlePanelType.Title)
                {
                    titleTipsLogic.Open(ltRoleTitleInfo);
                }
                else if (panelType == E_TitlePanelType.HeadFrame)
                {
                    titleTipsLogic.Open(GetHeadFrameProperties(), panelType);
                }
                else if (panelType == E_TitlePanelType.ChatPop)
                {
                    titleTipsLogic.Open(GetChatPopProperties(), panelType);
                }
            }
        }

        /// <summary>
        /// Sends message 735 with the given title id; Close passes 0 when a title red point
        /// remains.
        /// </summary>
        public void SendCheckMsg(int nTitleId)
        {
            CTitleRedInfoMsg735 msg = new CTitleRedInfoMsg735();
            msg.titleId = nTitleId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 称号栏位战斗力计算
        /// </summary>
        /// <returns></returns>
        public float GetGsValue()
        {
            // Resets the total and the shared m_ltTitleProp list, then reads
            // RoleInfo.ltRoleTitleInfo directly rather than going through the cached
            // ltRoleTitleInfo property.
            m_nGsValue = 0;
            List<CRoleTitleInfo> lt = m_iMoudlePlay.RoleInfo.ltRoleTitleInfo;
            m_ltTitleProp.Clear();
            if (lt!=null && lt != null)
            {
                for (int i = 0; i < lt.Count; i++)
                {
                    if (lt[i].aTitleData != null )
                    {
                        // Titles whose title_addition is the string "-1" contribute nothing.
                        if (lt[i].aTitleData.title_addition != "-1")
                        {
                            // Titles without strengthen, or with TittleLv of 0 or below, use their
                            // fixed arrTitleAddition pairs. Strengthened titles with a positive
                            // level take per-level values from GetProperties instead.
                            if (lt[i].aTitleData.strengthen == 0 || lt[i].TittleLv <= 0)
                            {
                                if (lt[i].aTitleData.arrTitleAddition != null)
                                {
                                    for (int j = 0; j < lt[i].aTitleData.arrTitleAddition.Length; j++)
                                    {
                                        int nPropId = lt[i].aTitleData.arrTitleAddition[j].nPropId;
                                        int nPropValue = lt[i].aTitleData.arrTitleAddition[j].nPropValue;
                                        PropertyData data = AData<PropertyData>.Dict[nPropId];
                                        if (data != null)
                                        {
                                            // Properties are grouped by the PropertyData
                                            // show_in_role display type. The first property of a
                                            // type creates a CTitlePropType, and later ones merge
                                            // into it, with AddTitleInfo summing values that share
                                            // a prop id.
                                            CTitlePropType titlePropType = GetExistPropById((EEquipItemPropType)data.show_in_role);
                                            if (titlePropType == null)
                                                m_ltTitleProp.Add(new CTitlePropType((EEquipItemPropType)data.show_in_role, nPropId, nPropValue));
                                            else
                                                titlePropType.AddTitleInfo(nPropId, nPropValue);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                List<IdAndFloatValue> lt_data = lt[i].aTitleData.GetProperties(lt[i].TittleLv);
                                if (lt_data != null)
                                {
                                    for (int k = 0; k < lt_data.Count; k++)
                                    {
                                        int nPropId = lt_data[k].nID;
                                        // The float value is truncated to int before merging, so
                                        // 12.9 becomes 12.
                                        int nPropValue = (int)lt_data[k].fValue;
                                        PropertyData data = AData<PropertyData>.Dict[nPropId];
                                        CTitlePropType titlePropType = GetExistPropById((EEquipItemPropType)data.show_in_role);
                                        if (data != null)
                                        {
                                            if (titlePropType == null)
                                                m_ltTitleProp.Add(new CTitlePropType((EEquipItemPropType)data.show_in_role, nPropId, nPropValue));
                                            else
                                                titlePropType.AddTitleInfo(nPropId, nPropValue);
                                        }
                                    }
                                }
                            }
                            
                        }
                    }
                }

                // Second pass over the grouped values. Each merged value is multiplied by the
                // PropertyData factor for the player's career, floored per entry and added to the
                // total. Example: factor 1.5 and value 7 give floor(10.5) = 10. Entries with
                // missing data add nothing, and so does everything when the player's role data is
                // absent.
                if (m_ltTitleProp!=null && m_ltTitleProp.Count > 0)
                {
                    for (int i = 0; i < m_ltTitleProp.Count; i++)
                    {
                        for (int j = 0; j < m_ltTitleProp[i].m_ltTitlePropInfo.Count; j++)
                        {
                            PropertyData data = null;
                            AData<PropertyData>.Dict.TryGetValue(m_ltTitleProp[i].m_ltTitlePropInfo[j].nPropId, out data);
                            if (data!=null && MoudlePlay.World.Self!=null && MoudlePlay.World.Self.DataRoleBase!=null)
                            {
                                m_nGsValue += Mathf.Floor(data.GetValueByCareer(MoudlePlay.World.Self.DataRoleBase.career) *  m_ltTitleProp[i].m_ltTitlePropInfo[j].nPropValue);
                            }
                                
                        }
                    }
                }
            }
            return m_nGsValue;
        }
        /// <summary>
        /// 返回纯id属性
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private CTitlePropType GetExistPropById(EEquipItemPropType type)
        {
            // Returns the first group whose EquipPropType matches, or null; the match is on the
            // display type, not on a prop id.
            if (m_ltTitleProp != null)
            {
                for (int i = 0; i < m_ltTitleProp.Count; i++)
                {
                    if (m_ltTitleProp[i].EquipPropType == type)
                        return m_ltTitleProp[i];
                }
            }
            return null;
        }   
        
        /// <summary>
        /// 排列拥有的称号
        /// </summary>
        public int SortHaveTitle(CRoleTitleInfo x, CRoleTitleInfo y)
        {
            // Comparison for owned titles. Entries with IsShowPoint 0 come before non-zero ones,
            // then the worn title (RoleInfo.TitleId), then higher strengthen, higher title_value
            // and finally higher iId. For example, two unworn titles that tie on the earlier keys,
            // with ids 5 and 9, sort 9 first. If either aTitleData is null once the first rules
            // tie, the pair compares equal.
            int nReturnValue = 1;
            if (x.IsShowPoint == 0 && y.IsShowPoint != 0)
            {
                return -nReturnValue;
            }
            else if (x.IsShowPoint != 0 && y.IsShowPoint == 0)
            {
                return nReturnValue;
            }
            else if (x.nTitleId == m_iMoudlePlay.RoleInfo.TitleId && y.nTitleId != m_iMoudlePlay.RoleInfo.TitleId)
            {
                return -nReturnValue;
            }
            else if (x.nTitleId != m_iMoudlePlay.RoleInfo.TitleId && y.nTitleId == m_iMoudlePlay.RoleInfo.TitleId)
            {
                return nReturnValue;
            }
            if (x.aTitleData != null && y.aTitleData != null)
            {
                if (x.aTitleData.strengthen > y.aTitleData.strengthen)
                {
                    return -nReturnValue;
                }
                else if (x.aTitleData.strengthen < y.aTitleData.strengthen)
                {
                    return nReturnValue;
                }
                else if (x.aTitleData.title_value > y.aTitleData.title_value)
                {
                    return -nReturnValue;
                }
                else if (x.aTitleData.title_value < y.aTitleData.title_value)
                {
                    return nReturnValue;
                }
                else if (x.aTitleData.iId < y.aTitleData.iId)
                {
                    return nReturnValue;
                }
                else if (x.aTitleData.iId > y.aTitleData.iId)
                {
                    return -nReturnValue;
                }
                else
                {
                    return 0;
                }
            }
            return 0;
        }
        /// <summary>
        /// 排列全部的称号
        /// </summary>
        public int SortTitleQuality(TitleData x, TitleData y)
        {
            // Comparison for the full title table. The worn title comes first, then titles the
            // role owns (found through GetTitleInfoById), then higher strengthen, higher
            // title_value and higher iId. A null argument compares equal to anything.
            int nReturnValue = 1;
            if (x != null && y != null)
            {
                if (x.iId == m_iMoudlePlay.RoleInfo.TitleId && y.iId != m_iMoudlePlay.RoleInfo.TitleId)
                {
                    return -nReturnValue;
                }
                else if (x.iId != m_iMoudlePlay.RoleInfo.TitleId && y.iId == m_iMoudlePlay.RoleInfo.TitleId)
                {
                    return nReturnValue;
                }
                if (GetTitleInfoById(x.iId)!=null && GetTitleInfoById(y.iId)==null)
                {
                    return -nReturnValue;
                }
                else if (GetTitleInfoById(x.iId) == null && GetTitleInfoById(y.iId) != null)
                {
                    return nReturnValue;
                }
                else if (x.strengthen > y.strengthen)
                {
                    return -nReturnValue;
                }
                else if (x.strengthen < y.strengthen)
                {
                    return nReturnValue;
                }
                else if (x.title_value > y.title_value)
                {
                    return -nReturnValue;
                }
                else if (x.title_value < y.title_value)
                {
                    return nReturnValue;
                }
                else if (x.iId < y.iId)
                {
                    return nReturnValue;
                }
                else if (x.iId > y.iId)
                {
                    return -nReturnValue;
                }
                else
                {
                    return 0;
                }
            }
            return 0;
        }
        #region 头像框相关

        /// <summary>
        /// Both properties pass straight through to RoleInfo, so each read sees its current lists;
        /// they require MoudlePlay and its RoleInfo to be non-null.
        /// </summary>
        public List<CHeadFrameItemInfo> LtHeadFrameItemInfos => MoudlePlay.RoleInfo.LtHeadFrameItemInfos;
        public List<CChatPopItemInfo> LtChatPopItemInfos => MoudlePlay.RoleInfo.LtChatPopItemInfos;

        /// <summary>
        /// 按照类型对头像框列表进行筛选,传“-1”则全部返回
        /// </summary>
        /// <param name="nType"></param>
        /// <returns></returns>
        public List<CHeadFrameItemInfo> GetFrameItemInfosByType(int nType)
        {
            // Reuses one cached list that is cleared on every call, so a list returned earlier
            // changes when this method runs again. If LtHeadFrameItemInfos is null, the previous
            // cached list, or null, is returned untouched.
            if (LtHeadFrameItemInfos != null)
            {
                if (m_ltTempHeadFrame == null)
                {
                    m_ltTempHeadFrame = new List<CHeadFrameItemInfo>();
                }
                else
                {
                    m_ltTempHeadFrame.Clear();
                }
                int nCount = LtHeadFrameItemInfos.Count;
                for (int i = 0; i < nCount; i++)
                {
                    bool bLarger;
                    // A type of -1 switches to a time filter: it keeps entries whose nLastTime is
                    // -1 or later than the current server time cast to int. Example: at server
                    // time 1000 it keeps 1500 and -1 but drops 800 and 0. Any other type keeps
                    // entries whose TempData.nType matches, regardless of time.
                    if (nType == -1)
                    {
                        bLarger = LtHeadFrameItemInfos[i].nLastTime > (int)CGameMaster.Instance.CurServerTime || LtHeadFrameItemInfos[i].nLastTime == -1;
                    }
                    else
                    {
                        bLarger = LtHeadFrameItemInfos[i].TempData != null && LtHeadFrameItemInfos[i].TempData.nType == nType;
                    }
                    if (bLarger)
                    {
                        m_ltTempHeadFrame.Add(LtHeadFrameItemInfos[i]);
                    }
                }
                // Ordered by SortHeadFrame after filtering.
                m_ltTempHeadFrame.Sort(SortHeadFrame);
            }
            return m_ltTempHeadFrame;
        }

        /// <summary>
        /// Mirrors GetFrameItemInfosByType for chat bubbles, with its own cached m_ltTempChatPop
        /// list and the SortPopChat order.
        /// </summary>
        public List<CChatPopItemInfo> GetChatPopItemInfosByType(int nType)
        {
            if (LtChatPopItemInfos != null)
            {
                if (m_ltTempChatPop == null)
                {
                    m_ltTempChatPop = new List<CChatPopItemInfo>();
                }
                else
                {
                    m_ltTempChatPop.Clear();
                }
                int nCount = LtChatPopItemInfos.Count;
                for (int i = 0; i < nCount; i++)
                {
                    bool bLarger;
                    if (nType == -1)
                    {
                        bLarger = LtChatPopItemInfos[i].nLastTime > (int)CGameMaster.Instance.CurServerTime || LtChatPopItemInfos[i].nLastTime == -1;
                    }
                    else
                    {
                        bLarger = LtChatPopItemInfos[i].TempData != null && LtChatPopItemInfos[i].TempData.nType == nType;
                    }
                    if (bLarger)
                    {
                        m_ltTempChatPop.Add(LtChatPopItemInfos[i]);
                    }
                }
                m_ltTempChatPop.Sort(SortPopChat);
            }
            return m_ltTempChatPop;
        }


        /// <summary>
        /// 头像框排序
        /// 新获得
        /// 穿戴中
        /// 有效期
        /// 质量
        /// ID
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int SortHeadFrame(CHeadFrameItemInfo x, CHeadFrameItemInfo y)
        {
            // Entries flagged bIsShowNew sort first.
            if (x.bIsShowNew != y.bIsShowNew)
            {
                return x.bIsShowNew ? -1 : 1;
            }
            // When both x and y are the worn id, neither is ranked first by this rule.
            if (x.nDataId == MoudlePlay.RoleInfo.nHeadFrameId && y.nDataId != MoudlePlay.RoleInfo.nHeadFrameId)
            {
                return -1;
            }
            if (y.nDataId == MoudlePlay.RoleInfo.nHeadFrameId && x.nDataId != MoudlePlay.RoleInfo.nHeadFrameId)
            {
                return 1;
            }
            // An entry with nLastTime 0 goes after one with any other value, including -1. Two
            // zeros, or two non-zero values, fall through to the next rule.
            if ((x.nLastTime == 0 || y.nLastTime == 0) && x.nLastTime != y.nLastTime)
            {
                return (x.nLastTime != 0) ? -1 : 1;
            }
            HeadFrameData xQuality = x.TempData;
            HeadFrameData yQuality = y.TempData;
            // Higher TempData.nValue comes first; if either TempData is missing, this step is
            // skipped.
            if (xQuality != null && yQuality != null && xQuality.nValue != yQuality.nValue)
            {
                return yQuality.nValue.CompareTo(xQuality.nValue);
            }
            // The final tie-break is ascending nDataId, the reverse of the descending id order
            // used for titles.
            return x.nDataId.CompareTo(y.nDataId);
        }

        /// <summary>
        /// Same rules as SortHeadFrame, applied to chat bubbles, with RoleInfo.nChatPopId as the
        /// worn id.
        /// </summary>
        private int SortPopChat(CChatPopItemInfo x, CChatPopItemInfo y)
        {
            if (x.bIsShowNew != y.bIsShowNew)
            {
                return x.bIsShowNew ? -1 : 1;
            }
            if (x.nDataId == MoudlePlay.RoleInfo.nChatPopId && y.nDataId != MoudlePlay.RoleInfo.nChatPopId)
            {
                return -1;
            }
            if (y.nDataId == MoudlePlay.RoleInfo.nChatPopId && x.nDataId != MoudlePlay.RoleInfo.nChatPopId)
            {
                return 1;
            }
            if ((x.nLastTime == 0 || y.nLastTime == 0) && x.nLastTime != y.nLastTime)
            {
                return (x.nLastTime != 0) ? -1 : 1;
            }
            ChatPopData xQuality = x.TempData;
            ChatPopData yQuality = y.TempData;
            if (xQuality != null && yQuality != null && xQuality.nValue != yQuality.nValue)
            {
                return yQuality.nValue.CompareTo(xQuality.nValue);
            }
            return x.nDataId.CompareTo(y.nDataId);
        }

        /// <summary>
        /// 获取头像框属性加成
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, float> GetHeadFrameProperties()
        {
            // Sums lt_addProperty values by property id across all head frames. Only entries
            // without TempData or with nLastTime 0 are skipped; server time is not compared here.
            // Example: frames adding (7,10) and (7,5) give {7: 15}. Returns null when there is no
            // frame list.
            if (LtHeadFrameItemInfos == null)
            {
                return null;
            }
            // _DictPropInfo is shared with GetChatPopProperties and cleared here, so each call
            // replaces whatever the other call last returned.
            if (_DictPropInfo == null)
            {
                _DictPropInfo = new Dictionary<int, float>();
            }
            _DictPropInfo.Clear();
            for (int i = 0; i < LtHeadFrameItemInfos.Count; i++)
            {
                CHeadFrameItemInfo item = LtHeadFrameItemInfos[i];
                if (item.TempData == null || item.nLastTime == 0)
                {
                    continue;
                }
                List<IdAndIntValue> lt = item.TempData.lt_addProperty;
                if (lt == null)
                {
                    continue;
                }
                for (int j = 0; j < lt.Count; j++)
                {
                    if (_DictPropInfo.ContainsKey(lt[j].nID))
                    {
                        _DictPropInfo[lt[j].nID] += lt[j].nValue;
                    }
                    else
                    {
                        _DictPropInfo[lt[j].nID] = lt[j].nValue;
                    }
                }
            }
            return _DictPropInfo;
        }

        /// <summary>
        /// 获取聊天气泡属性加成
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, float> GetChatPopProperties()
        {
            // Same summing as GetHeadFrameProperties, over chat bubbles and into the same shared
            // dictionary.
            if (LtChatPopItemInfos == null)
            {
                return null;
            }
            if (_DictPropInfo == null)
            {
                _DictPropInfo = new Dictionary<int, float>();
            }
            _DictPropInfo.Clear();
            for (int i = 0; i < LtChatPopItemInfos.Count; i++)
            {
                CChatPopItemInfo item = LtChatPopItemInfos[i];
                if (item.TempData == null || item.nLastTime == 0)
                {
                    continue;
                }
                List<IdAndIntValue> lt = item.TempData.lt_addProperty;
                if (lt == null)
                {
                    continue;
                }
                for (int j = 0; j < lt.Count; j++)
                {
                    if (_DictPropInfo.ContainsKey(lt[j].nID))
                    {
                        _DictPropInfo[lt[j].nID] += lt[j].nValue;
                    }
                    else
                    {
                        _DictPropInfo[lt[j].nID] = lt[j].nValue;
                    }
                }
            }
            return _DictPropInfo;
        }
        #endregion
        #region 头像框协议
        public void SendCHeadFrameReadMsg2717()
        {
            // Message 2717 carries no fields; Close sends it after clearing the head-frame red
            // point.
            CHeadFrameReadMsg2717 msg = new CHeadFrameReadMsg2717();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        //聊天气泡发送已阅读消息
        public void SendCChatPopReadMsg2721()
        {
            CChatPopReadMsg2721 msg = new CChatPopReadMsg2721();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 发送穿戴头像框协议
        /// </summary>
        /// <param name="bIsUse"></param>
        /// <param name="operateId"></param>
        public void SendCHeadFrameEquipMsg2722(bool bIsUse, int operateId)
        {
            CHeadFrameEquipMsg2722 msg = new CHeadFrameEquipMsg2722();
            // The type is 1 when bIsUse is true and 2 otherwise, sent together with the head-frame
            // id.
            msg.type = (bIsUse) ? 1 : 2;
            msg.headFrameId = operateId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 发送穿戴聊天气泡协议
        /// </summary>
        /// <param name="bIsUse"></param>
        /// <param name="operateId"></param>
        public void SendCChatPopEquipMsg2724(bool bIsUse, int operateId)
        {
            CChatPopEquipMsg2724 msg = new CChatPopEquipMsg2724();
            // Same type encoding as the head-frame equip message, with the chat-bubble id.
            msg.type = (bIsUse) ? 1 : 2;
            msg.chatPopId = operateId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        #endregion
        #region 头像框事件
        private void OnEventRefreshHeadFrame()
        {
            // Forwards the role's refresh event to the UI callback if one is assigned, and does
            // nothing otherwise; the chat-bubble handler below works the same way.
            if (EventRefreshHeadFrameItem != null)
            {
                EventRefreshHeadFrameItem();
            }
        }

        private void OnEventRefreshChatPop()
        {
            if (EventRefreshPopChatItem != null)
            {
                EventRefreshPopChatItem();
            }
        }
        #endregion
    }
    /// <summary>
    /// Holds one prop id and its summed value; CTitlePropType.AddTitleInfo increases nPropValue in
    /// place.
    /// </summary>
    public class CTitlePropInfo
    {
        public int nPropId;
        public int nPropValue;

        public CTitlePropInfo(int propId, int propValue)
        {
            this.nPropId = propId;
            this.nPropValue = propValue;
        }
    }

    /// <summary>
    /// Groups properties that share one EEquipItemPropType. While entries are added only through
    /// AddTitleInfo, m_ltTitlePropInfo holds at most one entry per prop id.
    /// </summary>
    public class CTitlePropType
    {
        public EEquipItemPropType EquipPropType;
        public List<CTitlePropInfo> m_ltTitlePropInfo = new List<CTitlePropInfo>();

        public CTitlePropType(EEquipItemPropType type, int nPropid, int nPropValue)
        {
            EquipPropType = type;
            // The constructor seeds the group with its first property through AddTitleInfo.
            AddTitleInfo(nPropid, nPropValue);
        }
        /// <summary>
        /// 添加称号信息
        /// </summary>
        /// <param name="nPropid"></param>
        /// <param name="nPropValue"></param>
        public void AddTitleInfo(int nPropid,int nPropValue)
        {
            // A new prop id is appended, and an existing one has the value added to it. Example:
            // adding (3,10) and then (3,4) leaves a single entry (3,14).
            if (!IsExist(nPropid))
            {
                CTitlePropInfo tempTitlePropInfo = new CTitlePropInfo(nPropid, nPropValue);
                m_ltTitlePropInfo.Add(tempTitlePropInfo);
            }
            else
            {
                for (int i = 0; i < m_ltTitlePropInfo.Count; i++)
                {
                    if (m_ltTitlePropInfo[i].nPropId == nPropid)
                    {
                        m_ltTitlePropInfo[i].nPropValue += nPropValue;
                    }
                }
            }
        }

        /// <summary>
        ///  判断是否已经存在某个属性
        /// </summary>
        /// <param name="nPropId"></param>
        /// <returns></returns>
        private bool IsExist(int nPropId)
        {
            for (int i = 0; i < m_ltTitlePropInfo.Count; i++)
            {
                if (m_ltTitlePropInfo[i].nPropId == nPropId)
                    return true;
            }

            return false;
        }
    }
}
