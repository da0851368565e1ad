/*
 * Drives the gift-giving window. On ShowFinished it picks the first gift with a positive count, or
 * the first entry if there is none, builds one UiGiftItemPanel per entry in mlogic.allTheGiftInfo,
 * marks the selection and wires the amount input. It also registers callbacks on the logic so that
 * sent and received gifts update the matching cell. The selected gift and the amount are shared by
 * the input handler, the plus and minus buttons, item clicks and the give button, and the
 * friendship label always shows the amount times the gift's value. Init must run before
 * ShowFinished because it assigns mlogic.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Game;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiGiveGiftDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("模板挂点")]
        private UITable gift_panel_pos;

        [SerializeField]
        [Header("模板挂点——UIScrollView")]
        private UIScrollView gift_panel_pos_scrollview;

        [SerializeField]
        [Header("赠送按钮_底图")]
        private RenlabexUISprite give_png;

        [SerializeField]
        [Header("增加的好友度值")]
        private UILabel add_value;

        [SerializeField]
        [Header("赠送数量的输入区")]
        private UIInput input_num;

        private UiGiveGiftLogic mlogic;
        private List<UiGiftItemPanel> allGiftList;

        private int CurGiftNum = 1;

        private UiGiveGiftLogic.GiftItemInfo CurSelectGift_info;

        public override void Init()
        {
            // mlogic is assigned before base.Init, so it is already set for everything that runs
            // from then on.
            mlogic = (UiGiveGiftLogic)UiLogic;
            base.Init();
            if (give_png != null)
            {
                // The give button's click is wired here in code, not through the editor attribute
                // used on the other handlers.
                UIEventListener.Get(give_png.gameObject).onClick = OnClickGive;
            }
        }

        public override void ShowFinished()
        {
            // Cells are built before the callbacks are registered, so a callback that fires later
            // finds allGiftList filled.
            SetTheDesigner();
            // SendGiftSuc reports a sent gift's ID and refreshTheNum a received gift's ID and
            // count; both go to the cell whose giftID matches.
            mlogic.SendGiftSuc = RefreshTheItemShow;
            mlogic.refreshTheNum = RefreshTheItemShow_get;
            base.ShowFinished();
        }

        public override void Release()
        {
            base.Release();
        }

        void SetTheDesigner()
        {
            // Selection rule: the first non-null entry with HaveNum above zero. Otherwise entry 0
            // is used even though none of it is owned, and OnClickItem then darkens and disables
            // the give button for it.
            bool _isHaveGift = false;
            for (int i = 0; i < mlogic.allTheGiftInfo.Count; i++)
            {
                if (mlogic.allTheGiftInfo[i]!=null)
                {
                    if (mlogic.allTheGiftInfo[i].HaveNum > 0)
                    {
                        CurSelectGift_info = mlogic.allTheGiftInfo[i];
                        _isHaveGift = true;
                        break;
                    }
                }
            }
            if (!_isHaveGift)
            {
                CurSelectGift_info = mlogic.allTheGiftInfo [0];
            }
            if (gift_panel_pos != null)
            {
                // SetItemData, passed here, binds a cell to allTheGiftInfo[index].
                ToolsForUI.AddPanelList(ref allGiftList, mlogic, mlogic.allTheGiftInfo.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/Friend_GiftsModel.prefab", gift_panel_pos.transform, SetItemData);
            }

            if (gift_panel_pos != null)
            {
                // Reposition lays out the new cells in the table, and ResetPosition then moves the
                // scroll view back to its start.
                gift_panel_pos.Reposition();
            }

            if (gift_panel_pos_scrollview != null)
            {
                gift_panel_pos_scrollview.ResetPosition();
            }
            // Only the cell holding the same GiftItemInfo reference as the selection gets the
            // selected frame; every other cell is cleared.
            for (int i = 0; i < allGiftList.Count;i++ )
            {
                if (allGiftList[i].m_info == CurSelectGift_info)
                {
                    allGiftList[i].SetSelect(true);
                }
                else
                {
                    allGiftList[i].SetSelect(false);
                }
            }

            SetTheCurShow();

            if (input_num != null)
            {
                // With amount 1 and a gift worth 5, the label reads the prefix plus "5".
                SetUIlabel(add_value, StringBuilderEx.Instance.Clean().Append(CTools.GetTextByStrID(90190132)).Append((CurGiftNum * CurSelectGift_info.m_data.add_value_friend).ToString()).Get());
                // The handler is removed before being added so that repeated shows do not stack
                // duplicate onChange handlers.
                EventDelegate.Remove(input_num.onChange, OnInputValueChange);
                EventDelegate.Add(input_num.onChange, OnInputValueChange);
                input_num.value = "1";
            }
        }

        /// <summary>
        /// Gives the cell the logic and the click callback. For the preselected gift it also runs
        /// OnClickItem, so the give button and the amount match that gift.
        /// </summary>
        private void SetItemData(UiGiftItemPanel apanel, int index)
        {
            apanel.UiLogic = mlogic;
            apanel.SetData(mlogic.allTheGiftInfo[index]);
            apanel.clickTheItem = OnClickItem;
            if (mlogic.allTheGiftInfo[index] == CurSelectGift_info)
            {
                OnClickItem(mlogic.allTheGiftInfo[index]);
            }

        }
        
        /// <summary>
        /// Last accepted input text; an unchanged value returns early so that writing the same text
        /// again does nothing.
        /// </summary>
        private string lastShow;
        /// <summary>
        /// 输入框的更改
        /// </summary>
        private void OnInputValueChange()
        {
           
            if (lastShow != null && lastShow == input_num.value)
            {
                return;
            }

			// TryParse assigns CurGiftNum directly, so every edit changes the amount, and a failed
			// parse sets it to 0 before it is written back and the notice is shown.
			bool _isValuec=int.TryParse(input_num.value,out CurGiftNum);

            if(_isValuec==false)
            {
               
                input_num.value = CurGiftNum.ToString();
                CGameMaster.Instance.MoudlePlay.ShowNotice(90025077, 0);

            }
            else
            {
                // Zero and negative numbers are replaced with 1, and no upper limit
                // applies to typed input.
                if (CurGiftNum <= 0)
                {
                    CurGiftNum = 1;
                    input_num.value = "1";
                }
                lastShow = input_num.value;
                // Example: typing "3" for a gift worth 5 shows the prefix plus "15".
                SetUIlabel(add_value, StringBuilderEx.Instance.Clean().Append(CTools.GetTextByStrID(90190132)).Append((CurGiftNum * CurSelectGift_info.m_data.add_value_friend).ToString()).Get());
            }
        }
        
        private void SetTheCurShow()
        {
        }

        
        /// <summary>
        /// 选中一个之后显示在主界面上
        /// </summary>
        /// <param name="_info"></param>
        void OnClickItem(UiGiveGiftLogic.GiftItemInfo _info)
        {
            // Selecting a gift resets the amount to 1. The give button is tinted white and
            // clickable when any of the gift are owned, and black with its collider off when none
            // are.
            CurSelectGift_info = _info;
            CurGiftNum = 1;
            input_num.value = CurGiftNum.ToString();

            if (give_png != null)
            {
                BoxCollider give_png_b = give_png.GetComponent<BoxCollider>();
                int _HaveNum = _info.HaveNum;
                if (_HaveNum > 0)
                {
                    give_png.color = new Color(1f,1f,1f,1f);
                    if (give_png_b != null)
                    {
                        give_png_b.enabled = true;
                    }
                }
                else
                {
                    give_png.color = new Color(0f,0f,0f,1f);
                    if (give_png_b != null)
                    {
                        give_png_b.enabled = false;
                    }
                }
            }



            
            SetUIlabel(add_value, StringBuilderEx.Instance.Clean().Append(CTools.GetTextByStrID(90190132)).Append((CurGiftNum * CurSelectGift_info.m_data.add_value_friend).ToString()).Get());
        }

		/// <summary>
		/// 送礼后刷新
		/// </summary>
		/// <param name="_giftid"></param>
        private void RefreshTheItemShow(int _giftid)
        {
            // Find returns null when no cell has that gift ID, and nothing is refreshed in that
            // case.
            if (allGiftList.Find(p=>p.m_info.giftID == _giftid) != null)
            {
                // LastSendNum is the amount from the last accepted give click and is subtracted
                // from the cell's count; it stays -1 until a give has been sent.
                allGiftList.Find(p => p.m_info.giftID == _giftid).SetTheShow(LastSendNum);
            }
        }
		
		/// <summary>
		/// 领取礼物后刷新
		/// </summary>
		/// <param name="_giftid"></param>
        private void RefreshTheItemShow_get(int _giftid,int _Num)
        {
            if (allGiftList.Find(p=>p.m_info.giftID == _giftid) != null)
            {
                // The received count is negated so that SetTheShow adds it: receiving 2 with
                // HaveNum 1 gives 3.
                allGiftList.Find(p => p.m_info.giftID == _giftid).SetTheShow(-_Num);
            }
        }

        #region designer
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }

        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (AData<SourceData>.Dict[sourceID] != null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        this.SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
            }
        }

        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData sourceData;
            if (AData<SourceData>.Dict.TryGetValue(soureID, out sourceData))
            {
                this.SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
            }
        }

        /// <summary>
        /// Plus button: raises the amount by one and caps it at 999, so 999 stays 999.
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickAdd()
        {
            CurGiftNum ++;
            if (CurGiftNum > 999)
            {
                CurGiftNum = 999;
            }

            if (input_num != null)
            {
                input_num.value = CurGiftNum.ToString();
            }
        }



        /// <summary>
        /// Minus button: lowers the amount by one but never below 1.
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickReduce()
        {
            CurGiftNum--;
            if (CurGiftNum < 1)
            {
                CurGiftNum = 1;
            }

            if (input_num != null)
            {
                input_num.value = CurGiftNum.ToString();
            }
        }
        private int LastSendNum = -1;
        /// <summary>
        /// Sends only when online and the selected gift's count covers the amount; for example,
        /// HaveNum 3 allows amounts up to 3, and anything more shows a notice. LastSendNum is
        /// stored so RefreshTheItemShow can subtract it when the send is confirmed.
        /// </summary>
        private void OnClickGive(GameObject o)
        {
            if (mlogic.IsOnline)
            {
                if (CurSelectGift_info.HaveNum > 0 && CurSelectGift_info.HaveNum >= CurGiftNum)
                {
                    mlogic.OnClickGive(CurSelectGift_info.giftID, CurGiftNum);
                    LastSendNum = CurGiftNum;
                }
                else
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90025077, 0);
                }
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90092149, 0);
            }
            
        }

        [BomberUiMethodEditor]
        private void OnClickClose()
        {
            UiLogic.Close();
        }

        #endregion
    }


}
