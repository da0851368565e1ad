/*
 * Opens the shared help popup for one row of the HelpTxtData table, chosen either by a help
 * category or by a raw row id. Both Open overloads look the row up in AData<HelpTxtData>.Dict and
 * store it in m_aHelpExplainTxtData. Only on a hit do they call the parameterless Open, which
 * queues the window prefab and its sub-prefab before base.Open. A missing row logs an error and
 * nothing opens. GetHelpExplainId turns a category into its row id. Close clears the stored
 * category and row, so the next opening starts empty.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 玩家帮助界面
    /// </summary>
    public class UiCommonExplainLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Main window prefab, queued as the EUi resource in Open.
        /// </summary>
        public const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonExplainWindow/ui_CommonExplainWindow.prefab";
        /// <summary>
        /// Sub-prefab queued as an EPanel resource alongside the window.
        /// </summary>
        public const string const_StrExplainModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonExplainWindow/CommonExplainWindow_model.prefab";

        /// <summary>
        /// Category of the help being shown. Only Open(E_HelpExplain) sets it and Close resets it
        /// to None, so Open(int) leaves it at whatever it already held.
        /// </summary>
        public E_HelpExplain HelpExplainType;

        /// <summary>
        /// Row read by the view; it is filled by the lookups in the Open overloads and set to null
        /// by Close.
        /// </summary>
        public HelpTxtData m_aHelpExplainTxtData;

        private CMoudlePlay m_MoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_MoudlePlay;
            }
        }

        /// <summary>
        /// Keeps the module handed in; it is exposed unchanged through MoudlePlay.
        /// </summary>
        public UiCommonExplainLogic(CMoudlePlay moudlePlay)
        {
            m_MoudlePlay = moudlePlay; 
        }

        /// <summary>
        /// Both resources are added before base.Open so they are loaded with the window. Calling
        /// this directly skips the table lookup, leaving m_aHelpExplainTxtData as the last
        /// Open(...) or Close left it.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi);
            AddNeedResources(const_StrExplainModel, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="helpType"></param>
        public void Open(E_HelpExplain helpType)
        {
            // The category is stored before the lookup, so it is kept even when no row is found
            // and the window does not open.
            HelpExplainType = helpType;
            // Example: Ladder5v5 maps to 95000002, the same row as Ladder3v3, so both open the
            // same help. A category with no case gives -1, which is looked up like any other id;
            // if the table has no such row, the error below is logged.
            if (AData<HelpTxtData>.Dict.TryGetValue(GetHelpExplainId(helpType), out m_aHelpExplainTxtData))
            {
                Open();
            }
            else
            {
                LiteCommon.BLog.EI("找不到此Id数据 请确认 HelpTxtData 表");
            }
        }

        /// <summary>
        /// Opens directly by table row id, bypassing GetHelpExplainId; HelpExplainType is not
        /// touched.
        /// </summary>
        public void Open(int _dataId)
        {
            if (AData<HelpTxtData>.Dict.TryGetValue(_dataId, out m_aHelpExplainTxtData))
            {
                Open();
            }
            else
            {
                LiteCommon.BLog.EI("找不到此Id数据 请确认 HelpTxtData 表");
            }
        }

        /// <summary>
        /// 获取 Id
        /// </summary>
        /// <param name="helpType"></param>
        /// <returns></returns>
        public int GetHelpExplainId(E_HelpExplain helpType)
        {
            // Pure lookup with no side effects. Ids do not follow enum order (UnionBoss gives
            // 95000006 while TeachActive gives 95000005), and two categories can share one id. A
            // new entry therefore has to be taken from the table, not inferred from its
            // neighbours. Values with no case, including None, fall through to -1.
            switch (helpType)
            {
                case E_HelpExplain.Instance:
                    return 95000001;
                case E_HelpExplain.Ladder3v3:
                case E_HelpExplain.Ladder5v5:
                    return 95000002;
                case E_HelpExplain.Ladder10v10:
                    return 95000003;
                case E_HelpExplain.Team:
                    return 95000004;

                case E_HelpExplain.UnionBoss:
                    return 95000006;
                case E_HelpExplain.TeachActive:
                    return 95000005;
                case E_HelpExplain.UnionParty:
                    return 95000007;
                case E_HelpExplain.DragonTeam:
                    return 95000016;
                case E_HelpExplain.MyDragonTeam:
                    return 95000017;
                case E_HelpExplain.InstanceRecord:
                    return 95000020;
                case E_HelpExplain.SamsaraDragonTeam:
                    return 95000025;
                case E_HelpExplain.SamsaraMirr:
                    return 95000021;
                case E_HelpExplain.UnionSalary:
                    return 95000022;
                case E_HelpExplain.UnionEscort:
                    return 95000023;
                case E_HelpExplain.PetReincarn:
                    return 95000026;
                case E_HelpExplain.PetFuse:
                    return 95000027;
                case E_HelpExplain.PetCultivate:
                    return 95000028;
                case E_HelpExplain.PetBreakThrough:
                    return 95000029;
                case E_HelpExplain.PetConcise:
                    return 95000030;
                case E_HelpExplain.PetStudySkill:
                    return 95000031;
                case E_HelpExplain.PetResolve:
                    return 95000032;
                case E_HelpExplain.UnionTeachSecondPage:
                    return 95000033;
                case E_HelpExplain.UnionEscortSecondPage:
                    return 95000034;
                case E_HelpExplain.TopGrade_Level:
                    return 95000035;
                case E_HelpExplain.TopGrade_Rank:
                    return 95000036;
                case E_HelpExplain.TopGrade_Desc1:
                    return 95000037;
                case E_HelpExplain.TopGrade_Desc2:
                    return 95000038;
                case E_HelpExplain.TopGrade_Desc3:
                    return 95000039;
                case E_HelpExplain.TopGrade_Desc4:
                    return 95000040;
                case E_HelpExplain.TopGrade_Desc5:
                    return 95000041;
                case E_HelpExplain.TrialDesc:
                    return 95000042;
                case E_HelpExplain.ProfessionDesc:
                    return 95000044;
                case E_HelpExplain.Medal:
                    return 95000045;
                case E_HelpExplain.UnionMedal:
                    return 95000056;
                case E_HelpExplain.MountUpLevel:
                    return 95000046;
                case E_HelpExplain.UnionPVP:
                    return 95000047;
                case E_HelpExplain.TreasureFindAcupoint:
                    return 95000048;
                case E_HelpExplain.TreasureShovel:
                    return 95000049;
                case E_HelpExplain.ServerLevel:
                    return 95000050;
                case E_HelpExplain.Dungeon:
                    return 95000051;
                case E_HelpExplain.UnionTaskHelp:
                    return 95000052;
                case E_HelpExplain.UnionOrder:
                    return 95000053;
                case E_HelpExplain.PeakAddProperty:
                    return 95000054;
                case E_HelpExplain.UnionEscortTeam:
                    return 95000055;
                case E_HelpExplain.ExpeditonDesc:
                    return 95000057;
                case E_HelpExplain.LuckWheelHelp:
                    return 95000059;
                case E_HelpExplain.Wings:
                    return 95000058;
                case E_HelpExplain.DemonTower:
                    return 95000060;
                case E_HelpExplain.UnionMainHelp:
                    return 95000061;
                case E_HelpExplain.WorldBoss:
                    return 95000062;
                case E_HelpExplain.UnionInvade:
                    return 95000063;
                case E_HelpExplain.UnionInvadeBossContend:
                    return 95000069;
                case E_HelpExplain.MasterAwardInfo:
                    return 95000064;
                case E_HelpExplain.MasterChallengeInfo:
                    return 95000065;
                case E_HelpExplain.Jinglian:
                    return 95000066;
                case E_HelpExplain.Bailian:
                    return 95000067;
                case E_HelpExplain.Astrotech:
                    return 95000070;
                case E_HelpExplain.UnionChangeIcon:
                    return 95000071;

                case E_HelpExplain.UnionDragonVeinFightingActivity:
                    return 95000072;
                case E_HelpExplain.NationalTreasure:
                    return 95000078;
                case E_HelpExplain.BlackMarket:
                    return 95000079;
                case E_HelpExplain.PeakOpenDes:
                    return 95000080;
                case E_HelpExplain.PetFormation:
                    return 95000073;
                case E_HelpExplain.PetInherit:
                    return 95000074;
                case E_HelpExplain.SkillArmFuse:
                    return 95000098;

                case E_HelpExplain.UNIONSTORE_PUTON:
                    return 95000115;
                case E_HelpExplain.UNIONSTORE_PUTONTAX:
                    return 95000117;
                case E_HelpExplain.UNIONSTORE_SELFGOODS:
                    return 95000116;
                case E_HelpExplain.UNIONSTORE_EXCHANGE:
                    return 95000114;
                case E_HelpExplain.Amulet:
                    return 95000081;
                case E_HelpExplain.UnionInstance:
                    return 95000082;
                case E_HelpExplain.UnionInstanceAward:
                    return 95000083;
                case E_HelpExplain.OffLineGame:
                    return 95000118;
                case E_HelpExplain.EquipFumo:
                    return 95000122;
                case E_HelpExplain.TransmigrationMirr:
                    return 95000120;
                case E_HelpExplain.AmuletEquip:
                    return 95000123;
                case E_HelpExplain.AmuletEquipAwaken:
                    return 95000124;
                case E_HelpExplain.CrossBattle:
                    return 95000132;
                case E_HelpExplain.EquipBreakThrough:
                    return 95000134;
                case E_HelpExplain.NewUnionWarAgainstList:
                    return 95000135;
                case E_HelpExplain.Ylylcd:
                    return 95000137;
                case E_HelpExplain.NewMountsTrial:
                    return 95000141;
                case E_HelpExplain.NewPetTrial:
                    return 95000142;
                case E_HelpExplain.NewTrialRule:
                    return 95000145;
                case E_HelpExplain.SmashEggs:
                    return 95000146;
                case E_HelpExplain.SmashEggPropGet:
                    return 95000147;
                case E_HelpExplain.PersonalDungeon:
                    return 95000150;
                case E_HelpExplain.C16Word:
                    return 95000151;
                case E_HelpExplain.BuriedTreasure:
                    return 95000152;
                case E_HelpExplain.NewBingYongTrial:
                    return 95000153;
				 case E_HelpExplain.NewMouthCard:
					return 95000167;
                default:
                    return -1;
            }

        }

        /// <summary>
        /// base.Close runs first, then the category and row are cleared, so a reopened window
        /// cannot show stale help.
        /// </summary>
        public override void Close()
        {
            base.Close();
            HelpExplainType = E_HelpExplain.None;
            m_aHelpExplainTxtData = null;
        }

        /// <summary>
        /// The window is placed on the popup layer.
        /// </summary>
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
