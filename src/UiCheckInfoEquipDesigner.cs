/*
 * Fills a check-info screen that shows the local player's and another player's profile side by
 * side. For each side that means name, level, peak level, an experience bar, a set of property
 * panels and a row of equipment slots. Init subscribes the slot clicks, sizes one item array per
 * side to its slot count and then runs the four update passes. Those passes store each shown
 * equipment item in that side's array. OnEquipClick later reads both arrays at the clicked slot's
 * index to open either a comparison popup or a single-item popup.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using System.Collections.Generic;
using UnityEngine;

public class UiCheckInfoEquipDesigner : NGUIDesignerBase {
    public GameObject m_PeakLevelSelfPlayerObj;
    public UILabel m_LableSelfPlayerName;
    public UILabel m_LableSelfPlayerLevel;
    public UILabel m_LableSelfPlayerPeakLevel;
    public UISprite m_SprSelfExp;
    public UILabel m_LabelSelfExp;

    /// <summary>
    /// Slots for the local player. Slot i shows entry i of ItemLogic.Equipeds, and its item is kept
    /// at the same index of m_ltSelfItemBaseInfo.
    /// </summary>
    public UiEquipedItem[] m_ltSelfEquipItems;
    public UiPropPanel[] m_SelfUiPropPanel;

    public GameObject m_PeakLevelOtherPlayerObj;
    public UILabel m_LableOtherPlayerName;
    public UILabel m_LableOtherPlayerLevel;
    public UILabel m_LableOtherPlayerPeakLevel;
    public UISprite m_SprOtherExp;
    public UILabel m_LabelOtherExp;

    /// <summary>
    /// Slots for the other player. Slot i shows entry i of the layout built by EquipSort, so this
    /// array needs at least ten entries for every layout index to exist.
    /// </summary>
    public UiEquipedItem[] m_ltOtherEquipItems;
    public UiPropPanel[] m_OtherUiPropPanel;

    /// <summary>
    /// These arrays run parallel to the slot arrays and are reallocated empty on each Init. An
    /// entry is set only when its slot got an item with model data; otherwise it stays null, and
    /// OnEquipClick treats null as an empty slot.
    /// </summary>
    CItemBaseInfo[] m_ltSelfItemBaseInfo;
    CItemBaseInfo[] m_ltOtherItemBaseInfo;

    private UiCheckInfoEquipLogic m_uiLogic;

    public override void Init() {
        base.Init();

        // The logic must be a UiCheckInfoEquipLogic. An explicit cast throws here for any other
        // type, so the mismatch shows up at Init and not later.
        m_uiLogic = (UiCheckInfoEquipLogic)UiLogic;

        if (m_ltSelfEquipItems != null) {
            for (int i = 0; i < m_ltSelfEquipItems.Length; i++) {
                UIEventListener.Get(m_ltSelfEquipItems[i].gameObject).onClick += OnEquipClick;
            }

            // Allocated before ReturnGetEquipInfo runs, because the update passes write into these
            // arrays and EquipSort takes its result length from m_ltOtherItemBaseInfo.
            m_ltSelfItemBaseInfo = new CItemBaseInfo[m_ltSelfEquipItems.Length];
        }
        
        if (m_ltOtherEquipItems != null) {
            for (int i = 0; i < m_ltOtherEquipItems.Length; i++) {
                UIEventListener.Get(m_ltOtherEquipItems[i].gameObject).onClick += OnEquipClick;
            }

            m_ltOtherItemBaseInfo = new CItemBaseInfo[m_ltOtherEquipItems.Length];
        }
       
        // Runs last, once the click handlers and item arrays exist.
        ReturnGetEquipInfo();
    }

    /// <summary>
    /// Removes the same OnEquipClick delegate added in Init. The UIEventListener components stay on
    /// the slot objects, so a later Init would otherwise add a second handler.
    /// </summary>
    public override void Release() {

        if (m_ltSelfEquipItems != null) {
            for (int i = 0; i < m_ltSelfEquipItems.Length; i++) {
                UIEventListener.Get(m_ltSelfEquipItems[i].gameObject).onClick -= OnEquipClick;
            }
        }

        if (m_ltOtherEquipItems != null) {
            for (int i = 0; i < m_ltOtherEquipItems.Length; i++) {
                UIEventListener.Get(m_ltOtherEquipItems[i].gameObject).onClick -= OnEquipClick;
            }
        }

        m_ltSelfItemBaseInfo = null;
        m_ltOtherItemBaseInfo = null;
        m_uiLogic = null;

        base.Release();
    }

    /// <summary>
    /// Finds the clicked slot's index, looking at the self slots first and then the other slots,
    /// and then reads both item arrays at that one index. If both players have an item in that
    /// slot, it opens the comparison popup for the other player's item. Otherwise it opens the
    /// clicked side's item on its own, or opens nothing when that side's slot is empty.
    /// </summary>
    void OnEquipClick(GameObject go) {
        var equip = go.GetComponent<UiEquipedItem>();
        int index = -1;
        bool isSelf = false;

        if (equip != null) {
            for (int i = 0; i < m_ltSelfEquipItems.Length; i++) {
                if (m_ltSelfEquipItems[i].transform == equip.transform) {
                    index = i;
                    isSelf = true;
                    break;
                }
            }
        }

        // Reached when the clicked object has no UiEquipedItem or was not found among the self
        // slots. isSelf then stays false.
        if (index < 0) {
            for (int i = 0; i < m_ltOtherEquipItems.Length; i++) {
                if (m_ltOtherEquipItems[i].transform == equip.transform) {
                    index = i;
                    break;
                }
            }
        }

        if (index >= 0) {
            CItemBaseInfo selfEquip = null;
            CItemBaseInfo otherEquip = null;

            // The same index reads both arrays, so self slot i is always paired with other slot i.
            selfEquip = m_ltSelfItemBaseInfo[index];
            otherEquip = m_ltOtherItemBaseInfo[index];

            UiItemCompareDiffBackgroundLogic logic = null;

            // The only argument that differs between this call and the single-item calls is the
            // second one, which is true here.
            if (selfEquip != null && otherEquip != null) {
                logic = new UiItemCompareDiffBackgroundLogic(m_uiLogic.MoudlePlay);
                logic.OpenWithItemInfo(otherEquip, true, true, false, false, true, true, false);
                return;
            }
            else {
                // The popup logic is created even when the clicked side's entry is null. In that
                // case neither branch below calls OpenWithItemInfo.
                logic = new UiItemCompareDiffBackgroundLogic(m_uiLogic.MoudlePlay);
                if (isSelf && selfEquip != null) {
                    logic.OpenWithItemInfo(selfEquip, false, true, false, false, true, true, false);
                }
                if (!isSelf && otherEquip != null) {
                    logic.OpenWithItemInfo(otherEquip, false, true, false, false, true, true, false);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing unless both the logic and its MoudlePlay exist. The profile and property passes
    /// run before the two equipment passes, and each pass refreshes only its own widgets.
    /// </summary>
    void ReturnGetEquipInfo() {
        if (m_uiLogic != null && m_uiLogic.MoudlePlay  != null) {

            UpdateSelfInfo();

            UpdateOtherInfo();
            
            UpdateSelfEquipsInfo();

            UpdateOtherEquipsInfo();
           
        }
    }

    /// <summary>
    /// Reads everything from the local player's world entity and role info. Each label or sprite is
    /// written only if it is assigned.
    /// </summary>
    void UpdateSelfInfo() {
        int nowExp = m_uiLogic.MoudlePlay.RoleInfo.RolePeakExp;
        int futureExep = PlayerPeakLevelData.GetExpByLevel(m_uiLogic.MoudlePlay.World.Self.PeakLevel);

        if (m_LableSelfPlayerName != null) {
            m_LableSelfPlayerName.text = m_uiLogic.MoudlePlay.World.Self.Name;
        }
        if (m_LableSelfPlayerLevel != null) {
            m_LableSelfPlayerLevel.text = m_uiLogic.MoudlePlay.World.Self.Level.ToString();
        }
        if (m_LableSelfPlayerPeakLevel != null && m_PeakLevelSelfPlayerObj != null) {
            // A peak level of 0 or less hides the whole peak-level group, and its label keeps its
            // old text.
            if (m_uiLogic.MoudlePlay.World.Self.PeakLevel > 0) {
                m_PeakLevelSelfPlayerObj.SetActive(true);
                m_LableSelfPlayerPeakLevel.text = m_uiLogic.MoudlePlay.World.Self.PeakLevel.ToString();
            }
            else {
                m_PeakLevelSelfPlayerObj.SetActive(false);
            }

        }

        if (m_SprSelfExp != null) {
            // The bar fills with current peak experience over the experience figure for the
            // current peak level. For example, 300 and 1200 give a fill of 0.25. If GetExpByLevel
            // returns 0, the float division gives infinity or NaN instead of throwing.
            m_SprSelfExp.fillAmount = (float)nowExp / (float)futureExep;
        }
        if (m_LabelSelfExp != null) {
            m_LabelSelfExp.text = nowExp.ToString() + "/" + futureExep.ToString();
        }

        int indexString = 0;
        var playerPropertyFightMechanisms = m_uiLogic.MoudlePlay.World.Self.MechPropertyFight;
        // Exactly five fight properties are picked, and each value is cast to int. Because Add is
        // used, listing the same key twice would throw.
        Dictionary<CPropertyFightMechanism.TPropertyType, int> propertyList = new Dictionary<CPropertyFightMechanism.TPropertyType, int>();
        propertyList.Add(CPropertyFightMechanism.TPropertyType.MaxPhysicalAttack,
            (int)playerPropertyFightMechanisms[CPropertyFightMechanism.TPropertyType.MaxPhysicalAttack]);
        propertyList.Add(CPropertyFightMechanism.TPropertyType.PhysicalDefense,
            (int)playerPropertyFightMechanisms[CPropertyFightMechanism.TPropertyType.PhysicalDefense]);
        propertyList.Add(CPropertyFightMechanism.TPropertyType.MagicalDefense,
            (int)playerPropertyFightMechanisms[CPropertyFightMechanism.TPropertyType.MagicalDefense]);
        propertyList.Add(CPropertyFightMechanism.TPropertyType.E_MAXHP,
            (int)playerPropertyFightMechanisms[CPropertyFightMechanism.TPropertyType.E_MAXHP]);
        propertyList.Add(CPropertyFightMechanism.TPropertyType.MaxMagicalAttack,
            (int)playerPropertyFightMechanisms[CPropertyFightMechanism.TPropertyType.MaxMagicalAttack]);

        // Panels are filled in the dictionary's enumeration order. Properties beyond the panel
        // count are dropped, and panels beyond the property count keep what they showed before.
        foreach (var name in propertyList) {
            if (indexString < m_SelfUiPropPanel.Length) {
                var ui = m_SelfUiPropPanel[indexString];
                IdAndIntValue value = new IdAndIntValue();
                value.nID = (int)name.Key;
                value.nValue = name.Value;
                // Each panel gets this designer's UiLogic and is re-initialised before Setup, so
                // every refresh runs the panel's Init again.
                ui.UiLogic = UiLogic;
                ui.Init();
                ui.Setup(value,m_uiLogic.MoudlePlay);

                ++indexString;
            }
        }
    }

    void UpdateOtherInfo() {
        // Reads the other player's data from SocialLogic.OtherPlayerBasicInfo. The bar here uses
        // that record's Exp field against the experience figure for its peak level.
        int nowExp = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.Exp;
        int futureExep = PlayerPeakLevelData.GetExpByLevel(m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.PeakLevel);

        if (m_LableOtherPlayerName != null) {
            m_LableOtherPlayerName.text = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.Name;
        }

        if (m_LableOtherPlayerLevel != null) {
            m_LableOtherPlayerLevel.text = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.Level.ToString();
        }

        if (m_LableOtherPlayerPeakLevel != null && m_PeakLevelOtherPlayerObj != null) {
            if (m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.PeakLevel > 0) {
                m_PeakLevelOtherPlayerObj.SetActive(true);
                m_LableOtherPlayerPeakLevel.text = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.PeakLevel.ToString();
            }
            else {
                m_PeakLevelOtherPlayerObj.SetActive(false);
            }
        }

        if (m_SprOtherExp != null) {
            m_SprOtherExp.fillAmount = (float)nowExp / (float)futureExep;
        }

        if (m_LabelOtherExp != null) {
            m_LabelOtherExp.text = nowExp.ToString() + "/" + futureExep.ToString();
        }

        int indexString = 0;

        // Unlike the fixed five-property list for the local player, these panels show whatever
        // entries DicEquipProperty holds, in list order, up to the panel count.
        var list = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.DicEquipProperty.AllElement;
        for (int i = 0; i < list.Count; i++) {
            if (indexString < m_OtherUiPropPanel.Length) {
                var ui = m_OtherUiPropPanel[indexString];
                IdAndIntValue value = new IdAndIntValue();
                value.nID = (int)list[i].key;
                value.nValue = list[i].value;
                ui.UiLogic = UiLogic;
                ui.Init();
                ui.Setup(value, m_uiLogic.MoudlePlay);

                ++indexString;
            }
        }

    }

    /// <summary>
    /// Walks the self slots and the equipped cells together, so a slot past the end of Equipeds is
    /// left untouched.
    /// </summary>
    private void UpdateSelfEquipsInfo() {
        #region Self 
        //-----------self---------------
        CItemBaseCell[] selfEquips = m_uiLogic.MoudlePlay.ItemLogic.Equipeds;

        for (int i = 0; i < m_ltSelfEquipItems.Length; i++) {
            if (i < selfEquips.Length) {
                // The result is null both for an empty cell and for a cell whose Meta is not a
                // CEquipItemInfo. Both cases take the empty-slot branch.
                CEquipItemInfo equip = selfEquips[i] == null ? null : selfEquips[i].Meta as CEquipItemInfo;
                UiEquipedItem ui = this.m_ltSelfEquipItems[i];

                if (ui != null) {
                    if (equip != null) {
                        // An item without model data falls through with no visual change, and it
                        // is not stored, so clicking that slot acts as if it were empty.
                        if (equip.aModelData != null) 
                        {
                            m_ltSelfItemBaseInfo[i] = equip;
                            if (ui.uiSpriteIcon != null) {
                                ui.uiSpriteIcon.gameObject.SetActive(true);
                                SetIcon(ui.uiSpriteIcon, equip.aModelData.icon, null, false);
                            }

                            if (ui.uiSpriteQuality != null) {
                                SetQualityIcon(ui.uiSpriteQuality, equip.aModelData.quality);
                            }

                            if (ui.uiSpritePartIcon != null) {
                                ui.uiSpritePartIcon.gameObject.SetActive(false);
                            }

                            if (ui.uiEquipBreakThroughLevl != null) {
                                // A devour level above 0 shows as "+N". For example, 3 shows as
                                // "+3".
                                if (equip.nDevourLevel > 0) {
                                    CommonDesigner.SetObjectVisable(ui.uiEquipBreakThroughLevl, true);
                                    ui.uiEquipBreakThroughLevl.text = "+" + equip.nDevourLevel;
                                }
                                else {
                                    CommonDesigner.SetObjectVisable(ui.uiEquipBreakThroughLevl, false);
                                }
                            }
                        }
                    }
                    else {
                        // The empty-slot look hides the item icon, resets quality to 1, shows the
                        // part icon and hides the level label.
                        if (ui.uiSpriteIcon != null) {
                            ui.uiSpriteIcon.gameObject.SetActive(false);
                        }

                        if (ui.uiSpriteQuality != null) {
                            SetQualityIcon(ui.uiSpriteQuality, 1);
                        }

                        if (ui.uiSpritePartIcon != null) {
                            ui.uiSpritePartIcon.gameObject.SetActive(true);
                        }

                        if (ui.uiEquipBreakThroughLevl != null) {
                            CommonDesigner.SetObjectVisable(ui.uiEquipBreakThroughLevl, false);
                        }
                    }

                    // Soul-casting positions are 1-based, so slot 0 maps to position 1. This
                    // lookup goes through CGameMaster.Instance rather than m_uiLogic.
                    CLingzhuangInfo lingzhuanginfos = CGameMaster.Instance.MoudlePlay.ItemLogic.GetLingzhuangByPosition(i + 1);

                    // If no info comes back, the sprite keeps its current state on this side. The
                    // other-player pass hides it in that case.
                    if (lingzhuanginfos != null) {
                        if (ui.uiSpriteGuilig) {
                            // Level 0 hides the sprite. At level 1 or more, a SubLevel of 5 or
                            // higher picks the first icon id and any lower value picks the second.
                            // For example, level 2 with SubLevel 5 shows the first icon.
                            if (lingzhuanginfos.Level == 0) //没有铸魂图标
                            {
                                ToolsForUI.FastSetActive(ui.uiSpriteGuilig, false);
                            }
                            else if (lingzhuanginfos.SubLevel >= 5) //满级图标
                            {
                                ToolsForUI.FastSetActive(ui.uiSpriteGuilig, true);

                                SetIcon(ui.uiSpriteGuilig, 91204220, null, false);
                            }
                            else //魂器图标
                            {
                                ToolsForUI.FastSetActive(ui.uiSpriteGuilig, true);

                                SetIcon(ui.uiSpriteGuilig, 91204221, null, false);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// The other player's items arrive as an unordered list, so they are first placed into the
    /// fixed slot layout and then drawn the same way as the self slots.
    /// </summary>
    void UpdateOtherEquipsInfo() {
        #region 他人
        //--------------other-------------
        CEquipItemInfo[] otherEquips = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltEquipIteminfos.ToArray();


        // After sorting, the array length equals the other-slot count, and missing slot types are
        // null entries.
        otherEquips = EquipSort(otherEquips);

        for (int i = 0; i < m_ltOtherEquipItems.Length; i++) {
            if (i < otherEquips.Length) {
                CEquipItemInfo equip = otherEquips[i] == null ? null : otherEquips[i];
                UiEquipedItem ui = this.m_ltOtherEquipItems[i];

                if (ui != null) {


                    // The soul-casting sprite is updated before the item. Unlike the self pass, it
                    // is explicitly hidden when no info exists for the position, and both passes
                    // look it up at position i + 1.
                    if (ui.uiSpriteGuilig) {
                        CLingzhuangInfo lingzhuanginfos = m_uiLogic.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.GetLingByPos(i + 1);
                        if (lingzhuanginfos != null) {
                            if (lingzhuanginfos.Level == 0) //没有铸魂图标
                            {
                                ToolsForUI.FastSetActive(ui.uiSpriteGuilig, false);
                            }
                            else if (lingzhuanginfos.SubLevel >= 5) //满级图标
                            {
                                ToolsForUI.FastSetActive(ui.uiSpriteGuilig, true);

                                SetIcon(ui.uiSpriteGuilig, 91204220, null, false);
                            }
                            else //魂器图标
                            {
                                ToolsForUI.FastSetActive(ui.uiSpriteGuilig, true);

                                SetIcon(ui.uiSpriteGuilig, 91204221, null, false);
                            }
                        }
                        else {
                            ToolsForUI.FastSetActive(ui.uiSpriteGuilig, false);
                        }
                    }


                    if (equip != null) {
                        if (equip.aModelData != null) {

                            // Stored only when model data exists, so OnEquipClick sees the same
                            // filled and empty slots that the screen shows.
                            m_ltOtherItemBaseInfo[i] = equip;

                            if (ui.uiSpriteIcon != null) {
                                ui.uiSpriteIcon.gameObject.SetActive(true);
                                SetIcon(ui.uiSpriteIcon, equip.aModelData.icon, null, false);
                            }

                            if (ui.uiSpriteQuality != null) {
                                SetQualityIcon(ui.uiSpriteQuality, equip.aModelData.quality);
                            }

                            if (ui.uiSpritePartIcon != null) {
                                ui.uiSpritePartIcon.gameObject.SetActive(false);
                            }

                            if (ui.uiEquipBreakThroughLevl != null) {
                                if (equip.nDevourLevel > 0) {
                                    CommonDesigner.SetObjectVisable(ui.uiEquipBreakThroughLevl, true);
                                    ui.uiEquipBreakThroughLevl.text = "+" + equip.nDevourLevel;
                                }
                                else {
                                    CommonDesigner.SetObjectVisable(ui.uiEquipBreakThroughLevl, false);
                                }
                            }
                        }
                    }
                    else {
                        if (ui.uiSpriteIcon != null) {
                            ui.uiSpriteIcon.gameObject.SetActive(false);
                        }

                        if (ui.uiSpriteQuality != null) {
                            SetQualityIcon(ui.uiSpriteQuality, 1);
                        }

                        if (ui.uiSpritePartIcon != null) {
                            ui.uiSpritePartIcon.gameObject.SetActive(true);
                        }

                        if (ui.uiEquipBreakThroughLevl != null) {
                            CommonDesigner.SetObjectVisable(ui.uiEquipBreakThroughLevl, false);
                        }
                    }


                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Places each item at a fixed index by equipment type: weapon 0, cloth 1, shoe 2, belt 3,
    /// helmet 4, necklace 5, bracelets 6 and 7, rings 8 and 9. For example, the input ring A,
    /// weapon B, ring C gives B at 0, A at 8 and C at 9.
    /// </summary>
    private CEquipItemInfo[] EquipSort(CEquipItemInfo[] _equipItemInfos) {
        // The result length comes from the other-slot count, not from the input, so the input's
        // size never changes the layout size.
        CEquipItemInfo[] returnValue = new CEquipItemInfo[m_ltOtherItemBaseInfo.Length];

        for (int i = 0; i < _equipItemInfos.Length; i++) {
            // Entries missing item, model data or equip data are dropped, as is any type without a
            // case below.
            if (_equipItemInfos[i] != null && _equipItemInfos[i].aModelData != null && _equipItemInfos[i].aModelData.equip != null) {
                switch (_equipItemInfos[i].aModelData.equip.type) {
                    case E_EquipType.ET_WEAPON:
                        // For single-slot types a later item of the same type overwrites an
                        // earlier one.
                        returnValue[0] = _equipItemInfos[i];
                        break;

                    case E_EquipType.ET_CLOTH:
                        returnValue[1] = _equipItemInfos[i];
                        break;
                    case E_EquipType.ET_SHOE:
                        returnValue[2] = _equipItemInfos[i];
                        break;
                    case E_EquipType.ET_BELT:
                        returnValue[3] = _equipItemInfos[i];
                        break;
                    case E_EquipType.ET_HELMET:
                        returnValue[4] = _equipItemInfos[i];
                        break;
                    case E_EquipType.ET_NECKLACE:
                        returnValue[5] = _equipItemInfos[i];
                        break;
                    case E_EquipType.ET_BRACELET:
                        // The first bracelet fills index 6 and every later bracelet writes index
                        // 7, so a third one replaces the second.
                        if (returnValue[6] == null) {
                            returnValue[6] = _equipItemInfos[i];
                        }
                        else {
                            returnValue[7] = _equipItemInfos[i];
                        }
                        break;
                    case E_EquipType.ET_RING:
                        // Rings follow the same rule as bracelets, filling index 8 first and then
                        // index 9.
                        if (returnValue[8] == null) {
                            returnValue[8] = _equipItemInfos[i];
                        }
                        else {
                            returnValue[9] = _equipItemInfos[i];
                        }
                        break;
                }
            }
        }
        return returnValue;
    }
}
