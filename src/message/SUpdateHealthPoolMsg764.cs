/*
 * Carries one required int, currValue, in field 1 of a protobuf-net message. For example,
 * currValue 150 encodes as 08 96 01, since 150 needs two varint bytes.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"SUpdateHealthPoolMsg764")]
    public class SUpdateHealthPoolMsg764 : IExtensible
    {
        private int _currValue;
        [ProtoMember(1, IsRequired = true, Name = @"currValue", DataFormat = DataFormat.TwosComplement)]
        public int currValue
        {
            get { return _currValue; }
            set { _currValue = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
