/*
 * Runs the main-screen voice widget. It names the current voice room from a fixed World/Team/Union
 * table, shows the union room's player count, and offers a popup that lists the other rooms and
 * switches to the chosen one. The first time an account above role level 23 is seen in the Team
 * room, a guide object is shown, and Update hides it on a touch after MinimumDisplayTime. Init
 * must run before ShowFinished, because the table's names are filled in Init and matched by text
 * in OnSelectRoomType.
 */
#region using

using System;
using System.Collections.Generic;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using UnityEngine;

#endregion

namespace RENLABEX.Ui
{
    public class UiMainLeftVoicePanel : UiVoicePanelBase
    {
        public int MinimumDisplayTime = 1500; // ms
        /// <summary>
        /// Local-setting key formatted with the account id, so the first-join guide is tracked per
        /// account.
        /// </summary>
        public const string STR_FIRST_JOIN_VOICEROOM = "first_join_voiceroom_{0}";
        /// <summary>
        /// Tick when the guide was shown; 0 means it has not been shown in this instance, so Update
        /// does nothing.
        /// </summary>
        private int m_nTick;
        private List<string> roomNameList;

        /// <summary>
        /// 语音房间类型
        /// </summary>
        private class RoomType
        {
            public CLogicSocial.E_RoomType eRoomType;
            public string strRoomName;
        }

        /// <summary>
        /// Init fills names by index 0, 1, 2, so this order must match it. Selection matches names
        /// as strings, so if two names were equal the earlier entry would win.
        /// </summary>
        private RoomType[] voiceTypeNames = new[]
        {
            new RoomType {eRoomType = CLogicSocial.E_RoomType.E_RoomType_World},
            new RoomType {eRoomType = CLogicSocial.E_RoomType.Team},
            new RoomType {eRoomType = CLogicSocial.E_RoomType.Union}
        };

        public UILabel currUnionVoiceNumber; //当前语音房间人员数
        public UILabel currVoiceName; //房间名称
        public GameObject openVoiceRoomListBtn; //打开房间按钮
        public RENLABEXPopupList selectRoomTypePopupList;
        public GameObject guideObj;

        public override void Init()
        {
            base.Init();
            voiceTypeNames[0].strRoomName = CTools.GetTextByStrID(90098986);
            voiceTypeNames[1].strRoomName = CTools.GetTextByStrID(90098987);
            voiceTypeNames[2].strRoomName = CTools.GetTextByStrID(90098988);
        }

