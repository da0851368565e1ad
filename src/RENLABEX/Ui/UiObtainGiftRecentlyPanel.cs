/*
 * Fills one row about a player who sent a gift: the name, a head icon chosen by career and sex
 * from the RoleBase table, the level with a peak-level flag, sex and camp icons, an offline
 * marker, and the gifted item with its count. SetUp does nothing for a null record or missing item
 * data, and it calls SetHeadInfo only after the role entry is found.
 */
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

using UnityEngine;
using LiteCommon;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
public class UiObtainGiftRecentlyPanel : NGUIPanelBase {
    [SerializeField, Tooltip("头像")]
    UISprite m_spriteIcon;

    [SerializeField, Tooltip("名字")]
    UILabel m_labelName;

    [SerializeField, Tooltip("等级")]
    UILabel m_labelLv;

    [SerializeField, Tooltip("头顶部分Table")]
    UITable m_headTable;

    [SerializeField, Tooltip("巅峰等级小旗子图标")]
    GameObject m_PeakLevelObj;

    [SerializeField, Tooltip("选中节点")]
    GameObject m_objSelected;

    [SerializeField, Tooltip("阵营Icon")]
    UISprite m_CampIcon;

    [SerializeField, Tooltip("性别Icon")]
    UISprite m_Sexcon;

    [SerializeField, Tooltip("离线标记")]
    GameObject m_offline;

    [SerializeField, Tooltip("状态信息")]
    UILabel m_stateLabel;

    [SerializeField, Tooltip("拖动脚本")]
    UIDragScrollView m_dragScroll;

    [SerializeField, Tooltip("物品脚本")]
    UiCommonSmallItemPanel m_itemPanel;

    [SerializeField, Tooltip("头像点击事件")]
    GameObject m_HeadClickObj;

    /// <summary>
    /// 刷新送礼的玩家
    /// </summary>
    public void SetUp(PlayerObtainGiftInfo info) {
        if (null == info || null == info.aGiftItemData) {
            return;
        }
        if (null != m_labelName) {
            m_labelName.text = info.strObtainPlayerName;
        }

        if (null != m_spriteIcon) {
            // The icon is hidden first, so it stays hidden when the career has no RoleBase entry;
            // that early return also skips the level, the icons, the offline marker and the item.
            m_spriteIcon.gameObject.SetActive(false);
        }
        RoleBase roleData;
        AData<RoleBase>.Dict.TryGetValue(info.RoleCareer, out roleData);
        if (null == roleData) {
            return;
        }
        if (null != roleData.oJobIcon) {
            if (null != m_spriteIcon) {
                SetIcon(m_spriteIcon, roleData.GetHeadIconBySex((E_Sex)info.RoleSex));
            }
        }
        if (null != m_spriteIcon) {
            m_spriteIcon.gameObject.SetActive(true);
        }
        // The camp icon is always drawn for E_Camp.Card, whatever the record holds.
        SetHeadInfo(info.RoleLevel, info.RolePeakLevel, info.RoleSex, E_Camp.Card);
        if (null != m_offline) {
            m_offline.SetActive(!info.IsOnline);
        }
        if(null != m_itemPanel) {
            m_itemPanel.UiLogic = UiLogic;
            m_itemPanel.SetItemData(info.aGiftItemData, info.nGiftCount);
        }
    }

    void SetHeadInfo(int nLevel, int nPeakLevel, int nSex, E_Camp eCampType) {
        int nShowLevel = 0;
        // GetOtherPlayerLevel returns whether the peak flag is shown and writes the level to
        // display into nShowLevel.
        CommonDesigner.SetObjectVisable(m_PeakLevelObj, CommonLogicDesigner.GetOtherPlayerLevel(nLevel, nPeakLevel, ref nShowLevel));
        if (m_labelLv != null) {
            m_labelLv.text = nShowLevel.ToString();
        }

        if (null != m_Sexcon) {
            SetIcon(m_Sexcon, CommonLogicDesigner.GetSexIconID((E_Sex)nSex));
            // The anchors are recomputed after the sex sprite has been changed.
            m_Sexcon.ResetAnchors();
        }

        if (null != m_CampIcon) {
            SetIcon(m_CampIcon, CommonLogicDesigner.GetCampIconID(eCampType));
        }

        if (null != m_headTable) {
            // The head table is repositioned last, after all of its child widgets have been
            // updated.
            m_headTable.Reposition();
        }
    }

}
}
