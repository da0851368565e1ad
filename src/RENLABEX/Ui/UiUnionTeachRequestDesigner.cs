/*
 * Dialog for sending a union teach invite to one member. Init takes the UiUnionTeachRequestLogic
 * from UiLogic and hides XingBieSprite. ShowFinished then fills the title, count, name, level,
 * ZhenYingSprite, XingBieSprite, head icon and button text from m_uiLogic.UnionMemberInfo and
 * m_uiLogic.SelfTeachType. Table texts come from TxtData through string.Format, and fixed literals
 * are used when SelfTeachType is neither request type. Confirm sends message 824 with type 0 or 1
 * and closes the dialog. The other two buttons close the dialog or open the help text.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionTeachRequestDesigner : NGUIDesignerBase
    {
        //标题
        [SerializeField]
        [Tooltip("标题")]
        private UILabel TittleLabel = null;

        //说明
        [SerializeField]
        [Tooltip("说明")]
        private UILabel DesChatLabel = null;

        //传授次数
        [SerializeField]
        [Tooltip("传授次数")]
        private UILabel TeachCountLabel = null;

        //申请交互的帮派对象的头像
        [SerializeField]
        [Tooltip("传授交互对象头像")]
        private UISprite TargetHeadIcon = null;

        //申请交互帮派对象的名字
        [SerializeField]
        [Tooltip("传授交互对象名字")]
        private UILabel TargetName = null;

        //申请交互帮派对象的等级
        [SerializeField]
        [Tooltip("传授交互对象头等级")]
        private UILabel TargetLevel = null;

        //申请交互帮派对象的阵营
        [SerializeField]
        [Tooltip("传授交互对象的阵营")]
        private UISprite ZhenYingSprite = null;

        //申请交互帮派对象的性别
        [SerializeField]
        [Tooltip("传授交互对象的性别")]
        private UISprite XingBieSprite = null;

        //申请按钮文字说明
        [SerializeField]
        [Tooltip("申请按钮文字说明")]
        private UILabel ApplyBtnLabel = null;

        /// <summary>
        /// Null when UiLogic is not a UiUnionTeachRequestLogic. ShowFinished and the click handlers
        /// use it without a null check, so the panel must be bound to that logic type.
        /// </summary>
        private UiUnionTeachRequestLogic m_uiLogic = null;

        public override void Init()
        {
            base.Init();
            m_uiLogic = UiLogic as UiUnionTeachRequestLogic;
            // The sprite starts hidden and is shown again only in SetXingBieSprite during
            // ShowFinished.
            if (XingBieSprite != null)
            {
                CommonDesigner.SetObjectVisable(XingBieSprite.gameObject, false);
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // Each value is computed from m_uiLogic and then handed to a setter that skips a
            // missing widget. UnionMemberInfo must be set before the panel is shown.
            string tittlestr = GetTittleStr();
            SetTittleLabel(tittlestr);
            string countstr = GetTeachCountStr();
            SetTeachCountLabel(countstr);

            string targetnamestr = m_uiLogic.UnionMemberInfo.RoleName;
            SetTargetName(targetnamestr);
            SetTargetLevel();
            SetZhenYingSprite();
            SetXingBieSprite();

            SetRoleIcon();
            SetApplyBtnLabel();
        }

        public override void Release()
        {
            base.Release();
            // Hiding again on release means the next show starts from the same hidden state as
            // Init.
            if (XingBieSprite != null)
            {
                CommonDesigner.SetObjectVisable(XingBieSprite.gameObject, false);
            }

        }

        #region 设置文字说明

        /// <summary>
        /// Looks up the template by id and fills it with param. An unknown id gives an empty
        /// string. Template "{0}/{1}" with (3, 5) gives "3/5", while a template that uses more
        /// placeholders than arguments makes string.Format throw FormatException.
        /// </summary>
        private string GetTxtStr(int _txtId, params object[] param)
        {
            if (AData<TxtData>.Dict.ContainsKey(_txtId))
            {
                return string.Format(AData<TxtData>.Dict[_txtId].Txt, param);
            }
            return string.Empty;
        }
        /// <summary>
        /// 标题string
        /// </summary>
        /// <returns></returns>
        private string GetTittleStr()
        {
            // Only the two request types map to table text. Any other SelfTeachType, eNull
            // included, returns a fixed literal.
            if (m_uiLogic.SelfTeachType == CLogicUnion.UnionTeachType.eToTeacherReq)
            {
                return GetTxtStr(90095347);
            }
            else if (m_uiLogic.SelfTeachType == CLogicUnion.UnionTeachType.eToTrainEenrgyReq)
            {
                return GetTxtStr(90095348);
            }
            else
            {
                return "状态错误  根本不能传授！！！";
            }
        }

        /// <summary>
        /// 说明string
        /// </summary>
        /// <returns></returns>
        private string GetDesStr()
        {
            if (m_uiLogic.SelfTeachType == CLogicUnion.UnionTeachType.eToTeacherReq)
            {
                return "邀请对方接受传授 介绍";
            }
            else if (m_uiLogic.SelfTeachType == CLogicUnion.UnionTeachType.eToTrainEenrgyReq)
            {
                return "邀请对方进行传授 介绍";
            }
            else
            {
                return "介绍 状态错误  根本不能传授！！！";
            }
        }

        private string GetTeachCountStr()
        {
            if (m_uiLogic.SelfTeachType == CLogicUnion.UnionTeachType.eToTeacherReq)
            {
                // Both branches pass the same two arguments: {0} is the member's NTranNum and {1}
                // is the limit from Getteach_times_teacher for the member's RoleVip. Only the text
                // id differs between them.
                return GetTxtStr(90095349, m_uiLogic.UnionMemberInfo.NTranNum, CGameMaster.Instance.MoudlePlay.LogicUnion.Getteach_times_teacher(m_uiLogic.UnionMemberInfo.RoleVip));
            }
            else if (m_uiLogic.SelfTeachType == CLogicUnion.UnionTeachType.eToTrainEenrgyReq)
            {
                return GetTxtStr(90095366, m_uiLogic.UnionMemberInfo.NTranNum, CGameMaster.Instance.MoudlePlay.LogicUnion.Getteach_times_teacher(m_uiLogic.UnionMemberInfo.RoleVip));
            }
            else
            {
                return "状态错误  根本不能传授！！！";
            }
        }

        #endregion

        #region 设置对象信息

        /// <summary>
        /// 根据ID设置图标
        /// </summary>
        /// <param name="m_sprite"></param>
        /// <param name="sourceID"></param>
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            // A null sprite, a null table entry or a null SourcePath each leave the sprite as it
            // was. When all three are present, the sprite is set from the resource path found by
            // id.
            if (null != m_sprite)
            {
                if (null != AData<SourceData>.Dict[sourceID])
                {
                    if (null != AData<SourceData>.Dict[sourceID].SourcePath)
                    {
                        SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
            }
        }

        #endregion

        #region 按钮事件

        [BomberUiMethodEditor]
        private void OnClickConfirm()
        {
            //传授类型
            int type = m_uiLogic.SelfTeachType == CLogicUnion.UnionTeachType.eToTeacherReq ? 0 : 1;
            // Type 0 is sent only for eToTeacherReq. Every other value, eNull included, sends 1,
            // and the dialog closes right after sending without waiting for a reply.
            m_uiLogic.MoudlePlay.LogicUnion.SendCInviteIsBeTranMsg824(m_uiLogic.UnionMemberInfo.RoleId, type);
            m_uiLogic.Close();
        }


        [BomberUiMethodEditor]
        private void OnClickCloseBtn()
        {
            m_uiLogic.Close();
        }


        [BomberUiMethodEditor]
        private void OnClickHelpBtn()
        {
            m_uiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Union_tranExplain);
        }

        #endregion

        #region 界面元素设置
        //申请交互对象头像
        private void SetRoleIcon()
        {
            if (null != TargetHeadIcon)
            {
                // The career must be in the RoleBase table. The head icon is then picked from that
                // row by RoleSex cast to E_Sex.
                if (AData<RoleBase>.Dict.ContainsKey(m_uiLogic.UnionMemberInfo.RoleCareer))
                {
                    RoleBase data = null;
                    //加载指定职业人物
                    if (AData<RoleBase>.Dict.TryGetValue(m_uiLogic.UnionMemberInfo.RoleCareer, out data))
                    {
                        SetIcon(TargetHeadIcon, data.GetHeadIconBySex((E_Sex)m_uiLogic.UnionMemberInfo.RoleSex));
                    }
                }
            }
        }
        //标题
        private void SetTittleLabel(string _str)
        {
            if (null != TittleLabel)
            {
                TittleLabel.text = _str;
            }
        }

        //说明
        private void SetDesChatLabel(string _str)
        {
            if (null != DesChatLabel)
            {
                DesChatLabel.text = _str;
            }
        }

        //传授次数
        private void SetTeachCountLabel(string _str)
        {
            if (null != TeachCountLabel)
            {
                TeachCountLabel.text = _str;
            }
        }

        //申请交互对象名字
        private void SetTargetName(string _str)
        {
            if (null != TargetName)
            {
                TargetName.text = _str;
            }

        }

        //申请交互对象等级
        private void SetTargetLevel()
        {
            int peakNum = 0;
            // GetOtherPlayerLevel writes the level to show into peakNum. When it returns true, the
            // label is text 90060929 followed by the number, for example that text plus "5". When
            // it returns false, the label is just the number.
            if (CommonLogicDesigner.GetOtherPlayerLevel(m_uiLogic.UnionMemberInfo.RoleLvl, m_uiLogic.UnionMemberInfo.RolePeakLvl, ref peakNum))
            {
                // StringBuilderEx.Instance is one shared builder, so Clean runs first to drop
                // leftover content.
                SetTargetLevel(StringBuilderEx.Instance.Clean().Append(CTools.GetTextByStrID(90060929)).Append(peakNum.ToString()).Get());
            }
            else
            {
                SetTargetLevel(peakNum.ToString());
            }
        }

        private void SetTargetLevel(string _str)
        {
            if (null != TargetLevel)
            {
                TargetLevel.text = _str;
            }
        }

        //申请交互对象的阵营
        private void SetZhenYingSprite()
        {
            // The sprite is shown first and hidden again only when RoleCareer is neither 1 nor 2.
            // This value comes from RoleCareer and not from CampType.
            if (null != ZhenYingSprite)
            {
                ToolsForUI.FastSetActive(ZhenYingSprite, true);
            }

            if (m_uiLogic.UnionMemberInfo.RoleCareer == 1)
            {
                SetIcon(ZhenYingSprite, 91201106);
            }
            else if (m_uiLogic.UnionMemberInfo.RoleCareer == 2)
            {
                SetIcon(ZhenYingSprite, 91201105);
            }
            else
            {
                if (null != ZhenYingSprite)
                {
                    ToolsForUI.FastSetActive(ZhenYingSprite, false);
                }
            }
        }

        //申请交互对象的性别
        private void SetXingBieSprite()
        {
            if (null != XingBieSprite)
            {
                CommonDesigner.SetObjectVisable(XingBieSprite.gameObject, true);
            }
            // RoleSex 0 selects resource 91202386 and any other value selects 91202387. The sprite
            // is resolved through SourceData in SetUISprite rather than by calling SetIcon with
            // the id.
            if (m_uiLogic.UnionMemberInfo.RoleSex == 0)
            {
                SetUISprite(XingBieSprite, 91202386);
            }
            else
            {
                SetUISprite(XingBieSprite, 91202387);
            }
        }

        //申请按钮
        private void SetApplyBtnLabel()
        {
            if (null != ApplyBtnLabel)
            {
                // Any other SelfTeachType leaves the button text as it already was.
                if (m_uiLogic.SelfTeachType == CLogicUnion.UnionTeachType.eToTeacherReq)
                {
                    ApplyBtnLabel.text = CTools.GetTextByStrID(90190194);
                }
                else if (m_uiLogic.SelfTeachType == CLogicUnion.UnionTeachType.eToTrainEenrgyReq)
                {
                    ApplyBtnLabel.text = CTools.GetTextByStrID(90190195);
                }

            }
        }
        #endregion
    }
}
