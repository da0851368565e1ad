/*
 * Runs the career-transfer main window. Open registers the window prefab and two panel prefabs,
 * subscribes to the next-stage event and builds a three-wide window over the role's transfer
 * career ids. RefreshLtCurShowIds sets that window from the current transfer career or the stored
 * left-most id, then raises EventRefreshCurShowIds. The left and right buttons move that left id
 * by one step and refresh again. GetPropDetailsList merges awarded properties with the preview of
 * the first unlit acupoint, and Close unsubscribes and resets the window state so the next Open
 * starts from current role data.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.UI;
using message;
using RENLABEX.Net;


namespace RENLABEX.Ui
{
    public class UiChangeCareerMainLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Registered as the window itself (EUi); the next two paths are registered as panels.
        /// </summary>
        public const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/ui_TransferAttributesView.prefab";
        public const string const_StrAtrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/TransferAttributesView_AddAttributesModel.prefab";
        public const string const_strPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/TransferAttributesView_ContentListModel.prefab";

        CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// 属性数据
        /// </summary>
        Dictionary<int, float> _dictPropInfo;
        Dictionary<int, float> _dictPreviewPropInfo;
        /// <summary>
        /// Reused across calls: each GetPropDetailsList clears and refills this same list, so a
        /// list returned earlier changes with it.
        /// </summary>
        List<TempPropDetail> _ltPropDetailsList;
        /// <summary>
        /// 真正的服务器转职列表职阶id
        /// </summary>
        List<int> m_ltAllTransCareerIds;
        /// <summary>
        /// 当前展示的3个转职职业Id
        /// </summary>
        List<int> m_ltCurShowTransCareerIds;
        /// <summary>
        /// Career id in the left-most shown slot; 0 means unset, so the next refresh places the
        /// window around the current transfer career instead.
        /// </summary>
        int m_nCurLeftId;
        /// <summary>
        /// Width of the shown window, and also the minimum number of career ids needed to show any.
        /// </summary>
        public const int const_ShowIdNum = 3;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiChangeCareerMainLogic(CMoudlePlay moudlePlay)
        {
            m_aMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            // Removing before adding keeps a single subscription even if Open runs twice without
            // Close.
            MoudlePlay.LogicRoleChangeCareer.EventTurnToNextStage -= RefreshLtCurShowIds;
            MoudlePlay.LogicRoleChangeCareer.EventTurnToNextStage += RefreshLtCurShowIds;

            RefreshLtCurShowIds();

            AddNeedResources(const_StrPath, TUiResourceType.EUi);
            AddNeedResources(const_StrAtrPath, TUiResourceType.EPanel);
            AddNeedResources(const_strPropPath, TUiResourceType.EPanel);

            base.Open();
        }

        public void SendTurnJob()
        {
            CTurnJobMsg1898 msg = new CTurnJobMsg1898();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Example: awarded {1:10, 5:2} and first unlit acupoint {5:3, 7:4} give entries (1,10,0),
        /// (5,2,3), (7,0,4) in constructor argument order; ids in both get the acupoint value as
        /// ChangeValue, ids only in the acupoint are added with 0 as the first value.
        /// </summary>
        public List<TempPropDetail> GetPropDetailsList()
        {
            if (_ltPropDetailsList == null)
            {
                _ltPropDetailsList = new List<TempPropDetail>();
            }
            _ltPropDetailsList.Clear();
            _dictPropInfo = null;
            // Copying into a new dictionary means the Clear below empties only this copy.
            _dictPropInfo = new Dictionary<int, float>(m_aMoudlePlay.LogicRoleChangeCareer.GetAllPropertiesAwarded());

            foreach (var item in _dictPropInfo)
            {
                TempPropDetail temp = new TempPropDetail(item.Key, item.Value, 0);
                _ltPropDetailsList.Add(temp);
            }

            _dictPropInfo.Clear();

            List<CRoleAcupoint> ltRoleAcupoints = m_aMoudlePlay.LogicRoleChangeCareer.RoleMeridiansInfo.LtRoleAcupoints;
            for (int i = 0; i < ltRoleAcupoints.Count; i++)
            {
                // Only the first acupoint with LightUpNum 0 is previewed, and the break below
                // stops the scan there; if every acupoint is lit, no change values are added.
                if (ltRoleAcupoints[i].LightUpNum == 0)
                {
                    _dictPropInfo = m_aMoudlePlay.LogicRoleChangeCareer.GetPropByAcupointsId(ltRoleAcupoints[i].AcupointId);

                    foreach (var item in _dictPropInfo)
                    {
                        bool isAdd = true;
                        foreach (var t in _ltPropDetailsList)
                        {
                            if (t.PropId == item.Key)
                            {
                                t.ChangeValue = item.Value;
                                isAdd = false;
                                break;
                            }
                        }

                        if (isAdd)
                        {
                            TempPropDetail temp = new TempPropDetail(item.Key, 0, item.Value);
                            _ltPropDetailsList.Add(temp);
                        }
                    }
                    break;
                }

            }
            // Sorting by property id gives a stable order that does not depend on dictionary
            // enumeration.
            _ltPropDetailsList.Sort(delegate (TempPropDetail a, TempPropDetail b)
            {
                return a.PropId.CompareTo(b.PropId);
            });


            return _ltPropDetailsList;
        }


        public override void Close()
        {
            MoudlePlay.LogicRoleChangeCareer.EventTurnToNextStage -= RefreshLtCurShowIds;
            // Clearing these makes the next Open rebuild the id list and re-place the window;
            // dropping EventRefreshCurShowIds removes the view's callback.
            m_nCurLeftId = 0;
            m_ltAllTransCareerIds = null;
            m_ltCurShowTransCareerIds = null;
            EventRefreshCurShowIds = null;
            base.Close();
        }

        public void Acupuncture(int acupointId)
        {
            MoudlePlay.LogicRoleChangeCareer.RequestTurnJobAcupointsMsg(acupointId);
        }

        /// <summary>
        /// 原始的所有转职职业Ids
        /// </summary>
        public List<int> LtAllTransCareerIds
        {
            // Built once from transferNodeRole, skipping 0 entries, e.g. [101,0,102,103] gives
            // [101,102,103]; if the role data or array is null an empty list is cached until Close
            // clears it.
            get
            {
                if (m_ltAllTransCareerIds == null)
                {
                    m_ltAllTransCareerIds = new List<int>();
                    RoleBase roleBase = MoudlePlay.RoleInfo.RoleBaseData;
                    if (roleBase != null)
                    {
                        if (roleBase.transferNodeRole != null)
                        {
                            for (int i = 0; i < roleBase.transferNodeRole.Length; i++)
                            {
                                int value = roleBase.transferNodeRole[i];
                                if (value != 0)
                                {
                                    m_ltAllTransCareerIds.Add(value);
                                }
                            }
                        }
                    }
                }

                return m_ltAllTransCareerIds;
            }
        }

        /// <summary>
        /// 获取当前显示的Id列表
        /// </summary>
        public List<int> LtCurShowIds
        {
            // Null before the first refresh, after Close, or when fewer than const_ShowIdNum ids
            // exist.
            get
            {
                return m_ltCurShowTransCareerIds;
            }
        }

        /// <summary>
        /// Runs on Open, on each next-stage event and after each button step; the window always
        /// starts at an index in LtAllTransCareerIds and spans const_ShowIdNum ids.
        /// </summary>
        private void RefreshLtCurShowIds()
        {
            // With too few ids nothing can be shown, so the list is dropped and no event is
            // raised.
            if (LtAllTransCareerIds.Count == 0 || UiChangeCareerMainLogic.const_ShowIdNum > LtAllTransCareerIds.Count)
            {
                m_ltCurShowTransCareerIds = null;
                return;
            }

            if (m_ltCurShowTransCareerIds == null)
            {
                m_ltCurShowTransCareerIds = new List<int>();
            }
            else
            {
                m_ltCurShowTransCareerIds.Clear();
            }

            int curTransCareerId = MoudlePlay.LogicRoleChangeCareer.CurTransCareerId;
            // No transfer career yet: show the first three ids, the first one being the left-most.
            if (curTransCareerId == 0)
            {
                for (int i = 0; i < UiChangeCareerMainLogic.const_ShowIdNum; i++)
                {
                    m_ltCurShowTransCareerIds.Add(LtAllTransCareerIds[i]);
                }
                m_nCurLeftId = m_ltCurShowTransCareerIds[0];
            }
            else
            {
                int index = 0;

                // Left id unset: derive the start index from where the current career sits.
                if (m_nCurLeftId == 0)
                {
                    int curIndex = LtAllTransCareerIds.FindIndex(delegate (int p)
                    {
                        return (p == curTransCareerId);
                    });

                    // The current career is absent from the list, so the list stays empty and no
                    // event is raised.
                    if (curIndex < 0)
                    {
                        BLog.E("Can Not Find CurTransCareerId In LtAllTransCareerIds!");
                        return;
                    }

                    // Example with ids [a,b,c,d,e]: current c (index 2) gives start 1 (b,c,d)
                    // while meridians are activating and 2 (c,d,e) otherwise; current d without
                    // activating gives 3, clamped to 5-3=2; current e (last) also gives 2.
                    if (curIndex == 0)
                    {
                        index = 0;
                    }
                    else if (curIndex == LtAllTransCareerIds.Count - 1)
                    {
                        index = LtAllTransCareerIds.Count - UiChangeCareerMainLogic.const_ShowIdNum;
                    }
                    else
                    {
                        index = MoudlePlay.LogicRoleChangeCareer.IsActivingMeridians ? curIndex - 1 : curIndex;
                        if (index > LtAllTransCareerIds.Count - UiChangeCareerMainLogic.const_ShowIdNum)
                        {
                            index = LtAllTransCareerIds.Count - UiChangeCareerMainLogic.const_ShowIdNum;
                        }
                    }
                    m_nCurLeftId = LtAllTransCareerIds[index];
                }
                else
                {
                    // Left id already set, e.g. by a button step, so the window keeps starting
                    // there.
                    index = LtAllTransCareerIds.FindIndex(delegate (int p)
                    {
                        return (p == m_nCurLeftId);
                    });
                }

                // Only a full window is filled; otherwise the list stays empty but the event below
                // still fires.
                if (index + UiChangeCareerMainLogic.const_ShowIdNum <= LtAllTransCareerIds.Count)
                {
                    for (int i = index; i < index + UiChangeCareerMainLogic.const_ShowIdNum; i++)
                    {
                        m_ltCurShowTransCareerIds.Add(LtAllTransCareerIds[i]);
                    }
                }

            }
            if (EventRefreshCurShowIds != null)
            {
                EventRefreshCurShowIds();
            }
        }

        /// <summary>
        /// Set by the view to redraw after each refresh that passes the early checks.
        /// </summary>
        public System.Action EventRefreshCurShowIds;

        /// <summary>
        /// Shifts the window one id left; does nothing when the left id is first or not in the
        /// list.
        /// </summary>
        public void OnClickLeftBtn()
        {
            for (int i = 0; i < LtAllTransCareerIds.Count; i++)
            {
                if (LtAllTransCareerIds[i] == m_nCurLeftId)
                {
                    if (i <= 0)
                    {
                        break;
                    }
                    m_nCurLeftId = LtAllTransCareerIds[i - 1];
                    RefreshLtCurShowIds();
                    break;
                }
            }
        }

        public void OnClickRightBtn()
        {
            for (int i = 0; i < LtAllTransCareerIds.Count; i++)
            {
                if (LtAllTransCareerIds[i] == m_nCurLeftId)
                {
                    // Stops when the window already ends on the last id, e.g. with 5 ids the left
                    // index can be at most 2.
                    if (i >= LtAllTransCareerIds.Count - UiChangeCareerMainLogic.const_ShowIdNum)
                    {
                        break;
                    }

                    m_nCurLeftId = LtAllTransCareerIds[i + 1];
                    RefreshLtCurShowIds();
                    break;
                }
            }
        }

        /// <summary>
        /// True only when the left id is in the list and not the first entry.
        /// </summary>
        public bool IsHaveLeftCareerId()
        {
            for (int i = 0; i < LtAllTransCareerIds.Count; i++)
            {
                if (LtAllTransCareerIds[i] == m_nCurLeftId && i > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when an id exists past the window, it has RoletransferData, and its
        /// transferGarde is within the gap of CurrTurnJobGrade; a missing entry or an absent left
        /// id gives false.
        /// </summary>
        public bool IsHaveRightCareerId()
        {
            for (int i = 0; i < LtAllTransCareerIds.Count; i++)
            {
                if (LtAllTransCareerIds[i] == m_nCurLeftId)
                {
                    if (i < LtAllTransCareerIds.Count - UiChangeCareerMainLogic.const_ShowIdNum)
                    {
                        int showlastId = LtAllTransCareerIds[i + UiChangeCareerMainLogic.const_ShowIdNum];
                        RoletransferData aData = null;
                        if (AData<RoletransferData>.Dict.TryGetValue(showlastId, out aData))
                        {
                            if (aData != null)
                            {
                                // Example: next grade 8, current grade 5: 8-5=3 passes with gap 3
                                // but fails with gap 2 while meridians are activating.
                                int gap = 3;
                                if (MoudlePlay.LogicRoleChangeCareer.IsActivingMeridians)
                                {
                                    gap = 2;
                                }

                                if (aData.transferGarde - MoudlePlay.RoleInfo.CurrTurnJobGrade <= gap)
                                {
                                    return true;
                                }
                            }
                        }
                    }

                    return false;
                }
            }
            return false;
        }
    }
}
