/*
 * Drives the role information panel by casting UiLogic to UiRoleInfoLogic in Init and subscribing
 * to its equipment and avatar events and to the role-info red-point and title-level events. Init
 * then builds the 3D role model, the weight label, the equipment slots, the monthly-card widgets
 * and the honor display. The slots show either the first set (positions 0-9) or the second set
 * (position plus 10), chosen by bShowSecondEquips, which SwitchSecondEquip sets before it redraws
 * every slot. Later changes arrive through OnEquipedChange and OnAvatarChange, which redraw one
 * slot or reload the model. Release removes the event subscriptions made in Init and
 * IninHonorParam and destroys the model and its shadow, so any handler added there needs a
 * matching removal in Release.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Engine;
using LiteExtra;
using UnityEngine.UI;

namespace RENLABEX.Ui
{

    [BomberUiPanelEditor]
    public class UiRoleInfoDesigner : NGUIDesignerBase
    {

        /// <summary>
        /// Binds one fight property of the local player to an icon, a name label and a value label.
        /// Setup subscribes to change callbacks and writes the first value. Release removes those
        /// callbacks and must run while m_eType still holds the value Setup gave it, or the wrong
        /// callbacks are removed.
        /// </summary>
        [System.Serializable]
        public class RoleBaseAttrItem
        {
            [SerializeField]
            public Transform m_trsTipPositio;
            [SerializeField]
            public UISprite m_uiSpriteIcon;
            [SerializeField]
            public UILabel m_uiLabelName;
            [SerializeField]
            public UILabel m_uiLabelValue;

            private CPropertyFightMechanism m_aPropertyMechanism;
            /// <summary>
            /// Overwritten by Setup from the data id. OnPropertyChange reads it to choose the text
            /// format, and Release reads it to choose which callbacks to remove.
            /// </summary>
            private CPropertyFightMechanism.TPropertyType m_eType = CPropertyFightMechanism.TPropertyType.POWER;//这个属性的枚举值

            /// <summary>
            /// Builds "min~max" text from the attack property, returning an empty string for a null
            /// mechanism or one without attack. The min and max properties are offsets added to
            /// base attack, even when negative. Example: base 100, MIN_ATTACK -20, MAX_ATTACK 30
            /// gives 80 and 130, so "80~130". Floats are concatenated unconverted, so fractional
            /// values keep their decimals.
            /// </summary>
            public static string GetMinAndMaxAttack(CPropertyFightMechanism aPropertyFightMechanism)
            {
                if (null == aPropertyFightMechanism)
                {
                    return string.Empty;
                }

                if (!aPropertyFightMechanism.IsHaveProperty(CPropertyFightMechanism.TPropertyType.E_Attack))
                {
                    return string.Empty;
                }

                string sValue = string.Empty;
                float fMin = 0;
                float fMax = 0;
                float baseAtk = aPropertyFightMechanism[CPropertyFightMechanism.TPropertyType.E_Attack];//攻击力属性
                if (aPropertyFightMechanism.IsHaveProperty(CPropertyFightMechanism.TPropertyType.MIN_ATTACK))//最小攻击力属性
                {
                    fMin = baseAtk + aPropertyFightMechanism[CPropertyFightMechanism.TPropertyType.MIN_ATTACK];
                }
                if (aPropertyFightMechanism.IsHaveProperty(CPropertyFightMechanism.TPropertyType.MAX_ATTACK))//最大攻击力属性
                {
                    fMax = baseAtk + aPropertyFightMechanism[CPropertyFightMechanism.TPropertyType.MAX_ATTACK];
                }

                // An absent offset leaves the value at 0, so this fallback covers a missing
                // property as well as a sum of zero or less. With neither offset present, base 100
                // gives "100~100".
                if(fMin <= 0)
                {
                    fMin = baseAtk;
                }

                if (fMax <= 0)
                {
                    fMax = baseAtk;
                }

                // A reversed pair is swapped rather than clamped, so MIN 150 with MAX 110 shows
                // "110~150".
                float fTem = 0;
                if (fMin > fMax)
                {
                    fTem = fMin;
                    fMin = fMax;
                    fMax = fTem;
                }

                sValue = fMin + "~" + fMax;
                return sValue;
            }

            /// <summary>
            /// The id is cast straight to the property enum, so PropertyData ids and enum values
            /// must match. If the id has no PropertyData entry, nothing is bound and
            /// m_aPropertyMechanism stays null, so OnPropertyChange and Release then do nothing.
            /// </summary>
            public void Setup(NGUIPanelBase aPanel, int nPropId, CMoudlePlay aMoudlePlay)
            {
                m_eType = (CPropertyFightMechanism.TPropertyType)nPropId;

                PropertyData aData = null;
                if (PropertyData.Dict.TryGetValue(nPropId, out aData) && (aData != null))
                {
                    m_aPropertyMechanism = aMoudlePlay.World.Self.MechPropertyFight;
                    m_aPropertyMechanism.AddPropertyFightChangeCB(m_eType, OnPropertyChange);
                    // The attack row shows a range built from three properties, so it also listens
                    // to the min and max offsets. Without this, the text would go stale when only
                    // an offset changed.
                    if (m_eType == CPropertyFightMechanism.TPropertyType.E_Attack)
                    {
                        m_aPropertyMechanism.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.MIN_ATTACK, OnPropertyChange);
                        m_aPropertyMechanism.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.MAX_ATTACK, OnPropertyChange);
                    }

                    if (null != m_uiLabelName)
                    {
                        m_uiLabelName.text = aData.clt_show;
                    }
                    if (null != m_uiSpriteIcon)
                    {
                        aPanel.SetIcon(m_uiSpriteIcon, aData.icon_id);
                    }
                    // Called once with a dummy old value of 0 so the label shows the current value
                    // at once. The handler ignores both arguments anyway.
                    OnPropertyChange(0,m_aPropertyMechanism[m_eType]);
                }
            }
            /// <summary>
            /// Removes the same callbacks Setup added, including the two extra attack ones. It then
            /// clears the reference, so a second Release or a late callback does nothing.
            /// </summary>
            public void Release()
            {
                if (null != m_aPropertyMechanism)
                {
                    m_aPropertyMechanism.DelPropertyFightChangeCB(m_eType, OnPropertyChange);
                    if (m_eType == CPropertyFightMechanism.TPropertyType.E_Attack)
                    {
                        m_aPropertyMechanism.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.MAX_ATTACK, OnPropertyChange);
                        m_aPropertyMechanism.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.MIN_ATTACK, OnPropertyChange);
                    }
                }
                m_aPropertyMechanism = null;
            }
            /// <summary>
            /// Both arguments are ignored and the value is reread from the mechanism. This way the
            /// attack range reflects all three properties, whichever one fired.
            /// </summary>
            private void OnPropertyChange(float fOld, float fNew)
            {
                if (null != m_uiLabelValue && null != m_aPropertyMechanism)
                {
                    if (m_eType == CPropertyFightMechanism.TPropertyType.E_Attack)
                    {
                        m_uiLabelValue.text = GetMinAndMaxAttack(m_aPropertyMechanism);
                    }
                    else
                    {
                        m_uiLabelValue.text = m_aPropertyMechanism[m_eType].ToString();
                    }
                }
            }
        }

        public enum ETabType
        {
            /// <summary>
            /// 无
            /// </summary>
            None,
            /// <summary>
            /// 装备
            /// </summary>
            Equip,
            /// <summary>
            /// 属性
            /// </summary>
            Attr,
            /// <summary>
            /// 货币
            /// </summary>
            Currency
        }
        /// <summary>
        /// SwitchSecondEquip disables the button of the set being shown and enables the other, so
        /// only the hidden set's button can be pressed.
        /// </summary>
        [SerializeField]
        [Header("切换到正常装备的UIButton按钮")]
        UIButton m_btnEquipFirst;
        [SerializeField]
        [Header("切换第二套装备的UIButton按钮")]
        UIButton m_btnEquipSecond;
        [SerializeField]
        [Header("切换到正常装备的UIToggle按钮")]
        UIToggle m_tgEquipFirst;
        [SerializeField]
        [Header("切换第二套装备的UIToggle按钮")]
        UIToggle m_tgEquipSecond;
        [SerializeField]
        [Header("正常装备根节点（用于显示隐藏）")]
        GameObject m_objFirstEquipParent;
        [SerializeField]
        [Header("第二套装备根节点（用于显示隐藏）")]
        GameObject m_objSecondEquipParent;
        [Tooltip("人物挂点")]
        public Transform m_trsRoleModel;

        public UITouchSpinNew m_uiTouchSpinNew;

        /// <summary>
        /// Preview model of the role and its foot shadow. SetupRoleModel replaces the model,
        /// OnModelFinish replaces the shadow, and Release destroys both.
        /// </summary>
        CSpriteModel m_aSpriteModel;
        CSpriteModel m_aSpriteShade;

        [SerializeField]
        [Header("头衔图标挂点")]
        public UISprite m_uiSpriteHonor;

        /// <summary>
        /// RefreshAllEquipedInfo and RefreshOneEquipedInfo index this array by equipment position,
        /// the same index used for the logic's Equipeds array.
        /// </summary>
        [SerializeField]
        [Tooltip("装备")]
        public UiEquipedItem[] m_aryEquipedItems;

        [SerializeField]
        [Tooltip("称号设置按钮")]
        UIButton m_uiBtnSetTitle;

        [Tooltip("负重文本")]
        public UILabel m_uiWeightCountLabel;

        [SerializeField]
        [Tooltip("称号红点")]
        GameObject m_objRedPoint;

        [SerializeField]
        [Header("头衔的跳转按钮")]
        UiButtonStateManageModel m_uiHonorBtn;

        [Header("新增（头衔称号）")]
        [SerializeField]
        [Tooltip("头衔称号（左侧）")]
        UITexture m_uiHonorLeftIcon;
        [SerializeField]
        [Tooltip("头衔称号（右侧）")]
        UITexture m_uiHonorRightIcon;
        [SerializeField]
        [Tooltip("头衔显示的开关")]
        GameObject m_uiHonorSwitch;
        /// <summary>
        /// IninHonorParam calls ResetAnchors on each entry after the honor display is set up,
        /// skipping null entries.
        /// </summary>
        [SerializeField]
        [Tooltip("需要刷新的锚点")]
        private List<UIRect> m_uiRefreshAnchor;

        [Header("新增（月卡特权）")]
        [SerializeField]
        [Tooltip("月卡特权图片")]
        RenlabexUISprite m_sprMouthCard;
        [SerializeField]
        [Tooltip("月卡特权文本")]
        UILabel m_labMouthCard;
        [SerializeField]
        [Tooltip("月卡特权特效")]
        UiEffectLoadPanel m_EffectMouthCard;
        [SerializeField]
        [Tooltip("月卡特权点击事件")]
        GameObject m_objMouthCard;

        /// <summary>
        /// Set only by Init. Most handlers read it and do nothing, or dereference it directly,
        /// depending on the method.
        /// </summary>
        UiRoleInfoLogic m_aUiLogic;

        /// <summary>
        /// Copied from the logic's ShowSprite in Init. IninHonorParam subscribes to its honor
        /// event, and Release unsubscribes before clearing it.
        /// </summary>
        CPlayerSelfSprite m_showSprite;

        /// <summary>
        /// True while the second set is showing. RefreshAllEquipedInfo then adds 10 to each slot
        /// index.
        /// </summary>
        bool bShowSecondEquips;

        /// <summary>
        /// The direct cast requires UiLogic to be a UiRoleInfoLogic. When UiLogic is null, the
        /// panel skips all setup and subscriptions.
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (null != UiLogic)
            {
                
                m_aUiLogic = (UiRoleInfoLogic)UiLogic;
                if (null != m_aUiLogic)
                {
                    m_showSprite = m_aUiLogic.ShowSprite;
                    m_aUiLogic.EventEquipedChange += OnEquipedChange;
                    m_aUiLogic.EventAvatarChange += OnAvatarChange;
                    
                    m_aUiLogic.MoudlePlay.RoleInfo.EventRefreshRedPoint += RefreshRedPoint;
                    SetupRoleModel();
                  
                    SetWeightCount();
                    SetupEquipedTab();
           
                    SetUpNewMouthCardData();

                   
                    if (null != m_uiBtnSetTitle)
                    {
                        ToolsForUI.AddClickEvent(m_uiBtnSetTitle.gameObject, OnOpenTitle);
                    }
                    // Sets the title red point from current data once. Later updates come through
                    // RefreshRedPoint.
                    SetShowTitleRedPoint();
                    // When the honor function is closed, IninHonorParam is skipped, so no honor
                    // event is subscribed, and the honor switch and button are hidden.
                    var honorOpen = m_aUiLogic.MoudlePlay.IsOpenFunction(E_UIForType.UI_Honor);
                    if (honorOpen)
                    {
                        IninHonorParam();
                    }

                    if (m_uiHonorBtn != null)
                    {
                        CommonDesigner.SetObjectVisable(m_uiHonorSwitch, honorOpen);
                        m_uiHonorBtn.SetActive(honorOpen);
                        m_uiHonorBtn.SetUp(OnClickOpenHonor);
                        m_uiHonorBtn.SetUpRedPoint(RedPointFunctionType.ROLE_EQUIP_HONOR_1);
                    }

                    if (null != m_btnEquipFirst)
                    {
                        ToolsForUI.AddClickEvent(m_btnEquipFirst.gameObject, OnClickChangeFirstEquip);
                    }
                    if (null != m_btnEquipSecond)
                    {
                        ToolsForUI.AddClickEvent(m_btnEquipSecond.gameObject, OnClickChangeSecondEquip);
                    }
                    // Starts on the first set. This also runs RefreshAllEquipedInfo, so the slots
                    // drawn by SetupEquipedTab are drawn again.
                    SwitchSecondEquip(false);

                    m_aUiLogic.MoudlePlay.RoleInfo.EventUpdateTittleLv += UpdateTittleLvInfo;
                    CheckTittleRedPoint();

                    ToolsForUI.AddClickEvent(m_objMouthCard, OnClickNewMouthCard);
                }
                
            }
        }

        /// <summary>
        /// Both arguments are ignored. Any title-level update just reruns the item logic's title
        /// red-point check.
        /// </summary>
        private void UpdateTittleLvInfo(int nTittleLv, int nTittleID)
        {
            CheckTittleRedPoint();
        }

        private void CheckTittleRedPoint()
        {
            if(m_aUiLogic != null)
            {
                CLogicItem aLogicItem = m_aUiLogic.MoudlePlay.ItemLogic;
                if(aLogicItem != null)
                {
                    aLogicItem.CheckTittleRedPoint();
                }
            }
        }

        //切换回正常装备
        void OnClickChangeFirstEquip(GameObject objSender)
        {
            SwitchSecondEquip(false);
        }

        //切换第二套装备
        void OnClickChangeSecondEquip(GameObject objSender)
        {
            SwitchSecondEquip(true);
        }
        /// <summary>
        /// Disables the button of the chosen set, turns on its toggle, shows its root and hides the
        /// other root, then stores the choice and redraws every slot. Each toggle is touched only
        /// inside its button's null check, so a set that has a button is expected to have its
        /// toggle too.
        /// </summary>
        void SwitchSecondEquip(bool isSecond)
        {
            if(null != m_btnEquipFirst)
            {
                m_btnEquipFirst.isEnabled = isSecond;
                if(!isSecond)
                {
                    m_tgEquipFirst.value = true;
                }
            }
            if (null != m_btnEquipSecond)
            {
                m_btnEquipSecond.isEnabled = !isSecond;
                if (isSecond)
                {
                    m_tgEquipSecond.value = true;
                }
            }

            if(null != m_objFirstEquipParent)
            {
                m_objFirstEquipParent.SetActive(!isSecond);
            }
            if (null != m_objSecondEquipParent)
            {
                m_objSecondEquipParent.SetActive(isSecond);
            }
            bShowSecondEquips = isSecond;

            RefreshAllEquipedInfo();
        }

        /// <summary>
        /// Draws one slot after an equipment change and ignores positions past the slot array. It
        /// then shows the set holding the position (above 9 means the second set), and that switch
        /// redraws all slots of that set. Example: a change at 12 draws slot 12, then shows and
        /// redraws the second set.
        /// </summary>
        void RefreshOneEquipedInfo(int nEquipPosition, CEquipItemCell aItemCell)
        {
            if (nEquipPosition < m_aryEquipedItems.Length)
            {

                UiEquipedItem tUiItem = m_aryEquipedItems[nEquipPosition];
                CEquipItemInfo tItem = aItemCell == null ? null : aItemCell.Meta as CEquipItemInfo;
                CLingzhuangInfo info = CGameMaster.Instance.MoudlePlay.ItemLogic.GetLingzhuangByPosition(nEquipPosition);
                SetOneEquipShowInfo(tUiItem, tItem, info);

                if(nEquipPosition > 9)
                {
                    SwitchSecondEquip(true);
                }
                else
                {
                    SwitchSecondEquip(false);
                }
            }
        }

        /// <summary>
        /// Fills one slot widget. The extra sprite reflects the part info. The rest shows the
        /// equipped item, or an empty-slot look when there is none: hidden icon, no tag, quality 1,
        /// no quality effect, placeholder shown and level text hidden.
        /// </summary>
        private void SetOneEquipShowInfo(UiEquipedItem aItem, CEquipItemInfo aEquipedInfo, CLingzhuangInfo part)
        {
            if(null != aItem)
            {
                // Level 0 hides the extra sprite. Otherwise it shows one of two icons, depending
                // on whether SubLevel has reached 5. With no part info, the sprite is left as it
                // was.
                if(null != part && aItem.uiSpriteGuilig)
                {
                    if(part.Level == 0)
                    {
                        ToolsForUI.FastSetActive(aItem.uiSpriteGuilig, false);
                    }
                    else if(part.SubLevel >= 5)
                    {
                        ToolsForUI.FastSetActive(aItem.uiSpriteGuilig, true);
                        SetIcon(aItem.uiSpriteGuilig, 91204220);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(aItem.uiSpriteGuilig, true);
                        SetIcon(aItem.uiSpriteGuilig, 91204221);
                    }
                }
                // An item whose model data is null leaves the whole slot unchanged.
                if (null != aEquipedInfo)
                {
                    if (null != aEquipedInfo.aModelData)
                    {
                        if (null != aItem.uiSpriteIcon)
                        {
                            aItem.uiSpriteIcon.gameObject.SetActive(true);
                            SetIcon(aItem.uiSpriteIcon, aEquipedInfo.aModelData.icon);
                            // The tag is only set for MINT-type goods; other goods and an empty slot
                            // clear it with SetTag(null).
                            if (aEquipedInfo.aModelData.type == (int)E_CommodityType.MINT)
                            {
                                aItem.UiLogic = UiLogic;
                                aItem.SetTag(aEquipedInfo.aModelData);
                            }
                            else
                            {
                                aItem.SetTag(null);
                            }
                        }
                        if (null != aItem.uiSpriteQuality)
                        {
                            SetQualityIcon(aItem.uiSpriteQuality, aEquipedInfo.aModelData.quality);
                            aItem.SetQualityEffect(aEquipedInfo.aModelData.quality);
                        }

                        if(null != aItem.uiSpritePartIcon)
                        {
                            // The part placeholder is hidden while an item fills the slot, and
                            // shown again on the empty path.
                            aItem.uiSpritePartIcon.gameObject.SetActive(false);
                        }

                        if (null != aItem.uiEquipBreakThroughLevl)
                        {
                            // The level text appears only when positive, e.g. devour level 3 shows
                            // "+3".
                            if(aEquipedInfo.nDevourLevel > 0)
                            {
                                CommonDesigner.SetObjectVisable(aItem.uiEquipBreakThroughLevl, true);
                                aItem.uiEquipBreakThroughLevl.text = "+" + aEquipedInfo.nDevourLevel;
                            }
                            else
                            {
                                CommonDesigner.SetObjectVisable(aItem.uiEquipBreakThroughLevl, false);
                            }
                        }
                    }
                }
                else
                {
                    if (null != aItem.uiSpriteIcon)
                    {
                        aItem.uiSpriteIcon.gameObject.SetActive(false);
                        aItem.SetTag(null);
                    }
                    if (null != aItem.uiSpriteQuality)
                    {
                        SetQualityIcon(aItem.uiSpriteQuality, 1);
                        aItem.RemoveQualityEffect();
                    }
                    if (null != aItem.uiSpritePartIcon)
                    {
                        aItem.uiSpritePartIcon.gameObject.SetActive(true);
                    }
                    if (null != aItem.uiEquipBreakThroughLevl)
                    {
                        CommonDesigner.SetObjectVisable(aItem.uiEquipBreakThroughLevl, false);
                    }
                }
            }
        }

        /// <summary>
        /// Refuses with a notice while bInBattleServer is set. Otherwise it fades out, then in the
        /// fade callback closes this panel (or its parent, when there is one) and opens the honor
        /// panel. The screen fades back in only when that panel reports it has finished opening.
        /// </summary>
        private void OnClickOpenHonor(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
                {

                    CGameMaster.Instance.MoudlePlay.ShowNotice(90099269, 0);//不能打开头衔面板
                    return;
                }

                SceneFadeInOut.Instance.FadeOut(delegate ()
                {
                    if (m_aUiLogic.ParentLogic != null)
                    {
                        m_aUiLogic.ParentLogic.Close();
                    }
                    else
                    {
                        m_aUiLogic.Close();
                    }
                    var honorLogic = m_aUiLogic.MoudlePlay.OpenUiForType(E_UIForType.UI_Honor);
                    honorLogic.EventOpenFinish = () => { SceneFadeInOut.Instance.FadeIn(null); };
                }, 0f);
            }
        }

        /// <summary>
        /// Releases the monthly-card effect and undoes the subscriptions made by Init and
        /// IninHonorParam. It then detaches the spin target and destroys the model and shadow
        /// before calling base.Release. The honor handler is removed before m_showSprite is
        /// cleared, since the removal needs that reference.
        /// </summary>
        public override void Release()
        {
            if (m_EffectMouthCard != null)
            {
                m_EffectMouthCard.Release();
            }
            if (null != m_showSprite)
            {
                m_showSprite.EventHonorChange -= OnHonorChange;
            }
            if (null != m_aUiLogic)
            {
                m_aUiLogic.EventEquipedChange -= OnEquipedChange;
                m_aUiLogic.EventAvatarChange -= OnAvatarChange;

                m_aUiLogic.MoudlePlay.RoleInfo.EventRefreshRedPoint -= RefreshRedPoint;

                m_aUiLogic.MoudlePlay.RoleInfo.EventUpdateTittleLv -= UpdateTittleLvInfo;
            }
            m_showSprite = null;
            if (null != m_uiTouchSpinNew)
            {
                // Cleared before the model it points at is destroyed.
                m_uiTouchSpinNew.target = null;
            }
            if (null != m_aSpriteModel)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }
            if (null != m_aSpriteShade)
            {
                m_aSpriteShade.Destroy();
                m_aSpriteShade = null;
            }


            DestoryTitle();
            base.Release();
        }

        /// <summary>
        /// 设置负重
        /// </summary>
        private void SetWeightCount()
        {

            if (null != m_aUiLogic && null != m_aUiLogic.MoudlePlay)
            {
                int nKg = m_aUiLogic.RoleInfo.nWeight;//角色负重
                int nWeight = ToolsForUI.GetSelfWeight(m_aUiLogic.MoudlePlay);//角色身上物品总重
                if (null != m_uiWeightCountLabel)
                {
                    m_uiWeightCountLabel.text = nWeight + "/" + nKg;
                }

            }
        }

        /// <summary>
        /// 刷新红点
        /// </summary>
        private void RefreshRedPoint()
        {
            SetShowTitleRedPoint();
        }

        /// <summary>
        /// 设置是否显示称号红点
        /// </summary>
        private void SetShowTitleRedPoint()
        {

            bool bSHow = false;
            if (null != m_aUiLogic.RoleInfo && m_aUiLogic.RoleInfo.ltRoleTitleInfo != null)
            {
                for (int i = 0; i < m_aUiLogic.RoleInfo.ltRoleTitleInfo.Count; i++)
                {
                    if (m_aUiLogic.RoleInfo.ltRoleTitleInfo[i].IsShowPoint == 0)//有可升级的称号
                    {
                        bSHow = true;
                        break;
                    }
                }
            }

            if(null != m_objRedPoint)
            {
                m_objRedPoint.gameObject.SetActive(bSHow);
            }
        }


        private void DestoryTitle()
        {
        }


        /// <summary>
        /// Subscribes to honor changes and draws the current honor once, only when a shown sprite
        /// exists. It then resets the anchors of every listed widget.
        /// </summary>
        private void IninHonorParam()
        {
            if (m_showSprite != null)
            {
                m_showSprite.EventHonorChange += OnHonorChange;
                OnHonorChange();
            }

            if (m_uiRefreshAnchor != null)
            {
                for (int i = 0; i < m_uiRefreshAnchor.Count; i++)
                {
                    if (m_uiRefreshAnchor[i] != null)
                    {
                        m_uiRefreshAnchor[i].ResetAnchors();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the honor icon from honor level and role id. Only when the honor logic, its param
        /// model and its template all exist does it load the left and right textures for the role's
        /// career. If any piece is missing, it stops after the icon.
        /// </summary>
        private void OnHonorChange()
        {
            var roleData = m_showSprite;
            if (roleData != null && roleData.DataRoleBase != null)
            {
                SetHonorIconByID(m_uiSpriteHonor, roleData.HonorLevel, roleData.DataRoleBase.iId);
                //设置头衔装备
                if (m_aUiLogic.MoudlePlay.HonorLogic == null || m_aUiLogic.MoudlePlay.HonorLogic.HonorParamModel == null)
                {
                    return;
                }
                var template = m_aUiLogic.MoudlePlay.HonorLogic.HonorParamModel.HonorTempLate;
                if (template == null)
                {
                    return;
                }

                SetTexture(m_uiHonorLeftIcon, template.GetParamByCareerType(roleData.DataRoleBase.career, HonorData.EHonorParamType.Side), true);
                SetTexture(m_uiHonorRightIcon, template.GetParamByCareerType(roleData.DataRoleBase.career, HonorData.EHonorParamType.SideBack), true);
                
            }
        }

        private void OnPressPeakLevel(GameObject go, bool state)
        {
        }

        private void SetupBaseAttr()
        {
        }

        //刷新角色右边装备栏
        private void RefreshAllEquipedInfo()
        {
            if(null != m_aUiLogic && null != m_aUiLogic.Equipeds)
            {
                CItemBaseCell[] aEquipeds = m_aUiLogic.Equipeds;
                int nPosition = 0;
                for (int i = 0; i < m_aryEquipedItems.Length; ++i)
                {
                    nPosition = bShowSecondEquips ? i + 10 : i;
                    if (nPosition < aEquipeds.Length)
                    {
                        // An empty cell, or one whose Meta is not a CEquipItemInfo, gives null,
                        // which draws the empty-slot look.
                        CEquipItemInfo tItem = aEquipeds[nPosition] == null ? null : aEquipeds[nPosition].Meta as CEquipItemInfo;
                        UiEquipedItem aItem = m_aryEquipedItems[nPosition];
                        aItem.nPosition = nPosition + 1;
                        CLingzhuangInfo info = CGameMaster.Instance.MoudlePlay.ItemLogic.GetLingzhuangByPosition(aItem.nPosition);
                        SetOneEquipShowInfo(aItem, tItem, info);
                    }
                }
            }
        }


        /// <summary>
        /// 装备信息
        /// </summary>
        private void SetupEquipedTab()
        {
            RefreshAllEquipedInfo();
            SetupBaseAttr();
          
        }

        /// <summary>
        /// Owning the card shows the sprite in color, the owned text and the effect. Not owning it
        /// grays the sprite, uses the other text and hides the effect.
        /// </summary>
        void SetUpNewMouthCardData()
        {
            bool isHadCard = m_aUiLogic.MoudlePlay.LogicNewMouthCard.isHadCard;
            m_sprMouthCard.gray = !isHadCard;
            if(m_labMouthCard != null)
            {
                m_labMouthCard.text = CTools.GetTextByStrID(isHadCard ? 90201056 : 90201055);
            }
            if(m_EffectMouthCard != null)
            {
                m_EffectMouthCard.SetActive(isHadCard);
            }
        }

        void OnClickNewMouthCard(GameObject go)
        {
            m_aUiLogic.OnClickNewMouthCard();
        }

        /// <summary>
        /// 角色形象
        /// </summary>
        void SetupRoleModel()
        {
            if (null != m_aUiLogic && null != m_trsRoleModel)
            {
                CPlayerSelfSprite sprite = m_aUiLogic.ShowSprite;
                if (null != sprite 
                    && null != sprite.DataRoleBase 
                    && null != sprite.ModelComponent)
                {
                    if(null != m_aSpriteModel)
                    {
                        m_aSpriteModel.Destroy();
                        m_aSpriteModel = null;
                    }
                    m_aSpriteModel = CTools.LoadPlayerSpriteModel(
                        CTools.E_SpriteModelType.Common,
                        sprite.ModelComponent.Avatar,
                        null,
                        -1,
                        E_Sex.Undefine);
                    m_aSpriteModel.EventOnModelFinish = OnModelFinish;
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_trsRoleModel, true);

                    if (null != m_uiTouchSpinNew)
                    {
                        m_uiTouchSpinNew.target = m_aSpriteModel.TransRoot;
                        
                    }
                }
            }
        }

        /// <summary>
        /// Replaces any earlier shadow with one fitted to the model's Foot attachment and moved to
        /// that attachment's layer. The shadow object is created and fitted even when its source
        /// entry is missing, just without content loaded.
        /// </summary>
        void OnModelFinish()
        {
            if (null != m_aSpriteShade)
            {
                m_aSpriteShade.Destroy();
                m_aSpriteShade = null;
            }

            if (null != m_aSpriteModel && null != m_aSpriteModel.ModelTransform)
            {
                m_aSpriteShade = new CSpriteModel(null);
                Transform trsAttachment = m_aSpriteModel.GetAttachment(TAttachmentType.Foot);
                SourceData sourceData = null;
                SourceData.Dict.TryGetValue( 91000898, out sourceData );
                if (null != sourceData)
                {
                    m_aSpriteShade.Create( "RoleShade", sourceData.SourcePath, true );
                }
                m_aSpriteShade.ChangeLayer(trsAttachment.gameObject.layer);
                m_aSpriteShade.RootFitTo(trsAttachment, true);
            }

            // The pet effect is looked up by the pet's nPetModelHight value. No effect is added
            // when SourceData has no entry for it or no pet leader is shown.
            PetInfoData aPetData = m_aUiLogic.MoudlePlay.PetLogic.GetShowPetLeaderData();
            if(null != aPetData)
            {
                SourceData petEffectData = null;
                if (SourceData.Dict.TryGetValue(aPetData.nPetModelHight, out petEffectData))
                {
                    m_aSpriteModel.AddArtEffect(petEffectData.SourcePath, 0, Vector3.zero, false);
                }
            }
        }

        /// <summary>
        /// 点击装备栏
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickEquipPosiotion(int nPosition)
        {
            if(null != m_aUiLogic)
            {
                m_aUiLogic.OpenEquipInfo(nPosition);
            }
        }

        /// <summary>
        /// Redraws the changed slot, which may also switch sets, then refreshes the weight label.
        /// </summary>
        private void OnEquipedChange(int nEquipPosition, CEquipItemCell aItemCell)
        {
            RefreshOneEquipedInfo(nEquipPosition, aItemCell);
            SetWeightCount();
        }

        private void OnAvatarChange(CPlayerSpriteBase aPlayerBase)
        {
            SetupRoleModel();
        }

        /// <summary>
        /// Like the nested RoleBaseAttrItem version, with three differences. An offset is added to
        /// base only when positive. A reversed pair is fixed by lowering min to max instead of
        /// swapping. Both ends are truncated to int. Example: base 100.7 with no MIN and MAX 20
        /// gives "100~120". MIN 50 with MAX 10 on base 100 gives 150 and 110, so the text is
        /// "110~110".
        /// </summary>
        public static string GetMinAndMaxAttack(CPropertyFightMechanism aPropertyFightMechanism)
        {
            if (null == aPropertyFightMechanism)
            {
                return string.Empty;
            }

            if (!aPropertyFightMechanism.IsHaveProperty(CPropertyFightMechanism.TPropertyType.E_Attack))
            {
                return string.Empty;
            }

            string sValue = string.Empty;
            float fMin = 0;
            float fMax = 0;
            float baseAtk = aPropertyFightMechanism[CPropertyFightMechanism.TPropertyType.E_Attack];
            if (aPropertyFightMechanism.IsHaveProperty(CPropertyFightMechanism.TPropertyType.MIN_ATTACK))
            {
                fMin = aPropertyFightMechanism[CPropertyFightMechanism.TPropertyType.MIN_ATTACK];
            }
            if (aPropertyFightMechanism.IsHaveProperty(CPropertyFightMechanism.TPropertyType.MAX_ATTACK))
            {
                fMax = aPropertyFightMechanism[CPropertyFightMechanism.TPropertyType.MAX_ATTACK];
            }

            if(fMin > 0)
            {
                fMin += baseAtk;
            }
            else
            {
                fMin = baseAtk;
            }

            if (fMax > 0)
            {
                fMax += baseAtk;
            }
            else
            {
                fMax = baseAtk;
            }
            if(fMin > fMax)
            {
                fMin = fMax;
            }

            sValue = (int)fMin + "~" + (int)fMax;
            return sValue;
        }

        private void OnOpenTitle(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.OpenRoleTitle();
            }
        }

        #region 等级开放系统结构
        /// <summary>
        /// Builds rows of peak-level property bonuses under a table. Setup adds one row per bonus,
        /// then repositions the table and resizes the background to fit. Clear releases and removes
        /// the rows and detaches the reposition handler.
        /// </summary>
        [System.Serializable]
        public class UiPeakLevelPropAdd
        {
            [SerializeField]
            public GameObject m_objRoot;
            [SerializeField]
            public UILabel m_uiLabelLevel;
            [SerializeField]
            public UITable m_uiTablePropAdds;
            [SerializeField]
            public Transform m_trsContentRoot;
            [SerializeField]
            public UISprite m_uiSpriteBg;

            private UiRoleInfoLogic m_aLogic;
            private List<UiPeakLevelPropAddPanel> m_ltTextPanel = new List<UiPeakLevelPropAddPanel>();
            public void SetActive(bool bActive)
            {
                if (null != m_objRoot)
                {
                    m_objRoot.SetActive(bActive);
                }
            }

            /// <summary>
            /// Adds one row from the fixed prefab path under the table. A row without
            /// UiPeakLevelPropAddPanel is destroyed and skipped. Only rows kept in m_ltTextPanel
            /// are released by Clear.
            /// </summary>
            private void SetupOne(PlayerPeakLevelData.PropAddHelper aPropAddHelper)
            {
                if (null != m_aLogic && null != aPropAddHelper)
                {
                    //添加item节点
                    GameObject objItem = m_aLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleInfoWindow_peaklevellistmodel.prefab", m_uiTablePropAdds.transform);
                    if (null == objItem)
                    {
                        return;
                    }
                    UiPeakLevelPropAddPanel aPanel = objItem.GetComponent<UiPeakLevelPropAddPanel>();
                    if (null == aPanel)
                    {
                        GameObject.Destroy(objItem);
                        return;
                    }

                    aPanel.Init();
                    aPanel.Setup(aPropAddHelper);
                    m_ltTextPanel.Add(aPanel);
                }
            }

            /// <summary>
            /// The level label shows the matched player level, while nPeakLevel only selects the
            /// bonus list together with the career. Each call appends rows and subscribes
            /// OnReposition again, and Clear undoes both.
            /// </summary>
            public void Setup(UiRoleInfoLogic aLogic, int nPeakLevel, int nCareerId)
            {
                m_aLogic = aLogic;
                //当前玩家等级
                if (null != m_uiLabelLevel)
                {
                    m_uiLabelLevel.text = CommonLogicDesigner.MatchingPlayerLevel(m_aLogic.MoudlePlay).ToString();
                }

                if (null == m_uiTablePropAdds)
                {
                    return;
                }
                PlayerPeakLevelData.PropAddHelper[] aryPropHelper = PlayerPeakLevelData.GetPropAddByCareer(nPeakLevel, nCareerId);
                for (int i = 0; i < aryPropHelper.Length; ++i)
                {
                    SetupOne(aryPropHelper[i]);
                }
                // Subscribed before Reposition, so the background is sized from the layout this
                // call produces.
                m_uiTablePropAdds.onReposition += OnReposition;
                m_uiTablePropAdds.Reposition();
            }


            /// <summary>
            /// Sets the background height to the measured height of the content root, truncated.
            /// Example: content 236.6 units tall gives height 236.
            /// </summary>
            private void OnReposition()
            {
                if (null != m_uiSpriteBg)
                {
                    Bounds tBounds = NGUIMath.CalculateRelativeWidgetBounds(m_trsContentRoot);
                    m_uiSpriteBg.height = (int)tBounds.size.y;
                }
            }

            /// <summary>
            /// Rows are removed only when a logic has been set, that is, after Setup. The
            /// reposition handler is removed either way.
            /// </summary>
            public void Clear()
            {
                if (null != m_aLogic)
                {
                    UiPeakLevelPropAddPanel aPanel = null;
                    for (int i = 0; i < m_ltTextPanel.Count; ++i)
                    {
                        aPanel = m_ltTextPanel[i];
                        if (null != aPanel)
                        {
                            aPanel.Release();
                            m_aLogic.RemovePanel(aPanel.gameObject);
                        }
                    }
                    m_ltTextPanel.Clear();
                }
                if(null != m_uiTablePropAdds)
                {
                    m_uiTablePropAdds.onReposition -= OnReposition;
                }
            }
        }

        #endregion
    }
}
