/*
 * Defines a protobuf-net contract whose only field is a required int, result, at tag 1, written
 * even when it is 0. Fields read under unknown tags are kept in the extension object.
 */
using System;
using ProtoBuf;

    
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMallSellResultMsg222")]
    public partial class SMallSellResultMsg222 : global::ProtoBuf.IExtensible
    {
        public SMallSellResultMsg222() {}
        
        /// <summary>
        /// Any int is carried; a negative value costs ten bytes as a varint.
        /// </summary>
        private int _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }  
}
