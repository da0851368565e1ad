/*
 * Defines a protobuf-net message holding a string groupId (field 1) and an int inviteType (field
 * 2). Both are marked required, so protobuf-net writes them even when inviteType is 0. With
 * inviteType 2, the second field encodes as the bytes 10 02.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"CAgreeSomeOneResp753")]
    public class CAgreeSomeOneResp753 : IExtensible
    {
        private string _groupId;
        [ProtoMember(1, IsRequired = true, Name = @"groupId", DataFormat = DataFormat.Default)]
        public string groupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }
        private int _inviteType;
        [ProtoMember(2, IsRequired = true, Name = @"inviteType", DataFormat = DataFormat.TwosComplement)]
        public int inviteType
        {
            get { return _inviteType; }
            set { _inviteType = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
