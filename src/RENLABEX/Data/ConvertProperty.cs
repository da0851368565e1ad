/*
 * Turns delimited text from data-table cells into typed values: id/value pairs, lists,
 * dictionaries, number and string arrays, table lookups, UI button descriptions and strings chosen
 * by the current language. Every converter overrides To, which takes the raw cell and writes the
 * result to an out parameter. Each To sets that parameter to null first, so an early return leaves
 * the result null. Some converters reuse others, calling a single-item converter on each segment
 * of a larger string. The lookup converters read TxtData.Dict or SourceData.Dict, and the language
 * converters read CGameMaster.Instance.CurLanguage, at the moment of conversion.
 */
namespace RENLABEX.Data {
    using LiteExtra;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.ExceptionServices;
    using LiteCommon;
    using RENLABEX.Game;

    /// <summary>
    /// A plain id/value pair built by most converters below; ConvertDicIntAndIntListValueProp adds
    /// to nValue in place when it merges equal ids.
    /// </summary>
    public class IdAndIntValue {
        public int nID;
        public int nValue;
    }
    public class IdAndFloatValue {
        public int nID;
        public float fValue;
    }
    public class IdAndStringValue {
        public int nID;
        public string strValue = string.Empty;
    }

    /// <summary>
    /// ID&nValue
    /// </summary>
    /// 
    public class ConvertIdAndIntValue : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Created on the first read of Instance and reused after that, so callers can share one
        /// converter instead of creating new ones.
        /// </summary>
        private static ConvertIdAndIntValue _instance;
        public static ConvertIdAndIntValue Instance {
            get {
                if (_instance == null)
                    _instance = new ConvertIdAndIntValue();
                return _instance;
            }
        }

