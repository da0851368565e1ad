/*
 * Protobuf contract carrying one required surplusTime integer at field 1. The number passes
 * through without conversion, and zero is still written explicitly.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SUpdateTimesurplusTimeMsg1192")]
    public class SUpdateTimesurplusTimeMsg1192 : IExtensible
    {
        private int _surplusTime;

        [ProtoMember(1, IsRequired = true, Name = @"surplusTime", DataFormat = DataFormat.TwosComplement)]
        public int surplusTime
        {
            get { return _surplusTime; }
            set { _surplusTime = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
