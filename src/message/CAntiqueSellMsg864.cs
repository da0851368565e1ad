/*
 * Describes a protobuf message with a required string antiqueId under tag 1, optional bagType and
 * type integers under tags 2 and 3, and a repeated antiqueIds string list under tag 4. Unknown
 * fields read from the wire are kept in the extension object.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CAntiqueSellMsg864")]
    public partial class CAntiqueSellMsg864 : global::ProtoBuf.IExtensible
    {
        public CAntiqueSellMsg864() {}
        
        /// <summary>
        /// There is no initializer, so this stays null until it is assigned or read from the wire.
        /// </summary>
        private string _antiqueId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"antiqueId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string antiqueId
        {
            get { return _antiqueId; }
            set { _antiqueId = value; }
        }

        private int _bagType;
        /// <summary>
        /// With IsRequired false and a DefaultValue of 0, a bagType of 0 is left off the wire and a
        /// missing tag reads back as 0, so the two cases cannot be told apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bagType
        {
            get { return _bagType; }
            set { _bagType = value; }
        }

        private int _type;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Read-only list: decoded strings are appended to this instance, and an empty list writes
        /// nothing for tag 4.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _antiqueIds = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(4, Name = @"antiqueIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> antiqueIds
        {
            get { return _antiqueIds; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
