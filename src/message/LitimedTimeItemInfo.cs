/*
 * Protobuf-net contract whose tag 1 is an optional string, followed by five required ints in tags
 * 2 to 6. The required ints are written even when 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LitimedTimeItemInfo")]
  public partial class LitimedTimeItemInfo : global::ProtoBuf.IExtensible
  {
    public LitimedTimeItemInfo() {}
    
    /// <summary>
    /// Optional and defaulting to "", so an empty id is not written. On read, an absent tag 1
    /// leaves "" rather than null; a null assigned before serializing is skipped the same way.
    /// </summary>
    private string _id = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _itemModelId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemModelId
    {
      get { return _itemModelId; }
      set { _itemModelId = value; }
    }
    private int _itemType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemType
    {
      get { return _itemType; }
      set { _itemType = value; }
    }
    private int _litimedTime;
    /// <summary>
    /// Held as int, so the largest value it can carry is 2147483647, and a negative value is sent
    /// as a ten-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"litimedTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int litimedTime
    {
      get { return _litimedTime; }
      set { _litimedTime = value; }
    }
    private int _quality;
    /// <summary>
    /// Required ints like this one carry no range check; the class stores whatever the setter
    /// receives.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality
    {
      get { return _quality; }
      set { _quality = value; }
    }
    private int _subType;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subType
    {
      get { return _subType; }
      set { _subType = value; }
    }
    /// <summary>
    /// Unknown tags are kept here across a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
