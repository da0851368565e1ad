// Stand-in of the game's servers: the server reads the rows of the game's own data tables
// (Assets/StreamingAssets/Data/Data/*.data: a row index, then a header line, a type line and one tab-separated line a row).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
    public static class Tables
    {
        static readonly Dictionary<string, List<Dictionary<string, string>>> s_dicTables = new Dictionary<string, List<Dictionary<string, string>>>();

        /// <summary>The rows of a table by its file name, each a column name to its text.</summary>
        public static List<Dictionary<string, string>> Rows(string name)
        {
            lock (s_dicTables)
            {
                List<Dictionary<string, string>> rows;
                if (!s_dicTables.TryGetValue(name, out rows))
                {
                    rows = Read(Path.Combine(Root(), "Assets", "StreamingAssets", "Data", "Data", name + ".data"));
                    s_dicTables.Add(name, rows);
                }
                return rows;
            }
        }

        /// <summary>The row of the id, or null.</summary>
        public static Dictionary<string, string> Row(string name, int id)
        {
            return Rows(name).Find(row => row["id"] == id.ToString());
        }

        public static int Int(Dictionary<string, string> row, string column)
        {
            string text;
            int value;
            return row.TryGetValue(column, out text) && int.TryParse(text, out value) ? value : 0;
        }

        /// <summary>The "itemId:count" pairs of a cost cell ("itemId:count,…", or ";" between them).</summary>
        public static List<int[]> Costs(string text)
        {
            var costs = new List<int[]>();
            foreach (string part in text.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = part.Split(':');
                costs.Add(new[] { int.Parse(pair[0]), int.Parse(pair[1]) });
            }
            return costs;
        }

        /// <summary>The row of the id of a JSON table (a row index, then one JSON object a row), or null.</summary>
        public static System.Text.Json.JsonElement? JsonRow(string name, int id)
        {
            byte[] data = File.ReadAllBytes(Path.Combine(Root(), "Assets", "StreamingAssets", "Data", "Data", name + ".data"));
            int count = BitConverter.ToInt32(data, 0);
            for (int i = 0; i < count; i++)
            {
                if (BitConverter.ToInt32(data, 4 + i * 12) == id)
                {
                    int start = BitConverter.ToInt32(data, 8 + i * 12);
                    int end = BitConverter.ToInt32(data, 12 + i * 12);
                    return System.Text.Json.JsonDocument.Parse(new ReadOnlyMemory<byte>(data, 4 + count * 12 + start, end - start + 1)).RootElement;
                }
            }
            return null;
        }

        internal static List<Dictionary<string, string>> Read(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            int count = BitConverter.ToInt32(data, 0);
            string[] lines = Encoding.UTF8.GetString(data, 4 + count * 12, data.Length - 4 - count * 12).Split('\n');
            string[] header = lines[0].TrimEnd('\r').Split('\t');
            var rows = new List<Dictionary<string, string>>();
            for (int i = 2; i < lines.Length; i++)
            {
                string[] cells = lines[i].TrimEnd('\r').Split('\t');
                if (cells[0].Length == 0)
                {
                    continue;
                }
                var row = new Dictionary<string, string>();
                for (int c = 0; c < header.Length && c < cells.Length; c++)
                {
                    row[header[c]] = cells[c];
                }
                rows.Add(row);
            }
            return rows;
        }

        static string Root()
        {
            string root = AppContext.BaseDirectory;
            while (root != null && !File.Exists(Path.Combine(root, "Assembly-CSharp.csproj")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            return root ?? Directory.GetCurrentDirectory();
        }
    }
}
