/*
 * Defines a one-field protobuf-net contract holding a required string petId at tag 1, written as
 * key byte 0x0A followed by its UTF-8 length and bytes.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPositionUpLevelMsg1769")]
    public class CPositionUpLevelMsg1769 : global::ProtoBuf.IExtensible
    {
        public CPositionUpLevelMsg1769() {}
        
        private string _petId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string petId
        {
            get { return _petId; }
            set { _petId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Keeps fields the class does not declare, so code that decodes and re-encodes this
        /// message does not drop them.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
