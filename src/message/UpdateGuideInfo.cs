/*
 * Groups four required strings, pic1, pic2 and pic3 at tags 1 to 3 and link at tag 4, which
 * protobuf-net writes as length-delimited UTF-8 fields even when they are empty.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpdateGuideInfo")]
    public class UpdateGuideInfo : global::ProtoBuf.IExtensible
    {
        public UpdateGuideInfo() {}
        
        private string _pic1;
        /// <summary>
        /// The three pic fields are independent strings; nothing here checks their format or that
        /// any of them is non-empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pic1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string pic1
        {
            get { return _pic1; }
            set { _pic1 = value; }
        }
        private string _pic2;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pic2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string pic2
        {
            get { return _pic2; }
            set { _pic2 = value; }
        }
        private string _pic3;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pic3", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string pic3
        {
            get { return _pic3; }
            set { _pic3 = value; }
        }
        private string _link;
        /// <summary>
        /// link is tag 4, so its key byte is 0x22, and a value of "ab" encodes as 0x22 0x02 0x61
        /// 0x62.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"link", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string link
        {
            get { return _link; }
            set { _link = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
