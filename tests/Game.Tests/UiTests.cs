/*
 * Tests UI panels without a running game. Each test builds a panel object whose widget fields are
 * filled with fresh child objects, hands it a window logic, calls its setters and checks what the
 * widgets show. The constructor resets the shared engine loop, writes and loads small
 * tab-separated source and item tables, and opens one window logic. Asset loads can then finish
 * while a test advances frames through EngineLoop. Dispose closes that logic, unloads the tables
 * and deletes their files. Tests that change pools, prefab content or extra tables put them back
 * in finally blocks, so each test starts from the constructor's state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Ui;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one at a time. These tests share the static EngineLoop,
    /// the loaded data tables and Main.Instance, so they must not overlap with other classes in
    /// this collection.
    /// </summary>
    [Collection("EngineLoop")]
    public class UiTests : IDisposable
    {
        // The window that owns the panels: opening it is what lets its asset loads call back.
        class RewardWindowLogic : BomberUiLogicBase
        {
        }

        // A window that needs the right fly word's panel, as the head info windows list theirs.
        class FlyWordWindowLogic : BomberUiLogicBase
        {
            /// <summary>
            /// The fly word panel is the only resource this window registers, so it is entry 0 of
            /// m_ltNeedResources, which Loaded reads.
            /// </summary>
            public FlyWordWindowLogic()
            {
                AddNeedResources(FlyWordPath, TUiResourceType.EPanel);
            }

            /// <summary>
            /// True once the panel's resource object has been set. The fly word test polls it with
            /// RunUntil before using the panel.
            /// </summary>
            public bool Loaded { get { return m_ltNeedResources[0].ResObj != null; } }
        }

        /// <summary>
        /// These ids tie the tables together. The item row names IconId as its icon and Quality as
        /// its quality. The quality sprite's source row is keyed 91200600 + Quality, which is
        /// 91200604 for Quality 4, and that row carries the quality_purple sprite the first test
        /// expects.
        /// </summary>
        const int IconId = 91300001;
        const int EffectId = 91300002;
        const int ItemId = 20000001;
        const int Quality = 4;
        // An effect prefab of a bundle Assets/StreamingAssets/Art holds.
        const string EffectPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonNoticeWindow/ui_commonNoticeEffectWindow.prefab";
        // The right fly word's panel, of the head info bundle.
        const string FlyWordPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_FromRightLabelModel.prefab";

        /// <summary>
        /// Every table file written through Load, kept so Dispose can delete them after the tables
        /// are unloaded.
        /// </summary>
        readonly List<string> m_ltFile = new List<string>();
        /// <summary>
        /// The logic that most panels here get as their UiLogic. It is opened in the constructor
        /// and closed in Dispose.
        /// </summary>
        readonly RewardWindowLogic m_aLogic = new RewardWindowLogic();

        /// <summary>
        /// With a 0.1 s simulated step, the rebirth tests' Run(15) is 1.5 s and Run(55) is 5.5 s of
        /// game time.
        /// </summary>
        public UiTests()
        {
            EngineLoop.Reset();
            EngineLoop.frameDuration = 0f;
            EngineLoop.simulatedDeltaTime = 0.1f;
            ADataConfig.UseDataFileCache = false;
            // Sprite sources use the form atlas prefab#sprite. The panels show the part after the
            // '#' as the sprite name, as the first test checks with item_sword and quality_purple.
            Load<SourceData>("id\tsource_type\tsource_path",
                IconId + "\t0\tpackage_atlas_item/atlas_item.prefab#item_sword",
                (91200600 + Quality) + "\t0\tpackage_atlas_common/atlas_common.prefab#quality_purple",
                EffectId + "\t0\t" + EffectPath);
            // A single item row: name id 0, type 1, no corner icon.
            Load<ItemBaseData>("id\tname_id\ticon_id\tquality\ttype\tcorner_icon_id",
                ItemId + "\t0\t" + IconId + "\t" + Quality + "\t1\t0");
            // The window manager reads the game's Main (HideAllOnFullscreen); it is kept asleep here.
            GameObject main = new GameObject("Main");
            // The object is deactivated before the component is added. Unity does not run Awake on
            // components of an inactive object.
            main.SetActive(false);
            Main.Instance = main.AddComponent<Main>();
            // Opened last, once Main.Instance exists, because the window manager reads Main when a
            // window opens.
            m_aLogic.Open();
        }

        /// <summary>
        /// Undoes the constructor in reverse order, so the next test's constructor can set
        /// Main.Instance and reload the tables from scratch.
        /// </summary>
        public void Dispose()
        {
            m_aLogic.Close();
            Main.Instance = null;
            AData<ItemBaseData>.UnLoad();
            AData<SourceData>.UnLoad();
            foreach (string strPath in m_ltFile)
            {
                File.Delete(strPath);
            }
            // Resetting again here means the next class in the collection also starts from a clean
            // loop.
            EngineLoop.Reset();
        }

        /// <summary>A Data/Data table file (DataTableTests.WriteTable) loaded as T's rows.</summary>
        void Load<T>(string strHeader, params string[] rows) where T : AData<T>, new()
        {
            // The path is recorded before loading, so the file is still deleted if the load
            // throws.
            string strPath = DataTableTests.WriteTable(strHeader, rows);
            m_ltFile.Add(strPath);
            // Unloads first, so rows from an earlier Load of the same T are gone and only this
            // file's rows remain.
            AData<T>.UnLoad();
            AData<T>.LoadByFullPath(strPath);
        }

        /// <summary>The panel as its prefab holds it: each widget field set to a child with that widget.</summary>
        static T NewPanel<T>(string strName) where T : Component
        {
            GameObject root = new GameObject(strName);
            T panel = root.AddComponent<T>();
            // Each class from T up to MonoBehaviour is read with DeclaredOnly, because reflection
            // on T alone does not return private fields declared in its base classes.
            for (Type type = typeof(T); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields and [SerializeField] fields are the ones a prefab would fill.
                    bool bKept = field.IsPublic || field.IsDefined(typeof(SerializeField), true);
                    // Only fields of type GameObject or a concrete Component are filled.
                    // AddComponent cannot add an abstract type.
                    if (!bKept || (!typeof(Component).IsAssignableFrom(field.FieldType) && field.FieldType != typeof(GameObject)) || field.FieldType.IsAbstract)
                    {
                        continue;
                    }
                    // The child is named after its field, so tests can reach it with
                    // transform.Find, for example Find("m_JobOrder").
                    GameObject child = new GameObject(field.Name);
                    child.transform.SetParent(root.transform, false);
                    // A GameObject field gets the child itself. A Transform field gets the child's
                    // own transform, because every GameObject already has one. Any other field
                    // gets a new component of its exact type on the child.
                    field.SetValue(panel, field.FieldType == typeof(GameObject) ? (object)child
                        : field.FieldType == typeof(Transform) ? child.transform : child.AddComponent(field.FieldType));
                }
            }
            return panel;
        }

        [Fact]
        public void SmallItemPanelShowsARewardItemsIconQualityAndCount()
        {
            UiCommonSmallItemPanel panel = NewPanel<UiCommonSmallItemPanel>("RewardItem");
            // As a reward list fills its cells (UITreasureRewardPanel.SetRewardItem).
            panel.UiLogic = m_aLogic;
            panel.Init();
            panel.SetData(ItemId, 25);

            Assert.Same(AData<ItemBaseData>.Dict[ItemId], panel.ItemData);
            Assert.True(panel.m_aSpriteIcon.gameObject.activeSelf);
            Assert.Equal("item_sword", panel.m_aSpriteIcon.spriteName);
            Assert.True(panel.m_aSpriteQuality.gameObject.activeSelf);
            Assert.Equal("quality_purple", panel.m_aSpriteQuality.spriteName);
            Assert.True(panel.m_LabelNumber.gameObject.activeSelf);
            Assert.Equal("25", panel.m_LabelNumber.text);
        }

        [Fact]
        public void SmallItemPanelShowsTheEmptyFrameForAnUnknownItem()
        {
            UiCommonSmallItemPanel panel = NewPanel<UiCommonSmallItemPanel>("RewardItem");
            panel.UiLogic = m_aLogic;
            panel.Init();
            panel.SetData(ItemId, 25);
            panel.SetData(ItemId + 1, 25);

            Assert.Null(panel.ItemData);
            Assert.False(panel.m_aSpriteIcon.gameObject.activeSelf);
            Assert.False(panel.m_aSpriteQuality.gameObject.activeSelf);
            Assert.False(panel.m_LabelNumber.gameObject.activeSelf);
        }

        [Fact]
        public void ShopRowWhoseSetUpHadNoGoodsIgnoresARefresh()
        {
            UiNpcSellItemPanel panel = NewPanel<UiNpcSellItemPanel>("Goods");
            panel.SetUp(null, null);

            Assert.Null(Record.Exception(() => panel.Refresh(new GoodsItem(new message.NpcSellGoodsList { goodsid = 1 }))));
        }

        [Fact]
        public void SecondJobEntryNotOwnedWhoseUnlockTaskHasNoTemplateIsSetUpWithoutTheTasksLine()
        {
            // Two text rows supply the formats ("Grade 1" and "Finish {0} ({1})"). The entry's
            // task line would be filled from them if its task template existed.
            Load<TxtData>("id\ttxt\ttxt_type", "90090272\tGrade 1\t0", "90090314\tFinish {0} ({1})\t0");
            // Its unlock task (open_task_pre) is a task id that no task template has.
            Load<InterestData>("id\tname\topen_task_pre", "1\t0\t99999999:1");
            // The try/finally unloads these two tables, which Dispose does not handle. Their files
            // are still deleted there through m_ltFile.
            try
            {
                UISecondJobItemPanel panel = NewPanel<UISecondJobItemPanel>("SecondJobItem");
                // This panel gets its own logic type instead of the shared window logic.
                panel.UiLogic = new UISecondJobLogic(null);
                panel.Init();
                panel.InitData(new RENLABEX.Game.CInterestInfo(1));

                // The job order row is hidden and the level label stays empty, rather than being
                // formatted for a task that cannot be found.
                Assert.False(panel.transform.Find("m_JobOrder").gameObject.activeSelf);
                Assert.Equal(string.Empty, panel.transform.Find("m_JobLevel").GetComponent<UILabel>().text);
            }
            finally
            {
                AData<InterestData>.UnLoad();
                AData<TxtData>.UnLoad();
            }
        }

        [Fact]
        public void EightDiagramRefineRowShowsTheOrdinaryEffectForANormalRefineAndTheHighGradeOneForAHighGradeRefine()
        {
            UiEightDiagramLianhuaPropertyPanel panel = NewPanel<UiEightDiagramLianhuaPropertyPanel>("LianhuaProp");
            panel.UiLogic = m_aLogic;
            panel.Init();
            // The two effect objects are the children NewPanel created for the fields of those
            // names.
            GameObject effect = panel.transform.Find("m_LianhuaEffect").gameObject;
            GameObject maxEffect = panel.transform.Find("m_LianhuaMaxEffect").gameObject;

            // As the refine panel calls it for a row whose new quality is below red (6).
            panel.XiLianEffect(false);
            Assert.True(effect.activeSelf);
            Assert.False(maxEffect.activeSelf);
            // Calling true right after false checks that each call also turns off the other call's
            // effect, not just turns on its own.
            panel.XiLianEffect(true);
            Assert.False(effect.activeSelf);
            Assert.True(maxEffect.activeSelf);
        }

        [Fact]
        public void EffectLoadPanelHangsTheEffectUnderItsParentAndRaisesLoaded()
        {
            UiEffectLoadPanel panel = NewPanel<UiEffectLoadPanel>("EffectLoad");
            GameObject parent = new GameObject("EffectHook");
            panel.UiLogic = m_aLogic;
            panel.Init();
            Transform loaded = null;
            // The handler records the transform the panel reports when the effect instance is
            // ready.
            panel.EventOnEffectLoadedNotifyPara += (Transform trans) => { loaded = trans; };
            panel.SetEffectIdAndParent(EffectId, parent, true);

            // The load finishes asynchronously, so the test advances up to 20 frames until the
            // handler has run. The test expects RunUntil to report that the condition was met.
            Assert.True(EngineLoop.RunUntil(() => loaded != null, 20));
            // StartsWith rather than Equals, because the instance's name is the lower-case prefab
            // name with something appended.
            Assert.StartsWith("ui_commonnoticeeffectwindow", loaded.name);
            Assert.Same(parent.transform, loaded.parent);
            Assert.Same(loaded, panel.EffecTransform);
            Assert.True(loaded.gameObject.activeSelf);
        }

        [Fact]
        public void PreloadedFlyWordPanelsWaitIdleInTheirPoolAndLeaveItNotFull()
        {
            // The old hook is saved so the finally block can restore it for later tests.
            Action<GameObject, string> fill = PrefabContent.fill;
            // The fly word's prefab carries its script, as its file does.
            PrefabContent.fill = (GameObject prefab, string strPath) =>
            {
                // Only the fly word prefab gets the panel script. Other prefabs loaded meanwhile
                // are left as they are.
                if (strPath.EndsWith("RoamHeadInfo_Fly_FromRightLabelModel.prefab", StringComparison.OrdinalIgnoreCase))
                {
                    prefab.AddComponent<UiRoamHeadInfoFlyTextPanel>();
                }
            };
            FlyWordWindowLogic logic = new FlyWordWindowLogic();
            try
            {
                logic.Open();
                // The preload needs the window's panel resource, so the test waits for Loaded
                // first.
                Assert.True(EngineLoop.RunUntil(() => logic.Loaded, 20));
                UIRoamFlyWorldInfo info = new UIRoamFlyWorldInfo(UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_RIGHT, E_FlyWordFontColor.E_FlyWordFontColor_Gray);
                info.UiLogic = logic;
                // The head info hangs in the UI layer, which the panels are moved to.
                info.m_Parent = new GameObject("HeadInfo").transform;
                info.m_Parent.gameObject.layer = 5;
                info.PreLoadFlyTextPanel(10);

                // Pools are keyed by prefab path, so this is the pool that PreLoadFlyTextPanel(10)
                // filled.
                MemoryPool<UiRoamHeadInfoFlyTextPanel> pool = MemoryPoolManager.Instance.GetMemoryPool<UiRoamHeadInfoFlyTextPanel>(FlyWordPath);
                // All 10 preloaded panels are idle and none is in use. Because they are idle, the
                // info does not count itself as full.
                Assert.Equal(10, pool.idle_size);
                Assert.Equal(0, pool.use_size);
                Assert.False(info.IsFull());
            }
            finally
            {
                // The pool is released by path, so the next test that asks for it gets a new one.
                MemoryPoolManager.Instance.ReleaseOne(FlyWordPath);
                logic.Close();
                PrefabContent.fill = fill;
            }
        }

        [Fact]
        public void RoamHeadInfoPoolsOfAPanelTypeAreReleasedAndMadeAgainOnTheNextAsk()
        {
            // The pool is created by this request and then dropped by Release, which releases
            // every pool.
            MemoryPool<UiRoamHeadInfoFlyTextPanel> pool = MemoryPoolManager.Instance.GetMemoryPool<UiRoamHeadInfoFlyTextPanel>(FlyWordPath);
            MemoryPoolManager.Instance.Release();

            // A new request must make a new pool, not hand back the released one. ReleaseOne then
            // drops that new pool.
            Assert.NotSame(pool, MemoryPoolManager.Instance.GetMemoryPool<UiRoamHeadInfoFlyTextPanel>(FlyWordPath));
            MemoryPoolManager.Instance.ReleaseOne(FlyWordPath);
        }

        [Fact]
        public void TheUseMorePopupOpenedForAnItemsDataKeepsNoItemOfAnEarlierOpening()
        {
            UiQuickItemUseMoreLogic popup = new UiQuickItemUseMoreLogic(null, null);
            // The sword is not used in bulk, so the popup stays closed.
            popup.OpenByItemId(new RENLABEX.Game.CNormalItemInfo(ItemId));
            popup.OpenByItemId(new ItemBaseData { iId = ItemId + 1 });

            // Neither opening shows the popup. ItemInfo being null proves the second opening did
            // not keep the first opening's item.
            Assert.Null(popup.ItemInfo);
            Assert.False(popup.IsWaitOpen || popup.IsShowing);
        }

        [Fact]
        public void TheHeadNameOfADropItemWithoutItemDataIsItsPlainName()
        {
            UiRoamHeadInfoNamePanel panel = NewPanel<UiRoamHeadInfoNamePanel>("HeadName");
            panel.Init();
            // A drop item keeps no item data once destroyed (CDropItemSprite.Destroy).
            RENLABEX.Game.CDropItemSprite drop = new RENLABEX.Game.CDropItemSprite(null);
            drop.Name = "Gold";
            panel.SetData(drop, null);
            panel.SetActiveState(true);

            // With no item data to decorate the name, the panel's text is exactly the drop's Name.
            Assert.Equal("Gold", panel.Text);
        }

        [Fact]
        public void ItemHeadOfATableItemAfterADevouredEquipmentShowsNoBreakthroughLevel()
        {
            UiItemHeadInfoPanel panel = NewPanel<UiItemHeadInfoPanel>("ItemHead");
            // The owned count and the small tips read the bag, which a table item's header is set up without here.
            typeof(UiItemHeadInfoPanel).GetField("m_uiLabelNomalItemCount", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel, null);
            panel.m_uiEquipSmallTips = null;
            panel.UiLogic = m_aLogic;
            panel.Init();
            RENLABEX.Game.CEquipItemInfo equip = new RENLABEX.Game.CEquipItemInfo(ItemId, false) { eAuthenticateType = RENLABEX.Game.AuthenticateType.AUTHENTIED, nDevourLevel = 3 };
            // With an authenticated equipment devoured to level 3, the breakthrough label reads
            // "+3".
            panel.Setup(null, equip);
            Assert.Equal("+3", panel.m_uiEquipBreakThroughLevel.text);
            // The same id set up again as plain item data must hide the label instead of keeping
            // the equipment's "+3".
            panel.Setup(null, AData<ItemBaseData>.Dict[ItemId]);

            Assert.False(panel.m_uiEquipBreakThroughLevel.gameObject.activeSelf);
        }

        [Fact]
        public void VipTitleTabWhosePrefabHasNoSignSpriteIsSetUpAndSelected()
        {
            UiVipTitleItemPanel panel = NewPanel<UiVipTitleItemPanel>("VipTitle");
            // The private sign sprite is set to null, like a prefab built without it. Setup must
            // cope with the missing widget.
            typeof(UiVipTitleItemPanel).GetField("theVip_NoticSprite", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel, null);
            // Its gift can be taken and the tab was not seen yet, so its red dot is on.
            panel.InitItem(new UiPayMoneyLogic.TheVipInfo { theVIPID = 1, isHaveGetGift = UiPayMoneyLogic.VipGiftState.CanGet, theData = new VipData { viplevel = 1 } }, 0, true, false);

            // The toggle is on, so the tab counts as selected after InitItem.
            Assert.True(panel.transform.Find("theVip_toggle").GetComponent<UIToggle>().value);
            Assert.True(panel.transform.Find("theVip_RedPoiont").gameObject.activeSelf);
        }

        [Fact]
        public void EffectLoadPanelLoadsNothingForAnEffectIdWithoutARow()
        {
            UiEffectLoadPanel panel = NewPanel<UiEffectLoadPanel>("EffectLoad");
            GameObject parent = new GameObject("EffectHook");
            panel.UiLogic = m_aLogic;
            panel.Init();
            int nLoaded = 0;
            panel.EventOnEffectLoadedNotify += () => { nLoaded++; };
            // No source row has this id, so there is no effect to load.
            panel.SetEffectIdAndParent(EffectId + 100, parent, true);

            // The test runs 20 frames anyway, as many as the loading test needed, so a late load
            // would still show here.
            EngineLoop.Run(20);
            Assert.Equal(0, nLoaded);
            Assert.Null(panel.EffecTransform);
            // Nothing is loaded, no event is raised, and nothing is hung under the parent.
            Assert.Equal(0, parent.transform.childCount);
        }

        [Fact]
        public void RebirthCountdownReleasedAfterItStartedCountsNoFurther()
        {
            UiReBirthCDLabelLogic logic = new UiReBirthCDLabelLogic(null);
            // The time that Open(5) keeps; the window itself needs the game's UI manager, so it is not opened.
            typeof(UiReBirthCDLabelLogic).GetField("m_cdTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(logic, 5);
            UiReBirthCDLabelDesigner panel = NewPanel<UiReBirthCDLabelDesigner>("ReBirthCD");
            UILabel label = panel.transform.Find("m_aLabel").GetComponent<UILabel>();
            panel.UiLogic = logic;
            panel.Init();
            // ShowFinished starts the count from 5.
            panel.ShowFinished();
            // As the window's close releases it, after the count's first second.
            EngineLoop.Run(15);
            // After 1.5 s the label has counted once, to "4".
            panel.Release();
            // Another 30 frames would take a running count past 4, so the label still reading "4"
            // shows the count stopped at Release.
            EngineLoop.Run(30);

            Assert.Equal("4", label.text);
        }

        [Fact]
        public void RebirthCountdownShownAgainAfterItsEndCountsFromItsFullTime()
        {
            UiReBirthCDLabelLogic logic = new UiReBirthCDLabelLogic(null);
            typeof(UiReBirthCDLabelLogic).GetField("m_cdTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(logic, 5);
            UiReBirthCDLabelDesigner panel = NewPanel<UiReBirthCDLabelDesigner>("ReBirthCD");
            UILabel label = panel.transform.Find("m_aLabel").GetComponent<UILabel>();
            panel.UiLogic = logic;
            panel.Init();
            panel.ShowFinished();
            // After 5.5 s the 5-second count has ended before the view is released.
            EngineLoop.Run(55);
            panel.Release();
            // The closed window's view is kept and shown again for the next count.
            panel.UiLogic = logic;
            // Init and ShowFinished are called again on the same view and logic, as on a reopen.
            panel.Init();
            panel.ShowFinished();
            EngineLoop.Run(15);

            // After 1.5 s the label reads "4", which only a restart from the full 5 seconds gives,
            // not a count that continued from its end.
            Assert.Equal("4", label.text);
        }
    }
}
