/*
 * Drives one emblem-slot cell in a skill upgrade view. Init caches the upgrade logic and routes
 * clicks on the cell to OnClickSlot. Setup takes a slot position record and a skill id and
 * switches the lock, icon, level label, quality frame, background sprites, collider and red point
 * between three states: no slot config, locked, and open with or without an inlaid item. bIsLock,
 * set by Setup, gates both the collider and OnClickSlot, so clicks reach EventClickSlot only for
 * open slots. OnEnable hides both effect objects, and the two Play methods restart them by
 * switching them off and on again.
 */
#define ASSERTS

using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 纹章槽面板
    /// </summary>
    public class UiArmSlotPanel : NGUIPanelBase
    {
        #region 组件变量
        /// <summary>
        /// 选中Obj(选中特效)
        /// </summary>
        [SerializeField]
        [Header("选中Obj(选中特效)")]
        public UISprite m_SelectObj;

        /// <summary>
        /// 常显颜色的Obj(背景图)
        /// </summary>
        [SerializeField]
        [Header("常显颜色的Obj(背景图)")]
        public UISprite m_NormalColorObj; 

        /// <summary>
        /// 锁Obj
        /// </summary>
        [SerializeField]
        [Header("锁Obj")]
        public GameObject m_LockObj;

        /// <summary>
        /// 纹章Icon
        /// </summary>
        [SerializeField]
        [Header("纹章Icon")]
        public UISprite m_ArmIcon;

        /// <summary>
        /// 点击Obj
        /// </summary>
        [SerializeField]
        [Header("点击Obj")]
        public GameObject m_ClickObj;

        /// <summary>
        /// 纹章槽的Obj
        /// </summary>
        [SerializeField]
        [Header("纹章槽的Obj")]
        public GameObject m_SlotObj;

        /// <summary>
        /// 特效
        /// </summary>
        [SerializeField]
        [Header("特效")]
        private GameObject m_uiEffect;

        /// <summary>
        /// 等级解锁说明
        /// </summary>
        [SerializeField]
        [Header("等级解锁说明")]
        public UILabel m_lockLabel;

        /// <summary>
        /// 纹章等级
        /// </summary>
        [SerializeField]
        [Header("纹章等级")]
        public UILabel m_levelLabel;

        /// <summary>
        /// 纹章镶嵌或者替换特效
        /// </summary>
        [SerializeField]
        [Header("纹章镶嵌或者替换特效")]
        private Transform m_uiArmChangeEffect;

        /// <summary>
        /// 品质框
        /// </summary>
        [SerializeField]
        [Header("品质框")]
        private UISprite m_qualityIcon;

        #endregion

        #region  当前组件数据字段

        /// <summary>
        /// 纹章槽位置Id
        /// </summary>
        int m_nPosId = 0;

        /// <summary>
        /// 纹章技能的特效Key
        /// </summary>
        bool m_bEffectKey = false;

        /// <summary>
        /// Set in Init by an as-cast of the base UiLogic, so it is null when the panel's logic is
        /// of any other type.
        /// </summary>
        private UiSkillUpgradeLogic m_iLogic;

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
            set
            {
                m_iMoudlePlay = value;
            }
        }

        /// <summary>
        /// 数据库获取
        /// </summary>
        private SkillGadSlotData m_currentGadSlotData;

        /// <summary>
        /// Loaded lazily by slot position and cached. Setup clears the cache whenever it sets
        /// m_nPosId.
        /// </summary>
        public SkillGadSlotData CurrentGadSlotData
        {
            get
            {
                // TryGetValue leaves the field null when the position id has no row, so a missing
                // entry is looked up again on every get instead of being cached.
                if (m_currentGadSlotData == null)
                {
                    AData<SkillGadSlotData>.Dict.TryGetValue(m_nPosId, out m_currentGadSlotData);
                }

                return m_currentGadSlotData;
            }
        }

        #endregion

        #region 红点

        private UiCommonRedPointPanel m_uiRedPointPanel;

        public UiCommonRedPointPanel RedPointPanel
        {
            get
            {
                // Fetched from this GameObject on first use. If the component is absent, the
                // getter keeps returning null and searches again on each call; Setup checks for
                // that null before touching the red point.
                if(m_uiRedPointPanel == null)
                {
                    m_uiRedPointPanel = gameObject.GetComponent<UiCommonRedPointPanel>();
                }
                return m_uiRedPointPanel;
            }
        }

        #endregion

        /// <summary>
        /// 当前槽位数据
        /// </summary>
        private CSkillArmSlotPositionInfo m_aInfo;

        /// <summary>
        /// 数据结构体
        /// </summary>
        public CSkillArmSlotPositionInfo PositionInfo
        {
            get
            {
                return m_aInfo;
            }
        }

        /// <summary>
        /// 解锁状态 - true 未解锁，false 解锁
        /// </summary>
        [HideInInspector]
        public bool bIsLock = false;  
 
        /// <summary>
        /// 构建
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_iLogic = UiLogic as UiSkillUpgradeLogic;

            // Clicks on the root object go through OnClickSlot, which drops them while bIsLock is
            // true.
            ToolsForUI.AddClickEvent(gameObject, OnClickSlot);

            objEffectKey = false;
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            UiLogic = null;
            EventClickSlot = null;
            // -1 is also the value before any Setup, so a released cell looks the same as a fresh
            // one.
            m_nSkillId = -1;
            m_aInfo = null;  
            base.Release();
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            UIToggle tog = gameObject.GetComponent<UIToggle>();
            if (tog != null)
            {
                // Setup calls this on every refresh, so a reused cell never starts out selected
                // for a new slot.
                tog.Set(false);
            }
        }


        #region 事件
        /// <summary>
        /// 点击槽位的担当者
        /// </summary>
        private void OnClickSlot(GameObject go)
        {
            // Setup sets bIsLock for both locked slots and slots with no config, so neither raises
            // EventClickSlot. Before any Setup, bIsLock is false and m_aInfo is null, so a click
            // would pass null to the handler.
            if (bIsLock)
            {
                return;
            }

            if (EventClickSlot != null)
            {
                EventClickSlot(m_aInfo);
            }
        }

        /// <summary>
        /// 点击槽位后, 委托返回
        /// </summary>
        public delegate void DelegateClickSlot(CSkillArmSlotPositionInfo aArmSlotInfo);
        /// <summary>
        /// 点击slot的触发
        /// </summary>
        public DelegateClickSlot EventClickSlot;

        #endregion

        private bool objEffectKey;

        private int m_nSkillId = -1;
        /// <summary>
        /// 设置该槽位为哪个技能（根据是否解锁控制状态）
        /// </summary>
        public void Setup(CSkillArmSlotPositionInfo aArmSlot, int aSkillId)
        {
            // A null record returns at once and leaves bIsLock, the stored info and all visible
            // widgets as they were.
            if (aArmSlot == null)
            {
                return;
            }
            m_nSkillId = aSkillId;
            m_aInfo = aArmSlot;

            m_nPosId = aArmSlot.slotPositionId;
            // Clearing the cache makes CurrentGadSlotData reload for the new position id on its
            // next read.
            m_currentGadSlotData = null;

            // The icon is shown first and then hidden by the branches below that have nothing to
            // show. When ArmGadSlot is null the slot is shown empty and locked before returning.
            CommonDesigner.SetObjectVisable(m_ArmIcon, true);

            Reset();

            if (aArmSlot.ArmGadSlot == null)
            {
                bIsLock = true;
                CommonDesigner.SetObjectVisable(m_LockObj, true);
                CommonDesigner.SetObjectVisable(m_lockLabel, false);
                CommonDesigner.SetObjectVisable(m_ArmIcon, false);
                CommonDesigner.SetObjectVisable(m_levelLabel, false);
                CommonDesigner.SetObjectVisable(m_qualityIcon, false);
                // This path returns before the shared collider and red-point steps at the end, so
                // it turns off the collider itself and leaves the red point untouched.
                BoxCollider nullSlotCollider = gameObject.GetComponent<BoxCollider>();
                if (nullSlotCollider != null)
                {
                    nullSlotCollider.enabled = false;
                }
                return;
            }

            // Read here but used only by the locked branch to build the unlock text.
            int nUnlockLevel = aArmSlot.ArmGadSlot.gadLevelLimit;
            if (aArmSlot.m_bOpen)
            {
                bIsLock = false;
                //锁定状态解除
                CommonDesigner.SetObjectVisable(m_LockObj, false);
                CommonDesigner.SetObjectVisable(m_lockLabel, false);

                // An itemConfigId of 0 is treated as empty: the slot is open but shows only its
                // background.
                if (m_aInfo.itemConfigId != 0)
                {

                    // Without model data, the icon, level and quality frame are hidden.
                    if (m_aInfo.armItemInfo.AModelData != null)
                    {
                        SetIcon(m_ArmIcon, m_aInfo.armItemInfo.AModelData.icon.iId);

                        CommonDesigner.SetObjectVisable(m_levelLabel, true);
                        if (m_levelLabel != null)
                        {
                            // aArmSlot and m_aInfo are the same object at this point. For example,
                            // nLevel 5 gives the text "LV.5".
                            m_levelLabel.text = "LV." + aArmSlot.armItemInfo.nLevel.ToString();
                        }


                        //品质框
                        if (m_qualityIcon != null)
                        {
                            // slotType is passed as the emblem type. Quality values outside 2 to
                            // 6, or types other than Attack and Assist, yield 0, and the frame is
                            // then hidden.
                            int nQualityIconId = GetQualityIconIdByArmTypeAndItemId(aArmSlot.ArmGadSlot.slotType, aArmSlot.armItemInfo.nQuality);

                            if (nQualityIconId == 0)
                            {
                                CommonDesigner.SetObjectVisable(m_qualityIcon, false);
                            }
                            else
                            {
                                CommonDesigner.SetObjectVisable(m_qualityIcon, true);

                                SetIcon(m_qualityIcon, nQualityIconId);
                            }
                        }
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(m_ArmIcon, false);
                        CommonDesigner.SetObjectVisable(m_levelLabel, false);
                        CommonDesigner.SetObjectVisable(m_qualityIcon, false);
                    }

                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_ArmIcon, false);
                    CommonDesigner.SetObjectVisable(m_levelLabel, false);
                    CommonDesigner.SetObjectVisable(m_qualityIcon, false);
                }
            }
            else
            {
                bIsLock = true;
                //锁定状态
                CommonDesigner.SetObjectVisable(m_LockObj, true);
                CommonDesigner.SetObjectVisable(m_lockLabel, true);
                CommonDesigner.SetObjectVisable(m_ArmIcon, false);
                CommonDesigner.SetObjectVisable(m_levelLabel, false);
                CommonDesigner.SetObjectVisable(m_qualityIcon, false);

                if (m_lockLabel != null)
                {
                    //判断是否是巅峰解锁等级
                    if (nUnlockLevel > 1000000)
                    {
                        m_lockLabel.text = CTools.GetTextByStrID(90170835, nUnlockLevel - 1000000);
                    }
                    else
                    {
                        m_lockLabel.text = CTools.GetTextByStrID(90170423, nUnlockLevel);
                    }
                }
            }
            //判断是否是攻击技能槽位和辅助技能槽位（修改背景色）
            if (aArmSlot.ArmGadSlot.slotType == 1)
            {
                //攻击技能背景色（紫色）
                SetIcon(m_NormalColorObj, 91204846);
                SetIcon(m_SelectObj, 91204847);
            }
            // Types 1 and 2 each replace both the background sprite and the selected sprite. Any
            // other slot type keeps whatever sprites the cell had from its previous Setup.
            if (aArmSlot.ArmGadSlot.slotType == 2)
            {
                //辅助技能背景色（橙色）
                SetIcon(m_NormalColorObj, 91204844);
                SetIcon(m_SelectObj, 91204845);
            }

            //设置是否锁定状态
            BoxCollider bCollider = gameObject.GetComponent<UIToggle>().GetComponent<BoxCollider>();
            // The collider is looked up through the UIToggle's object. A locked slot loses it so
            // it takes no clicks; an open slot gets it back, which matters when a reused cell goes
            // from locked to open.
            if (bCollider != null)
            {
                bCollider.enabled = !bIsLock;
            }

            if (RedPointPanel != null)
            {
                // SetRedPoint runs on the record before its RedKey is handed to the red-point
                // panel.
                aArmSlot.SetRedPoint();

                RedPointPanel.RedPointStateChange(aArmSlot.RedKey);
            }
               
        }

        /// <summary>
        /// 获取纹章品质id
        /// </summary>
        /// <returns></returns>
        private int GetQualityIconIdByArmTypeAndItemId(int armType, int quality)
        {
            // Each of the two emblem types maps quality values 2 through 6 to one sprite id
            // apiece. Every other combination returns 0, which Setup treats as "no frame".
            if (armType == (int)EArmType.Attack)
            {
                switch (quality)
                {
                    case 2:
                        return 91205231;

                    case 3:
                        return 91205232;

                    case 4:
                        return 91205233;

                    case 5:
                        return 91205234;

                    case 6:
                        return 91205235;

                    default:
                        return 0;
                }
            }
            if (armType == (int)EArmType.Assist)
            {
                switch (quality)
                {
                    case 2:
                        return 91205236;

                    case 3:
                        return 91205237;

                    case 4:
                        return 91205238;

                    case 5:
                        return 91205239;

                    case 6:
                        return 91205240;

                    default:
                        return 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// 当物体激活时，将升级特效设为非激活状态
        /// </summary>
        void OnEnable()
        {
            if (m_uiEffect != null)
            {
                // Both effects start hidden whenever the panel is enabled, so they become visible
                // only through the Play methods below.
                m_uiEffect.gameObject.SetActive(false);
            }

            if (m_uiArmChangeEffect != null)
            {
                m_uiArmChangeEffect.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 播放纹章升级成功的特效
        /// </summary>
        public void PlayLevelUpSuccessEffect()
        {
            if (m_uiEffect != null)
            {
                // Turning the object off first makes the following SetActive(true) a real
                // activation even if the effect is still showing, so each call starts it afresh.
                m_uiEffect.gameObject.SetActive(false);
                m_uiEffect.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 播放纹章镶嵌或者替换成功的效果
        /// </summary>
        public void PlayInlayOrChangeArmSuccessEffect()
        {
            if (m_uiArmChangeEffect != null)
            {
                // Uses the same off-then-on sequence as the level-up effect, so a repeated inlay
                // or swap replays from the start.
                m_uiArmChangeEffect.gameObject.SetActive(false);
                m_uiArmChangeEffect.gameObject.SetActive(true);
            }
        }
    }
}
