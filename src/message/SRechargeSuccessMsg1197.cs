/*
 * Protobuf contract with a single required modelId at field 1. It is always written as a varint,
 * and unknown incoming fields are retained in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SRechargeSuccessMsg1197")]
    public class SRechargeSuccessMsg1197 : IExtensible
    {
        private int _modelId;

        [ProtoMember(1, IsRequired = true, Name = @"modelId", DataFormat = DataFormat.TwosComplement)]
        public int modelId
        {
            get { return _modelId; }
            set { _modelId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
