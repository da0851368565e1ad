/*
 * Pairs a required bagType with a repeated list of string equipId values for protobuf-net, where
 * each list element becomes its own tag-2 entry on the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRemoveEquipsMsg676")]
  public partial class SRemoveEquipsMsg676 : global::ProtoBuf.IExtensible
  {
    public SRemoveEquipsMsg676() {}
    
    private int _bagType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    /// <summary>
    /// The list is readonly and has no setter, so protobuf-net fills it by adding to this instance
    /// while reading; an empty list writes no tag 2 at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _equipId = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(2, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> equipId
    {
      get { return _equipId; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
