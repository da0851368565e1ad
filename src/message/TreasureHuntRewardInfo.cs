/*
 * Groups a list of ItemInfo under tag 1 with two required ints, typeTxtId and type, as a protobuf
 * message. protobuf-net writes each list element as its own embedded message and the ints as
 * varints.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TreasureHuntRewardInfo")]
  public partial class TreasureHuntRewardInfo : global::ProtoBuf.IExtensible
  {
    public TreasureHuntRewardInfo() {}
    
    /// <summary>
    /// The readonly list receives appended ItemInfo entries on each decode. An empty list writes
    /// nothing, and the reader then sees an empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _huntItems = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"huntItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> huntItems
    {
      get { return _huntItems; }
    }
  
    private int _typeTxtId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"typeTxtId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int typeTxtId
    {
      get { return _typeTxtId; }
      set { _typeTxtId = value; }
    }
    private int _type;
    /// <summary>
    /// type is required, so 0 is sent explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
