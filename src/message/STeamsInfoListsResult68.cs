/*
 * Wraps one repeated field of TeamListItemInfo entries under tag 1. An empty list is a valid
 * message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STeamsInfoListsResult68")]
  public partial class STeamsInfoListsResult68 : global::ProtoBuf.IExtensible
  {
    public STeamsInfoListsResult68() {}
    
    /// <summary>
    /// The list is created once and exposed read-only, so deserialized entries are appended to it
    /// in the order they arrive, and the reference is never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TeamListItemInfo> _items = new global::System.Collections.Generic.List<TeamListItemInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TeamListItemInfo> items
    {
      get { return _items; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
