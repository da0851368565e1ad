/*
 * File helpers for copying into the app's persistent data folder. Copy refuses any destination
 * that DirectoryContant does not place under persistentDataPath. A source outside that folder is
 * read with a blocking WWW request, while a source inside it goes through File.Copy. Both branches
 * create missing parent folders via CreateDirectoryRevers and replace an existing target only when
 * bOverlap is set.
 */
using System;
using System.IO;
using UnityEngine;

public static class LiteFile
{
    public static bool DirectoryContant(string strPath, string strPath2)
    {
        {
            strPath = strPath.Replace("file://", "");
            strPath2 = strPath2.Replace("file://", "");

            strPath = strPath.Replace("/", "");
            strPath2 = strPath2.Replace("/", "");

            strPath = strPath.Replace("\\", "");
            strPath2 = strPath2.Replace("\\", "");

            if (strPath.StartsWith(strPath2))
                return true;
        }
        return false;
    }

    // 依次创建相关目录
    public static void CreateDirectoryRevers(DirectoryInfo aDirectoryInfo)
    {
        // Null or existing folders are left alone; otherwise parents are created first, recursing
        // up to the first existing ancestor or the root.
        if (aDirectoryInfo == null)
            return;

        if (aDirectoryInfo.Parent == null)
        {
            {
                if (!aDirectoryInfo.Exists)
                    aDirectoryInfo.Create();
            }
        }
        else
        {
            if (!aDirectoryInfo.Exists)
            {
                // 依次创建相关目录
                CreateDirectoryRevers(aDirectoryInfo.Parent);
                aDirectoryInfo.Create();
            }
        }
    }

    public static bool Copy(string strPathSrc, string strPathDst, bool bAutoCreateDirectory = false, bool bOverlap = false)
    {
        /// 目标路径不能是安装目录
        /// 目标路径可以是下载目录、外部目录和其他目录
        if (!DirectoryContant(strPathDst, Application.persistentDataPath))
            return false;

        // 如果源文件在安装目录，只要不拷贝到下载目录即可
        bool bIsFromPakCopy = true;
        if (!DirectoryContant(strPathSrc, Application.persistentDataPath))
            bIsFromPakCopy = false;

        if (!bIsFromPakCopy)
        {
            if (!DirectoryContant(strPathDst, Application.persistentDataPath))
                return false;

            if (!strPathSrc.Contains("file://"))
                strPathSrc = "file://" + strPathSrc;

            WWW www = null;
            try
            {
                // The loop below blocks the calling thread until the read finishes.
                www = new WWW(strPathSrc);
                // 等待
                while (!www.isDone)
                { };

                // A read error returns false before the destination is touched.
                if (!string.IsNullOrEmpty(www.error))
                {
                    // 下载失败
                    LiteCommon.BLog.E("Copy File Error:file://" + strPathSrc);

                    return false;
                }

                FileInfo aFileInfo = new FileInfo(strPathDst);
                // 如果文件存在
                if (aFileInfo.Exists)
                {
                    // An existing target is deleted only with bOverlap; otherwise Copy returns
                    // false and leaves it unchanged.
                    if (bOverlap)
                        aFileInfo.Delete();
                    else
                        return false;	// 退出
                }

                LiteFile.CreateDirectoryRevers(aFileInfo.Directory);

                FileStream fs = aFileInfo.Create();
                byte[] bytes = www.bytes;
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();
            }
            catch (Exception)
            {
                // Any IO failure returns false, and the finally block still disposes the request.
                return false;
            }
            finally
            {
                if (www != null)
                    www.Dispose();
            }
        }
        else
        {
            // 是外部路径copy
            if (!File.Exists(strPathSrc))
                return false;

            try
            {
                FileInfo aFileInfo = new FileInfo(strPathDst);
                // 如果文件存在
                if (aFileInfo.Exists)
                {
                    if (bOverlap)
                        aFileInfo.Delete();
                    else
                        return false;	// 退出
                }

                LiteFile.CreateDirectoryRevers(aFileInfo.Directory);

                // The target was deleted above if it existed, so File.Copy without overwrite does
                // not throw on it.
                File.Copy(strPathSrc, strPathDst);
            }
            catch (Exception)
            {
                return false;
            }
        }

        return true;
    }
}
