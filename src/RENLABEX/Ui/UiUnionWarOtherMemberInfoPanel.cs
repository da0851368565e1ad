/*
 * Fills one row in the member list shown while visiting another union during a union war. Init
 * casts the UI logic to UiUnionWarVisitOtherUnionLogic and wires a click on the row to that
 * logic's menu for the stored member. SetUp stores the member and fills the icon, job, name,
 * position, level, power and honor from it and from config tables. Release drops the stored
 * member.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 公会战探访成员列表子背包
    /// </summary>
    public class UiUnionWarOtherMemberInfoPanel : NGUIDesignerBase
    {
        [Tooltip("整条点击区域")]
        public GameObject m_objClickArea;

        [Tooltip("头像")]
        public RenlabexUISprite m_uiSpriteIcon;

        [Tooltip("名字")]
        public UILabel m_uiLabelName;

        [SerializeField]
        [Tooltip("头衔")]
        public UISprite m_uispriteHonor;

        [Tooltip("职位")]
        public UILabel m_uiLabelPosition;

        [Tooltip("职业")]
        public UILabel m_uiLabeljob;

        [Tooltip("等级")]
        public UILabel m_uiLabelLevel;

        [Tooltip("等级对应背景")]
        public GameObject m_uiLevelBg;

        [Tooltip("巅峰等级背景")]
        public GameObject m_uiPeakLevelBg;

        [Tooltip("战力")]
        public UILabel m_uiLabelPower;

        private CUnionMemberInfo m_cUnionMemberInfo;

        /// <summary>
        /// Null when UiLogic is not a UiUnionWarVisitOtherUnionLogic; in that case clicks do
        /// nothing and the position label is never set.
        /// </summary>
        private UiUnionWarVisitOtherUnionLogic m_uiLogic;
        public override void Init()
        {
            this.m_uiLogic = base.UiLogic as UiUnionWarVisitOtherUnionLogic;
            // The handler reads the member at click time, so a click before SetUp or after Release
            // passes null to OnShowMenuList.
            ToolsForUI.AddClickEvent(this.m_objClickArea, OnPopUpMenuList);
            base.Init();
        }

        private void OnPopUpMenuList(GameObject go)
        {
            if(this.m_uiLogic!=null ) {
                this.m_uiLogic.OnShowMenuList(m_cUnionMemberInfo);
            }
        }

        public override void Release()
        {
            m_cUnionMemberInfo = null;
            base.Release();
        }

        public void SetUp(CUnionMemberInfo cUnionMemberInfo)
        {
            // cUnionMemberInfo must be non-null, since its fields are read below without a check.
            m_cUnionMemberInfo = cUnionMemberInfo;

            //头像
            if(m_uiSpriteIcon != null) {
                // A career missing from RoleBase leaves the icon and job label as they were
                // before.
                if(AData<RoleBase>.Dict.ContainsKey(cUnionMemberInfo.RoleCareer)) {
                    RoleBase cCareer = null;
                    if(AData<RoleBase>.Dict.TryGetValue(cUnionMemberInfo.RoleCareer, out cCareer)) {
                        SetIcon(m_uiSpriteIcon, cCareer.GetHeadIconBySex((E_Sex)cUnionMemberInfo.RoleSex));

                        //职业
                        if(m_uiLabeljob != null ) {
                            m_uiLabeljob.text = cCareer.oName;
                        }
                    }
                }

                // Offline members get a gray icon, whether or not the career lookup succeeded.
                m_uiSpriteIcon.gray = !cUnionMemberInfo.RoleIsOnLine;
            }


            //名字
            if(m_uiLabelName != null) {
                m_uiLabelName.text = cUnionMemberInfo.RoleName;
            }


            //职位
            if(m_uiLabelPosition != null && m_uiLogic != null && m_uiLogic.MoudlePlay != null) {
                m_uiLabelPosition.text = m_uiLogic.MoudlePlay.LogicUnion.GetUnionPositionString((E_UnionPositionType)cUnionMemberInfo.RolePosition);
            }

            int nPlayerLevel = 0;
            // Writes the level to display into nPlayerLevel and returns whether it is a peak
            // level, which controls only the peak background; m_uiLevelBg is not changed here.
            bool bIsPeakLevel = CommonLogicDesigner.GetOtherPlayerLevel(cUnionMemberInfo.RoleLvl,cUnionMemberInfo.RolePeakLvl,ref nPlayerLevel);
            if(bIsPeakLevel) {
                CommonDesigner.SetObjectVisable(m_uiPeakLevelBg,true);
            }
            else {
                CommonDesigner.SetObjectVisable(m_uiPeakLevelBg,false);
            }

            //普通等级文本
            if(m_uiLabelLevel != null) {
                m_uiLabelLevel.text = nPlayerLevel.ToString();
            }


            //战力
            if(m_uiLabelPower != null) {
                m_uiLabelPower.text = cUnionMemberInfo.RolePower.ToString();
            }

            //头衔
            if(this.m_uispriteHonor!=null) {
                // The honor sprite is shown first and hidden again if SetHonorIconByID reports
                // that it could not set an icon.
                ToolsForUI.FastSetActive(this.m_uispriteHonor,true);
                if(!this.SetHonorIconByID(this.m_uispriteHonor,cUnionMemberInfo.HonorLevel,cUnionMemberInfo.RoleCareer)) {
                    ToolsForUI.FastSetActive(this.m_uispriteHonor,false);
                }
            }

        }
    }
}
