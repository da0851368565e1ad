/*
 * Scans the map folder under streaming assets and splits map files into separate part files keyed
 * by a numeric id. Each scan lists the folder, keeps files with one extension, takes the id from
 * the file name through GetMapId and skips ids of 0 or below. Split and SplitSafe build one
 * SplitElement per .data file and keep it in eles. GetAllSafe and GetAllValidMap load safe areas
 * and combined maps. ExploreVilaidToFile and DelUnUse follow the block, safe and street ids in
 * each .desc file to report missing parts or to delete files no map links to, writing a log file
 * named after a fresh GUID.
 */
namespace RENLABEX.Map
{
    using System.Collections.Generic;
    using UnityEngine;
    using System.IO;
    using System.Text;

    /// <summary>
    /// 分离者，将现存的存档拆分成独立的块状文件，便于索引
    /// </summary>
    public partial class Spliter
    {

        /// <summary>
        /// Folder used by every scan except DelUnUse, which rebuilds the same path itself; part
        /// files are addressed as _path + "/" + id + extension.
        /// </summary>
        private string _path;

        public string WorkPath { get { return _path; } }

        /// <summary>
        /// 成员元素
        /// </summary>
        public List<SplitElement> eles = new List<SplitElement>();

        public Spliter()
        {
            _path = Application.streamingAssetsPath + "/" + "Data/Map";
        }


        /// <summary>
        /// Walks back from the end to the last '/' or '\' and parses the file name without its
        /// extension. For "…/Data/Map/105.desc" with extLength 5, the name after the separator is 8
        /// characters, so the substring length is 8 - 5 = 3, giving "105". If that text does not
        /// parse, the loop goes on to earlier separators, whose longer substrings hold path text.
        /// </summary>
        private int GetMapId(string path, int extLength)
        {
            for (int i = path.Length - 1; i >= 0; i--)
            {
                if (path[i] == '\\' || path[i] == '/')
                {
                    // The length is path.Length - i - 1 (characters after the separator) minus the
                    // extension length, so the extension's dot is dropped with it.
                    string sId = path.Substring(i + 1, path.Length - i - extLength - 1);
                    int id = 0;
                    if (int.TryParse(sId, out id))
                    {
                        return id;
                    }
                }
            }
            // 0 means no id; every caller accepts only ids above 0, so files such as "abc.desc"
            // are ignored.
            return 0;
        }

