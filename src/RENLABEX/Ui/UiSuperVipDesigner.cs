/*
 * Runs the super VIP window. Init creates dynamic tables for reward items and contact entries and
 * wires the close button. ShowFinished fills the GM name, downloads the GM photo and lists the
 * configured super_vip_reward items. It also adds one contact entry for each non-empty q and w
 * string, each written as title:content. Release clears both tables, and Init must run before
 * ShowFinished because both methods share the tables and m_logic.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using System;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 超级会员
    /// </summary>
    public class UiSuperVipDesigner : NGUIDesignerBase
    {
        #region public Function

        public override void Init()
        {
            base.Init();
            // ShowFinished reads superVipData through m_logic, which the as-cast leaves null for
            // any other logic type.
            this.m_logic = this.UiLogic as UiSuperVipLogic;
            if (rewardsTable != null)
            {
                // Each table is created only when its UITable is assigned; ShowFinished checks the
                // same fields before using it.
                rewardItems = new DynamicTable<UiCommonSmallItemPanel>(this.UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", rewardsTable.transform);
            }
            if (gmLinkTable != null)
            {
                linkItems = new DynamicTable<UiSuperVipLinkPanel>(this.UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_SuperVip/SuperVip_MainModel.prefab", gmLinkTable.transform);
            }
            ToolsForUI.AddClickEvent(closeBtn, ClickClose);

        }

        void ClickClose(GameObject go)
        {
            // Closing goes through the UI logic, not through this designer.
            this.UiLogic.Close();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (this.gmNameLabel != null)
            {
                this.gmNameLabel.text = this.m_logic.MoudlePlay.LogicOperateActivity.superVipData.name;
            }

            // The photo is fetched from the superVipData.photo value into the GM texture.
            DownLoadTheTexture(this.gmPicTexture, this.m_logic.MoudlePlay.LogicOperateActivity.superVipData.photo);

            if (rewardsTable != null)
            {
                ItemNeed[] rewards = GameConfigData.Get().super_vip_reward;
                // The table is resized to the reward count before entries are filled by index.
                this.rewardItems.Resize(rewards.Length);
                for (int i = 0; i < rewards.Length; i++)
                {
                    // Each entry shows a reward's item id and amount.
                    this.rewardItems[i].SetData(rewards[i].nItemDataID, rewards[i].nNumber);
                }
                rewardsTable.Reposition();
            }

            if (gmLinkTable != null)
            {
                // Contacts are sized to the non-empty entries. c counts filled entries and is used
                // directly as an index after Resize.
                this.linkItems.Resize((string.IsNullOrEmpty(this.m_logic.MoudlePlay.LogicOperateActivity.superVipData.q) ? 0 : 1) + (string.IsNullOrEmpty(this.m_logic.MoudlePlay.LogicOperateActivity.superVipData.w) ? 0 : 1));
                int c = 0;
                if (!string.IsNullOrEmpty(this.m_logic.MoudlePlay.LogicOperateActivity.superVipData.q))
                {
                    // The value is split on ':' with empty parts removed, and only exactly two
                    // parts fill the entry. For example, "A:B" gives title A and content B, while
                    // "A:B:C" leaves the entry as created.
                    string[] qqdetails = this.m_logic.MoudlePlay.LogicOperateActivity.superVipData.q.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (qqdetails.Length == 2)
                    {
                        this.linkItems[c].SetData(qqdetails[0], qqdetails[1]);
                    }
                    // c moves forward even when the entry was not filled, so the w contact always
                    // takes the next slot.
                    c++;
                }
                if (!string.IsNullOrEmpty(this.m_logic.MoudlePlay.LogicOperateActivity.superVipData.w))
                {
                    string[] wxdetails = this.m_logic.MoudlePlay.LogicOperateActivity.superVipData.w.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (wxdetails.Length == 2)
                    {
                        this.linkItems[c].SetData(wxdetails[0], wxdetails[1]);
                    }
                    c++;
                }
                // The table is laid out again after its entries are filled.
                gmLinkTable.Reposition();
            }
        }

        public override void Release()
        {
            if (rewardItems != null)
            {
                // Each table is cleared, then dropped, so a later Init builds new ones.
                rewardItems.Clear();
                rewardItems = null;
            }
            if (linkItems != null)
            {
                linkItems.Clear();
                linkItems = null;
            }
            base.Release();
        }
        #endregion

        #region private Function


        #endregion

        #region varible
        /// <summary>
        /// GM名称
        /// </summary>
        [SerializeField, Tooltip("GM名称")]
        private UILabel gmNameLabel;

        /// <summary>
        /// GM头像
        /// </summary>
        [SerializeField, Tooltip("GM头像")]
        private UITexture gmPicTexture;

        /// <summary>
        /// 奖励Table
        /// </summary>
        [SerializeField, Tooltip("奖励Table")]
        private UITable rewardsTable;

        /// <summary>
        /// 联系方式Table
        /// </summary>
        [SerializeField, Tooltip("联系方式Table")]
        private UITable gmLinkTable;

        /// <summary>
        /// Wired to ClickClose in Init.
        /// </summary>
        [SerializeField, Tooltip("关闭按钮")]
        private GameObject closeBtn;

        private DynamicTable<UiCommonSmallItemPanel> rewardItems;
        private DynamicTable<UiSuperVipLinkPanel> linkItems;


        /// <summary>
        /// The window logic cast from UiLogic, giving access to the play module's super VIP data.
        /// </summary>
        UiSuperVipLogic m_logic;
        #endregion
    }
}
