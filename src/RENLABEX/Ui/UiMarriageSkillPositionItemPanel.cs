/*
 * One engraving-position slot in the marriage skill window. SetData shows exactly one of the
 * locked, plus-sign or engraved sprites by state. It then shows the unlock button by slot type
 * (type 1 also needs the required level, type 2 only needs to be locked), picks the background,
 * and sets the engraved skill's icon. SetCheck highlights the slot when it is the logic's current
 * position and may show a locked notice. Clicking the slot asks the logic to select it. Clicking
 * unlock either opens the item-unlock dialog or sends the unlock message.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using LiteCommon;
using LiteExtra;
using UnityEngine.UI;
namespace RENLABEX.Ui
{
    public class UiMarriageSkillPositionItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("每一个技能孔位")]
        [Tooltip("选中自身挂点")]
        GameObject m_objSelectSelf;
        [SerializeField]
        [Tooltip("镌刻的技能")]
        UISprite m_SprSkillUsed;
        [SerializeField]
        [Tooltip("可镌刻技能+号")]
        UISprite m_SprSkillCanUse;
        [SerializeField]
        [Tooltip("锁定")]
        UISprite m_SprSkillCanNotUse;
        [SerializeField]
        [Tooltip("解锁按钮")]
        GameObject m_objUnLockBtn;

        [SerializeField]
        [Tooltip("普通背景")]
        UISprite m_SprSkillNormalBG;
        [SerializeField]
        [Tooltip("特殊背景(可购买)")]
        UISprite m_SprSkillSpecialBG;
        [SerializeField]
        [Tooltip("选中背景")]
        UISprite m_SprSkillCheck;

        [SerializeField]
        [Tooltip("解锁特效")]
        UiEffectLoadPanel m_EffectUnLock;
        [SerializeField]
        [Tooltip("镌刻特效")]
        UiEffectLoadPanel m_EffectUse;

        /// <summary>
        /// Cached in Init. SetData and SetCheck read CurMarriageGoodLevel and CurSkillInfo from it,
        /// so Init must run before SetData.
        /// </summary>
        UiMarriageSkillMainLogic m_uiLogic;
        MarriageSkillPositionInfo skillInfo;

        /// <summary>
        /// The main designer matches incoming position updates against this value. It is set only
        /// when skillData exists and is reset to 0 on Release.
        /// </summary>
        public int skillPositionId;

        MarrySkillData data;

        /// <summary>
        /// 点击的时候是否显示tip
        /// </summary>
        bool ShowTip;

        public override void Init()
        {
            m_uiLogic = this.UiLogic as UiMarriageSkillMainLogic;
            ToolsForUI.AddClickEvent(m_objSelectSelf, OnSelectPosition);
            ToolsForUI.AddClickEvent(m_objUnLockBtn, OnClickUnLock);
            base.Init();
        }

        public override void Release()
        {
            if (m_EffectUnLock != null) { m_EffectUnLock.Release(); }
            if (m_EffectUse != null) { m_EffectUse.Release(); }
            data = null;
            skillInfo = null;
            skillPositionId = 0;
            base.Release();
        }

        public void SetData(MarriageSkillPositionInfo _info, bool isShowTip = false)
        {
            skillInfo = _info;
            if (skillInfo != null)
            {
                ShowTip = isShowTip;
                // The three states are shown as mutually exclusive sprites: Locking is locked, CanUse
                // shows the plus sign, and Used shows the engraved icon.
                ToolsForUI.FastSetActive(m_SprSkillCanNotUse,skillInfo.state == MarriageSkillPoistionState.Locking);
                ToolsForUI.FastSetActive(m_SprSkillCanUse, skillInfo.state == MarriageSkillPoistionState.CanUse);

                ToolsForUI.FastSetActive(m_SprSkillUsed, skillInfo.state == MarriageSkillPoistionState.Used);

                if (skillInfo.skillData != null)
                {
                    if (skillInfo.skillData.type == 1)
                    {
                        // Type 1 shows the unlock button only when the slot is locked and the
                        // level is reached. For example, unlock_level 3 hides it at level 2 and
                        // shows it at level 3.
                        var hasLevel = skillInfo.skillData.unlock_level <= m_uiLogic.CurMarriageGoodLevel;
                        CommonDesigner.SetObjectVisable(m_objUnLockBtn, skillInfo.state == MarriageSkillPoistionState.Locking && hasLevel);
                    }
                    else if (skillInfo.skillData.type == 2)
                    {
                        // Type 2 shows the button whenever the slot is locked, at any level.
                        var hasGoods = skillInfo.state == MarriageSkillPoistionState.Locking;
                        CommonDesigner.SetObjectVisable(m_objUnLockBtn, hasGoods);
                    }
                    skillPositionId = skillInfo.Skillid;
                    // Any type other than 1 gets the special background.
                    var isNormal = skillInfo.skillData.type == 1;
                    ToolsForUI.FastSetActive(m_SprSkillNormalBG, isNormal);
                    ToolsForUI.FastSetActive(m_SprSkillSpecialBG, !isNormal);

                    if (skillInfo.state == MarriageSkillPoistionState.Used)
                    {
                        // Looks up the engraved skill by UseSkillId to get its icon.
                        AData<RENLABEX.Data.MarrySkillData>.Dict.TryGetValue(skillInfo.UseSkillId, out data);
                        SetIcon(m_SprSkillUsed, data.icon);
                    }
                }

                SetCheck();
            }
            else
            {
                // Null info only logs an error. The sprites, buttons and ShowTip keep their
                // earlier values.
                BLog.E("孔位数据错误");
            }
        }

        public void SetCheck()
        {
            bool isCheck = false;
            // With no current position, nothing is highlighted.
            if (m_uiLogic.CurSkillInfo != null)
            {
                isCheck = skillInfo.Skillid == m_uiLogic.CurSkillInfo.Skillid;
            }
            ToolsForUI.FastSetActive(m_SprSkillCheck, isCheck);
            // The notice needs all three conditions: this slot is selected, it is locked, and
            // ShowTip is set. The notice text is formatted with unlock_level.
            if (isCheck && skillInfo.state == MarriageSkillPoistionState.Locking && ShowTip)
            {
                m_uiLogic.m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90200884, skillInfo.skillData.unlock_level),0,true,false);
            }
        }

        void OnSelectPosition(GameObject go)
        {
            // The logic decides the current position, and this handler does not change the
            // highlight itself.
            m_uiLogic.SetCurPosition(skillInfo);
        }

        public void ShowUnLockEffect()
        {
            if (m_EffectUnLock != null)
            {
                m_EffectUnLock.SetActive(true);
            }
        }

        public void ShowUseEffect()
        {
            if (m_EffectUse != null)
            {
                m_EffectUse.SetActive(true);
            }
        }

        void OnClickTrue()
        {
            // Opens the item-unlock dialog with this slot's info.
            m_uiLogic.m_iMoudlePlay.SocialLogic.MarryLogic.UiMarriageSkillUnLockLogic.Open(skillInfo);
        }

        void OnClickUnLock(GameObject go)
        {
            // Only type 2 below the required level opens the dialog. For example, unlock_level 4
            // at level 2 opens it. Type 2 at level 4 or above, and any type 1 slot, send the
            // unlock message directly.
            if (skillInfo.skillData.type == 2 
                && skillInfo.skillData.unlock_level> m_uiLogic.CurMarriageGoodLevel)
            {
                OnClickTrue();
                return;
            }
            m_uiLogic.SendUnLockMsg(skillPositionId);
        }
    }
}
