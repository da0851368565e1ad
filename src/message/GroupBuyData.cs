/*
 * Describes one entry as nine required protobuf fields, tags 1 through 9. Four are varint ints
 * (id, maxGiftBags, maxPurchase, quality) and five are length-delimited strings (name, icon,
 * reward, initialParice, discountParam). protobuf-net reads and writes each field through its
 * property, and IsRequired makes it emit every field even at its default.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GroupBuyData")]
    public class GroupBuyData : global::ProtoBuf.IExtensible
    {
        public GroupBuyData() {}
        
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _icon;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        private string _reward;
        /// <summary>
        /// reward is kept as one opaque string. No parsing happens in this type, so any structure
        /// inside it is the reader's concern.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string reward
        {
            get { return _reward; }
            set { _reward = value; }
        }
        private string _initialParice;
        /// <summary>
        /// initialParice is carried as a string rather than an int, so any arithmetic on it
        /// requires parsing by the caller.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"initialParice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string initialParice
        {
            get { return _initialParice; }
            set { _initialParice = value; }
        }
        private int _maxGiftBags;
        /// <summary>
        /// maxGiftBags and maxPurchase, at tags 6 and 7, are plain ints with no relation enforced
        /// between them here. Values above 127 take two varint bytes, so 200 encodes as 0xC8 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"maxGiftBags", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int maxGiftBags
        {
            get { return _maxGiftBags; }
            set { _maxGiftBags = value; }
        }
        private int _maxPurchase;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"maxPurchase", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int maxPurchase
        {
            get { return _maxPurchase; }
            set { _maxPurchase = value; }
        }
        private string _discountParam;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"discountParam", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string discountParam
        {
            get { return _discountParam; }
            set { _discountParam = value; }
        }
        private int _quality;
        /// <summary>
        /// quality is tag 9, so it is written with key byte 0x48.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int quality
        {
            get { return _quality; }
            set { _quality = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
