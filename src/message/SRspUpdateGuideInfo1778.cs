/*
 * Responds with a required int rst at tag 1 and an optional UpdateGuideInfo sub-message at tag 2,
 * both serialized through protobuf-net.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspUpdateGuideInfo1778")]
    public class SRspUpdateGuideInfo1778 : global::ProtoBuf.IExtensible
    {
        public SRspUpdateGuideInfo1778() {}
        
        private int _rst;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rst
        {
            get { return _rst; }
            set { _rst = value; }
        }
        private UpdateGuideInfo _info = null;
        /// <summary>
        /// info is omitted from the wire while null and remains null after decoding when tag 2 is
        /// missing, so a reply may carry rst alone. The codes rst can take are not defined here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public UpdateGuideInfo info
        {
            get { return _info; }
            set { _info = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
