/*
 * Holds inspector references for one expedition level card and has no behaviour of its own. They
 * cover the card toggle, the blue and red win-point backgrounds with the point count, and a card
 * shimmer effect. There are two model anchors, one for motorbike plus rider and one for the rider
 * alone. A model info block holds combat power, name, level, start-challenge and double-reward
 * objects. The rest are a reward block with a chest effect, a special-level block with enemy total
 * power, invite and give-up, and the card position data.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiExpeditionLevelPanel : NGUIPanelBase
    {
        [Header("卡片公用区")]
        [SerializeField, Tooltip("卡片toggle")]
        private UIToggle m_uiToggle = null;

        [SerializeField, Tooltip("胜点蓝Bg")]
        private GameObject m_objPointBlue = null;

        [SerializeField, Tooltip("胜点红Bg")]
        private GameObject m_objPointRed = null;

        [SerializeField, Tooltip("胜点数")]
        private UILabel m_uiPointLeft = null;

        [SerializeField, Tooltip("卡片流光特效")]
        private UiEffectLoadPanel m_uiCardEffect = null;


        [Header("模型挂点")]
        [SerializeField, Tooltip("模型挂点（摩托车+人）")]
        private GameObject m_uiModelHost = null;

        [SerializeField, Tooltip("只有人模型挂点")]
        private GameObject m_uiRoleModelHost = null;

        [Header("模型展示信息")]
        [SerializeField, Tooltip("模型展示root")]
        private GameObject m_objShowRoot = null;

        [SerializeField, Tooltip("战力")]
        private UILabel m_uiGsNum = null;

        [SerializeField, Tooltip("名字")]
        private UILabel m_uiName = null;

        [SerializeField, Tooltip("等级")]
        private UILabel m_uiLevel = null;

        [SerializeField, Tooltip("开始挑战")]
        private GameObject m_objStartChallenge = null;
        
        [SerializeField, Tooltip("双倍奖励obj")]
        private GameObject m_objDouble = null;


        [Header("奖励展示信息")]
        [SerializeField, Tooltip("奖励展示root")]
        private GameObject m_objRewardRoot = null;

        [SerializeField, Tooltip("宝箱特效")]
        private UiEffectLoadPanel m_uiGetEffect = null;

        [Header("特殊关卡展示信息")]
        [SerializeField, Tooltip("特殊关卡root")]
        private GameObject m_objSpecialRoot = null;

        [SerializeField, Tooltip("敌方总战力")]
        private UILabel m_uiEnemyTotalGsNum = null;

        [SerializeField, Tooltip("邀请组队")]
        private GameObject m_objInvite = null;

        [SerializeField, Tooltip("放弃")]
        private GameObject m_objGiveUp = null;

        [Header("卡片位置数据")]
        [SerializeField]
        private UiExpeditionTransformInfo[] m_arrPosInfos = new UiExpeditionTransformInfo[3];
    }
}
