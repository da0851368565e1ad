/*
 * Holds one row of the rank table, where the name, the left and right pictures and the small title
 * icon are stored per career, and resolves them for the playing role. The static lookups take the
 * role's job id from CGameMaster and map it to a career type through RoleBase. They then pick the
 * matching per-career entry with GetParamByCareerType and turn that id into text with
 * CTools.GetTextByStrID. GetAddonGs turns the row's property bonuses into a combat-power figure
 * for one career, and the nested converter parses the pic column into per-career picture records.
 */
using LiteExtra;
using System.Collections.Generic;
using LiteCommon;
using RENLABEX.Game;

namespace RENLABEX.Data
{//名衔配表
    [CSVData("power_rank")]
    public class HonorData : AData<HonorData>
    {
        /// <summary>
        /// 名衔ID
        /// </summary>
        public const int nHonorDataStartId = 45000001;
        #region 配表

        /// <summary>
        /// Each entry pairs a career type (nItemDataID) with a text id (nNumber), and GetNameID
        /// searches the entries by career.
        /// </summary>
        [ADataAttribute.ParamProperty("name")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrName; //名衔名称
        [ADataAttribute.ParamProperty("level")]
        public int nLevel;     //等级
        [ADataAttribute.ParamProperty("quality")]
        public int nQuality;     //品质
        /// <summary>
        /// Filled by ComvertyHonorTitleIconModel. It stays null when the cell holds no valid entry,
        /// and then both picture lookups return 0.
        /// </summary>
        [ADataAttribute.ParamProperty("pic")]
        [ComvertyHonorTitleIconModel]
        public HonorTitleIconModel[] arrIcon; //名衔图片      
        /// <summary>
        /// Pairs of career type and icon id; GetTitleIconID falls back to the first pair when no
        /// career matches.
        /// </summary>
        [ADataAttribute.ParamProperty("pic_little")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrTitleIcon; //右边顶部小图表，读职业
        [ADataAttribute.ParamProperty("des")]
        public int nDepict; //描述
        [ADataAttribute.ParamProperty("keyword")]
        public int nKeyword; //关键词描述 
        [ADataAttribute.ParamProperty("power_need")]
        public int nNeedFight; //战力需求
        [ADataAttribute.ParamProperty("geomancy_need")]
        public int nNeedGeomancy; //形势值需求
        [ADataAttribute.ParamProperty("article_need")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrNeedArtcle; //其他条件        
        [ADataAttribute.ParamProperty("article_max")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrArtcleMaxNum; //其他条件的数值
        [ADataAttribute.ParamProperty("other_need")]
        public int nNeedOther; //其他条件
        [ADataAttribute.ParamProperty("energy")]
        public int nNeedEnergy; //灵力需求        
        [ADataAttribute.ParamProperty("item_cost")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrUpLevelNeedItem; //突破所需材料        
        [ADataAttribute.ParamProperty("prop")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrPromotionProperty; //突破增加的属性

        #endregion

        #region 转换
        /// <summary>
        /// Rank level 1 maps to id 45000001 and level 3 to 45000003. A missing row gives null; a
        /// found row passes the resolved id to the text lookup, and that id is 0 when nothing
        /// matches.
        /// </summary>
        public static string GetHonorParamByType(int nHonorLevel, EHonorParamType Type)
        {
            HonorData aData = null;
            int nJobID = CGameMaster.Instance.MoudlePlay.RoleInfo.JobID;
            int nId = nHonorLevel + HonorData.nHonorDataStartId - 1;
            if (HonorData.Dict.TryGetValue(nId, out aData) && null != aData)
            {
                return CTools.GetTextByStrID(aData.GetParamByCareerID(nJobID, Type));
            }
            return null;
        }
        /// <summary>
        /// Works like GetHonorParamByType but takes the full row id instead of a level.
        /// </summary>
        public static string GetHonorParamByTypeAndID(int nHonorID, EHonorParamType Type)
        {
            HonorData aData = null;
            int nJobID = CGameMaster.Instance.MoudlePlay.RoleInfo.JobID;
            int nId = nHonorID;
            if (HonorData.Dict.TryGetValue(nId, out aData) && null != aData)
            {
                return CTools.GetTextByStrID(aData.GetParamByCareerID(nJobID, Type));
            }
            return null;
        }
        /// <summary>
        /// Returns -1 when RoleBase has no row for the job id; each per-career getter treats -1 as
        /// no match and returns 0.
        /// </summary>
        private int GetCareerType(int nCareerID)
        {
            RoleBase aRoleData = null;
            if (RoleBase.Dict.TryGetValue(nCareerID, out aRoleData)
                && null != aRoleData)
            {
                return aRoleData.career;
            }
            return -1;
        }
        public int GetParamByCareerID(int nJobId, EHonorParamType eType)
        {
            int nCarrerType = GetCareerType(nJobId);
            return GetParamByCareerType(nCarrerType, eType);
        }
        /// <summary>
        /// The aliases in EHonorParamType share the four values, so they land in the same cases;
        /// None and any other value give 0.
        /// </summary>
        public int GetParamByCareerType(int nCareerType, EHonorParamType eType)
        {
            switch (eType)
            {
                case EHonorParamType.Name:
                    return GetNameID(nCareerType);
                case EHonorParamType.IconLeft:
                    return GetIconLeftID(nCareerType);
                case EHonorParamType.IconRight:
                    return GetIconRightID(nCareerType);
                case EHonorParamType.TitleIcon:
                    return GetTitleIconID(nCareerType);
            }
            return 0;
        }
        /// <summary>
        /// Returns the text id of the first arrName entry whose nItemDataID equals the career type,
        /// or 0.
        /// </summary>
        private int GetNameID(int nCareerType)
        {
            if (-1 == nCareerType || null == arrName)
            {
                return 0;
            }
            for (int i = 0; i < arrName.Length; i++)
            {
                if (null != arrName[i] && arrName[i].nItemDataID == nCareerType)
                {
                    return arrName[i].nNumber;
                }
            }

            return 0;
        }

        /// <summary>
        /// The left and right lookups scan arrIcon the same way and return the first match for the
        /// career. If one career has two records, the later one is never read.
        /// </summary>
        private int GetIconLeftID(int nCareerType)
        {
            if (-1 == nCareerType || null == arrIcon)
            {
                return 0;
            }
            for (int i = 0; i < arrIcon.Length; i++)
            {
                if (null != arrIcon[i] && arrIcon[i].nCareer == nCareerType)
                {
                    return arrIcon[i].nTitleLeft;
                }
            }

            return 0;
        }

        private int GetIconRightID(int nCareerType)
        {
            if (-1 == nCareerType || null == arrIcon)
            {
                return 0;
            }
            for (int i = 0; i < arrIcon.Length; i++)
            {
                if (null != arrIcon[i] && arrIcon[i].nCareer == nCareerType)
                {
                    return arrIcon[i].nTitleRight;
                }
            }

            return 0;
        }

        private int GetTitleIconID(int nCareerType)
        {
            if (-1 == nCareerType || null == arrTitleIcon)
            {
                return 0;
            }
            for (int i = 0; i < arrTitleIcon.Length; i++)
            {
                if (null != arrTitleIcon[i] && arrTitleIcon[i].nItemDataID == nCareerType)
                {
                    return arrTitleIcon[i].nNumber;
                }
            }
            // When the list has entries but none for this career, an error is logged and the first
            // entry's icon is used. A career type of -1 has already returned 0 and never reaches
            // this fallback.
            if (null != arrTitleIcon && arrTitleIcon.Length > 0)
            {
                BLog.E(this, "职业类型数据传参有问题" + nCareerType);
                return arrTitleIcon[0].nNumber;
            }            
            return 0;
        }

        /// <summary>
        /// 根据职业类型计算升阶战力加成
        /// </summary>
        /// <param name="carrer"></param>
        /// <returns></returns>
        public float GetAddonGs(int carrer)
        {
            // For each bonus, adds its amount times the PropertyData weight for the career.
            // Bonuses (id 5, 100) and (id 6, 20) with weights 0.5 and 2 give 100 × 0.5 + 20 × 2 =
            // 90. Property ids missing from PropertyData add nothing, and a null bonus list gives
            // 0.
            float nGs = 0;
            if (null != arrPromotionProperty)
            {
                PropertyData data = null;
                for (int i = 0; i < arrPromotionProperty.Length; ++i)
                {
                    int nTypeId = arrPromotionProperty[i].nItemDataID;
                    if (PropertyData.Dict.TryGetValue(nTypeId, out data) && null != data)
                    {
                        nGs += arrPromotionProperty[i].nNumber * data.GetValueByCareer(carrer);
                    }
                }
            }
            return nGs;
        }
        #endregion
        /// <summary>
        /// Parses a pic cell of comma-separated parts, each holding three colon-separated numbers,
        /// into HonorTitleIconModel records. The positions of career, left and right come from
        /// EHonorIconType, and input that is not a string leaves _Obj null.
        /// </summary>
        public class ComvertyHonorTitleIconModel : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] arrOneInfo = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                List<HonorTitleIconModel> pOpenUI = new List<HonorTitleIconModel>();
                for (int i = 0; i < arrOneInfo.Length; ++i)
                {
                    if (null == arrOneInfo[i])
                    {
                        continue;
                    }
                    HonorTitleIconModel pOpenUIItem = new HonorTitleIconModel();
                    string[] arrSub = arrOneInfo[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    // Empty fields are removed by the split before this count, so '1::2' has only
                    // two fields and is skipped like any part with fewer than three.
                    if (arrSub.Length >= 3)
                    {
                        pOpenUIItem.nCareer = TryParseDataString.ToInt(arrSub[(int)EHonorIconType.Career]);
                        pOpenUIItem.nTitleLeft = TryParseDataString.ToInt(arrSub[(int)EHonorIconType.TitleLeft]);
                        pOpenUIItem.nTitleRight = TryParseDataString.ToInt(arrSub[(int)EHonorIconType.TitleRight]);
                        pOpenUI.Add(pOpenUIItem);
                    }
                }
                // An empty result stays null instead of an empty array, and the picture lookups
                // read null as no data.
                if (pOpenUI.Count > 0)
                {
                    _Obj = pOpenUI.ToArray();
                }
            }
        }

        public enum EHonorParamType
        {
            None = 0,
            Name = 1,
            IconLeft = 2,
            IconRight = 3,
            TitleIcon = 4,
            // The views' other names of the four: the rank's name (a text), its left and right pictures and its title icon.
            Stage = Name,
            EHUPT_Level = Name,
            LeftIcon = IconLeft,
            RightIcon = IconRight,
            RoleLevel = Name,
            ICON_ID = TitleIcon,
            Title = Name,
            TimeLeft = IconLeft,
            TimeRight = IconRight,
            EHonorParamType_Left = IconLeft,
            EHonorParamType_Right = IconRight,
            Side = IconLeft,
            SideBack = IconRight,
            EHutPicture = TitleIcon,
            Honor_ImageId = TitleIcon,
            eHPT_Des = Name,
        }
    }

    /// <summary>
    /// One career's pair of rank picture ids, read by GetIconLeftID and GetIconRightID.
    /// </summary>
    public class HonorTitleIconModel
    {
        public int nCareer;
        public int nTitleLeft;
        public int nTitleRight;
    }
}
