/*
 * Protobuf-net response carrying a list of int ids under tag 1; decoding appends ids to the
 * readonly list, and unknown tags are kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseUnionIconOpenListMsg1692")]
  public partial class SResponseUnionIconOpenListMsg1692 : global::ProtoBuf.IExtensible
  {
    public SResponseUnionIconOpenListMsg1692() {}
    
    /// <summary>
    /// A repeated int under TwosComplement with no packing set, so each id is written with its own
    /// tag and varint; negative ids cost ten bytes each.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _unionIconOpenIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"unionIconOpenIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> unionIconOpenIds
    {
      get { return _unionIconOpenIds; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
