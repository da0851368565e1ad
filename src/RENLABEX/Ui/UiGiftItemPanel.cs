/*
 * One selectable cell in a gift list. SetData binds a UiGiveGiftLogic.GiftItemInfo and looks up
 * its item definition to show the icon, quality frame, quality-coloured name and friendship value.
 * It shows the owned count by greying the icon, showing an add icon when none are owned and hiding
 * the count label at zero. SetSelect draws the selection frame from the stored item's quality, so
 * it needs a successful SetData first. SetTheShow changes the owned count by a delta and then
 * raises clickTheItem, the callback through which the owning list hears of clicks. The add icon
 * opens an item tips window.
 */
using System;

using RENLABEX.Data;
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiGiftItemPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Header("礼物图片")]
        private RenlabexUISprite giftIcon;

        [SerializeField]
        [Header("加号")]
        private GameObject add_icon;
        
        [SerializeField]
        [Header("礼物名字")]
        private UILabel gift_name;
        
        [SerializeField]
        [Header("增加的好友度值")]
        private UILabel add_value_friend;
        
        [SerializeField]
        [Header("当前个数")]
        private UILabel gift_cont;
        
        [SerializeField]
        [Header("选中开关")]
        private UIToggle gift_toggle;

        [SerializeField]
        [Header("礼物品质")]
        private UISprite gift_QuiltyIcon;

        [SerializeField]
        [Header("选中底图框")]
        private UISprite gift_QuiltyIcon_select;



        /// <summary>
        /// Shared by reference with the owner, which compares it against its selection; SetTheShow
        /// changes HaveNum on this same object, so any holder of it sees the new count.
        /// </summary>
        public UiGiveGiftLogic.GiftItemInfo m_info;

        /// <summary>
        /// Set only when SetData finds the item in the table; SetSelect and the tips window read
        /// it.
        /// </summary>
        private ItemBaseData m_data_self;

        /// <summary>
        /// Set by the owner and raised with m_info on item clicks, on add-icon clicks and at the
        /// end of every SetTheShow that has info bound.
        /// </summary>
        public Action<UiGiveGiftLogic.GiftItemInfo> clickTheItem;

        public Action clickTheAddIcon;

        private UiItemTipsLogic m_aItemTipsLogic;
        
        public void SetData(UiGiveGiftLogic.GiftItemInfo _info)
        {
            m_info = _info;

            ItemBaseData _itemData;
            // With no table entry, icon, name and value keep their previous content, but the
            // count-driven state below is still applied.
            if (AData<ItemBaseData>.Dict.TryGetValue(_info.m_data.item_id, out _itemData))
            {
                m_data_self = _itemData;
               

                // The quality frame is set only together with the icon, so an item without an icon
                // path keeps whatever quality frame was shown before.
                if (_itemData.icon != null)
                {
                    if (_itemData.icon.SourcePath != null)
                    {
                        SetUISprite(giftIcon, _itemData.icon.SourcePath);
                        SetQualityIcon(gift_QuiltyIcon, _itemData.quality);
                    }
                        
                }

                    string _itemNameText =TxtData.GetItemNameFormatedByQuality(_itemData.quality, _itemData.name);
                    SetUIlabel(gift_name, _itemNameText);
                // Shows a localised prefix followed by this gift's friendship value, for example
                // the prefix then "5" when add_value_friend is 5.
                SetUIlabel(add_value_friend, StringBuilderEx.Instance.Clean().Append(CTools.GetTextByStrID(90190132)).Append(_info.m_data.add_value_friend.ToString()).Get());

            }

            if (giftIcon != null)
            {
                giftIcon.gray = (_info.HaveNum <= 0);
            }

            if (add_icon != null)
            {
                add_icon.SetActive(_info.HaveNum <= 0);
            }
            
            // A count of 3 shows "3"; a count of zero or less hides the label instead of showing
            // 0.
            if (_info.HaveNum > 0)
            {
                if (gift_cont != null)
                {
                    gift_cont.FastSetActive(true);
                }
                SetUIlabel(gift_cont, _info.HaveNum.ToString());
            }
            else
            {
                if (gift_cont != null)
                {
                    gift_cont.FastSetActive(false);
                }
            }
        }


        /// <summary>
        /// Selecting draws the frame for the item's own quality, and deselecting passes
        /// Int32.MaxValue in place of a quality to SetQualityBgIcon.
        /// </summary>
        public void SetSelect(bool isSelect)
        {
            if (gift_toggle != null)
            {
                gift_toggle.Set(isSelect);
            }
            if (isSelect)
            {
                SetQualityBgIcon(gift_QuiltyIcon_select, m_data_self.quality);
            }
            else
            {
                SetQualityBgIcon(gift_QuiltyIcon_select, Int32.MaxValue);
            }
        }

        /// <summary>
        /// A positive _num subtracts (gifts sent) and a negative one adds (gifts received). The
        /// display uses HaveNum minus _num before HaveNum itself is updated. Example: with HaveNum
        /// 4, a _num of 3 shows "1" and leaves HaveNum at 1; a _num of 6 hides the label, shows the
        /// add icon and clamps HaveNum to 0.
        /// </summary>
        public void SetTheShow(int _num)
        {
            // With no info bound there is nothing to adjust, and no click is raised either.
            if (m_info == null)
            {
                return;
            }
            if (add_icon != null)
            {
                add_icon.SetActive(m_info.HaveNum-_num<=0);
            }
            if (giftIcon != null)
            {
                giftIcon.gray = (m_info.HaveNum <= 0);
            }
            if (m_info.HaveNum-_num > 0)
            {
                if (gift_cont != null)
                {
                    gift_cont.FastSetActive(true);
                }
                SetUIlabel(gift_cont, (m_info.HaveNum-_num).ToString());
            }
            else
            {
                if (gift_cont != null)
                {
                    gift_cont.FastSetActive(false);
                }
            }
            m_info.HaveNum -= _num;
            if (m_info.HaveNum < 0)
            {
                m_info.HaveNum = 0;
            }
            if (giftIcon != null)
            {
                giftIcon.gray = (m_info.HaveNum <= 0);
            }
            // Raising the click makes the owner re-select this gift, which resets the amount to 1
            // and re-evaluates the give button for the new count.
            OnClickTheItem();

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

        /// <summary>
        /// Path overload used by SetData; skips a null sprite or a null path.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite != null)
            {
                if (sourcePath != null)
                {
                    this.SetIcon(m_sprite, sourcePath);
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

        [BomberUiMethodEditor]
        private void OnClickTheItem()
        {
            if (clickTheItem != null)
            {
                clickTheItem(m_info);
            }
        }

        [BomberUiMethodEditor]
        private void OnClickTheAddIcon()
        {
            OnClickTheItem();
            if (gift_toggle != null)
            {
                gift_toggle.value = true;
            }


            // The tips logic is created on the first click and reused after that.
            if (m_aItemTipsLogic ==null)
            {
                m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
            }
            m_aItemTipsLogic.OpenWithItemData(m_data_self, UiLogic);
        }


        #endregion
    }
}
