/*
 * One entry in the wing list that can show either a wing (CWingInfo) or a polyspirit
 * (CWingPolyspiritInfo). Each Setup overload fills the shared name, icon, background, level and
 * lock-state nodes and keeps only its own info, which ResetRedPoint then uses to choose the
 * red-point query. Init must run before Setup, because it fetches the wing logic that the use mark
 * and red points read. A click reports the stored list index to UiWingLogic.SelectOne.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiWingPanel : NGUIPanelBase
    {
        [Header("通用"), SerializeField, Tooltip("选中状态图标")]
        private GameObject m_objSelected;

        [SerializeField, Tooltip("背饰品质底框")]
        private UISprite m_spriteBG;

        [Header("和解锁状态无关的内容"), SerializeField]
        private GameObject m_rootUnAboutLockState;

        [SerializeField, Tooltip("名字")]
        private UILabel m_labelName;

        [SerializeField, Tooltip("背饰图标")]
        private UISprite m_spriteIcon;

        [SerializeField, Tooltip("新图标")]
        private GameObject m_objNew;


        [Header("未解锁相关"), SerializeField, Tooltip("未解锁root节点")]
        private GameObject m_rootUnOpenState;

        [Header("已解锁相关"), SerializeField, Tooltip("已解锁root节点")]
        private GameObject m_rootOpenState;

        [SerializeField, Tooltip("使用中节点")]
        private GameObject m_objUse;

        [SerializeField, Tooltip("强化等级")]
        private UILabel m_labelLevel;


        [Header("敬请期待相关"), SerializeField]
        private GameObject m_rootComingsoon;

        [Header("点击节点"), SerializeField]
        private GameObject m_rootClick;

        [SerializeField, Tooltip("红点，默认隐藏")]
        private GameObject m_objRedPoint;

        // 数据下标
        private int m_nIndex = 0;

        /// <summary>
        /// Fetched in Init; wing Setup and ResetRedPoint both read it.
        /// </summary>
        private RENLABEX.Game.CLogicWing m_aLogicWing;
        // 灵兽的数据对象
        private RENLABEX.Game.CLogicWing.CWingPolyspiritInfo aCurPolyInfo = null;
        // 背饰的数据对象
        private RENLABEX.Game.CLogicWing.CWingInfo m_aWingInfo = null;
 
        public UiWingPanel()
        {

        }

        public override void Init()
        {
            base.Init();
            m_aLogicWing = CGameMaster.Instance.MoudlePlay.LogicWing;
            ToolsForUI.AddClickEvent(m_rootClick, OnClickWing);
            if (m_objSelected)
                m_objSelected.SetActive(false);
        }

        public override void Release()
        {
            // Clearing both infos makes a later ResetRedPoint hide the red point.
            aCurPolyInfo = null;
            m_aWingInfo = null;
            base.Release();
        }

        private void OnClickWing(GameObject go)
        {
            (UiLogic as UiWingLogic).SelectOne(m_nIndex);
        }
        
        // 使用背饰数据对象设置界面
        public void Setup(CLogicWing.CWingInfo aWingInfo, int nIndex)
        {
            // The info is stored before the config check, so a wing without template data keeps
            // this info while the visuals stay unchanged.
            m_aWingInfo = aWingInfo;
            aCurPolyInfo = null;

            m_nIndex = nIndex;

            var config = aWingInfo.GetTemplateData();
            if (config == null )
                return;
            // 设置背景图片
            SetIcon(m_spriteBG, config.Background);

            // 刷新红点
            ResetRedPoint();

            // When IsEffect is false the entry shows only the coming-soon root; name, icon, level
            // and both state roots stay hidden, while the background and red point are already
            // set.
            if (config.IsEffect)
            {
                // 敬请期待相关节点屏蔽
                if (m_rootComingsoon != null)
                    m_rootComingsoon.SetActive(false);
                // 解锁状态无关节点显示
                if(m_rootUnAboutLockState != null)
                    m_rootUnAboutLockState.SetActive(true);

                //设置背饰的名字
                if (m_labelName != null)
                    m_labelName.text = config.Name;
                
                //设置icon
                SetIcon(m_spriteIcon, config.nIconId);

                // The new mark only shows for a wing flagged IsNew that is not yet open.
                if (m_objNew != null)
                    m_objNew.SetActive(config.IsNew && !aWingInfo.IsOpen);

                if (aWingInfo.IsOpen)
                {
                    if (m_rootOpenState != null)
                        m_rootOpenState.SetActive(true);
                    if (m_rootUnOpenState != null)
                        m_rootUnOpenState.SetActive(false);

                    if (m_labelLevel != null)
                    {
                        //设置背饰的等级
                        if (aWingInfo.GetTemplateData().Type == WingsData.E_WingType.Xingwei)
                            m_labelLevel.text = aWingInfo.SurfaceLevel > 0? 
                                CTools.GetTextByStrID(90090623, aWingInfo.SurfaceLevel): string.Empty;
                        else
                            m_labelLevel.text = CTools.GetTextByStrID(90090623, aWingInfo.Level);
                    }
                    //判断是否是装备中的背饰
                    if (m_objUse != null)
                        m_objUse.SetActive(m_aLogicWing.UseWingId == aWingInfo.Id);
                }
                else
                {
                    if (m_rootOpenState != null)
                        m_rootOpenState.SetActive(false);
                    if (m_rootUnOpenState != null)
                        m_rootUnOpenState.SetActive(true);
                }
            }
            else
            {
                // 敬请期待相关节点显示
                if (m_rootComingsoon != null)
                    m_rootComingsoon.SetActive(true);
                // 解锁状态无关节点屏蔽
                if (m_rootUnAboutLockState != null)
                    m_rootUnAboutLockState.SetActive(false);
                // 已解锁节点屏蔽
                if (m_rootOpenState != null)
                    m_rootOpenState.SetActive(false);
                // 未解锁节点屏蔽
                if (m_rootUnOpenState != null)
                    m_rootUnOpenState.SetActive(false);
            }
        }

        // 使用灵兽数据对象设置界面
        public void Setup(RENLABEX.Game.CLogicWing.CWingPolyspiritInfo aPolyInfo, int nIndex)
        {
            m_nIndex = nIndex;
            // Returns before the infos are stored, so only m_nIndex changes when the polyspirit
            // has no data.
            var config = aPolyInfo.GetPolyspiritData();
            if (config == null)
                return;
            aCurPolyInfo = aPolyInfo;
            m_aWingInfo = null;

            SetIcon(m_spriteBG, config.circle_quality);

            // 刷新红点
            ResetRedPoint();

            // 敬请期待相关节点屏蔽
            if (m_rootComingsoon != null)
                m_rootComingsoon.SetActive(false);
            // 解锁状态无关节点显示
            if (m_rootUnAboutLockState != null)
                m_rootUnAboutLockState.SetActive(true);

            //设置灵兽的名字
            if (m_labelName != null)
                m_labelName.text = config.Name;

            //设置icon
            SetIcon(m_spriteIcon, config.circle_icon);

            if (m_objNew != null)
                m_objNew.SetActive(false);

            // A polyspirit counts as open once its Level is above zero; it never shows the new or
            // in-use marks.
            if (aPolyInfo.Level > 0)
            {
                if (m_rootOpenState != null)
                    m_rootOpenState.SetActive(true);
                if (m_rootUnOpenState != null)
                    m_rootUnOpenState.SetActive(false);

                if (m_labelLevel != null)
                {
                    //设置灵兽的等级
                    m_labelLevel.text = CTools.GetTextByStrID(90090623, aPolyInfo.Level);
                }
                //灵兽不显示使用中
                if (m_objUse != null)
                    m_objUse.SetActive(false);
            }
            else
            {
                if (m_rootOpenState != null)
                    m_rootOpenState.SetActive(false);
                if (m_rootUnOpenState != null)
                    m_rootUnOpenState.SetActive(true);
            }
        }

        public void SetSelectState(bool state)
        {
            if (m_objSelected != null)
                m_objSelected.SetActive(state);
        }

        /// <summary>
        /// The polyspirit info is checked first, then the wing info; with neither set the red point
        /// is hidden.
        /// </summary>
        public void ResetRedPoint()
        {
            if (aCurPolyInfo != null)
                CTools.SetActive(m_objRedPoint, m_aLogicWing.GetPolyRedPointState(aCurPolyInfo));
            else if(m_aWingInfo != null)
                CTools.SetActive(m_objRedPoint, m_aLogicWing.GetWingInfoRedPointState(m_aWingInfo));
            else
                CTools.SetActive(m_objRedPoint, false);
        }
    }
}
