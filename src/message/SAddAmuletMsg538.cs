/*
 * Carries addType, an optional AmuletInfo, bagType and an isDropSprite flag as a protobuf-net
 * message with tags 1 to 4. The nested amulet is the only field that may be missing; the ints and
 * the bool are always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddAmuletMsg538")]
  public partial class SAddAmuletMsg538 : global::ProtoBuf.IExtensible
  {
    public SAddAmuletMsg538() {}
    
    private int _addType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"addType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int addType
    {
      get { return _addType; }
      set { _addType = value; }
    }
    private AmuletInfo _amulet = null;
    /// <summary>
    /// When amulet is null, nothing is written for tag 2 and the receiver sees null; when it is
    /// set, its serialized bytes follow key 0x12 and a length prefix.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"amulet", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AmuletInfo amulet
    {
      get { return _amulet; }
      set { _amulet = value; }
    }
    private int _bagType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    private bool _isDropSprite;
    /// <summary>
    /// Required bool: written as key 0x20 followed by 0x00 or 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isDropSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isDropSprite
    {
      get { return _isDropSprite; }
      set { _isDropSprite = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
