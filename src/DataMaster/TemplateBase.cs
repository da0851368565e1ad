/*
 * Base types for loaded templates with overridable hooks, plus the field attribute whose key names
 * the XML element a field is read from.
 */
using System;

namespace DataMaster
{
    public class TemplateFiledInfo
    {
        public virtual System.Reflection.FieldInfo GetFieldInfo(string strKey)
        {
            return null;
        }
    }

    public class TemplateBase : TemplateFiledInfo
    {
        public virtual string GetName()
        {
            return "";
        }

        /// <summary>
        /// DataManager's CreateTemplateObject calls this for derived types after construction and
        /// any XML filling, before caching the object.
        /// </summary>
        public virtual void OnLoadFinish()
        {
        }

 
    }

    public class TemplatePropertyAttribute : System.Attribute
    {
        public string strKey = "";

        public TemplatePropertyAttribute(string _strKey)
        {
            strKey = _strKey;
        }
    }
}
