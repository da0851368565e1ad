/*
 * Protobuf-net contract combining two repeated fields with one required integer: a list of string
 * ids, a list of ItemInfo entries and a parent id. Both lists exist from construction and are
 * appended to on read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGhostPetCompound2041")]
  public partial class CGhostPetCompound2041 : global::ProtoBuf.IExtensible
  {
    public CGhostPetCompound2041() {}
    
    /// <summary>
    /// Each string goes out under its own tag 1 entry; an empty list writes nothing, and the getter
    /// never returns null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _childPetIds = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"childPetIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> childPetIds
    {
      get { return _childPetIds; }
    }
  
    /// <summary>
    /// Entries keep list order on the wire; the list is read-only, so callers add to it rather than
    /// replace it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _items = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> items
    {
      get { return _items; }
    }
  
    private int _parentPetId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"parentPetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int parentPetId
    {
      get { return _parentPetId; }
      set { _parentPetId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
