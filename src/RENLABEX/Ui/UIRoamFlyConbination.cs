/*
 * Queues and shows floating words above one target sprite: damage, recovery, buffs, experience,
 * energy, profession and fengshui gains, and kills. Event handlers pick a FlyWordData entry by
 * type or id and hand it to AddFlyWord, which keeps a one-slot queue and a countdown for each
 * entry id. Update drains those queues through UpdateFlyWord, builds each panel through the
 * owner-supplied create callback, then moves every live panel to the target's head projected into
 * the 2D UI camera's space. Panels leave the list when they raise their release event, which also
 * notifies the owner; Release tears down subscriptions, timers and panels.
 */
using System;
using LiteExtra;

namespace RENLABEX.Ui
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;

    using RENLABEX.Game;
    using RENLABEX.Data;

    public class UIRoamFlyConbination : UIRoamCombBase
    {
        public enum FLYWORDTEXT
        {
            FLYWORDTEXT_LEFT,
            FLYWORDTEXT_MIDDLE,
            FLYWORDTEXT_RIGHT
        }

        struct UiRoamFlyTextStruct
        {
            public int m_nIndex;
            public UiRoamHeadInfoFlyTextPanel m_aFlyText;
        }

        public class FlyTxtQueueInfo
        {
            public FlyWordData aData;
            public System.Object[] param;
        }

        public class FlyWordRefreshTime
        {
            public int nId;
            public float fTime;
        }

        public UIRoamHeadInfoExLogic m_uiLogic;
        /// <summary>
        /// Panels currently shown; entries are added by AddFlyTextToList and removed only in
        /// OnFlyTextRelease.
        /// </summary>
        private List<UiRoamHeadInfoFlyTextPanel> m_ltRomeHeadFlyTextList = null;
        private List<UiRoamFlyTextStruct> m_ltUiRoamCritFlyText = new List<UiRoamFlyTextStruct>();

        /// <summary>
        /// One countdown per FlyWordData id that has ever been queued, paired with FlyWordDic by
        /// id; UpdateFlyWord walks this list rather than the dictionary.
        /// </summary>
        private List<FlyWordRefreshTime> m_ltRefreshTime = new List<FlyWordRefreshTime>();

        private Dictionary<int, Queue<FlyTxtQueueInfo>> m_dicFlyWordDic;
        /// <summary>
        /// Created on demand because Release sets the backing field to null, so every access
        /// through here gets a live dictionary.
        /// </summary>
        private Dictionary<int, Queue<FlyTxtQueueInfo>> FlyWordDic
        {
            get
            {
                if (m_dicFlyWordDic == null)
                {
                    m_dicFlyWordDic = new Dictionary<int, Queue<FlyTxtQueueInfo>>();
                }
                return m_dicFlyWordDic;
            }
        }

        public void OnSpriteAddBuff(CSprite sprTarget, CBuffData aData)
        {
            if (sprTarget != null && m_aTargetSprite != null && sprTarget.SpriteId == m_aTargetSprite.SpriteId && aData != null && aData.Template != null)
            {
                FlyWordData _Data = null;

                int _nMainPlayerId = m_uiLogic.MoudlePlay.World.Self.SpriteId;

                // The text id depends on who is involved. On the local player's own head the
                // template's pvalue is used. On another sprite pvalue2 is used only when the local
                // player made the buff, either directly or through a skill sprite it created. Any
                // other buff shows nothing.
                if (_nMainPlayerId == m_aTargetSprite.SpriteId)
                {
                    AData<FlyWordData>.Dict.TryGetValue(aData.Template.pvalue, out _Data);
                }
                else
                {
                    if (aData.nMakerId == _nMainPlayerId)
                    {
                        AData<FlyWordData>.Dict.TryGetValue(aData.Template.pvalue2, out _Data);
                    }
                    else
                    {
                        CSkillSprite _aSkillSprite = CGameMaster.Instance.MoudlePlay.World.GetSprite(aData.nMakerId) as CSkillSprite;
                        if (_aSkillSprite != null && _aSkillSprite.CreaterId == _nMainPlayerId)
                        {
                            AData<FlyWordData>.Dict.TryGetValue(aData.Template.pvalue2, out _Data);
                        }
                    }
                }

                if (_Data != null)
                {
                    AddFlyWord(_Data);
                }
            }
        }

        public void AddEnergy(int energy)
        {
            FlyWordData _Data1 = null;
            // The entry is found by a fixed id, and nothing shows when that entry is missing or
            // the energy is zero or negative.
            if (AData<FlyWordData>.Dict.TryGetValue(92000035, out _Data1))
            {
                if (energy > 0)
                {
                    AddFlyWord(_Data1, energy);
                }
            }
        }

        public void AddProfessionExp(ProfessionInfo info, int increasedExp)
        {
            FlyWordData _Data1 = null;
            if (AData<FlyWordData>.Dict.TryGetValue(92000038, out _Data1))
            {
                AddFlyWord(_Data1, increasedExp);
            }
        }

        public void AddFengshuiExp(int increasedExp)
        {
            FlyWordData _Data1 = null;
            if (AData<FlyWordData>.Dict.TryGetValue(92000039, out _Data1))
            {
                // The extra 1 is passed to the panel as a second text parameter.
                AddFlyWord(_Data1, increasedExp, 1);
            }
        }

        public override void SetData(CSprite sprite, BomberUiLogicBase uilogic)
        {
            // Only the first binding counts; later calls while a target is bound are ignored, so
            // Release must run before rebinding.
            if (m_aTargetSprite != null)
            {
                return;
            }
            if (sprite == null)
            {
                return;
            }
            base.SetData(sprite, uilogic);

            m_uiLogic = uilogic as UIRoamHeadInfoExLogic;
            // base.SetData has already bound the sprite here, so after a failed cast the target
            // stays set but the event subscriptions below are skipped.
            if (m_uiLogic == null)
            {
                LiteCommon.BLog.E("传入的UIRoamHeadInfoExLogic是空的");
                return;
            }

            // These subscriptions are undone in Release under the same type checks; changing one
            // side without the other leaves handlers attached.
            if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.MainPlayer)
            {
                m_uiLogic.EventSpriteExpUpdate += OnExpUpdate;
            }

            if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Monster || 
                m_aTargetSprite.SpriteType == CSprite.ESpriteType.Boss)
            {
                m_aTargetSprite.MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.SPRITE_STATUS_DEAD, _OnDead);
            }
        }

        /// <summary>
        /// Shared across instances and emptied after each use at the end of OnExpUpdate.
        /// </summary>
        static StringBuilder sbs = new StringBuilder();
        private void OnExpUpdate(int nExpAdd, int nExpRatio)
        {
            // A ratio above 10 is shown as a decimal multiplier with an asterisk before each
            // character. For example, 15 gives "1.5" and then "*1*.*5". A ratio of 10 or less uses
            // the plain experience word.
            if (nExpRatio > 10)
            {
                string str = (nExpRatio / 10f).ToString();
                for (int i = 0; i < str.Length; ++i)
                {
                    if (str[i] != '.')
                    {
                        sbs.Append("*");
                        sbs.Append(str[i]);
                    }
                    else
                    {
                        sbs.Append("*.");
                    }
                }

                // The formatted multiplier is passed after the experience amount as a second text
                // parameter.
                AddFlyWord(GetFlyWordDataByOnlyType(E_FlyWordType.WORD_EXP_ADD_ADVANCE), nExpAdd, sbs.ToString());
                sbs.Length = 0;
            }
            else
            {
                AddFlyWord(GetFlyWordDataByOnlyType(E_FlyWordType.WORD_EPX_ADD), nExpAdd);
            }
        }

        public void OnFloatingHurt(int nAimSpriteID, List<CLogicFight.CFloatingHurtInfo> ltInfo)
        {
            // m_aTargetSprite must already be bound when this is called.
            if (nAimSpriteID != m_aTargetSprite.SpriteId)
            {
                return;
            }

            // Takes the first entry caused by the local player. A negative hurt value is treated
            // like no such entry and shows nothing, while zero is shown.
            int nOut = -1;
            for (int i = 0; i < ltInfo.Count; ++i)
            {
                if (((UIRoamHeadInfoExLogic)UiLogic).IsSelf(ltInfo[i].nSpriteId))
                {
                    nOut = ltInfo[i].nHurt;
                    break;
                }
            }
            if (nOut < 0)
            {
                return;
            }

            AddFlyWord(GetFlyWordDataByOnlyType(E_FlyWordType.WORD_FLOATING_HURT), nOut);
        }

        public void OnSpriteRecovery(CSprite aSprite, CLogicFight.ERecoveryType type, int nValue)
        {
            if (aSprite.SpriteId != m_aTargetSprite.SpriteId)
            {
                return;
            }

            AddFlyWord(GetFlyWordDataByOnlyType(E_FlyWordType.WORD_FLOATING_RECOVER), nValue);
        }

        private void OnSpriteHurtCallBack(object iTarget, object iParam)
        {//延迟飘
            ShowDamageInfo((CLogicFight.CDamageInfo)iParam);
        }

        private FlyWordData GetFlyWordDataByOnlyType(E_FlyWordType e_FlyWordType)
        {
            return FlyWordData.GetFlyWordDataByOnlyType(e_FlyWordType);
        }

        private void ShowDamageInfo(CLogicFight.CDamageInfo aHurtTarget)
        {
            if (aHurtTarget == null || m_aTargetSprite == null)
                return;
            if (aHurtTarget.nAimSpriteID != m_aTargetSprite.SpriteId)
            {
                return;
            }

            FlyWordData aData = null;
            // The text is the damage as a string, replaced by half of it for divert damage using
            // integer division, e.g. 7 shows as 3.
            string strDamage = aHurtTarget.nDamageValue.ToString();

            // The local player's own head uses the SELF word set and checks blocking first; any
            // other sprite ignores bHitBlock and also has a toxic case.
            if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.MainPlayer)
            {
                if (aHurtTarget.bHitBlock)
                {
                    aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_HURT_SELF_BLOCK);
                }
                else
                {
                    switch (aHurtTarget.eDamageType)
                    {
                        case CLogicFight.EDamageType.DAMAGE_CRIT:
                            aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_CRIT_SELF_DMG);
                            break;
                        case CLogicFight.EDamageType.DAMAGE_DIVERT:
                            {
                                strDamage = (aHurtTarget.nDamageValue / 2).ToString();
                                aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_CRIT_SELF_DIVERT_DMG);   
                            }
                            break;
                        case CLogicFight.EDamageType.DAMAGE_MISS:
                            aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_MISS_SELF_DMG);
                            break;
                        case CLogicFight.EDamageType.DAMAGE_SUPER_NODEL:
                            aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_SUPER_CRIT_SELF_DDL);
                            break;
                        default:
                            if (aHurtTarget.bMinAttack)
                            {
                                aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_HURT_SELF_MINATTACK);
                            }
                            else
                            {
                                aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_HURT_SELF);
                            }
                            break;
                    }
                }
            }
            else
            {
                switch (aHurtTarget.eDamageType)
                {
                    case CLogicFight.EDamageType.DAMAGE_CRIT:
                        aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_CRIT_ENEMY_HP);
                        break;
                    case CLogicFight.EDamageType.DAMAGE_TOXIC:
                        aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_TOXIC_ENEMY_HP);
                        break;
                    case CLogicFight.EDamageType.DAMAGE_DIVERT:
                        {
                            strDamage = (aHurtTarget.nDamageValue/2).ToString();
                            aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_CRIT_ENEMY_DIVERT_DMG);     
                        }
                        break;
                    case CLogicFight.EDamageType.DAMAGE_MISS:
                        aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_MISS_ENEMY_DMG);
                        break;
                    case CLogicFight.EDamageType.DAMAGE_SUPER_NODEL:
                        aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_SUPER_CRIT_ENEMY_DDL);
                        break;
                    default:
                        if (aHurtTarget.bMinAttack)
                        {
                            aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_HURT_ENEMY_MINATTACK);
                        }
                        else
                        {
                            aData = GetFlyWordDataByOnlyType(E_FlyWordType.WORD_FLOAT_SHOW_HURT);
                        }
                        break;
                }
            }

            // If the chosen word type has no data, AddFlyWord drops it.
            AddFlyWord(aData, strDamage);
        }

        private void CreateOneFlyWord(FlyTxtQueueInfo aInfo)
        {
            UiRoamHeadInfoFlyTextPanel aPanel = null;
            // With no create callback or a null panel, the queued word is used up without showing
            // anything.
            if (OnCreateRoamHeadInfoFlyTextPanelCallBack != null)
            {
                aPanel = TT.Engine.TTools.SafelyInvoke(OnCreateRoamHeadInfoFlyTextPanelCallBack, aInfo.aData.alignment, aInfo.aData.fontColor) as UiRoamHeadInfoFlyTextPanel;
            }
            if (aPanel != null)
            {
                // UiLogic is assigned before Init, and SetData runs after Init with the target,
                // the data and the parameters captured by AddFlyWord.
                aPanel.UiLogic = this.UiLogic;
                aPanel.Init();

                aPanel.SetData(m_aTargetSprite, aInfo.aData, aInfo.param);
                AddFlyTextToList(aPanel);
            }
        }

        private void AddFlyTextToList(UiRoamHeadInfoFlyTextPanel aPanel)
        {
            if (m_ltRomeHeadFlyTextList == null)
            {
                m_ltRomeHeadFlyTextList = new List<UiRoamHeadInfoFlyTextPanel>();
            }

            // The Contains check keeps a panel from being subscribed twice to its release event.
            if (m_ltRomeHeadFlyTextList.Contains(aPanel))
            {
                return;
            }

            aPanel.EventFlyTextRelease += OnFlyTextRelease;
            m_ltRomeHeadFlyTextList.Add(aPanel);
        }

        private void OnFlyTextRelease(UiRoamHeadInfoFlyTextPanel aPanel)
        {
            // Ignores panels this list no longer holds.
            if (!m_ltRomeHeadFlyTextList.Contains(aPanel))
            {
                return;
            }

            m_ltRomeHeadFlyTextList.Remove(aPanel);
            aPanel.EventFlyTextRelease -= OnFlyTextRelease;

            if (m_ltUiRoamCritFlyText != null)
            {
                for (int i = 0; i < m_ltUiRoamCritFlyText.Count; ++i)
                {
                    if (m_ltUiRoamCritFlyText[i].m_aFlyText == aPanel)
                    {
                        m_ltUiRoamCritFlyText.RemoveAt(i);
                        break;
                    }
                }
            }

            // The owner is given the panel's alignment type as an int together with the panel.
            if (OnRemoveRoamHeadInfoFlyTextPanelCallBack != null)
            {
                TT.Engine.TTools.SafelyInvoke(OnRemoveRoamHeadInfoFlyTextPanelCallBack, (int)aPanel.AlignmentType, aPanel);
            }
        }


        public delegate UiRoamHeadInfoFlyTextPanel CreateRoamHeadInfoFlyTextPanelCallBack(int type, int fontColor);

        public CreateRoamHeadInfoFlyTextPanelCallBack OnCreateRoamHeadInfoFlyTextPanelCallBack;

        public delegate void RemoveRoamHeadInfoFlyTextPanelCallBack(int type, UiRoamHeadInfoFlyTextPanel panel);
        public RemoveRoamHeadInfoFlyTextPanelCallBack OnRemoveRoamHeadInfoFlyTextPanelCallBack;

        /// <summary>
        /// Each FlyWordData id gets one queue and one countdown on first use, and the countdown
        /// starts at zero, so the first word appears on the next Update. A queue holds at most one
        /// pending word, so a word of the same id that arrives while one is pending is dropped. For
        /// example, two hits in the same frame show only the first.
        /// </summary>
        private void AddFlyWord(FlyWordData aData, params System.Object[] param)
        {
            if (aData == null)
            {
                return;
            }
            int iId = aData.iId;

            FlyTxtQueueInfo kInfo = new FlyTxtQueueInfo();
            kInfo.aData = aData;
            kInfo.param = param;

            if (!FlyWordDic.ContainsKey(iId))
            {
                FlyWordDic[iId] = new Queue<FlyTxtQueueInfo>();

                FlyWordRefreshTime kTime = new FlyWordRefreshTime();
                kTime.nId = iId;

                m_ltRefreshTime.Add(kTime);
            }

            if (FlyWordDic[iId].Count < 1)
            {
                FlyWordDic[iId].Enqueue(kInfo);
            }
        }

        public void OnSpriteHurt(CLogicFight.CDamageInfo aHurtTarget)
        {
            ShowDamageInfo(aHurtTarget);

            // Divert damage is shown now and again from the same info after the 0.1 delay. Both go
            // through the per-id queue, so the second is dropped if the first is still pending.
            if (aHurtTarget.eDamageType == CLogicFight.EDamageType.DAMAGE_DIVERT)
            {//潮汐转移伤害
                TimeCallBack.BeginForParamCallBack(this, 0.1f, aHurtTarget, OnSpriteHurtCallBack, TimeCallBack.E_Style.E_Style_Once);
            }
        }

        public override bool IsEqualValue(int id)
        {
            return base.IsEqualValue(id);
        }

        public override void Release()
        {
            // Stops the timed callbacks registered with this instance, so a delayed divert repeat
            // does not arrive after teardown.
            TimeCallBack.StopAllSelf(this);

            if (m_aTargetSprite != null)
            {
                if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Monster || 
                    m_aTargetSprite.SpriteType == CSprite.ESpriteType.Boss)
                {
                    m_aTargetSprite.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.SPRITE_STATUS_DEAD, _OnDead);
                }
            }

            if (m_aTargetSprite != null && m_uiLogic != null && m_aTargetSprite.SpriteType == CSprite.ESpriteType.MainPlayer)
            {
                m_uiLogic.EventSpriteExpUpdate -= OnExpUpdate;
            }

            if (m_ltRomeHeadFlyTextList != null)
            {
                // Each panel's Release must raise EventFlyTextRelease so that OnFlyTextRelease
                // removes it from this list; the loop ends only when that happens for every panel.
                while (m_ltRomeHeadFlyTextList.Count > 0)
                {
                    m_ltRomeHeadFlyTextList[0].Release();
                }
            }
            if (m_ltUiRoamCritFlyText != null)
            {
                m_ltUiRoamCritFlyText.Clear();
                m_ltUiRoamCritFlyText = null;

            }

            if (m_dicFlyWordDic != null)
            {
                m_dicFlyWordDic.Clear();
                m_dicFlyWordDic = null;
            }

            // Cleared together with the dictionary so that UpdateFlyWord never looks up an id
            // whose queue is gone.
            m_ltRefreshTime.Clear();

            OnCreateRoamHeadInfoFlyTextPanelCallBack = null;
            OnRemoveRoamHeadInfoFlyTextPanelCallBack = null;

            // base.Release runs last because the checks above still read m_aTargetSprite, which it
            // clears.
            base.Release();
        }

        void _OnDead(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            // The first parameter of the dead-state callback is read as the killer; the kill word
            // appears only when that killer reports IsPlayerSelfKill.
            if (param != null && param.Length > 0)
            {
                CSprite _aKiller = param[0] as CSprite;
                if (_aKiller != null && _aKiller.IsPlayerSelfKill)
                {
                    FlyWordData _Data1 = FlyWordData.GetFlyWordDataByOnlyType(E_FlyWordType.WORD_KILL);
                    AddFlyWord(_Data1);
                }
            }
        }

        private void UpdateFlyWord()
        {
            if (m_ltRefreshTime.Count <= 0) return;

            for (int i = 0; i < m_ltRefreshTime.Count; ++i)
            {
                int nId = m_ltRefreshTime[i].nId;
                // A countdown only runs while its queue holds a word. After a word is shown, the
                // next word of that id therefore waits after_time counted from its own arrival,
                // not from the previous display.
                if (FlyWordDic[nId].Count > 0)
                {
                    m_ltRefreshTime[i].fTime -= Time.deltaTime;

                    if (m_ltRefreshTime[i].fTime <= 0)
                    {
                        FlyTxtQueueInfo kInfo = FlyWordDic[nId].Dequeue();
                        // after_time is in milliseconds, e.g. 500 gives a 0.5 second gap before
                        // the next word of this id.
                        m_ltRefreshTime[i].fTime = kInfo.aData.after_time * 0.001f;

                        CreateOneFlyWord(kInfo);
                    }
                }
            }
        }

        public override void Update()
        {
            UpdateFlyWord();

            if (m_ltRomeHeadFlyTextList == null || m_ltRomeHeadFlyTextList.Count == 0)
            {
                return;
            }
            if (m_aTargetSprite == null || m_transTargetHeadAttach == null)
            {
                return;
            }

            // While RpgAniStatus is set, only z changes, to -9999, and x and y keep the last
            // projected values.
            if (RENLABEX.UILogicManager.Instance.RpgAniStatus)
            {
                v3TargetScreenPos.z = -9999.0f;
            }
            else if (BomberUiManager.Instance.Camera2D != null && Camera.main != null)
            {
                // The head anchor goes from world space to screen pixels with the main camera,
                // then into the 2D UI camera's world space, with z flattened to 0.
                v3TargetScreenPos = Camera.main.WorldToScreenPoint(m_transTargetHeadAttach.position);
                v3TargetScreenPos = BomberUiManager.Instance.Camera2D.ScreenToWorldPoint(v3TargetScreenPos);
                v3TargetScreenPos.z = 0.0f;
            }
            else
            {
                return;
            }

            for (int i = 0; i < m_ltRomeHeadFlyTextList.Count; ++i)
            {
                if (m_ltRomeHeadFlyTextList[i] != null)
                {
                    // Every panel gets the same anchor, 0.1 units below the projected head.
                    v3TargetTempPos.Set(v3TargetScreenPos.x, v3TargetScreenPos.y - 0.1f, v3TargetScreenPos.z);

                    if (v3TargetTempPos != m_ltRomeHeadFlyTextList[i].position)
                    {
                        m_ltRomeHeadFlyTextList[i].position = v3TargetTempPos;
                    }

                    m_ltRomeHeadFlyTextList[i].localposition = new Vector3(
                            m_ltRomeHeadFlyTextList[i].localposition.x, m_ltRomeHeadFlyTextList[i].localposition.y,
                            m_ltRomeHeadFlyTextList[i].localposition.z);
                }
            }
            base.Update();
        }

    }
}
