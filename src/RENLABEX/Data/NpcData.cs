/*
 * Describes an NPC row and the favor-based relationship ladder attached to it. NpcData's fields
 * are filled from their ParamProperty keys, several of them through the nested converters, which
 * parse strings such as "1,1001,0;2,1002,100" into a RelationshipGroup or look ids up in
 * AData<NpcData>.Dict. Most display properties turn stored integer ids into text or resource paths
 * on each read; Mod and ActionList keep their result in a private field once it is found.
 * RelationshipGroup expects its entries in ascending nMinFavor order, because every lookup scans
 * for the last threshold that the favor has reached.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// One rung of a relationship ladder: its level, the text id of its name, and the lowest favor
    /// that reaches it.
    /// </summary>
    public class Relationship
    {
        public int nLevel;
        public int nNameID;
        public int nMinFavor;

        /// <summary>
        /// Resolves the name lazily: while _Name is empty it looks nNameID up in
        /// AData&lt;TxtData&gt;.Dict and caches the text. Once _Name is set, either here or through
        /// the setter, the stored value is returned without a lookup. An unknown id yields "" and
        /// is looked up again on the next read.
        /// </summary>
        public string strName
        {
            get
            {
                if (string.IsNullOrEmpty(_Name))
                {
                    AData<TxtData>.Dict.TryGetValue(nNameID, out aData);
                }
                else
                {
                    return _Name;
                }
                if (aData != null)
                {
                    _Name = aData.Txt;
                    return _Name;
                }

                return "";
            }
            set { _Name = value; }
        }

        private TxtData aData;

        private string _Name = "";
    }

    /// <summary>
    /// An ordered ladder built by RelationshipGroupConvertProperty; every method needs
    /// arrRelationShip to hold at least one entry, because each method indexes it directly.
    /// </summary>
    public class RelationshipGroup
    {
        public Relationship[] arrRelationShip;

        public Relationship GetCurrentRelationship(int nFavor)
        {
            int nCurrentIndex = GetCurrentRelationIndex(nFavor);
            Relationship aCurrentLevel = arrRelationShip[nCurrentIndex];
            return aCurrentLevel;
        }

        /// <summary>
        /// Returns the rung after the current one, or the current rung again when it is already the
        /// last, so the index never goes past the end.
        /// </summary>
        public Relationship GetNextRelationship(int nFavor)
        {
            int nCurrentIndex = GetCurrentRelationIndex(nFavor);
            int nNextIndex = nCurrentIndex + 1;

            nNextIndex = nNextIndex < arrRelationShip.Length ? nNextIndex : nCurrentIndex;
            Relationship aNextLevel = arrRelationShip[nNextIndex];
            return aNextLevel;
        }

        /// <summary>
        /// True when the next rung has the same level as the current one. This happens at the last
        /// rung, because GetNextRelationship clamps to it; two adjacent rungs with the same level
        /// would also give true.
        /// </summary>
        public bool IsMaxLevel(int nFavor)
        {
            bool bMaxLevelReach = false;
            Relationship aCurrentLevel = GetCurrentRelationship(nFavor);
            Relationship aNextLevel = GetNextRelationship(nFavor);

            if (aCurrentLevel.nLevel == aNextLevel.nLevel)
            {
                bMaxLevelReach = true;
            }

            return bMaxLevelReach;
        }

        /// <summary>
        /// Scans from the start and keeps the last index whose nMinFavor is not above nFavor,
        /// stopping at the first higher threshold. With thresholds 0, 100 and 300, favor 150 gives
        /// 1 and favor 300 gives 2. Favor -5 gives 0, because the starting value is kept even when
        /// the first threshold is not met.
        /// </summary>
        public int GetCurrentRelationIndex(int nFavor)
        {
            int nIndex = 0;
            for (int i = 0; i < arrRelationShip.Length; i++)
            {
                if (nFavor < arrRelationShip[i].nMinFavor) break;
                nIndex = i;
            }
            return nIndex;
        }
    }

    [System.Serializable]
    [CSVDataAttribute("npcdata")]
    public class NpcData : AData<NpcData>
    {
        /// <summary>
        /// eHPSHOW_SHOW is an alias with the same value as HPSHOWTYPE_YES.
        /// </summary>
        public enum HPSHOWTYPE
        {
            HPSHOWTYPE_NO = 0,
            HPSHOWTYPE_YES = 1,
            eHPSHOW_SHOW = HPSHOWTYPE_YES,
        };

        /// <summary>
        /// Two starting favor values, parsed from favor_default by
        /// DefaultFavorValueConvertProperty.
        /// </summary>
        public class DefaultFavorValue
        {
            public int nSourthFavor;
            public int nNorthFavor;
        }
        [ParamProperty("name_debug")]
        public string name_debug;

        [ParamProperty("name_id")]
        public int name_id;

        [ParamProperty("npc_title")]
        public int nHonorLevel;

        [ParamProperty("des_id")]
        public int des_id;

        [ParamProperty("rpdes_id")]
        public int rpdes_id;

        [ParamProperty("mod_id")]
        public int nMod;

        /// <summary>
        /// Cache for the SourceData lookup made by the Mod property; it stays null until nMod is
        /// found.
        /// </summary>
        private SourceData modSorcedata;

        [ParamProperty("sex")]
        public int sex_id;

        [ParamProperty("mod_talk_id")]
        public int n_mod_talk;

        [ParamProperty("icon_onmap")]
        public int n_icon_onmap;

        [ParamProperty("title_id")]
        public int title_id;

        [ParamProperty("npc_title_operation")]
        public KeyValuePair<string, int>[] npc_title_operation;

        [ParamProperty("talk_lines")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arr_talk_lines;

        [ParamProperty("voice")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arr_voice;

        [ParamProperty("size")]
        public float size;

        [ParamProperty("client_or_not")]
        [ConvertBoolProperty]
        public bool client_or_not;

        [ParamProperty("favor_default")]
        [DefaultFavorValueConvertProperty]
        public DefaultFavorValue aDefaultFavor;

        [ParamProperty("relationship")]
        [RelationshipGroupConvertProperty]
        public RelationshipGroup aRelationshipGroup;

        [ParamProperty("npc_listicon_id")]
        public int npc_listicon_id;

        [ParamProperty("npc_level")]
        public int npc_level;

        [ParamProperty("npc_peak_level")]
        public int npc_peak_level;

        [ParamProperty("npc_power")]
        public int npc_power;

        [ParamProperty("npc_map")]
		[ConvertIntArry]
		public int[] npcMapIds;

        [ParamProperty("service")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] ltService;

        [ParamProperty("is_life_show")]
        [HpShowTypeConvertProperty]
        public HPSHOWTYPE eHpShow;

        [ParamProperty("turnside")]
        public int turnside;

        [ParamProperty("monster_id")]
        public int nMonsterID;

        [ParamProperty("is_name_show")]
        public int is_name_show;

        [ParamProperty("UIAvatar")]
        public short UIAvatar;

        

        [ParamProperty("action_time")]
        public int action_time;

        [ParamProperty("action_distance")]
        public float action_distance;

        [ParamProperty("action_is_order")]
        public int action_is_order;

        /// <summary>
        /// Parsed cache of action_list, filled on the first read of ActionList.
        /// </summary>
        private int[] _action_list;
        [ParamProperty("action_list")]
        public string action_list;

        [ParamProperty("action_speed")]
        public float action_speed;

        [ParamProperty("mod_size")] [ADataAttribute.ConvertFloatProperty(1)]
        public float mod_size = 1f;
        public string name
        {
            get
            {
                return CTools.GetTextByStrID(name_id);
            }
        }

        public string des
        {
            get
            {
                return CTools.GetTextByStrID(des_id);
            }
        }

        public string rpdes
        {
            get
            {
                return CTools.GetTextByStrID(rpdes_id);
            }
        }

        /// <summary>
        /// Looks nMod up and keeps the SourceData it finds. A failed lookup leaves the cache null
        /// and returns "", so the next read tries again.
        /// </summary>
        public string Mod
        {
            get
            {
                if (modSorcedata == null)
                {
                    AData<SourceData>.Dict.TryGetValue(nMod, out modSorcedata);
                }
                if (modSorcedata != null)
                {
                    return modSorcedata.SourcePath;
                }
                return "";
            }
        }

        public string mod_talk
        {
            get
            {
                return SourceData.GetSourcePath(n_mod_talk);
            }
        }

        public string icon_onmap
        {
            get
            {
                return SourceData.GetSourcePath(n_icon_onmap);
            }
        }

        public string title
        {
            get
            {
                return CTools.GetTextByStrID(title_id) ;
            }
        }

        public int GetNpcTitleOperation(string channel_id)
        {
            return 0;
        }


        public string npc_icon
        {
            get
            {
                                return SourceData.GetSourcePath(npc_listicon_id);
            }
        }

        /// <summary>
        /// An id of 0 means no monster and returns null without using the dictionary. Any other id
        /// is looked up on every read and gives null when it is absent.
        /// </summary>
        public MonsterData aMonster
        {
            get
            {
                MonsterData aMonsterData = null;
                if (nMonsterID != 0)
                {
                    AData<MonsterData>.Dict.TryGetValue(nMonsterID, out aMonsterData);
                }
                return aMonsterData;
            }
        }

        public bool TurnSide
        {
            get
            {
                return turnside >= 1;
            }
        }

        public bool ActionQueue
        {
            get
            {
                return action_is_order != 0;
            }
        }

        /// <summary>
        /// On the first read it splits action_list on commas and caches the integers. An entry that
        /// int.TryParse rejects becomes 0, so "3,x,5" gives {3, 0, 5}. An empty action_list returns
        /// null and is not cached.
        /// </summary>
        public int[] ActionList
        {
            get
            {
                if (_action_list == null)
                {
                    if (string.IsNullOrEmpty(action_list))
                    {
                        return null;
                    }
                    string[] ss = action_list.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    _action_list = new int[ss.Length];
                    for (int i = 0; i < ss.Length; i++)
                    {
                        int.TryParse(ss[i], out _action_list[i]);
                    }
                }
                return _action_list;
            }
        }

        public override string ToString()
        {
            return iId + ": " + name + " - " + name_debug;
        }
        #region 解析类型

        /// <summary>
        /// Turns a numeric id string into the matching NpcData from AData&lt;NpcData&gt;.Dict, or
        /// into null for a non-string or an unknown id. It finds only rows that are already in the
        /// dictionary when it runs. A non-numeric string makes int.Parse throw.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                int iId = int.Parse(_Val as string);
                if (!AData<NpcData>.Dict.ContainsKey(iId))
                {
                    return;
                }
                _Obj = AData<NpcData>.Dict[iId];
            }
        }

        /// <summary>
        /// Converts a comma-separated list of NPC ids through ConvertProperty and keeps each id's
        /// position, so an unknown id leaves a null element. A string with no ids gives null, not
        /// an empty array.
        /// </summary>
        public class ConvertIdArrayProperty : ADataAttribute.AConvertProperty
        {
            ConvertProperty m_Convert = new ConvertProperty();

            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] sIds = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (sIds.Length == 0)
                {
                    return;
                }
                NpcData[] aWhiteLists = new NpcData[sIds.Length];
                for (int i = 0; i < sIds.Length; i++)
                {
                    object nVal;
                    m_Convert.To(sIds[i], out nVal);
                    aWhiteLists[i] = nVal as NpcData;
                }
                _Obj = aWhiteLists;
            }
        }

        /// <summary>
        /// Only the integer 1 becomes true; any other integer gives false, and non-numeric text
        /// throws from int.Parse.
        /// </summary>
        public class ConvertBoolProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                bool nVal = int.Parse(_Val as string) == 1 ? true : false;
                _Obj = nVal;
            }
        }

        /// <summary>
        /// Expects "south,north"; for example "20,-10" gives nSourthFavor 20 and nNorthFavor -10.
        /// Fewer than two entries makes the indexing throw.
        /// </summary>
        public class DefaultFavorValueConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] ss = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                DefaultFavorValue afavorValue = new DefaultFavorValue();
                afavorValue.nSourthFavor = int.Parse(ss[0]);
                afavorValue.nNorthFavor = int.Parse(ss[1]);
                _Obj = afavorValue;
            }
        }

        /// <summary>
        /// Rungs are separated by semicolons and each one holds level,nameId,minFavor, so
        /// "1,1001,0;2,1002,100" gives two Relationship objects with thresholds 0 and 100. The
        /// rungs keep their text order, so the text must already be in ascending minFavor order for
        /// RelationshipGroup's scan to work.
        /// </summary>
        public class RelationshipGroupConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] ss = (_Val as string).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                RelationshipGroup aRelationGroup = new RelationshipGroup();
                aRelationGroup.arrRelationShip = new Relationship[ss.Length];

                for (int i = 0; i < ss.Length; i++)
                {
                    string[] tt = ss[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    Relationship aRelationShip = new Relationship();
                    for (int n = 0; n < tt.Length; n++)
                    {
                        aRelationShip.nLevel = int.Parse(tt[0]);
                        int nameid = int.Parse(tt[1]);

                        aRelationShip.nNameID = nameid;
                        aRelationShip.nMinFavor = int.Parse(tt[2]);
                    }
                    aRelationGroup.arrRelationShip[i] = aRelationShip;
                }

                _Obj = aRelationGroup;
            }
        }

        /// <summary>
        /// Reads any value through its ToString form. Text that does not parse leaves index 0,
        /// which maps to HPSHOWTYPE_NO, and any other integer is cast without a check, even outside
        /// the named values.
        /// </summary>
        public class HpShowTypeConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int index = 0;
                int.TryParse(_Val.ToString(), out index);
                _Obj = (HPSHOWTYPE)index;
            }
        }
    }

    #endregion

}
