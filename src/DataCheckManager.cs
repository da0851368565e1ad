/*
 * Keeps a set of data table names read from checklist.txt and makes sure each table exists as a
 * .data file under the app's base data folder on mobile device builds. It then preloads the game's
 * data tables. Init must run first to fill the set. PreCopyList does a one-time forced copy
 * guarded by a local setting, while CheckList drops some cached tables and copies only the files
 * still missing. AfterPreloadData calls PreLoad on each table type in a fixed order, starting with
 * GameConfigData.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using LiteExtra;
using UnityEngine;
using System.IO;

public class DataCheckManager : Singleton<DataCheckManager>
{
    /// <summary>
    /// Local setting key; once it holds 1, PreCopyList skips the forced copy on every later launch.
    /// </summary>
    public const string STR_MELRATRA_DATA_INIT = "MELRATRA_DATA_INIT";
    // 检查的文件列表
    private HashSet<string> m_ltCheckList = new HashSet<string>();

    public void Init()
    {
        Stream mStream;
        LiteCommon.LoadFile.SyncLoad("Data/Data/checklist.txt", out mStream);
        // 读取数据列表
        StreamReader mReader = new StreamReader(mStream);

        // Splits on spaces only, dropping empty entries, so names in the file must be separated by
        // spaces; a line break is not a separator and stays inside the token.
        string[] mTempArr = mReader.ReadToEnd().Split(" ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        // Closing the reader also closes the stream it wraps.
        mReader.Close();

        for (int i = 0; i < mTempArr.Length; ++i)
        {
            AddCheckList(mTempArr[i]);
        }
    }

    /// <summary>
    /// 增加要检查的文件
    /// </summary>
    /// <param name="strCheck">文件路径（相对于persistan/data/data目录的，没有后缀）</param>
    public void AddCheckList(string strCheck)
    {
        // Adding a name already in the set changes nothing.
        m_ltCheckList.Add(strCheck);
    }

    public void RemoveCheckList(string strCheck)
    {
        // Only later PreCopyList and CheckList calls are affected; files already copied stay in
        // place.
        m_ltCheckList.Remove(strCheck);
    }

    /*
     * 加载之前拷贝到persistent目录
     */ 
    public bool PreCopyList()
    {
        // Runs only on a device build and only until MELRATRA_DATA_INIT is 1; each listed table is then
        // copied over any existing file.
        if (!Application.isEditor && Application.isMobilePlatform && (!LocalSettingHelper.HasKey(STR_MELRATRA_DATA_INIT) || LocalSettingHelper.GetInt(STR_MELRATRA_DATA_INIT) != 1))
        {
            CTools.TickCount();
            foreach (var item in m_ltCheckList)
            {
                // Copies from streaming assets, creating folders and overwriting. A failed copy
                // returns false at once, so the flag below is not set and the whole pass runs
                // again on the next call.
                if(!LiteFile.Copy(Application.streamingAssetsPath + "/Data/Data/" + item + ".data", APPPATH.AppBasePath + "/Data/Data/" + item + ".data", true, true))
                    return false;
            }
            CTools.TickCount();
            
            // Reached only after every listed file copied successfully.
            LocalSettingHelper.SetInt(STR_MELRATRA_DATA_INIT, 1);
        }
        return true;
    }

    /// <summary>
    /// 清理数据缓存
    /// </summary>
    private void ClearDataCache()
    {
        // Only these six table types are unloaded; other preloaded tables stay cached.
        AData<TxtData>.UnLoad();
        AData<SourceData>.UnLoad();
        AData<HelpTxtData>.UnLoad();
        AData<QuestionData>.UnLoad();
        AData<SimpleSearchData>.UnLoad();
        AData<FuncTemplateData>.UnLoad();
    }

    /*
     * 初始化数据
     * 先拷贝再弄
     */ 
    public bool CheckList()
    {
        // The cache is cleared even in the editor or on desktop, where no copying follows.
        ClearDataCache();

        if (!Application.isEditor && Application.isMobilePlatform)
        {
            // 拷贝没有的文件
            foreach (var item in m_ltCheckList)
            {
                // Unlike PreCopyList, an existing file is kept, so a table already in the base
                // folder is never replaced here.
                if (!File.Exists(APPPATH.AppBasePath + "/Data/Data/" + item + ".data"))
                {
                    // Stops at the first failed copy and returns false; files copied before it
                    // stay in place.
                    if (!LiteFile.Copy(Application.streamingAssetsPath + "/Data/Data/" + item + ".data", APPPATH.AppBasePath + "/Data/Data/" + item + ".data", true, true))
                        return false;
                }
            }
        }

        // Also true when the set is empty or when not running on a mobile device.
        return true;
    }

    /// <summary>
    /// 预加载数据后初始化部分程序
    /// 开始加载过程中调用
    /// </summary>
    public void AfterPreloadData()
    {
        // 加载游戏配置表
        // 此文件必须最先加载
        AData<GameConfigData>.PreLoad();

        // 加载文本数据
        AData<TxtData>.PreLoad();
        // PreLoad calls run strictly in the order written, so a table another one depends on must
        // stay above it.
        AData<SourceData>.PreLoad();

        // 加载属性表
        AData<PropertyData>.PreLoad();
        AData<PropertyBoxData>.PreLoad();
        AData<PropertyRndData>.PreLoad();

        // 加载玩家等级表
        AData<PlayerLevelData>.PreLoad();
        AData<PlayerPeakLevelData>.PreLoad();

        // 加载角色基本数据
        AData<RoleBase>.PreLoad();

        // 加载装备基本数据
        AData<EquipBaseData>.PreLoad();

        // 加载物品基本数据表
        AData<ItemBaseData>.PreLoad();

        AData<UnionActivityData>.PreLoad();
        // 加载飘字脚本
        AData<FlyWordScriptData>.PreLoad();

        // 加载飘字基本数据表
        AData<FlyWordData>.PreLoad();

        // 加载世界数据
        AData<WorldData>.PreLoad();

        // 加载岛状态Npc数据
        AData<NpcData>.PreLoad();

        // 加载怪物数据
        AData<MonsterData>.PreLoad();

        // 加载组织数据
        AData<OrganData>.PreLoad();

        // 加载菜单数据
        AData<MeunButtonData>.PreLoad();

        // 加载buff数据
        AData<BuffTemplate>.PreLoad();

        // 加载任务配表数据
        AData<TaskTemplate>.PreLoad();

        // 加载技能数据表
        AData<SkillTemplate>.PreLoad();

        // 加载炼制配方数据
        AData<FormulaData>.PreLoad();

        // 加载宝石数据
        AData<JewelData>.PreLoad();

        // 加载宝石配置数据
        AData<JewelConfigData>.PreLoad();

        AData<RedPointData>.PreLoad();
        // 加载挂机数据表
        AData<InstanceGroupData>.PreLoad();

        // 加载战骑阶数升级数据表
        AData<MountBaseLevelData>.PreLoad();

        // 加载古玩数据
        AData<AntiqueTypeData>.PreLoad();
        AData<AntiqueCategoryData>.PreLoad();
        AData<AntiqueTextureData>.PreLoad();
        AData<AntiqueStyleData>.PreLoad();
        AData<AntiqueYearsData>.PreLoad();
        AData<AntiqueAgeData>.PreLoad();
        AData<AntiqueDynastyData>.PreLoad();
        AData<AntiqueProducerData>.PreLoad();
    }
}
