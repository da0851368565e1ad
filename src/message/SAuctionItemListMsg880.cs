/*
 * Carries a repeated list of integers, unionActivityId, under tag 1 as a protobuf message, keeping
 * unknown wire fields in the extension object.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SAuctionItemListMsg880")]
    public partial class SAuctionItemListMsg880 : global::ProtoBuf.IExtensible
    {
        public SAuctionItemListMsg880() {}
        /// <summary>
        /// TwosComplement encodes each value as a plain varint, so a negative id takes ten bytes;
        /// decoded values are appended to this fixed list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _unionActivityId = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name = @"unionActivityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> unionActivityId
        {
            get { return _unionActivityId; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
