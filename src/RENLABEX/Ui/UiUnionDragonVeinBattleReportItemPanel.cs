/*
 * Renders one territory row of the battle report. SetUp stores the report and SetUi paints it: the
 * territory icon and name, then a status sprite and background colour chosen by capture state. It
 * also sets a win/lose tag except for defence, a reward or no-reward root chosen by battleResult,
 * and the reward icon and count when an item is present. Clicking the territory forwards its
 * capture id to the report logic.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionDragonVeinBattleReportItemPanel : NGUIPanelBase
    {
        #region 组件
        // 界面挂点
        [Header("上部挂点")]
        [SerializeField]
        [Tooltip("领地攻防状态")]
        UISprite m_uiTerritoryStatus;
        [SerializeField]
        [Tooltip("领地背景颜色")]
        UISprite m_TerritoryBG;
        [SerializeField]
        [Tooltip("胜负状态标签")]
        UISprite m_uiTag;
        [SerializeField]
        [Tooltip("领地图标")]
        UISprite m_uiTerritoryIcon;
        [SerializeField]
        [Tooltip("领地名称")]
        UILabel m_TerritoryName;
        [SerializeField]
        [Tooltip("领地点击collider")]
        GameObject m_objTerritoryClick;

        [Header("下部挂点")]
        [SerializeField]
        [Tooltip("无奖励root")]
        GameObject m_objNoReward;
        [SerializeField]
        [Tooltip("有奖励root")]
        GameObject m_objReward;
        [SerializeField]
        [Tooltip("奖励物品icon")]
        UISprite m_uiItemIcon;
        [SerializeField]
        [Tooltip("奖励物品数量")]
        UILabel m_uiItemNum;
        #endregion

        #region 私有变量
        /// <summary>
        /// Set by SetUp and cleared by Release; SetUi and the click handler both do nothing while
        /// it is null.
        /// </summary>
        CDragonVeinSingleTerritoryReport m_aItemInfo = null;
        UiUnionDragonVeinBattleReportLogic m_iUiLogic = null;

        #endregion

        #region 成员方法
        public override void Init()
        {
            // This row expects its UiLogic to be the battle report logic, because clicks are
            // forwarded there.
            m_iUiLogic = (UiUnionDragonVeinBattleReportLogic)UiLogic;
            ToolsForUI.AddClickEvent(m_objTerritoryClick, OnClickTerritoryItem);
            base.Init();
        }

        public override void Release()
        {
            m_aItemInfo = null;
            base.Release();
        }
        #endregion

        #region 私有方法

        public void SetUp(CDragonVeinSingleTerritoryReport info)
        {
            m_aItemInfo = info;
            SetUi();
        }

        void SetUi()
        {
            if (m_aItemInfo == null)
                return;

            SetIcon(m_uiTerritoryIcon, m_aItemInfo.TerritoryData.BigIcon);


            if(m_TerritoryName !=null)
            {
                m_TerritoryName.text = CTools.GetTextByStrID(m_aItemInfo.TerritoryData.Name);
            }

            // A capture state not listed below keeps the white colour and passes status id 0 to
            // SetIcon.
            Color color = Color.white;
            int nTerritoryStatus = 0;
            // Example: Attack picks the attack status sprite and the "a45943" background colour.
            switch (m_aItemInfo.state)
            {
                case E_DragonVeinTerritoryCaptureStatus.Owner:
                    nTerritoryStatus = 91204364;
                    color = CTools.HexStringToColor("ebd6a6");
                    break;
                case E_DragonVeinTerritoryCaptureStatus.Attack:
                    nTerritoryStatus = 91204365;
                    color = CTools.HexStringToColor("a45943");
                    break;
                case E_DragonVeinTerritoryCaptureStatus.Defence:
                    nTerritoryStatus = 91204366;
                    color = CTools.HexStringToColor("4b936f");
                    break;
            }

            SetIcon(m_uiTerritoryStatus, nTerritoryStatus);

            if (m_TerritoryBG != null)
            {
                m_TerritoryBG.color = color;
            }

            // The tag is shown for every state except Defence.
            bool isShowTag = m_aItemInfo.state != E_DragonVeinTerritoryCaptureStatus.Defence ? true : false;

            CommonDesigner.SetObjectVisable(m_uiTag, isShowTag);

            if (isShowTag)
            {
                // A won battle uses the first sprite id and a lost battle uses the second.
                int nTag = m_aItemInfo.battleResult ? 91204363 : 91204362;

                SetIcon(m_uiTag, nTag);
            }

            // Exactly one of the two reward roots is active, chosen by the battle result.
            CTools.SetActive(m_objNoReward, !m_aItemInfo.battleResult);
            CTools.SetActive(m_objReward, m_aItemInfo.battleResult);

            // The reward icon and count are set whenever an item exists, regardless of the battle
            // result.
            if (m_aItemInfo.item != null)
            {
                SetIcon(m_uiItemIcon, m_aItemInfo.item.aItemData.icon);

                if (m_uiItemNum != null)
                {
                    m_uiItemNum.text = m_aItemInfo.item.nNumber.ToString();
                }
            }
        }

        void OnClickTerritoryItem(GameObject go)
        {
            if (m_aItemInfo == null)
                return;

            // Only the capture id is passed on, and the logic decides what a territory click
            // opens.
            m_iUiLogic.OnClickTerritoryItem(m_aItemInfo.captureId);
        }
        #endregion
    }
}
