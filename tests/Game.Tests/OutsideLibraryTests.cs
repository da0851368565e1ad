/*
 * Tests three outside libraries through real files, settings and scene objects. The first test
 * writes a binary table file by hand in the layout the JSON data handler reads, then looks rows up
 * by serial. The second test stores an object setting, saves it and reads it back. The third test
 * spawns a UI prefab from the UI pool, despawns it and spawns it again, checking that the pooled
 * instance is reused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs the test classes that share this collection name one at a time, never in parallel
    /// with each other.
    /// </summary>
    [Collection("EngineLoop")]
    public class OutsideLibraryTests
    {
        [Fact]
        public void JsonTableRowsAreReadByTheJsonDataHandler()
        {
            // Rows pair with serials by index, so the row with push type and content is the one
            // read back under serial 102.
            string[] rows = { "{\"iFunctionID\":7,\"strTitle\":\"Boss\"}", "{\"iFunctionID\":12,\"iPushType\":2,\"strTitle\":\"Guild war\",\"strContent\":\"starts at 20:00\"}" };
            int[] serials = { 101, 102 };
            // A fresh GUID in the name keeps repeated or concurrent runs from writing the same
            // temp file.
            string path = Path.Combine(Path.GetTempPath(), "message_push_" + Guid.NewGuid().ToString("N") + ".data");
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                var body = new List<byte>();
                // Layout written: the row count, then per row its serial and its start and end
                // offsets into the body, then all row bytes back to back.
                writer.Write(rows.Length);
                for (int i = 0; i < rows.Length; i++)
                {
                    byte[] row = Encoding.UTF8.GetBytes(rows[i]);
                    writer.Write(serials[i]);
                    writer.Write(body.Count);
                    // The end offset is inclusive, hence the minus one: a 36-byte first row spans
                    // 0..35 and the next row starts at 36.
                    writer.Write(body.Count + row.Length - 1);
                    body.AddRange(row);
                }
                // BinaryWriter writes a byte array raw, with no length prefix, so the body sits
                // right after the last offset pair.
                writer.Write(body.ToArray());
                writer.Write((byte)'\n');
            }

            var handler = new JSONDataHandler<MessagePushData>(path, false, false, true);
            MessagePushData push = handler.Get(102);

            // The JSON has no iId, so the row's id comes from its serial in the file.
            Assert.Equal(102, push.iId);
            Assert.Equal(12, push.iFunctionID);
            Assert.Equal(2, push.iPushType);
            Assert.Equal("Guild war", push.strTitle);
            Assert.Equal("starts at 20:00", push.strContent);
            Assert.Equal("Boss", handler.Get(101).strTitle);
            // An unknown serial reads back as null rather than throwing.
            Assert.Null(handler.Get(103));
        }

        [Fact]
        public void ObjectSettingIsKeptAcrossSaveAndLoad()
        {
            const string key = "OutsideLibraryTests.CameraOffset";
            LocalSettingHelper.SetObject(key, new JsonVector3(1.5f, -2f, 30f));
            LocalSettingHelper.Save();

            // The default given is only returned if the key is missing, so the asserted values
            // prove the stored object was read.
            JsonVector3 loaded = LocalSettingHelper.GetObject<JsonVector3>(key, default(JsonVector3));

            Assert.Equal(1.5f, loaded.x);
            Assert.Equal(-2f, loaded.y);
            Assert.Equal(30f, loaded.z);
            Assert.Contains(key, LocalSettingHelper.LogGetKeys());
        }

        [Fact]
        public void UiPrefabIsSpawnedAgainAsTheSameInstanceAfterDespawn()
        {
            var prefab = new GameObject("OutsideLibraryTests_Panel");
            Transform root = new GameObject("OutsideLibraryTests_UiRoot").transform;

            Transform first = PoolFactory.PoolUi.Spawn(prefab.transform, Vector3.zero, Quaternion.identity, root, null);
            // Spawn hands back a new instance parented under the given root, never the prefab's
            // own transform.
            Assert.NotSame(prefab.transform, first);
            Assert.Same(root, first.parent);
            Assert.True(PoolFactory.PoolUi.IsSpawned(first));

            PoolFactory.PoolUi.Despawn(first);
            Assert.False(PoolFactory.PoolUi.IsSpawned(first));
            // Despawning keeps the instance but deactivates it and drops it from the spawned set.
            Assert.False(first.gameObject.activeSelf);

            Transform second = PoolFactory.PoolUi.Spawn(prefab.transform, Vector3.zero, Quaternion.identity, root, null);
            Assert.Same(first, second);
            Assert.True(second.gameObject.activeSelf);
            // Reuse leaves one spawned instance for the prefab, not two.
            Assert.Equal(1, PoolFactory.PoolUi.GetPrefabPool(prefab).spawned.Count);
        }
    }
}
