/*
 * Shows the address book's friend list, narrowed either by a relationship tier picked in a popup
 * or by a name typed into a search box. Init fills the popup with a leading entry that stands for
 * all tiers, followed by every configured tier, and hooks up the search button. Setup keeps the
 * full list and the update callback, refreshes the friend count, and hands a tier-filtered list to
 * the base class. Picking a tier stores its name, returns to page 1 and reruns Setup on the kept
 * full list. A search filters that same full list by name and calls the base Setup directly.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;

    public class UiAddressBookFriendPanel : UiAddressBookPanelBase
    {
        public UILabel m_uiLabelFriendNum;

        public UIInput m_uiInputSearch;

        public UIButton m_uiButtonSearch;

        public LiteExtra.RENLABEXPopupList m_renlabexPopupListRelationship;

        /// <summary>
        ///     好友资料更新回调。
        /// </summary>
        private UiAddressBookPanelBase.DelegateUpdateFriendInfo m_eventUpdateFriendInfo;

        /// <summary>
        ///     初始好友数据列表。
        /// </summary>
        private System.Collections.Generic.List<RENLABEX.Game.FriendInfo> m_lsFriendInfo
                  = new System.Collections.Generic.List<RENLABEX.Game.FriendInfo>();

        /// <summary>
        ///     游戏配置-关系列表。
        /// </summary>
        private System.Collections.Generic.List<RENLABEX.Data.Relationship> m_lsRelations
                  = new System.Collections.Generic.List<RENLABEX.Data.Relationship>();

        /// <summary>
        ///     全部关系。
        /// </summary>
        private string m_strAllRelationship = string.Empty;

        /// <summary>
        ///     当前选择关系。
        /// </summary>
        private string m_strCurrentRelationshipName = string.Empty;

        /// <summary>
        /// Must run before Setup, because it sets the text that FiltrateFriendInfoList treats as
        /// "no filter". It also builds m_lsRelations so that popup index i matches
        /// m_lsRelations[i].
        /// </summary>
        public override void Init()
        {
            base.Init();

            // This localized text is both the popup's first entry and the sentinel that
            // FiltrateFriendInfoList compares the selected name against.
            this.m_strAllRelationship = CTools.GetTextByStrID(90090405);

            if (this.m_uiInputSearch != null)
            {
                // Search input is capped at 6 characters, and its label is kept to one line.
                this.m_uiInputSearch.characterLimit = 6;
                if (this.m_uiInputSearch.label != null)
                {
                    this.m_uiInputSearch.label.maxLineCount = 1;
                }
            }

            if (this.m_uiButtonSearch != null)
            {
                // Release removes this same handler, so Init and Release must be called as a pair.
                UIEventListener.Get(this.m_uiButtonSearch.gameObject).onClick += this.OnClickSearch;
            }

            if (this.m_renlabexPopupListRelationship != null)
            {
                this.m_renlabexPopupListRelationship.Clear();

                // Synthetic entry with only a name set; placed at index 0 so the popup's first
                // item means all tiers.
                Data.Relationship defaultRelationship = new Data.Relationship();
                defaultRelationship.strName = this.m_strAllRelationship;

                this.m_lsRelations.Clear();
                this.m_lsRelations.Add(defaultRelationship);
                // Configured tiers follow in config order, so three configured tiers give four
                // popup items.
                for (int i = 0; i < Data.GameConfigData.Get().aRelationshipGroup.arrRelationShip.Length; i++)
                {
                    this.m_lsRelations.Add(Data.GameConfigData.Get().aRelationshipGroup.arrRelationShip[i]);
                }

                for (int i = 0; i < this.m_lsRelations.Count; i++)
                {
                    this.m_renlabexPopupListRelationship.AddItem(this.m_lsRelations[i].strName, null);
                }

                // The callback is attached before the index is set to the all-tiers entry.
                this.m_renlabexPopupListRelationship.EventCallBack = this.OnRelationshipFiltrate;
                this.m_renlabexPopupListRelationship.index = 0; // 默认选择全部。
            }
        }

        /// <summary>
        /// Drops the stored callback so that later popup or search events cannot reach it after
        /// release.
        /// </summary>
        public override void Release()
        {
            this.m_eventUpdateFriendInfo = null;
            if (this.m_uiButtonSearch != null)
            {
                UIEventListener.Get(this.m_uiButtonSearch.gameObject).onClick -= this.OnClickSearch;
            }

            base.Release();
        }

        /// <summary>
        /// Called by the owner and also re-entered by OnRelationshipFiltrate with the kept full
        /// list.
        /// </summary>
        public override void Setup(
            System.Collections.Generic.List<RENLABEX.Game.FriendInfo> lsFriendInfo,
            UiAddressBookPanelBase.DelegateUpdateFriendInfo eventUpdateFriendInfo)
        {
            this.m_lsFriendInfo = lsFriendInfo;
            this.m_eventUpdateFriendInfo = eventUpdateFriendInfo;

            if (this.m_uiLabelFriendNum != null)
            {
                // Shows the current count over the maximum taken from the social logic, e.g. 12
                // friends with room for 50 gives 12/50. The count comes from the logic, not from
                // lsFriendInfo, so filtering never changes it.
                this.m_uiLabelFriendNum.text = this.m_aUiLogic.LogicSocial.FriendListCount + "/"
                                               + this.m_aUiLogic.LogicSocial.MaxFriendListCount;
            }

            // 把列表进行筛选之后再发送。
            base.Setup(this.FiltrateFriendInfoList(), eventUpdateFriendInfo);
        }

        /// <summary>
        /// Searches m_lsFriendInfo as last passed to Setup, not the tier-filtered list. The result
        /// goes straight to the base Setup, so the count label and the tier filter are not touched.
        /// </summary>
        private void OnClickSearch(GameObject go)
        {
            if (this.m_uiInputSearch != null)
            {
                // An empty box, or one still holding its placeholder text, counts as no input and
                // only shows a notice.
                if (string.IsNullOrEmpty(this.m_uiInputSearch.value)
                    || this.m_uiInputSearch.value.CompareTo(this.m_uiInputSearch.defaultText) == 0)
                {
                    this.m_aUiLogic.ModulePlay.ShowNotice(90090438);
                    return;
                }

                if (this.m_eventUpdateFriendInfo != null)
                {
                    string name = this.m_uiInputSearch.value;
                    System.Collections.Generic.List<RENLABEX.Game.FriendInfo> lsFriendInfo
                        = new System.Collections.Generic.List<RENLABEX.Game.FriendInfo>();
                    for (int i = 0; i < this.m_lsFriendInfo.Count; i++)
                    {
                        // string.Contains is an ordinal, case-sensitive substring test: "abc"
                        // matches "xabcx" but not "ABC".
                        if (this.m_lsFriendInfo[i].Name.Contains(name))
                        {
                            lsFriendInfo.Add(this.m_lsFriendInfo[i]);
                        }
                    }

                    base.Setup(lsFriendInfo, this.m_eventUpdateFriendInfo);
                }
            }
        }

        /// <summary>
        /// When the selection equals the all-tiers text, the kept list itself is returned, not a
        /// copy. Otherwise each friend's favor is mapped to a tier through the global relationship
        /// group, and the friend is kept when that tier's name equals the selected name.
        /// </summary>
        private System.Collections.Generic.List<RENLABEX.Game.FriendInfo> FiltrateFriendInfoList()
        {
            if (this.m_strCurrentRelationshipName == this.m_strAllRelationship)
            {
                return this.m_lsFriendInfo;
            }
            else
            {
                System.Collections.Generic.List<RENLABEX.Game.FriendInfo> lsFriendInfo
                    = new System.Collections.Generic.List<RENLABEX.Game.FriendInfo>();

                for (int i = 0; i < this.m_lsFriendInfo.Count; i++)
                {
                    Data.Relationship relationship
                        = Data.GameConfigData.Get().aRelationshipGroup.GetCurrentRelationship(
                            this.m_lsFriendInfo[i].nFavor);
                    // Matching is by tier name, so two configured tiers that share a name would be
                    // treated as one.
                    if (relationship.strName == this.m_strCurrentRelationshipName)
                    {
                        lsFriendInfo.Add(this.m_lsFriendInfo[i]);
                    }
                }

                return lsFriendInfo;
            }
        }

        /// <summary>
        /// Builds a chat target from the friend's id, name and power, with the other fields left at
        /// zero, null or no sex, and sets the VIP level separately. It then opens the chat through
        /// the social logic and closes the whole address book UI.
        /// </summary>
        public void OnClickPrivateChat(RENLABEX.Game.FriendInfo aFriendInfo)
        {
            MenuListInfo target = new MenuListInfo(aFriendInfo.RoleId, aFriendInfo.Name,
                aFriendInfo.Power, 0, null, 0, 0, 0, E_Sex.E_sex_non, 0, 0);
            target.nVipLv = aFriendInfo.Viplevel;

            this.m_aUiLogic.LogicSocial.ChatToRole(target);

            this.m_aUiLogic.Close();
        }

        /// <summary>
        /// Popup callback. The popup's display value becomes the filter name, which is why tiers
        /// are matched by name and not by index.
        /// </summary>
        private void OnRelationshipFiltrate()
        {
            this.m_strCurrentRelationshipName = this.m_renlabexPopupListRelationship.value;
            // With no friends or no callback yet, nothing is redrawn; the name is still stored and
            // takes effect on the next Setup.
            if (this.m_lsFriendInfo.Count > 0 && this.m_eventUpdateFriendInfo != null)
            {
                // Resets to page 1 so that a shorter filtered list does not leave the view on a
                // page past its end.
                this.m_nCurrentPage = 1;
                this.Setup(this.m_lsFriendInfo, this.m_eventUpdateFriendInfo);
            }
        }
    }
}
