/*
 * Carries one required string, groupId, as field 1 of a protobuf-net message. Because it is
 * required, protobuf-net writes it even when the string has length zero, so the field is present
 * on the wire with a zero length.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"CReqOneGroupInfo766")]
    public class CReqOneGroupInfo766 : IExtensible
    {
        private string _groupId;
        [ProtoMember(1, IsRequired = true, Name = @"groupId", DataFormat = DataFormat.Default)]
        public string groupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
