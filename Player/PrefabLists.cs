// The player's part: the lists of panels and widgets that a view's prefab holds and no code makes, for the windows of the
// function menu, the main window's function buttons, activities, welfare (with its sign-in, month card, daily gift,
// growth fund, exchange, invite, growth card, tomb order, eight days and gift tabs), ranks, pets, mounts, wings, achievements, dungeons,
// quick use, the confession's rings, the marriage equipment's stars, the photo and film windows, the offline reward, the
// personal dungeon's map, the expedition, the snowman, the national treasures, the chapters, the jigsaw and the
// celebration's gift page, the title window's tabs, the mall sale's tabs, the draw's tweens. Each is a blank child named after what it stands for, added to the view's kept list.
using System.Collections.Generic;
using System.Reflection;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;

namespace Player
{
    public static class PrefabLists
    {
        public static void Fill(GameObject prefab, Component script)
        {
            AddColliders(prefab);
            if (script is UiFunctiontableWindowDesigner)
            {
                // The function menu: a button for each of its functions (c_type 2).
                AddFunctionButtons(prefab, List<UiMainWndFuncButtonPanle>(script, "m_MainWndFuncButton"), 2);
            }
            else if (script is UiMainWndDesigner)
            {
                // The main window's function buttons at its top right (c_type 1), under their mount point.
                AddFunctionButtons(Field<GameObject>(script, "m_uiFunctionBtnSwitch"), List<UiMainWndFuncButtonPanle>(script, "m_BtnMenuList"), 1);
                // The PK mode's pop-ups, outside and inside the cross-server battle ("PkOutCrossBattle", "PkInCrossBattle"):
                // a button for each mode, named after its PkState, with its highlight.
                var pkRoots = new List<UiMainWndDesigner.PkRoot>();
                foreach (UiMainWndDesigner.InCrossBattleState state in new[] { UiMainWndDesigner.InCrossBattleState.OutCrossBattle, UiMainWndDesigner.InCrossBattleState.InCrossBattle })
                {
                    GameObject root = PrefabContent.NewChild(prefab, "Pk" + state);
                    var buttons = new List<UiMainWndDesigner.PopPkBtn>();
                    foreach (UiMainWndDesigner.PkState mode in System.Enum.GetValues(typeof(UiMainWndDesigner.PkState)))
                    {
                        GameObject button = PrefabContent.NewChild(root, mode.ToString());
                        buttons.Add(new UiMainWndDesigner.PopPkBtn { m_pkState = mode, m_uiBtn = button.AddComponent<UIButton>(), m_uiHighLightSprite = PrefabContent.NewChild(button, "m_uiHighLightSprite") });
                    }
                    pkRoots.Add(new UiMainWndDesigner.PkRoot { m_State = state, m_uiRoot = root, m_uiPopBtnArr = buttons.ToArray() });
                }
                SetField(script, "m_uiPkRoots", pkRoots.ToArray());
            }
            else if (script is UiWelfareMianWindowDesigner)
            {
                // The sign-in list: one cell a line, each day's cell at the height offset of its place (one place here); the
                // progress bar of the days signed has its foreground.
                foreach (UIWelfareSignInBoard board in prefab.GetComponentsInChildren<UIWelfareSignInBoard>(true))
                {
                    board.m_aListControl.m_nCellHorizonCount = 1;
                    List<int>(board, "m_aNeedMovePositionY").Add(0);
                    board.m_uiProgressBar.foregroundWidget = PrefabContent.NewChild(board.m_uiProgressBar.gameObject, "Foreground").AddComponent<UISprite>();
                }
                // The tabs of the sign-in, the month card, the daily gift, the growth fund, the gift codes' exchange, the
                // invite code, the growth month card, the two tomb orders, the god amulet's box, the activities' buy-back, the
                // eight days and the level, online and dungeon gifts: a toggle each, named after its type (the window's name), with
                // the red point the window gives it (GetRedPointPanel takes it with GetComponent).
                var tabs = new List<UiWelfareMianWindowDesigner.WelfareChooseItem>();
                foreach (string type in new[] { "SignIn", "MonthCard", "DailyBuy", "GrowFund", "UW_ExChange", "UW_InvitationCode", "UW_GrowthMonthCard",
                    "UW_InvertedBucket", "UW_SuperInvertedBucket", "UW_Box", "TheWelfareToggle_BuyBack", "UW_EightDay", "UW_DaymonthCard", "UW_GiftForFeedback", "TheWelfareToggle_Gift" })
                {
                    GameObject tab = PrefabContent.NewChild(prefab, type);
                    ViewPrefabs.AddWidgets(tab, tab.AddComponent<UiCommonRedPointPanel>(), 2, PrefabContent.NewChild);
                    tabs.Add(new UiWelfareMianWindowDesigner.WelfareChooseItem { m_eWelfareType = System.Enum.Parse<E_WelfareEnmu>(type), m_uiToggleChoose = tab.AddComponent<UIToggle>() });
                }
                SetField(script, "m_arrWelfareToggleList", tabs.ToArray());
            }
            else if (script is UiMallDesigner)
            {
                // The sale tab's goods and equipment tabs are one group, whose click lists the bag's goods or its equipment (the
                // panel's methods for the prefab's events, UiMallSalePanel.OnClickNormalItem, OnClickEquip).
                UiMallSalePanel sale = ((UiMallDesigner)script).m_aUiMallSalePanel;
                foreach (KeyValuePair<UIToggle, string> tab in new Dictionary<UIToggle, string> { { sale.m_uiToggleProp, "OnClickNormalItem" }, { sale.m_uiToggleEquip, "OnClickEquip" } })
                {
                    tab.Key.group = (int)E_UIForType.UI_Mall;
                    ViewPrefabs.AddParamClick(tab.Key.gameObject, sale, new[] { typeof(UiMallSalePanel).FullName, tab.Value });
                }
            }
            else if (script is UiMonthCardPanel)
            {
                // The free card has no buy button, price, buy bonus or expiry tip (its fields' headers say so).
                object free = Field<object>(script, "FreeCard");
                foreach (string name in new[] { "BuyBtn", "BuyMoneyNum", "ul_rewardNum", "ul_shixiaotip" })
                {
                    FieldInfo field = free.GetType().GetField(name);
                    Object.DestroyImmediate(field.GetValue(free) is Component ? ((Component)field.GetValue(free)).gameObject : (GameObject)field.GetValue(free));
                    field.SetValue(free, null);
                }
            }
            else if (script is UiFireworkCelebrationDesigner)
            {
                // The celebration's pages by their index (cele1 first): the gift page's and the revelry page's tabs and panels.
                List<UIToggle>(script, "m_uiCelebrationTabList").Add(PrefabContent.NewChild(prefab, "GiftTab").AddComponent<UIToggle>());
                GameObject page = PrefabContent.NewChild(prefab, "GiftPage");
                var gift = page.AddComponent<UiCelebrationGiftPanel>();
                ViewPrefabs.AddWidgets(page, gift, 1, PrefabContent.NewChild);
                ((UiFireworkCelebrationDesigner)script).m_uiCelebrationPanelList.Add(gift);
                List<UIToggle>(script, "m_uiCelebrationTabList").Add(PrefabContent.NewChild(prefab, "RevelryTab").AddComponent<UIToggle>());
                page = PrefabContent.NewChild(prefab, "RevelryPage");
                var revelry = page.AddComponent<UiCelebrationRevelryPanel>();
                ViewPrefabs.AddWidgets(page, revelry, 1, PrefabContent.NewChild);
                // The revelry page's log lines are copies of its label line.
                Field<GameObject>(revelry, "m_uiLogLabel").AddComponent<UILabel>();
                ((UiFireworkCelebrationDesigner)script).m_uiCelebrationPanelList.Add(revelry);
                // The points page (cele5, the fifth), after the two the server sends none of; its lists a row a line.
                for (int i = 0; i < 2; i++)
                {
                    List<UIToggle>(script, "m_uiCelebrationTabList").Add(null);
                    ((UiFireworkCelebrationDesigner)script).m_uiCelebrationPanelList.Add(null);
                }
                List<UIToggle>(script, "m_uiCelebrationTabList").Add(PrefabContent.NewChild(prefab, "PointsTab").AddComponent<UIToggle>());
                page = PrefabContent.NewChild(prefab, "PointsPage");
                var points = page.AddComponent<UiCelebrationGradePanel>();
                ViewPrefabs.AddWidgets(page, points, 1, PrefabContent.NewChild);
                Field<RENLABEXListControl>(points, "m_uiTaskViewTable").m_nCellHorizonCount = 1;
                Field<RENLABEXListControl>(points, "m_uiGradeRewardViewTable").m_nCellHorizonCount = 1;
                ((UiFireworkCelebrationDesigner)script).m_uiCelebrationPanelList.Add(points);
            }
            else if (script is UiCommonRankListDesigner)
            {
                // The rank list: one cell a line.
                Field<RENLABEXListControl>(script, "m_uiRankListViewTable").m_nCellHorizonCount = 1;
            }
            else if (script is UiEightDiagramMainDesigner)
            {
                // The boards' list and the tablets' list: one cell a line.
                Field<RENLABEXListControl>(script, "ED_ListControl").m_nCellHorizonCount = 1;
                Field<RENLABEXListControl>(script, "EDQH_ListControl").m_nCellHorizonCount = 1;
                // The strengthen and refine pages' roots carry their panels (the designer takes them with GetComponent).
                GameObject strengthen = Field<Transform>(script, "EDQH_QianghuaPanelRoot").gameObject;
                ViewPrefabs.AddWidgets(strengthen, strengthen.AddComponent<UiEightDiagramQianghuaPanel>(), 1, PrefabContent.NewChild);
                GameObject refine = Field<Transform>(script, "EDQH_XilianPanelRoot").gameObject;
                ViewPrefabs.AddWidgets(refine, refine.AddComponent<UiEightDiagramLianhuaPanel>(), 1, PrefabContent.NewChild);
            }
            else if (script is UiTombOrderPanel || script is UiSuperTombOrderPanel)
            {
                // The tomb order's level header, pages (the levels, the tasks and the shop) and overlays (the season's tasks,
                // the levels to buy) hold their widgets, which the panel shows and hides with them.
                foreach (KeyValuePair<string, string[]> part in s_tombOrderParts)
                {
                    foreach (string field in part.Value)
                    {
                        object widget = Field<object>(script, field);
                        foreach (object one in widget is System.Array ? (System.Array)widget : new[] { widget })
                        {
                            TransformOf(one).SetParent(TransformOf(Field<object>(script, part.Key)), false);
                        }
                    }
                }
                Object.DestroyImmediate(Field<UiTombOrderTogglePanel[]>(script, "TogglePanels")[0].gameObject);
                // The shop's buy button and price stand in their node, which the item's panel hides when none is left to buy.
                Component shopItem = Field<Component>(script, "payInfoPanel");
                foreach (string field in new[] { "buyBtn", "m_uiPrice" })
                {
                    TransformOf(Field<object>(shopItem, field)).SetParent(Field<GameObject>(shopItem, "buyObj").transform, false);
                }
                // The levels to buy: one choice at a time (one group).
                foreach (UiTombOrderBuyLevelItem item in Field<UiTombOrderBuyLevelItem[]>(script, "payLevelItems"))
                {
                    item.toggle.group = (int)E_WelfareEnmu.UW_InvertedBucket;
                }
                // The pages: a toggle each (one group), whose object is its page.
                var toggles = new List<UiTombOrderTogglePanel>();
                foreach (string page in new[] { "tombObj", "taskObj", "payObj" })
                {
                    GameObject child = PrefabContent.NewChild(prefab, page + "Toggle");
                    var toggle = child.AddComponent<UiTombOrderTogglePanel>();
                    toggle.Toggle = child.AddComponent<UIToggle>();
                    toggle.Toggle.group = (int)E_UIForType.Ui_Welfare;
                    toggle.obj = Field<GameObject>(script, page);
                    toggles.Add(toggle);
                }
                SetField(script, "TogglePanels", toggles.ToArray());
            }
            else if (script is UiGrowFundPanel)
            {
                // The growth fund's list: one cell a line.
                Field<RENLABEXListControl>(script, "controlList").m_nCellHorizonCount = 1;
            }
            else if (script is UiSelfSelectWheelDesigner)
            {
                // The select wheel's choice of rewards: five a line.
                Field<RENLABEXListControl>(prefab.GetComponentInChildren<UiSelfSelectWheelSelectPanel>(true), "m_ListControl").m_nCellHorizonCount = 5;
            }
            else if (script is UiMountUpgrateDesigner || script is UiMountSpiritAnimalDesigner)
            {
                // The grade-up panel's effect object (the mount's, the spirit beast's) carries the panel that loads its effect.
                foreach (UiMountOrdersPanel panel in prefab.GetComponentsInChildren<UiMountOrdersPanel>(true))
                {
                    Field<GameObject>(panel, "theEffertGameObject").AddComponent<UiEffectLoadPanel>();
                }
                foreach (UiMountSpiritOrderPanel panel in prefab.GetComponentsInChildren<UiMountSpiritOrderPanel>(true))
                {
                    Field<GameObject>(panel, "theEffertGameObject").AddComponent<UiEffectLoadPanel>();
                    // The spirit's grade-up cost is inside its root, which the auto buy shows (SetAutoBuyActive: the cost's parent).
                    GameObject cost = PrefabContent.NewChild(panel.gameObject, "theNeedMoneyRoot");
                    Field<UILabel>(panel, "theNeedMoney").transform.SetParent(cost.transform, false);
                    Field<UISprite>(panel, "theNeedMoney_sprite").transform.SetParent(cost.transform, false);
                }
            }
            else if (script is UiMountRefitDesigner)
            {
                // The mount's places on the dashboard: each panel names its place (mountbase_hole id), 15030001 on in order
                // (UiMountsRefitComponentWindowLogic counts the places from 15030000).
                UiMountHolePanel[] holes = Field<UiMountHolePanel[]>(prefab.GetComponentInChildren<UiMountRefitDashboardPanel>(true), "m_arrHoles");
                for (int i = 0; i < holes.Length; i++)
                {
                    SetField(holes[i], "m_nHoleId", 15030001 + i);
                }
            }
            else if (script is UiMountSpiritStoneDesigner)
            {
                // The spirit stones' places: each panel names its place (spirit_stone_hole id), 1 on in order.
                UiMountSpiritStoneHolePanel[] holes = Field<UiMountSpiritStoneHolePanel[]>(prefab.GetComponentInChildren<UiMountSpiritStoneDashboardPanel>(true), "m_arrHoles");
                for (int i = 0; i < holes.Length; i++)
                {
                    SetField(holes[i], "m_nHoleId", 1 + i);
                }
            }
            else if (script is UiMountsRefitComponentWindowDesigner)
            {
                // The refit's material slot ("Material0"), one for each item of a part's para1 (one item here): its
                // frame, quality, icon and count.
                GameObject slot = PrefabContent.NewChild(prefab, "Material0");
                var material = new UIConsumableMaterials();
                material.m_RefitComponentWindow = slot;
                material.m_uiBg = PrefabContent.NewChild(slot, "m_uiBg").AddComponent<RenlabexUISprite>();
                material.m_uiIcon = PrefabContent.NewChild(slot, "m_uiIcon").AddComponent<RenlabexUISprite>();
                material.m_uiNumber = PrefabContent.NewChild(slot, "m_uiNumber").AddComponent<UILabel>();
                SetField(script, "m_uiConsumableMaterials", new[] { material });
            }
            else if (script is UiInstanceInfoDesigner)
            {
                // The dungeon window's difficulty buttons: "Difficulty1" … "Difficulty4", one for each difficulty of a group.
                for (int i = 1; i <= 4; i++)
                {
                    GameObject child = PrefabContent.NewChild(prefab, "Difficulty" + i);
                    UiCommonSelectSpritePanel button = child.AddComponent<UiCommonSelectSpritePanel>();
                    ViewPrefabs.AddWidgets(child, button, 1, PrefabContent.NewChild);
                    List<UiCommonSelectSpritePanel>(script, "m_ltDifficultyButtonList").Add(button);
                }
            }
            else if (script is UiFriendMainDesigner)
            {
                // The mail tab carries the unread mail's red point (Init takes it with GetComponent).
                GameObject mail = Field<UIToggle>(script, "theMailToggle").gameObject;
                ViewPrefabs.AddWidgets(mail, mail.AddComponent<UiCommonRedPointPanel>(), 2, PrefabContent.NewChild);
            }
            else if (script is UiMainWndLeftDesigner)
            {
                // The HUD's team tab carries the team's applications' red point (ToggleTeamRedPoint takes it with GetComponent).
                GameObject team = Field<UIToggle>(script, "m_uiToggleTeam").gameObject;
                ViewPrefabs.AddWidgets(team, team.AddComponent<UiCommonRedPointPanel>(), 2, PrefabContent.NewChild);
            }
            else if (script is UiTeamListDesigner)
            {
                // The team window's own-team part carries its panel (the window takes it with GetComponent).
                GameObject info = Field<GameObject>(script, "m_MyTeamInfoObj");
                UiTeamInfoDesigner team = info.AddComponent<UiTeamInfoDesigner>();
                ViewPrefabs.AddWidgets(info, team, 1, PrefabContent.NewChild);
                // A click area over each member's place, in the places' order (ModelAreaClick takes the member by its index).
                foreach (UiTeamInfoDesigner.ST_MemberUiInfo member in team.m_arrMemberUiInfo)
                {
                    GameObject area = PrefabContent.NewChild(member.transMemberModelAttachment.parent.gameObject, "m_objModelClickArea");
                    area.AddComponent<BoxCollider>();
                    team.m_ltTransClickArea.Add(area.transform);
                }
                // The apply button carries the team's applications' red point (Init takes it with GetComponent).
                GameObject apply = Field<GameObject>(team, "m_aApplyObj");
                ViewPrefabs.AddWidgets(apply, apply.AddComponent<UiCommonRedPointPanel>(), 2, PrefabContent.NewChild);
            }
            else if (script is UiMainChatAttachmentChoosePanel)
            {
                // Each attachment tab selects its kind, in the kinds' order (faces first).
                var tabs = Field<UiMainChatAttachmentChoosePanel.AttachToggleItem[]>(script, "m_arrToggleList");
                for (int i = 0; i < tabs.Length; i++)
                {
                    tabs[i].m_eType = (UiMainChatAttachmentChoosePanel.E_AttachementType)(i + 1);
                }
            }
            else if (script is UiPetListModelPanel)
            {
                // The pet list's cell holds no synthesis condition label: SetUp reads the pet's synthesis condition
                // for it, which only the synthesis screens set.
                SetField(script, "synthesisConditionLabel", null);
            }
            else if (script is UiWingDesigner || script is UiFaQiMainDesigner || script is UiNationalTreasureDetailsDesigner || script is UiNationalTreasureHoleInfoDesigner)
            {
                foreach (NGUIPanelBase list in prefab.GetComponentsInChildren<NGUIPanelBase>(true))
                {
                    if (list is UiWingListCurvePanel || list is UiFaQiListCurvePanel || list is UiNationalTreasureListCurvePanel
                        || list is UiNationalTreasureHoleInfoTreasureListCurvePanel)
                    {
                        CurveList(list);
                    }
                }
                if (script is UiNationalTreasureDetailsDesigner)
                {
                    // The treasures' stage panels show their roots once the first tween of their group has played (the check's
                    // second plays alone for its training): their groups' tweens.
                    Tweens(Field<Component>(script, "m_iCheckPanel"), "m_arrTweenerCheck", 2);
                    Tweens(Field<Component>(script, "m_iInlayPanel"), "m_arrTweenerInlay", 1);
                    Tweens(Field<Component>(script, "m_iChartPanel"), "m_arrTweenerChart", 1);
                }
            }
            else if (script is UiBingYongDetailsDesigner)
            {
                // The mercenaries' list is a curve list too; the train panel shows its mercenary once its first tween
                // has played (UiBingYongTrainPanel.ShowTrainPanel).
                CurveList(prefab.GetComponentInChildren<UiBingYongListCurvePanel>(true));
                UiBingYongTrainPanel train = prefab.GetComponentInChildren<UiBingYongTrainPanel>(true);
                SetField(train, "m_arrTweenerList", new UITweener[] { PrefabContent.NewChild(train.gameObject, "m_arrTweenerList0").AddComponent<TweenPosition>() });
                // The equipment panel's script is on an object that the window's code hides (its Init); its stage shows the
                // panel's root (m_objTrainRoot) after its first tween: the widgets under a root beside it, hidden until then.
                UiBingYongEquipPanel equip = prefab.GetComponentInChildren<UiBingYongEquipPanel>(true);
                Tweens(equip, "m_arrTweenerList", 1);
                GameObject equipRoot = PrefabContent.NewChild(prefab, "m_iBingYongEquipRoot");
                foreach (Transform widget in new List<Transform>(equip.GetComponentsInChildren<Transform>(true)).FindAll(t => t.parent == equip.transform))
                {
                    widget.SetParent(equipRoot.transform);
                }
                SetField(equip, "m_objTrainRoot", equipRoot);
                equipRoot.SetActive(false);
                // Its property table's parent is the scroll view that its refresh resets.
                PrefabContent.NewChild(equipRoot, "m_tablePropertyScroll").AddComponent<UIScrollView>();
                Field<UITable>(equip, "m_tableProperty").transform.SetParent(equipRoot.transform.Find("m_tablePropertyScroll"));
                // A slot's click takes its position from the last digit of its name (OnClickEquip): the one slot is position 1.
                Field<UiEquipedItem[]>(equip, "m_uiEquipedArr")[0].gameObject.name = "m_uiEquipedArr1";
            }
            else if (script is UiQuickToUesDesigner)
            {
                // The quick-use window's slot tabs: "Slot0" … "Slot3", one for each of the four quick-use slots
                // (CLogicItem.SpecialItemsArray).
                for (int i = 0; i < 4; i++)
                {
                    GameObject child = PrefabContent.NewChild(prefab, "Slot" + i);
                    UiSetUpQuickToUseSortPanel slot = child.AddComponent<UiSetUpQuickToUseSortPanel>();
                    ViewPrefabs.AddWidgets(child, slot, 1, PrefabContent.NewChild);
                    List<UiSetUpQuickToUseSortPanel>(script, "m_uiItemSortList").Add(slot);
                }
            }
            else if (script is UiMarriageExpressOtherLetterDesigner)
            {
                // The confession's two rings: each ring's item carries its toggle (both may be on: the code takes the high one).
                foreach (string ring in new[] { "LeftItem", "RightItem" })
                {
                    Field<Component>(script, ring).gameObject.AddComponent<UIToggle>();
                }
            }
            else if (script is UiPetResolveDesigner)
            {
                // The pet decompose window's two modes: each mode's button carries its toggle.
                foreach (string button in new[] { "m_decomposeToggleBtn", "m_synthesisToggleBtn" })
                {
                    Field<GameObject>(script, button).AddComponent<UIToggle>();
                }
            }
            else if (script is UiMarriageEquipDesigner)
            {
                // The equipment's ten strengthen stars, "Star1" … "Star10".
                var stars = new GameObject[10];
                for (int i = 0; i < stars.Length; i++)
                {
                    stars[i] = PrefabContent.NewChild(prefab, "Star" + (i + 1));
                }
                SetField(script, "arrStar", stars);
            }
            else if (script is UiPhotoDesigner || script is UiVideoDesigner)
            {
                // The success and fail tips (element 0, 1), each a tweened child; the photo's nine regions ("Region1" …
                // "Region9", in the order its code numbers them) that a pick marks.
                for (int i = 0; i < 2; i++)
                {
                    GameObject tip = PrefabContent.NewChild(prefab, "Tip" + i);
                    Field<TweenPosition[]>(script, "m_TishiTweenPosition")[i] = tip.AddComponent<TweenPosition>();
                    Field<TweenColor[]>(script, "m_TishiTweenColor")[i] = tip.AddComponent<TweenColor>();
                }
                if (script is UiPhotoDesigner)
                {
                    var regions = new Transform[9];
                    for (int i = 0; i < regions.Length; i++)
                    {
                        regions[i] = PrefabContent.NewChild(prefab, "Region" + (i + 1)).transform;
                    }
                    SetField(script, "m_arrTrsSelectPos", regions);
                }
            }
            else if (script is UiHonorMainDesigner)
            {
                // The honor rank's three articles (compass, amulet, geomantic plaque: EHonorArticleType 1 to 3, by place),
                // "Article1" … "Article3" of its details panel.
                foreach (UiHonorDetailsPanel details in prefab.GetComponentsInChildren<UiHonorDetailsPanel>(true))
                {
                    for (int i = 1; i <= 3; i++)
                    {
                        GameObject child = PrefabContent.NewChild(details.gameObject, "Article" + i);
                        UiHonorNeedArticlePanel article = child.AddComponent<UiHonorNeedArticlePanel>();
                        ViewPrefabs.AddWidgets(child, article, 1, PrefabContent.NewChild);
                        List<UiHonorNeedArticlePanel>(details, "m_uiArrNeedArticle").Add(article);
                    }
                }
            }
            else if (script is UiPropertyChangeListPanel)
            {
                // A property row's change arrow fades in: its tween, which the row's code plays unchecked (the kept field is
                // of the abstract tween type, so the widgets' pass leaves it empty).
                SetField(script, "m_uiTweenPropertyChangeArrow", PrefabContent.NewChild(prefab, "m_uiTweenPropertyChangeArrow").AddComponent<TweenAlpha>());
            }
            else if (script is UiPersonalInfoDesigner)
            {
                // The model anchor holds a child in the prefab, which the view hides when it places the role's model.
                PrefabContent.NewChild(Field<Transform>(script, "theModelPos").gameObject, "ModelPlace");
                // Its model's spin, which the view resets when it closes (the kept field is of the abstract spin type, so the
                // widgets' pass leaves it empty).
                SetField(script, "m_uiTouchSpinNew", PrefabContent.NewChild(prefab, "m_uiTouchSpinNew").AddComponent<CompUITouchSpinNew>());
            }
            else if (script is Ui16WordUpgradeDesigner)
            {
                // The sixteen words' holes, one place a word of a chapter's slot types (1 to 16): "Hole1" … "Hole16".
                var holes = new Transform[16];
                for (int i = 0; i < holes.Length; i++)
                {
                    holes[i] = PrefabContent.NewChild(prefab, "Hole" + (i + 1)).transform;
                }
                SetField(script, "holes", holes);
            }
            else if (script is UiStampDesigner)
            {
                // The stamp page's album panels, one for each album type (stamp_sets' stamp_type_edition 1 and 2), which is
                // the number of its stamp places: "Album1/Place1", "Album2/Place1", "Album2/Place2".
                for (int type = 1; type <= 2; type++)
                {
                    GameObject child = PrefabContent.NewChild(prefab, "Album" + type);
                    UiStampAtlasPanel album = child.AddComponent<UiStampAtlasPanel>();
                    album.m_ltStampParam = new List<Transform>();
                    for (int i = 1; i <= type; i++)
                    {
                        album.m_ltStampParam.Add(PrefabContent.NewChild(child, "Place" + i).transform);
                    }
                    ((UiStampDesigner)script).m_ltStanpAtlas.Add(album);
                }
            }
            else if (script is UiOffLineGameRewardDesigner)
            {
                // The offline reward's top row: an icon and a count for each offline_profit item of the config.
                foreach (int item in OffLineGameConfigData.Get().offline_profit)
                {
                    List<UISprite>(script, "m_ltSpriteItems").Add(PrefabContent.NewChild(prefab, "ProfitIcon" + item).AddComponent<UISprite>());
                    List<UILabel>(script, "m_ltLabelItems").Add(PrefabContent.NewChild(prefab, "Profit" + item).AddComponent<UILabel>());
                }
            }
            else if (script is UiPersonalDungeonMainDesigner)
            {
                // The personal dungeon's map scrolls both ways: its scroll view has a horizontal bar too.
                foreach (UiPersonalDungeonMapPanel map in prefab.GetComponentsInChildren<UiPersonalDungeonMapPanel>(true))
                {
                    map.m_uiScrollViewDungeonNode.horizontalScrollBar = PrefabContent.NewChild(map.m_uiScrollViewDungeonNode.gameObject, "horizontalScrollBar").AddComponent<UIScrollBar>();
                }
            }
            else if (script is UiDungeonMainDesigner)
            {
                // So does the union dungeon's map.
                foreach (UiDungeonMapPanel map in prefab.GetComponentsInChildren<UiDungeonMapPanel>(true))
                {
                    map.m_uiScrollViewDungeonNode.horizontalScrollBar = PrefabContent.NewChild(map.m_uiScrollViewDungeonNode.gameObject, "horizontalScrollBar").AddComponent<UIScrollBar>();
                }
            }
            else if (script is UiNewExpeditionDesigner)
            {
                // The expedition's cards of the roles to challenge: "Card0" … "Card2".
                var cards = new UiNewExpeditionLevelPanel[3];
                for (int i = 0; i < cards.Length; i++)
                {
                    GameObject child = PrefabContent.NewChild(prefab, "Card" + i);
                    cards[i] = child.AddComponent<UiNewExpeditionLevelPanel>();
                    ViewPrefabs.AddWidgets(child, cards[i], 1, PrefabContent.NewChild);
                }
                SetField(script, "m_uiRolePanels", cards);
            }
            else if (script is UiSnowManDesigner)
            {
                // The snowman's hand-in panels: "Snow1" … "Snow3", one for each kind of snow (panel i is ESnowType i + 1).
                var panels = new UiSnowManPanel[3];
                for (int i = 0; i < panels.Length; i++)
                {
                    GameObject child = PrefabContent.NewChild(prefab, "Snow" + (i + 1));
                    panels[i] = child.AddComponent<UiSnowManPanel>();
                    ViewPrefabs.AddWidgets(child, panels[i], 1, PrefabContent.NewChild);
                }
                SetField(script, "arrSnowManPanels", panels);
            }
            else if (script is UiEquipStrengthenDesigner)
            {
                // The equipment panels' selection marks are one toggle group (its own number: the forging function's id), one picked.
                foreach (UiEquipStrengthenItemPanel panel in prefab.GetComponentsInChildren<UiEquipStrengthenItemPanel>(true))
                {
                    Field<UIToggle>(panel, "selectedObj").group = 79000045;
                }
            }
            else if (script is UiEquipRefiningDesigner)
            {
                // The refining frame's equipment list: one cell a line.
                Field<RENLABEXListControl>(script, "equipListControl").m_nCellHorizonCount = 1;
            }
            else if (script is UIJewelDesigner)
            {
                // The jewel window's slots that take jewels, a part a jewel_config row ("Part<id>", a sprite a hole of it),
                // and the holes of the chosen slot, "Hole1" … "Hole5" (its code takes five), each knowing its window.
                foreach (int id in new List<int>(JewelConfigData.Dict.Keys))
                {
                    JewelConfigData row = JewelConfigData.Dict[id];
                    if (row == null)
                    {
                        continue;
                    }
                    GameObject child = PrefabContent.NewChild(prefab, "Part" + id);
                    UIJewelPartItemPanel part = child.AddComponent<UIJewelPartItemPanel>();
                    ViewPrefabs.AddWidgets(child, part, 1, PrefabContent.NewChild);
                    for (int i = 0; i < row.InlayType.Length; i++)
                    {
                        List<UISprite>(part, "m_AllJewel").Add(PrefabContent.NewChild(child, "Jewel" + (i + 1)).AddComponent<UISprite>());
                    }
                    List<UIJewelPartItemPanel>(script, "m_LeftAllPart").Add(part);
                }
                for (int i = 1; i <= 5; i++)
                {
                    GameObject child = PrefabContent.NewChild(prefab, "Hole" + i);
                    UIJewelHolePanel hole = child.AddComponent<UIJewelHolePanel>();
                    ViewPrefabs.AddWidgets(child, hole, 1, PrefabContent.NewChild);
                    Object.DestroyImmediate(hole.m_aJewelDesigner.gameObject);
                    hole.m_aJewelDesigner = (UIJewelDesigner)script;
                    List<UIJewelHolePanel>(script, "m_MiddlePart").Add(hole);
                }
            }
            else if (script is UIJewelCommonPropertyItemPanel)
            {
                // A resonance's jewel icons, one a jewel its conditions ask for: at most a slot's five holes.
                for (int i = 1; i <= 5; i++)
                {
                    List<UISprite>(script, "m_TypeIcons").Add(PrefabContent.NewChild(prefab, "Type" + i).AddComponent<UISprite>());
                }
            }
            else if (script.GetType().Name == "UiChapterProgressMainDesigner")
            {
                // The chapters' entrances: "Chapter<id>", one a row of the chapter table, each set to its row (templateId).
                var entrances = new List<UiChapterNodeEntrancePanel>();
                foreach (int id in new List<int>(ChapterData.Dict.Keys))
                {
                    GameObject child = PrefabContent.NewChild(prefab, "Chapter" + id);
                    UiChapterNodeEntrancePanel entrance = child.AddComponent<UiChapterNodeEntrancePanel>();
                    entrance.templateId = id;
                    ViewPrefabs.AddWidgets(child, entrance, 1, PrefabContent.NewChild);
                    entrances.Add(entrance);
                }
                SetField(script, "entrancePanels", entrances.ToArray());
            }
            else if (script is UiJigsawItem)
            {
                // The puzzle's pieces start on the left, a row each, and their places (gray) are on the right.
                UiJigsawItem.FragmentItem[] pieces = Field<UiJigsawItem.FragmentItem[]>(script, "m_aFragments");
                for (int i = 0; i < pieces.Length; i++)
                {
                    pieces[i].fragment.transform.localPosition = new Vector3(-300f, -150f * i, 0f);
                    pieces[i].gray.transform.localPosition = new Vector3(300f, -150f * i, 0f);
                }
            }
            else if (script is UiActivityDesigner)
            {
                // A tab toggle for each activity type the window shows (slot i: type i + 1, Day … UpdatePreheat2).
                for (int i = 1; i <= 7; i++)
                {
                    List<UIToggle>(script, "m_arrActivityToggle").Add(PrefabContent.NewChild(prefab, "Tab" + i).AddComponent<UIToggle>());
                }
                // The day's experience bar has its foreground and background, along which its reward slots are placed.
                foreach (UiActivityTabPanel tab in prefab.GetComponentsInChildren<UiActivityTabPanel>(true))
                {
                    UIProgressBar bar = Field<UIProgressBar>(tab, "m_uiProgressBar");
                    bar.foregroundWidget = PrefabContent.NewChild(bar.gameObject, "Foreground").AddComponent<UISprite>();
                    bar.backgroundWidget = PrefabContent.NewChild(bar.gameObject, "Background").AddComponent<UISprite>();
                }
            }
            else if (script is UiBlackMarketDesigner)
            {
                // The market's three tabs are one toggle group (its own number: the window's UI type), one shown at a time.
                foreach (string tab in new[] { "m_aBuyToggle", "m_aSellToggle", "m_aTaoBaoToggle" })
                {
                    Field<UIToggle>(script, tab).group = (int)E_UIForType.UI_BlackShop;
                }
            }
            else if (script is ModeAppearanceDesigner)
            {
                // The fashion window's property and dye tabs are one toggle group (its own number: the window's UI type).
                foreach (string tab in new[] { "m_uiToggleProp", "m_uiToggleDyeing" })
                {
                    Field<UIToggle>(script, tab).group = (int)E_UIForType.UI_Fashion;
                }
            }
            else if (script is UiModelAppranceColorPanel)
            {
                // The dye tab's schemes carry their places, which its clicks pass on (SetColorState): the fashion's schemes
                // 1 to 3, the recommended ones 4 and 5.
                var schemes = new List<UiColorMatchPanel>(List<UiColorMatchPanel>(script, "m_ltColorMatct"));
                schemes.AddRange(List<UiColorMatchPanel>(script, "m_ltRecommendColorMatct"));
                for (int i = 0; i < schemes.Count; i++)
                {
                    schemes[i].nIndex = i + 1;
                }
            }
            else if (script is GARDETOR.UI.UiSearchDesigner)
            {
                // The market's search text is the label of its input (the window's code reads the label).
                UILabel text = ((GARDETOR.UI.UiSearchDesigner)script).InputLabel;
                text.gameObject.AddComponent<UIInput>().label = text;
            }
            else if (script is UiTitleMainDesigner)
            {
                // The title window's tabs: the titles, head frames and chat bubbles, a toggle each, named after the page it
                // shows (its nPara, which the window's code reads as the page).
                var tabs = new List<ToggleWithPara>();
                foreach (string page in new[] { nameof(E_TitlePanelType.eTitlePart), nameof(E_TitlePanelType.eHeadFramePart), nameof(E_TitlePanelType.eChatPopPart) })
                {
                    tabs.Add(new ToggleWithPara { nPara = (int)System.Enum.Parse<E_TitlePanelType>(page), uiToggle = PrefabContent.NewChild(prefab, page).AddComponent<UIToggle>() });
                }
                SetField(script, "m_uiToggleAndPara", tabs);
            }
            else if (script is UiDrawPanel)
            {
                // The draw's tween, which plays before its result window opens.
                SetField(script, "drawTweener", PrefabContent.NewChild(prefab, "drawTweener").AddComponent<TweenPosition>());
            }
            else if (script is UiDrawResultTipDesigner)
            {
                // The draw's result window shows the lot once its first tween has played.
                Tweens(script, "m_arrTweener", 1);
            }
        }

