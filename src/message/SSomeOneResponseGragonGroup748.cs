/*
 * Wraps one required ResponseRoleInfo under field 1 of a protobuf-net message. The nested object
 * is encoded as tag 0x0A, a length, and then its own three fields.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"SSomeOneResponseGragonGroup748")]
    public class SSomeOneResponseGragonGroup748 : IExtensible
    {
        private ResponseRoleInfo _info;
        [ProtoMember(1, IsRequired = true, Name = @"info", DataFormat = DataFormat.Default)]
        public ResponseRoleInfo info
        {
            get { return _info; }
            set { _info = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
