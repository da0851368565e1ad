/*
 * Protobuf contract holding one required boolean result at field 1. Because it is required,
 * protobuf-net writes it even when false, so a false value still appears on the wire as a zero
 * varint.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CMemberAgreeMsg1172")]
    public class CMemberAgreeMsg1172 : IExtensible
    {
        private bool _result;

        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
