/*
 * Drives the mount spirit stone screen. It lists the candidate stones for a hole, compares GS
 * values, sends put-on and put-off requests, and opens the JingLian, HeCheng and tips windows.
 * GetMountSpiritStone records the hole both in m_nHoleId and in the shared
 * LogicMount.nCurSpiritStoneHoleId. SortByGsValue, PutOnMountHole and PutOffMountHole read the
 * shared id, while GetEquipedMountPart reads the local one, so GetMountSpiritStone must run for a
 * hole before the others act on it. The HeCheng and JingLian logics are created on first use and
 * then reused.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneLogic : UiFrameViewLogic
    {

        public const string const_StrMountSpiritStonePath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_ConflictWindow/ui_Mounts_ConflictWindow.prefab";
        public const string const_StrMountSpiritStoneModelPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_ConflictWindow/ConflictWindow_RightModel.prefab";

        /// <summary>
        /// PlayerPrefs key under which the result window stores the current date.
        /// </summary>
        public const string OneMoreTime = "SpiritStoneOneDayTip";


        /// <summary>
        /// The material list from the most recent GetMountSpiritStone call, kept after sorting.
        /// </summary>
        private List<CItemBaseInfo> m_ltMountPartMaterial;

        private CMoudlePlay m_iMoudlePlay;

        private int m_nHoleId;

        public CMoudlePlay MoudlePlay => m_iMoudlePlay;


        public UiMountSpiritStoneLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_StrMountSpiritStonePath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrMountSpiritStoneModelPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }


        /// <summary>
        /// Returns the hole's materials without the stone already in that hole, sorted with highest
        /// GS first. It returns null, not an empty list, when nothing remains. Example: materials A
        /// (GS 50) and B (GS 90, in the hole) give [A].
        /// </summary>
        public List<CItemBaseInfo> GetMountSpiritStone(int nHoleId)
        {
            // Clear empties the previous list object itself. A list that an earlier call returned
            // unfiltered is the same object, so it is emptied too.
            if (m_ltMountPartMaterial != null)
                m_ltMountPartMaterial.Clear();

            m_nHoleId = nHoleId;
            // This must be set before sorting, because SortByGsValue looks the hole up through
            // this shared id.
            m_iMoudlePlay.LogicMount.nCurSpiritStoneHoleId = m_nHoleId;
            m_ltMountPartMaterial = new List<CItemBaseInfo>();

            m_ltMountPartMaterial = m_iMoudlePlay.ItemLogic.MountSpiritStonePartList(nHoleId);
            CMountSpiritStoneHoleInfo tempHole = GetHole(nHoleId);

            List<CItemBaseInfo> newList = new List<CItemBaseInfo>();
            // Only the stone already in this hole is left out, matched by strUid.
            if (tempHole != null && tempHole.PartItem != null)//说明孔是已经装备的
            {
                for (int i = 0; i < m_ltMountPartMaterial.Count; i++)
                {
                    if ((m_ltMountPartMaterial[i] as CMountSpiritStonePartItemInfo).strUid != tempHole.PartItem.strUid)
                    {
                        newList.Add(m_ltMountPartMaterial[i]);
                    }
                }
            }
            else
            {
                // With no stone in the hole, newList is the same object as m_ltMountPartMaterial,
                // so both sorts work on one list.
                newList = m_ltMountPartMaterial;
            }

            if (m_ltMountPartMaterial != null)
            {
                // Sorting the cached list puts the stone already in the hole at its front.
                m_ltMountPartMaterial.Sort(SortByGsValue);
                newList.Sort(SortByGsValue);
            }
            if (newList != null && newList.Count > 0)
            {
                return newList;
            }
            else
                return null;
        }
        /// <summary>
        /// Passes the hole's material list and the GS value to LogicMount.ComprareSpiritStoneGs and
        /// returns its answer.
        /// </summary>
        public bool CompareGsValue(int nGsValue, int holoId)
        {
            List<CItemBaseInfo> materailList = m_iMoudlePlay.ItemLogic.MountSpiritStonePartList(holoId);
            if (m_iMoudlePlay == null)
                return false;
            return m_iMoudlePlay.LogicMount.ComprareSpiritStoneGs(nGsValue, materailList);
        }
        /// <summary>
        /// Puts the stone in the current hole first, then orders by descending GS. Example: if the
        /// hole holds U, then a=U gives -1. If the current hole is not found, every pair compares
        /// as 0 and no GS ordering happens.
        /// </summary>
        private int SortByGsValue(CItemBaseInfo x, CItemBaseInfo y)
        {
            int desc = 1;
            if (x != null && y != null)
            {
                CMountSpiritStonePartItemInfo a = x as CMountSpiritStonePartItemInfo;
                CMountSpiritStonePartItemInfo b = y as CMountSpiritStonePartItemInfo;
                if (a != null && b != null)
                {
                    CMountSpiritStoneHoleInfo tempHole = GetHole(m_iMoudlePlay.LogicMount.nCurSpiritStoneHoleId);
                    if (tempHole != null)
                    {
                        if (tempHole.PartItem != null)
                        {
                            if (a.strUid == tempHole.PartItem.strUid)
                                return b.strUid == a.strUid ? 0 : -desc;

                            if (b.strUid == tempHole.PartItem.strUid)
                                return desc;

                            if (a.GS > b.GS)
                                return -desc;
                            if (a.GS < b.GS)
                                return desc;
                            else
                                return 0;
                        }
                        else
                        {
                            if (a.GS > b.GS)
                                return -desc;
                            if (a.GS < b.GS)
                                return desc;
                            else
                                return 0;
                        }

                    }

                }
            }
            return 0;
        }

        public CMountSpiritStonePartItemInfo GetEquipedMountPart()
        {
            CMountSpiritStoneHoleInfo tempHpole = GetHole(m_nHoleId);
            if (tempHpole != null && tempHpole.PartItem != null)
            {
                return tempHpole.PartItem;
            }
            return null;
        }

        /// <summary>
        /// Checks the LogicMount, aMountInfo and Part chain before asking LogicMount; returns null
        /// if any link is missing.
        /// </summary>
        public CMountSpiritStoneHoleInfo GetHole(int nHoleId)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.LogicMount != null && m_iMoudlePlay.LogicMount.aMountInfo != null && m_iMoudlePlay.LogicMount.aMountInfo.Part != null)
            {
                return m_iMoudlePlay.LogicMount.GetHole(nHoleId);
            }
            return null;
        }
        public void PutOnMountHole(CMountSpiritStonePartItemInfo aMountPartItemInfo)
        {
            // A hole id of 0 means no hole is selected, and nothing is sent.
            if (m_iMoudlePlay.LogicMount.nCurSpiritStoneHoleId != 0)
            {
                // When the level check fails, the notice is shown only if its text entry exists,
                // and no request goes out.
                if (!m_iMoudlePlay.RoleInfo.ComparisonLevel(aMountPartItemInfo.aModelData.level_limited))
                {
                    if (AData<TxtData>.Dict.ContainsKey(90097432))
                        m_iMoudlePlay.ShowNotice(90097432);
                    return;
                }
                else
                {
                    m_iMoudlePlay.LogicMount.SendCPutOnOffSpiritStoneEquipMsg(E_MountEquptPutType.PutOn, m_iMoudlePlay.LogicMount.nCurSpiritStoneHoleId, aMountPartItemInfo);
                }

            }
        }

        public void PutOffMountHole(CMountSpiritStonePartItemInfo aMountPartItemInfo)
        {
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.LogicMount.SendCPutOnOffSpiritStoneEquipMsg(E_MountEquptPutType.PutOff, m_iMoudlePlay.LogicMount.nCurSpiritStoneHoleId, aMountPartItemInfo);
            }
        }

        /// <summary>
        /// Uses the compare window from CGameMaster.Instance.MoudlePlay and does nothing if that
        /// window is already showing.
        /// </summary>
        public void OpenMountEquipTips(CItemBaseInfo aMountInfo, BomberUiLogicBase uilogic)
        {
            if (m_iMoudlePlay != null)
            {
                UiItemCompareDiffBackgroundLogic tempLogic = CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic;
                if (tempLogic.IsShowing)
                    return;
                tempLogic.OpenWithItemInfo(aMountInfo, true, false, false, false, true, true);
            }
        }

        public delegate void DelegateUpDataHoleDesigner(CMountSpiritStoneHoleInfo aMountHoleInfo);
        public DelegateUpDataHoleDesigner EventUpDataHoleDesigner;
        private UiMountSpiritStoneHeChengLogic heChengLogic;
        private UiMountSpiritStoneJingLianLogic jingLianLogic;

        /// <summary>
        /// Reusing one instance keeps its state across openings.
        /// </summary>
        public void OnClickHeCheng()
        {
            if (heChengLogic == null)
            {
                heChengLogic = new UiMountSpiritStoneHeChengLogic(MoudlePlay);
            }
            heChengLogic.Open();
        }

        /// <summary>
        /// Reusing one instance keeps the same object that Open registers as the
        /// EventSpiritStoneJingLian handler.
        /// </summary>
        public void OnClickJingLian()
        {
            if (jingLianLogic == null)
            {
                jingLianLogic = new UiMountSpiritStoneJingLianLogic(MoudlePlay);
            }
            jingLianLogic.Open();
        }

        /// <summary>
        /// A new tips logic is created on every call.
        /// </summary>
        public void OpenPropTips()
        {
            UiMountPropTipsLogic logic = new UiMountPropTipsLogic(m_iMoudlePlay);
            logic.OpenMountTips();
        }
    }
}
