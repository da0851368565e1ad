/*
 * Tests AData's loading of rows from the binary .data layout that WriteTable builds, where
 * attributes map each field onto a named column. It covers plain fields, converters, a column that
 * the file lacks, the custom converters of two game row types and a file that does not exist.
 * WriteTable is also used by CoreTests to build TxtData tables. Every test turns off the data file
 * cache, unloads before loading and unloads again afterwards, since the tables are static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using LiteExtra;
using RENLABEX.Data;
using Xunit;
using static LiteExtra.ADataAttribute;

namespace Game.Tests
{
    /// <summary>
    /// A row type used only by these tests. Each ParamProperty names the column that fills the
    /// field.
    /// </summary>
    [CSVData("datatabletest")]
    public class DataTableTestRow : AData<DataTableTestRow>
    {
        [ParamProperty("name")]
        public string strName;

        [ParamProperty("level")]
        public int nLevel;

        /// <summary>
        /// Comma-separated integers: "1,2,3" reads as {1, 2, 3} and "4" as {4}.
        /// </summary>
        [ParamProperty("items")]
        [ConvertIntArrayProperty]
        public int[] arrItems;

        /// <summary>
        /// The tests expect the raw value times 0.01: 150 reads as 1.5 and 20 as 0.2.
        /// </summary>
        [ParamProperty("rate")]
        [ConvertFloatProperty(0.01f)]
        public float fRate;

        /// <summary>
        /// The test files never have a "missing" column, so this initial value must survive
        /// loading.
        /// </summary>
        [ParamProperty("missing")]
        public int nMissing = -7;
    }

    [Collection("EngineLoop")]
    public class DataTableTests
    {
        // Layout of Data/Data/<n>.data: int32 N, N x (int32 id, int32 start, int32 end) with the
        // row's byte range in the text (end inclusive), then the UTF-8 tab-separated text: column
        // names, a skipped line, one line per row.
        internal static string WriteTable(string strHeader, params string[] rows)
        {
            // The second line is filler that the loader skips.
            StringBuilder text = new StringBuilder();
            text.Append(strHeader).Append('\n').Append("desc\n");
            List<int[]> sets = new List<int[]>();
            foreach (string row in rows)
            {
                // Offsets are UTF-8 byte positions within the text block, not within the file. For
                // example, header "id\tname" (7 bytes + newline) and "desc\n" (5 bytes) put the
                // first row at 13; a row "101\tx" of 5 bytes then ends at 17.
                int nStart = Encoding.UTF8.GetByteCount(text.ToString());
                text.Append(row).Append('\n');
                // The id is the row's first tab-separated field, so a non-integer first field
                // makes int.Parse throw.
                int nId = int.Parse(row.Split('\t')[0]);
                // The end excludes the row's newline.
                sets.Add(new int[] { nId, nStart, nStart + Encoding.UTF8.GetByteCount(row) - 1 });
            }

            // A GUID in the name keeps repeated or concurrent runs from sharing a file.
            string strPath = Path.Combine(Path.GetTempPath(), "datatabletest_" + Guid.NewGuid().ToString("N") + ".data");
            using (BinaryWriter bw = new BinaryWriter(File.Create(strPath)))
            {
                // BinaryWriter writes each int as four little-endian bytes, and the text follows
                // directly after the index.
                bw.Write(sets.Count);
                foreach (int[] set in sets)
                {
                    bw.Write(set[0]);
                    bw.Write(set[1]);
                    bw.Write(set[2]);
                }
                bw.Write(Encoding.UTF8.GetBytes(text.ToString()));
            }
            return strPath;
        }

        [Fact]
        public void RowsAreReadByColumnNameWithConverters()
        {
            // The unused column is in no field's mapping, so fields must be matched by name rather
            // than by position.
            string strPath = WriteTable("id\tname\tunused\tlevel\titems\trate",
                "101\tSword\tx\t5\t1,2,3\t150",
                "102\tShield\ty\t7\t4\t20");
            ADataConfig.UseDataFileCache = false;
            AData<DataTableTestRow>.UnLoad();
            AData<DataTableTestRow>.LoadByFullPath(strPath);

            Assert.Equal(2, AData<DataTableTestRow>.Dict.Count);
            DataTableTestRow row;
            Assert.True(AData<DataTableTestRow>.Dict.TryGetValue(101, out row));
            // The row's iId is expected to equal the id column.
            Assert.Equal(101, row.iId);
            Assert.Equal("Sword", row.strName);
            Assert.Equal(5, row.nLevel);
            Assert.Equal(new[] { 1, 2, 3 }, row.arrItems);
            Assert.Equal(1.5f, row.fRate, 3);
            // A field whose column the file lacks keeps its own value.
            Assert.Equal(-7, row.nMissing);

            row = AData<DataTableTestRow>.Dict[102];
            Assert.Equal("Shield", row.strName);
            Assert.Equal(7, row.nLevel);
            Assert.Equal(new[] { 4 }, row.arrItems);
            Assert.Equal(0.2f, row.fRate, 3);
            // Only rows in the index are loaded, so 103 is absent.
            Assert.False(AData<DataTableTestRow>.Dict.ContainsKey(103));

            AData<DataTableTestRow>.UnLoad();
            File.Delete(strPath);
        }

        [Fact]
        public void CombineRowsReadTheirRandomAddResults()
        {
            string strPath = WriteTable("id\tresult_random\tresult_random_add",
                "52000001\t101:2:50\t102:1:30,103:4:20");
            ADataConfig.UseDataFileCache = false;
            AData<UiCombineItemInfo>.UnLoad();
            try
            {
                AData<UiCombineItemInfo>.LoadByFullPath(strPath);

                // The converter's list is held by a field of its own type.
                FieldInfo field = typeof(UiCombineItemInfo).GetField("ltCombineResult_random_add");
                object objAdd = field.GetValue(AData<UiCombineItemInfo>.Dict[52000001]);
                Assert.IsAssignableFrom(field.FieldType, objAdd);
                List<UiCombineItemInfo.CombineItemsInfo> ltAdd = Assert.IsType<List<UiCombineItemInfo.CombineItemsInfo>>(objAdd);
                Assert.Equal(2, ltAdd.Count);
                Assert.Equal(103, ltAdd[1].nItemId);
                Assert.Equal(4, ltAdd[1].nItemCount);
                Assert.Equal(20, ltAdd[1].nItemExp);
            }
            finally
            {
                AData<UiCombineItemInfo>.UnLoad();
                File.Delete(strPath);
            }
        }

        [Fact]
        public void PetConfigReadsEveryFuseQualityRange()
        {
            // Ranges are separated by commas. Within a range, the part before "|" is the quality
            // and the part after it the quality list, so the second range is quality 3 with {4}.
            string strPath = WriteTable("id\tmix_expend_range", "61000001\t1|2,3|4");
            ADataConfig.UseDataFileCache = false;
            AData<PetConfigData>.UnLoad();
            try
            {
                AData<PetConfigData>.LoadByFullPath(strPath);

                FieldInfo field = typeof(PetConfigData).GetField("arrPetFuseQualityRange");
                object objRanges = field.GetValue(AData<PetConfigData>.Dict[61000001]);
                Assert.IsAssignableFrom(field.FieldType, objRanges);
                PetFuseQualityRange[] arrRanges = Assert.IsType<PetFuseQualityRange[]>(objRanges);
                Assert.Equal(2, arrRanges.Length);
                Assert.Equal(3, arrRanges[1].eQuality);
                Assert.Equal(new[] { 4 }, arrRanges[1].arrQuality);
            }
            finally
            {
                AData<PetConfigData>.UnLoad();
                File.Delete(strPath);
            }
        }

        [Fact]
        public void MissingFileIsReported()
        {
            string strPath = Path.Combine(Path.GetTempPath(), "datatabletest_none_" + Guid.NewGuid().ToString("N") + ".data");
            ADataConfig.UseDataFileCache = false;
            AData<DataTableTestRow>.UnLoad();
            // No file is ever created under this GUID name, so loading it must throw
            // FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => AData<DataTableTestRow>.LoadByFullPath(strPath));
            AData<DataTableTestRow>.UnLoad();
        }
    }
}
