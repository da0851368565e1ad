/*
 * Shows one skill slot: an icon taken from a SkillTemplate found by id and cached, a lock overlay
 * with a grayed icon while locked, and a click on the icon that opens a skill detail window. The
 * unlock effect plays only when the lock goes from true to false after the first BLock assignment
 * since creation or Release, so the first setup of an already unlocked slot does not play it.
 * Release resets every field so a pooled slot starts fresh.
 */
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 模板技能Item
    /// </summary>
    public class UiFuncTemplateSkillModelPanel : NGUIPanelBase
    {
        /// <summary>
        /// 技能Icon
        /// </summary>
        [HeaderAttribute("icon")]
        [SerializeField]
        private RenlabexUISprite m_Icon;

        /// <summary>
        /// 锁、
        /// </summary>
        [HeaderAttribute("锁")]
        [SerializeField]
        private GameObject m_Lock;

        [HeaderAttribute("解锁特效挂点")]
        [SerializeField]
        private GameObject m_goUnlockEffectAttachment;


        /// <summary>
        /// Cached template, filled on demand by SkillTemp and cleared when the id changes or on
        /// Release.
        /// </summary>
        private SkillTemplate m_templateSkill;

        /// <summary>
        /// 技能Id
        /// </summary>
        private int nSkillId = 0;

        /// <summary>
        /// 锁定
        /// </summary>
        private bool bLock = true;

        /// <summary>
        /// Stays true until the first BLock assignment, so that assignment never plays the unlock
        /// effect.
        /// </summary>
        private bool bFirstSetUp = true;
        /// <summary>
        /// 技能数据
        /// </summary>
        public SkillTemplate SkillTemp
        {
            get
            {
                if (m_templateSkill == null)
                {
                    // A failed lookup leaves the cache null, so the lookup is retried on the next
                    // read.
                    LiteExtra.AData<SkillTemplate>.Dict.TryGetValue(nSkillId, out m_templateSkill);
                }

                return m_templateSkill;
            }
        }

        public int SkillId
        {
            get { return nSkillId; }
            set
            {
                // The cached template is cleared when the id changes, so the next access looks it up anew.
                if (nSkillId != value)
                {
                    m_templateSkill = null;
                }
                nSkillId = value;
                // The icon is refreshed on every assignment, even when the id is unchanged.
                SetSkillIcon();
            }
        }

        public bool BLock
        {
            get { return bLock; }
            set
            {
                // For example, a slot first set up locked plays nothing, and a later assignment of
                // false plays the effect; turning it off and then on restarts it.
                if (bLock && value==false && !bFirstSetUp && this.m_goUnlockEffectAttachment!=null)
                {
                    m_goUnlockEffectAttachment.SetActive(false);
                    m_goUnlockEffectAttachment.SetActive(true);
                }

                bFirstSetUp = false;
                bLock = value;
                SetLockState();
                if (m_Icon != null)
                {
                    // A locked skill shows its icon in gray.
                    m_Icon.gray = bLock;
                }
            }
        }

        public override void Init()
        {
            base.Init();
            // A click on the icon opens the detail window for this slot's skill.
            ToolsForUI.AddClickEvent(m_Icon.gameObject, ShowDetail);
        }

        /// <summary>
        /// 展示技能详情
        /// </summary>
        /// <param name="go"></param>
        void ShowDetail(GameObject go)
        {
            if (SkillTemp == null)
                return;
            // A new detail logic is created on each click and given the cached template before it
            // opens.
            var uiLogic = new UiPetLeaderSkillDetailsLogic(CGameMaster.Instance.MoudlePlay);
            uiLogic.SkillTemplatePlayer = SkillTemp;
            uiLogic.Open();
        }


        /// <summary>
        /// 设置Icon
        /// </summary>
        public void SetSkillIcon()
        {
            if (m_Icon != null && SkillTemp != null)
            {
                SetIcon(m_Icon, SkillTemp.icon, null, false);
            }
        }


        /// <summary>
        /// 设置锁状态
        /// </summary>
        public void SetLockState()
        {
            if (m_Lock != null)
            {
                CTools.SetActive(m_Lock, bLock);
            }
        }

        /// <summary>
        /// 设置技能
        /// </summary>
        /// <param name="skillId">技能Id</param>
        /// <param name="block">解锁状态</param>
        public void SetUp(int skillId, bool block)
        {
            // The id is set before the lock state so the icon is in place before the gray and lock
            // visuals are applied.
            SkillId = skillId;
            BLock = block;
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Resetting this flag makes the next SetUp count as the first, so a reused slot does
            // not play the unlock effect on its initial state.
            bFirstSetUp = true;
            nSkillId = 0;
            bLock = true;
            this.m_templateSkill = null;
            if (m_goUnlockEffectAttachment != null)
            {
                m_goUnlockEffectAttachment.SetActive(false);
            }
            base.Release();
        }
    }
}
