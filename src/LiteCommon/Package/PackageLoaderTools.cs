    /*
     * Extracts parts of asset paths: the folder segment whose name starts with "package", the path
     * after that folder, and a scene path from a .unity path. Each uses a plain string search, or
     * CaptureWord when bUseRegx is set, and each returns an empty string when its marker is
     * missing. GetPackagePath and GetPackagePathBundle put "Art/" in front of a package name and
     * pass it to LoadFile.
     */
    using System.Text.RegularExpressions;
    namespace LiteCommon.Package
    {
        public class PackageLoaderTools
        {
            public const string PACKAGE_EXTENSION = ".jpg";

            public static string GetPackageName(string strResourcePath, bool bUseRegx = false)
            {
                // The regex form picks backslash or slash separators by whether any backslash
                // appears. Its \w+ needs at least one letter, digit or underscore after "package",
                // so "/package-x/" does not match here.
                if (bUseRegx)
                {
                    string strRegx = "";
                    if (strResourcePath.Contains(@"\"))
                    {
                        strRegx = @"\\(package\w+)\\";
                    }
                    else
                    {
                        strRegx = @"/(package\w+)/";
                    }
                    return CaptureWord(strResourcePath, strRegx);
                }
                else
                {
                    
                    // For "Assets/Art/packageUI/icons/a.png", "/package" is at index 10 and the
                    // remainder is "packageUI/icons/a.png". The text before its first slash gives
                    // "packageUI". A match with no later slash yields an empty string.
                    int index = strResourcePath.IndexOf("/package");
                    if (index ==-1)
                        return "";
                    string strPackage = strResourcePath.Substring(index + 1);
                    index = strPackage.IndexOf("/");
                    if (index == -1)
                        return "";
                    return strPackage.Substring(0, index);
                }
                  
            }

            public static string GetResourcePathWithoutPackageName(string strResourcePath,bool bUseRegx=false)
            {
                if (bUseRegx)
                {
                    string strRegx = "";
                    if (strResourcePath.Contains(@"\"))
                    {
                        strRegx = @"\\package\w+\\(.*)";
                    }
                    else
                    {
                        // (.*) is greedy, so the capture runs from just after the package folder
                        // to the end of the path.
                        strRegx = @"/package\w+/(.*)";
                    }
                    return CaptureWord(strResourcePath, strRegx);
                }
                else
                {
                    string strPackageName = GetPackageName(strResourcePath, bUseRegx);
                    if (strPackageName == "")
                        return "";

                    // Uses the first occurrence of the name as a whole '/'-bounded segment.
                    int index = strResourcePath.IndexOf("/" + strPackageName + "/");
                    // The +2 drops the '/' before and after the package name. For "a/packageUI/x/y.png",
                    // index 1 plus length 9 plus 2 gives "x/y.png".
                    return strResourcePath.Substring(index + strPackageName.Length + 2);
                }
               
            }

            public static string GetSceneName(string strFullPath, bool bUseRegx=false)
            {
                if (bUseRegx)
                {
                    // Only the word characters right before ".unity" are captured, so
                    // "Assets/Scenes/Main.unity" gives "Main". The string branch below keeps the
                    // folders and returns "Assets/Scenes/Main".
                    return CaptureWord(strFullPath, @"(\w+)\.unity");
                }
                else
                {
                    int index = strFullPath.IndexOf(".unity");
                    if (index == -1)
                    {
                        return "";
                    }
                    return strFullPath.Substring(0, index);
                }
            }

            public static string CaptureWord(string strSrc, string strRegx)
            {
                Regex r = new Regex(strRegx);
                Match m = r.Match(strSrc);
                // Groups.Count above one means the pattern has a capture group, and an empty
                // Captures list means the match failed. Both cases fall back to an empty string.
                if (m.Groups.Count > 1 && m.Groups[1].Captures.Count > 0)
                    return m.Groups[1].Captures[0].Value;
                return "";
            }

            public static string GetPackagePath(string strPackageName)
            {
                return LoadFile.GetFullStreamingAssetsFilePath("Art/" + strPackageName);
            }

            public static string GetPackagePathBundle(string strPackageName)
            {
                return LoadFile.GetFullStreamingAssetsFilePathBundle("Art/" + strPackageName);
            }
        }
    }
