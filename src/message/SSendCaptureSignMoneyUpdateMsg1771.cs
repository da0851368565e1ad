/*
 * Holds one required int, captureId at tag 1, which protobuf-net serializes as a varint.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendCaptureSignMoneyUpdateMsg1771")]
    public class SSendCaptureSignMoneyUpdateMsg1771 : global::ProtoBuf.IExtensible
    {
        public SSendCaptureSignMoneyUpdateMsg1771() {}
        
        private int _captureId;
        /// <summary>
        /// IsRequired means a captureId of 0 is still written as 0x08 0x00 instead of being
        /// omitted, so receivers see the field either way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int captureId
        {
            get { return _captureId; }
            set { _captureId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
