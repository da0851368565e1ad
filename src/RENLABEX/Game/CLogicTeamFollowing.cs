/*
 * Queues calls from teammates to transfer to them and confirms them one at a time in an item-cost
 * window, and holds the hexagram id and the map-change reset used elsewhere in the class.
 * HandleInvitationTransmit adds a new caller's role id to m_ltTransferList and opens
 * PromptConfirmWindow, which makes it nCurrentTransferId. The window's buttons then accept with a
 * transfer request (SureBtnClick), decline to the server (CancelBtnClick) or only close
 * (CancelClick).
 */
using LiteExtra;
using System.Collections.Generic;
using RENLABEX.Net;
using RENLABEX.Map;
using message;
using LiteCommon;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    public partial class CLogicTeam
    {
        /// <summary>
        /// Nonzero while a hexagram id is set; CountdownTime then keeps the team active.
        /// </summary>
        private int HexagramsID = 0;

        /// <summary>
        /// 当切换场景时，之前的2D物体会被销毁，因此之前碰到的物体要清掉
        /// </summary>
        private void ClearStateChangingMap()
        {
            // Map changes reset the stored gate sprite id to 0.
            m_nCollisionInstanceGateSpriteId = 0;
        }



        /// <summary>
        /// 获得邀请传送人数
        /// </summary>
        public int GetInvitationTransmitCount
        {
            // Number of queued transfer calls.
            get
            {
                return m_ltTransferList.Count;
            }
        }

        /// <summary>
        /// 被队长邀请传送
        /// </summary>
        /// <param name="_GameData"></param>
        private void HandleInvitationTransmit(SBeCallForTransmitToMsg233 _GameData)
        {
            // A role already queued is neither added nor prompted again.
            if (m_ltTransferList.IndexOf(_GameData.roleId) < 0)
            {
                m_ltTransferList.Add(_GameData.roleId);
                PromptConfirmWindow(_GameData.roleId);
            }
        }

        /// <summary>
        /// With spriteId 0 or less the head of the queue is shown, and an empty queue shows
        /// nothing. The chosen id becomes current and is queued if missing.
        /// </summary>
        public void PromptConfirmWindow(int spriteId = -1, bool bIsTrue = true)
        {
            if (spriteId <= 0)
            {
                if (m_ltTransferList.Count > 0)
                {
                    spriteId = m_ltTransferList[0];
                }
                else
                {
                    return;
                }
            }

            nCurrentTransferId = spriteId;


            if (m_ltTransferList.IndexOf(nCurrentTransferId) < 0)
            {
                m_ltTransferList.Add(nCurrentTransferId);
            }

            int itemDataId = 50000021;
            int needItemNum = 1;
            // Owned count includes bound items; it is shown beside the need of 1 but not checked
            // here.
            int own = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemDataId, true);

            if (AData<ItemBaseData>.Dict.ContainsKey(itemDataId))
            {
                ItemBaseData aItemData = AData<ItemBaseData>.Dict[itemDataId];
                List<UiMessageBoxWithItemLogic.ItemDisplayInfo> listItms = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();

                UiMessageBoxWithItemLogic.BtnDesc btnDescOk = new UiMessageBoxWithItemLogic.BtnDesc();
                UiMessageBoxWithItemLogic.BtnDesc btnDescBack = new UiMessageBoxWithItemLogic.BtnDesc();

                UiMessageBoxWithItemLogic.ItemDisplayInfo need = new UiMessageBoxWithItemLogic.ItemDisplayInfo();
                listItms.Add(need);
                need.aItem = aItemData;
                need.eShowType = UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn;
                need.nNeed = needItemNum;
                need.nOwn = own;
                btnDescOk.EventCallback = SureBtnClick;
                btnDescOk.strBtnText = CTools.GetTextByStrID(90090088);
                // bIsTrue picks the cancel action: true declines to the server and drops the call,
                // false only closes and keeps it queued.
                if (bIsTrue == true)
                {
                    btnDescBack.EventCallback = CancelBtnClick;
                }
                else 
                {
                    btnDescBack.EventCallback = CancelClick;
                }
                 
                btnDescBack.strBtnText = CTools.GetTextByStrID(90090079);
                string name = null;
                // Requires a current team; the caller's name comes from the member list.
                for (int i = 0; i < m_aMyTeamInfo.ltMemberList.Count; i++)
                {
                    if (m_aMyTeamInfo.ltMemberList[i].nSpriteID == spriteId)
                    {
                        name = m_aMyTeamInfo.ltMemberList[i].strRoleName;
                        break;
                    }
                }
                // A caller missing from the member list, or missing item data for 50000021, opens
                // no window, though the id stays queued and current.
                if (name == null) return;
                string content = string.Format(CTools.GetTextByStrID(90090086), name);
                m_iMoudlePlay.ShowMessageWithItems_String(CTools.GetTextByStrID(90090085), content, null, listItms.ToArray(), btnDescBack, btnDescOk, BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI, false);
            }
        }

        private void SureBtnClick()
        {
            // Accepting removes the current id and moves current to the next queued call, or -1
            // when none remain.
            int nIndex = m_ltTransferList.IndexOf(nCurrentTransferId);
            if (nIndex < 0)
            {
                return;
            }
            int nId = m_ltTransferList[nIndex];
            m_ltTransferList.Remove(nId);
            m_iMoudlePlay.MessageBoxWithItemLogic.Close();
            if (m_ltTransferList.Count > 0)
            {
                nCurrentTransferId = m_ltTransferList[0];
            }
            else
            {
                nCurrentTransferId = -1;
            }

            // An id of 0 is dropped from the queue without a request.
            if (nId != 0)
            {
                CSprite aSprite = m_iMoudlePlay.World.GetSprite(nId);

                // The test runs once while the world holds any sprite. When the sprite is in the
                // list, it either shows the too-close notice and returns or sends a request; when
                // it is not, a request is sent.
                if (m_iMoudlePlay.World.SpriteList.Count > 0)
                {
                    if (m_iMoudlePlay.World.SpriteList.Contains(aSprite))
                    {
                        // The too-close limit is 10 units from the self sprite.
                        if (Vector3.Distance(m_iMoudlePlay.World.Self.Position, aSprite.Position) < 10)
                        {
                            m_iMoudlePlay.ShowNotice(90091058, 0);
                            return;
                        }
                        CTransmitToAnotherOneMsg231 msg = new CTransmitToAnotherOneMsg231();

                        msg.roleId = nId;
                        msg.type = 1;
                        ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
                    }
                    else 
                    {
                        CTransmitToAnotherOneMsg231 msg = new CTransmitToAnotherOneMsg231();

                        msg.roleId = nId;
                        msg.type = 1;
                        ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
                    }
                }
                
            }
        }

        /// <summary>
        /// Declining sends type 0 for the current call and takes it off the queue.
        /// </summary>
        private void CancelBtnClick()
        {
            int nIndex = m_ltTransferList.IndexOf(nCurrentTransferId);
            if (nIndex < 0)
            {
                return;
            }
            int nId = m_ltTransferList[nIndex];
            m_ltTransferList.Remove(nId);

            CTransmitToAnotherOneMsg231 msg = new CTransmitToAnotherOneMsg231();

            msg.roleId = nId;
            msg.type = 0;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);

            m_iMoudlePlay.MessageBoxWithItemLogic.Close();
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void CancelClick()
        {
            // Closes only; the call stays queued and current.
            m_iMoudlePlay.MessageBoxWithItemLogic.Close();
        }
    }
}