        /// <summary>
        /// 进行拆分处理
        /// </summary>
        public void Split()
        {
            // Only builds elements in memory: InitRawData fills each element's Combine and no file
            // is written here.
            string[] files = Directory.GetFiles(_path);
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].EndsWith(".data"))
                {
                    int id = GetMapId(files[i], ".data".Length);
                    if (id > 0)
                    {
                        //New一个拆分业务
                        SplitElement ele = new SplitElement(this, id);
                        // eles is appended to and never cleared, so calling Split or SplitSafe
                        // again adds a second element for the same map.
                        eles.Add(ele);
                        ele.InitRawData();
                    }
                }
            }
        }


        /// <summary>
        /// 查询并导出不同数据版本
        /// </summary>
        public void SplitSafe()
        {
            // Unlike Split, each element writes its safe-area files at once through SaveSafe.
            string[] files = Directory.GetFiles(_path);
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].EndsWith(".data"))
                {
                    int id = GetMapId(files[i], ".data".Length);
                    if (id > 0)
                    {
                        //New一个拆分业务
                        SplitElement ele = new SplitElement(this, id);
                        eles.Add(ele);
                        // SaveSafe does nothing for a map whose .sadesc cannot be read, so only
                        // maps that already have safe metadata are rewritten.
                        ele.SaveSafe();
                    }
                }
            }
        }


        /// <summary>
        /// 返回所有可用安全区
        /// </summary>
        public List<MapDataSafe> GetAllSafe()
        {
            // Each .sadesc file with a positive id yields one MapDataSafe, loaded from its .sadata
            // and .sadesc by that id.
            List<MapDataSafe> ret = new List<MapDataSafe>();
            string[] files = Directory.GetFiles(_path);
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].EndsWith(".sadesc"))
                {
                    int id = GetMapId(files[i], ".sadesc".Length);
                    if (id > 0)
                    {
                        MapDataSafe item = new MapDataSafe();
                        item.id = id;
                        item.Load();
                        ret.Add(item);
                    }
                }
            }
            return ret;
        }


        /// <summary>
        /// 获取所有存在的地图
        /// </summary>
        public List<MapDataCombine> GetAllValidMap()
        {
            List<MapDataCombine> ret = new List<MapDataCombine>();
            string[] files = Directory.GetFiles(_path);
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].EndsWith(".desc"))
                {
                    int id = GetMapId(files[i], ".desc".Length);
                    if (id > 0)
                    {
                        MapDataCombine item = new MapDataCombine();
                        item.id = id;
                        // Load also loads the block, safe and street parts that the .desc links to
                        // with a positive id.
                        item.Load();
                        ret.Add(item);
                    }
                }
            }
            return ret;
        }


        /// <summary>
        /// 检查并输出所有可用地图及其子数据存在情况到文件
        /// </summary>
        public void ExploreVilaidToFile()
        {
            // Report is tab separated; each data row carries the map id, the three linked ids and
            // whether all checked files exist.
            StringBuilder logBuilder = new StringBuilder();
            logBuilder.Append("Map\tBlock\tSafe\tStreet\n");
            string[] files = Directory.GetFiles(_path);
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].EndsWith(".desc"))
                {
                    int id = GetMapId(files[i], ".desc".Length);
                    if (id > 0)
                    {
                        //读取外链数据
                        MapDataCombine.ExternalLink external = MapDataCombine.GetExternal(id);
                        // A .desc that does not parse to a JSON object produces no row.
                        if (external == null)
                        {
                            continue;
                        }

                        //检查文件完整性
                        string path = "";
                        bool exist = true;

                        //检验block_desc
                        path = _path + "/" + external.block_id + ".bdesc";
                        // &= keeps exist true only while every checked file is present; one
                        // missing file makes the row false.
                        exist &= System.IO.File.Exists(path);
                        path = _path + "/" + external.block_id + ".bdata";
                        exist &= System.IO.File.Exists(path);

                        //检验safe_desc
                        if (external.safe_id > 0)
                        {
                            path = _path + "/" + external.safe_id + ".sadesc";
                            exist &= System.IO.File.Exists(path);
                            path = _path + "/" + external.safe_id + ".sadata";
                            exist &= System.IO.File.Exists(path);
                        }

                        //检验street_desc
                        if (external.street_id > 0)
                        {
                            path = _path + "/" + external.street_id + ".sdesc";
                            exist &= System.IO.File.Exists(path);
                            path = _path + "/" + external.street_id + ".sdata";
                            exist &= System.IO.File.Exists(path);
                        }

                        //写入
                        if (external != null)
                        {
                            // Example row: map 3 linked to block 3, safe 0 and street 3 gives
                            // "3\t3\t0\t3\tTrue" when all four checked files exist.
                            logBuilder.Append(external.id + "\t" + external.block_id + "\t" + external.safe_id + "\t" + external.street_id + "\t" + exist.ToString() + "\n");
                        }
                    }
                }
            }


            // A new GUID per run gives each report its own file, so FileMode.OpenOrCreate always
            // creates a fresh one.
            string logPath = System.Guid.NewGuid().ToString();
            FileStream file = File.Open(_path + "/" + logPath + ".ellog", FileMode.OpenOrCreate);
            string contentLog = logBuilder.ToString();
            // Bytes are produced with the platform's default encoding, not explicitly UTF-8.
            byte[] utfContentLog = Encoding.Default.GetBytes(contentLog);
            file.Write(utfContentLog, 0, utfContentLog.Length);
            file.Close();
            Debug.LogError("输出日志文件：" + _path + "/" + logPath + ".ellog");
        }


        /// <summary>
        /// 删除所有不可用地图数据
        /// </summary>
        public void DelUnUse()
        {
            // Same folder that the constructor stores in _path.
            string[] files = Directory.GetFiles(UnityEngine.Application.streamingAssetsPath + "/" + "Data/Map");


            // Counts how many maps link each part id; the deletion pass below checks only whether
            // an id is present.
            Dictionary<int, int> _existBlock = new Dictionary<int, int>();
            Dictionary<int, int> _existSafe = new Dictionary<int, int>();
            Dictionary<int, int> _existStreet = new Dictionary<int, int>();
            List<string> mapFiles = new List<string>();
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].EndsWith(".desc"))
                {
                    int id = GetMapId(files[i], ".desc".Length);
                    if (id > 0)
                    {
                        MapDataCombine.ExternalLink external = MapDataCombine.GetExternal(id);
                        if (external != null)
                        {
                            if (external.block_id > 0)
                            {
                                if (_existBlock.ContainsKey(external.block_id))
                                    _existBlock[external.block_id] += 1;
                                else
                                    _existBlock[external.block_id] = 1;
                            }
                            if (external.safe_id > 0)
                            {
                                if (_existSafe.ContainsKey(external.safe_id))
                                    _existSafe[external.safe_id] += 1;
                                else
                                    _existSafe[external.safe_id] = 1;
                            }

                            if (external.street_id > 0)
                            {
                                if (_existStreet.ContainsKey(external.street_id))
                                    _existStreet[external.street_id] += 1;
                                else
                                    _existStreet[external.street_id] = 1;
                            }
                        }
                    }
                }
                else if (files[i] != ".svn" && !files[i].EndsWith(".meta") && !files[i].EndsWith("log"))
                {
                    // Every file that is not a .desc and does not end in .meta or "log" becomes a
                    // deletion candidate, so the .ellog and .dlog reports are kept.
                    mapFiles.Add(files[i]);
                }
            }

            List<string> useLess = new List<string>();
            // extKeys and dicts are parallel: entry j pairs an extension with the dictionary of
            // ids that may use it, so .bdesc and .bdata both check _existBlock.
            string[] extKeys = new string[] { ".bdesc", ".sadesc", ".sdesc", ".bdata", ".sadata", ".sdata" };
            Dictionary<int, int>[] dicts = new Dictionary<int, int>[] { _existBlock, _existSafe, _existStreet, _existBlock, _existSafe, _existStreet };
            for (int i = 0; i < mapFiles.Count; i++)
            {
                bool isExtend = false;
                for (int j = 0; j < extKeys.Length; j++)
                {
                    if (mapFiles[i].EndsWith(extKeys[j]))
                    {
                        // A file is kept only if its id is linked by some .desc; for example
                        // 7.sadata is deleted when no map has safe_id 7.
                        int id = GetMapId(mapFiles[i], extKeys[j].Length);
                        if (!dicts[j].ContainsKey(id))
                        {
                            useLess.Add(mapFiles[i]);
                        }
                        isExtend = true;
                    }
                }

                // Candidates with none of the six part extensions, .data and .json files included,
                // are deleted as well.
                if (!isExtend)
                {
                    useLess.Add(mapFiles[i]);
                }
            }


            // The list is logged before deletion, so the .dlog names every path that was passed to
            // File.Delete.
            StringBuilder logBuilder = new StringBuilder();
            for (int i = 0; i < useLess.Count; i++)
            {
                logBuilder.Append(useLess[i]+"\n");
            }

            for (int i = 0; i < useLess.Count; i++)
            {
                System.IO.File.Delete(useLess[i]);
            }


            string logPath =System.Guid.NewGuid().ToString();
            FileStream file = File.Open(_path + "/" + logPath + ".dlog", FileMode.OpenOrCreate);
            string contentLog = logBuilder.ToString();
            byte[] utfContentLog = Encoding.Default.GetBytes(contentLog);
            file.Write(utfContentLog, 0, utfContentLog.Length);
            file.Close();
            Debug.LogError("输出日志文件：" + _path + "/" + logPath + ".dlog");

        }


        /// <summary>
        /// Each value is the bit position of a flag in one byte of block data (Block bit 0, Safe
        /// bit 1). MapTools holds its own enum with the same values, and the bit helpers below take
        /// that one.
        /// </summary>
        public enum EAreaType
        {
            Block = 0,  //阻挡信息
            Safe = 1,   //安全区
            NotRecommendPass = 2,   //不推荐通过区域
            Area4 = 3,  //保留
            Area5 = 4,  //保留
            Area6 = 5,  //保留
            Area7 = 6,  //保留
            ShowAll = 7,    //展示全部
        }
    }
}
