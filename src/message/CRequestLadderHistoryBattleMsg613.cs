/*
 * Defines a protobuf-net message with one optional integer, ladderType, so a sender that leaves it
 * at zero sends an empty body.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CRequestLadderHistoryBattleMsg613")]
    public partial class CRequestLadderHistoryBattleMsg613 : IExtensible
    {
        public CRequestLadderHistoryBattleMsg613() { }
		
        private int _ladderType;
        /// <summary>
        /// Not required: a zero value is left off the wire, and a message without field 1 reads
        /// back as zero.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"ladderType", DataFormat = DataFormat.TwosComplement)]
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
