/*
 * Drives one skill slot icon that can show a pet skill, a pet info entry or a leader skill. The
 * stored state m_ePetType decides which overlay objects are visible and what a click on the slot
 * does: nothing when locked, open skill study for an empty slot, or show the skill item's tips
 * otherwise. The lock and unlock buttons record the choice in m_aSelectLockPetSkill and then
 * invoke the callback given to SetUpSkill, which reads that flag. Init prepares the effect panel
 * and Release switches it off and restores the icon colour.
 */
namespace RENLABEX.Ui
{
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class UiPetSkillModelPanel : NGUIPanelBase
    {
        /// <summary>
        /// Replaced on every pet-skill SetUpSkill call, so passing no callback there clears it and
        /// disables the lock buttons.
        /// </summary>
        private System.Action<UiPetSkillModelPanel> EventClick;
        [SerializeField, Tooltip("技能图标")]
        private RenlabexUISprite m_uiSkillIcon;
        [SerializeField, Tooltip("技能背景")]
        private UISprite m_uiSkillBg;
        [SerializeField, Tooltip("装备技能的开关")]
        private GameObject m_uiHasSkillSwitch;
        [SerializeField, Tooltip("装备锁的开关")]
        private GameObject m_uiLockSkillSwitch;
        [SerializeField, Tooltip("装备设置的开关 （+）")]
        private GameObject m_uiSetUpSkillSwitch;
        [SerializeField, Tooltip("技能等级")]
        private UILabel m_uiLevel;
        [SerializeField, Tooltip("技能的碰撞")]
        private GameObject m_uiBtnSkillCollider;
        [SerializeField, Tooltip("锁定按钮")]
        private GameObject m_uiBtnSetUpLock;
        [SerializeField, Tooltip("解除锁定按钮")]
        private GameObject m_uiBtnCanelLock;
        [SerializeField, Tooltip("特效")]
        private UiEffectLoadPanel m_uiEffectPanel;
        public RENLABEX.Game.CPetSkillModel aPetSkillModel;
        public E_PetSkillState m_ePetType;
        private RENLABEX.Game.CPetModel m_aSelectPet;
        /// <summary>
        /// Read by the EventClick receiver: true after the lock button, false after the unlock
        /// button.
        /// </summary>
        public bool m_aSelectLockPetSkill;

        private void OnClickCanelLock(GameObject go)
        {
            // The flag changes only when a receiver exists, so without a callback a click leaves
            // it untouched.
            if (this.EventClick != null)
            {
                this.m_aSelectLockPetSkill = false;
                this.EventClick(this);
            }
        }

        private void OnClickSetUpLock(GameObject go)
        {
            if (this.EventClick != null)
            {
                this.m_aSelectLockPetSkill = true;
                this.EventClick(this);
            }
        }

        private void OnClickSkillCollider(GameObject go)
        {
            // Needs a selected pet, which only the pet-skill SetUpSkill stores; slots set up any
            // other way ignore clicks here.
            if (this.m_aSelectPet != null)
            {
                switch (this.m_ePetType)
                {
                    case E_PetSkillState.Lock:
                        return;

                    // An empty slot opens the skill study window for the selected pet's SpriteID.
                    case E_PetSkillState.Add:
                        RENLABEX.Game.CGameMaster.Instance.MoudlePlay.PetLogic.UIPetStudySkillLogic.Open(this.m_aSelectPet.SpriteID);
                        return;

                    case E_PetSkillState.Equip:
                    case E_PetSkillState.SetUpLock:
                    case E_PetSkillState.CanelLock:
                        // Any other state, including None, falls out of the switch and does
                        // nothing.
                        if ((this.aPetSkillModel != null) && (this.aPetSkillModel.TempLate != null))
                        {
                            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(this.aPetSkillModel.TempLate.SkillItemTempLate, null, null, false, true, false, false, 1);
                        }
                        return;
                }
            }
        }

        public override void Init()
        {
            if (this.m_uiEffectPanel != null)
            {
                this.m_uiEffectPanel.UiLogic = base.UiLogic;
                this.m_uiEffectPanel.Init();
            }
            base.Init();
        }

        public void PlayEffect()
        {
            // The effect is turned on only for a slot holding a skill with a template; empty slots
            // stay without an effect.
            if (((this.m_uiEffectPanel != null) && (this.aPetSkillModel != null)) && (this.aPetSkillModel.TempLate != null))
            {
                this.m_uiEffectPanel.SetUpEffectShowSwitch(true);
            }
        }

        public override void Release()
        {
            if (this.m_uiEffectPanel != null)
            {
                this.m_uiEffectPanel.SetUpEffectShowSwitch(false);
                this.m_uiEffectPanel.Release();
            }
            // Clears grey so a pooled or reused panel does not keep a greyed icon.
            this.SetIconGray(false);
            base.Release();
        }

        public void SetIconGray(bool bGray)
        {
            if (this.m_uiSkillIcon != null)
            {
                this.m_uiSkillIcon.gray = bGray;
            }
        }

        /// <summary>
        /// None means "reapply the stored state", so a caller can refresh the overlays after
        /// changing m_ePetType directly.
        /// </summary>
        public void SetShowSwitch(E_PetSkillState eType = E_PetSkillState.None)
        {
            if (eType == E_PetSkillState.None)
            {
                eType = this.m_ePetType;
            }
            this.SetUpLock(eType);
            this.SetUpShowSwitch(eType);
        }

        /// <summary>
        /// Shows a pet's icon and quality with the Equip overlays, but does not change m_ePetType;
        /// a null aData leaves the panel as it was.
        /// </summary>
        public void SetUp(RENLABEX.Data.PetInfoData aData, Action<RENLABEX.Data.PetInfoData> _callback = null)
        {
            if (aData != null)
            {
                base.SetIcon(this.m_uiSkillIcon, aData.nPetIcon, null, false);
                this.SetQualityIcon(this.m_uiSkillBg, aData.nPetQuality);
                this.SetUpLock(E_PetSkillState.Equip);
                this.SetUpShowSwitch(E_PetSkillState.Equip);
                // The collider's handler is replaced only when a callback is given; otherwise a
                // handler bound by an earlier setup stays in place.
                if ((this.m_uiBtnSkillCollider != null) && (_callback != null))
                {
                    UIEventListener.Get(this.m_uiBtnSkillCollider).onClick = delegate (GameObject go) {
                        if ((aData != null) && (_callback != null))
                        {
                            _callback(aData);
                        }
                    };
                }
            }
        }

        public void SetUp(int nPetModelId, Action<RENLABEX.Data.PetInfoData> _callback = null)
        {
            RENLABEX.Data.PetInfoData data = null;
            // An unknown id leaves data null, which the overload above treats as a no-op.
            LiteExtra.AData<RENLABEX.Data.PetInfoData>.Dict.TryGetValue(nPetModelId, out data);
            this.SetUp(data, _callback);
        }

        public void SetUpLock(E_PetSkillState eType)
        {
            // Each button is visible only in its own state, so every other state, None included,
            // hides both.
            CommonDesigner.SetObjectVisable(this.m_uiBtnSetUpLock, eType == E_PetSkillState.SetUpLock);
            CommonDesigner.SetObjectVisable(this.m_uiBtnCanelLock, eType == E_PetSkillState.CanelLock);
        }

        public void SetUpSkill(RENLABEX.Game.CPetModel aSelectPet, RENLABEX.Game.CPetSkillModel nPetSkillModel, E_PetSkillState eType = E_PetSkillState.None, Action<UiPetSkillModelPanel> callback = null)
        {
            this.aPetSkillModel = nPetSkillModel;
            this.m_aSelectPet = aSelectPet;
            this.m_ePetType = eType;
            // Without a skill or template the slot falls back to quality 1 and a cleared sprite
            // name, which renders as an empty slot.
            if ((nPetSkillModel != null) && (nPetSkillModel.TempLate != null))
            {
                base.SetIcon(this.m_uiSkillIcon, nPetSkillModel.TempLate.nSkillIcon, null, false);
                this.SetQualityIcon(this.m_uiSkillBg, nPetSkillModel.TempLate.nSkillQuality);
            }
            else
            {
                this.SetQualityIcon(this.m_uiSkillBg, 1);
                if (this.m_uiSkillIcon != null)
                {
                    this.m_uiSkillIcon.spriteName = null;
                }
            }
            // When no separate object is assigned, the icon itself becomes the has-skill overlay,
            // so Equip-type states show the icon and other states hide it.
            if ((this.m_uiSkillIcon != null) && (this.m_uiHasSkillSwitch == null))
            {
                this.m_uiHasSkillSwitch = this.m_uiSkillIcon.gameObject;
            }
            if (this.m_uiLevel != null)
            {
                // Pet skills show no level; only the leader-skill overload shows it.
                CommonDesigner.SetObjectVisable(this.m_uiLevel.gameObject, false);
            }
            if (this.m_uiBtnSetUpLock != null)
            {
                UIEventListener.Get(this.m_uiBtnSetUpLock).onClick = new UIEventListener.VoidDelegate(this.OnClickSetUpLock);
            }
            if (this.m_uiBtnCanelLock != null)
            {
                UIEventListener.Get(this.m_uiBtnCanelLock).onClick = new UIEventListener.VoidDelegate(this.OnClickCanelLock);
            }
            if (this.m_uiBtnSkillCollider != null)
            {
                // Both the collider and the "+" object route to the same handler, which branches
                // on m_ePetType.
                UIEventListener.Get(this.m_uiBtnSkillCollider).onClick = new UIEventListener.VoidDelegate(this.OnClickSkillCollider);
            }
            if (this.m_uiSetUpSkillSwitch != null)
            {
                UIEventListener.Get(this.m_uiSetUpSkillSwitch).onClick = new UIEventListener.VoidDelegate(this.OnClickSkillCollider);
            }
            this.EventClick = callback;
            this.SetUpLock(eType);
            this.SetUpShowSwitch(eType);
            this.SetIconGray(false);
        }

        /// <summary>
        /// A level of -1 means "use the skill's own level". This overload does not store the skill
        /// or change m_ePetType, and a missing skill or template leaves the panel unchanged.
        /// </summary>
        public void SetUpSkill(RENLABEX.Game.CPetLeaderSkillModel aPetLeaderSkill, int nLevel = -1)
        {
            if ((aPetLeaderSkill != null) && (aPetLeaderSkill.TempLate != null))
            {
                base.SetIcon(this.m_uiSkillIcon, aPetLeaderSkill.TempLate.nSkillIcon, null, false);
                this.SetQualityIcon(this.m_uiSkillBg, aPetLeaderSkill.TempLate.nSkillQuality);
                if (nLevel == -1)
                {
                    nLevel = aPetLeaderSkill.nSkillLevel;
                }
                if (this.m_uiLevel != null)
                {
                    CommonDesigner.SetObjectVisable(this.m_uiLevel.gameObject, true);
                    // The label is a localized text fetched by id followed by the level number, so
                    // a level 3 skill shows that text with 3 appended.
                    this.m_uiLevel.text = CTools.GetTextByStrID(90098479) + nLevel.ToString();
                }
                // None hides both lock buttons and all three overlay objects, leaving only icon,
                // background and level.
                this.SetUpLock(E_PetSkillState.None);
                this.SetUpShowSwitch(E_PetSkillState.None);
                this.SetIconGray(false);
            }
        }

        private void SetUpShowSwitch(E_PetSkillState eType)
        {
            // Each overlay is tied to its states: has-skill for Equip, SetUpLock and CanelLock,
            // lock for Lock, and "+" for Add; None shows none of them.
            CommonDesigner.SetObjectVisable(this.m_uiHasSkillSwitch, ((eType == E_PetSkillState.Equip) || (eType == E_PetSkillState.SetUpLock)) || (eType == E_PetSkillState.CanelLock));
            CommonDesigner.SetObjectVisable(this.m_uiLockSkillSwitch, eType == E_PetSkillState.Lock);
            CommonDesigner.SetObjectVisable(this.m_uiSetUpSkillSwitch, eType == E_PetSkillState.Add);
        }
    }
}
