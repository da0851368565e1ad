/*
 * Checks LiteData's framing: Id and Context written through Data read back through the Data
 * setter, and frames too short for their head or their declared body throw a plain Exception.
 */
using System;
using LiteNet;
using Xunit;

namespace Game.Tests
{
    [Collection("EngineLoop")]
    public class LiteNetTests
    {
        [Fact]
        public void FrameCarriesSplitSizeAndIdBigEndianAndReadsBack()
        {
            var sent = new LiteData { Id = 0x0102, Context = new byte[] { 9, 8, 7 } };
            byte[] frame = sent.Data;

            // Head bytes 0x00 0x7F (read back as Keep), then a four-byte size of 5 (two id bytes
            // plus three context bytes), then the id high byte first, then the context.
            Assert.Equal(new byte[] { 0x00, 0x7F, 0, 0, 0, 5, 0x01, 0x02, 9, 8, 7 }, frame);

            var received = new LiteData { Data = frame };
            Assert.Equal(0x0102, received.Id);
            Assert.Equal(0x7F, received.Keep);
            Assert.Equal(new byte[] { 9, 8, 7 }, received.Context);
        }

        [Fact]
        public void ShortHeadOrBodyIsRefused()
        {
            Assert.Throws<Exception>(() => new LiteData { Data = new byte[] { 0, 0x7F, 0, 0 } });
            Assert.Throws<Exception>(() => new LiteData { Data = new byte[] { 0, 0x7F, 0, 0, 0, 9, 0, 1, 5 } });
            Assert.Throws<Exception>(() => new LiteData { Data = new byte[] { 0, 0x7F, 0, 0, 0, 1, 0, 1 } });
        }
    }
}