        /// <summary>
        /// A button for each function of the menu type of the game's function table (construction): "Func&lt;id&gt;", its button
        /// "Func&lt;id&gt;/m_uiBoxButton", which carries the red point panel that the button looks up.
        /// </summary>
        static void AddFunctionButtons(GameObject parent, List<UiMainWndFuncButtonPanle> buttons, int menuType)
        {
            // By the table's row ids: its values hold only the rows read so far, and a null for each id looked up and missing.
            foreach (int id in new List<int>(MeunButtonData.Dict.Keys))
            {
                MeunButtonData row = MeunButtonData.Dict[id];
                if (row == null || row.c_type != menuType)
                {
                    continue;
                }
                GameObject child = PrefabContent.NewChild(parent, "Func" + row.iId);
                UiMainWndFuncButtonPanle button = child.AddComponent<UiMainWndFuncButtonPanle>();
                button.m_nID = row.iId;
                ViewPrefabs.AddWidgets(child, button, 1, PrefabContent.NewChild);
                ViewPrefabs.AddWidgets(button.m_uiBoxButton.gameObject, button.m_uiBoxButton.gameObject.AddComponent<UiCommonRedPointPanel>(), 2, PrefabContent.NewChild);
                buttons.Add(button);
            }
        }

        /// <summary>The reward slots of the activity window hold the collider their clicks come through.</summary>
        public static void AddColliders(GameObject prefab)
        {
            foreach (UiActivityRewardPanel panel in prefab.GetComponentsInChildren<UiActivityRewardPanel>(true))
            {
                var collider = Field<Transform>(panel, "m_traActivityRewardCollider");
                if (collider != null && collider.GetComponent<Collider>() == null)
                {
                    collider.gameObject.AddComponent<BoxCollider>();
                }
            }
        }

