/*
 * Fills one election result slot from a CDragonRoleInfo: a head icon chosen by career and sex, the
 * combat power, the name, and a title sprite shown only when its icon loads. A null info leaves
 * the slot unchanged.
 */
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
	public class UiDragonVeinSelectLeaderDoneResultPanel : NGUIPanelBase
	{
        [SerializeField][Tooltip("玩家头像")]
        private UISprite   m_aLeaderIconSprite;
        [SerializeField][Tooltip("战力值")]
        public UILabel    m_aGsValueLabel;
        [SerializeField][Tooltip("玩家名字")]
        private UILabel    m_aPlayerName;
        [SerializeField][Tooltip("玩家头衔")]
        private UISprite   m_aPlayerTitleSprite;

        public override void Init()
        {
            base.Init();
        }

        public void ShowLeaderInfo(CDragonRoleInfo dragonRoleInfo)
        {
            if (null == dragonRoleInfo)
            {
                return;
            }
            // The career is checked with ContainsKey first, so an unknown career keeps the old
            // icon instead of throwing.
            if (null != m_aLeaderIconSprite && RoleBase.Dict.ContainsKey(dragonRoleInfo.Career))
            {
                SetIcon(m_aLeaderIconSprite, RoleBase.Dict[dragonRoleInfo.Career].GetHeadIconBySex(dragonRoleInfo.Sex));
            }
            if (null != m_aGsValueLabel)
            {
                m_aGsValueLabel.text = dragonRoleInfo.Compower.ToString();
            }
            if (null != m_aPlayerName)
            {
                m_aPlayerName.text = dragonRoleInfo.Name;
            }
            // The result of SetHonorIconByID decides visibility, so the title sprite is hidden
            // when loading the icon for this rank level and career fails.
            bool isLoadSuccess = SetHonorIconByID(m_aPlayerTitleSprite, dragonRoleInfo.powerRankLevel, dragonRoleInfo.Career);
            m_aPlayerTitleSprite.SetObjectVisable(isLoadSuccess);
        }

        public override void Release()
        {
            base.Release();
        }
	}
}
