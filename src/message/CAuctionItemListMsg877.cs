/*
 * Defines a protobuf message with two required integers, type under tag 4 and
 * unionActivityIdOrSort under tag 1, plus optional startPage and endPage integers under tags 2 and
 * 3. Declaration order does not match tag order: the tag numbers, not the order here, identify
 * each field on the wire.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CAuctionItemListMsg877")]
    public partial class CAuctionItemListMsg877 : global::ProtoBuf.IExtensible
    {
        public CAuctionItemListMsg877() {}
        
        private int _type;
        /// <summary>
        /// IsRequired makes the serializer write this field even when it is 0, unlike the optional
        /// page fields below.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _unionActivityIdOrSort;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"unionActivityIdOrSort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unionActivityIdOrSort
        {
            get { return _unionActivityIdOrSort; }
            set { _unionActivityIdOrSort = value; }
        }

        private int _startPage;
        /// <summary>
        /// Optional with default 0: a startPage of 0 is omitted on write, and an absent tag leaves
        /// the field at 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"startPage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int startPage
        {
            get { return _startPage; }
            set { _startPage = value; }
        }

        private int _endPage;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"endPage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int endPage
        {
            get { return _endPage; }
            set { _endPage = value; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
