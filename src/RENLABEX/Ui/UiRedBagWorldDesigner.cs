/*
 * Drives the result window of a red packet. Init caches the logic, the red packet and the result
 * flag, makes all three sections active, and wires the two list builders and the buttons.
 * ShowFinished replays the scale tweens, rebuilds the grabbed list and calls FinishedUi.
 * FinishedUi then keeps the grabbed section when the result is true, or the slow-hand section when
 * it is false. From the slow-hand section, LookRedBag switches to the not-grabbed section and its
 * claimer list. Both lists build one pooled row per entry of ArrPartList.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiRedBagWorldDesigner : NGUIDesignerBase
    {
      #region UI相关
        [SerializeField]
        [Header("红包名字")]
        UILabel     m_uiRedBagName;

        [SerializeField]
        [Header("玩家头像")]
        RenlabexUISprite   m_uiHeadicon;

        [SerializeField]
        [Header("玩家头像框")]
        UISprite    m_uiHeadFrameIcon;

        [SerializeField]
        [Header("玩家名字")]
        UILabel     m_uiPlayerName;

        [SerializeField]
        [Header("红包留言")]
        UILabel     m_uiLeaveMessage;
        
        [SerializeField]
        [Header("渠道红包图片")]
        UISprite    m_uiChannelIcon;

        /// <summary>
        /// The not-grabbed section. FinishedUi hides it in both branches, and only LookRedBag shows
        /// it again.
        /// </summary>
        [SerializeField]
        [Header("没抢到总挂点")]
        GameObject  m_uiNoRedBagTotal;

        [SerializeField]
        [Header("没抢到红包个数")]
        UILabel     m_uiNoRedBagNember;

        [SerializeField]
        [Header("没抢到钱币图标")]
        RenlabexUISprite   m_uiNoMoneyIcon;

        [SerializeField]
        [Header("没抢到红包总钱数")]
        UILabel     m_uiNoMoneyNember;

        /// <summary>
        /// Filled by LookRedBag through OnNoSetupCell.
        /// </summary>
        [SerializeField]
        [Header("没抢到已经领取玩家的挂点")]
        RENLABEXListControl m_uiNoRedBagTable;

        /// <summary>
        /// The grabbed section. Init makes it active, and FinishedUi leaves it active only when
        /// m_bResult is true.
        /// </summary>
        [SerializeField]
        [Header("抢到总挂点")]
        GameObject  m_uiRedBagTotal;

        [SerializeField]
        [Header("抢到红包钱数")]
        UILabel     m_uiMyRedBagNember;
        
        [SerializeField]
        [Header("抢到红包个数")]
        UILabel     m_uiRedBagNember;

        [SerializeField]
        [Header("抢到的总钱币图标")]
        RenlabexUISprite   m_uiMoneyIcon;

        [SerializeField]
        [Header("抢到红包总钱数")]
        UILabel     m_uiMoneyNember;

        /// <summary>
        /// Filled in ShowFinished through OnSetupCell.
        /// </summary>
        [SerializeField]
        [Header("抢到已经领取玩家的挂点")]
        RENLABEXListControl m_uiRedBagTable;

        /// <summary>
        /// Repositioned at the end of SetUiData, after the amount labels get new text, so the
        /// layout follows the new label widths.
        /// </summary>
        [SerializeField]
        [Header("我抢到金币对齐挂点")]
        UITable     m_uiRedBagMyGodTable;

        [SerializeField]
        [Header("抢红包特效")]
        GameObject  m_uiRedBagEffect;

        /// <summary>
        /// Shown when m_bResult is false, and hidden again by LookRedBag.
        /// </summary>
        [SerializeField]
        [Header("手慢了总挂点")]
        GameObject  m_uiHandSlowTotal;

        [SerializeField]
        [Header("查看详情按钮")]
        GameObject  m_uiLookRedBag;

        [SerializeField]
        [Header("关闭按钮")]
        GameObject  m_uiClose;

        [SerializeField]
        [Header("最上面金币挂点")]
        UISprite    m_uiUpIcon;

        /// <summary>
        /// Init hides this object.
        /// </summary>
        [SerializeField]
        [Header("发送感谢")]
        GameObject  m_uiThanksForSending;

      #endregion

        /// <summary>
        /// The next three fields are read from the logic once in Init, so later changes on the
        /// logic are not seen by this designer.
        /// </summary>
        UiRedBagWorldLogic m_uiLogic;
        CRedBag m_aRedBag;
        /// <summary>
        /// Chooses the branch in FinishedUi: true fills the grabbed section, false shows the
        /// slow-hand section.
        /// </summary>
        bool m_bResult;

        /// <summary>
        /// All three sections are made active here, and FinishedUi later hides the ones not wanted.
        /// The cell builders are assigned before ShowFinished or LookRedBag refresh the lists, so
        /// those refreshes use them. The detail button is wired only when a red packet is present,
        /// because LookRedBag reads m_aRedBag throughout.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_uiLogic = (UiRedBagWorldLogic)UiLogic;
            m_aRedBag = m_uiLogic.aRedBag;
            m_bResult = m_uiLogic.bResult;

            if (m_uiNoRedBagTotal != null)
            {
                m_uiNoRedBagTotal.SetActive(true);
            }

            if (m_uiRedBagTotal != null)
            {
                m_uiRedBagTotal.SetActive(true);
            }

            if (m_uiHandSlowTotal != null)
            {
                m_uiHandSlowTotal.SetActive(true);
            }

            if (m_uiRedBagTable != null)
            {
                m_uiRedBagTable.EventSetupObj = OnSetupCell;
            }

            if (m_uiNoRedBagTable != null)
            {
                m_uiNoRedBagTable.EventSetupObj = OnNoSetupCell;
            }

            if (m_aRedBag != null)
            {
                UIEventListener.Get(m_uiLookRedBag).onClick = LookRedBag;
            }

            if (m_uiClose != null)
            {
                UIEventListener.Get(m_uiClose).onClick = uiClose;
            }

            if (m_uiThanksForSending != null)
            {
                m_uiThanksForSending.SetActive(false);
            }
        }

        private void ThanksForSending(GameObject go)
        {
            if (m_aRedBag!=null)
            {
                int id = 0;
                RedConfigureData redData = null;
                if (AData<RedConfigureData>.Dict.TryGetValue(99100030, out redData))
                {
                    string[] sc = redData.value.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (sc != null && sc.Length > 0)
                    {
                        string s = sc[Random.Range(0, sc.Length)];
                        id = int.Parse(s);
                    }
                }
                switch (m_aRedBag.RedBagOutInfo.Type)
                {
                    case RedBagType.World:
                        m_uiLogic.MoudlePlay.SocialLogic.SendMessage(E_ChannelType.ECT_ByWorld, m_aRedBag.RedBagOutInfo.OwnerName + CTools.GetTextByStrID(id), 0, string.Empty);
                        break;
                    case RedBagType.Guild:
                        m_uiLogic.MoudlePlay.SocialLogic.SendMessage(E_ChannelType.ECT_ByGuild, m_aRedBag.RedBagOutInfo.OwnerName + CTools.GetTextByStrID(id), 0, string.Empty);
                        break;
                    case RedBagType.TEAM:
                        m_uiLogic.MoudlePlay.SocialLogic.SendMessage(E_ChannelType.ECT_ByWorld, m_aRedBag.RedBagOutInfo.OwnerName + CTools.GetTextByStrID(id), 0, string.Empty);
                        break;
                    case RedBagType.PRIVATECHAT:
                        m_uiLogic.MoudlePlay.SocialLogic.SendMessage(E_ChannelType.ECT_ByDirect, m_aRedBag.RedBagOutInfo.OwnerName + CTools.GetTextByStrID(id), 0, string.Empty);
                        break;

                    default:
                        break;
                }
                
            }
            uiClose(null);
        }

        /// <summary>
        /// Also the close button's handler. It closes the window through the logic.
        /// </summary>
        private void uiClose(GameObject go)
        {
            m_uiLogic.Close();
        }

        /// <summary>
        /// Reuses a queued cell from the not-grabbed table when one exists, and otherwise loads the
        /// list-row prefab under that table. The row is then given the logic, initialised and
        /// filled from ArrPartList[nIndex] with the packet's money icon. nIndex comes from the
        /// count set in LookRedBag, so 3 entries give indexes 0 to 2.
        /// </summary>
        private GameObject OnNoSetupCell(int nIndex)
        {
            GameObject obj = null;
            if (m_uiNoRedBagTable != null && m_uiNoRedBagTable.CellQueue.Count > 0)
            {
                obj = m_uiNoRedBagTable.CellQueue.Dequeue();
            }

            if (obj == null)
            {
                obj = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/RedBag_World_ListModel.prefab", m_uiNoRedBagTable.transform);
            }

            if (obj != null)
            {
                UiRedBagListModelPanel cell = obj.GetComponent<UiRedBagListModelPanel>();
                cell.UiLogic = m_uiLogic;
                cell.Init();
                cell.SetData(m_aRedBag.RedBagInfo.ArrPartList[nIndex], m_aRedBag.RedBagInfo.MoneyIcon);
            }
            return obj;
        }

        /// <summary>
        /// Same steps as OnNoSetupCell, but for the grabbed table. Both builders use the same
        /// prefab and the same list.
        /// </summary>
        private GameObject OnSetupCell(int nIndex)
        {
            GameObject obj = null;
            if (m_uiRedBagTable != null && m_uiRedBagTable.CellQueue.Count > 0)
            {
                obj = m_uiRedBagTable.CellQueue.Dequeue();
            }

            if (obj == null)
            {
                obj= m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/RedBag_World_ListModel.prefab", m_uiRedBagTable.transform);
            }

            if (obj != null)
            {
                UiRedBagListModelPanel cell = obj.GetComponent<UiRedBagListModelPanel>();
                cell.UiLogic = m_uiLogic;
                cell.Init();
                cell.SetData(m_aRedBag.RedBagInfo.ArrPartList[nIndex], m_aRedBag.RedBagInfo.MoneyIcon);
            }
            return obj;
        }

        /// <summary>
        /// Removes the effect that FinishedUi loads under m_uiRedBagEffect, using the same id and
        /// the same key field.
        /// </summary>
        public override void Release()
        {
            if (m_uiRedBagEffect != null)
            {
                RemoveUiEffect(91101118, m_uiRedBagEffect.transform, ref RedBagEffectKey);
            }

            base.Release();
        }

        /// <summary>
        /// Passed by ref to both LoadUiEffect in FinishedUi and RemoveUiEffect in Release, so the
        /// two calls share one flag.
        /// </summary>
        private bool RedBagEffectKey = false;

        /// <summary>
        /// Restarts every TweenScale under this window from its beginning. It then releases the
        /// grabbed table's current cells through OnReleasePanel, sets the cell count to the claimer
        /// count and refreshes, so rows are rebuilt through OnSetupCell. FinishedUi runs last.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();

            TweenScale[] tween = this.gameObject.GetComponentsInChildren<TweenScale>();
            for (int i = 0; i < tween.Length; i++)
            {
                tween[i].ResetToBeginning();
                tween[i].PlayForward();
            }

            if (m_uiRedBagTable != null)
            {
                m_uiRedBagTable.Release(OnReleasePanel);
                m_uiRedBagTable.RefreshCellCount(m_aRedBag.RedBagInfo.ArrPartList.Count, true, true);
                m_uiRedBagTable.Refresh(true);
            }

            FinishedUi();
        }

        /// <summary>
        /// Releases the row's panel component if it has one, then removes the object through the
        /// logic.
        /// </summary>
        void OnReleasePanel( GameObject aObj)
        {
            UiRedBagListModelPanel aPanel = aObj.GetComponent<UiRedBagListModelPanel>();
            if (aPanel != null)
            {
                aPanel.Release();
            }
            m_uiLogic.RemovePanel(aObj);
        }

        /// <summary>
        /// Returns before touching anything, including the channel icon, when the packet or either
        /// of its info objects is null. The effect is hidden when the logic's m_bGrabRedEnvelopes
        /// flag is set, and loaded and shown otherwise.
        /// </summary>
        private void FinishedUi()
        {
            if (m_aRedBag == null || m_aRedBag.RedBagInfo == null || m_aRedBag.RedBagOutInfo == null)
            {
                return;
            }

            if (m_uiRedBagEffect != null)
            {
                if (m_uiLogic.m_bGrabRedEnvelopes)
                {
                    m_uiRedBagEffect.SetActive(false);
                }
                else
                {
                    LoadUiEffect(91101118, m_uiRedBagEffect.transform, ref RedBagEffectKey);
                    m_uiRedBagEffect.SetActive(true);
                }
            }

            // Only the not-grabbed and slow-hand sections are hidden here, so the grabbed section
            // stays active from Init and SetUiData fills it.
            if (m_bResult)
            {
                if (m_uiNoRedBagTotal != null)
                {
                    m_uiNoRedBagTotal.SetActive(false);
                }

                if (m_uiHandSlowTotal != null)
                {
                    m_uiHandSlowTotal.SetActive(false);
                }
                SetUiData();
            }
            else
            {
                // The header is filled inline here. Unlike SetUiData and LookRedBag, this branch
                // shows RedPacketNote as it is, even for command packets.
                if (m_uiNoRedBagTotal != null)
                {
                    m_uiNoRedBagTotal.SetActive(false);
                }

                if (m_uiRedBagTotal != null)
                {
                    m_uiRedBagTotal.SetActive(false);
                }

                if (m_uiRedBagName != null)
                {
                    m_uiRedBagName.text = m_aRedBag.RedBagOutInfo.RedBagName;
                }

                if (m_uiHeadicon != null)
                {
                    RoleBase roleBase = null;
                    // The owner's career is the key into RoleBase, and the portrait is chosen by
                    // the owner's sex cast to E_Sex. A career missing from the table leaves the
                    // previous sprite.
                    if (AData<RoleBase>.Dict.TryGetValue(m_aRedBag.RedBagInfo.OwnerCareer, out roleBase))
                    {
                        SetSpriteIcon(m_uiHeadicon, roleBase.GetHeadIconBySex((E_Sex)(m_aRedBag.RedBagInfo.OwnerSex)));
                    }
                }

                if (m_uiHeadFrameIcon != null)
                {
                    // The frame is visible only for a nonzero frame id. An id missing from the
                    // table leaves the frame visible with its previous sprite.
                    CommonDesigner.SetObjectVisable(m_uiHeadFrameIcon, m_aRedBag.nHeadFrameId != 0);
                    if (m_aRedBag.nHeadFrameId != 0)
                    {
                        HeadFrameData data = null;
                        if (AData<HeadFrameData>.Dict.TryGetValue(m_aRedBag.nHeadFrameId, out data))
                        {
                            if (data != null)
                            {
                                SetIcon(m_uiHeadFrameIcon, data.headframe_chat_resource);
                            }
                        }
                    }
                }

                if (m_uiPlayerName != null)
                {
                    m_uiPlayerName.text = m_aRedBag.RedBagOutInfo.OwnerName;
                }

                if (m_uiLeaveMessage != null)
                {
                    m_uiLeaveMessage.text = m_aRedBag.RedBagOutInfo.RedPacketNote;
                }

                if (m_uiHandSlowTotal != null)
                {
                    m_uiHandSlowTotal.SetActive(true);
                }
            }
            // Shows the channel icon using param2 when the red-bag privilege data exists, and
            // hides it otherwise. This runs after both branches.
            ChannelPrivilegesData data1 = m_uiLogic.MoudlePlay.GetChannelPrivilegesData(ChannelPrivilegesType.RedBage);
            if (data1 != null)
            {
                if (m_uiChannelIcon != null)
                {
                    m_uiChannelIcon.gameObject.SetActive(true);
                    SetIcon(m_uiChannelIcon, data1.param2);
                }
            }
            else
            {
                if (m_uiChannelIcon != null)
                {
                    m_uiChannelIcon.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Fills the header and the grabbed section. My amount is the Money of the entry that
        /// GetOnePlayerInfo returns for the local player's SpriteId.
        /// </summary>
        private void SetUiData()
        {
            if (m_uiRedBagName != null)
            {
                m_uiRedBagName.text = m_aRedBag.RedBagOutInfo.RedBagName;
            }

            if (m_uiHeadicon != null)
            {
                RoleBase roleBase = null;
                if (AData<RoleBase>.Dict.TryGetValue(m_aRedBag.RedBagInfo.OwnerCareer, out roleBase))
                {
                    SetSpriteIcon(m_uiHeadicon, roleBase.GetHeadIconBySex((E_Sex)(m_aRedBag.RedBagInfo.OwnerSex)));
                }
            }

            if (m_uiHeadFrameIcon != null)
            {
                CommonDesigner.SetObjectVisable(m_uiHeadFrameIcon, m_aRedBag.nHeadFrameId != 0);
                if (m_aRedBag.nHeadFrameId != 0)
                {
                    HeadFrameData data = null;
                    if (AData<HeadFrameData>.Dict.TryGetValue(m_aRedBag.nHeadFrameId, out data))
                    {
                        if (data != null)
                        {
                            SetIcon(m_uiHeadFrameIcon, data.headframe_chat_resource);
                        }
                    }
                }
            }

            if (m_uiMyRedBagNember != null)
            {
                m_uiMyRedBagNember.text = m_aRedBag.RedBagInfo.GetOnePlayerInfo(m_uiLogic.MoudlePlay.World.Self.SpriteId).Money.ToString();
            }

            if (m_uiPlayerName != null)
            {
                m_uiPlayerName.text = m_aRedBag.RedBagOutInfo.OwnerName;
            }

            if (m_uiLeaveMessage != null)
            {
                // Command packets put the note through a text id with the note as its argument,
                // while other packets show the note as it is.
                if (m_aRedBag.RedBagOutInfo.IsCommandRedbag)
                {
                    m_uiLeaveMessage.text = CTools.GetTextByStrID(90160760, m_aRedBag.RedBagOutInfo.RedPacketNote);
                }
                else
                {                
                    m_uiLeaveMessage.text = m_aRedBag.RedBagOutInfo.RedPacketNote;
                }
            }

            if (m_uiRedBagNember != null)
            {
                // Shown as claimed over total, so 3 entries in ArrPartList with Num 10 give
                // "3/10".
                m_uiRedBagNember.text = m_aRedBag.RedBagInfo.ArrPartList.Count.ToString() + "/" + m_aRedBag.RedBagInfo.Num.ToString();
            }

            // Both money icons are set only when MoneyIcon is non-null, so a null icon keeps the
            // previous sprites.
            if (m_uiMoneyIcon != null && m_aRedBag.RedBagInfo.MoneyIcon != null)
            {
                SetSpriteIcon(m_uiMoneyIcon, m_aRedBag.RedBagInfo.MoneyIcon);
            }

            if (m_uiUpIcon != null && m_aRedBag.RedBagInfo.MoneyIcon != null)
            {
                SetSpriteIcon(m_uiUpIcon, m_aRedBag.RedBagInfo.MoneyIcon);
            }

            if (m_uiMoneyNember != null)
            {
                m_uiMoneyNember.text = m_aRedBag.RedBagInfo.Money.ToString();
            }

            if (m_uiRedBagMyGodTable != null)
            {
                m_uiRedBagMyGodTable.Reposition();
            }
        }

        /// <summary>
        /// Button handler that swaps the slow-hand section for the not-grabbed section. It rebuilds
        /// that section's list through OnNoSetupCell in the same release, count and refresh order
        /// as ShowFinished. It then fills the same header fields as SetUiData, but writes the
        /// count, icon and total into the not-grabbed labels. It sets no personal amount.
        /// </summary>
        private void LookRedBag(GameObject go)
        {
            if (m_uiHandSlowTotal != null)
            {
                m_uiHandSlowTotal.SetActive(false);
            }

            if (m_uiNoRedBagTotal != null)
            {
                m_uiNoRedBagTotal.SetActive(true);
            }

            if (m_uiNoRedBagTable != null)
            {
                m_uiNoRedBagTable.Release(OnReleasePanel);
                m_uiNoRedBagTable.RefreshCellCount(m_aRedBag.RedBagInfo.ArrPartList.Count, true, true);
                m_uiNoRedBagTable.Refresh(true);
            }

            if (m_uiRedBagName != null)
            {
                m_uiRedBagName.text = m_aRedBag.RedBagOutInfo.RedBagName;
            }

            if (m_uiHeadicon != null)
            {
                RoleBase roleBase = null;
                if (AData<RoleBase>.Dict.TryGetValue(m_aRedBag.RedBagInfo.OwnerCareer, out roleBase))
                {
                    SetSpriteIcon(m_uiHeadicon, roleBase.GetHeadIconBySex((E_Sex)(m_aRedBag.RedBagInfo.OwnerSex)));
                }
            }

            if (m_uiHeadFrameIcon != null)
            {
                CommonDesigner.SetObjectVisable(m_uiHeadFrameIcon, m_aRedBag.nHeadFrameId != 0);
                if (m_aRedBag.nHeadFrameId != 0)
                {
                    HeadFrameData data = null;
                    if (AData<HeadFrameData>.Dict.TryGetValue(m_aRedBag.nHeadFrameId, out data))
                    {
                        if (data != null)
                        {
                            SetIcon(m_uiHeadFrameIcon, data.headframe_chat_resource);
                        }
                    }
                }
            }

            if (m_uiPlayerName != null)
            {
                m_uiPlayerName.text = m_aRedBag.RedBagOutInfo.OwnerName;
            }

            if (m_uiLeaveMessage != null)
            {
                if (m_aRedBag.RedBagOutInfo.IsCommandRedbag)
                {
                    m_uiLeaveMessage.text = CTools.GetTextByStrID(90160760, m_aRedBag.RedBagOutInfo.RedPacketNote);
                }
                else
                {
                    m_uiLeaveMessage.text = m_aRedBag.RedBagOutInfo.RedPacketNote;
                }
            }

            if (m_uiNoRedBagNember != null)
            {
                m_uiNoRedBagNember.text = m_aRedBag.RedBagInfo.ArrPartList.Count.ToString() + "/" + m_aRedBag.RedBagInfo.Num.ToString();
            }

            if (m_uiNoMoneyIcon != null && m_aRedBag.RedBagInfo.MoneyIcon != null)
            {
                SetSpriteIcon(m_uiNoMoneyIcon, m_aRedBag.RedBagInfo.MoneyIcon);
            }

            if (m_uiUpIcon != null && m_aRedBag.RedBagInfo.MoneyIcon != null)
            {
                SetSpriteIcon(m_uiUpIcon, m_aRedBag.RedBagInfo.MoneyIcon);
            }

            if (m_uiNoMoneyNember != null)
            {
                m_uiNoMoneyNember.text = m_aRedBag.RedBagInfo.Money.ToString();
            }
        }
    }
}