        /// <summary>The tomb order panel's parts and the widgets each holds.</summary>
        static readonly Dictionary<string, string[]> s_tombOrderParts = new Dictionary<string, string[]>
        {
            { "tombLevelObj", new[] { "levelText", "levelProgressBar", "levelProgressBarText", "levelMaxText" } },
            { "tombObj", new[] { "levelListControl", "buyMasterBtn", "buyLevelBtn", "masterLockObj", "tombBtnTable", "tombContextText", "normalItem", "masterItem1", "masterItem2", "specialLevelText" } },
            { "taskObj", new[] { "taskListControl", "weeklyBtn", "seasonTaskBtn", "levelLimitLabel", "weeklyFinishObj", "weekEndTimeLabel" } },
            { "payObj", new[] { "payListControl", "payInfoPanel", "moneyLabel" } },
            { "seasonTaskObj", new[] { "seasonTaskItems", "closeSeasonTask" } },
            { "payLevelObj", new[] { "payLevelItems", "payLevelBtn", "levelRewardTable", "buyLevelLabel", "closeBuyLevel", "payLevelScrollView" } },
        };

        static Transform TransformOf(object widget)
        {
            return widget is Component ? ((Component)widget).transform : ((GameObject)widget).transform;
        }

        static List<T> List<T>(Component script, string field)
        {
            return Field<List<T>>(script, field);
        }

