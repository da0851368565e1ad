/*
 * Defines a protobuf message with a required integer type under tag 3, optional strings activityId
 * and id under tags 1 and 2, an optional integer unionActivityIdOrSort under tag 4 and a repeated
 * itemIds string list under tag 5. Unknown fields read from the wire are kept in the extension
 * object.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CRefreshAuctionItemMsg873")]
    public partial class CRefreshAuctionItemMsg873 : global::ProtoBuf.IExtensible
    {
        public CRefreshAuctionItemMsg873() {}
        
        private int _type;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Initialised to "" to match its DefaultValue, so an empty string is skipped on write and
        /// a message without tag 1 reads back with "" rather than null.
        /// </summary>
        private string _activityId = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"activityId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string activityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }

        /// <summary>
        /// id follows the same rule: "" is both the starting value and the value left off the wire.
        /// </summary>
        private string _id = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _unionActivityIdOrSort;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"unionActivityIdOrSort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int unionActivityIdOrSort
        {
            get { return _unionActivityIdOrSort; }
            set { _unionActivityIdOrSort = value; }
        }
        /// <summary>
        /// No setter: deserialization appends to this list, so reading into a reused instance adds
        /// to any item ids already present.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _itemIds = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(5, Name = @"itemIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> itemIds
        {
            get { return _itemIds; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
