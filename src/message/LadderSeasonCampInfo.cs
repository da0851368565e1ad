/*
 * Summarises a ladder season as a protobuf-net message and is the type of
 * SResponseLadderHistoryMsg614.ladder10v10Info. It holds eight required int counters and point
 * totals, then two repeated message lists: historyRecords of LadderHistoryInfo and achievements of
 * AchievementUpdateInfo. Each nested record is written as a length-prefixed submessage under its
 * own tag.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"LadderSeasonCampInfo")]
    public partial class LadderSeasonCampInfo : IExtensible
    {
        public LadderSeasonCampInfo() { }
		
        /// <summary>
        /// All eight counters are required, so each goes on the wire even at zero; a season with
        /// every counter at zero still costs sixteen bytes for them (a one-byte key plus a one-byte
        /// value, eight times).
        /// </summary>
        private int _winCount;
        [ProtoMember(1, IsRequired = true, Name = @"winCount", DataFormat = DataFormat.TwosComplement)]
        public int winCount
        {
            get { return _winCount; }
            set { _winCount = value; }
        }
        private int _seasonPoint;
        [ProtoMember(2, IsRequired = true, Name = @"seasonPoint", DataFormat = DataFormat.TwosComplement)]
        public int seasonPoint
        {
            get { return _seasonPoint; }
            set { _seasonPoint = value; }
        }
        private int _tripleKillCount;
        [ProtoMember(3, IsRequired = true, Name = @"tripleKillCount", DataFormat = DataFormat.TwosComplement)]
        public int tripleKillCount
        {
            get { return _tripleKillCount; }
            set { _tripleKillCount = value; }
        }
        private int _pentaKillCount;
        [ProtoMember(4, IsRequired = true, Name = @"pentaKillCount", DataFormat = DataFormat.TwosComplement)]
        public int pentaKillCount
        {
            get { return _pentaKillCount; }
            set { _pentaKillCount = value; }
        }
        private int _legendaryCount;
        [ProtoMember(5, IsRequired = true, Name = @"legendaryCount", DataFormat = DataFormat.TwosComplement)]
        public int legendaryCount
        {
            get { return _legendaryCount; }
            set { _legendaryCount = value; }
        }
        private int _mostPoint;
        [ProtoMember(6, IsRequired = true, Name = @"mostPoint", DataFormat = DataFormat.TwosComplement)]
        public int mostPoint
        {
            get { return _mostPoint; }
            set { _mostPoint = value; }
        }
        private int _seasonAllPoint;
        [ProtoMember(7, IsRequired = true, Name = @"seasonAllPoint", DataFormat = DataFormat.TwosComplement)]
        public int seasonAllPoint
        {
            get { return _seasonAllPoint; }
            set { _seasonAllPoint = value; }
        }
        private int _weekAllCount;
        [ProtoMember(8, IsRequired = true, Name = @"weekAllCount", DataFormat = DataFormat.TwosComplement)]
        public int weekAllCount
        {
            get { return _weekAllCount; }
            set { _weekAllCount = value; }
        }
        /// <summary>
        /// Each LadderHistoryInfo is written as its own length-delimited entry under tag 9 in list
        /// order, and is appended in the same order when read back.
        /// </summary>
        private readonly List<LadderHistoryInfo> _historyRecords = new List<LadderHistoryInfo>();
        [ProtoMember(9, Name = @"historyRecords", DataFormat = DataFormat.Default)]
        public List<LadderHistoryInfo> historyRecords
        {
            get { return _historyRecords; }
        }
  
        /// <summary>
        /// AchievementUpdateInfo entries follow the same repeated-submessage rule under tag 10; the
        /// list starts empty and is never null.
        /// </summary>
        private readonly List<AchievementUpdateInfo> _achievements = new List<AchievementUpdateInfo>();
        [ProtoMember(10, Name = @"achievements", DataFormat = DataFormat.Default)]
        public List<AchievementUpdateInfo> achievements
        {
            get { return _achievements; }
        }
  
        /// <summary>
        /// Keeps unknown tags from the stream so that re-serializing this object preserves them.
        /// </summary>
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
