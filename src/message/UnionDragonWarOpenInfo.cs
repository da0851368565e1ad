/*
 * Carries two lists of server ids as repeated protobuf fields, tag 1 and tag 2, with no check that
 * an id appears in only one list.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionDragonWarOpenInfo")]
  public partial class UnionDragonWarOpenInfo : global::ProtoBuf.IExtensible
  {
    public UnionDragonWarOpenInfo() {}
    
    /// <summary>
    /// The list is readonly and has only a getter, so protobuf-net appends decoded ids into this
    /// same instance. Deserializing into a reused object therefore adds to what is already there.
    /// The field is not packed, so each id goes out as its own tag-1 varint. An empty list writes
    /// nothing, so an empty list and an absent one look the same.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _openServerId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"openServerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> openServerId
    {
      get { return _openServerId; }
    }
  
    /// <summary>
    /// This list follows the same append-on-read, unpacked rules as openServerId, under tag 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _unOpenServerId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"unOpenServerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> unOpenServerId
    {
      get { return _unOpenServerId; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
