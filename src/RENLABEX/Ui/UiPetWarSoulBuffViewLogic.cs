/*
 * Gathers the inlaid war souls whose buffs the buff window lists, then opens the window.
 * SetSoulViewListInfo collects soul ids from the pets' holes, taking every configured soul from a
 * pet in battle but only global souls (nSoulType 1) from other pets. It then matches each id to an
 * owned bag entry, and AllSoulViewListInfo returns those entries sorted by quality and id.
 * OpenAllBuffList closes a showing window before collecting, and Close empties both lists, so each
 * OpenAllBuffList starts from fresh data.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPetWarSoulBuffViewLogic : UiFrameViewLogic
    {
        //宠物战魂界面预制体
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/ui_Pet_GhostBuffWindow.prefab";
        //战魂列表列表的Item预制体
        public const string const_StrSoulBuffItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/GhostBuffWindow_GhostModel.prefab";

        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Bag entries matched in SetSoulViewListInfo; AllSoulViewListInfo creates the list on its
        /// first read if needed.
        /// </summary>
        private List<CPetSoulSpriteBagInfo> m_aAllSoulViewListInfo;
        /// <summary>
        /// Soul ids collected from hole data in pet and hole order; the same id can appear more
        /// than once.
        /// </summary>
        private List<int> m_aSoulIdList;

        /// <summary>
        /// 主逻辑类
        /// </summary>
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }


        public UiPetWarSoulBuffViewLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 战魂buff全列表显示
        /// </summary>
        public void OpenAllBuffList()
        {
            // Closing first shuts a window already showing, so Open below loads it again with the
            // newly built data.
            if (IsShowing)
            {
                Close();
            }
            SetSoulViewListInfo();
            Open();
        }

        /// <summary>
        /// 获取当前镶嵌的战魂列表显示信息
        /// </summary>
        public List<CPetSoulSpriteBagInfo> AllSoulViewListInfo
        {
            get
            {
                if (m_aAllSoulViewListInfo == null)
                {
                    m_aAllSoulViewListInfo = new List<CPetSoulSpriteBagInfo>();
                }

                // Sorted on every read rather than when built, so callers always get
                // SoulPetListSort order; an empty list is returned as is.
                if (m_aAllSoulViewListInfo.Count > 0)
                {
                    m_aAllSoulViewListInfo.Sort(SoulPetListSort);
                }

                return m_aAllSoulViewListInfo;
            }
        }

        /// <summary>
        /// 组织战魂列表显示的数据
        /// </summary>
        private void SetSoulViewListInfo()
        {
            if (m_aSoulIdList == null)
            {
                m_aSoulIdList = new List<int>();
            }

            // Ids from any earlier call are dropped before collecting.
            m_aSoulIdList.Clear();
            #region 获取镶嵌的战魂列表
            if (MoudlePlay.PetLogic.PetWarSoulSpriteInfoList.Count > 0)
            {
                for (int i = 0; i < MoudlePlay.PetLogic.PetWarSoulSpriteInfoList.Count; i++)
                {
                    CPetWarSoulSpriteInfo tPetWarSoulInfo = MoudlePlay.PetLogic.PetWarSoulSpriteInfoList[i];
                    // Pets in battle contribute every soul that has a config entry, while other
                    // pets contribute only global souls. Example: a pet not in battle holding one
                    // type-1 and one type-2 soul adds just the type-1 id. Holes with an id of 0 or
                    // less, and ids missing from PetSoulData, are skipped in both cases.
                    if (tPetWarSoulInfo.isInBattle == true)
                    {
                        for (int j = 0; j < tPetWarSoulInfo.petSoulHoleInfo.Count; j++)
                        {
                            CPetWarSoulHoleInfo tPetWarSoulHoleInfo = tPetWarSoulInfo.petSoulHoleInfo[j];
                            if (tPetWarSoulHoleInfo.soulSpriteId > 0)
                            {
                                PetSoulData tData = null;
                                if (LiteExtra.AData<PetSoulData>.Dict.TryGetValue(tPetWarSoulHoleInfo.soulSpriteId, out tData))
                                {
                                    m_aSoulIdList.Add(tPetWarSoulHoleInfo.soulSpriteId);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < tPetWarSoulInfo.petSoulHoleInfo.Count; j++)
                        {
                            CPetWarSoulHoleInfo tPetWarSoulHoleInfo = tPetWarSoulInfo.petSoulHoleInfo[j];
                            if (tPetWarSoulHoleInfo.soulSpriteId > 0)
                            {
                                PetSoulData tData = null;
                                if (LiteExtra.AData<PetSoulData>.Dict.TryGetValue(tPetWarSoulHoleInfo.soulSpriteId, out tData))
                                {
                                    if (tData.nSoulType == 1)//全局战魂
                                    {
                                        m_aSoulIdList.Add(tPetWarSoulHoleInfo.soulSpriteId);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region 获取战魂背包里当前镶嵌的战魂信息
            if (m_aAllSoulViewListInfo == null)
            {
                m_aAllSoulViewListInfo = new List<CPetSoulSpriteBagInfo>();
            }

            m_aAllSoulViewListInfo.Clear();
            // The first bag entry not yet taken with that id and an owner (targetPetId != 0) is
            // used, so an id collected twice adds two different entries.
            if (m_aSoulIdList.Count > 0 && MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList.Count > 0)
            {
                // An id with no matching owned bag entry left adds nothing, so the result can be
                // shorter than m_aSoulIdList.
                for (int i = 0; i < m_aSoulIdList.Count; i++)
                {
                    for (int j = 0; j < MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList.Count; j++)
                    {
                        CPetSoulSpriteBagInfo tPetSoulSpriteBagInfo = MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList[j];
                        if (m_aSoulIdList[i] == tPetSoulSpriteBagInfo.soulSpriteId && tPetSoulSpriteBagInfo.targetPetId != 0 && !m_aAllSoulViewListInfo.Contains(tPetSoulSpriteBagInfo))
                        {
                            m_aAllSoulViewListInfo.Add(tPetSoulSpriteBagInfo);
                            break;
                        }
                    }
                }
            }
            #endregion
        }


        /// <summary>
        /// 战魂列表排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int SoulPetListSort(CPetSoulSpriteBagInfo x, CPetSoulSpriteBagInfo y)
        {
            // Same order as the bag window without the isTargetPet grouping: higher nSoulQuality
            // first when both templates exist, then higher soulSpriteId, with -1 putting x first.
            int value = -1;

            if (x.PetSoulTempLate != null && y.PetSoulTempLate != null)
            {
                if (x.PetSoulTempLate.nSoulQuality > y.PetSoulTempLate.nSoulQuality)
                {
                    return value;
                }
                else if (x.PetSoulTempLate.nSoulQuality < y.PetSoulTempLate.nSoulQuality)
                {
                    return -value;
                }
            }

            if (x.soulSpriteId > y.soulSpriteId)
            {
                return value;
            }
            else if (x.soulSpriteId < y.soulSpriteId)
            {
                return -value;
            }

            return 0;
        }


        public override void Open()
        {
            // Open also closes a showing window first, so a second call restarts the window.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_StrSoulBuffItem, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();


            // Emptying after base.Close leaves no entries from this opening for the next one.
            m_aSoulIdList.Clear();
            m_aAllSoulViewListInfo.Clear();
        }
    }
}
