/*
 * Asks for one union id in required protobuf field 1. The value is always written, so a zero id
 * still appears on the wire as a one-byte varint after the tag.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"CApplyAddUnionMsg359")]
    public partial class CApplyAddUnionMsg359 : IExtensible
    {
        public CApplyAddUnionMsg359() {}
        
        private int _unionId;
        [ProtoMember(1, IsRequired = true, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
        public int unionId
        {
            get { return _unionId; }
            set { _unionId = value; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
