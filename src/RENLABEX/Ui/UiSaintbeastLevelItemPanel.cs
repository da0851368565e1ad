/*
 * Shows one saintbeast level as an icon whose sprite comes from the level's value, marked as
 * selected when its ID equals the current saintbeast's level. Init takes the owning
 * UiSaintbeastMainLogic, which SetUp needs for that comparison.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSaintbeastLevelItemPanel : NGUIPanelBase
    {

        [Header("等级图片“天/地/人/神/鬼..”")]
        [SerializeField]
        private UISprite m_uiLevelIcon;

        [Header("选中图标")]
        [SerializeField]
        private GameObject m_uiSelectIcon;

        [Header("强化特效")]
        [SerializeField]
        private UiEffectLoadPanel m_uiEffect;


        private UiSaintbeastMainLogic m_iLogic;
        private RENLABEX.Data.IdAndIntValue m_aData;

        public int Level
        {
            get
            {
                // Returns -1 before SetUp and after Release, which clears the data.
                return m_aData != null ? m_aData.nID : -1;
            }
        }


        public override void Init()
        {
            base.Init();

            if (UiLogic != null)
            {
                // The cast throws if the panel's UI logic is of another type. With no UI logic,
                // m_iLogic stays null and SetUp cannot read the current level.
                m_iLogic = (UiSaintbeastMainLogic)UiLogic;
            }
        }

        public void SetUp(RENLABEX.Data.IdAndIntValue aData)
        {
            //属性：数据IdAndIntValue
            m_aData = aData;

            //等级icon
            SetIcon(m_uiLevelIcon, aData.nValue);

            //选中状态
            CommonDesigner.SetObjectVisable(m_uiSelectIcon, aData.nID == m_iLogic.MoudlePlay.LogicSaintbeast.CurSaintbeastInfo.SaintbeastLevel);

            if (m_uiEffect != null)
            {
                // The effect is hidden at setup and is shown only by PlayEffect.
                m_uiEffect.SetActive(false);
            }
        }
        /// <summary>
        /// 激活成功时播放特效
        /// </summary>
        public void PlayEffect()
        {
            if (m_uiEffect != null)
            {
                m_uiEffect.SetActive(true);
            }
        }


        public override void Release()
        {
            m_aData = null;

            if (m_uiEffect  != null)
            {
                m_uiEffect.Release();
            }

            base.Release();
        }


    }
}