        /// <summary>
        /// Parses "id:value,id:value" into a List of IdAndIntValue; for example "1:10,2:20" gives
        /// [(1,10),(2,20)]. _Val must not be null, because GetType is called on it.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            List<IdAndIntValue> aResult = new List<IdAndIntValue>();
            if (_Val.GetType() != typeof(string))
                return;
            // Because RemoveEmptyEntries is used, stray or doubled commas are ignored, and an
            // empty string gives an empty list instead of null.
            string[] aIdValues = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string strIdValue in aIdValues) {
                string[] astrData = strIdValue.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // If any entry lacks a ':' part, the method returns with _Obj still null and the
                // pairs parsed so far are dropped; for example "1:10,2" gives null.
                if (astrData == null || astrData.Length < 2)
                    return;
                IdAndIntValue aData = new IdAndIntValue();
                // TryParse writes 0 on failure, so a non-numeric id or value becomes 0 instead of
                // throwing.
                int.TryParse(astrData[0], out aData.nID);
                int.TryParse(astrData[1], out aData.nValue);
                aResult.Add(aData);
            }
            _Obj = aResult;
        }
    }
    /// <summary>
    /// Parses "id:text,id:text" into an array of IdAndStringValue. The text is the part after the
    /// first ':', and any further ':' parts are dropped; for example "3:a:b" gives (3,"a").
    /// </summary>
    class ConvertIdAndStringValue : ADataAttribute.AConvertProperty {
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            var aResult = new List<IdAndStringValue>();
            if (_Val.GetType() != typeof(string))
                return;
            string[] astrIdValues = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string strIdValue in astrIdValues) {
                string[] astrData = strIdValue.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (astrData == null || astrData.Length < 2)
                    return;
                IdAndStringValue aData = new IdAndStringValue();
                int.TryParse(astrData[0], out aData.nID);
                aData.strValue = astrData[1];
                aResult.Add(aData);
            }
            // Unlike ConvertIdAndIntValue, the result is an array rather than a List, so a field
            // filled by this converter must be an array type.
            _Obj = aResult.ToArray();
        }
    }

    /// <summary>
    /// Key:32;32;32,Key:32;32
    /// 把Key对应的Value按;分割转换为int数组
    /// </summary>
    class ConvertDicIntAndIntArray : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Parses "key:a;b;c,key:d" into a Dictionary from int to int[]; for example "1:2;3,4:5"
        /// gives {1:[2,3], 4:[5]}. A malformed entry returns null and discards everything parsed so
        /// far.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            Dictionary<int, int[]> resultData = new Dictionary<int, int[]>();
            if (_Val.GetType() != typeof(string)) {
                return;
            }
            var keyIdArr = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (var keyId in keyIdArr) {
                var keyArr = keyId.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (keyArr == null || keyArr.Length < 2) {
                    return;
                }
                // int.Parse throws FormatException on a non-numeric key or element, so bad cells
                // fail loudly here rather than becoming 0.
                int key = int.Parse(keyArr[0]);
                string[] arrData = keyArr[1].Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (arrData != null) {
                    var idValueArr = new int[arrData.Length];
                    for (int i = 0; i < arrData.Length; i++) {
                        idValueArr[i] = int.Parse(arrData[i]);
                    }
                    // Dictionary.Add throws ArgumentException when a key repeats, so each key may
                    // appear only once in the cell.
                    resultData.Add(key, idValueArr);
                }

            }
            _Obj = resultData;
        }
    }

    /// <summary>
    /// Parses "key:id;value,key:id;value" into a Dictionary from int to a List of IdAndIntValue.
    /// Each comma entry adds one pair, and entries that share a key are collected in order; for
    /// example "1:10;5,1:11;6" gives {1:[(10,5),(11,6)]}.
    /// </summary>
    class ConvertDicIntAndIntListValue : ADataAttribute.AConvertProperty {
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            Dictionary<int, List<IdAndIntValue>> aResultData = new Dictionary<int, List<IdAndIntValue>>();
            if (_Val.GetType() != typeof(string)) {
                return;
            }
            string[] strKeyId = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string strKeyValue in strKeyId) {
                string[] strKey = strKeyValue.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strKey == null || strKey.Length < 2) {
                    return;
                }
                // int.Parse throws on a non-numeric key, while the id and value below use TryParse
                // and fall back to 0.
                int key = int.Parse(strKey[0]);
                string[] strIdValue = strKey[1].Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // A missing ';' value part returns null for the whole cell. Parts after the second
                // ';' are ignored.
                if (strIdValue == null || strIdValue.Length < 2) {
                    return;
                }
                IdAndIntValue idv = new IdAndIntValue();
                int.TryParse(strIdValue[0], out idv.nID);
                int.TryParse(strIdValue[1], out idv.nValue);
                if (aResultData.ContainsKey(key)) {
                    aResultData[key].Add(idv);
                }
                else {
                    List<IdAndIntValue> tmp = new List<IdAndIntValue>();
                    tmp.Add(idv);
                    aResultData.Add(key, tmp);
                }
            }
            _Obj = aResultData;
        }
    }

    /// <summary>
    /// 比如 nId:nValue,nId:nValue;nId:nValue1,nId:nValue2 第0组就为 key:0
    /// key:1 包含第1组，里面的所有属性会自动与key:0的属性合并
    /// </summary>
    class ConvertDicIntAndIntListValueProp : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Builds cumulative groups: the ';'-separated groups are numbered 0, 1, 2…, and key i
        /// holds the sum of groups 0 through i. For example "1:10,2:5;1:3" gives {0:[(1,10),(2,5)],
        /// 1:[(1,13),(2,5)]}. A malformed pair anywhere returns null.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            Dictionary<int, List<IdAndIntValue>> aResultData
                = new Dictionary<int, List<IdAndIntValue>>();
            if (_Val.GetType() != typeof(string)) {
                return;
            }
            string[] strKeyValueArr = ((string)_Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < strKeyValueArr.Length; i++) {
                // Re-parses every earlier group for each key. The work grows with the square of
                // the group count, and each key gets its own IdAndIntValue instances.
                for (int j = 0; j <= i; j++) {
                    string[] strKeyArr = strKeyValueArr[j].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (strKeyArr == null) {
                        return;
                    }
                    // The key is the index of the outer group, not a number read from the text, so
                    // the groups are numbered by their position.
                    int key = i;
                    for (int k = 0; k < strKeyArr.Length; k++) {
                        string[] strIdValue = strKeyArr[k].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (strIdValue == null || strIdValue.Length < 2) {
                            return;
                        }
                        // A new instance is created for every pair parsed, so the += below only
                        // changes key i's list and never alters the entries already stored under
                        // earlier keys.
                        IdAndIntValue idv = new IdAndIntValue();
                        int.TryParse(strIdValue[0], out idv.nID);
                        int.TryParse(strIdValue[1], out idv.nValue);
                        if (aResultData.ContainsKey(key)) {
                            bool same = false;
                            for (int f = 0; f < aResultData[key].Count; f++) {
                                // Matching is by nID alone: a repeated id adds its value to the
                                // existing entry instead of appending, even when both come from
                                // the same group.
                                if (aResultData[key][f].nID == idv.nID) {
                                    aResultData[key][f].nValue += idv.nValue;
                                    same = true;
                                    break;
                                }
                            }
                            if (!same) {
                                aResultData[key].Add(idv);
                            }
                        }
                        else {
                            List<IdAndIntValue> tmp = new List<IdAndIntValue>();
                            tmp.Add(idv);
                            aResultData.Add(key, tmp);
                        }
                    }
                }
            }
            _Obj = aResultData;
        }
    }

    /// <summary>
    /// 比如 0;nId:nValue,nId:nValue|1;nId:nValue
    /// 按|分组，每组为 key;nId:nValue,nId:nValue
    /// </summary>
    class ConvertDicIntAndIntListValuePropList : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Parses "key;id:value,id:value|key;id:value" into a Dictionary from int to a List of
        /// IdAndIntValue; for example "0;1:10,2:5|1;3:7" gives {0:[(1,10),(2,5)], 1:[(3,7)]}. A
        /// malformed group or pair returns null for the whole cell.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            Dictionary<int, List<IdAndIntValue>> aResultData
                = new Dictionary<int, List<IdAndIntValue>>();
            if (_Val.GetType() != typeof(string)) {
                return;
            }
            string[] strKeyValueArr = ((string)_Val).Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (var strKeyValue in strKeyValueArr) {
                string[] strKey = strKeyValue.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strKey == null || strKey.Length < 2) {
                    return;
                }
                // The key is written explicitly in each '|' group and parsed with int.Parse, which
                // throws on bad text. Only the first ';' part after the key is read.
                int key = int.Parse(strKey[0]);
                string[] strIdValue = strKey[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strIdValue == null) {
                    return;
                }
                for (int i = 0; i < strIdValue.Length; i++) {
                    string[] strArr = strIdValue[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (strArr == null || strArr.Length < 2) {
                        return;
                    }
                    IdAndIntValue idv = new IdAndIntValue();
                    int.TryParse(strArr[0], out idv.nID);
                    int.TryParse(strArr[1], out idv.nValue);
                    // Repeated keys append to the same list, so "0;1:1|0;2:2" gives
                    // {0:[(1,1),(2,2)]}.
                    if (aResultData.ContainsKey(key)) {
                        aResultData[key].Add(idv);
                    }
                    else {
                        List<IdAndIntValue> tmp = new List<IdAndIntValue>();
                        tmp.Add(idv);
                        aResultData.Add(key, tmp);
                    }
                }
            }
            _Obj = aResultData;
        }
    }

    /// <summary>
    /// Same parsing and failure rules as ConvertIdAndIntValue, but entries are separated by ';'
    /// instead of ','; for example "1:10;2:20" gives [(1,10),(2,20)].
    /// </summary>
    public class ConvertPropIdAndIntValue : ADataAttribute.AConvertProperty {
        private static ConvertPropIdAndIntValue _instance;
        public static ConvertPropIdAndIntValue Instance {
            get {
                if (_instance == null)
                    _instance = new ConvertPropIdAndIntValue();
                return _instance;
            }
        }

        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            var aResult = new List<IdAndIntValue>();
            if (_Val.GetType() != typeof(string))
                return;
            string[] astrIdValues = ((string)_Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string strIdValue in astrIdValues) {
                string[] astrData = strIdValue.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (astrData == null || astrData.Length < 2)
                    return;
                IdAndIntValue aData = new IdAndIntValue();
                int.TryParse(astrData[0], out aData.nID);
                int.TryParse(astrData[1], out aData.nValue);
                aResult.Add(aData);
            }
            _Obj = aResult;
        }
    }

    /// <summary>
    /// Parses "index;id:value,index;id:value" into a Dictionary from the index to one
    /// IdAndIntValue; for example "0;5:100,1;6:200" gives {0:(5,100), 1:(6,200)}.
    /// </summary>
    class ConvertDicIntAndIntValue : ADataAttribute.AConvertProperty {
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            Dictionary<int, IdAndIntValue> aResult = new Dictionary<int, IdAndIntValue>();
            if (_Val.GetType() != typeof(string))
                return;
            string[] aIdValues = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string strIdValue in aIdValues) {
                string[] astrData = strIdValue.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (astrData == null || astrData.Length < 2)
                    return;
                int nIdx = int.Parse(astrData[0]);
                // The pair is not length-checked, so an entry such as "0;5" with no ':' throws
                // IndexOutOfRangeException at strValue[1]. Non-numeric parts throw FormatException
                // from int.Parse.
                string[] strValue = astrData[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                IdAndIntValue aData = new IdAndIntValue();
                aData.nID = int.Parse(strValue[0]);
                aData.nValue = int.Parse(strValue[1]);
                // A repeated index throws ArgumentException from Dictionary.Add.
                aResult.Add(nIdx, aData);
            }
            _Obj = aResult;
        }
    }

    /// <summary>
    /// Parses "key:value,key:value" into a Dictionary from int to int; for example "1:5,2:8" gives
    /// {1:5, 2:8}.
    /// </summary>
    class ConvertIntIntDic : ADataAttribute.AConvertProperty {
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            Dictionary<int, int> aResult = new Dictionary<int, int>();
            if (_Val.GetType() != typeof(string))
                return;
            string[] aIdValues = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string strIdValue in aIdValues) {
                string[] astrData = strIdValue.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (astrData == null || astrData.Length < 2)
                    return;
                int nIdx = 0;

                int nValue = 0;
                // Non-numeric text becomes 0 through TryParse, so two bad keys both map to 0 and
                // the second Add throws on the duplicate.
                int.TryParse(astrData[0], out nIdx);
                int.TryParse(astrData[1], out nValue);
                aResult.Add(nIdx, nValue);
            }
            _Obj = aResult;
        }
    }
    /// <summary>
    /// Parses "key:text,key:text" into a Dictionary from int to string; the text ends at the next
    /// ':', and a repeated key throws from Dictionary.Add.
    /// </summary>
    class ConvertIntStringDic : ADataAttribute.AConvertProperty {
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            Dictionary<int, string> aResult = new Dictionary<int, string>();
            if (_Val.GetType() != typeof(string))
                return;
            string[] aIdValues = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string strIdValue in aIdValues) {
                string[] astrData = strIdValue.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (astrData == null || astrData.Length < 2)
                    return;
                int nIdx = 0;
                int.TryParse(astrData[0], out nIdx);
                string strValue = astrData[1];
                aResult.Add(nIdx, strValue);
            }
            _Obj = aResult;
        }
    }
    
    /// <summary>
    /// 转换一个ID和Value的列表列表
    /// </summary>
    public class ConvertListListIdAndValue : ADataAttribute.AConvertProperty {
        /// <summary>
        /// The outer separator between groups, the separator between pairs in a group, and the
        /// separator between id and value, in that order.
        /// </summary>
        private char split1;
        private char split2;
        private char split3;
        /// <summary>
        /// The defaults read "id:value;id:value,id:value"; other separators let the same logic read
        /// differently delimited cells.
        /// </summary>
        public ConvertListListIdAndValue(char split1 = ',', char split2 = ';', char split3 = ':') {
            this.split1 = split1;
            this.split2 = split2;
            this.split3 = split3;
        }
        /// <summary>
        /// Parses groups of pairs into a List of Lists; with the defaults, "1:10;2:20,3:30" gives
        /// [[(1,10),(2,20)],[(3,30)]]. Unlike the converters above, a malformed pair is skipped
        /// instead of aborting the whole cell.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            List<List<IdAndIntValue>> result = new List<List<IdAndIntValue>>();
            _Obj = null;
            if (!(_Val is string)) {
                return;
            }
            string[] groups = (_Val as string).Split(new char[] { split1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < groups.Length; i++) {
                if (groups[i] == null) {
                    continue;
                }
                List<IdAndIntValue> tmpList = new List<IdAndIntValue>();
                string[] items = groups[i].Split(new char[] { split2 }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in items) {
                    string[] data = item.Split(new char[] { split3 }, StringSplitOptions.RemoveEmptyEntries);
                    // A pair with no id/value separator is dropped, and the rest of the group is
                    // still read.
                    if (data.Length < 2) {
                        continue;
                    }
                    IdAndIntValue idAndIntValue = new IdAndIntValue();
                    idAndIntValue.nID = TryParseDataString.ToInt(data[0]);
                    idAndIntValue.nValue = TryParseDataString.ToInt(data[1]);
                    tmpList.Add(idAndIntValue);
                    
                }
                // A group in which every pair was dropped is left out, so the outer list can be
                // shorter than the number of groups in the text.
                if (tmpList.Count > 0)
                    result.Add(tmpList);
            }
            // When nothing valid was parsed, the result stays null instead of an empty list.
            if (result.Count > 0)
                _Obj = result;
        }
    }
    
    class ConvertIdAndIntValueGroup : ADataAttribute.AConvertProperty {
        /// <summary>
        /// One private instance is used to parse every group, and it is never shared with other
        /// code.
        /// </summary>
        private ConvertIdAndIntValue aConvert = new ConvertIdAndIntValue();
        /// <summary>
        /// Parses "id:value,id:value;id:value" by splitting on ';' and handing each group to
        /// ConvertIdAndIntValue.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;

            List<List<IdAndIntValue>> result = new List<List<IdAndIntValue>>();
            if (_Val.GetType() != typeof(string))
                return;
            string[] astrGroups = ((string)_Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < astrGroups.Length; i++) {
                object aData = null;
                aConvert.To(astrGroups[i], out aData);
                // A group rejected by ConvertIdAndIntValue arrives as null and is still added, so
                // the list keeps one slot per group and may hold null entries.
                result.Add(aData as List<IdAndIntValue>);
            }
            _Obj = result;
        }
    }

    class ConvertTxtData : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Reads the cell as an integer id and looks it up in TxtData.Dict. An id missing from the
        /// dictionary gives null, and non-numeric text throws from int.Parse.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            if (_Val.GetType() != typeof(string))
                return;

            int nVal = int.Parse(_Val as string);
            TxtData txtData = null;

            TxtData.Dict.TryGetValue(nVal, out txtData);
            _Obj = txtData;
        }
    }

    class ConvertTxtDataArry : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Static and shared by every instance of this converter; it is used to resolve each
        /// ';'-separated id.
        /// </summary>
        public static ConvertTxtData aConvert = new ConvertTxtData();
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            List<TxtData> aList = new List<TxtData>();
            if (_Val.GetType() != typeof(string))
                return;

            string[] strIdArry = ((string)_Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < strIdArry.Length; i++) {
                object data = null;
                aConvert.To(strIdArry[i], out data);
                // Ids not found in TxtData.Dict are dropped, so the array can be shorter than the
                // id list and never holds null.
                if (data != null) {
                    aList.Add(data as TxtData);
                }
            }

            // The result is a TxtData array, or null when no id resolved.
            if (aList.Count > 0) {
                _Obj = aList.ToArray();
            }

        }
    }

    class ConvertSourceData : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Same as ConvertTxtData, but the id is looked up in SourceData.Dict.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            if (_Val.GetType() != typeof(string))
                return;

            int nVal = int.Parse(_Val as string);
            SourceData sourceData = null;

            SourceData.Dict.TryGetValue(nVal, out sourceData);
            _Obj = sourceData;
        }
    }

    class ConvertBoolData : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Reads the cell as an integer: 1 gives true and any other integer gives false.
        /// Non-numeric text throws from int.Parse.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            if (_Val.GetType() != typeof(string))
                return;

            int nVal = int.Parse(_Val as string);
            bool result = false;

            result = nVal == 1;
            _Obj = result;
        }
    }

    class ConvertSourceDataArry : ADataAttribute.AConvertProperty {
        public static ConvertSourceData aConvert = new ConvertSourceData();
        /// <summary>
        /// Resolves ','-separated ids through ConvertSourceData into a SourceData array; note the
        /// separator is ',', where ConvertTxtDataArry uses ';'.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            List<SourceData> aList = new List<SourceData>();
            if (_Val.GetType() != typeof(string))
                return;

            string[] strIdArry = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < strIdArry.Length; i++) {
                object data = null;
                aConvert.To(strIdArry[i], out data);
                // Unlike ConvertTxtDataArry, unresolved ids are kept as null entries, so each
                // position in the array matches the position of its id in the text.
                aList.Add(data as SourceData);
            }

            if (aList.Count > 0) {
                _Obj = aList.ToArray();
            }

        }
    }




    public class ConvertIntArry : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Flattens numbers separated by ',' or ':' into one int array; for example "1:2,3" gives
        /// [1,2,3]. An empty string gives an empty array rather than null.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            List<int> aResult = new List<int>();
            if (_Val.GetType() != typeof(string))
                return;
            string[] astrData = ((string)_Val).Split(",:".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string strIdValue in astrData) {
                // Parsing as long accepts values above int.MaxValue. In an unchecked context the
                // cast keeps only the low 32 bits, so "4294967297" becomes 1. Non-numeric text
                // throws.
                int result = (int)long.Parse(strIdValue);
                aResult.Add(result);
            }
            _Obj = aResult.ToArray();
        }
    }

    class ConvertIntArrayArray : ADataAttribute.AConvertProperty {
        /// <summary>
        /// 一级分割字符
        /// </summary>
        private char split1;
        /// <summary>
        /// 二级分割字符
        /// </summary> 
        private char split2;
        /// <summary>
        /// split1 separates the inner arrays and split2 separates the numbers inside each array.
        /// </summary>
        public ConvertIntArrayArray(char split1, char split2) {
            this.split1 = split1;
            this.split2 = split2;
        }
        /// <summary>
        /// Takes the two separators from the first two elements of splits, so the array must hold
        /// at least two characters.
        /// </summary>
        public ConvertIntArrayArray(char[] splits) : this(splits[0], splits[1]) {
        }

        /// <summary>
        /// Parses a cell into an int[][]; for example, with ';' then ',', "1,2;3" gives
        /// [[1,2],[3]]. The result is null when the text holds no groups.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;

            List<int[]> result = new List<int[]>();
            if (_Val.GetType() != typeof(string))
                return;
            string[] arrGroups = ((string)_Val).Split(new char[] { split1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arrGroups.Length; i++)  {
                List<int> tmp = new List<int>();
                string[] items = arrGroups[i].Split(new char[] { split2 }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < items.Length; j++) {
                    int k = 0;
                    // A bad number is logged together with the whole cell text, and 0 (the value
                    // TryParse writes on failure) is stored in its place, so the array keeps its
                    // length.
                    if (!int.TryParse(items[j], out k)) {
                        BLog.E("配错表了" + _Val);
                    }
                    tmp.Add(k);
                }
                result.Add(tmp.ToArray());
            }
            if (result.Count > 0) {
                _Obj = result.ToArray();
            }
        }
    }

    class ConvertFloatArry : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Parses ',' separated floats with invariant-culture float.Parse rules. An empty
        /// result is null.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            List<float> aResult = new List<float>();
            if (_Val.GetType() != typeof(string))
                return;
            string[] astrData = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string strIdValue in astrData) {
                // A bad entry throws FormatException from float.Parse and aborts the whole
                // conversion, unlike the TryParse-based converters.
                float result = float.Parse(strIdValue, CultureInfo.InvariantCulture);
                aResult.Add(result);
            }
            if (aResult.Count > 0)
                _Obj = aResult.ToArray();
        }
    }

    class ConvertFloatArr : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Same as ConvertFloatArry except that entries are separated by ';'; for example "0.5;2"
        /// gives [0.5, 2].
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            List<float> aResult = new List<float>();
            if (_Val.GetType() != typeof(string))
                return;
            string[] astrData = ((string)_Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string strIdValue in astrData) {
                float result = float.Parse(strIdValue, CultureInfo.InvariantCulture);
                aResult.Add(result);
            }
            if (aResult.Count > 0)
                _Obj = aResult.ToArray();
        }
    }

    public class ConvertStringArr : ADataAttribute.AConvertProperty {
        private char split;
        /// <summary>
        /// The separator defaults to ';'. Segments are returned as raw substrings without trimming.
        /// </summary>
        public ConvertStringArr(char split = ';') {
            this.split = split;
        }
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            List<string> aResult = new List<string>();
            if (_Val.GetType() != typeof(string))
                return;
            string[] astrData = ((string)_Val).Split(new char[] { split }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string strIdValue in astrData) {
                aResult.Add(strIdValue);
            }
            // The result is null instead of an empty array when the text is empty or holds only
            // separators.
            if (aResult.Count > 0) {
                _Obj = aResult.ToArray();
            }
        }
    }

    public class ConvertInfoModelProperty : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Parses "id,itemId:count;id,itemId:count" into an ItemNeedList array, with each ';' entry
        /// giving one element whose nId is the first part and whose aItem is read from the second.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            if (!(_Val is string)) {
                return;
            }
            string[] arrStr = (_Val as string).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            List<ItemNeedList> list = new List<ItemNeedList>();
            for (int i = 0; i < arrStr.Length; i++) {
                if (arrStr[i] == null) {
                    continue;
                }
                ItemNeedList item = new ItemNeedList();
                string[] itemStr = arrStr[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Entries without a ',' second part are skipped entirely.
                if (itemStr.Length >= 2) {
                    item.nId = TryParseDataString.ToInt(itemStr[0]);
                    item.aItem = new ItemNeed();
                    string[] needStr = itemStr[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // If the need part lacks ':', the element is still added with a new ItemNeed
                    // whose fields keep their default values.
                    if (needStr.Length >= 2) {
                        item.aItem.nItemDataID = TryParseDataString.ToInt(needStr[0]);
                        item.aItem.nNumber = TryParseDataString.ToInt(needStr[1]);
                    }
                    list.Add(item);
                }
            }
            if (list.Count > 0) {
                _Obj = list.ToArray();
            }
        }
    }
    
    /// <summary>
    /// Describes a UI target: a window type taken from an integer cast to E_UIForType, plus two
    /// integer parameters.
    /// </summary>
    public class GotoUI {
        public E_UIForType eType;
        public int nPara1;
        public int nPara2;
    }
    public class ConvertGotoUIProperty : ADataAttribute.AConvertProperty {

        /// <summary>
        /// A shared instance created when the class is first used.
        /// </summary>
        public static ConvertGotoUIProperty Instance = new ConvertGotoUIProperty();
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            if (_Val.GetType() != typeof(string))
                return;
            // Every comma is deleted before splitting, so "1,2#3:4" is read as "12#3:4". The rest
            // is split on '#': the type first, then "para1:para2".
            string[] t = ((string)_Val).Replace(",", "").Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (t != null) {
                GotoUI go = new GotoUI();
                // Missing parts leave their fields at default values. For example "3#10" gives
                // eType 3, nPara1 10, nPara2 0, and an empty string still returns a GotoUI with
                // every field at its default.
                if (t.Length >= 1) {
                    go.eType = (E_UIForType)TryParseDataString.ToInt(t[0]);
                }
                if (t.Length >= 2) {
                    string[] item = t[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (item.Length >= 1) {
                        go.nPara1 = TryParseDataString.ToInt(item[0]);
                    }
                    if (item.Length >= 2) {
                        go.nPara2 = TryParseDataString.ToInt(item[1]);
                    }
                }
                _Obj = go;
            }
        }
    }


    public class UpLevelButtonInfo {
        /// <summary>
        /// Looks the text up in TxtData.Dict on every read; it is not cached, and it returns null
        /// when nBtnTxtID is not in the dictionary.
        /// </summary>
        public TxtData aBtnTxt {
            get {
                TxtData t = null;
                TxtData.Dict.TryGetValue(nBtnTxtID, out t);
                return t;
            }
        }
        public int nBtnTxtID;
        public E_UIForType eToUiType;
        public int nPara1;
        public int nPara2;
        public bool bRecommend;
    }

    public class FunctionBtnInfo {
        public int nBtnBackgroundSourceID;
        public int nBtnTxtID;
        public E_UIForType eToUiType;
        public int nPara1;
        public int nPara2;
    }
    public class ConverUpLevelButton : ADataAttribute.AConvertProperty {

        /// <summary>
        /// Parses "txtId#uiType#para1:para2" with an optional fourth "#flag" part into an
        /// UpLevelButtonInfo; for example "12#3#1:2#1" gives nBtnTxtID 12, eToUiType 3, nPara1 1,
        /// nPara2 2 and bRecommend true.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            UpLevelButtonInfo item = new UpLevelButtonInfo();
            if (_Val.GetType() != typeof(string))
                return;
            string[] initItem = ((string)_Val).Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Fewer than three '#' parts gives null, so the text id, UI type and parameter pair
            // are all required.
            if (initItem == null || initItem.Length < 3) {
                return;   
            }
            int _idVal = 0;
            // A non-numeric text id or UI type leaves that field at 0 instead of rejecting the
            // button.
            if (int.TryParse(initItem[0], out _idVal)) {
                item.nBtnTxtID = _idVal;
            }
            int _uiType = 0;
            if (int.TryParse(initItem[1], out _uiType)) {
                item.eToUiType = (E_UIForType)_uiType;
            }
            string[] strParam = initItem[2].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // The parameter part must hold two ':'-separated values, or the whole button is
            // rejected as null.
            if (strParam == null || strParam.Length < 2) {
                return;
            }
            int.TryParse(strParam[0], out item.nPara1);
            int.TryParse(strParam[1], out item.nPara2);

            // 判断是否有第四个参数 确定是否需要做红点
            if (initItem.Length >= 4) {
                int b = 0;
                int.TryParse(initItem[3], out b);
                item.bRecommend = (b == 1);
            }

            _Obj = item;
        }
    }
    
    public class ConverUpLevelButtonArray : ADataAttribute.AConvertProperty {
        private ConverUpLevelButton aConvert = new ConverUpLevelButton();
        /// <summary>
        /// Parses ','-separated button descriptions with ConverUpLevelButton into an
        /// UpLevelButtonInfo array. A single button uses only '#' and ':', so splitting on ',' does
        /// not cut a button apart.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            if (!(_Val is string)) {
                return;
            }
            string strVal = _Val as string;
            if (strVal != null && !string.IsNullOrEmpty(strVal)) {
                string[] strItem = strVal.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strItem != null) {
                    List<UpLevelButtonInfo> itemList = new List<UpLevelButtonInfo>();
                    for (int i = 0; i < strItem.Length; i++) {
                        object tmpObj = null;
                        aConvert.To(strItem[i], out tmpObj);
                        // Buttons that ConverUpLevelButton rejects are dropped, and the result is
                        // null when none remain.
                        if (tmpObj != null && tmpObj is UpLevelButtonInfo) {
                            itemList.Add(tmpObj as UpLevelButtonInfo);
                        }
                    }
                    if (itemList.Count > 0) {
                        _Obj = itemList.ToArray();
                    }
                }
            }
        }
    }

    public class Convert2CurLanguageStr : ADataAttribute.AConvertProperty {

        /// <summary>
        /// Chooses one translation from an '&amp;'-separated string using the current language. An
        /// empty string gives null.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            if (!(_Val is string)) {
                return;
            }
            string strVal = _Val as string;
            if (strVal != null && !string.IsNullOrEmpty(strVal)) {
                string[] strItem = strVal.Split("&".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Only text with at least four segments is treated as a set of translations, so
                // "a&b" is returned whole.
                if (strItem.Length >= 4) {
                    // The segment index is CurLanguage minus one. CurLanguage must lie between 1
                    // and the segment count, or the indexer throws IndexOutOfRangeException.
                    _Obj = strItem[(int)RENLABEX.Game.CGameMaster.Instance.CurLanguage - 1];
                }
                else {
                    _Obj = strVal;
                }
            }
        }
    }

    public static class StringByCurLanguage{
        /// <summary>
        /// Same selection rule as Convert2CurLanguageStr, for callers that hold a string instead of
        /// going through a converter. Null or empty input gives "" instead of null.
        /// </summary>
        public static string GetCurLanguageStr(string _Val) {
            string result = "";
            if (_Val == null) {
                return "";
            }
            string val = _Val as string;
            if (val != null && !string.IsNullOrEmpty(val)) {
                string[] strItem = val.Split("&".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strItem.Length >= 4) {
                    result = strItem[(int)RENLABEX.Game.CGameMaster.Instance.CurLanguage - 1];
                }
                else {
                    result = val;
                }
            }
            return result;
        }
    }

    public class ConverFunctionButton : ADataAttribute.AConvertProperty {
        /// <summary>
        /// Parses "backgroundSourceId#txtId#uiType#para1:para2" into a FunctionBtnInfo; for example
        /// "5#12#3#1:2" fills the fields in that order.
        /// </summary>
        public override void To(object _Val, out object _Obj) {
            _Obj = null;
            FunctionBtnInfo item = new FunctionBtnInfo();
            if (_Val.GetType() != typeof(string))
                return;
            string[] initItem = ((string)_Val).Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // All four '#' parts are required, so fewer than four gives null. A non-numeric id or
            // type stays 0.
            if (initItem == null || initItem.Length < 4) {
                return;
            }
            int idVal = 0;
            if (int.TryParse(initItem[0], out idVal)) {
                item.nBtnBackgroundSourceID = idVal;
            }
            int idtxtVal = 0;
            if (int.TryParse(initItem[1], out idtxtVal)) {
                item.nBtnTxtID = idtxtVal;
            }
            int _uiType = 0;
            if (int.TryParse(initItem[2], out _uiType)) {
                item.eToUiType = (E_UIForType)_uiType;
            }
            // A parameter part without two ':'-separated values rejects the whole button.
            string[] strParam = initItem[3].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (strParam == null || strParam.Length < 2) {
                return;
            }
            int.TryParse(strParam[0], out item.nPara1);
            int.TryParse(strParam[1], out item.nPara2);

            _Obj = item;
        }
    }

    public class StateEnterData {
        public string strState;
        public float fEnterTime;
        public string strScript;
    }


}
