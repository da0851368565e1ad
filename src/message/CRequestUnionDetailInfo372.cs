/*
 * Requests one union by id through required field 1. With no optional or repeated members, the
 * encoded body is just that tag and varint, at most six bytes for a non-negative id.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"CRequestUnionDetailInfo372")]
    public partial class CRequestUnionDetailInfo372 : IExtensible
    {
        public CRequestUnionDetailInfo372() {}
        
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
