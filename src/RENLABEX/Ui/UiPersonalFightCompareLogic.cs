/*
 * Backs the window that compares another player's combat power with the player's own, split by the
 * fight types listed in GameConfigData. Open takes the place of the personal-info window and takes
 * a snapshot of the other player's info from SocialLogic. GetRoleFightList then builds one row per
 * configured type from that snapshot, and the view reads the player's own values through
 * GetSelfFightByType and GetSelfFightTypeValue. The row list is shared state:
 * GetSelfFightTypeValue subtracts only types present in it, so it expects GetRoleFightList to have
 * run first. Close drops the rows and the snapshot and reopens the personal-info window for the
 * same player.
 */
using UnityEngine;
using System.Collections.Generic;
using message;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiPersonalFightCompareLogic : BomberUiLogicBase
    {
        private const string const_StrPersonalFightComparePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/ui_PlayerInfo_CompareWindow.prefab";

        public const string const_StrPersonalFightItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/PlayerInfoCompareWindow_ListModel.prefab";

        /// <summary>
        /// Snapshot of the compared player, taken in Open and cleared at the end of Close.
        /// </summary>
        private OtherPlayerBasicInfo m_aOtherPlayerBasicInfo;
        private CMoudlePlay m_iMoudlePlay;

        public OtherPlayerBasicInfo aOtherPlayerBasicInfo
        {
            get
            {
                return m_aOtherPlayerBasicInfo;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiPersonalFightCompareLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            // Closing first runs Close, which may reopen the personal-info window; the check below
            // then closes that window again before this one is shown.
            if (IsShowing)
            {
                Close();
            }

            if (m_iMoudlePlay.PersonalInfoLogic.IsShowing)
            {
                m_iMoudlePlay.PersonalInfoLogic.Close();
            }

            // Read through CGameMaster.Instance rather than through m_iMoudlePlay.
            m_aOtherPlayerBasicInfo = CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo;

            AddNeedResources(const_StrPersonalFightComparePath, TUiResourceType.EUi, false);

            //选项板ui资源
            AddNeedResources(const_StrPersonalFightItemPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        /// <summary>
        /// Comparison rows, replaced on every GetRoleFightList call and cleared in Close.
        /// </summary>
        private List<CRoleFightInfo> m_ltRoleFightInfo;

        /// <summary>
        /// Returns null when the snapshot or its fight list is missing, and an empty list when the
        /// config list is null. Each call discards the previous rows, so a list returned earlier no
        /// longer reflects later updates.
        /// </summary>
        public List<CRoleFightInfo> GetRoleFightList()
        {
            if (m_aOtherPlayerBasicInfo != null && m_aOtherPlayerBasicInfo.ltOtherFightInfo != null)
            {
                if (m_ltRoleFightInfo != null)
                {
                    m_ltRoleFightInfo.Clear();
                    m_ltRoleFightInfo = null;
                }

                m_ltRoleFightInfo = new List<CRoleFightInfo>();

                List<FightCompareType> tpType = GameConfigData.Get().ltFightCompareType;
                if (tpType != null)
                {
                    for (int i = 0; i < tpType.Count; i++)
                    {
                        // Rows start at 0 in config order; a type the other player's list lacks
                        // stays 0.
                        m_ltRoleFightInfo.Add(new CRoleFightInfo(tpType[i].m_eGSType,0));
                    }

                    if (m_ltRoleFightInfo != null)
                    {
                        for (int i = 0; i < m_ltRoleFightInfo.Count; i++)
                        {
                            CRoleFightInfo _tpInfo = IsExistFightType(m_ltRoleFightInfo[i].eGsType);
                            if (_tpInfo != null)
                            {
                                m_ltRoleFightInfo[i].nFightValue = _tpInfo.nFightValue;
                            }

                            // The OtherType row is overwritten with the remainder of the total
                            // power, whatever value was copied into it.
                            if (m_ltRoleFightInfo[i].eGsType == CRoleInfo.EGSType.OtherType)
                            {
                                m_ltRoleFightInfo[i].nFightValue = GetOtherFightTypeValue();
                            }
                        }
                    }

                }

                if(m_ltRoleFightInfo != null)
                    return m_ltRoleFightInfo;
            }

            return null;
        }

        //得到其他类型战斗力值
        private int GetOtherFightTypeValue()
        {
            if (m_ltRoleFightInfo != null)
            {
                if (m_aOtherPlayerBasicInfo != null)
                {
                    int _nValue = m_aOtherPlayerBasicInfo.GsValue;
                    // The sum uses whatever the rows hold at call time; during GetRoleFightList,
                    // rows after the OtherType one are still 0 at that moment.
                    for (int i = 0; i < m_ltRoleFightInfo.Count; i++)
                    {
                        if (m_ltRoleFightInfo[i].eGsType != CRoleInfo.EGSType.OtherType)
                        {
                            _nValue -= m_ltRoleFightInfo[i].nFightValue;
                        }
                    }
                    return _nValue;
                }
            }
            return 0;
        }

        /// <summary>
        /// 得到自己的其他类型的战斗力
        /// </summary>
        public int GetSelfFightTypeValue()
        {
            int _nValue = m_iMoudlePlay.RoleInfo.GsValue;
            List<CRoleFightInfo> _ltFightInfo = m_iMoudlePlay.RoleInfo.ltRoleFightInfo;
            if (_ltFightInfo != null)
            {
                for (int i = 0; i < _ltFightInfo.Count; i++)
                {
                    if (_ltFightInfo[i].eGsType != CRoleInfo.EGSType.OtherType)
                    {
                        if (IsSelfExistFightType(_ltFightInfo[i].eGsType))
                        {
                            _nValue -= _ltFightInfo[i].nFightValue;
                        }
                    }
                }
                return _nValue;
            }
            return 0;
        }

        /// <summary>
        /// Linear search of the comparison rows; false when they have not been built.
        /// </summary>
        private bool IsSelfExistFightType(CRoleInfo.EGSType eGsType)
        {
            if (m_ltRoleFightInfo != null)
            {
                for (int i = 0; i < m_ltRoleFightInfo.Count; i++)
                {
                    if (m_ltRoleFightInfo[i].eGsType == eGsType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Text of the first config entry with this type; null when none matches or the config list
        /// is null.
        /// </summary>
        public string GetFightNameByGsType(CRoleInfo.EGSType eType)
        {
            List<FightCompareType> tpType = GameConfigData.Get().ltFightCompareType;
            if (tpType != null)
            {
                for (int i = 0; i < tpType.Count; i++)
                {
                    if (tpType[i].m_eGSType == eType)
                    {
                        return CTools.GetTextByStrID(tpType[i].nTxtId);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据当前类型得到战斗力
        /// </summary>
        public int GetSelfFightByType(CRoleInfo.EGSType eType)
        {
            List<CRoleFightInfo> tpValue = m_iMoudlePlay.RoleInfo.ltRoleFightInfo;
            if (tpValue != null)
            {
                for (int i = 0; i < tpValue.Count; i++)
                {
                    if (tpValue[i].eGsType == eType)
                    {
                        return tpValue[i].nFightValue;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Orders rows ascending by their EGSType value; a null on either side counts as equal.
        /// </summary>
        private int RoleFightListSort(CRoleFightInfo x, CRoleFightInfo y)
        {
            int nLeft = 1;

            if (x != null && y != null)
            {
                if (x.eGsType > y.eGsType)
                    return nLeft;
                else if (x.eGsType < y.eGsType)
                    return -nLeft;
                else
                    return 0;
            }
            return 0;
        }

        /// <summary>
        /// Returns the other player's own entry object, the first one with that type, or null; the
        /// caller copies only its nFightValue.
        /// </summary>
        private CRoleFightInfo IsExistFightType(CRoleInfo.EGSType eGsType)
        {
            if (m_aOtherPlayerBasicInfo != null)
            {
                if (m_aOtherPlayerBasicInfo.ltOtherFightInfo != null)
                {
                    for (int i = 0; i < m_aOtherPlayerBasicInfo.ltOtherFightInfo.Count; i++)
                    {
                        if (m_aOtherPlayerBasicInfo.ltOtherFightInfo[i].eGsType == eGsType)
                        {
                            return m_aOtherPlayerBasicInfo.ltOtherFightInfo[i];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 关闭的时候
        /// </summary>
        public override void Close()
        {
            base.Close();

            if (m_ltRoleFightInfo != null)
            {
                m_ltRoleFightInfo.Clear();
                m_ltRoleFightInfo = null;
            }

            if (m_iMoudlePlay != null)
            {
                if (m_aOtherPlayerBasicInfo != null && !m_iMoudlePlay.PersonalInfoLogic.IsShowing)
                {
                    m_iMoudlePlay.PersonalInfoLogic.Open(true, m_aOtherPlayerBasicInfo.spriteId);
                }
            }

            m_aOtherPlayerBasicInfo = null;
        }

    }
}
