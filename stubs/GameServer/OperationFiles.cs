// Stand-in of the game's servers: the operator's download server (its "cdn"), from which the client fetches the data
// tables of the operating activities: <cdn>/<version>/<file> and its MD5 (<file>.md5), the files of
// stubs/GameServer/Operation, served by the HTTP front under /operation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace GameServer
{
    public static class OperationFiles
    {
        /// <summary>The version of the files the server sends: the one it publishes.</summary>
        public const int Version = 1;
        const string Root = "/operation/";

        /// <summary>The download address of the HTTP front on that port.</summary>
        public static string Cdn(int httpPort)
        {
            return "http://127.0.0.1:" + httpPort + Root.TrimEnd('/');
        }

        /// <summary>The bytes of a file of the published version, or of its MD5 (lower-case hex); null for any other path.</summary>
        public static byte[] Read(string path)
        {
            string prefix = Root + Version + "/";
            if (!path.StartsWith(prefix))
            {
                return null;
            }
            string name = path.Substring(prefix.Length);
            bool md5 = name.EndsWith(".md5");
            string file = Path.Combine(Folder(), md5 ? name.Substring(0, name.Length - 4) : name);
            if (name.Contains("/") || !File.Exists(file))
            {
                return null;
            }
            byte[] bytes = File.ReadAllBytes(file);
            return md5 ? System.Text.Encoding.ASCII.GetBytes(Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant()) : bytes;
        }

        /// <summary>The rows of a published table by its file name.</summary>
        public static List<Dictionary<string, string>> Rows(string name)
        {
            return Tables.Read(Path.Combine(Folder(), name + ".data"));
        }

        static string Folder()
        {
            string root = AppContext.BaseDirectory;
            while (root != null && !File.Exists(Path.Combine(root, "Assembly-CSharp.csproj")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            return Path.Combine(root ?? Directory.GetCurrentDirectory(), "stubs", "GameServer", "Operation");
        }
    }
}
