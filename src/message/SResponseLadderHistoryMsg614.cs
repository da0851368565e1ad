/*
 * Answers a ladder history request with up to three optional season blocks and an optional
 * ladderType. Two blocks are LadderSeasonTeamInfo, for 3v3 and 5v5, and one is
 * LadderSeasonCampInfo, for 10v10. Any block left null is not written, so a reader must check each
 * block for null before using it.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SResponseLadderHistoryMsg614")]
    public partial class SResponseLadderHistoryMsg614 : IExtensible
    {
        public SResponseLadderHistoryMsg614() { }
		
        /// <summary>
        /// The default of a class type is null, so the field starts null, and the null DefaultValue
        /// keeps an unset block off the wire.
        /// </summary>
        private LadderSeasonTeamInfo _ladder3v3Info = default(LadderSeasonTeamInfo);
        [ProtoMember(1, IsRequired = false, Name = @"ladder3v3Info", DataFormat = DataFormat.Default)]
        [DefaultValue(default(LadderSeasonTeamInfo))]
        public LadderSeasonTeamInfo ladder3v3Info
        {
            get { return _ladder3v3Info; }
            set { _ladder3v3Info = value; }
        }
        private LadderSeasonTeamInfo _ladder5v5Info = default(LadderSeasonTeamInfo);
        [ProtoMember(2, IsRequired = false, Name = @"ladder5v5Info", DataFormat = DataFormat.Default)]
        [DefaultValue(default(LadderSeasonTeamInfo))]
        public LadderSeasonTeamInfo ladder5v5Info
        {
            get { return _ladder5v5Info; }
            set { _ladder5v5Info = value; }
        }
        private LadderSeasonCampInfo _ladder10v10Info = default(LadderSeasonCampInfo);
        /// <summary>
        /// Unlike the two team blocks, this one holds a LadderSeasonCampInfo, which carries its
        /// history and achievement lists nested inside.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"ladder10v10Info", DataFormat = DataFormat.Default)]
        [DefaultValue(default(LadderSeasonCampInfo))]
        public LadderSeasonCampInfo ladder10v10Info
        {
            get { return _ladder10v10Info; }
            set { _ladder10v10Info = value; }
        }
        private int _ladderType;
        /// <summary>
        /// Optional, so a ladderType of 0 is not sent and reads back as 0, the same as an absent
        /// field.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"ladderType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ladderType
        {
            get { return _ladderType; }
            set { _ladderType = value; }
        }
  
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
