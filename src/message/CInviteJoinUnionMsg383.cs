/*
 * Names one role id in required protobuf field 1, written as a varint on every serialize. For
 * example, an id of 300 encodes as the tag byte followed by two value bytes.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"CInviteJoinUnionMsg383")]
    public partial class CInviteJoinUnionMsg383 : IExtensible
    {
        public CInviteJoinUnionMsg383() {}
        
        private int _roleId;
        [ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
