/*
 * Fills one battle record row with the left and right fighters, a win or loss sprite, the battle
 * time and the rank change. SetData stores the record, fills each side through SetRoleInfo, and
 * then sets the result, time and rank-change widgets.
 */
using System;
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.Ui
{
    public class UiNewExpeditionRecordItemPanel : NGUIPanelBase
    {
        [SerializeField,Tooltip("胜利/失败图"),Header("左侧区域")]
        public RenlabexUISprite m_uiResult = null;
        [SerializeField, Tooltip("头像-左")]
        public RenlabexUISprite m_HeadIconLeft = null;
        [SerializeField, Tooltip("名字-左")]
        public UILabel m_NameLeft = null;
        [SerializeField, Tooltip("战力-左")]
        public UILabel m_uiGsNumLeft = null;
        [SerializeField, Tooltip("战力图标-左")]
        private UISprite m_uiGsIconLeft = null;
        [SerializeField, Tooltip("魔王图标-左")]
        public GameObject m_objRageLeft = null;
        [SerializeField, Tooltip("头像-右"),Header("右侧区域")]
        public RenlabexUISprite m_HeadIconRight = null;
        [SerializeField, Tooltip("名字-右")]
        public UILabel m_NameRight = null;
        [SerializeField, Tooltip("战力-右")]
        public UILabel m_uiGsNumRight = null;
        [SerializeField, Tooltip("战力图标-右")]
        private UISprite m_uiGsIconRight = null;
        [SerializeField, Tooltip("魔王图标-右")]
        public GameObject m_objRageRight = null;
        [SerializeField, Tooltip("记录时间")]
        public UILabel m_uiRecordTime = null;
        [SerializeField, Tooltip("箭头图")]
        public UISprite m_uiArrowIcon = null;
        [SerializeField, Tooltip("排名变化值Label")]
        public UILabel m_uiRankNumChange = null;
        protected NewExpeditionRecordInfoModel m_aRecordInfo;
        public override void Init()
        {
            base.Init();
        }

        public virtual void SetData(NewExpeditionRecordInfoModel recordInfo)
        {
            m_aRecordInfo = recordInfo;
            // A null record returns early, and the previous contents stay on screen.
            if (recordInfo == null)
            {
                return;
            }
            SetRoleInfo(true, m_aRecordInfo.leftRole);
            SetRoleInfo(false, m_aRecordInfo.rightRole);

            // The win flag picks between two result sprite ids.
            SetIcon(m_uiResult, m_aRecordInfo.bIswin ? 91203242 : 91203243);
            if(m_uiRecordTime!=null)
            {
                // nBattleTime is divided by 1000 with integer division before formatting, so the
                // remainder is dropped.
                m_uiRecordTime.text = CTools.GetBJNowRealTime(m_aRecordInfo.nBattleTime / 1000);
            }
            if(m_uiArrowIcon!=null)
            {
                // A rank of 0 on either side is replaced by the configured start_rank. For
                // example, with old 0, start_rank 500 and new 320, old becomes 500, the arrow
                // shows, the label reads "180", and old > newRank picks the first arrow sprite.
                int old = m_aRecordInfo.nOldRoleRank == 0 ? ExpeditionConfigData.Get().start_rank : m_aRecordInfo.nOldRoleRank;
                int newRank = m_aRecordInfo.nNewRoleRank == 0 ? ExpeditionConfigData.Get().start_rank : m_aRecordInfo.nNewRoleRank;
                CommonDesigner.SetObjectVisable(m_uiArrowIcon, old != newRank);
                // The change label sits inside the arrow check, so without an arrow widget the
                // label is never updated.
                if(m_uiRankNumChange!=null)
                {
                    m_uiRankNumChange.text = (old != newRank) ? Math.Abs(old - newRank).ToString() : string.Empty;
                }
                if(old != newRank)
                {
                    // The direction of the change picks the sprite. A smaller new rank number uses
                    // the first id and a larger one uses the second.
                    SetIcon(m_uiArrowIcon, old > newRank ? 91206048 : 91206049 );
                }
               
            }
        }

        /// <summary>
        /// roleInfo is dereferenced without a check, so each side of the record must be non-null.
        /// </summary>
        private void SetRoleInfo(bool bIsLeft, NewExpeditionRecordRoleInfo roleInfo)
        {
            // Each ternary picks the left or right set of widgets, so one body fills either side.
            RenlabexUISprite headIcon = bIsLeft ? m_HeadIconLeft : m_HeadIconRight;
            UILabel name = bIsLeft ? m_NameLeft : m_NameRight;
            UILabel GsNum = bIsLeft ? m_uiGsNumLeft : m_uiGsNumRight;
            UISprite GsIcon = bIsLeft ? m_uiGsIconLeft : m_uiGsIconRight;
            GameObject objRage = bIsLeft ? m_objRageLeft : m_objRageRight;
            if (headIcon != null && AData<RoleBase>.Dict.ContainsKey(roleInfo.nCarrer))
            {
                SetIcon(headIcon, AData<RoleBase>.Dict[roleInfo.nCarrer].GetHeadIconBySex((E_Sex)roleInfo.nSex));
            }

            if (name != null) name.text = roleInfo.strName;

            if (GsNum != null) GsNum.text = roleInfo.powerGs.ToString();

            // Re-evaluates the power icon's anchors after the power text beside it has been set.
            if (GsIcon != null) GsIcon.ResetAnchors();
            CTools.SetActive(objRage, roleInfo.bIsRage);
        }

        public override void Release()
        {
            m_aRecordInfo = null;
            base.Release();
        }
    }
}
