/*
 * Carries three required protobuf fields: string targetPetId at tag 1, string srcPetId at tag 2
 * and int positionIndex at tag 3. protobuf-net populates them through the setters on decode, and
 * the tag numbers must stay aligned with the peer's definition.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUpPositionGPMsg1765")]
    public class CUpPositionGPMsg1765 : global::ProtoBuf.IExtensible
    {
        public CUpPositionGPMsg1765() {}
        
        private string _targetPetId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetPetId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string targetPetId
        {
            get { return _targetPetId; }
            set { _targetPetId = value; }
        }
        private string _srcPetId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"srcPetId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string srcPetId
        {
            get { return _srcPetId; }
            set { _srcPetId = value; }
        }
        private int _positionIndex;
        /// <summary>
        /// Varint-encoded with key byte 0x18, so an index of 2 becomes 0x18 0x02. Because the field
        /// is required, a 0 is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"positionIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int positionIndex
        {
            get { return _positionIndex; }
            set { _positionIndex = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
