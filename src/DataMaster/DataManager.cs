/*
 * Loads static data templates from Unity asset bundles, caches them by file name and serial
 * number, and fills objects from XML by reflection. The lazy singleton records Unity's persistent,
 * streaming-assets and data paths on first access. Each loader then picks a bundle path and opens
 * each bundle only once, caching it by full path. GetLocal reads the file name from a type's
 * TemplateAttribute and passes it to GetTemplateFromAssetsBundle, which parses the named text
 * asset as JSON. The XML route matches child element names to TemplatePropertyAttribute keys,
 * recurses into nested types and arrays, and reuses emptied node lists through a shared queue.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;

using fastJSON;

namespace DataMaster
{
    public class DataManager
    {
        /// <summary>
        /// Holds one opened asset bundle as the value stored in the bundle cache.
        /// </summary>
        private class DataNode
        {
            public AssetBundle ab = null;
        }

        private static DataManager m_Instance = null;
        public static DataManager Instance
        {
            get
            {
                // The static path fields are filled only here, so reading them before the first
                // Instance access gives their initial values.
                if (m_Instance == null)
                {
                    m_Instance = new DataManager();

                    m_strPersistentDataPath = Application.persistentDataPath;
                    m_strStreamingAssetsPath = Application.streamingAssetsPath;
                    // On Android, the loaders pass this path (Application.dataPath with "!assets"
                    // appended) to AssetBundle.LoadFromFile.
                    m_strDataPath = Application.dataPath + "!assets";
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Template cache: the outer key is the file name as passed in (not the full path) and the
        /// inner key is the serial number. Both the JSON and XML loaders write to it, and
        /// GetTemplateFromAssetsBundle checks it first.
        /// </summary>
        private Dictionary<string, Dictionary<int, System.Object>> m_mapTemplateSources = new Dictionary<string, Dictionary<int, System.Object>>();

        public static string m_strPersistentDataPath = "";
        public static string m_strStreamingAssetsPath = "";
        /// <summary>
        /// Subfolder placed between the base path and the file name. For example, on desktop
        /// "Item.bytes" resolves to persistentDataPath + "/Data/XmlData/Item.bytes" when that file
        /// exists.
        /// </summary>
        public static string m_strXmlDataPath = "/Data/XmlData/";
        public static string m_strDataPath = "";

        /// <summary>
        /// Opened bundles keyed by full path. Nothing in this class removes or unloads an entry, so
        /// a loaded bundle stays open.
        /// </summary>
        private Dictionary<string, DataNode> m_mapAssetBundle = new Dictionary<string, DataNode>();
        /// <summary>
        /// Pool of emptied lists, filled by the array-loading code and handed out again by
        /// GetNotUseNodeList.
        /// </summary>
        private Queue<List<XmlNode>> m_quNotUseNodeList = new Queue<List<XmlNode>>();
        /// <summary>
        /// Array.SetValue(object, int), looked up once and invoked by reflection to store each
        /// element into arrays made with Array.CreateInstance.
        /// </summary>
        private MethodInfo iArraySetValue = typeof(Array).GetMethod("SetValue", new System.Type[] { typeof(System.Object), typeof(int) });

        /// <summary>
        /// Per-field cache of the TemplatePropertyAttribute lookup, which also stores null for
        /// fields that have no attribute.
        /// </summary>
        private Dictionary<FieldInfo, TemplatePropertyAttribute> m_mapFieldAttr = new Dictionary<FieldInfo, TemplatePropertyAttribute>();


        /// <summary>
        /// Checks whether a bundle holds a text asset named after nID, opening and caching the
        /// bundle if needed. It returns false if the bundle can't be loaded, if nID is negative, or
        /// if no TextAsset has that name. objRoot is not read.
        /// </summary>
        public bool GetTemplateFromAssetBundle(
						string strFileName
						, int nID
						, object objRoot)
        {
            string strFilePath = "";
            // Android reads only from the packaged data path. Other platforms prefer a copy under
            // the persistent data path and fall back to streaming assets.
            if (Application.platform == RuntimePlatform.Android)
            {
                strFilePath = m_strDataPath + m_strXmlDataPath + strFileName;
            }
            else
            {
                if (System.IO.File.Exists(m_strPersistentDataPath + m_strXmlDataPath + strFileName))
                {
                    strFilePath = m_strPersistentDataPath + m_strXmlDataPath + strFileName;
                }
                else
                {
                    strFilePath = m_strStreamingAssetsPath + m_strXmlDataPath + strFileName;
                }
            }


            // The bundle is opened and cached before the nID check, so a call with a negative nID
            // still leaves the bundle open.
            if (!m_mapAssetBundle.ContainsKey(strFilePath))
            {
                AssetBundle ab = AssetBundle.LoadFromFile(strFilePath);
                if (ab == null)
                {
                    Debug.LogError("加载 " + strFilePath + " 失败");
                    return false;
                }

                DataNode node = new DataNode();
                node.ab = ab;
                
                ab.LoadAsset("colnames");
                ab.LoadAsset("coltypes");

                m_mapAssetBundle.Add(strFilePath, node);
            }
            if (nID < 0)
            {
                return false;
            }

            // The asset name is the decimal id, so nID 1003 looks up an asset named "1003". The
            // loaded asset is only tested and then dropped.
            if (m_mapAssetBundle[strFilePath].ab.LoadAsset(nID.ToString()) as TextAsset == null)
            {
                Debug.LogError("加载 " + strFileName + " nID: " + nID + " null");
                return false;
            }
            
			return true;
        }

        /// <summary>
        /// The untyped GetLocal returns null unless the object's exact type is T, so this cast only
        /// ever sees null or a T.
        /// </summary>
        public T GetLocal<T>(int nSN) where T : TemplateBase
        {
            return (T)this.GetLocal(typeof(T), nSN); 
        }


        /// <summary>
        /// Returns Environment.TickCount in milliseconds, kept non-negative: once the counter wraps
        /// to a negative value, int.MaxValue is added, so -1 becomes 2147483646.
        /// </summary>
        public static int TickCount()
        {
            int iTick = 0;

            iTick = System.Environment.TickCount;                                       // 毫秒数 
            if (iTick < 0)
            {
                iTick += int.MaxValue;
            }
            return iTick;
        }


        /// <summary>
        /// Builds the file name from the single TemplateAttribute on the type (inherited ones
        /// included) plus ".bytes", then loads serial nSN. It returns null when nothing loads or
        /// when the loaded object's type is not exactly templateType. This rejects an object of
        /// another type cached under the same file and serial.
        /// </summary>
        public TemplateBase GetLocal(System.Type templateType, int nSN)
        {
            string strFileName = "";
            TemplateAttribute[] TemplateInfo = templateType.GetCustomAttributes(typeof(TemplateAttribute), true) as TemplateAttribute[];
            if (TemplateInfo != null && TemplateInfo.Length == 1)
            {
                strFileName = TemplateInfo[0].FileName + ".bytes";
            }

            System.Object tempData = GetTemplateFromAssetsBundle(templateType, strFileName, nSN);
            if (tempData != null)
            {
                if (tempData.GetType() != templateType)
                {
                    tempData = null;
                }
                return tempData as TemplateBase;
            }
            return null;
        }

        /// <summary>
        /// 静态数据模板加载
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="nSN"></param>
        /// <returns></returns>
        public System.Object GetTemplateFromAssetsBundle(System.Type iType, string strFileName, int nSN)
        {
            if (m_mapTemplateSources.ContainsKey(strFileName) && m_mapTemplateSources[strFileName].ContainsKey(nSN))
            {
                return m_mapTemplateSources[strFileName][nSN];
            }


            string strFilePath = "";
            if (Application.platform == RuntimePlatform.Android)
            {
                strFilePath = m_strDataPath + m_strXmlDataPath +  strFileName;
            }
            else
            {
                if (System.IO.File.Exists(m_strPersistentDataPath + m_strXmlDataPath + strFileName))
                {
                    strFilePath = m_strPersistentDataPath + m_strXmlDataPath + strFileName;
                }
                else
                {
                    strFilePath = m_strStreamingAssetsPath + m_strXmlDataPath + strFileName;
                }
            }


            if (!m_mapAssetBundle.ContainsKey(strFilePath))
            {
                AssetBundle ab = AssetBundle.LoadFromFile(strFilePath);
                if (ab == null)
                {
                    Debug.LogError("加载 " + strFilePath + " 失败");
                    return null;
                }
                DataNode node = new DataNode();
                node.ab = ab;
                m_mapAssetBundle.Add(strFilePath, node);
            }
            // Negative serials are rejected only after the bundle has been cached, as in
            // GetTemplateFromAssetBundle.
            if (nSN < 0)
            {
                return null;
            }

            if (m_mapAssetBundle[strFilePath].ab != null)
            {
                TextAsset textFile = m_mapAssetBundle[strFilePath].ab.LoadAsset(nSN.ToString()) as TextAsset;
                if (textFile == null)
                {
                    Debug.LogError("Can't load template: " + nSN);
                    return null;
                }

                object objTemplate = JSON.ToObject(textFile.text, iType);
                if (objTemplate == null)
                {
                    return null;
                }
                // The first template from a file creates its inner dictionary. Later templates are
                // stored by index, so reloading the same serial replaces the cached object instead
                // of throwing.
                if (!m_mapTemplateSources.ContainsKey(strFileName))
                {
                    Dictionary<int, System.Object> dic = new Dictionary<int, System.Object>();
                    dic.Add(nSN, objTemplate);
                    m_mapTemplateSources.Add(strFileName, dic);
                }
                else
                {
                    m_mapTemplateSources[strFileName][nSN] = objTemplate;
                }
                return objTemplate;
            }
            Debug.LogError("Can't load template: " + nSN);

            return null;
        }

        /// <summary>
        /// Output buffer shared by UnZip calls. It is only ever grown, to twice the needed length,
        /// so repeated calls of similar size allocate nothing new.
        /// </summary>
        byte[] m_UnzipBuffer;
        /// <summary>
        /// Expects a 4-byte decompressed length, read with BitConverter in the machine's byte
        /// order, followed by a GZip stream. The output is decoded as UTF-8 from the bytes returned
        /// by a single Read call. For example, a header value of 1000 on first use allocates 2000
        /// bytes.
        /// </summary>
        private string UnZip(byte[] arrZipSource)
        {
            byte[] bytCount = new byte[4];
            System.Array.Copy(arrZipSource, 0, bytCount, 0, 4);
            int nUnZipLen = BitConverter.ToInt32(bytCount, 0);

            if (m_UnzipBuffer == null)
                m_UnzipBuffer = new byte[nUnZipLen * 2];
            else if (m_UnzipBuffer.Length < nUnZipLen)
                System.Array.Resize(ref m_UnzipBuffer, nUnZipLen * 2);

            MemoryStream ms = new MemoryStream(arrZipSource, 4, arrZipSource.Length - 4);
            ICSharpCode.SharpZipLib.GZip.GZipInputStream gs = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(ms);

            int readed = gs.Read(m_UnzipBuffer, 0, m_UnzipBuffer.Length);
            string text = System.Text.Encoding.UTF8.GetString(m_UnzipBuffer, 0, readed);
            gs.Close();
            ms.Close();
            return text;
        }
        /// <summary>
        /// 根据模板类型创建对象实例
        /// </summary>
        /// <param name="strFileName">模板文件名</param>
        /// <param name="nSN">模板配置编号</param>
        /// <param name="text">模板配置数据</param>
        /// <param name="iType">模板类型</param>
        /// <returns></returns>
        public System.Object CreateTemplateObject(string strFileName, int nSN, string text, System.Type iType)
        {
            System.Object objTemplate = System.Activator.CreateInstance(iType);
            if (text.StartsWith("<object>"))
            {
                System.Xml.XmlDocument tempXmlInfo = new System.Xml.XmlDocument();
                // A null resolver keeps the document from fetching external DTDs or entities.
                tempXmlInfo.XmlResolver = null;
                try
                {
                    tempXmlInfo.LoadXml(text);
                }
                catch (System.Exception e)
                {
                    Debug.LogError("Load xml fail " + nSN + " " + e.Message);
                    return null;
                }
                LoadTemplateObjectNew(objTemplate, tempXmlInfo.DocumentElement);
            }
            // IsSubclassOf is false for TemplateBase itself, so only derived types get the
            // callback.
            if (iType.IsSubclassOf(typeof(TemplateBase)))
                ((TemplateBase)objTemplate).OnLoadFinish();
            if (!m_mapTemplateSources.ContainsKey(strFileName))
            {
                Dictionary<int, System.Object> dic = new Dictionary<int, System.Object>();
                dic.Add(nSN, objTemplate);
                m_mapTemplateSources.Add(strFileName, dic);
            }
            else
            {
                m_mapTemplateSources[strFileName][nSN] = objTemplate;
            }
            return objTemplate;
        }

        /// <summary>
        /// Returns the document object even after a parse error, which is only logged with nID.
        /// </summary>
        protected System.Xml.XmlDocument CreateTemplateObject(int nID, string strTextXml)
        {
            System.Xml.XmlDocument iXmlInfo = new System.Xml.XmlDocument();
            iXmlInfo.XmlResolver = null;
            try
            {
                iXmlInfo.LoadXml(strTextXml);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Load ResInfo Error " + nID + " " + e.Message);
            }
            return iXmlInfo;
        }

        /// <summary>
        /// XML filler that, for each public field with a TemplatePropertyAttribute, searches the
        /// children of iElement by the attribute's key, so every field costs its own scan. It
        /// always returns true.
        /// </summary>
        public bool LoadTemplateObject(System.Object destObj, System.Xml.XmlElement iElement)
        {
            FieldInfo[] tempPropList = destObj.GetType().GetFields();
            FieldInfo the_Info = null;
            if (tempPropList == null || tempPropList.Length == 0)
                return true;
            for (int i = 0; i < tempPropList.Length; i++)
            {
                if (tempPropList[i] != null)
                {
                    the_Info = tempPropList[i];
                    if (GetTemplateAttribute(the_Info) != null)
                        LoadTemplatePropDataFromAttr(destObj, the_Info, GetTemplateAttribute(the_Info), iElement);
                }
            }
            return true;
        }


        /// <summary>
        /// XML filler that walks iElement's children once. It first builds a map from
        /// TemplatePropertyAttribute keys to fields, then lets each child whose name is in the map
        /// set that field. Two fields with the same key make Dictionary.Add throw. It always
        /// returns true, so recursive callers always assign the nested result.
        /// </summary>
        public bool LoadTemplateObjectNew(object destObj, System.Xml.XmlNode iElement)
        {
            XmlNode rootNode = iElement;
            FieldInfo[] propList = destObj.GetType().GetFields();
            XmlNode node = rootNode.FirstChild;
            Dictionary<string, FieldInfo> mapNameField = new Dictionary<string, FieldInfo>();
            if (propList != null && propList.Length != 0)
            {
                for (int i = 0; i < propList.Length; ++i)
                {
                    if (propList[i] != null)
                    {
                        TemplatePropertyAttribute templateAttr = GetTemplateAttribute(propList[i]);
                        if(templateAttr != null)
                            mapNameField.Add(templateAttr.strKey, propList[i]);
                    }
                }
            }
            while (node != null)
            {
                string nodeName = node.Name;
                string nodeInnerText = node.InnerText;
                FieldInfo field = null;
                if (mapNameField.ContainsKey(nodeName))
                {
                    field = mapNameField[nodeName];
                    // Removing the key means only the first child with a given name counts. For an
                    // array field, that first child gathers all same-named siblings at once, and
                    // later repeats find no field and are skipped. Three <item> children therefore
                    // fill a three-element array once, not three times.
                    mapNameField.Remove(nodeName);
                }
             
                if (field != null)
                {
                    if (field.FieldType.IsArray)
                    {
                        // The current node has this name, so the list is never null here.
                        List<XmlNode> list = GetAllNodeByElement(rootNode, nodeName);
                        System.Type tempArrayType = field.FieldType.GetElementType();
                        System.Object tempArray = Array.CreateInstance(tempArrayType, list.Count);
                        int tempArrayIndex = 0;
                        for (int i = 0; i < list.Count; i++)
                        {
                            // Int, double or float elements that fail to parse become 0 rather
                            // than being skipped. Floating values use the invariant culture with
                            // thousands separators allowed, so "1,234.5" parses as 1234.5.
                            if (tempArrayType == typeof(int))
                            {
                                int iTemp = 0;
                                int.TryParse(list[i].InnerText, out iTemp);
                                iArraySetValue.Invoke(tempArray, new System.Object[] { iTemp, tempArrayIndex });
                            }
                            else if (tempArrayType == typeof(double))
                            {
                                double iTemp = 0;
                                double.TryParse(list[i].InnerText, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out iTemp);
                                iArraySetValue.Invoke(tempArray, new System.Object[] { iTemp, tempArrayIndex });
                            }
                            else if (tempArrayType == typeof(float))
                            {
                                float iTemp = 0;
                                float.TryParse(list[i].InnerText, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out iTemp);
                                iArraySetValue.Invoke(tempArray, new System.Object[] { iTemp, tempArrayIndex });
                            }
                            else if (tempArrayType == typeof(string))
                            {
                                iArraySetValue.Invoke(tempArray, new System.Object[] { list[i].InnerText, tempArrayIndex });
                            }
                            else
                            {
                                // Other element types are built with their parameterless
                                // constructor and filled recursively from the element's own
                                // children.
                                System.Object tempObject = System.Activator.CreateInstance(tempArrayType);
                                if (LoadTemplateObjectNew(tempObject, list[i]))
                                    iArraySetValue.Invoke(tempArray, new System.Object[] { tempObject, tempArrayIndex });
                            }
                            // The index advances for every list entry, so element positions follow
                            // the XML order.
                            tempArrayIndex++;
                        }
                        field.SetValue(destObj, tempArray);
                        // The emptied list goes back to the pool for GetAllNodeByElement to reuse.
                        list.Clear();
                        m_quNotUseNodeList.Enqueue(list);

                    }
                    else if (field.FieldType == typeof(int))
                    {
                        if (nodeInnerText.Length > 0)//内容为空给默认0
                        {
                            int val = 0;
                            // A non-empty value that fails to parse is logged through
                            // LiteCommon.BLog.E, and the field keeps its previous value.
                            if (!int.TryParse(nodeInnerText, out val))
                            {
                                LiteCommon.BLog.E(destObj.ToString() + " " + nodeName + " 解析数据类型错误： " + nodeInnerText);
                            }
                            else
                                field.SetValue(destObj, val);

                        }
                        else
                        {
                            field.SetValue(destObj, 0);
                        }
                    }
                    else if (field.FieldType == typeof(double))
                    {
                        if (nodeInnerText.Length > 0)
                        {
                            double val = 0;
                            if (!double.TryParse(nodeInnerText, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out val))
                            {
                                LiteCommon.BLog.E(destObj.ToString() + " " + nodeName + " 解析数据类型错误： " + nodeInnerText);
                            }
                            else
                                field.SetValue(destObj, val);
                        }
                        else
                        {
                            field.SetValue(destObj, 0);
                        }
                    }
                    else if (field.FieldType == typeof(float))
                    {
                        if (nodeInnerText.Length > 0)
                        {
                            float val = 0;
                            if (!float.TryParse(nodeInnerText, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out val))
                            {
                                LiteCommon.BLog.E(destObj.ToString() + " " + nodeName + " 解析数据类型错误： " + nodeInnerText);
                            }
                            else
                                field.SetValue(destObj, val);

                        }
                        else
                        {
                            field.SetValue(destObj, 0);
                        }
                    }
                    else if (field.FieldType == typeof(string))
                    {
                        field.SetValue(destObj, nodeInnerText);
                    }
                    else
                    {
                        System.Object tempObject = System.Activator.CreateInstance(field.FieldType);
                        if (LoadTemplateObjectNew(tempObject, node))
                            field.SetValue(destObj, tempObject);
                    }
                }
                node = node.NextSibling;
            }
            return true;
        }

        /// <summary>
        /// For array fields, collects every direct child named by the key, and leaves the field
        /// unchanged when there are none. For other fields, the XmlElement indexer takes the first
        /// child element with that name, and a missing element also leaves the field unchanged.
        /// </summary>
        private void LoadTemplatePropDataFromAttr(System.Object destObj, FieldInfo the_Info, System.Attribute attr, System.Xml.XmlElement iElement)
        {
            TemplatePropertyAttribute templateAttr = attr as TemplatePropertyAttribute;
            if (the_Info.FieldType.IsArray)
            {
                List<System.Xml.XmlNode> tempList = GetAllNodeByElement(iElement, templateAttr.strKey);
                if (tempList != null)
                {
                    SetArrayValOfPropFromAttr(destObj, the_Info, tempList);
                    tempList.Clear();
                    m_quNotUseNodeList.Enqueue(tempList);
                }
            }
            else
            {
                System.Xml.XmlElement tempField = iElement[templateAttr.strKey];
                if (tempField != null)
                {
                    SetValOfPropFromAttr(destObj, the_Info, tempField, templateAttr.strKey);
                }
            }
        }

        /// <summary>
        /// Uses the same conversions as LoadTemplateObjectNew. Empty text sets 0, text that fails
        /// to parse is logged with the key and leaves the field as it was, and strings copy the
        /// inner text. Any other type is constructed and filled recursively through
        /// LoadTemplateObject.
        /// </summary>
        private void SetValOfPropFromAttr(object destObj, FieldInfo the_Info, XmlElement iField, string strDebugFieldKey)
        {
            int iTemp;
            if (the_Info.FieldType == typeof(int))
            {
                if (iField.InnerText.Length > 0)
                {
                    iTemp = 0;
                    if (int.TryParse(iField.InnerText, out iTemp))
                    {
                        the_Info.SetValue(destObj, iTemp);
                    }
                    else
                    {
                        Debug.LogError("load int error: " + strDebugFieldKey);
                    }
                }
                else
                {
                    the_Info.SetValue(destObj, 0);
                }
            }
            else if (the_Info.FieldType == typeof(double))
            {
                if (iField.InnerText.Length > 0)
                {
                    double iTemp1 = 0;
                    if (double.TryParse(iField.InnerText, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out iTemp1))
                    {
                        the_Info.SetValue(destObj, iTemp1);
                    }
                    else
                    {
                        Debug.LogError("load int error: " + strDebugFieldKey);
                    }
                }
                else
                {
                    the_Info.SetValue(destObj, 0);
                }
            }
            else if (the_Info.FieldType == typeof(float))
            {
                if (iField.InnerText.Length > 0)
                {
                    float iTemp2 = 0;
                    if (float.TryParse(iField.InnerText, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out iTemp2))
                    {
                        the_Info.SetValue(destObj, iTemp2);
                    }
                    else
                    {
                        Debug.LogError("load int error: " + strDebugFieldKey);
                    }
                }
                else
                {
                    the_Info.SetValue(destObj, 0);
                }
            }
            else if (the_Info.FieldType == typeof(string))
            {
                the_Info.SetValue(destObj, iField.InnerText);
            }
            else
            {
                System.Object objNewVal = System.Activator.CreateInstance(the_Info.FieldType);
                if (LoadTemplateObject(objNewVal, iField))
                {
                    the_Info.SetValue(destObj, objNewVal);
                }
            }
        }

        /// <summary>
        /// Builds an array sized to the node list and converts each node's text, turning numbers
        /// that fail to parse into 0. A null or empty list leaves the field untouched.
        /// </summary>
        private void SetArrayValOfPropFromAttr(object destObj, FieldInfo the_Info, List<XmlNode> iNodeList)
        {
            System.Type tempArrayType = the_Info.FieldType.GetElementType();
            int tempArrayIndex = 0;
            if (iNodeList != null && iNodeList.Count > 0)
            {
                System.Object objArray = Array.CreateInstance(tempArrayType, iNodeList.Count);
                for (int j = 0; j < iNodeList.Count; j++)
                {
                    if (iNodeList[j] != null)
                    {
                        if (tempArrayType == typeof(int))
                        {
                            int iTemp = 0;
                            int.TryParse(iNodeList[j].InnerText, out iTemp);
                            iArraySetValue.Invoke(objArray, new System.Object[] { iTemp, tempArrayIndex });
                        }
                        else if (tempArrayType == typeof(double))
                        {
                            double iTemp = 0;
                            double.TryParse(iNodeList[j].InnerText, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out iTemp);
                            iArraySetValue.Invoke(objArray, new System.Object[] { iTemp, tempArrayIndex });
                        }
                        else if (tempArrayType == typeof(float))
                        {
                            float iTemp = 0;
                            float.TryParse(iNodeList[j].InnerText, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out iTemp);
                            iArraySetValue.Invoke(objArray, new System.Object[] { iTemp, tempArrayIndex });
                        }
                        else if (tempArrayType == typeof(string))
                        {
                            iArraySetValue.Invoke(objArray, new System.Object[] { iNodeList[j].InnerText, tempArrayIndex });
                        }
                        else
                        {
                            System.Object objNewVal = System.Activator.CreateInstance(tempArrayType);
                            if (LoadTemplateObject(objNewVal, iNodeList[j] as XmlElement))
                                iArraySetValue.Invoke(objArray, new System.Object[] { objNewVal, tempArrayIndex });
                        }
                        tempArrayIndex++;
                    }
                }
                the_Info.SetValue(destObj, objArray);
            }
        }

        /// <summary>
        /// Gathers the direct children of iRoot whose Name equals strKeys, reusing a pooled list
        /// when one is available. With no match it returns null, and the list it took is not put
        /// back in the pool.
        /// </summary>
        private List<XmlNode> GetAllNodeByElement(XmlNode iRoot, string strKeys = null)
        {
            List<XmlNode> iList = GetNotUseNodeList();
            if(iList == null)
                iList = new List<XmlNode>();
            for (XmlNode iField = iRoot.FirstChild; iField != null; iField = iField.NextSibling)
            {
                if (iField.Name == strKeys)
                    iList.Add(iField);
            }
            if (iList.Count <= 0)
                return null;
            return iList;
        }

        /// <summary>
        /// Returns a pooled list, or null when the pool is empty, in which case the caller creates
        /// a new list.
        /// </summary>
        private List<XmlNode> GetNotUseNodeList()
        {
            if(m_quNotUseNodeList.Count <= 0)
                return null;
            else
                return m_quNotUseNodeList.Dequeue();
        }

        /// <summary>
        /// Takes the first attribute whose exact type is TemplatePropertyAttribute, so subclasses
        /// of the attribute are ignored. The answer, null included, is cached so each FieldInfo is
        /// inspected only once.
        /// </summary>
        private TemplatePropertyAttribute GetTemplateAttribute(FieldInfo the_Info)
        {
            if (m_mapFieldAttr.ContainsKey(the_Info))
            {
                return m_mapFieldAttr[the_Info];
            }
            TemplatePropertyAttribute templateAttr = null;
            System.Attribute[] attrList = System.Attribute.GetCustomAttributes(the_Info);
            if (attrList != null && attrList.Length != 0)
            {
                for (int i = 0; i < attrList.Length; i++)
                {
                    if (attrList[i] != null && attrList[i].GetType() == typeof(TemplatePropertyAttribute))
                    {
                        templateAttr = attrList[i] as TemplatePropertyAttribute;
                        break;
                    }
                }
            }
            m_mapFieldAttr.Add(the_Info, templateAttr);
            return templateAttr;
        }
    }
}
