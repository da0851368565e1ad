/*
 * Protobuf-net contract with the same two required int tags as ItemIdCd. It is serialized under
 * its own contract name, which lets the two shapes be used in different places.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ItemTypeCd")]
  public partial class ItemTypeCd : global::ProtoBuf.IExtensible
  {
    public ItemTypeCd() {}
    
    private int _itemIdOrType;
    /// <summary>
    /// A single int shared by both readings of its name; nothing here marks which one is meant.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemIdOrType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemIdOrType
    {
      get { return _itemIdOrType; }
      set { _itemIdOrType = value; }
    }
    private int _time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    /// <summary>
    /// Keeps unrecognised tags so re-serializing preserves them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
