/*
 * Renders one selectable map in the map-selection list and gates its two buttons. SetItem stores
 * the WorldData, loads its picture and compares the player's fengshui level with the map's
 * requirement. Below the requirement, it shows the requirement and hides one-key. Otherwise it
 * clears that text and shows one-key only when the VIP and role-level thresholds for the type are
 * met. Both clicks first run CheckConsumeIsEnough, which prompts to use a bag item or buy stamina
 * when stamina is short. The WorldData reaches OnClickEvent or OnClickOneKeyEvent only when
 * stamina covers wabao_tili.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTreasureMapSelectItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("地图大图")]
        private UITexture mapTexture;
        [SerializeField]
        [Tooltip("风水师等级需求")]
        private UILabel fengshuiLabel;
        [SerializeField]
        [Tooltip("拖动控件")]
        private UIDragScrollView dragScrollView;
        [SerializeField]
        [Tooltip("点击事件挂点")]
        private GameObject mapClickObj;
        [SerializeField]
        [Tooltip("一键按钮")]
        private GameObject goOneKeyObj;
        [SerializeField]
        [Tooltip("一键名称")]
        private UILabel lblOneKeyName;

        public Action<WorldData> OnClickEvent;
        public Action<WorldData> OnClickOneKeyEvent;
        private UiTreasureMapSelectLogic m_logic;
        private WorldData data;
        /// <summary>
        /// Read-only view of the map last passed to SetItem. It is null after Release.
        /// </summary>
        public WorldData Data
        {
            get
            {
                return this.data;
            }
        }

        public override void Init()
        {
            // m_logic supplies the role info for the one-key and stamina checks, so UiLogic must
            // be a UiTreasureMapSelectLogic.
            m_logic = this.UiLogic as UiTreasureMapSelectLogic;
            ToolsForUI.AddClickEvent(mapClickObj, OnClickItem);
            ToolsForUI.AddClickEvent(goOneKeyObj, OnClickOneKey);
            base.Init();
        }

        public void SetItem(WorldData data, TreasureDataType type)
        {
            this.data = data;
            // data must be non-null, because its fields are read here and just below.
            SetTexture(this.mapTexture, data.treasure_pic);
            //确定等级要求
            int conditionLevel = type == TreasureDataType.FIND_ACUPOINTS ? data.fjdx_fengshui : data.wb_fengshui;

            //显示风水师等级需求
            if (conditionLevel > 1 && CGameMaster.Instance.MoudlePlay.RoleInfo.FengShuiLevel < conditionLevel)
            {
                if (this.fengshuiLabel != null)
                {
                    this.fengshuiLabel.text = CTools.GetTextByStrID(90099592, conditionLevel);//"风水师{0}阶";
                }
                ToolsForUI.FastSetActive(goOneKeyObj, false);
                if (lblOneKeyName != null)
                {
                    lblOneKeyName.text = string.Empty;
                }
            }
            else
            {
                // One-key shows only when the type supports it and both the VIP and role checks
                // pass. For other types both flags stay false, so the button hides and the name
                // label keeps its old text.
                bool isCanOnekey = type == TreasureDataType.FIND_ACUPOINTS || type == TreasureDataType.Shovel;
                bool viplevel = false;    //vip等级是否达成
                bool roleLevel = false;    //角色等级是否达成
                if (type == TreasureDataType.FIND_ACUPOINTS)
                {
                    viplevel = m_logic.MoudlePlay.RoleInfo.VipLevel >= GameConfigData.Get().SweepExploreOpen;
                    roleLevel = m_logic.MoudlePlay.RoleInfo.ComparisonLevel(GameConfigData.Get().nSweepExploreLevelOpen);
                }
                else if (type == TreasureDataType.Shovel)
                {
                    viplevel = m_logic.MoudlePlay.RoleInfo.VipLevel >= GameConfigData.Get().SweepTreasureOpenLevel;
                    roleLevel = m_logic.MoudlePlay.RoleInfo.ComparisonLevel(GameConfigData.Get().nSweepTreasureLevelOpen);
                }

                ToolsForUI.FastSetActive(goOneKeyObj, isCanOnekey && viplevel && roleLevel);
                //一键名称赋值
                if (lblOneKeyName != null)
                {
                    if (type == TreasureDataType.FIND_ACUPOINTS)
                    {
                        lblOneKeyName.text = CTools.GetTextByStrID(90171870); //"一键点穴"
                    }
                    else if (type == TreasureDataType.Shovel)
                    {
                        lblOneKeyName.text = CTools.GetTextByStrID(90171871); //"一键挖宝"
                    }
                }
                if (fengshuiLabel != null)
                {
                    this.fengshuiLabel.text = string.Empty;
                }
            }
        }

        private void OnClickItem(GameObject go)
        {
            // A failed stamina check has already opened a prompt, so the click stops here and
            // never reaches the callback.
            if (!CheckConsumeIsEnough())
            {
                return;
            }
            if (OnClickEvent != null)
            {
                OnClickEvent(this.data);
            }
        }

        private void OnClickOneKey(GameObject go)
        {
            // 体力是否足够
            if (!CheckConsumeIsEnough())
            {
                return;
            }

            if (OnClickOneKeyEvent != null)
            {
                OnClickOneKeyEvent(this.data);
            }
        }

        /// <summary>
        /// 消耗计算
        /// </summary>
        bool CheckConsumeIsEnough()
        {
            var remainCount = this.m_logic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Physical);	//剩余体力
            var expendCount = GameConfigData.Get().wabao_tili;//消耗体力

            // Example: 5 stamina against a cost of 10 fails. Equal values pass.
            if (remainCount < expendCount)
            {
                int m_nItemid = 0;
                // GetHasFastUseItem reports the held fast-use stamina item through m_nItemid. With
                // a non-zero id the prompt offers to use that item; otherwise the prompt leads to
                // the buy page.
                var hasUseItem = CTools.GetHasFastUseItem(GameConfigData.Get().arrFastUseItemPhysicalStrength, out m_nItemid);
                if (hasUseItem && m_nItemid != 0)
                {
                    CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90200024,()=> { EnShowUseBagItemTili(m_nItemid); }, string.Empty);
                }
                else
                {
                    CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90161216, EnSureToBuyTili, string.Empty);
                }
                return false;
            }
            return true;
        }
        void EnShowUseBagItemTili(int itemid)
        {
            // Looks up the held item by its model id and opens the item view for it, passing the
            // item's CanSell flag.
            UiItemCompareDiffBackgroundLogic _UiLogic = CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic;
            CNormalItemInfo itemInfo = CGameMaster.Instance.MoudlePlay.ItemLogic.GetNormalItemByModelId(itemid);
            _UiLogic.OpenWithItemInfo(itemInfo, true, false, false, itemInfo.aModelData.CanSell, true, true, false);
        }
        /// <summary>
        /// 消耗不足时跳转
        /// </summary>
        void EnSureToBuyTili()
        {
            // Does nothing when aUiGoToTili is not configured. Otherwise it opens the configured
            // UI with its two parameters.
            GotoUI aUiGo = GameConfigData.Get().aUiGoToTili;
            if (aUiGo != null)
            {
                this.m_logic.MoudlePlay.OpenUiForType(aUiGo.eType, aUiGo.nPara1, aUiGo.nPara2);
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Clears both callbacks and the data, so a recycled panel cannot report a stale map.
            OnClickEvent = null;
            OnClickOneKeyEvent = null;
            data = null;
        }

        public void SetScrollView(UIScrollView scrollView)
        {
            // The drag component is optional. Without it, dragging on this item does not scroll
            // the list.
            if (this.dragScrollView != null)
            {
                this.dragScrollView.scrollView = scrollView;
            }
        }
    }
}
