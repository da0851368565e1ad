/*
 * Carries ladder rankings as a protobuf-net message: the required rankType and ladderType, then
 * two repeated lists, ladderRank of LadderRankInfo and campRank of CampRankInfo. Each list entry
 * is written as a length-prefixed submessage under its tag, in list order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SResponseLadderRanksMsg612")]
    public partial class SResponseLadderRanksMsg612 : IExtensible
    {
        public SResponseLadderRanksMsg612() { }
		
        private int _rankType;
        [ProtoMember(1, IsRequired = true, Name = @"rankType", DataFormat = DataFormat.TwosComplement)]
        public int rankType
        {
            get { return _rankType; }
            set { _rankType = value; }
        }
        private int _ladderType;
        [ProtoMember(2, IsRequired = true, Name = @"ladderType", DataFormat = DataFormat.TwosComplement)]
        public int ladderType
        {
            get { return _ladderType; }
            set { _ladderType = value; }
        }
        /// <summary>
        /// Both lists start empty and are never null; nothing here decides which of the two a reply
        /// fills, so a reader should handle either one being empty.
        /// </summary>
        private readonly List<LadderRankInfo> _ladderRank = new List<LadderRankInfo>();
        [ProtoMember(3, Name = @"ladderRank", DataFormat = DataFormat.Default)]
        public List<LadderRankInfo> ladderRank
        {
            get { return _ladderRank; }
        }
  
        private readonly List<CampRankInfo> _campRank = new List<CampRankInfo>();
        [ProtoMember(4, Name = @"campRank", DataFormat = DataFormat.Default)]
        public List<CampRankInfo> campRank
        {
            get { return _campRank; }
        }
  
        /// <summary>
        /// Keeps unrecognised tags so that a reply serialized again still carries them.
        /// </summary>
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
