/*
 * Class attribute that acts like CSVDataAttribute, except that GetHandler first passes the file
 * path through CTools.GetMutiLangByName. The base handler then receives that returned path in
 * place of the given one, with the other three flags passed on unchanged.
 */
using LiteExtra;
using System;
using UnityEngine;


namespace LiteExtra
{
    //添加附属特性
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class MutiLanguageCSVDataAttribute : CSVDataAttribute
    {
        public MutiLanguageCSVDataAttribute(string _FilePath) : base(_FilePath) { }
        public MutiLanguageCSVDataAttribute(string _FilePath, bool bFullLoad) : base(_FilePath, bFullLoad) { }
        public override DataHandler<T> GetHandler<T>(string strFilePath, bool bFullLoad, bool bPreLoadRaw, bool bFullPath)
        {
            strFilePath = CTools.GetMutiLangByName(strFilePath);
            return base.GetHandler<T>(strFilePath, bFullLoad, bPreLoadRaw, bFullPath);
        }
    }
    
}
