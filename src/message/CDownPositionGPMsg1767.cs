/*
 * Carries a request payload of two required protobuf fields, a string targetPetId at tag 1 and an
 * int positionIndex at tag 2. protobuf-net fills them through the public setters when reading and
 * writes them from the getters when sending.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDownPositionGPMsg1767")]
    public class CDownPositionGPMsg1767 : global::ProtoBuf.IExtensible
    {
        public CDownPositionGPMsg1767() {}
        
        private string _targetPetId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetPetId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string targetPetId
        {
            get { return _targetPetId; }
            set { _targetPetId = value; }
        }
        private int _positionIndex;
        /// <summary>
        /// Encoded as a plain varint, so 3 becomes bytes 0x10 0x03. A negative index such as -1 is
        /// sign-extended and takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"positionIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
