/*
 * Fills one row of the robber list and reports a click on it. SetInfo stores the robber and shows
 * the level, the peak-level background when it applies, the head icon from career and sex, the
 * name and the combat power. OnClickDetail passes the stored robber to EventClickDetail when
 * anything is subscribed.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using System;
    using UnityEngine;
    using Object = UnityEngine.Object;
    /// <summary>
    /// 劫镖item
    /// </summary>
    public class UiUnionEscortRobTipsItem : NGUIPanelBase
    {
        #region  NGUI 序列化
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("等级")]
        private UILabel m_uiLabelLevel;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("等级对应背景")]
        public GameObject m_uiLevelBg;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("巅峰等级背景")]
        public GameObject m_uiPeakLevelBg;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("头像")]
        private UISprite m_uiSpriteIcon;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("名字")]
        private UILabel m_uiLabelName;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("战力")]
        private UILabel m_uiLabelPower;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("点击事件挂点")]
        private UnityEngine.GameObject m_uiClickObj;
        #endregion
        #region  私有变量
        private EscortRobber info;
        public Action<EscortRobber> EventClickDetail;
        #endregion

        #region  外部调用
        public override void Init()
        {
            base.Init();
            if (null != m_uiClickObj)
            {
                // Setting onClick with = replaces any earlier handler on that listener, so calling
                // Init again does not add a second one.
                UIEventListener.Get(m_uiClickObj).onClick = OnClickDetail;
            }
        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            EventClickDetail = null; 
            base.Release();
        }
        public void SetInfo(EscortRobber rob)
        {
            info = rob;
            this.SetLevelAndLvBg(rob.peakLevel, rob.level);
            // The head icon keeps its old sprite if the sprite is missing or the career is not in
            // the RoleBase table.
            if (null != m_uiSpriteIcon && AData<RoleBase>.Dict.ContainsKey(rob.RoleCareer))
            {
                RoleBase aBase = null;
                if (AData<RoleBase>.Dict.TryGetValue(rob.RoleCareer, out aBase))
                {
                    SetIcon(m_uiSpriteIcon,aBase.GetHeadIconBySex((E_Sex)rob.RoleSex));
                }
            }
            if(null != m_uiLabelName)
            {
                m_uiLabelName.text = rob.RobberName;
            }

            if(null != m_uiLabelPower)
            {
                m_uiLabelPower.text = rob.combatPower.ToString();
            }

        }

        /// <summary>
        /// The helper below decides the level to display and whether it counts as a peak level. The
        /// bool only switches the peak background on or off.
        /// </summary>
        private void SetLevelAndLvBg(int peakLv,int NormalLv)
        {
            // This starts at 0, so 0 is shown if the helper does not write a value through the ref
            // argument.
            int aLevel = 0;
            bool bPeaklv = CommonLogicDesigner.GetOtherPlayerLevel(NormalLv, peakLv, ref aLevel);
            if (bPeaklv)
            {
                CommonDesigner.SetObjectVisable(m_uiPeakLevelBg.gameObject, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiPeakLevelBg.gameObject, false);
            }


            // The label shows whichever level the helper chose, either the peak level or the
            // normal one.
            if (null != m_uiLabelLevel)
            {
                m_uiLabelLevel.text = aLevel.ToString();
            }

        }

        #endregion
        #region 私有方法


        void OnClickDetail(UnityEngine.GameObject go)
        {
            // The null check makes a click do nothing when no one has subscribed, or after Release
            // has cleared the delegate.
            if (null != EventClickDetail)
            {
                EventClickDetail.Invoke(info);
            }
        }
        #endregion
    }
}
