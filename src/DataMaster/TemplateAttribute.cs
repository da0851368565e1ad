/*
 * Class attribute naming a template's data path, split at the last "/" into a directory part and a
 * bare file name; DataManager appends ".bytes" to the file name.
 */
using System;
using UnityEngine;

namespace DataMaster
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class TemplateAttribute : System.Attribute
    {
        public string m_strPathBase = "";
        public string m_strFileName = "";

        private string m_FilePath;
        public string FilePath
        {
            get
            {
                return m_FilePath;
            }
        }

        public string FileName
        {
            get
            {
                return m_strFileName;
            }
        }

        public TemplateAttribute(string _FilePath)
        {
            m_FilePath = _FilePath;
            // "Data/Item" gives base "Data/" and name "Item". With no slash, LastIndexOf returns
            // -1, so the base is empty and the name is the whole path.
            int iPathIndex = m_FilePath.LastIndexOf("/");
            m_strPathBase = m_FilePath.Substring(0, iPathIndex + 1);
            m_strFileName = m_FilePath.Substring(iPathIndex + 1, FilePath.Length - (iPathIndex + 1));
        }
    }
}
