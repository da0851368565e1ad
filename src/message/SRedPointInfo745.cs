/*
 * Carries one required int, repointType, in field 1 of a protobuf-net message. For example,
 * repointType 4 encodes as 08 04, and negative values become ten-byte varints.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"SRedPointInfo745")]
    public class SRedPointInfo745 : IExtensible
    {
        private int _repointType;
        [ProtoMember(1, IsRequired = true, Name = @"repointType", DataFormat = DataFormat.TwosComplement)]
        public int repointType
        {
            get { return _repointType; }
            set { _repointType = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