        /// <summary>A curve list's (UiListCurvePanel's) items sit under the object that centres the list on a child, along
        /// the curve of its four Bezier points.</summary>
        static void CurveList(Component list)
        {
            Field<Transform>(list, "m_BezierPointParent").gameObject.AddComponent<UICenterOnChild>();
            var points = new Transform[4];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = PrefabContent.NewChild(list.gameObject, "BezierPoint" + i).transform;
            }
            SetField(list, "BezierPoint", points);
        }

        /// <summary>A panel's tween group: as many tweens, each on a child named after the group and its place.</summary>
        static void Tweens(Component panel, string field, int count)
        {
            var tweens = new UITweener[count];
            for (int i = 0; i < count; i++)
            {
                tweens[i] = PrefabContent.NewChild(panel.gameObject, field + i).AddComponent<TweenPosition>();
            }
            SetField(panel, field, tweens);
        }

        /// <summary>Sets a field the script's type or a base type declares.</summary>
        public static void SetField(Component script, string field, object value)
        {
            FieldInfo info = FieldOf(script, field);
            if (info != null)
            {
                info.SetValue(script, value);
            }
        }

        /// <summary>A field the script's type or a base type declares.</summary>
        public static T Field<T>(Component script, string field)
        {
            FieldInfo info = FieldOf(script, field);
            return info != null ? (T)info.GetValue(script) : default(T);
        }

        static FieldInfo FieldOf(Component script, string field)
        {
            for (System.Type type = script.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    return info;
                }
            }
            return null;
        }
    }
}
