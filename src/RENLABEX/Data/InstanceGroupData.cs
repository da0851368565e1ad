/*
 * Holds one row of world-copy group configuration. It has text ids, the instance ids for each
 * difficulty in the group, picture ids, and unlock conditions of level, weight, required instances
 * and a count. The two picture properties turn their ids into paths through
 * SourceData.GetSourcePath on every read. arrInstanceID and arrWorldCopyOpen are filled through
 * ConvertIntArrayProperty and hold plain ids, not InstanceData objects, so callers must look them
 * up in InstanceData's Dict.
 */
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;

namespace RENLABEX.Data
{
    /// <summary>
    /// 世界副本层次数据;
    /// </summary>
    [CSVDataAttribute("worldcopygroup",true)]
    public class InstanceGroupData : LiteExtra.AData<InstanceGroupData>
    {        
        /// <summary>
        /// The key "name_id" differs from the field name instance_group_name, and des and rpdes
        /// likewise read "des_id" and "rpdes_id".
        /// </summary>
        [ADataAttribute.ParamProperty("name_id")]
        public int instance_group_name;

        [ADataAttribute.ParamProperty("des_id")]
        public int des;

        [ADataAttribute.ParamProperty("rpdes_id")]
        public int rpdes;

        /// <summary>
        /// 这个副本分组包含的副本ID(难度)列表;
        /// </summary>
        [ADataAttribute.ParamProperty("copy_ids")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrInstanceID;

        /// <summary>
        /// 副本主界面的样子1;
        /// </summary>
        [ADataAttribute.ParamProperty("copy_pic")]
        public int copy_pic_id;
        public string copy_pic1 { get { return SourceData.GetSourcePath(copy_pic_id); } }

        /// <summary>
        /// 副本主界面的样子2
        /// </summary>
        [ADataAttribute.ParamProperty("copy_pic2")]
        public int copy_pic2_id;
        public string copy_pic2 { get { return SourceData.GetSourcePath(copy_pic2_id); } }

        /// <summary>
        /// 开放的等级
        /// </summary>
        [ADataAttribute.ParamProperty("open_level")]
        public int open_level;

        [ADataAttribute.ParamProperty("open_weight")]
        public int open_weight;

        /// <summary>
        /// 副本开放所需要的已开放副本ID
        /// </summary>
        [ADataAttribute.ParamProperty("worldcopy_open")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrWorldCopyOpen;

        /// <summary>
        /// 达成开放所需副本的次数
        /// </summary>
        [ADataAttribute.ParamProperty("copy_num")]
        public int copy_num;

        [ADataAttribute.ParamProperty("group_type")]
        public int group_type;

        [ADataAttribute.ParamProperty("treasure_pic")]
        public int treasure_pic;

        [ADataAttribute.ParamProperty("name_debug")]
        public string sNameDebug = "";

    }

}