        /// <summary>
        /// The count label is visible only while in the union voice room. A missing union or a
        /// count of 0 shows an empty string rather than "0".
        /// </summary>
        private void RefreshCurrUnionVoiceNumber()
        {
            if (currUnionVoiceNumber != null)
            {
                if (CGameMaster.Instance.MoudlePlay.SocialLogic.CheckInUnionVoice())
                {
                    currUnionVoiceNumber.gameObject.SetActive(true);
                    var unionInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo;
                    if (unionInfo != null && unionInfo.CurrVoiceRoomPlayerNum > 0)
                    {
                        currUnionVoiceNumber.text = unionInfo.CurrVoiceRoomPlayerNum.ToString();
                    }
                    else
                    {
                        currUnionVoiceNumber.text = string.Empty;
                    }
                }
                else
                {
                    currUnionVoiceNumber.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shows the name of the table entry for the current room; a room type not in the table
        /// leaves the label unchanged. The player count is refreshed in every case.
        /// </summary>
        private void OnChangeVoiceRoom()
        {
            for (int i = 0; i < voiceTypeNames.Length; i++)
            {
                CLogicSocial.E_RoomType roomType = CGameMaster.Instance.MoudlePlay.SocialLogic.GetCurrRoomType();
                if (roomType == voiceTypeNames[i].eRoomType)
                {
                    if (currVoiceName != null)
                    {
                        currVoiceName.text = voiceTypeNames[i].strRoomName;
                    }

                    if (CGameMaster.Instance.MoudlePlay.RoleInfo != null &&
                        roomType == CLogicSocial.E_RoomType.Team &&
                        (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel > 23))
                    {
                        string strCacheKey = string.Format(STR_FIRST_JOIN_VOICEROOM,
                            CGameMaster.Instance.Account.aLoginInfo.accId);
                        // -1 is the default for a missing key. The key is then set to 1, so the
                        // guide appears at most once per account on this device.
                        int nFirstIn = LocalSettingHelper.GetInt(strCacheKey, -1);
                        if (nFirstIn == -1)
                        {
                            LocalSettingHelper.SetInt(strCacheKey, 1);
                            if (guideObj != null)
                            {
                                guideObj.SetActive(true);
                            }
                            m_nTick = CTools.TickCount();
                        }
                    }

                    break;
                }
            }
            RefreshCurrUnionVoiceNumber();
        }

        /// <summary>
        /// The guide closes only on a frame with at least one touch once more than
        /// MinimumDisplayTime has passed since it was shown. m_nTick is not reset, so later touches
        /// keep calling SetActive(false).
        /// </summary>
        private void Update()
        {
            if (Input.touchCount > 0 && m_nTick != 0)
            {
                int nInterval = CTools.TickCount() - m_nTick;
                if (nInterval > MinimumDisplayTime && guideObj != null)
                {
                    guideObj.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Hides any leftover guide and adds the player-count and room-change handlers; each call
        /// needs a matching Release.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();

            if (guideObj != null)
            {
                guideObj.SetActive(false);
            }

            CGameMaster.Instance.MoudlePlay.LogicUnion.OnChangeVoicePlayerNumEvt +=
                RefreshCurrUnionVoiceNumber;

            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeVoiceRoom += OnChangeVoiceRoom;

            if (openVoiceRoomListBtn != null)
            {
                UIEventListener.Get(openVoiceRoomListBtn).onClick = OnCLickOpenVoiceList;
            }
            
            // Passing null builds the popup entries without opening the popup.
            OnCLickOpenVoiceList(null);

            // Syncs the room label and player count immediately instead of waiting for the first
            // room-change event.
            OnChangeVoiceRoom();

        }

        /// <summary>
        /// Rebuilds the popup from scratch on every call, leaving out the current room. For
        /// example, in the Team room it lists the World and Union names. The popup opens only when
        /// the call comes from a real click.
        /// </summary>
        private void OnCLickOpenVoiceList(GameObject go)
        {
            if (selectRoomTypePopupList == null)
            {//获取语音房间列表组件失败 可能已经释放了
                return;
            }
            selectRoomTypePopupList.Clear();
            roomNameList = new List<string>();
            CLogicSocial.E_RoomType roomType = CGameMaster.Instance.MoudlePlay.SocialLogic.GetCurrRoomType();
            for (int i = 0; i < voiceTypeNames.Length; i++)
            {
                //用于显示列表时过滤掉本房间
                if (voiceTypeNames[i].eRoomType != roomType)
                {
                    roomNameList.Add(voiceTypeNames[i].strRoomName);
                }
            }
            selectRoomTypePopupList.InitPopupList(roomNameList, null);

            selectRoomTypePopupList.EventCallBack = OnSelectRoomType;
            if (go != null)
            {
                selectRoomTypePopupList.ShowPopupList();
            }
        }

        /// <summary>
        /// Maps the chosen text back to a room type: Team and Union join those rooms, while World
        /// leaves the current room and shows notice 90099422. The popup is hidden even when nothing
        /// matched.
        /// </summary>
        private void OnSelectRoomType()
        {
            if (selectRoomTypePopupList == null)
            {
                return;
            }

            for (int i = 0; i < voiceTypeNames.Length; i++)
            {
                if (selectRoomTypePopupList.value.Equals(voiceTypeNames[i].strRoomName))
                {
                    if (voiceTypeNames[i].eRoomType == CLogicSocial.E_RoomType.Team)
                    {
                        CGameMaster.Instance.MoudlePlay.SocialLogic.JoinCurrTeamRoom();
                    }
                    else if (voiceTypeNames[i].eRoomType == CLogicSocial.E_RoomType.Union)
                    {
                        CGameMaster.Instance.MoudlePlay.SocialLogic.JoinCurrUnionRoom();
                    }
                    else if (voiceTypeNames[i].eRoomType == CLogicSocial.E_RoomType.E_RoomType_World)
                    {
                        CGameMaster.Instance.MoudlePlay.SocialLogic.LeaveRoom();
                        CGameMaster.Instance.MoudlePlay.ShowNotice(90099422, 0);
                    }
                    else
                    {
                        BLog.E(this, "选择了一个未知的类型" + voiceTypeNames[i].eRoomType);
                    }
                    break;
                }
            }
            selectRoomTypePopupList.HidePopupList();
        }

        /// <summary>
        /// Removes the handlers added in ShowFinished with null checks, clears the click callback
        /// and empties the popup before the base release.
        /// </summary>
        public override void Release()
        {
            if (CGameMaster.Instance.MoudlePlay != null)
            {
                if (CGameMaster.Instance.MoudlePlay.SocialLogic != null)
                {
                    CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeVoiceRoom -= OnChangeVoiceRoom;
                }

                if (CGameMaster.Instance.MoudlePlay.LogicUnion != null)
                {
                    CGameMaster.Instance.MoudlePlay.LogicUnion.OnChangeVoicePlayerNumEvt -=
                        RefreshCurrUnionVoiceNumber;
                }
            }

            if (openVoiceRoomListBtn != null)
            {
                UIEventListener.Get(openVoiceRoomListBtn).onClick = null;
            }
            if (selectRoomTypePopupList != null)
            {
                selectRoomTypePopupList.Clear();
            }
            
            base.Release();
        }
    }
}
