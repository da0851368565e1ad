/*
 * Drives the union building window. It loads the window and two item templates, and while it is
 * open it listens for the 781 level-up response. A successful response recomputes each configured
 * building found in LogicUnion's building list: its descriptions, upgrade cost, condition text,
 * whether it can be upgraded and whether it is at maximum level. It then calls RefreshTheDesigner.
 * OnClickTheLevelUp sends the 780 request for CurSelectInfo, or reports which building blocks the
 * upgrade.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionBuildingIntroduceLogic : UiFrameViewLogic
    {

        /// <summary>
        /// 建造介绍界面
        /// </summary>
        const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ui_Union_BuildWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionBuild_TopModel.prefab";

        public const string strItemDesPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionBuild_explainModel.prefab";

        /// <summary>
        /// Invoked after a successful upgrade with the upgraded building id and true.
        /// </summary>
        public Action<int, bool> RefreshTheDesigner;

        /// <summary>
        /// The building that the upgrade button acts on; it has to be set before OnClickTheLevelUp
        /// runs.
        /// </summary>
        public TheUnionBuildingInfo CurSelectInfo;

        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            AddNeedResources(strItemPath, TUiResourceType.EPanel);
            AddNeedResources(strItemDesPath, TUiResourceType.EPanel);

            base.Open();
        }

        public override void InitLogic()
        {
            // The response callback is registered here and removed in Close, so each InitLogic
            // needs a matching Close.
            SetTheMessage(true);
            base.InitLogic();
        }

        public override void Close()
        {
            SetTheMessage(false);
            base.Close();
        }

        private void SetTheMessage(bool IsListen)
        {
            if (IsListen)
            {
                ATPackage.Instance.RegistResponseCallback<SUnionBuildUpLevel781>(781, OnSUnionBuildUpLevel);
                return;
            }
            ATPackage.Instance.UnregistResponseCallBack<SUnionBuildUpLevel781>(781, OnSUnionBuildUpLevel);
        }

        private void HandleResponseUnionBaseMsg(SReponseUnionBaseMsg560 _gamedata)
        {
        }

        private void OnSUnionBuildUpLevel(SUnionBuildUpLevel781 _gamedata)
        {
            if (_gamedata.result)
            {
                // Every configured building is refreshed, not only the upgraded one, because
                // upgrade limits depend on the levels of other buildings.
                foreach (var item in AData<UnionBuildingData>.Dict)
                {
                    TheUnionBuildingInfo aInfo = null;
                    aInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo.Find(p => p.BuildID == item.Value.iId);
                    if (aInfo != null)
                    {
                        GetTheNeedInfo(aInfo);
                        // isMax becomes true once the level reaches or passes architecture_max_lv.
                        aInfo.isMax = aInfo.BuildingLevel >= item.Value.architecture_max_lv;
                    }
                }
                if (RefreshTheDesigner != null)
                {
                    RefreshTheDesigner(_gamedata.buildId, true);
                }
            }
        }

        /// <summary>
        /// Finds the level row for the building's current level and copies its texts and cost.
        /// IsCanUp starts true and drops to false for each prerequisite building whose level is
        /// below the required value. theLimitBuildingID ends up as the last such prerequisite.
        /// Example: a limit of building 2 at level 3, with building 2 at level 2, clears IsCanUp
        /// and records 2. Prerequisites absent from allBuildingInfo are ignored, and with no
        /// matching row the item is left unchanged.
        /// </summary>
        private void GetTheNeedInfo(TheUnionBuildingInfo curItem)
        {
            foreach (var item in AData<UnionBuildLevelData>.Dict)
            {
                if (curItem.BuildID == item.Value.m_build_id)
                {
                    if (curItem.BuildingLevel == item.Value.m_buildLevel)
                    {
                        // Cleared before refilling, so repeated refreshes do not duplicate
                        // descriptions.
                        curItem.buildingDes_1.Clear();
                        for (int i = 0; i < item.Value.open_function_txtid.Length; i++)
                        {
                            curItem.buildingDes_1.Add(CTools.GetTextByStrID(item.Value.open_function_txtid[i]));
                        }
                        curItem.buildingLevelUpCondition = CTools.GetTextByStrID(item.Value.m_txt_limtID);
                        curItem.MoneyOf_upgrade = item.Value.m_upgrade_money;

                        curItem.IsCanUp = true;
                        for (int i = 0; i < item.Value.m_upgrade_limt.Length; i++)
                        {
                            if (CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo.Find(p => p.BuildID == item.Value.m_upgrade_limt[i].itemKey) != null)
                            {
                                if (CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo.Find(p => p.BuildID == item.Value.m_upgrade_limt[i].itemKey).BuildingLevel < item.Value.m_upgrade_limt[i].itemValue)
                                {
                                    curItem.IsCanUp = false;
                                    curItem.theLimitBuildingID = item.Value.m_upgrade_limt[i].itemKey;
                                }
                            }
                        }
                        return;
                    }
                }
            }
        }

        #region 点击升级
        public void OnClickTheLevelUp()
        {
            // Only a player passing IsPresident or IsSubpresident may upgrade; anyone else gets a
            // notice.
            if (!CGameMaster.Instance.MoudlePlay.LogicUnion.IsPresident() && !CGameMaster.Instance.MoudlePlay.LogicUnion.IsSubpresident())
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095377), 0, true);
                return;
            }
            if (CurSelectInfo.IsCanUp)
            {
                CUnionBuildUpLevel780 cmsg = new CUnionBuildUpLevel780();
                cmsg.buildId = CurSelectInfo.BuildID;
                // Requests exactly one level above the current one.
                cmsg.level = CurSelectInfo.BuildingLevel + 1;
                ATPackage.Instance.SendToServer(cmsg, CGameMaster.Instance.NetGame);
            }
            else
            {
                UnionBuildingData unionBuildingData;
                // When blocked, the notice names the limiting building; if its id has no
                // UnionBuildingData, nothing is shown.
                if (AData<UnionBuildingData>.Dict.TryGetValue(CurSelectInfo.theLimitBuildingID, out unionBuildingData))
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90097801, unionBuildingData.name_id), 0, true);
                }
            }
        }

        #endregion
    }
}
