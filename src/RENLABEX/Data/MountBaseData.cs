/*
 * Describes one row of the "mountbase" table: ids for text, models and pictures, per-case size and
 * camera arrays, default properties and multi-rider settings. The text properties and model
 * properties resolve ids on each read. MountItem looks up the mount's item row in ItemBaseData.
 * LtUniversalActiveCost converts the raw universal_activation string on first use and keeps the
 * result. ConvertMountDefaultPropProperty parses the default property column into id and value
 * pairs.
 */
using UnityEngine;
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("mountbase")]
    public class MountBaseData : AData<MountBaseData>
    {
        /// <summary>
        /// 名字id
        /// </summary>
        [ParamProperty("name_id")]
        public int name_id;

        /// <summary>
        /// 坐骑描述
        /// </summary>
        [ParamProperty("des_id")]
        public int des_id;

        /// <summary>
        /// 玩家入口描述
        /// </summary>
        [ParamProperty("rp_id")]
        public int rp_id;

        /// <summary>
        /// 模型
        /// </summary>
        [ParamProperty("mod_id")]
        public int mod_id;

        /// <summary>
        /// HD模型
        /// </summary>
        [ParamProperty("mod_HD_id")]
        public int mod_HD_id;

        /// <summary>
        /// High模型
        /// </summary>
        [ParamProperty("mod_high_id")]
        public int mod_high_id;

        /// <summary>
        /// 头像图片
        /// </summary>
        [ParamProperty("pic_id")]
        public int pic_id;

        /// <summary>
        /// 世界地图上的模型大小
        /// </summary>
        [ParamProperty("mod_size")]
        [ConvertFloatArry]
        public float[] arrModSize;

  

        /// <summary>
        /// 摄像机的默认距离
        /// </summary>
        [ParamProperty("camera_distance")]
        [ConvertFloatArry]
        public float[] arrcameraDistance;

       

        /// <summary>
        /// 召唤时间
        /// </summary>
        [ParamProperty("call_time")]
        public int call_time;

        /// <summary>
        /// 载物容量，-1代表无限
        /// </summary>
        [ParamProperty("carry_amount")]
        public int carry_amount;

        /// <summary>
        /// 需要坐骑等级
        /// </summary>
        [ParamProperty("need_ridelevel")]
        public int need_ridelevel;

        /// <summary>
        /// 坐骑的默认属性
        /// </summary>
        [ParamProperty("default_prop")]
        [ConvertMountDefaultPropProperty]
        public DefaultProp[] default_prop;



        /// <summary>
        /// 可以提升的最大等级
        /// </summary>
        [ParamProperty("max_level")]
        public int max_level;


        /// <summary>
        /// 是否时装
        /// </summary>
        [ParamProperty("is_fashion")]
        public int is_fashion;


        /// <summary>
        /// 是否灵兽
        /// </summary>
        [ParamProperty("is_spirit")]
        public int is_spirit;


        /// <summary>
        /// 限时时间，-1代表不限时
        /// </summary>
        [ParamProperty("limit_time")]
        public int limit_time;

        /// <summary>
        /// 排序id，显示优先级
        /// </summary>
        [ParamProperty("sort_id")]
        public int sort_id;

        /// <summary>
        /// 坐骑道具js数据id
        /// </summary>
        [ParamProperty("item_id")]
        public int item_id;

        /// <summary>
        /// 表示坐骑类型，0：陆地，1：陆海，2：全能
        /// </summary>
        [ParamProperty("type")]
        public int mountType;

        /// <summary>
        /// 新 用以驱动播放动作用的 主骑动作皮肤
        /// </summary>
        [ParamProperty("new_type")]
        public string strAniPerfix = "";

        /// <summary>
        /// Per-position animation types for passengers, read by GetMultiMountAniHourseTypeByPos.
        /// </summary>
        [ParamProperty("type_passenger")]
        [ConvertIntArry]
        public int[] arrMultiMountAniHourseType;

        /// <summary>
        /// 新手坐骑用
        /// </summary>
        [ParamProperty("grade_id")]
        public int grade_id;

        /// <summary>
        /// 初始贴图,用于新手坐骑
        /// </summary>
        [ParamProperty("born_texture")]
        public int born_texture;

        /// <summary>
        /// 标准移动速度 单位米／秒
        /// </summary>
        [ParamProperty("standard_speed")]
        public float standard_speed;

        /// <summary>
        /// 幻化模型
        /// </summary>
        [ParamProperty("mod_ui_size")]
        public float mod_ui_size;


        [ParamProperty("mod_wedding")]
        [SourceData.ConvertProperty]
        public SourceData weddingmount;

        [ParamProperty("multiplayer_driving_range")]
        public float multiplayer_driving_range;

        [ParamProperty("multiplayer_driving_roamshift")]
        [WorldExploreData.ConvertString2Vectors]
        public Vector3[] arrMultiMountShiftVector;

        /// <summary>
        /// 坐骑名字
        /// </summary>
        public string name { get {
                return CTools.GetTextByStrID(name_id);
            } }

        /// <summary>
        /// 坐骑描述
        /// </summary>
        public string des { get {
                return CTools.GetTextByStrID(des_id);
            } }

        /// <summary>
        /// 玩家入口描述
        /// </summary>
        public string rpDes { get {
                return CTools.GetTextByStrID(rp_id);
            } }

        /// <summary>
        /// 坐骑模型
        /// </summary>
        public string mod { get {
                // Uses mod_id here, while modHD and modHigh read their own id columns.
                return SourceData.GetSourcePath(mod_id); 
            } }

        /// <summary>
        /// 坐骑HD模型
        /// </summary>
        public string modHD
        {
            get
            {
                return SourceData.GetSourcePath(mod_HD_id);
            }
        }

        /// <summary>
        /// 坐骑High模型
        /// </summary>
        public string modHigh
        {
            get
            {
                return SourceData.GetSourcePath(mod_high_id);
            }
        }

        /// <summary>
        /// 坐骑头像
        /// </summary>
        public string icon { get {
                return SourceData.GetSourcePath(pic_id); 
            } }

        public UnityEngine.Vector3 GetMultiMountShiftVectorByPos(int nPos)
        {
            nPos -= 1;
            if (nPos > 0 && null != arrMultiMountShiftVector && arrMultiMountShiftVector.Length > nPos)
                return arrMultiMountShiftVector[nPos];
            else
                return Vector3.zero;
        }

        public int GetMultiMountAniHourseTypeByPos(int nPos)
        {
            nPos -= 2;
            if (nPos > 0 && null != arrMultiMountAniHourseType && arrMultiMountAniHourseType.Length > nPos)
                return arrMultiMountAniHourseType[nPos];
            else
                return mountType;
        }

        public ItemBaseData MountItem
        {
            get
            {
                ItemBaseData item = null;
                // Null when item_id has no ItemBaseData row, including when that table is not
                // loaded yet.
                if (AData<ItemBaseData>.Dict.TryGetValue(item_id, out item))
                    return item;
                else
                    return null;
            }
        }

    [ParamProperty("universal_activation")]
    public string universal_activation;



    public float GetModSizeBySexAndCareer(E_Sex eSex, int nCareerId)
    {
        return 0.0f;
    }

    public float GetCameraDistanceBySexAndCareer(E_Sex eSex, int nCareerId)
    {
        return 0.0f;
    }

    /// <summary>
    /// Cache for LtUniversalActiveCost.
    /// </summary>
    private ItemNeed[] ltUniversalActiveCost;

        public ItemNeed[] LtUniversalActiveCost
        {
            get
            {
                // A conversion that yields null or another type leaves the cache null, so it runs
                // again on the next read.
                if (ltUniversalActiveCost == null)
                {
                    object o = null;
                    ConvertItemNeedListPropperty.Instance.To(universal_activation, out o);
                    ltUniversalActiveCost = o as ItemNeed[];
                }
                return ltUniversalActiveCost;
            }
        }

        /// <summary>
        /// One id and value pair from the default_prop column.
        /// </summary>
        public class DefaultProp
        {
            public int nPropId;
            public int nPropValue;
        }

        public class ConvertMountDefaultPropProperty : ADataAttribute.AConvertProperty
        {

            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (!(_Val is string))
                {
                    return;
                }

                // Splits on ',' without dropping empty pieces, so each piece gets a slot in the
                // result.
                string[] arrTmp = (_Val as string).Split(',');
                DefaultProp[] arrProv = new DefaultProp[arrTmp.Length];
                for (int i = 0; i < arrProv.Length; i++)
                {
                    string[] arrItem = arrTmp[i].Split(':');
                    // Pieces with fewer than two ':' parts leave a null slot, so "1:10,bad" gives
                    // [{1, 10}, null].
                    if (arrItem.Length >= 2)
                    {
                        arrProv[i] = new DefaultProp();
                        arrProv[i].nPropId = int.Parse(arrItem[0]);
                        arrProv[i].nPropValue = int.Parse(arrItem[1]);
                    }
                }
                _Obj = arrProv;
            }
    }
}
}
