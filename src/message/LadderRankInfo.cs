/*
 * Describes one entry of a ladder ranking as a protobuf-net message, listed in
 * SResponseLadderRanksMsg612.ladderRank. It has nine required ints, a required string name, a
 * repeated skillIds list and an optional powerRankLevel. Its tags match CampRankInfo except that
 * tag 8 holds ladderStar where CampRankInfo holds source, so the wire bytes alone don't tell the
 * two apart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"LadderRankInfo")]
    public partial class LadderRankInfo : IExtensible
    {
        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor and then assigns
        /// the fields it reads.
        /// </summary>
        public LadderRankInfo() { }
		
        private int _rank;
        /// <summary>
        /// Every required int is written as a varint even when it is zero; rank 0 costs two bytes,
        /// the 0x08 key and a 0x00 value.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private int _level;
        [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _peakLevel;
        [ProtoMember(3, IsRequired = true, Name = @"peakLevel", DataFormat = DataFormat.TwosComplement)]
        public int peakLevel
        {
            get { return _peakLevel; }
            set { _peakLevel = value; }
        }
        private int _carrer;
        [ProtoMember(4, IsRequired = true, Name = @"carrer", DataFormat = DataFormat.TwosComplement)]
        public int carrer
        {
            get { return _carrer; }
            set { _carrer = value; }
        }
        private string _name;
        /// <summary>
        /// A length-prefixed UTF-8 string; being required, it is sent even when empty.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _sex;
        [ProtoMember(6, IsRequired = true, Name = @"sex", DataFormat = DataFormat.TwosComplement)]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        private int _ladderGrade;
        [ProtoMember(7, IsRequired = true, Name = @"ladderGrade", DataFormat = DataFormat.TwosComplement)]
        public int ladderGrade
        {
            get { return _ladderGrade; }
            set { _ladderGrade = value; }
        }
        private int _ladderStar;
        /// <summary>
        /// Tag 8 here is ladderStar, the slot that CampRankInfo uses for source; both are plain
        /// varints.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"ladderStar", DataFormat = DataFormat.TwosComplement)]
        public int ladderStar
        {
            get { return _ladderStar; }
            set { _ladderStar = value; }
        }
        /// <summary>
        /// Never null and not replaceable. Each skill id is written under tag 9 as a separate
        /// varint, and reading appends in stream order, so reusing an instance without clearing it
        /// duplicates entries.
        /// </summary>
        private readonly List<int> _skillIds = new List<int>();
        [ProtoMember(9, Name = @"skillIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> skillIds
        {
            get { return _skillIds; }
        }
  
        private int _roleId;
        [ProtoMember(10, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private int _camp;
        [ProtoMember(11, IsRequired = true, Name = @"camp", DataFormat = DataFormat.TwosComplement)]
        public int camp
        {
            get { return _camp; }
            set { _camp = value; }
        }
        private int _powerRankLevel;
        /// <summary>
        /// Optional with default 0: a zero powerRankLevel is omitted, and an absent tag 12 reads as
        /// 0.
        /// </summary>
        [ProtoMember(12, IsRequired = false, Name = @"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int powerRankLevel
        {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }
  
        /// <summary>
        /// Unrecognised tags are stored here and re-emitted on serialization instead of being
        /// dropped.
        /// </summary>
        private IExtension extensionObject;
    
        /// <summary>
        /// Creates the extension lazily, only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
