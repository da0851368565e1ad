/*
 * Defines a protobuf-net message of three integers. rankType and ladderType are always written,
 * while requestIndex is written only when it is nonzero, so a request with index 0 carries just
 * the two required fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CRequestLadderRanksMsg611")]
    public partial class CRequestLadderRanksMsg611 : IExtensible
    {
        public CRequestLadderRanksMsg611() { }
		
        private int _rankType;
        /// <summary>
        /// Required fields are serialized even when they hold zero, so field 1 always appears,
        /// keyed by the single byte 0x08 (field 1 shifted left three bits, with varint wire type
        /// 0).
        /// </summary>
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
        private int _requestIndex;
        [ProtoMember(3, IsRequired = false, Name = @"requestIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int requestIndex
        {
            get { return _requestIndex; }
            set { _requestIndex = value; }
        }
  
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
